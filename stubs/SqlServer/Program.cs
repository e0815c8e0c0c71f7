// Stand-in for Microsoft SQL Server for this project's tests and local runs; it is not a SQL Server.
// It listens on 127.0.0.1, speaks just enough TDS 7.x for Mono's System.Data.SqlClient, and runs
// each SQL batch on a SQLite database file.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Garvavia.Stubs.SqlServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port;
			if (args.Length != 2 || !int.TryParse(args[0], out port) || port <= 0 || port > 65535)
			{
				Console.Error.WriteLine("usage: dotnet SqlServer.dll PORT SQLITE_FILE");
				Console.Error.WriteLine("  Stand-in for Microsoft SQL Server (not a SQL Server): listens on 127.0.0.1:PORT");
				Console.Error.WriteLine("  and runs every SQL batch on the SQLite file SQLITE_FILE (created if missing).");
				return 2;
			}
			string databaseFile = args[1];

			TcpListener listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:{0}, SQLite file {1}", port, databaseFile);

			int nextSpid = 51;
			while (true)
			{
				TcpClient client = listener.AcceptTcpClient();
				int spid = nextSpid++;
				// One thread per client; a closed or broken connection ends that thread only.
				Thread thread = new Thread(() => new TdsSession(client, databaseFile, spid).Run());
				thread.IsBackground = true;
				thread.Start();
			}
		}
	}
}
