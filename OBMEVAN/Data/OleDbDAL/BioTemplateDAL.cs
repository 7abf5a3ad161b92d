/*
 * Maps BioTemplate rows to and from OBMEVAN.Data.Model.BioTemplate objects through the static
 * DbHelperOleDb helper. Private builders produce the SQL text and parameter array for an insert,
 * an update, or a delete by ID, UserID or BadgeNumber. The single-record methods run one built
 * statement directly, while the list methods collect one SqlStatement per item and pass them all
 * to ExecuteMultiSql in one call. Reads come back as a DataSet or DataTable, and DataRowToModel
 * turns one row into a model. The class holds no fields, so each call works only with its
 * arguments and the database.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Text;
using System.Collections.Generic;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Data.IDAL;
namespace OBMEVAN.Data.OleDbDAL
{
	/// <summary>
	/// 数据访问类:BioTemplate
	/// </summary>
    public class BioTemplateDAL : IBioTemplate
    {

        #region  BasicMethod
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(OBMEVAN.Data.Model.BioTemplate model)
        {
            // Uses the same builder as the list overload, so a single insert and a batch insert
            // always write the same columns with the same parameter types.
            StringBuilder strSql;
            OleDbParameter[] parameters;
            GetInsertSQLFromModel(model, out strSql, out parameters);
            // ExecuteSql yields an int (Update and Delete store it in an int named rows), so here
            // it arrives boxed and is converted back. The insert text selects nothing, so the
            // value returned is ExecuteSql's result and not a newly generated ID.
            object obj = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
            if (obj == null)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(obj);
            }
        }

        /// <summary>
        /// The column list, the placeholder list and the parameter array share one order.
        /// OleDbCommand binds parameters by position, not by name, so p[i] fills the i-th
        /// placeholder. Adding a column means inserting it at the same position in all three
        /// places, plus a matching Value assignment below.
        /// </summary>
        private static void GetInsertSQLFromModel(OBMEVAN.Data.Model.BioTemplate model, out StringBuilder strSql, out OleDbParameter[] parameters)
        {
            strSql = new StringBuilder();
            strSql.Append("insert into BioTemplate(");
            strSql.Append("UserID,BadgeNumber,CreateOperator,CreateTime,ValidFlag,IsDuress,BioType,Version,DataFormat,TemplateNO,TemplateNOIndex,nOldType,TemplateData");
            strSql.Append(")");
            strSql.Append(" values (");
            strSql.Append("@UserID,@BadgeNumber,@CreateOperator,@CreateTime,@ValidFlag,@IsDuress,@BioType,@Version,@DataFormat,@TemplateNO,@TemplateNOIndex,@nOldType,@TemplateData");
            strSql.Append(")");
            strSql.Append(";");
            OleDbParameter[] p = {
					new OleDbParameter("@UserID", OleDbType.Integer,4),
					new OleDbParameter("@BadgeNumber", OleDbType.VarChar,24),
					new OleDbParameter("@CreateOperator", OleDbType.VarChar,30),
					new OleDbParameter("@CreateTime", OleDbType.Date),
					new OleDbParameter("@ValidFlag", OleDbType.VarChar,1),
					new OleDbParameter("@IsDuress", OleDbType.VarChar,1),
					new OleDbParameter("@BioType", OleDbType.Integer,4),
					new OleDbParameter("@Version", OleDbType.VarChar,20),
					new OleDbParameter("@DataFormat", OleDbType.Integer,4),
					new OleDbParameter("@TemplateNO", OleDbType.Integer,4),
					new OleDbParameter("@TemplateNOIndex", OleDbType.Integer,4),
					new OleDbParameter("@nOldType", OleDbType.Integer,4),
					new OleDbParameter("@TemplateData", OleDbType.VarChar,3000)};
            // Each index follows the array above, so reordering either side without the other
            // shifts model values into the wrong columns.
            p[0].Value = model.UserID;
            p[1].Value = model.BadgeNumber;
            p[2].Value = model.CreateOperator;
            p[3].Value = model.CreateTime;
            p[4].Value = model.ValidFlag;
            p[5].Value = model.IsDuress;
            p[6].Value = model.BioType;
            p[7].Value = model.Version;
            p[8].Value = model.DataFormat;
            p[9].Value = model.TemplateNO;
            p[10].Value = model.TemplateNOIndex;
            p[11].Value = model.nOldType;
            p[12].Value = model.TemplateData;

            parameters = p;
        }

        /// <summary>
        /// Builds one insert per model, in list order, and sends the whole batch in a single
        /// ExecuteMultiSql call, returning that call's int result. An empty list produces an empty
        /// batch.
        /// </summary>
        public int Add(List<OBMEVAN.Data.Model.BioTemplate> list)
        {
            List<SqlStatement> lststmt = new List<SqlStatement>();
            foreach (OBMEVAN.Data.Model.BioTemplate model in list)
            {
                SqlStatement entity = new SqlStatement();
                StringBuilder strSql;
                OleDbParameter[] parameters;
                GetInsertSQLFromModel(model, out strSql, out parameters);
                entity.CommandText = strSql.ToString();
                entity.Parameters = parameters;
                lststmt.Add(entity);
            }
            // throw; rethrows the same exception object with its original stack trace, so callers
            // see the batch failure exactly as DbHelperOleDb raised it.
            try
            {
                return DbHelperOleDb.ExecuteMultiSql(lststmt);
            }
            catch (Exception)
            {
                throw;
            }
        }

        private static void GetUpdateSqlFromModel(OBMEVAN.Data.Model.BioTemplate model, out StringBuilder strSql, out  OleDbParameter[] parameters)
        {
            strSql = new StringBuilder();
            strSql.Append("update BioTemplate set ");
            strSql.Append("UserID=@UserID,");
            strSql.Append("CreateOperator=@CreateOperator,");
            strSql.Append("CreateTime=@CreateTime,");
            strSql.Append("ValidFlag=@ValidFlag,");
            strSql.Append("IsDuress=@IsDuress,");
            strSql.Append("DataFormat=@DataFormat,");
            strSql.Append("nOldType=@nOldType,");
            strSql.Append("TemplateData=@TemplateData,");
            strSql.Append("BadgeNumber=@BadgeNumber,");
            strSql.Append("BioType=@BioType,");
            strSql.Append("Version=@Version,");
            strSql.Append("TemplateNO=@TemplateNO,");
            strSql.Append("TemplateNOIndex=@TemplateNOIndex");
            strSql.Append(" where ID=@ID");
            OleDbParameter[] p = {
					new OleDbParameter("@UserID", OleDbType.Integer,4),
					new OleDbParameter("@CreateOperator", OleDbType.VarChar,30),
					new OleDbParameter("@CreateTime", OleDbType.Date),
					new OleDbParameter("@ValidFlag", OleDbType.VarChar,1),
					new OleDbParameter("@IsDuress", OleDbType.VarChar,1),
					new OleDbParameter("@DataFormat", OleDbType.Integer,4),
					new OleDbParameter("@nOldType", OleDbType.Integer,4),
					new OleDbParameter("@TemplateData", OleDbType.VarChar,3000),
					new OleDbParameter("@BadgeNumber", OleDbType.VarChar,24),
					new OleDbParameter("@BioType", OleDbType.Integer,4),
					new OleDbParameter("@Version", OleDbType.VarChar,20),
					new OleDbParameter("@TemplateNO", OleDbType.Integer,4),
					new OleDbParameter("@TemplateNOIndex", OleDbType.Integer,4),
					new OleDbParameter("@ID", OleDbType.Integer,4)};
            // Example: p[13] carries model.ID into where ID=@ID; a model whose ID matches no row
            // updates nothing, and Update then returns false.
            p[0].Value = model.UserID;
            p[1].Value = model.CreateOperator;
            p[2].Value = model.CreateTime;
            p[3].Value = model.ValidFlag;
            p[4].Value = model.IsDuress;
            p[5].Value = model.DataFormat;
            p[6].Value = model.nOldType;
            p[7].Value = model.TemplateData;
            p[8].Value = model.BadgeNumber;
            p[9].Value = model.BioType;
            p[10].Value = model.Version;
            p[11].Value = model.TemplateNO;
            p[12].Value = model.TemplateNOIndex;
            p[13].Value = model.ID;

            parameters = p;
        }

        /// <summary>
        /// Returns true only when ExecuteSql reports more than zero rows. An ID with no row gives
        /// false, while database errors are rethrown unchanged.
        /// </summary>
        public bool Update(OBMEVAN.Data.Model.BioTemplate model)
        {
            StringBuilder strSql;
            OleDbParameter[] parameters;
            GetUpdateSqlFromModel(model, out strSql, out parameters);
            try
            {
                int rows = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
                return rows > 0;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same batching as the list Add, but with update statements; it returns ExecuteMultiSql's
        /// single int result rather than one outcome per model.
        /// </summary>
        public int Update(List<OBMEVAN.Data.Model.BioTemplate> list)
        {
            List<SqlStatement> lststmt = new List<SqlStatement>();
            foreach (OBMEVAN.Data.Model.BioTemplate model in list)
            {
                SqlStatement entity = new SqlStatement();
                StringBuilder strSql;
                OleDbParameter[] parameters;
                GetUpdateSqlFromModel(model, out strSql, out parameters);
                entity.CommandText = strSql.ToString();
                entity.Parameters = parameters;
                lststmt.Add(entity);
            }
            try
            {
                return DbHelperOleDb.ExecuteMultiSql(lststmt);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int ID)
		{
            // Uses the same builder as DeleteList, so deleting one ID and deleting a list of IDs
            // run identical SQL per ID.
            StringBuilder strSql;
            OleDbParameter[] parameters;
            GetDeleteSqlByID(ID, out strSql, out parameters); 
            try
            {
                int rows = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
                return rows > 0;
            }
            catch (Exception)
            {
                throw;
            }
		}

        /// <summary>
        /// Removes at most the row with this primary ID, bound through a single Integer parameter.
        /// </summary>
        private static void GetDeleteSqlByID(int ID, out StringBuilder strSql, out  OleDbParameter[] parameters)
        {
            strSql = new StringBuilder();
            strSql.Append("delete from BioTemplate ");
            strSql.Append(" where ID=@ID");
            OleDbParameter[] p = {
					new OleDbParameter("@ID", OleDbType.Integer,4)};
            p[0].Value = ID;

            parameters = p;
        }

        /// <summary>
        /// Builds one delete per ID and sends them all in one ExecuteMultiSql call; the returned
        /// int is that call's result for the whole batch.
        /// </summary>
        public int DeleteList(List<int> list)
        {
            List<SqlStatement> lststmt = new List<SqlStatement>();
            foreach (int id in list)
            {
                SqlStatement entity = new SqlStatement();
                StringBuilder strSql;
                OleDbParameter[] parameters;
                GetDeleteSqlByID(id, out strSql, out parameters);
                entity.CommandText = strSql.ToString();
                entity.Parameters = parameters;
                lststmt.Add(entity);
            }
            try
            {
                return DbHelperOleDb.ExecuteMultiSql(lststmt);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// The ID argument is compared with the UserID column, not the ID column, so one statement
        /// removes every template row belonging to that user.
        /// </summary>
        private static void GetDeleteSqlByUserID(int ID, out StringBuilder strSql, out OleDbParameter[] parameters)
        {
            strSql = new StringBuilder();
            strSql.Append("delete from BioTemplate ");
            strSql.Append(" where UserID=@UserID");
            OleDbParameter[] p = {
					new OleDbParameter("@UserID", OleDbType.Integer,4)};
            p[0].Value = ID;

            parameters = p;
        }

        /// <summary>
        /// One statement per user ID, each removing all templates of that user, sent together
        /// through ExecuteMultiSql.
        /// </summary>
        public int DeleteUserIDList(List<int> list)
        {
            List<SqlStatement> lststmt = new List<SqlStatement>();
            foreach (int id in list)
            {
                SqlStatement entity = new SqlStatement();
                StringBuilder strSql;
                OleDbParameter[] parameters;
                GetDeleteSqlByUserID(id, out strSql, out parameters);
                entity.CommandText = strSql.ToString();
                entity.Parameters = parameters;
                lststmt.Add(entity);
            }
            try
            {
                return DbHelperOleDb.ExecuteMultiSql(lststmt);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// One delete per badge number string, removing every template row whose BadgeNumber
        /// matches, all sent together through ExecuteMultiSql.
        /// </summary>
        public int DeletePinList(List<string> list)
        {
            List<SqlStatement> lststmt = new List<SqlStatement>();
            foreach (string pin in list)
            {
                SqlStatement entity = new SqlStatement();
                StringBuilder strSql;
                OleDbParameter[] parameters;
                GetDeleteSqlByPin(pin, out strSql, out parameters);
                entity.CommandText = strSql.ToString();
                entity.Parameters = parameters;
                lststmt.Add(entity);
            }
            try
            {
                return DbHelperOleDb.ExecuteMultiSql(lststmt);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Matches BadgeNumber exactly as stored, with the parameter declared as VarChar(24), the
        /// same type the insert and update use for this column.
        /// </summary>
        private static void GetDeleteSqlByPin(string pinStr, out StringBuilder strSql, out OleDbParameter[] parameters)
        {
            strSql = new StringBuilder();
            strSql.Append("delete from BioTemplate ");
            strSql.Append(" where BadgeNumber=@BadgeNumber");
            OleDbParameter[] p = {
					new OleDbParameter("@BadgeNumber", OleDbType.VarChar,24)};
            p[0].Value = pinStr;

            parameters = p;
        }

        #region 清空指纹
        /// <summary>
        /// 清空指纹
        /// </summary>
        public int InitTable()
        {
            // The statement has no WHERE clause and no parameters, so it removes every BioTemplate
            // row; the method returns ExecuteSql's result.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from BioTemplate");
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
            return rows;

        }
        #endregion

        /// <summary>
        /// 获取最大ID
        /// </summary>
        public int GetMaxId()
        {
            // Passes the ID column and table name to DbHelperOleDb.GetMaxID; what it yields for an
            // empty table is decided inside that helper.
            return DbHelperOleDb.GetMaxID("ID", "BioTemplate");
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int ID)
        {
            // Counts rows with this ID; DbHelperOleDb.Exists turns the count query's result into
            // the bool returned here.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from BioTemplate");
            strSql.Append(" where  ID=@ID ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@ID", OleDbType.Integer,4)			};
            parameters[0].Value = ID;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 是否有重复的记录
        /// </summary>
        public bool Exists(string BadgeNumber, int BioType, string Version, int TemplateNO, int TemplateNOIndex, int ID)
        {
            // Looks for another row with the same BadgeNumber, BioType, Version, TemplateNO and
            // TemplateNOIndex. ID<>@ID leaves the row being edited out of its own check. Example:
            // editing row 7 passes ID 7, so only a different row with the same five values makes
            // this true; for a new record, pass an ID that no row holds.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from BioTemplate");
            strSql.Append(" where BadgeNumber=@BadgeNumber and BioType=@BioType and Version=@Version and TemplateNO=@TemplateNO and TemplateNOIndex=@TemplateNOIndex and ID<>@ID ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@BadgeNumber", OleDbType.VarChar,24),
					new OleDbParameter("@BioType", OleDbType.Integer,4),
					new OleDbParameter("@Version", OleDbType.VarChar,20),
					new OleDbParameter("@TemplateNO", OleDbType.Integer,4),
					new OleDbParameter("@TemplateNOIndex", OleDbType.Integer,4),
					new OleDbParameter("@ID", OleDbType.Integer,4)			};
            parameters[0].Value = BadgeNumber;
            parameters[1].Value = BioType;
            parameters[2].Value = Version;
            parameters[3].Value = TemplateNO;
            parameters[4].Value = TemplateNOIndex;
            parameters[5].Value = ID;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public OBMEVAN.Data.Model.BioTemplate GetModel(int ID)
        {

            // The column list must contain every column DataRowToModel reads, because the DataRow
            // indexer throws for a column name the table does not have. top 1 caps the result at
            // one row.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  top 1 UserID,BadgeNumber,CreateOperator,CreateTime,ValidFlag,IsDuress,BioType,Version,DataFormat,TemplateNO,TemplateNOIndex,nOldType,TemplateData,ID from BioTemplate ");
            strSql.Append(" where ID=@ID");
            OleDbParameter[] parameters = {
					new OleDbParameter("@ID", OleDbType.Integer,4)			};
            parameters[0].Value = ID;

            OBMEVAN.Data.Model.BioTemplate model = new OBMEVAN.Data.Model.BioTemplate();
            DataSet ds = DbHelperOleDb.Query(strSql.ToString(), parameters);
            // No matching row returns null rather than an empty model, so callers must check for
            // null.
            if (ds.Tables[0].Rows.Count > 0)
            {
                return DataRowToModel(ds.Tables[0].Rows[0]);
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public OBMEVAN.Data.Model.BioTemplate DataRowToModel(DataRow row)
        {
            // A null row returns a new model with default property values. Database NULLs arrive
            // as DBNull.Value, never C# null, and DBNull.ToString() is an empty string. So numeric
            // and date fields keep their defaults on NULL, while string fields receive "".
            // Example: a row with NULL Version and NULL BioType gives Version == "" and leaves
            // BioType at its default.
            OBMEVAN.Data.Model.BioTemplate model = new OBMEVAN.Data.Model.BioTemplate();
            if (row != null)
            {
                if (row["UserID"] != null && row["UserID"].ToString() != "")
                {
                    model.UserID = int.Parse(row["UserID"].ToString());
                }
                if (row["BadgeNumber"] != null)
                {
                    model.BadgeNumber = row["BadgeNumber"].ToString();
                }
                if (row["CreateOperator"] != null)
                {
                    model.CreateOperator = row["CreateOperator"].ToString();
                }
                if (row["CreateTime"] != null && row["CreateTime"].ToString() != "")
                {
                    // CreateTime makes a round trip through text: both the ToString call and
                    // DateTime.Parse use the current culture's date format.
                    model.CreateTime = DateTime.Parse(row["CreateTime"].ToString());
                }
                if (row["ValidFlag"] != null)
                {
                    model.ValidFlag = row["ValidFlag"].ToString();
                }
                if (row["IsDuress"] != null)
                {
                    model.IsDuress = row["IsDuress"].ToString();
                }
                if (row["BioType"] != null && row["BioType"].ToString() != "")
                {
                    model.BioType = int.Parse(row["BioType"].ToString());
                }
                if (row["Version"] != null)
                {
                    model.Version = row["Version"].ToString();
                }
                if (row["DataFormat"] != null && row["DataFormat"].ToString() != "")
                {
                    model.DataFormat = int.Parse(row["DataFormat"].ToString());
                }
                if (row["TemplateNO"] != null && row["TemplateNO"].ToString() != "")
                {
                    model.TemplateNO = int.Parse(row["TemplateNO"].ToString());
                }
                if (row["TemplateNOIndex"] != null && row["TemplateNOIndex"].ToString() != "")
                {
                    model.TemplateNOIndex = int.Parse(row["TemplateNOIndex"].ToString());
                }
                if (row["nOldType"] != null && row["nOldType"].ToString() != "")
                {
                    model.nOldType = int.Parse(row["nOldType"].ToString());
                }
                if (row["TemplateData"] != null)
                {
                    model.TemplateData = row["TemplateData"].ToString();
                }
                if (row["ID"] != null && row["ID"].ToString() != "")
                {
                    model.ID = int.Parse(row["ID"].ToString());
                }
            }
            return model;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            // strWhere is appended as SQL text after where, so it must be a complete condition in
            // the database's own syntax. An empty or blank string returns all rows, and a null
            // string throws from Trim.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select UserID,BadgeNumber,CreateOperator,CreateTime,ValidFlag,IsDuress,BioType,Version,DataFormat,TemplateNO,TemplateNOIndex,nOldType,TemplateData,ID ");
            strSql.Append(" FROM BioTemplate ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperOleDb.Query(strSql.ToString());
        }

        /// <summary>
        /// Implemented explicitly, so it can be called only through an IBioTemplate reference. A
        /// null result from GetSingle becomes 0; otherwise the count is converted to int.
        /// </summary>
        int IBioTemplate.GetRecordCount(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) FROM BioTemplate ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            object obj = DbHelperOleDb.GetSingle(strSql.ToString());
            if (obj == null)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(obj);
            }
        }


        /// <summary>
        /// 获得指定字段
        /// </summary>
        public DataTable GetFields(string Fields, string strWhere)
        {
            // Fields is inserted verbatim as the select list, for example "ID,UserID". Unlike
            // GetList, a null strWhere is treated as no filter. Only the first table of the query
            // result is returned.
            string strSql = string.Format("Select {0} From BioTemplate ", Fields);
            if (strWhere != null && strWhere.Trim() != "")
            {
                strSql += "Where " + strWhere;
            }
            return DbHelperOleDb.Query(strSql).Tables[0];
        }

        /// <summary>
        /// 获得各人员指定生物类型的模版数量
        /// </summary>
        /// <returns>以用户Id为键的模版数量</returns>
        public Dictionary<int, int> GetUserId_BioTemplateCountDic(OBMEVAN.Data.Model.BioTemplateType BioType, string Version)
        {
            // Count([TemplateData]) counts only rows whose TemplateData is not NULL. Grouping by
            // UserId yields one row per user, so dic.Add below meets no duplicate key. BioType
            // goes into the SQL text as its integer value, while Version stays a parameter.
            Dictionary<int, int> dic = new Dictionary<int, int>();

            StringBuilder strSql = new StringBuilder();
            strSql.Append("Select Count([TemplateData]) as TemplateCount,USERID From [BioTemplate] ");
            strSql.Append("Where 1=1");
            strSql.Append(string.Format(" AND BioType={0}", (int)BioType));
            strSql.Append(" AND Version=@Version");
            strSql.Append(" Group by UserId ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@Version", OleDbType.VarChar,20)			};
            // A null Version is sent as an empty string, so the count then covers only rows whose
            // Version equals "".
            parameters[0].Value = Version ?? string.Empty;
            DataTable dtBioTemplates = DbHelperOleDb.Query(strSql.ToString(), parameters).Tables[0];
            foreach (DataRow row in dtBioTemplates.Rows)
            {
                int templateCount, userId;
                // Rows whose count or user ID do not parse as int are skipped instead of failing;
                // a NULL UserID group, for example, reads as "". Example: users 5 and 9 with 2 and
                // 1 templates give {5:2, 9:1}. Users with no matching rows are absent rather than
                // mapped to 0.
                if (!int.TryParse(row["TemplateCount"].ToString(), out templateCount))
                    continue;
                if (!int.TryParse(row["USERID"].ToString(), out userId))
                    continue;
                dic.Add(userId, templateCount);
            }
            return dic;
        }

        /// <summary>
        /// 获得各人员指定生物类型的模版数量Pin索引 2014-04-14 添加
        /// </summary>
        /// <returns>以人员编号为键的模版数量</returns>
        public Dictionary<string, int> GetUserPin_BioTemplateCountDic(OBMEVAN.Data.Model.BioTemplateType BioType, string Version)
        {
            // Same count and filters as GetUserId_BioTemplateCountDic, but grouped and keyed by
            // BadgeNumber. A NULL BadgeNumber group becomes the key "" because DBNull.ToString()
            // is empty.
            Dictionary<string, int> dic = new Dictionary<string, int>();

            StringBuilder strSql = new StringBuilder();
            strSql.Append("Select Count([TemplateData]) as TemplateCount,BadgeNumber From [BioTemplate] ");
            strSql.Append("Where 1=1");
            strSql.Append(string.Format(" AND BioType={0}", (int)BioType));
            strSql.Append(" AND Version=@Version");
            strSql.Append(" Group by BadgeNumber ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@Version", OleDbType.VarChar,20)			};
            parameters[0].Value = Version ?? string.Empty;
            DataTable dtBioTemplates = DbHelperOleDb.Query(strSql.ToString(), parameters).Tables[0];
            foreach (DataRow row in dtBioTemplates.Rows)
            {
                int templateCount;
                if (!int.TryParse(row["TemplateCount"].ToString(), out templateCount))
                    continue;
                // ContainsKey keeps the first count when two groups map to the same key string,
                // such as a NULL group and an empty-string group both becoming "", so Add cannot
                // throw on a duplicate.
                if (!dic.ContainsKey(row["BadgeNumber"].ToString()))
                    dic.Add(row["BadgeNumber"].ToString(), templateCount);
            }
            return dic;
        }
        /// <summary>
        /// 获得指定字段 2014-04-14 添加
        /// </summary>
        public DataTable GetFields(string SqlStatements)
        {
            // Runs the caller's complete SQL text exactly as given, with no table name or
            // parameters added, and returns the first result table. It is therefore not limited to
            // BioTemplate.
            return DbHelperOleDb.Query(SqlStatements).Tables[0];
        }
        #endregion  BasicMethod
    }
}
