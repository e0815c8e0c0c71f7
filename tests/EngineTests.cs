using System;
using System.IO;
using System.Linq;
using System.Net.Mail;
using Garvavia.EmailService.Framework;
using Garvavia.EmailService.Framework.Configurations;
using Garvavia.EmailService.Plugins;
using Garvavia.EmailService.Plugins.Configurations;
using SQLComponent.Configurations;
using Xunit;

namespace Garvavia.Tests {
	/// <summary>
	/// The mail engine as the tray starts it: the settings file, the SQL plug-in from bin/plugin,
	/// the SQL Server stand-in over a SQLite file, and "Pickup Directory" delivery.
	/// </summary>
	public class EngineTests {

		/// <summary>
		/// Writes a settings file with one SQL device in the folder the engine reads it from (the
		/// current folder, since the path in its resources is a Windows path).
		/// </summary>
		internal static EmailServiceConfiguration WriteSettings(string folder, string connectionString, Action<EmailServiceConfiguration, SQLConfig> change = null) {
			// This changes the process-wide current folder; each caller restores it in a finally.
			Directory.SetCurrentDirectory(folder);
			// Under Mono this Windows path is a file name relative to the current folder, which is
			// where the engine looks.
			var config = new EmailServiceConfiguration(@"C:\Garvavia Software\Email Service\Email Service Settings.ini");
			config.ServiceLogPath = Path.Combine(folder, "service.log");
			config.EmailServerDetails.Host = "localhost";
			config.EmailServerDetails.From = "engine@example.com";
			config.EmailServerDetails.DeliveryMethod = "Pickup Directory";
			config.EmailServerDetails.DeliveryDirectory = Path.Combine(folder, "pickup");
			// Pickup delivery needs the folder, and Mails would throw on a missing one.
			Directory.CreateDirectory(config.EmailServerDetails.DeliveryDirectory);
			config.ConnectionDetails.CustomConnectEnabled = true;
			config.ConnectionDetails.CustomConnectString = connectionString;

			var device = new DeviceConfiguration { DeviceName = "Press1", Protocol = "SQL" };
			device.LogPath = Path.Combine(folder, "Press1.log");
			var sql = new SQLConfig(ref device) {
				TriggerQuery = "select max(id) from alarms",
				DataQuery = "select name, value from alarms order by id desc",
				PollSpeed = 1
			};
			sql.Email.To = "ops@example.com";
			sql.Email.Subject = "Alarm";
			// The placeholders take the first column of the first row and the second value: over
			// the row (Pressure, 12 bar) the engine mails "Latest: Pressure = 12 bar".
			sql.Email.Body = @"Latest: \Row1Column1 = \Value2";
			// The change runs before the device is added, so edits to the device are saved too.
			change?.Invoke(config, sql);
			// Add returns false for a name already present.
			Assert.True(config.Add(device));
			Assert.True(config.SaveScript());
			return config;
		}

		internal static string[] Mails(string folder) {
			return Directory.GetFiles(Path.Combine(folder, "pickup"), "*.eml").Select(File.ReadAllText).ToArray();
		}

		/// <summary>
		/// Starts the engine over one alarm row with the settings changed as given, and stops it
		/// once the check holds or the time is up; returns what the engine reported.
		/// </summary>
		private static string RunEngine(string folder, Action<EmailServiceConfiguration, SQLConfig> change, Func<string, bool> done) {
			string current = Directory.GetCurrentDirectory();
			var reported = new System.Text.StringBuilder();
			using (var server = new SqlServerStandIn(Path.Combine(folder, "mail.db"))) {
				server.Execute("create table alarms (id integer, name text, value text); insert into alarms values (1, 'Pressure', '12 bar')");
				WriteSettings(folder, server.ConnectionString, change);
				var engine = new EmailServiceController();
				// The handler and the wait's check both lock the builder, since reports may arrive
				// while the check reads it.
				engine.EmailServiceLog += (s, e) => { lock (reported) reported.AppendLine(e.Message); };
				try {
					engine.OnStart(TestPaths.Bin, null);
					// The wait's result is ignored; callers assert on the returned text, so a
					// timeout shows up as a failed Contains.
					TestPaths.WaitFor(() => { lock (reported) return done(reported.ToString()); }, 20);
				}
				finally {
					// Stopping in the finally keeps a failed wait from leaving the engine polling
					// into later tests.
					engine.OnStop();
					Directory.SetCurrentDirectory(current);
				}
			}
			return reported.ToString();
		}

		[Theory]
		[InlineData("", "engine@example.com", "Pickup Directory", "Unable to send email. Email To field unset for device '0'")]
		[InlineData("ops@example.com", " ", "Pickup Directory", "Unable to send email. Email From field unset")]
		[InlineData("ops@example.com", "engine@example.com", "Network", "Failed to send email with subject: 'Alarm'")]
		public void MailThatCannotBeSentIsReportedNotDelivered(string to, string from, string deliveryMethod, string report) {
			string folder = TestPaths.NewFolder();
			string reported = RunEngine(folder, (config, sql) => {
				sql.Email.To = to;
				config.EmailServerDetails.From = from;
				config.EmailServerDetails.DeliveryMethod = deliveryMethod;
				// Network delivery goes to a local port where nothing listens.
				config.EmailServerDetails.Port = 1;
			}, text => text.Contains(report));

			Assert.Contains(report, reported);
			// No failure case may leave a file in the pickup folder.
			Assert.Empty(Mails(folder));
		}

		[Fact]
		public void SettingsFileKeepsEverySettingAndEscapedText() {
			string folder = TestPaths.NewFolder();
			string path = Path.Combine(folder, "settings.ini");
			// A missing file gives an empty configuration that keeps its path and defaults to
			// Network delivery.
			var missing = new EmailServiceConfiguration(path);
			Assert.Equal(path, missing.ScriptPath);
			Assert.Empty(missing.Machines);
			Assert.Equal("Network", missing.EmailServerDetails.DeliveryMethod);

			var config = missing;
			config.TraceLogEnabled = true;
			config.EmailServerDetails.Port = 2525;
			config.EmailServerDetails.DefaultCredentials = true;
			config.ConnectionDetails.Source = "127.0.0.1,1433";
			foreach (string name in new[] { "Press1", "Press2", "Press1" }) {
				// Brackets, '=', quotes and CR LF would read as ini sections, keys or line breaks
				// unless they are escaped on save.
				var device = new DeviceConfiguration { DeviceName = name, Protocol = "SQL", Notes = "[line 1]\r\na=b" };
				// The settings live on the device, as the read-back at the second device shows.
				new SQLConfig(ref device) { TriggerQuery = "select 1\r\nfrom [t] where a='='" };
				// Only the repeated Press1 is refused: true, true, then false.
				Assert.Equal(name != "Press1" || config.Machines.Count == 0, config.Add(device));
			}
			Assert.True(config.SaveScript());

			var read = new EmailServiceConfiguration(path);
			Assert.True(read.TraceLogEnabled);
			Assert.Equal(2525u, read.EmailServerDetails.Port);
			// A saved DefaultCredentials of true reads back as an inverted flag of false.
			Assert.False(read.EmailServerDetails.InvertDefaultCredentials);
			Assert.Equal("127.0.0.1,1433", read.ConnectionDetails.Source);
			// Source is folded into the connection string as its Data Source.
			Assert.Contains("Data Source=127.0.0.1,1433;", read.ConnectionDetails.ConnectionString);
			Assert.Equal(new[] { "Press1", "Press2" }, read.Machines.Select(machine => machine.DeviceName));
			Assert.Equal("[line 1]\r\na=b", read[1].Notes);
			DeviceConfiguration second = read[1];
			Assert.Equal("select 1\r\nfrom [t] where a='='", new SQLConfig(ref second).TriggerQuery);
			Assert.Equal(config[0].Keys, read[0].Keys);

			read.RemoveAllButFirstMachine();
			Assert.Equal("Press1", Assert.Single(read.Machines).DeviceName);
		}

		[Fact]
		public void EnginePollsTheDeviceAndMailsEachChangedRow() {
			string folder = TestPaths.NewFolder();
			string current = Directory.GetCurrentDirectory();
			using (var server = new SqlServerStandIn(Path.Combine(folder, "mail.db"))) {
				server.Execute("create table alarms (id integer, name text, value text); insert into alarms values (1, 'Pressure', '12 bar')");
				WriteSettings(folder, server.ConnectionString);
				var engine = new EmailServiceController();
				int sent = 0;
				engine.EmailMessage += (s, e) => sent++;
				try {
					engine.OnStart(TestPaths.Bin, null);
					// The first poll mails the row already there; the insert below changes the
					// trigger value and causes the second mail.
					Assert.True(TestPaths.WaitFor(() => Mails(folder).Length == 1, 20));
					Assert.Contains("Latest: Pressure = 12 bar", Mails(folder)[0]);

					server.Execute("insert into alarms values (2, 'Temperature', '90 C')");
					Assert.True(TestPaths.WaitFor(() => Mails(folder).Length == 2, 20));
					Assert.Single(Mails(folder), mail => mail.Contains("Latest: Temperature = 90 C"));
					// The EmailMessage event can trail the mail file, so it is waited for
					// separately.
					Assert.True(TestPaths.WaitFor(() => sent == 2, 5));
				}
				finally {
					engine.OnStop();
					Directory.SetCurrentDirectory(current);
				}
				// The logs are read after OnStop, so "Service Stopped" must be the last line.
				string serviceLog = File.ReadAllText(Path.Combine(folder, "service.log"));
				Assert.Contains("Successfully loaded plugin 'SQL'", serviceLog);
				Assert.EndsWith("Service Stopped", serviceLog.TrimEnd());
				Assert.Contains("Successfully loaded machine 'Press1'", File.ReadAllText(Path.Combine(folder, "Press1.log")));
			}
		}
	}
}
