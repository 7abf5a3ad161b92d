/*
 * COM interface of an ADO connection, limited to the members DbHelperADODB calls:
 * ConnectionString, Open, Execute, the three transaction calls, State and Close. Each DispId fixes
 * which dispatch member a call reaches.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ADODB
{
    [Guid("00000550-0000-0010-8000-00AA006D2EA4")]
    [DefaultMember("ConnectionString")]
    [ComImport]
    [TypeIdentifier]
    public interface _Connection : Connection15, _ADO
    {
        string ConnectionString { [DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(5)]
        void Close();

        [DispId(6)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Recordset Execute([In, MarshalAs(UnmanagedType.BStr)] string CommandText, [MarshalAs(UnmanagedType.Struct), Optional] out object RecordsAffected, [In] int Options = -1);

        [DispId(7)]
        int BeginTrans();

        [DispId(8)]
        void CommitTrans();

        [DispId(9)]
        void RollbackTrans();

        /// <summary>
        /// Empty strings for the connection string, user and password make Open fall back on the
        /// ConnectionString property that was already set.
        /// </summary>
        [DispId(10)]
        void Open([In, MarshalAs(UnmanagedType.BStr)] string ConnectionString = "", [In, MarshalAs(UnmanagedType.BStr)] string UserID = "", [MarshalAs(UnmanagedType.BStr), In] string Password = "", [In] int Options = -1);

        int State { [DispId(18)] get; }
    }
}
