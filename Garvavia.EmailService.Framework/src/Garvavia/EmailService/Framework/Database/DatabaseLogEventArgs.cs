using Garvavia.EmailService.Plugins;

namespace Garvavia.EmailService.Framework.Database {
	/// <summary>
	/// A database log entry: a device log entry, so the database processor hands it on as it is.
	/// </summary>
	public class DatabaseLogEventArgs : DeviceLogEventArgs {

		public DatabaseLogEventArgs(string message) : base(message) {
		}
	}
}
