/*
 * Presents e-mail fields stored inside a DeviceConfiguration through the IEmail properties. Each
 * property reads and writes a fixed "Email..." key with GetString and SetString, so values are
 * trimmed on write and the first read stores an empty entry. EntriesToSave lists those keys except
 * EmailFrom.
 */
using System.Collections.Generic;

namespace Garvavia.EmailService.Plugins.Configurations {
	public class EmailTemplate : IEmail {

		private DeviceConfiguration m_InternalConfig;

		/// <summary>
		/// The field holds the configuration object rather than the caller's variable, so edits
		/// made through either one are seen by the other.
		/// </summary>
		public EmailTemplate(ref DeviceConfiguration config) {
			m_InternalConfig = config;
		}

		public string From {
			get { return m_InternalConfig.GetString("EmailFrom", string.Empty); }
			set { m_InternalConfig.SetString("EmailFrom", value); }
		}

		public string To {
			get { return m_InternalConfig.GetString("EmailTo", string.Empty); }
			set { m_InternalConfig.SetString("EmailTo", value); }
		}

		public string CC {
			get { return m_InternalConfig.GetString("EmailCC", string.Empty); }
			set { m_InternalConfig.SetString("EmailCC", value); }
		}

		public string BCC {
			get { return m_InternalConfig.GetString("EmailBCC", string.Empty); }
			set { m_InternalConfig.SetString("EmailBCC", value); }
		}

		public string Subject {
			get { return m_InternalConfig.GetString("EmailSubject", string.Empty); }
			set { m_InternalConfig.SetString("EmailSubject", value); }
		}

		public string Body {
			get { return m_InternalConfig.GetString("EmailBody", string.Empty); }
			set { m_InternalConfig.SetString("EmailBody", value); }
		}

        public static readonly List<string> EntriesToSave = new() { "EmailTo", "EmailCC", "EmailBCC", "EmailSubject", "EmailBody" };
    }
}
