/*
 * Event data for device log messages; both constructors set every string property to empty, except
 * that Message takes the given text, and ToString returns Message.
 */
using System;

namespace Garvavia.EmailService.Plugins {
	public class DeviceLogEventArgs : EventArgs {

		/// <summary>
		/// Neither constructor sets it, so it stays 0 unless assigned.
		/// </summary>
		public int MachineID { get; set; }

		public string MachineName { get; set; }

		public string MachineDetails { get; set; }

		public string MessageToSend { get; set; }

		public string Message { get; set; }

		public string LogSeverity { get; set; }

		public DeviceLogEventArgs(string message) {
			Message = message;
			MachineName = string.Empty;
			MachineDetails = string.Empty;
			MessageToSend = string.Empty;
			LogSeverity = string.Empty;
		}

		public DeviceLogEventArgs() {
			MachineName = string.Empty;
			MachineDetails = string.Empty;
			MessageToSend = string.Empty;
			Message = string.Empty;
			LogSeverity = string.Empty;
		}

		public override string ToString() {
			return Message;
		}
	}
}
