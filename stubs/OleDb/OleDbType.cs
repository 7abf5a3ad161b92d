// Stand-in for System.Data.OleDb.OleDbType of the Access OLE DB provider (Mono's System.Data.OleDb
// throws NotImplementedException): the parameter types the code binds, with the provider's values.
namespace System.Data.OleDb
{
    public enum OleDbType
    {
        Empty = 0,
        SmallInt = 2,
        Integer = 3,
        Double = 5,
        Date = 7,
        Boolean = 11,
        TinyInt = 16,
        BigInt = 20,
        Binary = 128,
        VarChar = 200,
        LongVarChar = 201,
        VarWChar = 202
    }
}
