/*
 * Describes a plugin for display: the constructor fixes Name, Details and ProtocolStyle, while
 * Icon may be replaced later; omitted arguments give a null icon and RemoteOrLocal.
 */
using System.Drawing;

namespace Garvavia.EmailService.Plugins;

public class PluginInformation
{

	/// <summary>
	/// The machine's icon to display
	/// </summary>
	public Image Icon { get; set; }

	public string Name { get; private set; }

	public string Details { get; private set; }

	public ProtocolStyle ProtocolStyle { get; private set; }

	public PluginInformation(string name, string details, Image icon = null, ProtocolStyle protocolStyle = ProtocolStyle.RemoteOrLocal) {
		Name = name;
		Details = details;
		Icon = icon;
		ProtocolStyle = protocolStyle;
	}
}
