/*
 * Drives a device from one background thread whose loop serves two kinds of work: query results
 * pushed in from other threads through EnqueueDatabaseResponse, and timed polls. The response
 * queue is locked on itself. An AutoResetEvent wakes the loop early when a result arrives or when
 * Disconnect raises the stop flag. LoadSettings must run before Connect, since the thread name,
 * EnqueueQuery and OnSendEmail use what it stores.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Garvavia.EmailService.Plugins.Configurations;
using Garvavia.EmailService.Plugins.Database;

namespace Garvavia.EmailService.Plugins {
	/// <summary>
	/// Base of a terminal that polls its device on its own thread: Connect starts the thread, which
	/// calls ProtocolPoll every PollTimeoutInMilliSeconds while the device responds and hands each
	/// database result to ProtocolDatabaseResponse; Disconnect ends it.
	/// </summary>
	public abstract class PollBasedTerminal : ITerminal {

		private readonly Queue<Tuple<int, List<List<string>>>> m_Responses = new Queue<Tuple<int, List<List<string>>>>();
		private readonly AutoResetEvent m_Signal = new AutoResetEvent(false);
		private volatile bool m_StopFlag;
		private Thread m_PollThread;
		private IDatabaseProcessor m_DatabaseProcessor;
		private uint m_MachineID;
		private string m_DeviceName = string.Empty;

		public event EventHandler<DeviceLogEventArgs> LogError;

		public event EventHandler<EmailMessageEventArgs> SendEmail;

		/// <summary>
		/// Time between two polls.
		/// </summary>
		protected uint PollTimeoutInMilliSeconds { get; set; } = 1000;

		protected abstract bool ProtocolLoadSettings(DeviceConfiguration machineConfig);

		protected abstract bool ProtocolConnect();

		protected abstract bool ProtocolDisconnect();

		protected abstract void ProtocolPoll();

		protected abstract bool ProtocolDatabaseResponse(int queryIdentifier, List<List<string>> result);

		protected abstract bool isProtocolResponding();

		public bool LoadSettings(DeviceConfiguration config, IDatabaseProcessor databaseProcessor, uint machineID) {
			m_DatabaseProcessor = databaseProcessor;
			m_MachineID = machineID;
			m_DeviceName = config.DeviceName;
			return ProtocolLoadSettings(config);
		}

		public bool Connect() {
			if (!ProtocolConnect()) {
				OnLogError("Failed to connect.");
				return false;
			}
			// Cleared so that a terminal that was disconnected can connect again.
			m_StopFlag = false;
			m_PollThread = new Thread(PollLoop) { Name = "Poll thread: " + m_DeviceName, IsBackground = true };
			m_PollThread.Start();
			return true;
		}

		public bool Disconnect() {
			m_StopFlag = true;
			// Wakes the loop from its wait so it sees the flag at once; the thread is not joined
			// here, only in JoinWait.
			m_Signal.Set();
			return ProtocolDisconnect();
		}

		public bool JoinWait() {
			// True at once when no thread was ever started; otherwise waits up to 30 seconds.
			return m_PollThread == null || m_PollThread.Join(TimeSpan.FromSeconds(30));
		}

		public void EnqueueDatabaseResponse(int queryID, List<List<string>> results) {
			lock (m_Responses)
				m_Responses.Enqueue(Tuple.Create(queryID, results));
			m_Signal.Set();
		}

		/// <summary>
		/// Sends a query through the database processor; its result comes back to
		/// ProtocolDatabaseResponse with the same ID.
		/// </summary>
		protected void EnqueueQuery(int queryID, string query) {
			m_DatabaseProcessor.EnqueueQuery(m_MachineID, queryID, query);
		}

		protected void OnSendEmail(IEmail email) {
			SendEmail?.Invoke(this, new EmailMessageEventArgs(email, m_MachineID));
		}

		protected void OnLogTrace(string message) {
			OnLog(message, "Trace");
		}

		protected void OnLogError(string message) {
			OnLog(message, "Error");
		}

		private void OnLog(string message, string severity) {
			LogError?.Invoke(this, new DeviceLogEventArgs(message) { MachineID = (int)m_MachineID, MachineName = m_DeviceName, LogSeverity = severity });
		}

		private void PollLoop() {
			DateTime nextPoll = DateTime.Now;
			while (!m_StopFlag) {
				try {
					Tuple<int, List<List<string>>> response = null;
					lock (m_Responses)
						if (m_Responses.Count > 0)
							response = m_Responses.Dequeue();
					// A result is handled before any poll, and continue skips the wait, so a
					// backlog drains completely before the next poll is considered.
					if (response != null) {
						ProtocolDatabaseResponse(response.Item1, response.Item2);
						continue;
					}
					if (DateTime.Now >= nextPoll) {
						// The next time is set before polling, and even when the device is not
						// responding. Polls are therefore spaced from start to start, and an
						// unresponsive device is rechecked once per interval.
						nextPoll = DateTime.Now.AddMilliseconds(PollTimeoutInMilliSeconds);
						if (isProtocolResponding())
							ProtocolPoll();
					}
				}
				catch (Exception ex) {
					// A thrown exception ends only this pass; it is logged and the loop goes on,
					// still waiting below.
					OnLogError(ex.Message);
				}
				// With the default 1000 ms and a poll that took 300 ms, the loop waits 700 ms. A
				// poll longer than the interval gives a negative span, which is clamped to zero
				// because WaitOne rejects negative timeouts other than infinite.
				TimeSpan wait = nextPoll - DateTime.Now;
				m_Signal.WaitOne(wait > TimeSpan.Zero ? wait : TimeSpan.Zero);
			}
		}
	}
}
