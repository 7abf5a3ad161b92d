// Stand-in for SQL Server, which the SQL Server data classes (006) reach through System.Data.SqlClient.
// Usage: mono SqlServer.exe <port> <SQLite database file> [<schema script>]
// Port 0 takes any free port (the line printed says which). A login whose Initial Catalog is a full
// path works on that file instead. A database file that does not exist yet is made from the schema
// script, when one is given.
using System;
using System.Threading;

namespace SqlServer
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: SqlServer.exe <port> <SQLite database file> [<schema script>]");
                return 1;
            }
            TdsListener server = new TdsListener(int.Parse(args[0]), args[1], args.Length > 2 ? args[2] : null);
            server.Start();
            Console.WriteLine("sql server on 127.0.0.1:" + server.Port + " serving " + args[1]);
            Console.Out.Flush();
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
