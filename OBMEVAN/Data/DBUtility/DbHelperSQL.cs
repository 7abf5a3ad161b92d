using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace OBMEVAN.Data.DBUtility
{
    /// <summary>
    /// Data access over the SQL Server database. Every call opens its own connection on
    /// connectionString and closes it again; errors of the database reach the caller as
    /// SqlException.
    /// </summary>
    public abstract class DbHelperSQL
    {
        /// <summary>
        /// From the entry "SqlServerConnectionString" of the program's config file.
        /// </summary>
        public static string connectionString = ConfigurationManager.AppSettings["SqlServerConnectionString"];

        #region 公用方法

        /// <summary>
        /// The next id of a table: the largest FieldName plus one, 1 on an empty table.
        /// </summary>
        public static int GetMaxID(string FieldName, string TableName)
        {
            object obj = GetSingle("select max(" + FieldName + ")+1 from " + TableName);
            if (obj == null)
            {
                return 1;
            }
            return int.Parse(obj.ToString());
        }

        /// <summary>
        /// True when the statement (a "select count(1) …") yields a number other than 0.
        /// </summary>
        public static bool Exists(string strSql, params SqlParameter[] cmdParms)
        {
            object obj = GetSingle(strSql, cmdParms);
            return obj != null && int.Parse(obj.ToString()) != 0;
        }

        /// <summary>
        /// The parts of a connection string: trusted (Windows) login or not, server, database,
        /// user and password.
        /// </summary>
        public static void GetDatabaseAddress(string connStr, out bool isTrusted, out string server, out string database, out string userId, out string password)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connStr ?? "");
            isTrusted = builder.IntegratedSecurity;
            server = builder.DataSource;
            database = builder.InitialCatalog;
            userId = builder.UserID;
            password = builder.Password;
        }

        #endregion

        #region 执行SQL语句

        /// <summary>
        /// Runs a statement (or a batch of them) and returns the number of rows it affected.
        /// </summary>
        public static int ExecuteSql(string SQLString)
        {
            return ExecuteSql(SQLString, new SqlParameter[0]);
        }

        /// <summary>
        /// Runs a statement with its parameters and returns the number of rows it affected.
        /// </summary>
        public static int ExecuteSql(string SQLString, params SqlParameter[] cmdParms)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand(SQLString, connection))
            {
                connection.Open();
                AddParameters(cmd, cmdParms);
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs the statements in one transaction: all of them or, when one fails, none; returns
        /// the number of rows they affected together.
        /// </summary>
        public static int ExecuteMultiSql(List<SqlStatement> SqlStatementList)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                using (SqlTransaction trans = connection.BeginTransaction())
                {
                    try
                    {
                        int rows = 0;
                        foreach (SqlStatement statement in SqlStatementList)
                        {
                            using (SqlCommand cmd = new SqlCommand(statement.CommandText, connection, trans))
                            {
                                AddParameters(cmd, statement.Parameters);
                                rows += cmd.ExecuteNonQuery();
                            }
                        }
                        trans.Commit();
                        return rows;
                    }
                    catch
                    {
                        trans.Rollback();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// The first column of the first row, or null when there is no row or it is NULL.
        /// </summary>
        public static object GetSingle(string SQLString)
        {
            return GetSingle(SQLString, new SqlParameter[0]);
        }

        /// <summary>
        /// The first column of the first row, or null when there is no row or it is NULL.
        /// </summary>
        public static object GetSingle(string SQLString, params SqlParameter[] cmdParms)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand(SQLString, connection))
            {
                connection.Open();
                AddParameters(cmd, cmdParms);
                object obj = cmd.ExecuteScalar();
                if (obj == null || obj == DBNull.Value)
                {
                    return null;
                }
                return obj;
            }
        }

        /// <summary>
        /// The rows of a query, in table "ds" of the DataSet.
        /// </summary>
        public static DataSet Query(string SQLString)
        {
            return Query(SQLString, new SqlParameter[0]);
        }

        /// <summary>
        /// The rows of a query with its parameters, in table "ds" of the DataSet.
        /// </summary>
        public static DataSet Query(string SQLString, params SqlParameter[] cmdParms)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand(SQLString, connection))
            using (SqlDataAdapter da = new SqlDataAdapter(cmd))
            {
                AddParameters(cmd, cmdParms);
                DataSet ds = new DataSet();
                da.Fill(ds, "ds");
                return ds;
            }
        }

        #endregion

        private static void AddParameters(SqlCommand cmd, Array cmdParms)
        {
            if (cmdParms != null)
            {
                foreach (SqlParameter parameter in cmdParms)
                {
                    cmd.Parameters.Add(parameter);
                }
            }
        }
    }
}
