/*
 * Gives the host the plugin's parts: a Terminal that does the polling, an SQLConfigControl for
 * editing settings, and a PluginInformation that names the plugin "SQL" and carries its icon.
 * Every call to GetTerminal or GetConfigControl returns a new instance.
 */
using Garvavia.EmailService.Plugins;
using Garvavia.EmailService.Plugins.Controls;

namespace SQLComponent
{
    public class PluginFactory : IPluginFactory
    {
        ITerminal IPluginFactory.GetTerminal()
        {
            return new Terminal();
        }

        IConfig IPluginFactory.GetConfigControl()
        {
            return new GUIComponents.SQLConfigControl();
        }

        PluginInformation IPluginFactory.GetProtocolInformation()
        {
            PluginInformation pinfo = new PluginInformation("SQL", "SQL version 1.0");
            pinfo.Icon = Resources.SQL_64x64_and_32x32;
            return pinfo;
        }
    }
}
