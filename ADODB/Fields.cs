/*
 * COM view of a recordset's column collection, which DbHelperADODB reads through Count and the
 * indexer; the index is a VARIANT, so an ordinal or a column name both select a field.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ADODB
{
    [TypeIdentifier]
    [ComImport]
    [Guid("00000564-0000-0010-8000-00AA006D2EA4")]
    public interface Fields : Fields20, Fields15, _Collection, IEnumerable
    {
        int Count { [DispId(1)] get; }

        Field this[[MarshalAs(UnmanagedType.Struct), In] object Index]
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(0)]
            get;
        }
    }
}
