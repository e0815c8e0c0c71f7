using System;
using Garvavia.EmailService.Plugins;
using Garvavia.EmailService.Plugins.Database;
using Garvavia.Threading;

namespace Garvavia.EmailService.Framework.Database {
	/// <summary>
	/// Runs the terminals' queries one at a time on its own thread, connecting to the database when
	/// needed, and hands each result back through QueryProcessed with the machine and query ID it
	/// was enqueued with.
	/// </summary>
	public class DatabaseProcessor : IDatabaseProcessor {

		private readonly IDatabase m_Database;
		private readonly ProcessQueue<Tuple<uint, int, string>> m_Queries = new ProcessQueue<Tuple<uint, int, string>>("Database Processor Thread");

		public event EventHandler<QueryResultEventArgs> QueryProcessed;

		/// <summary>
		/// The database's error entries; its trace entries are not passed on.
		/// </summary>
		public event EventHandler<DeviceLogEventArgs> LogFailureSent;

		public DatabaseProcessor(IDatabase database) {
			m_Database = database;
			m_Database.LogError += m_Database_LogError;
			m_Queries.ProcessItem += m_Queries_ProcessItem;
			m_Queries.ErrorProcessing += m_Queries_ErrorProcessing;
		}

		public void Start() {
			m_Queries.Start();
		}

		/// <summary>
		/// Ends the query thread; queries still queued are not run.
		/// </summary>
		public void Stop() {
			m_Queries.Stop();
		}

		public void EnqueueQuery(uint machineID, int queryID, string query) {
			m_Queries.QueueItemToProcess(Tuple.Create(machineID, queryID, query));
		}

		private void m_Queries_ProcessItem(object sender, ThreadingEventArgs<Tuple<uint, int, string>> e) {
			if (!m_Database.isConnected && !m_Database.Connect())
				return;
			var results = m_Database.Query(e.Item.Item3);
			QueryProcessed?.Invoke(this, new QueryResultEventArgs { MachineID = e.Item.Item1, QueryID = e.Item.Item2, Results = results });
		}

		private void m_Queries_ErrorProcessing(object sender, ErrorThreadingEventArgs<Tuple<uint, int, string>> e) {
			LogFailureSent?.Invoke(this, new DeviceLogEventArgs("Failed to process a database query: " + e.Except.Message) { MachineID = (int)e.Item.Item1, LogSeverity = "Error" });
		}

		private void m_Database_LogError(object sender, DatabaseLogEventArgs e) {
			if (e.LogSeverity != "Trace")
				LogFailureSent?.Invoke(this, e);
		}
	}
}
