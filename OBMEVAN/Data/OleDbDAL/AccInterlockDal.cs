// ********************************************************************
// 功能说明:
// DAL类

using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.OleDbDAL
{
    /// <summary>
    /// 数据访问类:AccInterlock
    /// </summary>
    public class AccInterlockDal : IAccInterlock
    {
        /// <summary>
        /// Holds no fields. Each method builds its SQL text anew and hands it to DbHelperOleDb, so
        /// nothing carries over between calls.
        /// </summary>
        public AccInterlockDal()
        { }

        /// <summary>
        /// 获取最大Id
        /// </summary>
        public int GetMaxId()
        {
            return DbHelperOleDb.GetMaxID("id", "acc_interlock");
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int id)
        {
            // The query yields a count of rows with this id, which DbHelperOleDb.Exists reports as
            // the boolean result.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from acc_interlock");
            strSql.Append(" where id=@p_id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
            parameters[0].Value = id;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(OBMEVAN.Data.Model.AccInterlock model)
        {
            StringBuilder strSql = new StringBuilder();
            // The column list, the placeholder list and the parameter array below must stay in the
            // same order. OLE DB binds parameters by position, not by name, so reordering one of
            // them would write values into the wrong columns. id is not supplied by this insert.
            strSql.Append("insert into acc_interlock(");
            strSql.Append("change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,device_id,one_mode,two_mode,three_mode,four_mode,InterlockType)");
            strSql.Append(" values (");
            strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_device_id,@p_one_mode,@p_two_mode,@p_three_mode,@p_four_mode,@p_InterlockType)");
            // change_time is bound as an integer while create_time and delete_time are bound as
            // dates; DataConvert reads them back the same way, with int.Parse and DateTime.Parse.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Integer,4),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_device_id", OleDbType.Integer,4),
					new OleDbParameter("@p_one_mode", OleDbType.Boolean,1),
					new OleDbParameter("@p_two_mode", OleDbType.Boolean,1),
					new OleDbParameter("@p_three_mode", OleDbType.Boolean,1),
					new OleDbParameter("@p_four_mode", OleDbType.Boolean,1),
					new OleDbParameter("@p_InterlockType",OleDbType.Integer) };
            parameters[0].Value = model.change_operator;
            parameters[1].Value = model.change_time;
            parameters[2].Value = model.create_operator;
            parameters[3].Value = model.create_time;
            parameters[4].Value = model.delete_operator;
            parameters[5].Value = model.delete_time;
            parameters[6].Value = model.status;
            parameters[7].Value = model.device_id;
            parameters[8].Value = model.one_mode;
            parameters[9].Value = model.two_mode;
            parameters[10].Value = model.three_mode;
            parameters[11].Value = model.four_mode;
            parameters[12].Value = model.InterlockType;
            // Returns the helper's result unchanged; Update and the delete methods treat the
            // result of the same call as an affected-row count.
            return DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(OBMEVAN.Data.Model.AccInterlock model)
        {
            StringBuilder strSql = new StringBuilder();
            // Every column except id is overwritten from the model, so a caller who changes one
            // field must first load the full record, for example with GetModel, or the other
            // columns are replaced by whatever the model holds.
            strSql.Append("update acc_interlock set ");
            strSql.Append("change_operator=@p_change_operator,");
            strSql.Append("change_time=@p_change_time,");
            strSql.Append("create_operator=@p_create_operator,");
            strSql.Append("create_time=@p_create_time,");
            strSql.Append("delete_operator=@p_delete_operator,");
            strSql.Append("delete_time=@p_delete_time,");
            strSql.Append("status=@p_status,");
            strSql.Append("device_id=@p_device_id,");
            strSql.Append("one_mode=@p_one_mode,");
            strSql.Append("two_mode=@p_two_mode,");
            strSql.Append("three_mode=@p_three_mode,");
            // InterlockType is set before four_mode here, unlike the insert, and the parameter
            // array follows this same order; since OLE DB matches parameters by position, the two
            // must be kept aligned when columns are added or moved.
            strSql.Append("InterlockType=@p_InterlockType,");
            strSql.Append("four_mode=@p_four_mode");
            strSql.Append(" where id=@p_id ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Integer,4),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_device_id", OleDbType.Integer,4),
					new OleDbParameter("@p_one_mode", OleDbType.Boolean,1),
					new OleDbParameter("@p_two_mode", OleDbType.Boolean,1),
					new OleDbParameter("@p_three_mode", OleDbType.Boolean,1),
					new OleDbParameter("@p_InterlockType", OleDbType.Integer,4),
					new OleDbParameter("@p_four_mode", OleDbType.Boolean,1),
					new OleDbParameter("@p_id", OleDbType.Integer,4)};
            parameters[0].Value = model.change_operator;
            parameters[1].Value = model.change_time;
            parameters[2].Value = model.create_operator;
            parameters[3].Value = model.create_time;
            parameters[4].Value = model.delete_operator;
            parameters[5].Value = model.delete_time;
            parameters[6].Value = model.status;
            parameters[7].Value = model.device_id;
            parameters[8].Value = model.one_mode;
            parameters[9].Value = model.two_mode;
            parameters[10].Value = model.three_mode;
            parameters[11].Value = model.InterlockType;
            parameters[12].Value = model.four_mode;
            // @p_id comes last because the WHERE clause holds the last placeholder in the
            // statement.
            parameters[13].Value = model.id;

            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
            // True only when at least one row with model.id was changed; an id that does not exist
            // gives false rather than an error.
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public bool DeleteByDevID(int id)
        {

            // Removes every interlock row for one device, not a single record, because the
            // parameter is matched against device_id; returns false when the device had no rows.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_interlock ");
            strSql.Append(" where device_id=@p_id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
            parameters[0].Value = id;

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
        /// 删除一条数据
        /// </summary>
        public bool Delete(int id)
        {

            // Deletes by primary key; false when no row has this id.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_interlock ");
            strSql.Append(" where id=@p_id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
            parameters[0].Value = id;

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
        public bool DeleteList(string idlist)
        {
            StringBuilder ids = new StringBuilder();
            // Each comma-separated token is trimmed and kept only if it parses as an int, and the
            // list is rebuilt from the parsed numbers, so "3, x,7" becomes "3,7". A null list is
            // treated as empty. The text joined into the IN clause therefore only holds digits,
            // minus signs and commas.
            foreach (string item in (idlist ?? "").Split(','))
            {
                int value;
                if (int.TryParse(item.Trim(), out value))
                {
                    if (ids.Length > 0)
                    {
                        ids.Append(",");
                    }
                    ids.Append(value);
                }
            }
            // With no valid id the method returns false without running any SQL, which also keeps
            // an empty "in ()" clause from being sent.
            if (ids.Length == 0)
            {
                return false;
            }
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_interlock ");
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
        /// 得到一个对象实体
        /// </summary>
        public OBMEVAN.Data.Model.AccInterlock DataConvert(System.Data.DataRow dr)
        {
            // Each field is assigned only when its column value is present and not empty; a DBNull
            // value turns into "" through ToString, so such columns keep the model's default
            // values. Every column named here must exist in the row's table, or the DataRow
            // indexer throws.
            OBMEVAN.Data.Model.AccInterlock model = new OBMEVAN.Data.Model.AccInterlock();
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
                // int.Parse and DateTime.Parse throw on text they cannot read; DateTime.Parse uses
                // the current culture when turning the value back from its string form.
                model.change_time = int.Parse(dr["change_time"].ToString());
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
            if (dr["InterlockType"] != null && dr["InterlockType"].ToString() != "")
            {
                model.InterlockType = int.Parse(dr["InterlockType"].ToString());
            }
            if (dr["device_id"] != null && dr["device_id"].ToString() != "")
            {
                model.device_id = int.Parse(dr["device_id"].ToString());
            }
            if (dr["one_mode"] != null && dr["one_mode"].ToString() != "")
            {
                // A stored flag counts as true when its text is "1" or "true" in any letter case;
                // any other non-empty text, such as "0" or "False", gives false. The three other
                // mode columns follow the same rule.
                if (dr["one_mode"].ToString() == "1" || dr["one_mode"].ToString().ToLower() == "true")
                {
                    model.one_mode = true;
                }
                else
                {
                    model.one_mode = false;
                }
            }
            if (dr["two_mode"] != null && dr["two_mode"].ToString() != "")
            {
                if (dr["two_mode"].ToString() == "1" || dr["two_mode"].ToString().ToLower() == "true")
                {
                    model.two_mode = true;
                }
                else
                {
                    model.two_mode = false;
                }
            }
            if (dr["three_mode"] != null && dr["three_mode"].ToString() != "")
            {
                if (dr["three_mode"].ToString() == "1" || dr["three_mode"].ToString().ToLower() == "true")
                {
                    model.three_mode = true;
                }
                else
                {
                    model.three_mode = false;
                }
            }
            if (dr["four_mode"] != null && dr["four_mode"].ToString() != "")
            {
                if (dr["four_mode"].ToString() == "1" || dr["four_mode"].ToString().ToLower() == "true")
                {
                    model.four_mode = true;
                }
                else
                {
                    model.four_mode = false;
                }
            }
            return model;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public OBMEVAN.Data.Model.AccInterlock GetModel(int id)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  ");
            strSql.Append(" id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,device_id,one_mode,two_mode,three_mode,four_mode,InterlockType ");
            strSql.Append(" from acc_interlock ");
            // The int id is joined straight into the SQL text, so no parameter is used here. Only
            // the first matching row is converted; with no row, no table or no DataSet returned,
            // the result is null.
            strSql.Append(" where id=" + id);
            DataSet ds = DbHelperOleDb.Query(strSql.ToString());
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
            strSql.Append("select id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,device_id,one_mode,two_mode,three_mode,four_mode,InterlockType ");
            strSql.Append(" FROM acc_interlock  ");
            // strWhere is appended as raw SQL after "where", so it must be a complete condition in
            // the database's syntax. A blank string selects every row, and null throws on Trim.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperOleDb.Query(strSql.ToString());
        }


        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            // Removes every row of acc_interlock with no condition; the affected-row count is not
            // returned to the caller.
            strSql.Append("delete from acc_interlock");
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
        }
    }
}
