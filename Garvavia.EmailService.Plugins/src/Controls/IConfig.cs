using System;
using Garvavia.EmailService.Plugins.Configurations;

namespace Garvavia.EmailService.Plugins.Controls {
	/// <summary>
	/// The settings page a plug-in gives the Manager; the page is a Control that implements this.
	/// </summary>
	public interface IConfig {

		/// <summary>
		/// The user changed a setting.
		/// </summary>
		event EventHandler SettingsChanged;

		/// <summary>
		/// The user asked to send the template as a test e-mail.
		/// </summary>
		event EventHandler<EmailTemplate> TestEmail;

		bool IsSettingsValid();

		/// <summary>
		/// Shows the device's settings; edits go into config.
		/// </summary>
		bool LoadConfiguration(DeviceConfiguration config);

		/// <summary>
		/// The configuration to save, with the page's edits in it.
		/// </summary>
		DeviceConfiguration FinalConfiguration(DeviceConfiguration config);
	}
}
