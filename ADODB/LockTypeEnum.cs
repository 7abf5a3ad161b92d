/*
 * ADO locking modes for opening a recordset; DbHelperADODB uses adLockOptimistic (3) for updatable
 * recordsets and adLockReadOnly (1) for plain reads.
 */
using System;
using System.Runtime.InteropServices;

namespace ADODB
{
    [Guid("0000051D-0000-0010-8000-00AA006D2EA4"), TypeIdentifier("2a75196c-d9eb-4129-b803-931327f72d5c", "ADODB.LockTypeEnum")]
    public enum LockTypeEnum
    {
        adLockUnspecified = -1,
        adLockReadOnly = 1,
        adLockPessimistic = 2,
        adLockOptimistic = 3,
        adLockBatchOptimistic = 4,
    }
}
