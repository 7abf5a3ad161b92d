/*
 * Builds an ADO connection string from the application's configured database type and runs SQL
 * through ADO Connection and Recordset objects. The static paths open a fresh connection for each
 * call: Execute runs one or more statements and sums the rows they affect, and Query copies a
 * read-only result into a DataTable; both close that connection on success and when they rethrow
 * after Open. Instance members instead work through the shared batConn connection, recording each
 * recordset handed out by GetRecordSet in lstRS and tracking transaction state in IsInTrans until
 * Dispose runs Close and drops the references. The remaining static helpers translate between ADO
 * data types, CLR types, DbType values and Parameter objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using OBMEVAN.ConfigManager;

using ADODB;


namespace OBMEVAN.Data.DBUtility
{
    public partial class DbHelperADODB : IDisposable
    {
        /// <summary>
        /// These hold the parsed parts of the SQL Server connection string. ConnectionString fills
        /// them while Server is still null or empty, and every later call and instance then reuses
        /// them.
        /// </summary>
        private static string Server;
        private static string DataBase;
        private static string UserId;
        private static string Password;
        private static bool IsTrustedConnection;

        /// <summary>
        /// Recomputed on each read from AppSite.Instance.DataType. Example: a trusted connection
        /// with Server db1 and DataBase Sales gives Provider='sqloledb';Data Source='db1';Initial
        /// Catalog='Sales';Integrated Security='SSPI';, while a non-trusted one puts User ID and
        /// Password in place of Integrated Security.
        /// </summary>
        public static string ConnectionString
        {
            get
            {
                switch (AppSite.Instance.DataType)
                {
                    case DataType.Access:
                        return DbHelperOleDb.connectionString;
                    case DataType.SqlServer:
                        // Parsing runs only while Server is null or empty, so later changes to
                        // DbHelperSQL.connectionString are not seen once a server name has been
                        // cached.
                        if (string.IsNullOrEmpty(Server)) DbHelperSQL.GetDatabaseAddress(DbHelperSQL.connectionString, out IsTrustedConnection, out Server, out DataBase, out UserId, out Password);
                        if (IsTrustedConnection)
                            return string.Format("Provider='sqloledb';Data Source='{0}';Initial Catalog='{1}';" +
                                "Integrated Security='SSPI';", Server, DataBase);
                        else
                        {
                            return string.Format("Provider='sqloledb';Data Source='{0}';Initial Catalog='{1}';" +
                                "User ID='{2}';Password='{3}';", Server, DataBase, UserId, Password);
                        }
                    // Any other data type yields string.Empty, which GetConnection assigns
                    // unchanged.
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Returns a Connection that is not yet open; callers must Open it themselves, and their
        /// empty-argument Open calls rely on the ConnectionString assigned here.
        /// </summary>
        public static Connection GetConnection()
        {
            Connection conn = new Connection();

            conn.ConnectionString = ConnectionString;

            return conn;
        }


        /// <summary>
        /// Wraps the statement in a one-item list with ContinueOnError true and no transaction. A
        /// failing statement is therefore swallowed by the list overload and counts as 0 rows
        /// instead of throwing, while a failure to open the connection still throws.
        /// </summary>
        public static int Execute(string strSql, CommandTypeEnum cmdType = CommandTypeEnum.adCmdText)
        {
            List<String> lstSql = new List<string>();
            lstSql.Add(strSql);
            CommandTypeEnum ct = cmdType;
            return Execute(lstSql, true, false, ct);
        }

        /// <summary>
        /// Runs the statements in order on one new connection and returns the sum of their
        /// RecordsAffected values; for example, statements affecting 2, 0 and 5 rows return 7. A
        /// null or empty list returns 0 without creating a connection. A statement error is skipped
        /// only when ContinueOnError is true and RunAsTransaction is false; otherwise the first
        /// error ends the run, rolls back any transaction still open and is rethrown.
        /// </summary>
        public static int Execute(List<string> lstSql, bool ContinueOnError = true,
            bool RunAsTransaction = false, CommandTypeEnum cmdType = CommandTypeEnum.adCmdText)
        {
            if (lstSql == null || lstSql.Count <= 0) return 0;

            Connection myConn = null;
            string strSql;
            int res = 0;
            int tranSucceed = 0;

            myConn = DbHelperADODB.GetConnection();

            try
            {
                // The empty arguments make the provider use the ConnectionString that
                // GetConnection assigned.
                myConn.Open("", "", "", (int)ConnectOptionEnum.adConnectUnspecified);

                // With RunAsTransaction, the whole list either commits together after the loop or
                // is rolled back in the outer catch.
                if (RunAsTransaction)
                {
                    // Start execution as a transaction
                    tranSucceed = (int)myConn.BeginTrans();
                }

                for (int i = 0; i < lstSql.Count; i++)
                {
                    strSql = lstSql[i];
                    try
                    {
                        object obj;
                        // adExecuteNoRecords is ORed with the command type in the Options
                        // argument, so no Recordset is built for the statement and only the
                        // affected-row count comes back through obj.
                        myConn.Execute(strSql, out obj, (int)ExecuteOptionEnum.adExecuteNoRecords | (int)cmdType);
                        // obj holds the provider's RecordsAffected count as a boxed value and is
                        // unboxed to int before being added to the running total.
                        res += (int)obj;
                    }
                    catch (Exception ex)
                    {
                        // When the error is swallowed, the failed statement adds nothing to res
                        // and the loop continues with the next statement.
                        if (RunAsTransaction || !ContinueOnError)
                        {
                            // stop on first error if we're running a transaction, or told not to continue
                            throw ex;
                        }
                    }
                }

                // CommitTrans is reached only after every statement has run without a rethrown
                // error.
                if (RunAsTransaction)
                {
                    // end transaction
                    myConn.CommitTrans();
                }

                myConn.Close();
                myConn = null;
            }
            catch (Exception ex)
            {
                // Error - close and clean up connection and throw error.
                if (myConn != null && myConn.State != (int)ObjectStateEnum.adStateClosed)
                {
                    // RollbackTrans is attempted only while the connection is still open, so a
                    // failure inside Open itself skips both the rollback and the Close.
                    if (RunAsTransaction)
                    {
                        myConn.RollbackTrans();
                    }

                    myConn.Close();
                    myConn = null;
                }

                throw ex;
            }

            return res;

        }


        /// <summary>
        /// Every recordset returned by GetRecordSet is kept here so that ClearRecordSet can close
        /// them together; Dispose(true) sets this list to null.
        /// </summary>
        private List<Recordset> lstRS = new List<Recordset>();


        /// <summary>
        /// Reports the last completed BeginTrans, CommitTrans or RollbackTrans event seen by the
        /// handlers below.
        /// </summary>
        public bool IsInTransaction { get { return IsInTrans; } }

        private bool IsInTrans = false;
        /// <summary>
        /// batRs holds only the most recent recordset from GetRecordSet, while earlier ones stay
        /// reachable through lstRS.
        /// </summary>
        private Recordset batRs = null;
        /// <summary>
        /// batConn is the connection every instance query uses; the transaction methods do nothing
        /// while it is null or closed.
        /// </summary>
        private Connection batConn = null;


        
        /// <summary>
        /// The three handlers match the ConnectionEvents completion delegates, so they can be
        /// attached to batConn's events; each one ignores its arguments and only sets IsInTrans.
        /// </summary>
        void batConn_RollbackTransComplete(Error pError,
            ref EventStatusEnum adStatus, Connection pConnection)
        {
            IsInTrans = false;
        }

        void batConn_CommitTransComplete(Error pError,
            ref EventStatusEnum adStatus, Connection pConnection)
        {
            IsInTrans = false;
        }

        /// <summary>
        /// BeginTransComplete sets the flag whatever TransactionLevel reports, so a nested begin
        /// also leaves it true.
        /// </summary>
        void batConn_BeginTransComplete(int TransactionLevel, Error pError,
            ref EventStatusEnum adStatus, Connection pConnection)
        {
            IsInTrans = true;
        }

        /// <summary>
        /// Opens an updatable keyset recordset on batConn and returns it still open, and
        /// ClearRecordSet later closes it. cmdType is passed as the Open options, for example
        /// adCmdStoredProc (4) to run a stored procedure by name.
        /// </summary>
        public Recordset GetRecordSet(string strSql, ADODB.CommandTypeEnum cmdType)
        {
            batRs = new Recordset();
            lstRS.Add(batRs);
            batRs.Open(strSql, batConn, CursorTypeEnum.adOpenKeyset,
                            LockTypeEnum.adLockOptimistic, (int)cmdType);

            return batRs;
        }

        /// <summary>
        /// Returns the first column of the first row, or null when the result has no rows. The
        /// recordset is opened read-only on batConn and closed before returning or rethrowing; with
        /// a keyset cursor, RecordCount reports the row count that the &gt; 0 test relies on.
        /// </summary>
        public object ExecuteScalar(string strSql)
        {
            object res = null;

            Recordset rs = new Recordset();
            try
            {
                rs.Open(strSql, batConn, CursorTypeEnum.adOpenKeyset,
                                LockTypeEnum.adLockReadOnly, (int)CommandTypeEnum.adCmdText);

                if (rs.RecordCount > 0)
                {
                    // If the cursor sits before the first row, one MoveNext lands on it before
                    // Fields[0] is read.
                    if (rs.BOF) rs.MoveNext();

                    // Fields[0] selects the column by ordinal through the object-typed indexer; a
                    // database NULL comes back as DBNull.Value, not as null.
                    res = rs.Fields[0].Value;
                }

                rs.Close();
                rs = null;
            }
            catch (Exception ex)
            {
                res = null;

                if (rs != null)
                {
                    rs.Close();
                    rs = null;
                }

                throw ex;
            }

            return res;
        }

        /// <summary>
        /// The three transaction methods forward to batConn only when it exists and is not closed;
        /// otherwise they return silently, so calling them without an open batConn has no effect.
        /// </summary>
        public void BeginTransaction()
        {
            if (batConn != null && batConn.State != (int)ObjectStateEnum.adStateClosed)
            {
                batConn.BeginTrans();
            }
        }

        public void CommitTransaction()
        {
            if (batConn != null && batConn.State != (int)ObjectStateEnum.adStateClosed)
            {
                batConn.CommitTrans();
            }
        }

        public void RollbackTransaction()
        {
            if (batConn != null && batConn.State != (int)ObjectStateEnum.adStateClosed)
            {
                batConn.RollbackTrans();
            }
        }

        /// <summary>
        /// Closes each recordset in lstRS that is still open, skips null entries and then empties
        /// the list; setting rs to null only clears the local variable.
        /// </summary>
        private void ClearRecordSet()
        {
            Recordset rs;

            for (int i = 0; i < lstRS.Count; i++)
            {
                rs = lstRS[i];
                if (rs != null)
                {
                    if (rs.State != (int)ObjectStateEnum.adStateClosed)
                    {
                        rs.Close();
                    }

                    rs = null;
                }
            }

            lstRS.Clear();
        }

        /// <summary>
        /// Opens its own connection, reads the whole result forward into a DataTable whose columns
        /// are all typed object and named after the ADO fields, then closes the connection. A
        /// result with no rows gives a table with no columns as well as no rows. adCmdUnspecified
        /// (-1) leaves the provider to decide how to interpret strSql.
        /// </summary>
        protected static System.Data.DataTable Query(string strSql)
        {
            Connection conn = null;
            Recordset rs = null;
            System.Data.DataTable dt = new System.Data.DataTable();

            try
            {
                conn = DbHelperADODB.GetConnection();
                conn.Open("", "", "", (int)ConnectOptionEnum.adConnectUnspecified);

                rs = new Recordset();
                rs.Open(strSql, conn, CursorTypeEnum.adOpenKeyset,
                                LockTypeEnum.adLockReadOnly, (int)CommandTypeEnum.adCmdUnspecified);

                if (rs.RecordCount > 0)
                {
                    for (int i = 0; i < rs.Fields.Count; i++)
                    {
                        dt.Columns.Add(rs.Fields[i].Name,
                            typeof(object));
                    }

                    if (rs.BOF) rs.MoveNext();

                    DataRow dr;
                    while (!rs.EOF)
                    {
                        dr = dt.NewRow();

                        // Each cell is copied by ordinal, so column i of the DataTable lines up
                        // with field i of the recordset.
                        for (int i = 0; i < rs.Fields.Count; i++)
                        {
                            if (null == rs.Fields[i])
                                dr[i] = System.DBNull.Value;
                            else
                                dr[i] = rs.Fields[i].Value;
                        }

                        dt.Rows.Add(dr);

                        // MoveNext after each row advances the cursor until EOF ends the loop.
                        rs.MoveNext();
                    }

                    rs.Close();
                    rs = null;
                }

                conn.Close();
                conn = null;
            }
            catch (Exception ex)
            {
                // The connection is closed only if it got past Open, and the exception is then
                // rethrown.
                if (conn != null && conn.State != (int)ObjectStateEnum.adStateClosed)
                {
                    conn.Close();
                    conn = null;
                }

                throw ex;
            }

            return dt;
        }

        /// <summary>
        /// Maps an ADO column type to the CLR type that holds its values. Types with no direct CLR
        /// match, such as adVariant, adIUnknown and adChapter, map to object, as does any value not
        /// listed. Example: adNumeric (131) gives decimal, while adArray | adInteger (8195) is not
        /// a listed case and falls to default, which gives object.
        /// </summary>
        protected static System.Type SwitchDataType(DataTypeEnum adType)
        {
            switch (adType)
            {
                case DataTypeEnum.adArray:
                    return typeof(object);
                case DataTypeEnum.adBigInt:
                    return typeof(Int64);
                case DataTypeEnum.adBinary:
                    return typeof(byte[]);
                case DataTypeEnum.adBoolean:
                    return typeof(bool);
                case DataTypeEnum.adBSTR:
                    return typeof(string);
                case DataTypeEnum.adChapter:
                    return typeof(object);
                case DataTypeEnum.adChar:
                    return typeof(string);
                case DataTypeEnum.adCurrency:
                    return typeof(decimal);
                case DataTypeEnum.adDate:
                    return typeof(DateTime);
                case DataTypeEnum.adDBDate:
                    return typeof(DateTime);
                case DataTypeEnum.adDBTime:
                    return typeof(DateTime);
                case DataTypeEnum.adDBTimeStamp:
                    return typeof(DateTime);
                case DataTypeEnum.adDecimal:
                    return typeof(decimal);
                case DataTypeEnum.adDouble:
                    return typeof(double);
                case DataTypeEnum.adEmpty:
                    return typeof(object);
                case DataTypeEnum.adError:
                    return typeof(int);
                case DataTypeEnum.adFileTime:
                    return typeof(DateTime);
                case DataTypeEnum.adGUID:
                    return typeof(System.Guid);
                case DataTypeEnum.adIDispatch:
                    return typeof(object);
                case DataTypeEnum.adInteger:
                    return typeof(int);
                case DataTypeEnum.adIUnknown:
                    return typeof(object);
                case DataTypeEnum.adLongVarBinary:
                    return typeof(byte[]);
                case DataTypeEnum.adLongVarChar:
                    return typeof(string);
                case DataTypeEnum.adLongVarWChar:
                    return typeof(string);
                case DataTypeEnum.adNumeric:
                    return typeof(decimal);
                case DataTypeEnum.adPropVariant:
                    return typeof(object);
                case DataTypeEnum.adSingle:
                    return typeof(float);
                case DataTypeEnum.adSmallInt:
                    return typeof(short);
                case DataTypeEnum.adTinyInt:
                    return typeof(sbyte);
                case DataTypeEnum.adUnsignedBigInt:
                    return typeof(UInt64);
                case DataTypeEnum.adUnsignedInt:
                    return typeof(uint);
                case DataTypeEnum.adUnsignedSmallInt:
                    return typeof(ushort);
                case DataTypeEnum.adUnsignedTinyInt:
                    return typeof(byte);
                case DataTypeEnum.adUserDefined:
                    return typeof(object);
                case DataTypeEnum.adVarBinary:
                    return typeof(byte[]);
                case DataTypeEnum.adVarChar:
                    return typeof(string);
                case DataTypeEnum.adVariant:
                    return typeof(object);
                case DataTypeEnum.adVarNumeric:
                    return typeof(decimal);
                case DataTypeEnum.adVarWChar:
                    return typeof(string);
                case DataTypeEnum.adWChar:
                    return typeof(string);
                default:
                    return typeof(object);
            }
        }

        /// <summary>
        /// Maps an ADO type to a System.Data.DbType, and anything not listed gives DbType.Object.
        /// Example: adVarWChar (202) gives String, adVarChar (200) gives AnsiString and adWChar
        /// (130) gives StringFixedLength.
        /// </summary>
        protected static System.Data.DbType GetDbType(ADODB.DataTypeEnum type)
        {
            switch (type)
            {
                case DataTypeEnum.adBigInt:
                    return DbType.Int64;
                case DataTypeEnum.adBinary:
                    return DbType.Binary;
                case DataTypeEnum.adBoolean:
                    return DbType.Boolean;
                case DataTypeEnum.adBSTR:
                    return DbType.AnsiString;
                case DataTypeEnum.adChapter:
                    return DbType.Object;
                case DataTypeEnum.adChar:
                    return DbType.AnsiStringFixedLength;
                case DataTypeEnum.adCurrency:
                    return DbType.Currency;
                case DataTypeEnum.adDate:
                    return DbType.DateTime;
                case DataTypeEnum.adDBDate:
                    return DbType.DateTime;
                case DataTypeEnum.adDBTime:
                    return DbType.Time;
                case DataTypeEnum.adDBTimeStamp:
                    return DbType.DateTime;
                case DataTypeEnum.adDecimal:
                    return DbType.Decimal;
                case DataTypeEnum.adDouble:
                    return DbType.Decimal;
                case DataTypeEnum.adEmpty:
                    return DbType.Object;
                case DataTypeEnum.adError:
                    return DbType.Object;
                case DataTypeEnum.adFileTime:
                    return DbType.Object;
                case DataTypeEnum.adGUID:
                    return DbType.Guid;
                case DataTypeEnum.adIDispatch:
                    return DbType.Object;
                case DataTypeEnum.adInteger:
                    return DbType.Int32;
                case DataTypeEnum.adIUnknown:
                    return DbType.Object;
                case DataTypeEnum.adLongVarBinary:
                    return DbType.Binary;
                case DataTypeEnum.adLongVarChar:
                    return DbType.String;
                case DataTypeEnum.adLongVarWChar:
                    return DbType.String;
                case DataTypeEnum.adNumeric:
                    return DbType.Decimal;
                case DataTypeEnum.adPropVariant:
                    return DbType.Object;
                case DataTypeEnum.adSingle:
                    return DbType.Decimal;
                case DataTypeEnum.adSmallInt:
                    return DbType.Int16;
                case DataTypeEnum.adTinyInt:
                    return DbType.SByte;
                case DataTypeEnum.adUnsignedBigInt:
                    return DbType.UInt64;
                case DataTypeEnum.adUnsignedInt:
                    return DbType.UInt32;
                case DataTypeEnum.adUnsignedSmallInt:
                    return DbType.UInt16;
                case DataTypeEnum.adUnsignedTinyInt:
                    return DbType.Byte;
                case DataTypeEnum.adUserDefined:
                    return DbType.Object;
                case DataTypeEnum.adVarBinary:
                    return DbType.Binary;
                case DataTypeEnum.adVarChar:
                    return DbType.AnsiString;
                case DataTypeEnum.adVariant:
                    return DbType.Object;
                case DataTypeEnum.adVarNumeric:
                    return DbType.Decimal;
                case DataTypeEnum.adVarWChar:
                    return DbType.String;
                case DataTypeEnum.adWChar:
                    return DbType.StringFixedLength;
                default:
                    return DbType.Object;
            }
        }

        public static Parameter CreateParameter(string pName, object pValue,
            ParameterDirectionEnum pDirection = ParameterDirectionEnum.adParamInput,
            DataTypeEnum pType = DataTypeEnum.adEmpty)
        {
            Parameter param = new Parameter();

            param.Name = pName;
            param.Direction = pDirection;
            param.Type = (int)pType == 0 ? GetAdodbType(pValue) : pType;
            // Size is set to int.MaxValue for every parameter, whatever its type.
            param.Size = int.MaxValue;
            if (null == pValue)
                param.Value = System.DBNull.Value;
            else
                param.Value = pValue;

            return param;
        }

        /// <summary>
        /// Picks the ADO type for a boxed value by testing its runtime type in turn; the first
        /// match wins, and anything unmatched, including null, falls through to adIUnknown.
        /// Example: a TimeSpan gives adDBTimeStamp, a byte[] gives adVarBinary and a string gives
        /// adVarChar.
        /// </summary>
        protected static DataTypeEnum GetAdodbType(object pValue)
        {
            if (pValue is string)
            {
                return DataTypeEnum.adVarChar;
            }

            if (pValue is char)
            {
                return DataTypeEnum.adChar;
            }

            if (pValue is sbyte)
            {
                return DataTypeEnum.adTinyInt;
            }

            if (pValue is byte)
            {
                return DataTypeEnum.adUnsignedTinyInt;
            }

            if (pValue is Int16 || pValue is short)
            {
                return DataTypeEnum.adSmallInt;
            }

            if (pValue is UInt16 || pValue is ushort)
            {
                return DataTypeEnum.adUnsignedSmallInt;
            }

            if (pValue is Int32 || pValue is int)
            {
                return DataTypeEnum.adInteger;
            }

            if (pValue is UInt32 || pValue is uint)
            {
                return DataTypeEnum.adUnsignedInt;
            }

            if (pValue is Int64 || pValue is long)
            {
                return DataTypeEnum.adBigInt;
            }

            if (pValue is UInt64 || pValue is ulong)
            {
                return DataTypeEnum.adUnsignedBigInt;
            }

            if (pValue is decimal || pValue is decimal)
            {
                return DataTypeEnum.adDecimal;
            }

            if (pValue is Single)
            {
                return DataTypeEnum.adSingle;
            }

            if (pValue is double || pValue is double)
            {
                return DataTypeEnum.adDouble;
            }

            if (pValue is DateTime)
            {
                return DataTypeEnum.adDate;
            }


            if (pValue is TimeSpan)
            {
                return DataTypeEnum.adDBTimeStamp;
            }

            if (pValue is bool)
            {
                return DataTypeEnum.adBoolean;
            }

            if (pValue is Guid)
            {
                return DataTypeEnum.adGUID;
            }

            if (pValue is byte[])
            {
                return DataTypeEnum.adVarBinary;
            }

            return DataTypeEnum.adIUnknown;
        }

        #region IDispose
        /// <summary>
        /// Destructor
        /// </summary>
        ~DbHelperADODB()
        {
            // Finalizer calls Dispose(false)
            Dispose(false);
        }


        #region IDisposable Implementation
        /// <summary>
        /// The IsDisposing flag.
        /// </summary>
        private bool IsDisposing = false;

        /// <summary>
        /// IDisposable interface implementation.
        /// </summary>
        /// <remarks>
        /// Do not change the implementation.Write cleanup code in Dispose(bool freeManagedObjectsAlso)
        /// </remarks>
        public void Dispose()
        {
            // Dispose of the unmanaged memory allocated by this object
            Dispose(true);
            // After an explicit Dispose, the finalizer is skipped, so Dispose(false) does not run
            // later on a collector thread.
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Implementation of IDisposable Interface.
        /// Dispose(bool freeManagedObjectsAlso) method can be called repeatedly 
        /// with no side effects after the first call. After Dispose(bool freeManagedObjectsAlso) method is called
        /// the object is in termination phase and unavailable for any use.
        /// </summary>
        /// <param name="freeManagedObjectsAlso">A flag for freeing managed resources also.
        /// This argument should be set to true everytime
        /// when Dispose(bool freeManagedObjectsAlso) is called from IDisposable implementation,
        /// and set to false everytime when called from Finalizer (destructor)</param>
        private void Dispose(bool freeManagedObjectsAlso)
        {
            // IsDisposing makes every call after the first return at once, whether that call came
            // from Dispose or from the finalizer.
            if (IsDisposing == true)
                return;

            IsDisposing = true;

            // Close runs first, while batRs and batConn are still set.
            Close();

            batRs = null;
            batConn = null;
            // lstRS is released only on an explicit Dispose; a call from the finalizer leaves it
            // alone.
            if (freeManagedObjectsAlso == true)
            {
                lstRS = null;
            }
        }
        #endregion
        #endregion

    }
}
