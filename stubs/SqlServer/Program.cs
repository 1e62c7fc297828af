// Stand-in for SQL Server (a small TDS server over SQLite), used because no SQL Server can be had here.
// Usage: mono SqlServer.exe <port> <database file> <schema script>
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServer
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: SqlServer.exe <port> <database file> <schema script>");
                return 2;
            }
            int port = int.Parse(args[0]);
            Database database;
            try
            {
                database = new Database(args[1], args[2]);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("cannot open " + args[1] + " (schema " + args[2] + "): " + Database.Message(e));
                return 1;
            }
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("listening on 127.0.0.1:" + port);
            Console.Out.Flush();
            while (true)
            {
                var client = listener.AcceptTcpClient();
                client.NoDelay = true;
                new Thread(() => new Session(client, database).Run()) { IsBackground = true }.Start();
            }
        }
    }
}
