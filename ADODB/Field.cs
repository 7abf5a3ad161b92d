/*
 * COM view of one ADO recordset column that exposes its name and value; DefaultMember and DispId 0
 * make Value the default property, and values marshal as VARIANTs.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ADODB
{
    [DefaultMember("Value")]
    [Guid("00000569-0000-0010-8000-00AA006D2EA4")]
    [ComImport]
    [TypeIdentifier]
    public interface Field : Field20, _ADO
    {
        string Name { [DispId(1100)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        object Value { [DispId(0)] [return: MarshalAs(UnmanagedType.Struct)] get; [DispId(0)] [param: MarshalAs(UnmanagedType.Struct), In] set; }
    }
}
