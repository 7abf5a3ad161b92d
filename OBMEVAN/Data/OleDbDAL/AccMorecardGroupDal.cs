/*
 * Reads and writes rows of the acc_morecardgroup table through the DbHelperOleDb helper, linking a
 * comb_id to a group_id with an opener_number, a status and create, change and delete audit
 * fields. The single-row methods build parameterized SQL, while DeleteEx, GetList and GetFields
 * append caller-supplied SQL text verbatim. Rows are turned into model objects only through
 * DataConvert, which GetModel calls on the first row of its result. DeleteByGroupID also clears
 * matching acc_morecardset rows before removing the group's own rows.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using OBMEVAN.Data.DBUtility;

namespace OBMEVAN.Data.OleDbDAL
{
	/// <summary>
	/// 数据访问类:AccMorecardGroupDal
	/// </summary>
	public class AccMorecardGroupDal:OBMEVAN.Data.IDAL.IAccMorecardGroup
	{
		public AccMorecardGroupDal()
		{}
		#region  BasicMethod

        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
		{
            // Passes the key column name and the table name to the shared helper, which computes
            // the value.
            return OBMEVAN.Data.DBUtility.DbHelperOleDb.GetMaxID("id", "acc_morecardgroup");
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
        public bool Exists(string id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from acc_morecardgroup");
			strSql.Append(" where id=@p_id ");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.VarChar,50)			};
            parameters[0].Value = id;
			// The count query returns one number, and the helper turns it into the boolean result.
			return DbHelperOleDb.Exists(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int  Add(OBMEVAN.Data.Model.AccMorecardGroup model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into acc_morecardgroup(");
			// The id column is not in this list, so the model's id is never written on insert.
			strSql.Append("change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,comb_id,group_id,opener_number)");
			strSql.Append(" values (");
			strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_comb_id,@p_group_id,@p_opener_number)");
			// Keep this array in the same order as the placeholders in the values clause, since
			// OleDb binds parameters by position.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_comb_id", OleDbType.Integer,4),
					new OleDbParameter("@p_group_id", OleDbType.Integer,4),
					new OleDbParameter("@p_opener_number", OleDbType.Integer,4)};
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			parameters[5].Value = model.delete_time;
			parameters[6].Value = model.status;
			parameters[7].Value = model.comb_id;
			parameters[8].Value = model.group_id;
			parameters[9].Value = model.opener_number;
			
			// Returns the helper's row count directly rather than a new id, so callers that need
			// the key must look it up separately.
			return DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.AccMorecardGroup model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update acc_morecardgroup set ");
			strSql.Append("change_operator=@p_change_operator,");
			strSql.Append("change_time=@p_change_time,");
			strSql.Append("create_operator=@p_create_operator,");
			strSql.Append("create_time=@p_create_time,");
			strSql.Append("delete_operator=@p_delete_operator,");
			strSql.Append("delete_time=@p_delete_time,");
			strSql.Append("status=@p_status,");
			strSql.Append("comb_id=@p_comb_id,");
			strSql.Append("group_id=@p_group_id,");
			strSql.Append("opener_number=@p_opener_number");
			// Every column is overwritten from the model, so fields the caller left unset are
			// written back with the model's defaults.
			strSql.Append(" where id=@p_id ");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_comb_id", OleDbType.Integer,4),
					new OleDbParameter("@p_group_id", OleDbType.Integer,4),
					new OleDbParameter("@p_opener_number", OleDbType.Integer,4),
					new OleDbParameter("@p_id", OleDbType.Integer,4)};
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			parameters[5].Value = model.delete_time;
			parameters[6].Value = model.status;
			parameters[7].Value = model.comb_id;
			parameters[8].Value = model.group_id;
			parameters[9].Value = model.opener_number;
			parameters[10].Value = model.id;

			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
			// A missing id affects zero rows and yields false; no exception is raised for it.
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
		public bool Delete(string id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_morecardgroup ");
			strSql.Append(" where id=@p_id ");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer)			};
			// The string id is handed to an Integer parameter, so its text must be convertible to
			// a number when the command runs.
			parameters[0].Value = id;

			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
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
        /// 删除某组合的所有开门人员
        /// </summary>
        public bool DeleteByCmbID(int cmbid)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_morecardgroup ");
            // Removes every row for the combination, so one call can delete several rows.
            strSql.Append(" where comb_id=@p_id ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.VarChar,50)			};
            parameters[0].Value = cmbid;

            // False here only means no rows matched the comb_id, not that the statement failed.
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
        /// 删除某组的开门组合
        /// </summary>
        public bool DeleteByGroupID(int groupid)
        {
            // This runs first because its subquery reads comb_id from the group's
            // acc_morecardgroup rows, which the next statement deletes; if the order were
            // reversed, the acc_morecardset rows would be left behind. The group id is
            // concatenated as an integer, and this statement's row count is not used in the
            // result.
            DbHelperOleDb.ExecuteSql("delete from acc_morecardset where id in(select comb_id from acc_morecardgroup where  group_id="+groupid+")");
            
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_morecardgroup ");
            strSql.Append(" where group_id=@p_id  ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
            parameters[0].Value = groupid;

            // The return value reflects only the acc_morecardgroup delete; a group with set rows
            // but no link rows returns false.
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
        /// 删除某组的开门组合
        /// </summary>
        public bool DeleteByGroupAndcmbID(int cmbid,int groupid)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_morecardgroup ");
            // Both conditions must hold, so only the single pairing of this group and this
            // combination is removed.
            strSql.Append(" where group_id=@p_id and comb_id=@p_cmbid ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.VarChar,50),
                     new OleDbParameter("@p_cmbid", OleDbType.VarChar,50)
                    };
            // Values are assigned in placeholder order: groupid for @p_id first, then cmbid for
            // @p_cmbid, matching the where clause.
            parameters[0].Value = groupid;
            parameters[1].Value = cmbid;
            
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
		public bool DeleteEx(string strwhere)
		{
            // A null or empty condition returns false without running anything, so this method
            // never deletes the whole table.
            if (!string.IsNullOrEmpty(strwhere))
			{
				StringBuilder strSql=new StringBuilder();
				strSql.Append("delete from acc_morecardgroup ");
                // The condition text is appended as written, so it must be a valid SQL expression
                // over this table's columns.
                strSql.Append(" where  " + strwhere);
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
			else{
				return false;
			}
		}
        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string idlist)
        {
            StringBuilder ids = new StringBuilder();
            // Each comma-separated piece is trimmed and must parse as an int, or the method
            // returns false before any delete runs. For example, "3, 7,12" becomes "3,7,12", while
            // "" or "3," fails, because Split yields an empty piece.
            foreach (string s in idlist.Split(','))
            {
                int n;
                if (!int.TryParse(s.Trim(), out n))
                {
                    return false;
                }
                // The list is rebuilt from the parsed integers, so only digits and commas reach
                // the SQL.
                ids.Append(ids.Length > 0 ? "," : "").Append(n);
            }

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_morecardgroup ");
            strSql.Append(" where id in (" + ids.ToString() + ")  ");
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
        /// 数据库表字段与类成员赋值对照转换
        /// </summary>
        /// <param name="dr">数据库单条数据临时存储</param>
        /// <returns></returns>
        public OBMEVAN.Data.Model.AccMorecardGroup DataConvert(DataRow dr)
        {
            Model.AccMorecardGroup model=new Model.AccMorecardGroup();
            // A database null reads as DBNull, whose ToString is empty, so null columns are
            // skipped and the model keeps its default values.
            if (dr["id"] != null && dr["id"].ToString() != "")
            {
                // The id stays a string here, matching the string id accepted by Exists, Delete
                // and GetModel.
                model.id = dr["id"].ToString();
            }
            if (dr["change_operator"] != null && dr["change_operator"].ToString() != "")
            {
                model.change_operator = dr["change_operator"].ToString();
            }
            if (dr["change_time"] != null && dr["change_time"].ToString() != "")
            {
                // Dates are parsed from their string form using the current culture, and this
                // throws if the text is not a valid date.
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
                // int.Parse throws on any non-integer text, such as a decimal value stored in this
                // column.
                model.status = int.Parse(dr["status"].ToString());
            }
            if (dr["comb_id"] != null && dr["comb_id"].ToString() != "")
            {
                model.comb_id = int.Parse(dr["comb_id"].ToString());
            }
            if (dr["group_id"] != null && dr["group_id"].ToString() != "")
            {
                model.group_id = int.Parse(dr["group_id"].ToString());
            }
            if (dr["opener_number"] != null && dr["opener_number"].ToString() != "")
            {
                model.opener_number = int.Parse(dr["opener_number"].ToString());
            }
            return model;
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public OBMEVAN.Data.Model.AccMorecardGroup GetModel(string id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  ");
            strSql.Append(" id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,comb_id,group_id,opener_number ");
            strSql.Append(" from acc_morecardgroup ");
            strSql.Append(" where id=@p_id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer)			};
            parameters[0].Value = id;
            DataSet ds = DbHelperOleDb.Query(strSql.ToString(), parameters);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Only the first row is converted; a null, table-less or empty result
                        // falls through and returns null.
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
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,comb_id,group_id,opener_number ");
			strSql.Append(" FROM acc_morecardgroup ");
			// A whitespace-only condition gives the unfiltered list, and a null strWhere throws
			// here because Trim is called on it.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			// Column order in the returned set matches the select list, which is the same list
			// GetModel reads.
			return DbHelperOleDb.Query(strSql.ToString());
		}
        /// <summary>
        /// 初始化表
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            // Has no where clause, so every row in the table is removed.
            strSql.Append("delete from acc_morecardgroup");
            // The row count is not returned, so callers cannot tell an empty table from a cleared
            // one.
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString()); 
        }
        /// <summary>
        /// 得到表字段
        /// </summary>
        public DataTable GetFields(string Fields, string strWhere)
        {
            DataTable Table;
            // Fields and strWhere are inserted as written, for example Fields "comb_id" with
            // strWhere "group_id=2" gives "Select comb_id from acc_morecardgroup  where
            // group_id=2".
            string Sql = string.Format("Select {0} from acc_morecardgroup {1}", Fields, string.IsNullOrEmpty(strWhere) ? "" : " where " + strWhere);
            // Takes Tables[0] without checking the result, unlike GetModel, so an empty result set
            // or a null return from the query makes this line throw.
            Table = DbHelperOleDb.Query(Sql).Tables[0];
            return Table;
        }

        #endregion  BasicMethod
	} 
}
