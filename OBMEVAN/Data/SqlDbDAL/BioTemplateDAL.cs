/*
 * Reads and writes rows of the BioTemplate SQL Server table for the IBioTemplate interface,
 * building parameterized SQL and leaving execution to DbHelperSQL. Private static builders produce
 * a StringBuilder and a matching parameter array for an insert, an update, or a delete by ID,
 * UserID or BadgeNumber. The single-row methods run one such statement directly. The list methods
 * wrap one statement per item in a SqlStatement and pass them all to ExecuteMultiSql together.
 * Queries go through Query, GetSingle and Exists, and result rows are turned into models by
 * DataRowToModel. The class has no fields, so each call works only with its own locals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Data.IDAL;
using System.Data.SqlClient;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.SqlDbDAL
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
            StringBuilder strSql;
            SqlParameter[] parameters;
            // Gets the insert text, which ends with a select of @@IDENTITY in the same batch, and
            // its thirteen bound parameters.
            GetInsertSQLFromModel(model, out strSql, out  parameters);

            // Add reports whatever ExecuteSql returns: a null result becomes 0, and anything else
            // goes through Convert.ToInt32, which throws if the value cannot be converted.
            object obj = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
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
        /// Inserts every column except ID. Values are set by array index, so the n-th placeholder,
        /// the n-th array entry and the n-th assignment must line up. Adding a column means
        /// changing all three in step.
        /// </summary>
        private static void GetInsertSQLFromModel(Model.BioTemplate model, out StringBuilder strSql, out SqlParameter[] parameters)
        {
            strSql = new StringBuilder();
            strSql.Append("insert into BioTemplate(");
            strSql.Append("UserID,BadgeNumber,CreateOperator,CreateTime,ValidFlag,IsDuress,BioType,Version,DataFormat,TemplateNO,TemplateNOIndex,nOldType,TemplateData)");
            strSql.Append(" values (");
            strSql.Append("@UserID,@BadgeNumber,@CreateOperator,@CreateTime,@ValidFlag,@IsDuress,@BioType,@Version,@DataFormat,@TemplateNO,@TemplateNOIndex,@nOldType,@TemplateData)");
            strSql.Append(";select @@IDENTITY");
            parameters = new SqlParameter[]{
					new SqlParameter("@UserID", SqlDbType.Int,4),
					new SqlParameter("@BadgeNumber", SqlDbType.VarChar,24),
					new SqlParameter("@CreateOperator", SqlDbType.VarChar,30),
					new SqlParameter("@CreateTime", SqlDbType.DateTime),
					new SqlParameter("@ValidFlag", SqlDbType.VarChar,1),
					new SqlParameter("@IsDuress", SqlDbType.VarChar,1),
					new SqlParameter("@BioType", SqlDbType.Int,4),
					new SqlParameter("@Version", SqlDbType.VarChar,20),
					new SqlParameter("@DataFormat", SqlDbType.Int,4),
					new SqlParameter("@TemplateNO", SqlDbType.Int,4),
					new SqlParameter("@TemplateNOIndex", SqlDbType.Int,4),
					new SqlParameter("@nOldType", SqlDbType.Int,4),
					new SqlParameter("@TemplateData", SqlDbType.VarChar,3000)
                                        };
            // Indices 0 to 12 follow the column order of the insert text, with UserID first and
            // TemplateData last.
            parameters[0].Value = model.UserID;
            parameters[1].Value = model.BadgeNumber;
            parameters[2].Value = model.CreateOperator;
            parameters[3].Value = model.CreateTime;
            parameters[4].Value = model.ValidFlag;
            parameters[5].Value = model.IsDuress;
            parameters[6].Value = model.BioType;
            parameters[7].Value = model.Version;
            parameters[8].Value = model.DataFormat;
            parameters[9].Value = model.TemplateNO;
            parameters[10].Value = model.TemplateNOIndex;
            parameters[11].Value = model.nOldType;
            parameters[12].Value = model.TemplateData;
        }

        /// <summary>
        /// 增加一组数据
        /// </summary>
        public int Add(
            List<OBMEVAN.Data.Model.BioTemplate> list
            )
        {
            // One SqlStatement is built per model. GetInsertSQLFromModel allocates a new
            // StringBuilder and parameter array on every call, so no parameter object is shared
            // between statements.
            List<SqlStatement> SqlStatementList = new List<SqlStatement>();
            StringBuilder strSql;
            SqlParameter[] parameters;

            // An empty list yields an empty statement list, which is still handed to
            // ExecuteMultiSql.
            foreach (OBMEVAN.Data.Model.BioTemplate model in list)
            {
                SqlStatement SqlStatement = new SqlStatement();

                GetInsertSQLFromModel(model, out strSql, out parameters);
                SqlStatement.CommandText = strSql.ToString();
                SqlStatement.Parameters = parameters;
                SqlStatementList.Add(SqlStatement);
            }
            try
            {
                // Returns ExecuteMultiSql's integer as is. The identity values selected by each
                // insert batch are not read here.
                return DbHelperSQL.ExecuteMultiSql(SqlStatementList);
            }
            catch (Exception ex)
            {
                // A bare throw rethrows the original exception with its stack trace intact, so the
                // catch changes nothing for the caller.
                throw;
            }
        }

        /// <summary>
        /// Writes every column except ID into the set list and matches the row by ID, so the model
        /// must carry the ID of an existing row. The parameter order differs from the insert
        /// builder: CreateOperator is second, BadgeNumber ninth and ID fourteenth. The two arrays
        /// therefore cannot be indexed alike.
        /// </summary>
        private static void GetUpdateSqlFromModel(Model.BioTemplate model, out StringBuilder strSql, out SqlParameter[] parameters)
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
            // If no row has ID equal to model.ID, nothing changes and no error is raised. The
            // caller only sees zero affected rows.
            strSql.Append(" where ID=@ID");
            parameters = new SqlParameter[]{
					new SqlParameter("@UserID", SqlDbType.Int,4),
					new SqlParameter("@CreateOperator", SqlDbType.VarChar,30),
					new SqlParameter("@CreateTime", SqlDbType.DateTime),
					new SqlParameter("@ValidFlag", SqlDbType.VarChar,1),
					new SqlParameter("@IsDuress", SqlDbType.VarChar,1),
					new SqlParameter("@DataFormat", SqlDbType.Int,4),
					new SqlParameter("@nOldType", SqlDbType.Int,4),
					new SqlParameter("@TemplateData", SqlDbType.VarChar,3000),
					new SqlParameter("@BadgeNumber", SqlDbType.VarChar,24),
					new SqlParameter("@BioType", SqlDbType.Int,4),
					new SqlParameter("@Version", SqlDbType.VarChar,20),
					new SqlParameter("@TemplateNO", SqlDbType.Int,4),
					new SqlParameter("@TemplateNOIndex", SqlDbType.Int,4),
					new SqlParameter("@ID", SqlDbType.Int,4)};
            // ID is bound last, at index 13, matching its place at the end of the parameter list.
            parameters[0].Value = model.UserID;
            parameters[1].Value = model.CreateOperator;
            parameters[2].Value = model.CreateTime;
            parameters[3].Value = model.ValidFlag;
            parameters[4].Value = model.IsDuress;
            parameters[5].Value = model.DataFormat;
            parameters[6].Value = model.nOldType;
            parameters[7].Value = model.TemplateData;
            parameters[8].Value = model.BadgeNumber;
            parameters[9].Value = model.BioType;
            parameters[10].Value = model.Version;
            parameters[11].Value = model.TemplateNO;
            parameters[12].Value = model.TemplateNOIndex;
            parameters[13].Value = model.ID;
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(OBMEVAN.Data.Model.BioTemplate model)
        {
            StringBuilder strSql;
            SqlParameter[] parameters;
            GetUpdateSqlFromModel(model, out strSql, out  parameters);
            try
            {
                // Example: a model whose ID matches one row gives rows = 1 and true. The ID of a
                // row that was never inserted gives 0 and false.
                int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
                return rows > 0;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// 更新一组数据
        /// </summary>
        public int Update(
            List<OBMEVAN.Data.Model.BioTemplate> list
            )
        {
            // Same pattern as the list insert: one update statement per model, all passed
            // together. The result is ExecuteMultiSql's single integer, not a per-item success
            // list.
            List<SqlStatement> SqlStatementList = new List<SqlStatement>();
            StringBuilder strSql;
            SqlParameter[] parameters;
            foreach (OBMEVAN.Data.Model.BioTemplate model in list)
            {
                SqlStatement SqlStatement = new SqlStatement();
                GetUpdateSqlFromModel(model, out strSql, out parameters);
                SqlStatement.CommandText = strSql.ToString();
                SqlStatement.Parameters = parameters;
                SqlStatementList.Add(SqlStatement);
            }
            try
            {
                return DbHelperSQL.ExecuteMultiSql(SqlStatementList);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(int ID)
        {
            StringBuilder strSql;
            SqlParameter[] parameters;
            GetDeleteSqlByID(ID, out strSql, out  parameters);

            try
            {
                // True only when at least one row with this ID was removed.
                int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
                return rows > 0;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Removes rows whose ID equals the argument. Both Delete and DeleteList use this builder.
        /// </summary>
        private static void GetDeleteSqlByID(int ID, out StringBuilder strSql, out SqlParameter[] parameters)
        {
            strSql = new StringBuilder();
            strSql.Append("delete from BioTemplate ");
            strSql.Append(" where ID=@ID");
            parameters = new SqlParameter[]{
					new SqlParameter("@ID", SqlDbType.Int,4)			};
            parameters[0].Value = ID;
        }

        /// <summary>
        /// 删除一组数据
        /// </summary>
        public int DeleteList(List<int> list)
        {
            // Each ID becomes its own delete statement, and duplicate IDs in the list become
            // separate identical statements.
            List<SqlStatement> SqlStatementList = new List<SqlStatement>();
            StringBuilder strSql;
            SqlParameter[] parameters;
            foreach (int item in list)
            {
                SqlStatement SqlStatement = new SqlStatement();
                GetDeleteSqlByID(item, out strSql, out  parameters);
                SqlStatement.CommandText = strSql.ToString();
                SqlStatement.Parameters = parameters;
                SqlStatementList.Add(SqlStatement);
            }
            try
            {
                return DbHelperSQL.ExecuteMultiSql(SqlStatementList);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        private static void GetDeleteSqlByUserID(int ID, out StringBuilder strSql, out SqlParameter[] parameters)
        {
            strSql = new StringBuilder();
            strSql.Append("delete from BioTemplate ");
            strSql.Append(" where UserID=@UserID");
            parameters = new SqlParameter[]{
					new SqlParameter("@UserID", SqlDbType.Int,4)			};
            parameters[0].Value = ID;
        }


        /// <summary>
        /// 根据User的UserId，删除一组数据
        /// </summary>
        public int DeleteUserIDList(List<int> list)
        {
            // Each user ID in the list becomes one delete statement, and the whole list goes to
            // ExecuteMultiSql at once.
            List<SqlStatement> SqlStatementList = new List<SqlStatement>();
            StringBuilder strSql;
            SqlParameter[] parameters;
            foreach (int item in list)
            {
                SqlStatement SqlStatement = new SqlStatement();
                GetDeleteSqlByUserID(item, out strSql, out  parameters);
                SqlStatement.CommandText = strSql.ToString();
                SqlStatement.Parameters = parameters;
                SqlStatementList.Add(SqlStatement);
            }
            try
            {
                return DbHelperSQL.ExecuteMultiSql(SqlStatementList);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// 根据User的Pin，删除一组数据
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public int DeletePinList(List<string> list)
        {
            // Same as DeleteUserIDList but matches on the BadgeNumber text instead of the numeric
            // UserID.
            List<SqlStatement> SqlStatementList = new List<SqlStatement>();
            StringBuilder strSql;
            SqlParameter[] parameters;
            foreach (string item in list)
            {
                SqlStatement SqlStatement = new SqlStatement();
                GetDeleteSqlByPin(item, out strSql, out  parameters);
                SqlStatement.CommandText = strSql.ToString();
                SqlStatement.Parameters = parameters;
                SqlStatementList.Add(SqlStatement);
            }
            try
            {
                return DbHelperSQL.ExecuteMultiSql(SqlStatementList);
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// Binds the pin as VarChar 24 and compares BadgeNumber with the text exactly as given;
        /// nothing is trimmed here.
        /// </summary>
        private static void GetDeleteSqlByPin(string pinStr, out StringBuilder strSql, out SqlParameter[] parameters)
        {
            strSql = new StringBuilder();
            strSql.Append("delete from BioTemplate ");
            strSql.Append(" where BadgeNumber=@BadgeNumber");
            parameters = new SqlParameter[]{
					new SqlParameter("@BadgeNumber", SqlDbType.VarChar,24)			};
            parameters[0].Value = pinStr;
        }

        /// <summary>
        /// 初始化数据表，清空数据，重置自增id
        /// </summary>
        /// <returns></returns>
        public int InitTable()
        {
            // TRUNCATE takes no parameters, so the parameterless ExecuteSql overload is used. The
            // statement removes every row, since it has no filter.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("truncate table BioTemplate");
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString());
            return rows;
        }

        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
        {
            // The value comes from DbHelperSQL.GetMaxID, given the ID column name and the table
            // name.
            return DbHelperSQL.GetMaxID("ID", "BioTemplate");
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int ID)
        {
            // Counts the rows with this ID; DbHelperSQL.Exists turns that count into the boolean.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from BioTemplate");
            strSql.Append(" where  ID=@ID ");

            SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.Int,4)			};
            parameters[0].Value = ID;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string BadgeNumber, int BioType, string Version, int TemplateNO, int TemplateNOIndex, int ID)
        {
            // Counts rows that share BadgeNumber, BioType, Version, TemplateNO and TemplateNOIndex
            // while skipping the row with the given ID, so an edited record is not matched against
            // itself. Example: editing row 5 while row 9 holds the same five values gives a count
            // of 1. If only row 5 has them, the count is 0.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from BioTemplate");
            strSql.Append(" where BadgeNumber=@BadgeNumber and BioType=@BioType and Version=@Version and TemplateNO=@TemplateNO and TemplateNOIndex=@TemplateNOIndex and ID<>@ID ");
            SqlParameter[] parameters = {
					new SqlParameter("@BadgeNumber", SqlDbType.VarChar,24),
					new SqlParameter("@BioType", SqlDbType.Int,4),
					new SqlParameter("@Version", SqlDbType.VarChar,20),
					new SqlParameter("@TemplateNO", SqlDbType.Int,4),
					new SqlParameter("@TemplateNOIndex", SqlDbType.Int,4),
					new SqlParameter("@ID", SqlDbType.Int,4)			};
            // Values bind by index in the declared order, with ID last at index 5.
            parameters[0].Value = BadgeNumber;
            parameters[1].Value = BioType;
            parameters[2].Value = Version;
            parameters[3].Value = TemplateNO;
            parameters[4].Value = TemplateNOIndex;
            parameters[5].Value = ID;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }
        #endregion  BasicMethod
        #region  ExtensionMethod

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public OBMEVAN.Data.Model.BioTemplate GetModel(int ID)
        {
            StringBuilder strSql = new StringBuilder();
            // The selected columns are exactly the ones DataRowToModel reads. Removing one here
            // makes the mapper throw, because a DataRow indexer given an unknown column name
            // throws ArgumentException.
            strSql.Append("select  top 1 UserID,BadgeNumber,CreateOperator,CreateTime,ValidFlag,IsDuress,BioType,Version,DataFormat,TemplateNO,TemplateNOIndex,nOldType,TemplateData,ID from BioTemplate ");
            strSql.Append(" where ID=@ID");
            SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.Int,4)			};
            parameters[0].Value = ID;

            OBMEVAN.Data.Model.BioTemplate model = new OBMEVAN.Data.Model.BioTemplate();
            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            // Returns null when no row matches, whereas DataRowToModel given a null row returns a
            // newly constructed model.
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
            // A null row skips all mapping and returns the model as constructed.
            OBMEVAN.Data.Model.BioTemplate model = new OBMEVAN.Data.Model.BioTemplate();
            if (row != null)
            {
                // A database NULL arrives as DBNull, which is not a null reference but whose
                // ToString() is empty. The empty-string test is therefore what skips NULLs. The
                // numeric and date fields keep their constructed values instead of failing in
                // int.Parse or DateTime.Parse.
                if (row["UserID"] != null && row["UserID"].ToString() != "")
                {
                    model.UserID = int.Parse(row["UserID"].ToString());
                }
                // String columns only get the null-reference check, so a NULL BadgeNumber becomes
                // an empty string rather than null.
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
                    // CreateTime goes through its string form and back. The round trip uses the
                    // current culture's date format for both ToString and Parse.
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
                // ID is mapped last but like the other integers: a NULL leaves the constructed
                // value in place.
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
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select UserID,BadgeNumber,CreateOperator,CreateTime,ValidFlag,IsDuress,BioType,Version,DataFormat,TemplateNO,TemplateNOIndex,nOldType,TemplateData,ID ");
            strSql.Append(" FROM BioTemplate ");
            // strWhere is appended after "where" as raw SQL text. Blank text returns the whole
            // table, and a null strWhere throws on Trim.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }
        /// <summary>
        /// Explicit interface implementation, so it can only be called through an IBioTemplate
        /// reference, not on a BioTemplateDAL variable. It handles the filter the same way GetList
        /// does.
        /// </summary>
        int IBioTemplate.GetRecordCount(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) FROM BioTemplate ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            // The count query returns a single value. A null result from GetSingle is reported as
            // 0.
            object obj = DbHelperSQL.GetSingle(strSql.ToString());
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
        /// 返回一个指定字段的DataTable
        /// </summary>
        /// <param name="Fields">需要返回的字段</param>
        /// <param name="strWhere">查询条件</param>
        /// <returns></returns>
        public System.Data.DataTable GetFields(string Fields, string strWhere)
        {
            // Fields goes into the select list verbatim, so it may be any comma-separated column
            // list or expression. Unlike GetList, a null strWhere is accepted and means no filter.
            string sql = string.Format("Select {0} From BioTemplate ", Fields);
            if (!(strWhere == null || strWhere.Trim() == ""))
            {
                // The trailing space after the table name is what separates it from "Where".
                sql += "Where " + strWhere;
            }
            return DbHelperSQL.Query(sql).Tables[0];
        }

        /// <summary>
        /// 返回一个指定BioType和Version的UserID以及其对应的人证数量
        /// </summary>
        /// <param name="BioType">生物特征类型</param>
        /// <param name="Version">版本</param>
        /// <returns></returns>
        public Dictionary<int, int> GetUserId_BioTemplateCountDic(OBMEVAN.Data.Model.BioTemplateType BioType, string Version)
        {
            Dictionary<int, int> result = new Dictionary<int, int>();
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // Count([TemplateData]) counts only rows whose TemplateData is not NULL, so a user
            // whose matching rows all lack data gets 0. The "Where 1=1" lets each condition start
            // with AND.
            strSql.Append("Select Count([TemplateData]) as TemplateCount,USERID From [BioTemplate] ");
            strSql.Append("Where 1=1");
            strSql.Append(" AND BioType=@BioType");
            strSql.Append(" AND Version=@Version");
            strSql.Append(" Group by UserId ");
            SqlParameter[] parameters = {
					new SqlParameter("@BioType", SqlDbType.Int,4),
					new SqlParameter("@Version", SqlDbType.VarChar,20)			};
            // The enum goes in as its integer value. A null Version is replaced by an empty
            // string, so it never matches rows whose Version is NULL.
            parameters[0].Value = (int)BioType;
            parameters[1].Value = Version ?? "";

            DataTable dt = DbHelperSQL.Query(strSql.ToString(), parameters).Tables[0];
            foreach (DataRow item in dt.Rows)
            {
                int tempCount = 0;
                // Rows whose count or UserID does not parse are skipped. A NULL UserID group
                // prints as an empty string, so TryParse fails on it. Grouping by UserId gives
                // each ID at most one row, so Add never meets a duplicate key.
                if (!int.TryParse(item["TemplateCount"].ToString(), out tempCount))
                    continue;
                int userId = 0;
                if (!int.TryParse(item["USERID"].ToString(), out userId))
                    continue;
                result.Add(userId, tempCount);
            }
            return result;
        }

        /// <summary>
        /// 返回一个指定BioType和Version的UserPIN以及其对应的人证数量
        /// </summary>
        /// <param name="BioType">生物特征类型</param>
        /// <param name="Version">版本</param>
        /// <returns></returns>
        public Dictionary<string, int> GetUserPin_BioTemplateCountDic(OBMEVAN.Data.Model.BioTemplateType BioType, string Version)
        {
            Dictionary<string, int> result = new Dictionary<string, int>();
            System.Text.StringBuilder strSql = new StringBuilder();
            // Same query as the UserID version but grouped by BadgeNumber. A NULL badge group is
            // keyed as an empty string because DBNull prints as empty.
            strSql.Append("Select Count([TemplateData]) as TemplateCount,BadgeNumber From [BioTemplate] ");
            strSql.Append("Where 1=1");
            strSql.Append(" AND BioType=@BioType");
            strSql.Append(" AND Version=@Version");
            strSql.Append(" Group by BadgeNumber ");
            SqlParameter[] parameters = {
					new SqlParameter("@BioType", SqlDbType.Int,4),
					new SqlParameter("@Version", SqlDbType.VarChar,20)			};
            parameters[0].Value = (int)BioType;
            parameters[1].Value = Version ?? "";
            DataTable dt = DbHelperSQL.Query(strSql.ToString(), parameters).Tables[0];
            foreach (DataRow item in dt.Rows)
            {
                int tempCount = 0;
                if (!int.TryParse(item["TemplateCount"].ToString(), out tempCount))
                    continue;
                // The ContainsKey guard keeps the first count when two groups yield the same key
                // string, for example a NULL badge and an empty badge.
                if (!result.ContainsKey(item["BadgeNumber"].ToString()))
                    result.Add(item["BadgeNumber"].ToString(), tempCount);
            }
            return result;
        }

        /// <summary>
        /// Runs the given text as a complete statement and returns its first result table. It is
        /// not limited to BioTemplate.
        /// </summary>
        public DataTable GetFields(string SqlStatements)
        {
            return DbHelperSQL.Query(SqlStatements).Tables[0];
        }
        #endregion  ExtensionMethod
	}
}
