using Garvavia.EmailService.Plugins.Controls;

namespace Garvavia.EmailService.Plugins {
	/// <summary>
	/// The one public type a protocol plug-in exposes; the engine and the Manager find it by this
	/// interface and create everything else through it.
	/// </summary>
	public interface IPluginFactory {

		/// <summary>
		/// A new terminal that runs one device.
		/// </summary>
		ITerminal GetTerminal();

		/// <summary>
		/// The settings page the Manager shows for this protocol.
		/// </summary>
		IConfig GetConfigControl();

		PluginInformation GetProtocolInformation();
	}
}
