/*
 * Values that tell ADO how to interpret command text; DbHelperADODB passes them as Options to
 * Recordset.Open and ORs them into Connection.Execute options.
 */
using System;
using System.Runtime.InteropServices;

namespace ADODB
{
    [Guid("0000052E-0000-0010-8000-00AA006D2EA4"), TypeIdentifier("2a75196c-d9eb-4129-b803-931327f72d5c", "ADODB.CommandTypeEnum")]
    public enum CommandTypeEnum
    {
        adCmdUnspecified = -1,
        adCmdUnknown = 8,
        adCmdText = 1,
        adCmdTable = 2,
        adCmdStoredProc = 4,
        adCmdFile = 256,
        adCmdTableDirect = 512,
    }
}
