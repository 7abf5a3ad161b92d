// Stand-in for the update server that the updater (ZenneNix) downloads from.
// Usage: mono UpdateServer.exe <port> <folder of files> <new version>
using System;
using System.Threading;

namespace UpdateServer
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: UpdateServer.exe <port> <folder> <new version>");
                return 1;
            }
            UpdateListener server = new UpdateListener(int.Parse(args[0]), args[1], int.Parse(args[2]));
            server.Start();
            Console.WriteLine("update server on http://127.0.0.1:" + args[0] + "/ serving " + args[1] + " as version " + args[2]);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
