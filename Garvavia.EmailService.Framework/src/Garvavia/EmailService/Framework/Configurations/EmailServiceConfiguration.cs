/*
 * Keeps the engine's settings in memory and reads and writes them as a sectioned key=value text
 * file. The path constructor parses the file line by line and tracks the current section: each
 * [Device] header starts a new DeviceConfiguration, and lines in other sections go through
 * SetSetting. SaveScript rebuilds the whole text from Settings and from each device, writes it to
 * ScriptPath and records the outcome in ScriptSaved. Settings and SetSetting hold matching key
 * lists, so a key added to one must be added to the other for it to survive a save and reload.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Garvavia.EmailService.Plugins.Configurations;

namespace Garvavia.EmailService.Framework.Configurations {
	/// <summary>
	/// The settings file the engine reads and the Manager writes: plain text, one "[Section]"
	/// line before each part and one key=value line per setting. [General] holds the logs,
	/// [EmailServer] the SMTP server, [Database] the connection, and each [Device] one device's
	/// DeviceName and every key of its configuration. Values are one line each; device settings
	/// that can span lines are stored escaped by their own accessors.
	/// </summary>
	public class EmailServiceConfiguration {

		public bool ServiceLogEnabled { get; set; } = true;

		public string ServiceLogPath { get; set; } = @"C:\Garvavia Software\Email Service\Logs\Email Service.log";

		public bool TraceLogEnabled { get; set; }

		public string TraceLogPath { get; set; } = @"C:\Garvavia Software\Email Service\Logs\Email Service - Trace.log";

		public EmailServerDetails EmailServerDetails { get; set; } = new EmailServerDetails();

		/// <summary>
		/// Type starts as "SQL Server"; a Database.Type line in the file replaces it.
		/// </summary>
		public ConnectionDetails ConnectionDetails { get; set; } = new ConnectionDetails { Type = "SQL Server" };

		/// <summary>
		/// Devices stay in file order, SaveScript writes them in this order, and the indexer and
		/// RemoveAllButFirstMachine work by this position.
		/// </summary>
		public List<DeviceConfiguration> Machines { get; set; } = new List<DeviceConfiguration>();

		/// <summary>
		/// The file this configuration was loaded from and is saved to.
		/// </summary>
		public string ScriptPath { get; private set; }

		/// <summary>
		/// True once the last SaveScript succeeded.
		/// </summary>
		public bool ScriptSaved { get; private set; }

		/// <summary>
		/// Returns the device at a zero-based position in Machines; an index outside 0..Count-1
		/// throws as List does.
		/// </summary>
		public DeviceConfiguration this[int index] {
			get { return Machines[index]; }
		}

		public EmailServiceConfiguration() {
			// Only the path is set; every other setting keeps the default declared on its
			// property.
			ScriptPath = Resources.SettingsSavePath;
		}

		/// <summary>
		/// Loads the file at path; a missing file gives the defaults, to be saved to that path.
		/// </summary>
		public EmailServiceConfiguration(string path) {
			ScriptPath = path;
			if (!File.Exists(path))
				return;

			string section = string.Empty;
			DeviceConfiguration device = null;
			// A key that appears twice in one section is set twice, so the later line wins.
			foreach (string line in File.ReadAllLines(path)) {
				// The bracket test runs on the whole untrimmed line, so " [Device]" with a leading
				// space is not a header and, having no '=', is skipped.
				if (line.StartsWith("[") && line.EndsWith("]")) {
					// Any other header, including an unknown one, only changes the section; keys
					// under an unknown section match no case in SetSetting and are dropped.
					section = line.Substring(1, line.Length - 2);
					if (section == "Device") {
						device = new DeviceConfiguration();
						Machines.Add(device);
					}
					continue;
				}
				// The split is at the first '=' only, so values may contain '=':
				// "CustomConnectString=Server=a;Database=b" gives the key "CustomConnectString"
				// and the value "Server=a;Database=b".
				int split = line.IndexOf('=');
				// Lines with no '=', blank lines included, are skipped.
				if (split < 0)
					continue;
				string key = line.Substring(0, split);
				string value = line.Substring(split + 1);
				if (section == "Device") {
					// Every key other than DeviceName goes through the device's indexer, so the
					// device's own accessors handle its values' escaping.
					if (key == "DeviceName")
						device.DeviceName = value;
					else
						device[key] = value;
				}
				else
					SetSetting(section, key, value);
			}
		}

		/// <summary>
		/// Adds the device unless another device already has its name.
		/// </summary>
		public bool Add(DeviceConfiguration device) {
			// Names are compared with ==, so "Pump1" and "pump1" count as different devices.
			if (Machines.Exists(machine => machine.DeviceName == device.DeviceName))
				return false;
			Machines.Add(device);
			return true;
		}

		public void RemoveAllButFirstMachine() {
			// With zero or one device nothing is removed; otherwise only the device at index 0
			// stays.
			if (Machines.Count > 1)
				Machines.RemoveRange(1, Machines.Count - 1);
		}

		/// <summary>
		/// Writes the settings to ScriptPath, creating its folder; false when that fails.
		/// </summary>
		public bool SaveScript() {
			var text = new StringBuilder();
			// Sections are written as General, EmailServer, Database, then one [Device] block per
			// machine; the loader does not depend on this order.
			text.AppendLine("[General]");
			foreach (var setting in Settings("General"))
				text.AppendLine(setting.Key + "=" + setting.Value);
			text.AppendLine("[EmailServer]");
			foreach (var setting in Settings("EmailServer"))
				text.AppendLine(setting.Key + "=" + setting.Value);
			text.AppendLine("[Database]");
			foreach (var setting in Settings("Database"))
				text.AppendLine(setting.Key + "=" + setting.Value);
			foreach (DeviceConfiguration device in Machines) {
				text.AppendLine("[Device]");
				text.AppendLine("DeviceName=" + device.DeviceName);
				foreach (string key in device.Keys)
					text.AppendLine(key + "=" + device[key]);
			}
			try {
				// GetFullPath resolves a relative ScriptPath against the current directory before
				// its folder is taken, and CreateDirectory does nothing when the folder already
				// exists.
				string folder = Path.GetDirectoryName(Path.GetFullPath(ScriptPath));
				Directory.CreateDirectory(folder);
				File.WriteAllText(ScriptPath, text.ToString());
				ScriptSaved = true;
			}
			catch (Exception) {
				// Any exception, from resolving the path through the write, becomes a false result
				// here and is not rethrown.
				ScriptSaved = false;
			}
			return ScriptSaved;
		}

		/// <summary>
		/// Returns a new dictionary of a section's keys with their current values as text. Any name
		/// other than General or EmailServer gives the database keys. Booleans become "True" or
		/// "False", which bool.TryParse reads back.
		/// </summary>
		private Dictionary<string, string> Settings(string section) {
			switch (section) {
				case "General":
					return new Dictionary<string, string> {
						{ "ServiceLogEnabled", ServiceLogEnabled.ToString() },
						{ "ServiceLogPath", ServiceLogPath },
						{ "TraceLogEnabled", TraceLogEnabled.ToString() },
						{ "TraceLogPath", TraceLogPath }
					};
				case "EmailServer":
					return new Dictionary<string, string> {
						{ "From", EmailServerDetails.From },
						{ "Password", EmailServerDetails.Password },
						{ "Host", EmailServerDetails.Host },
						{ "Port", EmailServerDetails.Port.ToString(CultureInfo.InvariantCulture) },
						{ "SSLEnabled", EmailServerDetails.SSLEnabled.ToString() },
						{ "DefaultCredentials", EmailServerDetails.DefaultCredentials.ToString() },
						{ "DeliveryMethod", EmailServerDetails.DeliveryMethod },
						{ "DeliveryDirectory", EmailServerDetails.DeliveryDirectory }
					};
				default:
					return new Dictionary<string, string> {
						{ "Type", ConnectionDetails.Type },
						{ "Source", ConnectionDetails.Source },
						{ "Name", ConnectionDetails.Name },
						{ "Host", ConnectionDetails.Host },
						{ "UserName", ConnectionDetails.UserName },
						{ "Password", ConnectionDetails.Password },
						{ "SimulationPath", ConnectionDetails.SimulationPath },
						{ "TraceMode", ConnectionDetails.TraceMode.ToString() },
						{ "CustomConnectEnabled", ConnectionDetails.CustomConnectEnabled.ToString() },
						{ "CustomConnectString", ConnectionDetails.CustomConnectString }
					};
			}
		}

		private void SetSetting(string section, string key, string value) {
			// A value that is not a boolean leaves flag false, so a boolean setting with a bad or
			// empty value loads as false rather than as its default.
			bool.TryParse(value, out bool flag);
			// Keys are matched as "Section.Key" with exact case. Any pair that matches no case is
			// ignored, including a key above every header, where the section is empty.
			switch (section + "." + key) {
				case "General.ServiceLogEnabled": ServiceLogEnabled = flag; break;
				case "General.ServiceLogPath": ServiceLogPath = value; break;
				case "General.TraceLogEnabled": TraceLogEnabled = flag; break;
				case "General.TraceLogPath": TraceLogPath = value; break;
				case "EmailServer.From": EmailServerDetails.From = value; break;
				case "EmailServer.Password": EmailServerDetails.Password = value; break;
				case "EmailServer.Host": EmailServerDetails.Host = value; break;
				// A port that does not parse keeps the current value: "abc" leaves 25 unless an
				// earlier line changed it, while "587" sets 587.
				case "EmailServer.Port": EmailServerDetails.Port = uint.TryParse(value, out uint port) ? port : EmailServerDetails.Port; break;
				case "EmailServer.SSLEnabled": EmailServerDetails.SSLEnabled = flag; break;
				case "EmailServer.DefaultCredentials": EmailServerDetails.DefaultCredentials = flag; break;
				case "EmailServer.DeliveryMethod": EmailServerDetails.DeliveryMethod = value; break;
				case "EmailServer.DeliveryDirectory": EmailServerDetails.DeliveryDirectory = value; break;
				case "Database.Type": ConnectionDetails.Type = value; break;
				case "Database.Source": ConnectionDetails.Source = value; break;
				case "Database.Name": ConnectionDetails.Name = value; break;
				case "Database.Host": ConnectionDetails.Host = value; break;
				case "Database.UserName": ConnectionDetails.UserName = value; break;
				case "Database.Password": ConnectionDetails.Password = value; break;
				case "Database.SimulationPath": ConnectionDetails.SimulationPath = value; break;
				case "Database.TraceMode": ConnectionDetails.TraceMode = flag; break;
				case "Database.CustomConnectEnabled": ConnectionDetails.CustomConnectEnabled = flag; break;
				case "Database.CustomConnectString": ConnectionDetails.CustomConnectString = value; break;
			}
		}
	}
}
