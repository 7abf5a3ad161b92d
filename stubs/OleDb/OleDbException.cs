// Stand-in for System.Data.OleDb.OleDbException of the Access OLE DB provider: the error that a
// command run on the SQLite engine behind the OleDb stand-in raises.
using System.Data.Common;

namespace System.Data.OleDb
{
    public sealed class OleDbException : DbException
    {
        internal OleDbException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
