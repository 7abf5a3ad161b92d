/*
 * Callback signature for ADO's BeginTransComplete event, which reports the new transaction nesting
 * level, any error and the connection; adStatus is by reference, so a handler may change it.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ADODB
{
    [TypeIdentifier("2a75196c-d9eb-4129-b803-931327f72d5c", "ADODB.ConnectionEvents_BeginTransCompleteEventHandler")]
    public delegate void ConnectionEvents_BeginTransCompleteEventHandler([In] int TransactionLevel, [In, MarshalAs(UnmanagedType.Interface)] Error pError, [In, Out] ref EventStatusEnum adStatus, [In, MarshalAs(UnmanagedType.Interface)] Connection pConnection);
}
