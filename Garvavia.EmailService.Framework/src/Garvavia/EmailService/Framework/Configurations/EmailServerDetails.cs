using System.ComponentModel;

namespace Garvavia.EmailService.Framework.Configurations {
	/// <summary>
	/// The SMTP server the engine sends through. Raises PropertyChanged so the Manager's bound
	/// controls follow, including the two derived flags.
	/// </summary>
	public class EmailServerDetails : INotifyPropertyChanged {

		private string m_From = string.Empty;
		private string m_Password = string.Empty;
		private string m_Host = string.Empty;
		private uint m_Port = 25;
		private bool m_SSLEnabled;
		private bool m_DefaultCredentials;
		private string m_DeliveryMethod = "Network";
		private string m_DeliveryDirectory = string.Empty;

		public event PropertyChangedEventHandler PropertyChanged;

		public string From {
			get { return m_From; }
			set { m_From = value; OnPropertyChanged("From"); }
		}

		public string Password {
			get { return m_Password; }
			set { m_Password = value; OnPropertyChanged("Password"); }
		}

		public string Host {
			get { return m_Host; }
			set { m_Host = value; OnPropertyChanged("Host"); }
		}

		public uint Port {
			get { return m_Port; }
			set { m_Port = value; OnPropertyChanged("Port"); }
		}

		public bool SSLEnabled {
			get { return m_SSLEnabled; }
			set { m_SSLEnabled = value; OnPropertyChanged("SSLEnabled"); }
		}

		/// <summary>
		/// Send with the account the program runs under instead of From and Password.
		/// </summary>
		public bool DefaultCredentials {
			get { return m_DefaultCredentials; }
			set { m_DefaultCredentials = value; OnPropertyChanged("DefaultCredentials"); OnPropertyChanged("InvertDefaultCredentials"); }
		}

		public bool InvertDefaultCredentials {
			get { return !m_DefaultCredentials; }
		}

		/// <summary>
		/// "Network", "IIS Directory" or "Pickup Directory".
		/// </summary>
		public string DeliveryMethod {
			get { return m_DeliveryMethod; }
			set { m_DeliveryMethod = value; OnPropertyChanged("DeliveryMethod"); OnPropertyChanged("DeliveryIsPickupDirectory"); }
		}

		/// <summary>
		/// The folder "Pickup Directory" delivery writes the messages to.
		/// </summary>
		public string DeliveryDirectory {
			get { return m_DeliveryDirectory; }
			set { m_DeliveryDirectory = value; OnPropertyChanged("DeliveryDirectory"); }
		}

		public bool DeliveryIsPickupDirectory {
			get { return (m_DeliveryMethod ?? string.Empty).ToLowerInvariant() == "pickup directory"; }
		}

		private void OnPropertyChanged(string name) {
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
		}
	}
}
