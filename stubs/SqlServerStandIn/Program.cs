// Stands in for SQL Server: starts the TDS listener on 127.0.0.1.
// Usage: SqlServerStandIn.exe <port> [data script]
using System;
using System.Threading;

namespace SqlServerStandIn
{
    static class Program
    {
        static void Main(string[] args)
        {
            TdsServer server = new TdsServer(int.Parse(args[0]), args.Length > 1 ? args[1] : null);
            server.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1," + server.Port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
