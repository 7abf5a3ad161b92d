/*
 * Direction of an ADO command parameter; CreateParameter defaults to adParamInput (1), while
 * adParamReturnValue (4) receives a procedure's return value.
 */
using System;
using System.Runtime.InteropServices;

namespace ADODB
{
    [TypeIdentifier("2a75196c-d9eb-4129-b803-931327f72d5c", "ADODB.ParameterDirectionEnum"), Guid("0000052C-0000-0010-8000-00AA006D2EA4")]
    public enum ParameterDirectionEnum
    {
        adParamUnknown = 0,
        adParamInput = 1,
        adParamOutput = 2,
        adParamInputOutput = 3,
        adParamReturnValue = 4,
    }
}
