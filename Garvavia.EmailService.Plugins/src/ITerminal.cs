using System;
using System.Collections.Generic;
using Garvavia.EmailService.Plugins.Configurations;
using Garvavia.EmailService.Plugins.Database;

namespace Garvavia.EmailService.Plugins {
	/// <summary>
	/// One running device, as the engine drives it.
	/// </summary>
	public interface ITerminal {

		/// <summary>
		/// Log entries; LogSeverity "Trace" entries go to the trace log only.
		/// </summary>
		event EventHandler<DeviceLogEventArgs> LogError;

		/// <summary>
		/// An e-mail the device wants sent.
		/// </summary>
		event EventHandler<EmailMessageEventArgs> SendEmail;

		/// <summary>
		/// Takes the device's settings, the channel its queries go through and its machine ID;
		/// false when the settings are not usable.
		/// </summary>
		bool LoadSettings(DeviceConfiguration config, IDatabaseProcessor databaseProcessor, uint machineID);

		bool Connect();

		bool Disconnect();

		/// <summary>
		/// Waits for the terminal's work to end after Disconnect; false when it did not end in time.
		/// </summary>
		bool JoinWait();

		/// <summary>
		/// The result of a query the terminal enqueued under queryID.
		/// </summary>
		void EnqueueDatabaseResponse(int queryID, List<List<string>> results);
	}
}
