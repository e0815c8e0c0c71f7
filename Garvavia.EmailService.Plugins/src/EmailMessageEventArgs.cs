using System;
using System.Globalization;

namespace Garvavia.EmailService.Plugins {
	public class EmailMessageEventArgs : EventArgs
	{

        public Configurations.IEmail Message { get; set; }

		public uint DeviceID { get; set; }

		/// <summary>
		/// Message is kept as given; ToString formats its subject through the resource string along
		/// with DeviceID.
		/// </summary>
		public EmailMessageEventArgs(Configurations.IEmail message, uint deviceID) {
            Message = message;
			DeviceID = deviceID;
		}

		public override string ToString() {
			// DeviceID uses invariant culture so the text does not vary by locale.
			return string.Format(Resources.GarvaviaMessageToString, 
			                     Message?.Subject, 
			                     DeviceID.ToString(CultureInfo.InvariantCulture));
		}
	}
}
