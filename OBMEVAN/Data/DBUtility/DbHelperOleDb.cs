using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

namespace OBMEVAN.Data.DBUtility
{
    /// <summary>
    /// Data access over the Access database. Every call opens its own connection on
    /// connectionString and closes it again; errors of the database reach the caller as
    /// exceptions.
    /// </summary>
    public abstract class DbHelperOleDb
    {
        /// <summary>
        /// Set by the plug-in from the application's connection string.
        /// </summary>
        public static string connectionString = "";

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
        public static bool Exists(string strSql)
        {
            return Exists(strSql, new OleDbParameter[0]);
        }

        /// <summary>
        /// True when the statement (a "select count(1) …") yields a number other than 0.
        /// </summary>
        public static bool Exists(string strSql, params OleDbParameter[] cmdParms)
        {
            object obj = GetSingle(strSql, cmdParms);
            return obj != null && int.Parse(obj.ToString()) != 0;
        }

        #endregion

        #region 执行SQL语句

        /// <summary>
        /// Runs a statement and returns the number of rows it affected.
        /// </summary>
        public static int ExecuteSql(string SQLString)
        {
            return ExecuteSql(SQLString, new OleDbParameter[0]);
        }

        /// <summary>
        /// Runs a statement with its parameters (bound by position) and returns the number of
        /// rows it affected.
        /// </summary>
        public static int ExecuteSql(string SQLString, params OleDbParameter[] cmdParms)
        {
            using (OleDbConnection connection = new OleDbConnection(connectionString))
            using (OleDbCommand cmd = new OleDbCommand(SQLString, connection))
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
            using (OleDbConnection connection = new OleDbConnection(connectionString))
            {
                connection.Open();
                using (OleDbTransaction trans = connection.BeginTransaction())
                {
                    try
                    {
                        int rows = 0;
                        foreach (SqlStatement statement in SqlStatementList)
                        {
                            using (OleDbCommand cmd = new OleDbCommand(statement.CommandText, connection, trans))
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
            return GetSingle(SQLString, new OleDbParameter[0]);
        }

        /// <summary>
        /// The first column of the first row, or null when there is no row or it is NULL.
        /// </summary>
        public static object GetSingle(string SQLString, params OleDbParameter[] cmdParms)
        {
            using (OleDbConnection connection = new OleDbConnection(connectionString))
            using (OleDbCommand cmd = new OleDbCommand(SQLString, connection))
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
            return Query(SQLString, new OleDbParameter[0]);
        }

        /// <summary>
        /// The rows of a query with its parameters, in table "ds" of the DataSet.
        /// </summary>
        public static DataSet Query(string SQLString, params OleDbParameter[] cmdParms)
        {
            using (OleDbConnection connection = new OleDbConnection(connectionString))
            using (OleDbCommand cmd = new OleDbCommand(SQLString, connection))
            using (OleDbDataAdapter da = new OleDbDataAdapter(cmd))
            {
                AddParameters(cmd, cmdParms);
                DataSet ds = new DataSet();
                da.Fill(ds, "ds");
                return ds;
            }
        }

        #endregion

        private static void AddParameters(OleDbCommand cmd, Array cmdParms)
        {
            if (cmdParms != null)
            {
                cmd.Parameters.AddRange(cmdParms);
            }
        }
    }
}
