/*
 * Reads and writes the acc_morecardempgroup table through the DbHelperOleDb helper, mapping rows
 * to and from the AccMorecardempGroup model. Both read queries left-join a per-group count of
 * USERINFO rows, exposed as acount, which DataConvert copies into the model's Acount property.
 * Insert, update and key lookups pass values as OleDbParameter arrays, while Search, GetModel,
 * GetList and DeleteList build their SQL text directly. Delete also clears dependent data: after
 * removing a group it calls AccMorecardGroupDal.DeleteByGroupID and sets
 * USERINFO.morecard_group_id back to 0 for that group's members.
 */
using System;
using System.Data;
using System.Text;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
using System.Data.OleDb;
namespace OBMEVAN.Data.OleDbDAL
{
    /// <summary>
    ///	数据访问类:AccMorecardempGroup
    /// </summary>
    public class AccMorecardempGroupDal : IAccMorecardempGroup
    {



        public AccMorecardempGroupDal()
        { }
		#region  Method

        /// <summary>
        /// 最大编号
        /// </summary>
        /// <returns></returns>
		public int GetMaxId()
        {
            // Passes the key column "id" and this table's name to the shared helper, which
            // produces the result.
            return DbHelperOleDb.GetMaxID("id", "acc_morecardempgroup");
		}

        /// <summary>
        /// 检测是否存在
        /// </summary>
        /// <returns></returns>
		public int Search(string strdata)
        {
            // Looks up a group by exact name and returns its id, or -1 when no row comes back or
            // the value is NULL. A blank or whitespace-only name adds no where clause, so the
            // query runs over every row. A null argument throws on Trim.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id ");
            strSql.Append(" FROM acc_morecardempgroup ");
            if (strdata.Trim() != "")
            {
                // Single quotes are doubled so the name stays inside the SQL literal, e.g. O'Hara
                // becomes 'O''Hara'.
                strSql.Append(" where group_name='" + strdata.Replace("'", "''") + "'");
            }
            object obj = DbHelperOleDb.GetSingle(strSql.ToString());
            // GetSingle can give back either null or DBNull for a missing value, so both map to
            // the -1 "not found" result; any other value is parsed from its text as an int.
            if ((obj == null) || (obj == DBNull.Value))
            {
                return -1;
            }
            else
            {
                return int.Parse(obj.ToString());
            }
        }
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int id)
        {
            // Counts rows with this id and leaves the true/false decision to DbHelperOleDb.Exists.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from acc_morecardempgroup");
            strSql.Append(" where id=@p_id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
            parameters[0].Value = id;
            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }
        public bool Exists(string name)
        {
            // Same count check keyed on group_name; the VarChar parameter has no size, so the full
            // string is sent and compared exactly.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from acc_morecardempgroup");
            strSql.Append(" where group_name=@p_group_name");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_group_name", OleDbType.VarChar)			};
            parameters[0].Value = name;
            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(OBMEVAN.Data.Model.AccMorecardempGroup model)
        {
            // Inserts every model column except id, which is left for the database to supply.
            // Returns what DbHelperOleDb.ExecuteSql returns; Update and Delete treat that value as
            // an affected-row count. The bracketed names quote status and memo so they are read as
            // column identifiers.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into acc_morecardempgroup(");
            strSql.Append("change_operator,change_time,create_operator,create_time,delete_operator,delete_time,[status],group_name,[memo],StdGroupNo,StdGroupTz,StdGroupVT,StdValidOnHoliday)");
            strSql.Append(" values (");
            strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_group_name,@p_memo,@p_StdGroupNo,@p_StdGroupTz,@p_StdGroupVT,@p_StdValidOnHoliday)");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_group_name", OleDbType.VarChar,50),
					new OleDbParameter("@p_memo", OleDbType.VarChar,50),
					new OleDbParameter("@p_StdGroupNo", OleDbType.Integer,4),
					new OleDbParameter("@p_StdGroupTz", OleDbType.Integer,4),
					new OleDbParameter("@p_StdGroupVT", OleDbType.Integer,4),
					new OleDbParameter("@p_StdValidOnHoliday", OleDbType.Boolean,1)};
            // OleDb binds parameters by position, not by name, so the array and these assignments
            // must stay in the same order as the @p_ placeholders in the values clause.
            parameters[0].Value = model.change_operator;
            parameters[1].Value = model.change_time;
            parameters[2].Value = model.create_operator;
            parameters[3].Value = model.create_time;
            parameters[4].Value = model.delete_operator;
            parameters[5].Value = model.delete_time;
            parameters[6].Value = model.status;
            parameters[7].Value = model.group_name;
            parameters[8].Value = model.memo;
            parameters[9].Value = model.StdGroupNo;
            parameters[10].Value = model.StdGroupTz;
            parameters[11].Value = model.StdGroupVT;
            parameters[12].Value = model.StdValidOnHoliday;


            return DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
           
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(OBMEVAN.Data.Model.AccMorecardempGroup model)
        {
            // Overwrites every column of the row matching model.id, including the create and
            // delete fields. Callers should therefore pass a fully loaded model, for example one
            // from GetModel, or those columns will be overwritten with whatever the model holds.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update acc_morecardempgroup set ");
            strSql.Append("change_operator=@p_change_operator,");
            strSql.Append("change_time=@p_change_time,");
            strSql.Append("create_operator=@p_create_operator,");
            strSql.Append("create_time=@p_create_time,");
            strSql.Append("delete_operator=@p_delete_operator,");
            strSql.Append("delete_time=@p_delete_time,");
            strSql.Append("[status]=@p_status,");
            strSql.Append("group_name=@p_group_name,");
            strSql.Append("[memo]=@p_memo");
            strSql.Append(",[StdGroupNo]=@p_StdGroupNo");
            strSql.Append(",[StdGroupTz]=@p_StdGroupTz");
            strSql.Append(",[StdGroupVT]=@p_StdGroupVT");
            strSql.Append(",[StdValidOnHoliday]=@p_StdValidOnHoliday");
           
         
            strSql.Append(" where id=@p_id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_group_name", OleDbType.VarChar,50),
					new OleDbParameter("@p_memo", OleDbType.VarChar,50),
					
					new OleDbParameter("@p_StdGroupNo", OleDbType.Integer,4),
					new OleDbParameter("@p_StdGroupTz", OleDbType.Integer,4),
					new OleDbParameter("@p_StdGroupVT", OleDbType.Integer,4),
					new OleDbParameter("@p_StdValidOnHoliday", OleDbType.Boolean,1),
					
					new OleDbParameter("@p_id", OleDbType.Integer,4)};
            parameters[0].Value = model.change_operator;
            parameters[1].Value = model.change_time;
            parameters[2].Value = model.create_operator;
            parameters[3].Value = model.create_time;
            parameters[4].Value = model.delete_operator;
            parameters[5].Value = model.delete_time;
            parameters[6].Value = model.status;
            parameters[7].Value = model.group_name;
            parameters[8].Value = model.memo;
            parameters[9].Value = model.StdGroupNo;
            parameters[10].Value = model.StdGroupTz;
            parameters[11].Value = model.StdGroupVT;
            parameters[12].Value = model.StdValidOnHoliday; 

            // The id parameter comes last because its placeholder is the last one in the
            // statement, after the where; with positional binding, moving it would shift every
            // value by one.
            parameters[13].Value = model.id;
            
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
            // True when at least one row had this id; false when no row matched, for example when
            // the group was already deleted.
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
        public bool Delete(int id)
        {
            // Removes the group row first. Only when a row was actually deleted does it clear the
            // dependent data; an unknown id leaves everything untouched and returns false.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_morecardempgroup ");
            strSql.Append(" where id=@p_id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
            parameters[0].Value = id;

            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
            if (rows > 0)
            {
                OBMEVAN.Data.OleDbDAL.AccMorecardGroupDal acc_morecardgroup = new AccMorecardGroupDal();
                // Hands the same group id to AccMorecardGroupDal so that class clears its own rows
                // for this group.
                acc_morecardgroup.DeleteByGroupID(id); 
                // Sets members of the deleted group back to 0, the value the read queries exclude
                // from counting (morecard_group_id>0). The id is an int, so the concatenated text
                // is always a plain number.
                DbHelperOleDb.ExecuteSql(" update USERINFO set morecard_group_id=0 where morecard_group_id=" + id);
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
        public bool DeleteList(string idlist)
        {
            // Deletes all groups whose ids are in the comma-separated list and returns true if any
            // row went. It removes only the group rows; the USERINFO reset and DeleteByGroupID
            // call made by Delete are not run here.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_morecardempgroup ");
            strSql.Append(" where id in (" + ToIdList(idlist) + ")  ");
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
        /// Rebuilds the id list so only integers reach the IN clause: each item is trimmed, parsed
        /// and written back. For example " 3, 07,12" becomes "3,7,12". An empty item, such as from
        /// a trailing comma in "1,2,", or any non-numeric text makes int.Parse throw
        /// FormatException before any SQL runs. A value out of int range throws OverflowException.
        /// </summary>
        private static string ToIdList(string idlist)
        {
            string[] items = idlist.Split(',');
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = int.Parse(items[i].Trim()).ToString();
            }
            return string.Join(",", items);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public OBMEVAN.Data.Model.AccMorecardempGroup DataConvert(DataRow dr)
        {
            // Copies a row into a new model, setting each property only when the column is
            // non-null and its text is non-empty. DBNull converts to an empty string, so NULL
            // columns keep the model's defaults. The row must contain every column named here,
            // including acount and the Std columns, or the DataRow indexer throws; rows from
            // GetModel and GetList have them all.
            OBMEVAN.Data.Model.AccMorecardempGroup model = new OBMEVAN.Data.Model.AccMorecardempGroup();
            if (dr["id"] != null && dr["id"].ToString() != "")
            {
                model.id = int.Parse(dr["id"].ToString());
            }
            if (dr["change_operator"] != null && dr["change_operator"].ToString() != "")
            {
                model.change_operator = dr["change_operator"].ToString();
            }
            if (dr["change_time"] != null && dr["change_time"].ToString() != "")
            {
                // Dates round-trip through text with DateTime.Parse, which uses the current
                // culture for both the ToString and the parse.
                model.change_time = DateTime.Parse(dr["change_time"].ToString());
            }
            if (dr["create_operator"] != null && dr["create_operator"].ToString() != "")
            {
                model.create_operator = dr["create_operator"].ToString();
            }
            if (dr["create_time"] != null && dr["create_time"].ToString() != "")
            {
                model.create_time = DateTime.Parse(dr["create_time"].ToString());
            }
            if (dr["delete_operator"] != null && dr["delete_operator"].ToString() != "")
            {
                model.delete_operator = dr["delete_operator"].ToString();
            }
            if (dr["delete_time"] != null && dr["delete_time"].ToString() != "")
            {
                model.delete_time = DateTime.Parse(dr["delete_time"].ToString());
            }
            if (dr["status"] != null && dr["status"].ToString() != "")
            {
                model.status = int.Parse(dr["status"].ToString());
            }
            if (dr["group_name"] != null && dr["group_name"].ToString() != "")
            {
                model.group_name = dr["group_name"].ToString();
            }
            if (dr["memo"] != null && dr["memo"].ToString() != "")
            {
                model.memo = dr["memo"].ToString();
            }
            // acount comes from the left join, so it is NULL for a group with no assigned users,
            // and Acount then keeps its default.
            if (dr["acount"] != null && dr["acount"].ToString() != "")
            {
                model.Acount = int.Parse(dr["acount"].ToString());
            }
            if (dr["StdGroupNo"] != null && dr["StdGroupNo"].ToString() != "")
            {
                model.StdGroupNo = int.Parse(dr["StdGroupNo"].ToString());
            }
            if (dr["StdGroupTz"] != null && dr["StdGroupTz"].ToString() != "")
            {
                model.StdGroupTz = int.Parse(dr["StdGroupTz"].ToString());
            }
            if (dr["StdGroupVT"] != null && dr["StdGroupVT"].ToString() != "")
            {
                model.StdGroupVT = int.Parse(dr["StdGroupVT"].ToString());
            }
            if (dr["StdValidOnHoliday"] != null && dr["StdValidOnHoliday"].ToString() != "")
            {
                // A Boolean column's ToString gives "True" or "False", which bool.Parse accepts.
                model.StdValidOnHoliday = bool.Parse(dr["StdValidOnHoliday"].ToString());
            }

            return model;
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public OBMEVAN.Data.Model.AccMorecardempGroup GetModel(int id)
        {
            // Loads one group by id along with its member count. The subquery groups USERINFO by
            // morecard_group_id, skipping 0 and negative ids, and counts the rows per group. For
            // example, three users with morecard_group_id 5 give acount 3 for group 5. The id is
            // an int, so concatenating it only ever adds a number to the SQL.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  ");
            strSql.Append(" id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,group_name,memo,aa.acount ");
            strSql.Append(",StdGroupNo,StdGroupTz,StdGroupVT,StdValidOnHoliday ");
            strSql.Append(" from acc_morecardempgroup left join (select morecard_group_id,count(1) as acount from USERINFO where morecard_group_id>0 group by morecard_group_id ) as aa on  aa.morecard_group_id=acc_morecardempgroup.id ");
            strSql.Append(" where id=" + id);
            DataSet ds = DbHelperOleDb.Query(strSql.ToString());
            // Returns null when the query yields no DataSet, no table, or no row for this id;
            // otherwise the first row is converted.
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
            // Uses the same columns and member-count join as GetModel, so DataConvert can read the
            // resulting rows. strWhere is appended verbatim after "where", so it must be a valid
            // condition over these columns. A blank string returns every group, and a null string
            // throws on Trim.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,group_name,memo,aa.acount ");
            strSql.Append(",StdGroupNo,StdGroupTz,StdGroupVT,StdValidOnHoliday ");
            strSql.Append(" FROM acc_morecardempgroup left join (select morecard_group_id,count(1) as acount from USERINFO where morecard_group_id>0 group by morecard_group_id  ) as aa on  aa.morecard_group_id=acc_morecardempgroup.id ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperOleDb.Query(strSql.ToString());
        }

        #endregion  Method
        #region  Method
        public void InitTable()
        {
            // Deletes every group row in one statement and ignores the returned count. Unlike
            // Delete, it neither resets USERINFO.morecard_group_id nor calls AccMorecardGroupDal.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_morecardempgroup");
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
        }

        #endregion  Method
    }
}
