/*
 * Callback signature for ADO's CommitTransComplete event; it carries any error, the by-reference
 * status a handler may change, and the connection that committed.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ADODB
{
    [TypeIdentifier("2a75196c-d9eb-4129-b803-931327f72d5c", "ADODB.ConnectionEvents_CommitTransCompleteEventHandler")]
    public delegate void ConnectionEvents_CommitTransCompleteEventHandler([In, MarshalAs(UnmanagedType.Interface)] Error pError, [Out, In] ref EventStatusEnum adStatus, [In, MarshalAs(UnmanagedType.Interface)] Connection pConnection);
}
