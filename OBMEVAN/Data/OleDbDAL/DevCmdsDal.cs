/*
 * Stores, changes, reads and removes device command rows in the devcmds table. Single-row inserts,
 * updates, deletes and queries go through the OleDb helper classes with SQL built in each method.
 * The batch insert instead writes through an ADO COM Recordset opened on the whole table.
 * DataConvert turns a result row into a DevCmds model and is shared by GetModel. The methods keep
 * no state between calls, so they can be called in any order; each one builds and runs its own
 * statement.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.Text;
using System.Data.SqlClient;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
using ADODB; //引用了com组件中的adodb，使用ADO方式操作access数据库，速度稍微快一些

namespace OBMEVAN.Data.OleDbDAL
{
	// 数据访问类:DevCmds
	public class DevCmdsDal : IDevCmds
	{
		#region  BasicMethod

		///  <summary> 
		/// 得到最大ID 
		/// </summary> 
		public int GetMaxId()

		{
            // Leaves the whole computation to the shared helper, which is given only the id column
            // and the devcmds table name.
            return DbHelperOleDb.GetMaxID("id", "devcmds");
		}

        public bool Exists(int id)
        {

            // Counts rows whose id equals the argument; the helper turns that count into the
            // returned bool.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from devcmds");
            strSql.Append(" where id=@p_id");

            // The OleDb provider binds parameters by their order in the SQL text, not by name, so
            // this array's order must follow the placeholders.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
            parameters[0].Value = id;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public void Add(OBMEVAN.Data.Model.DevCmds model)
        {
            // The id column is not in the column list, so the table supplies that value rather
            // than the model's id.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into devcmds(");
            strSql.Append("change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,SN_id,CmdOperate_id,CmdContent,CmdCommitTime,CmdTransTime,CmdOverTime,CmdReturn,CmdReturnContent,CmdImmediately)");
            strSql.Append(" values (");
            strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_SN_id,@p_CmdOperate_id,@p_CmdContent,@p_CmdCommitTime,@p_CmdTransTime,@p_CmdOverTime,@p_CmdReturn,@p_CmdReturnContent,@p_CmdImmediately)");

            // Sixteen parameters for the sixteen columns, in the same order as the placeholders;
            // OleDb binds by position, so adding or moving a column means changing the SQL text,
            // this array and the index assignments below together.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_SN_id", OleDbType.Integer,4),
					new OleDbParameter("@p_CmdOperate_id", OleDbType.Integer,4),
					new OleDbParameter("@p_CmdContent", OleDbType.LongVarChar),
					new OleDbParameter("@p_CmdCommitTime", OleDbType.Date),
					new OleDbParameter("@p_CmdTransTime", OleDbType.Date),
					new OleDbParameter("@p_CmdOverTime", OleDbType.Date),
					new OleDbParameter("@p_CmdReturn", OleDbType.Integer,4),
					new OleDbParameter("@p_CmdReturnContent", OleDbType.VarChar,50),
					new OleDbParameter("@p_CmdImmediately", OleDbType.Boolean,1)			};
            // Each index refers to the parameter in that position above, so inserting a parameter
            // shifts every index after it.
            parameters[0].Value = model.change_operator;
            parameters[1].Value = model.change_time;
            parameters[2].Value = model.create_operator;
            parameters[3].Value = model.create_time;
            parameters[4].Value = model.delete_operator;
            parameters[5].Value = model.delete_time;
            parameters[6].Value = model.status;
            parameters[7].Value = model.SN_id;
            parameters[8].Value = model.CmdOperate_id;
            parameters[9].Value = model.CmdContent;
            parameters[10].Value = model.CmdCommitTime;
            parameters[11].Value = model.CmdTransTime;
            parameters[12].Value = model.CmdOverTime;
            parameters[13].Value = model.CmdReturn;
            parameters[14].Value = model.CmdReturnContent;
            parameters[15].Value = model.CmdImmediately;

            // The affected-row count from the helper is discarded, so this method gives the caller
            // no sign of how many rows were written.
            DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
        }

        public void AddEx(OBMEVAN.Data.Model.DevCmds model)
        {
            // Builds the same statement and parameters as Add; the only difference is that it runs
            // through DbHelperOleDbEx instead of DbHelperOleDb.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into devcmds(");
            strSql.Append("change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,SN_id,CmdOperate_id,CmdContent,CmdCommitTime,CmdTransTime,CmdOverTime,CmdReturn,CmdReturnContent,CmdImmediately)");
            strSql.Append(" values (");
            strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_SN_id,@p_CmdOperate_id,@p_CmdContent,@p_CmdCommitTime,@p_CmdTransTime,@p_CmdOverTime,@p_CmdReturn,@p_CmdReturnContent,@p_CmdImmediately)");

            OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_SN_id", OleDbType.Integer,4),
					new OleDbParameter("@p_CmdOperate_id", OleDbType.Integer,4),
					new OleDbParameter("@p_CmdContent", OleDbType.LongVarChar),
					new OleDbParameter("@p_CmdCommitTime", OleDbType.Date),
					new OleDbParameter("@p_CmdTransTime", OleDbType.Date),
					new OleDbParameter("@p_CmdOverTime", OleDbType.Date),
					new OleDbParameter("@p_CmdReturn", OleDbType.Integer,4),
					new OleDbParameter("@p_CmdReturnContent", OleDbType.VarChar,50),
					new OleDbParameter("@p_CmdImmediately", OleDbType.Boolean,1)			};
            parameters[0].Value = model.change_operator;
            parameters[1].Value = model.change_time;
            parameters[2].Value = model.create_operator;
            parameters[3].Value = model.create_time;
            parameters[4].Value = model.delete_operator;
            parameters[5].Value = model.delete_time;
            parameters[6].Value = model.status;
            parameters[7].Value = model.SN_id;
            parameters[8].Value = model.CmdOperate_id;
            parameters[9].Value = model.CmdContent;
            parameters[10].Value = model.CmdCommitTime;
            parameters[11].Value = model.CmdTransTime;
            parameters[12].Value = model.CmdOverTime;
            parameters[13].Value = model.CmdReturn;
            parameters[14].Value = model.CmdReturnContent;
            parameters[15].Value = model.CmdImmediately;

            // Executes through the alternative helper class, so which connection is used depends
            // on that class.
            DbHelperOleDbEx.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 增加一批数据
        /// </summary>
        /// <returns>返回成功插入的数据条数</returns>
        public int Add(List<OBMEVAN.Data.Model.DevCmds> modelList)
        {
            // A null or empty list returns 0 before any COM object is created or any connection is
            // opened.
            if (modelList == null || modelList.Count <= 0)
            {
                return 0;
            }

            //使用COM组件插入
            string connectionString = DbHelperADODB.ConnectionString;
            // The connection string comes from DbHelperADODB rather than from the OleDb helper
            // used by the other methods.
            ADODB.Connection oCn = new ADODB.Connection();
            ADODB.Recordset rs = new ADODB.Recordset();
            int count = 0;
            try
            {
                // Opens with an empty user id and password and option value 0, so any credentials
                // must already be in the connection string.
                oCn.Open(connectionString, "", "", 0);

                // adCmdTable makes "devcmds" be read as a table name; a keyset cursor with
                // optimistic locking gives an updatable recordset, which AddNew and Update below
                // need.
                rs.Open("devcmds", oCn, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockOptimistic, (int)CommandTypeEnum.adCmdTable);

                // Missing.Value stands for an omitted optional COM argument, so AddNew and Update
                // run with their default behaviour.
                object oMissing = System.Reflection.Missing.Value;
                foreach (var model in modelList)
                {
                    // AddNew starts a new row buffer; the field values below fill that buffer, and
                    // the row is written only when Update is called.
                    rs.AddNew(oMissing, oMissing);//设置添加的方式
                    // Fields are addressed by column name, so the order here does not matter, but
                    // each name must exist in devcmds; the id column is not set.
                    rs.Fields["change_operator"].Value = model.change_operator;
                    rs.Fields["change_time"].Value = model.change_time;
                    rs.Fields["create_operator"].Value = model.create_operator;
                    rs.Fields["create_time"].Value = model.create_time;
                    rs.Fields["delete_operator"].Value = model.delete_operator;
                    rs.Fields["delete_time"].Value = model.delete_time;
                    rs.Fields["status"].Value = model.status;
                    rs.Fields["SN_id"].Value = model.SN_id;
                    rs.Fields["CmdOperate_id"].Value = model.CmdOperate_id;
                    rs.Fields["CmdContent"].Value = model.CmdContent;
                    rs.Fields["CmdCommitTime"].Value = model.CmdCommitTime;
                    rs.Fields["CmdTransTime"].Value = model.CmdTransTime;
                    rs.Fields["CmdOverTime"].Value = model.CmdOverTime;
                    rs.Fields["CmdReturn"].Value = model.CmdReturn;
                    rs.Fields["CmdReturnContent"].Value = model.CmdReturnContent;
                    rs.Fields["CmdImmediately"].Value = model.CmdImmediately;
                    // Each row is written as soon as it is filled, so rows saved before a later
                    // failure stay in the table.
                    rs.Update(oMissing, oMissing);//设置更新状态

                    // The counter goes up only after Update returns, so it always equals the
                    // number of rows already written.
                    count++;
                }

                rs.Close();
                oCn.Close();

                return count;
            }
            catch
            {
                // Any exception ends the loop and returns the rows saved so far; for example, a
                // list of five that fails on the third item returns 2, and the first two rows
                // remain stored.
                return count;
            }
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(OBMEVAN.Data.Model.DevCmds model)
        {
            // Changes only status and the four transfer and result columns, matched by primary
            // key; the operator, creation and content columns keep their stored values.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update devcmds set ");
            strSql.Append("status=@p_status,");
            strSql.Append("CmdTransTime=@p_CmdTransTime,");
            strSql.Append("CmdOverTime=@p_CmdOverTime,");
            strSql.Append("CmdReturn=@p_CmdReturn,");
            strSql.Append("CmdReturnContent=@p_CmdReturnContent");
            strSql.Append(" where id=@p_id");

            // @p_id comes last because its placeholder is last in the SQL text, which matters for
            // positional OleDb binding.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_status",OleDbType.Integer,4),
					new OleDbParameter("@p_CmdTransTime",OleDbType.Date),
					new OleDbParameter("@p_CmdOverTime",OleDbType.Date),
					new OleDbParameter("@p_CmdReturn",OleDbType.Integer,4),
					new OleDbParameter("@p_CmdReturnContent",OleDbType.VarChar,50),
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
            parameters[0].Value = model.status;
            parameters[1].Value = model.CmdTransTime;
            parameters[2].Value = model.CmdOverTime;
            parameters[3].Value = model.CmdReturn;
            parameters[4].Value = model.CmdReturnContent;
            parameters[5].Value = model.id;

            // True if at least one row changed; an id that matches no row gives false rather than
            // an error.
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
        /// sDK cmd
        /// </summary>
        public bool UpdateEx(OBMEVAN.Data.Model.DevCmds model)
        {
            // Sets the same five columns as Update, but rows are matched by SN_id, so every
            // pending row for that SN_id is changed at once.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update devcmds set ");
            strSql.Append("status=@p_status,");
            strSql.Append("CmdTransTime=@p_CmdTransTime,");
            strSql.Append("CmdOverTime=@p_CmdOverTime,");
            strSql.Append("CmdReturn=@p_CmdReturn,");
            strSql.Append("CmdReturnContent=@p_CmdReturnContent");
            // The placeholder is named @p_id, but it receives model.SN_id below, not model.id.
            strSql.Append(" where SN_id=@p_id "); 
            // Only rows that still have status 0 match. Once this call has set a non-zero status,
            // repeating it changes nothing and returns false.
            strSql.Append(" and status = 0 ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_status",OleDbType.Integer,4),
					new OleDbParameter("@p_CmdTransTime",OleDbType.Date),
					new OleDbParameter("@p_CmdOverTime",OleDbType.Date),
					new OleDbParameter("@p_CmdReturn",OleDbType.Integer,4),
					new OleDbParameter("@p_CmdReturnContent",OleDbType.VarChar,50),
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
            parameters[0].Value = model.status;
            parameters[1].Value = model.CmdTransTime;
            parameters[2].Value = model.CmdOverTime;
            parameters[3].Value = model.CmdReturn;
            parameters[4].Value = model.CmdReturnContent;
            // The sixth parameter fills the SN_id condition, in keeping with the positional
            // binding.
            parameters[5].Value = model.SN_id;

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
        /// 更新数据状态
        /// </summary>
        public int UpdateStatus(int status, string strWhere)
        {
            // The status is formatted straight into the text, and strWhere is appended as written
            // after "where ". A null or blank strWhere updates every row. For example, status 2
            // with strWhere "SN_id=7" gives "Update devcmds set status=2 where SN_id=7".
            string sql = string.Format("Update devcmds set status={0} {1}", status, ((strWhere != null && strWhere.Trim() != "") ? "where " + strWhere : ""));

            int count = DbHelperOleDb.ExecuteSql(sql);

            // Returns the helper's affected-row count, so 0 means no row matched.
            return count;

        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(int id)
        {

            // Removes at most the one row with the given primary key.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from devcmds ");
            strSql.Append(" where id=@p_id");

            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
            parameters[0].Value = id;


            // True only when a row was actually deleted; an unknown id gives false.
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
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from devcmds ");
            // The id list is rebuilt by JoinIds before it goes into the text. For example, "3,
            // 5,,8" becomes "3,5,8", which gives "where id in (3,5,8)".
            strSql.Append(" where id in (" + JoinIds(idlist) + ")  ");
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
        /// 根据机器序号批量删除命令
        /// </summary>
        public int DeleteByMachineId(string idList)
        {
            // Same normalisation as DeleteList, but it matches on SN_id and returns the number of
            // deleted commands instead of a bool.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from devcmds ");
            strSql.Append(" where SN_id in (" + JoinIds(idList) + ")  ");
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());

            return rows;
        }

        /// <summary>
        /// Splits on commas, trims each piece, skips empty ones and re-emits each as an
        /// invariant-culture integer. For example, " 12 ,+4,,007" becomes "12,4,7". A null list
        /// gives an empty string. A non-numeric piece throws FormatException and a value outside
        /// int range throws OverflowException, before any SQL runs.
        /// </summary>
        private static string JoinIds(string idList)
        {
            List<string> ids = new List<string>();
            foreach (string part in (idList ?? "").Split(','))
            {
                string item = part.Trim();
                if (item == "")
                {
                    continue;
                }
                ids.Add(int.Parse(item, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
            }
            return string.Join(",", ids.ToArray());
        }

        /// <summary>
        /// Copies a result row into a new model; the row must contain all seventeen named columns,
        /// because the DataRow indexer throws for a missing column name.
        /// </summary>
        public OBMEVAN.Data.Model.DevCmds DataConvert(DataRow dr)
        {
            OBMEVAN.Data.Model.DevCmds model = new OBMEVAN.Data.Model.DevCmds();

            // Database nulls arrive as DBNull, whose ToString is empty, so the empty-string test
            // skips them and the model field keeps its default.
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
                // Date columns are turned into text and parsed back with the current culture, so
                // the text form must be one that DateTime.Parse accepts in that culture.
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
                // Integer columns are parsed from their text form; a non-integer value would throw
                // FormatException here.
                model.status = int.Parse(dr["status"].ToString());
            }
            if (dr["SN_id"] != null && dr["SN_id"].ToString() != "")
            {
                model.SN_id = int.Parse(dr["SN_id"].ToString());
            }
            if (dr["CmdOperate_id"] != null && dr["CmdOperate_id"].ToString() != "")
            {
                model.CmdOperate_id = int.Parse(dr["CmdOperate_id"].ToString());
            }
            if (dr["CmdContent"] != null && dr["CmdContent"].ToString() != "")
            {
                model.CmdContent = dr["CmdContent"].ToString();
            }
            if (dr["CmdCommitTime"] != null && dr["CmdCommitTime"].ToString() != "")
            {
                model.CmdCommitTime = DateTime.Parse(dr["CmdCommitTime"].ToString());
            }
            if (dr["CmdTransTime"] != null && dr["CmdTransTime"].ToString() != "")
            {
                model.CmdTransTime = DateTime.Parse(dr["CmdTransTime"].ToString());
            }
            if (dr["CmdOverTime"] != null && dr["CmdOverTime"].ToString() != "")
            {
                model.CmdOverTime = DateTime.Parse(dr["CmdOverTime"].ToString());
            }
            if (dr["CmdReturn"] != null && dr["CmdReturn"].ToString() != "")
            {
                model.CmdReturn = int.Parse(dr["CmdReturn"].ToString());
            }
            if (dr["CmdReturnContent"] != null && dr["CmdReturnContent"].ToString() != "")
            {
                model.CmdReturnContent = dr["CmdReturnContent"].ToString();
            }
            if (dr["CmdImmediately"] != null && dr["CmdImmediately"].ToString() != "")
            {
                // "1" or "true" in any letter case gives true; any other non-empty text, such as
                // "0" or "False", gives false.
                if ((dr["CmdImmediately"].ToString() == "1") || (dr["CmdImmediately"].ToString().ToLower() == "true"))
                {
                    model.CmdImmediately = true;
                }
                else
                {
                    model.CmdImmediately = false;
                }
            }
            return model;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public OBMEVAN.Data.Model.DevCmds GetModel(int id)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  ");
            // Selects the same columns DataConvert reads, so a column added to one of them must be
            // added to the other.
            strSql.Append(" id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,SN_id,CmdOperate_id,CmdContent,CmdCommitTime,CmdTransTime,CmdOverTime,CmdReturn,CmdReturnContent,CmdImmediately ");
            strSql.Append(" from devcmds ");
            // The id is an int and is appended as plain digits, so no quoting is needed.
            strSql.Append(" where id=" + id);

            DataSet ds = DbHelperOleDb.Query(strSql.ToString());
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Only the first row is converted; with a primary-key match there should
                        // be at most one.
                        return DataConvert(ds.Tables[0].Rows[0]);
                    }
                }
            }
            // Reached when the helper returns null, no table or no rows, so callers must check for
            // null.
            return null;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,SN_id,CmdOperate_id,CmdContent,CmdCommitTime,CmdTransTime,CmdOverTime,CmdReturn,CmdReturnContent,CmdImmediately ");
            strSql.Append(" FROM devcmds ");
            // strWhere is appended as written after " where "; a blank value returns every row.
            // The Trim call requires strWhere to be non-null.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperOleDb.Query(strSql.ToString());
        }


        /// <summary>
        ///	清空表
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            // Deletes every row in devcmds without a condition.
            strSql.Append("delete from devcmds");

            // The affected-row count is kept in a local and not returned, so callers cannot tell
            // how many rows were removed.
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());

        }

        /// <summary>
        /// 清除过期数据
        /// </summary>
        public void Clear()
        {
            StringBuilder strSql = new StringBuilder();

            // The cutoff is one month before the current local time, and the time of day is then
            // replaced by midnight in the text below.
            DateTime lastTime = DateTime.Now.AddMonths(-1);

            // The year, month and day are joined with hyphens without zero padding, so a
            // single-digit month or day stays one digit.
            string date = lastTime.Year + "-" + lastTime.Month + "-" + lastTime.Day
                + " 00:00:00";

            // The # delimiters mark an Access date literal. Only rows with status 1 and a
            // CmdCommitTime at or before the cutoff are deleted; rows with other statuses are kept
            // however old they are.
            strSql.Append("delete from devcmds where status=1 and CmdCommitTime<=#"+ date  +"# ");

            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());

        }




        /// <summary>
        /// 获得数据总记录条数
        /// </summary>
        public long GetCount(string strWhere)
        {

            long count = 0;
            // The "1=1" condition lets an optional filter be joined with " and " without a
            // separate branch for the first condition.
            string sql = "Select Count(*) From devcmds where 1=1 ";
            if (!(strWhere == null || strWhere.Trim() == ""))
            {
                // A null or blank strWhere leaves the plain count of all rows.
                sql = sql + " and " + strWhere;
            }

            DataTable dt = DbHelperOleDb.Query(sql).Tables[0];
            // TryParse leaves count at 0 if the value cannot be read as a long, but the code still
            // needs the query to return a table with at least one row.
            long.TryParse(dt.Rows[0][0].ToString(), out count);
            return count;
        }
        #endregion  BasicMethod
    } // End class
} // End namespace
