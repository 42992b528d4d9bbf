// Stands in for SQL Server: a small test/dev stand-in, not Microsoft SQL Server. It speaks TDS 7.4 to
// System.Data.SqlClient (as Mono ships it) on loopback and hands every request to MariaDB.
// Usage: SqlServerStandIn [--port N] [--mysql "<MySqlConnector connection string without user/password>"] [--log]
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
    public static class Program
    {
        private static readonly object LogLock = new object();

        public static bool LogEnabled { get; private set; }

        public static int Main(string[] args)
        {
            int port = 14330;
            string mysql = "Server=127.0.0.1;Port=3307";
            for (int i = 0; i < args.Length; i++)
            {
                string arg = args[i];
                if (arg == "--port" && i + 1 < args.Length)
                {
                    port = int.Parse(args[++i]);
                }
                else if (arg == "--mysql" && i + 1 < args.Length)
                {
                    mysql = args[++i];
                }
                else if (arg == "--log")
                {
                    LogEnabled = true;
                }
                else
                {
                    Console.Error.WriteLine("usage: SqlServerStandIn [--port N] [--mysql \"Server=127.0.0.1;Port=3307\"] [--log]");
                    return 2;
                }
            }

            // varchar parameters arrive in the code page of the collation we announce (1252).
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("listening on 127.0.0.1:" + port);
            Console.Out.Flush();

            int nextSpid = 51;
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                client.NoDelay = true;
                int spid = nextSpid;
                nextSpid = nextSpid >= 32000 ? 51 : nextSpid + 1;
                TdsSession session = new TdsSession(client, spid, mysql);
                Thread thread = new Thread(session.Run);
                thread.IsBackground = true;
                thread.Name = "tds-" + spid;
                thread.Start();
            }
        }

        public static void Log(string text)
        {
            if (!LogEnabled)
            {
                return;
            }
            lock (LogLock)
            {
                Console.Error.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + text);
            }
        }
    }
}
