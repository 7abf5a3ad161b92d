/*
 * Maps the AttParam table, keyed by PARANAME, to AttParam model objects through the static
 * DbHelperOleDb helper. Each method builds its SQL in a StringBuilder. Values are bound through
 * OleDbParameter arrays whose order follows the placeholders in that text, and both go to one
 * DbHelperOleDb call. GetModel turns the first matching row into a model through DataConvert, so
 * it inherits DataConvert's handling of empty columns. No state is kept between calls, so the
 * methods can be called in any order.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;

namespace OBMEVAN.Data.OleDbDAL
{
    public class AttParamDal :IAttParam
    {
        #region 构造
        public AttParamDal()
        {
        }
        #endregion

        #region  

        /// <summary>
        /// 是否存在记录
        /// </summary>
        /// <param name="PARANAME">参数名称</param>
        public bool Exists(string PARANAME)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from AttParam");
            strSql.Append(" where PARANAME=@p_PARANAME ");
            OleDbParameter[] parameters = {
		new OleDbParameter("@p_PARANAME", OleDbType.VarChar,20)			};
            parameters[0].Value = PARANAME;
            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public void Add(OBMEVAN.Data.Model.AttParam model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into AttParam(");
            strSql.Append("PARANAME,PARATYPE,PARAVALUE)");
            strSql.Append(" values (");
            strSql.Append("@p_PARANAME,@p_PARATYPE,@p_PARAVALUE)");
            // OleDb binds parameters by position, not by name, so this array must keep the same
            // order as the placeholders in the values list.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_PARANAME", OleDbType.VarChar,20),
					new OleDbParameter("@p_PARATYPE", OleDbType.VarChar,2),
					new OleDbParameter("@p_PARAVALUE", OleDbType.VarChar,100)};
            parameters[0].Value = model.PARANAME;
            parameters[1].Value = model.PARATYPE;
            parameters[2].Value = model.PARAVALUE;

            // Unlike Update and Delete, the row count from ExecuteSql is discarded here, so
            // callers get no result to check.
            DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
        }
        
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(OBMEVAN.Data.Model.AttParam model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update AttParam set ");
            strSql.Append("PARATYPE=@p_PARATYPE,");
            strSql.Append("PARAVALUE=@p_PARAVALUE");
            strSql.Append(" where PARANAME=@p_PARANAME ");
            // PARANAME comes last because its placeholder is last, in the WHERE clause. Moving it
            // in the array without moving it in the SQL would bind the name to PARATYPE and the
            // type to PARAVALUE.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_PARATYPE", OleDbType.VarChar,2),
					new OleDbParameter("@p_PARAVALUE", OleDbType.VarChar,100),
					new OleDbParameter("@p_PARANAME", OleDbType.VarChar,20)};
            parameters[0].Value = model.PARATYPE;
            parameters[1].Value = model.PARAVALUE;
            parameters[2].Value = model.PARANAME;

            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
            // Zero rows means no row had this PARANAME, which is reported as false rather than as
            // an error.
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string PARANAME)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from AttParam ");
            strSql.Append(" where PARANAME=@p_PARANAME ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_PARANAME", OleDbType.VarChar,20)			};
            parameters[0].Value = PARANAME;

            // False when no row matched, so deleting the same name twice gives true and then
            // false.
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string PARANAMElist)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from AttParam ");
            strSql.Append(" where PARANAME in (" + PARANAMElist + ")  ");
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// 转化一个DataRow为一个对象
        /// </summary>
        public OBMEVAN.Data.Model.AttParam DataConvert(DataRow dr)
        {
            OBMEVAN.Data.Model.AttParam ret = new OBMEVAN.Data.Model.AttParam();
            // DBNull prints as an empty string, so NULL and empty columns both leave the model
            // property at its default. A column missing from the row makes the DataRow indexer
            // throw.
            if (dr["PARANAME"] != null && dr["PARANAME"].ToString() != "")
            {
                ret.PARANAME = dr["PARANAME"].ToString();
            }
            if (dr["PARATYPE"] != null && dr["PARATYPE"].ToString() != "")
            {
                ret.PARATYPE = dr["PARATYPE"].ToString();
            }
            if (dr["PARAVALUE"] != null && dr["PARAVALUE"].ToString() != "")
            {
                ret.PARAVALUE = dr["PARAVALUE"].ToString();
            }
            return ret;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public OBMEVAN.Data.Model.AttParam GetModel(string PARANAME)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  ");
            strSql.Append(" PARANAME,PARATYPE,PARAVALUE ");
            strSql.Append(" from AttParam ");
            strSql.Append(" where PARANAME=@p_PARANAME ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_PARANAME", OleDbType.VarChar,20)			};
            // A null name is sent as an empty string, so it matches only a row whose PARANAME is
            // empty, rather than binding a null value.
            parameters[0].Value = PARANAME ?? "";
            DataSet ds = DbHelperOleDb.Query(strSql.ToString(), parameters);
            // Null comes back when the query yields no DataSet, no table or no rows; otherwise
            // only the first matching row is converted.
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        return DataConvert(ds.Tables[0].Rows[0]);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select PARANAME,PARATYPE,PARAVALUE ");
            strSql.Append(" FROM AttParam ");
            // strWhere must not be null, because Trim is called on it; an empty or blank string
            // adds no WHERE clause and selects every row.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperOleDb.Query(strSql.ToString());
        }
        #endregion
    }
}
