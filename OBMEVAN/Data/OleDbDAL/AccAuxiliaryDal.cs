/*
 * Reads and writes rows of the acc_auxiliary table through the static DbHelperOleDb helper,
 * mapping each row to and from the AccAuxiliary model. The existence check, insert, update and
 * single-row delete bind OleDb parameters. The two list deletes instead pass their input through
 * ToIdList and splice the result into an IN clause. GetModel and GetList run plain select
 * statements, and DataConvert turns a returned row into a model field by field. The class holds no
 * state of its own, so its methods can be called in any order.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.OleDbDAL
{
    /// <summary>
    /// 数据访问类:AccAuxiliary
    /// </summary>
    public class AccAuxiliaryDal : IAccAuxiliary
    {
        public AccAuxiliaryDal()
        { }
        #region BasicMethod

        /// <summary>
        /// 取当前数据库最大的Column值
        /// </summary>
        public int GetMaxId()
        {
            // The column and table names are passed as plain strings, so renaming either in the
            // schema must be mirrored here.
            return DbHelperOleDb.GetMaxID("id", "acc_auxiliary");
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int ID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from acc_auxiliary");
            strSql.Append(" where ID=@p_ID");
            // OleDb binds parameters by position rather than by name, so the order of this array
            // must match the order of the placeholders in the SQL.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_ID", OleDbType.Integer,4)			};
            parameters[0].Value = ID;
            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(OBMEVAN.Data.Model.AccAuxiliary model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into acc_auxiliary(");
            strSql.Append("[device_id],[aux_no],[printer_number],[aux_name],[aux_state])");
            strSql.Append(" values (");
            strSql.Append("@p_device_id,@p_aux_no,@p_printer_number,@p_aux_name,@p_aux_state)");
            // The five parameters follow the column order of the insert list; swapping two of them
            // would store values in the wrong columns.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_device_id", OleDbType.Integer,4),
					new OleDbParameter("@p_aux_no", OleDbType.Integer,4),
					new OleDbParameter("@p_printer_number", OleDbType.VarChar,50),
					new OleDbParameter("@p_aux_name", OleDbType.VarChar,50),
					new OleDbParameter("@p_aux_state", OleDbType.Integer,4)};
            parameters[0].Value = model.DeviceId;
            parameters[1].Value = model.AuxNo;
            parameters[2].Value = model.PrinterNumber;
            parameters[3].Value = model.AuxName;
            parameters[4].Value = model.AuxState;
            // The result is the helper's ExecuteSql value, which the other methods treat as an
            // affected-row count, not the new record's id.
            return DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(OBMEVAN.Data.Model.AccAuxiliary model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [acc_auxiliary] set ");
            strSql.Append("[device_id]=@p_device_id,");
            strSql.Append("[aux_no]=@p_aux_no,");
            strSql.Append("[printer_number]=@p_printer_number,");
            strSql.Append("[aux_name]=@p_aux_name,");
            strSql.Append("[aux_state]=@p_aux_state ");
            strSql.Append(" where ID=@p_ID");
            // @p_ID comes last because OleDb fills placeholders by position and the where clause
            // follows the set list.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_device_id", OleDbType.Integer,4),
					new OleDbParameter("@p_aux_no", OleDbType.Integer,4),
					new OleDbParameter("@p_printer_number", OleDbType.VarChar,50),
					new OleDbParameter("@p_aux_name", OleDbType.VarChar,50),
					new OleDbParameter("@p_aux_state", OleDbType.Integer,4),
					new OleDbParameter("@p_ID", OleDbType.BigInt,8)};
            parameters[0].Value = model.DeviceId;
            parameters[1].Value = model.AuxNo;
            parameters[2].Value = model.PrinterNumber;
            parameters[3].Value = model.AuxName;
            parameters[4].Value = model.AuxState;
            parameters[5].Value = model.Id;

            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
            // Zero affected rows means no record had that Id, so false covers a missing record.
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
        public bool Delete(int ID)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_auxiliary ");
            strSql.Append(" where ID=@p_ID");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_ID", OleDbType.Integer,4)			};
            parameters[0].Value = ID;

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
        public bool DeleteList(string IDlist)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_auxiliary ");
            // The raw string goes through ToIdList first, so only parsed numbers reach the IN
            // clause.
            strSql.Append(" where ID in (" + ToIdList(IDlist) + ")  ");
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
        /// 删除数据
        /// </summary>
        public bool DeleteByMachineIdList(string strIDs)
        {
            StringBuilder strSql=new StringBuilder();
            strSql.Append("delete from acc_auxiliary ");
            // Matches on device_id rather than ID, so every auxiliary row belonging to each listed
            // device is removed.
            strSql.Append(" where [device_id] in ("+ToIdList(strIDs)+")");
            int rows=DbHelperOleDb.ExecuteSql(strSql.ToString());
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
        /// Rebuilds a comma-separated id string, keeping only parts that parse as long after
        /// trimming spaces and single quotes, and drops the rest. For example "3, '7',x,,12" yields
        /// "3,7,12". Null, or input with no numbers, yields an empty string.
        /// </summary>
        private static string ToIdList(string ids)
        {
            StringBuilder list = new StringBuilder();
            foreach (string part in (ids ?? "").Split(','))
            {
                long id;
                if (long.TryParse(part.Trim().Trim('\''), out id))
                {
                    // A separator goes in only before the second and later kept ids, so skipped
                    // parts leave no empty slots.
                    if (list.Length > 0)
                    {
                        list.Append(",");
                    }
                    // Appending the parsed long rather than the raw text normalizes forms such as
                    // "007" or "+5" to "7" and "5".
                    list.Append(id);
                }
            }
            return list.ToString();
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public OBMEVAN.Data.Model.AccAuxiliary DataConvert(DataRow dr)
        {
            OBMEVAN.Data.Model.AccAuxiliary model = new OBMEVAN.Data.Model.AccAuxiliary();
            // Each field is set only when the column's text is non-empty. DBNull converts to an
            // empty string, so null columns leave the model's defaults in place. int.Parse throws
            // FormatException on non-integer text.
            if (dr["id"] != null && dr["id"].ToString() != "")
            {
                model.Id = int.Parse(dr["id"].ToString());
            }
            if (dr["device_id"] != null && dr["device_id"].ToString() != "")
            {
                model.DeviceId = int.Parse(dr["device_id"].ToString());
            }
            if (dr["aux_no"] != null && dr["aux_no"].ToString() != "")
            {
                model.AuxNo = int.Parse(dr["aux_no"].ToString());
            }
            if (dr["printer_number"] != null && dr["printer_number"].ToString() != "")
            {
                model.PrinterNumber = dr["printer_number"].ToString();
            }
            if (dr["aux_name"] != null && dr["aux_name"].ToString() != "")
            {
                model.AuxName = dr["aux_name"].ToString();
            }
            if (dr["aux_state"] != null && dr["aux_state"].ToString() != "")
            {
                // The stored integer is cast straight to AccAuxiliaryState. C# allows enum values
                // that have no named member, so an unknown number passes through unchanged.
                model.AuxState = (OBMEVAN.Data.Model.AccAuxiliary.AccAuxiliaryState)int.Parse(dr["aux_state"].ToString());
            }
            return model;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public OBMEVAN.Data.Model.AccAuxiliary GetModel(int ID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT [id],[device_id],[aux_no],[printer_number],[aux_name],[aux_state] FROM [acc_auxiliary] ");
            // ID is an int, so concatenating it puts only digits and an optional minus sign into
            // the SQL.
            strSql.Append(" where ID=" + ID + "");
            DataSet ds = DbHelperOleDb.Query(strSql.ToString());
            // Null is returned when the query gives no dataset, no table or no rows, so callers
            // must check for null before using the result.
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
            strSql.Append("SELECT [id],[device_id],[aux_no],[printer_number],[aux_name],[aux_state] FROM [acc_auxiliary] ");
            // strWhere is appended verbatim after "where", so it must be a valid condition on
            // these columns. A blank string returns every row, while null throws on Trim.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperOleDb.Query(strSql.ToString());
        }

        //初始化辅助输入点
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            // Has no where clause, so it empties the whole table, including the auxiliary rows of
            // every device.
            strSql.Append("Delete From acc_auxiliary");
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
        }
        #endregion  BasicMethod
    }
}
