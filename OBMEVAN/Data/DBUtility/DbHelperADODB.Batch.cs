using System;

using ADODB;


namespace OBMEVAN.Data.DBUtility
{
    public partial class DbHelperADODB
    {
        /// <summary>
        /// Opens batConn on ConnectionString for GetRecordSet, ExecuteScalar and the transaction
        /// methods, with the three transaction-complete handlers attached so IsInTransaction
        /// follows them.
        /// </summary>
        public DbHelperADODB()
        {
            batConn = GetConnection();
            batConn.BeginTransComplete += new ConnectionEvents_BeginTransCompleteEventHandler(batConn_BeginTransComplete);
            batConn.CommitTransComplete += new ConnectionEvents_CommitTransCompleteEventHandler(batConn_CommitTransComplete);
            batConn.RollbackTransComplete += new ConnectionEvents_RollbackTransCompleteEventHandler(batConn_RollbackTransComplete);
            batConn.Open("", "", "", (int)ConnectOptionEnum.adConnectUnspecified);
        }

        /// <summary>
        /// Closes every recordset from GetRecordSet, then batConn. Calling it again does nothing.
        /// </summary>
        public void Close()
        {
            if (lstRS != null)
            {
                ClearRecordSet();
            }

            if (batConn != null && batConn.State != (int)ObjectStateEnum.adStateClosed)
            {
                batConn.Close();
            }
        }
    }
}
