using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

// The engine reads its settings from the current folder, so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Garvavia.Tests {
	/// <summary>
	/// Starts the SQL Server stand-in (stubs/SqlServer) on a free local port over a new SQLite file.
	/// </summary>
	public sealed class SqlServerStandIn : IDisposable {

		private readonly Process m_Process;

		public string ConnectionString { get; }

		public int Port { get; }

		public SqlServerStandIn(string databaseFile) {
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			string server = Path.Combine(TestPaths.Root, "stubs", "SqlServer", "bin", "SqlServer.dll");
			m_Process = Process.Start(new ProcessStartInfo("dotnet", $"\"{server}\" {Port} \"{databaseFile}\"") { UseShellExecute = false, RedirectStandardOutput = true });
			m_Process.StandardOutput.ReadLine();
			ConnectionString = $"Data Source=127.0.0.1,{Port};Initial Catalog=Mail;User ID=sa;Password=x;Connect Timeout=10";
		}

		public void Execute(string sql) {
			using (var connection = new SqlConnection(ConnectionString)) {
				connection.Open();
				new SqlCommand(sql, connection).ExecuteNonQuery();
			}
		}

		public void Dispose() {
			if (!m_Process.HasExited)
				m_Process.Kill();
		}
	}

	/// <summary>
	/// Where the tests find the built programs, and a fresh folder for each test's files.
	/// </summary>
	public static class TestPaths {

		public static string Root => Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", ".."));

		public static string Bin => Path.Combine(Root, "bin");

		public static string NewFolder() {
			string folder = Path.Combine(Path.GetTempPath(), "garvavia-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			return folder;
		}

		/// <summary>
		/// Waits up to the given time for the condition; false when it never held.
		/// </summary>
		public static bool WaitFor(Func<bool> condition, int seconds) {
			var deadline = DateTime.Now.AddSeconds(seconds);
			while (!condition()) {
				if (DateTime.Now > deadline)
					return false;
				Thread.Sleep(100);
			}
			return true;
		}
	}
}
