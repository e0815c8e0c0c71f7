/*
 * Drives the Manager window end to end. Each test writes a settings file into a fresh folder,
 * opens the form over it and operates controls by name, as a user would. Modal dialogs block the
 * thread that opened them, so WhenOpen arms a timer first. The timer finds the dialog among the
 * open forms and acts on it from inside the modal message loop. Results are checked through the
 * device list, the private model read by reflection, the settings file read back, and the mails
 * and log found in the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Garvavia.EmailService.Framework.Configurations;
using Garvavia.EmailService.Manager;
using Garvavia.EmailService.Plugins.Configurations;
using Xunit;

namespace Garvavia.Tests {
	/// <summary>
	/// The Manager's main window over a settings file written in the current folder (where the
	/// Windows path of its resources lands under Mono). Dialogs it shows modally are driven from a
	/// timer that gives up after its time.
	/// </summary>
	public class ManagerTests {

		/// <summary>
		/// Under Mono this Windows path is not rooted, so Path.Combine(folder, SettingsPath) yields
		/// a file inside the test folder. That is the file the Manager reads relative to its
		/// current directory.
		/// </summary>
		private const string SettingsPath = @"C:\Garvavia Software\Email Service\Email Service Settings.ini";

		static ManagerTests() {
			// The Manager loads its plug-ins from below its own folder, which here is the tests' folder.
			string plugins = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "plugin", "SQL");
			Directory.CreateDirectory(plugins);
			// Overwrite is true, so a later run over copies already in place does not fail.
			foreach (string file in Directory.GetFiles(Path.Combine(TestPaths.Bin, "plugin", "SQL")))
				File.Copy(file, Path.Combine(plugins, Path.GetFileName(file)), true);
		}

		/// <summary>
		/// Writes the settings (one SQL device, Press1, plus any the change adds first), opens the
		/// Manager over them, runs the test and closes everything again.
		/// </summary>
		private static void WithManager(string folder, Action<EmailServiceManagerForm> test, string connectionString = "", Action<EmailServiceConfiguration> change = null) {
			// The Manager resolves its settings against the current directory. The finally block
			// restores it, so later tests start from the original folder.
			string current = Directory.GetCurrentDirectory();
			try {
				// Only the configuration is passed on to change, so callers can add devices before
				// the file is written.
				EngineTests.WriteSettings(folder, connectionString, (config, sql) => change?.Invoke(config));
				using (var manager = new EmailServiceManagerForm()) {
					manager.Show();
					// DoEvents lets the form finish its shown and layout handling before the test
					// reads its controls.
					Application.DoEvents();
					test(manager);
				}
			}
			finally {
				Directory.SetCurrentDirectory(current);
			}
		}

		/// <summary>
		/// Finds the control and shows the tab pages holding it, as a user would before using it.
		/// </summary>
		private static T Find<T>(Control parent, string name) where T : Control {
			// Single throws unless exactly one control carries the name, so a renamed or
			// duplicated control fails the test here.
			var found = (T)parent.Controls.Find(name, true).Single();
			// Walking up through the parents selects every enclosing tab page, so nested tab
			// controls all show the way to the control.
			for (Control control = found; control != null; control = control.Parent)
				if (control is TabPage page && page.Parent is TabControl tabs)
					tabs.SelectedTab = page;
			Application.DoEvents();
			return found;
		}

		private static EmailServiceManagerModel Model(EmailServiceManagerForm manager) {
			// m_Model is private. Reflection reaches it so tests can check validation, deletion
			// and licensing state that the screen does not show.
			return (EmailServiceManagerModel)typeof(EmailServiceManagerForm).GetField("m_Model", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(manager);
		}

		private static string[] Items(EmailServiceManagerForm manager) {
			return Find<ListView>(manager, "DeviceListView").Items.Cast<ListViewItem>().Select(item => item.Text.Trim()).ToArray();
		}

		private static void Choose(EmailServiceManagerForm manager, string item) {
			// The texts are trimmed, as in Items, so the device names compare without padding.
			Find<ListView>(manager, "DeviceListView").Items.Cast<ListViewItem>().Single(listed => listed.Text.Trim() == item).Selected = true;
			Application.DoEvents();
		}

		private static void Click(Control parent, string button) {
			Find<Button>(parent, button).PerformClick();
			Application.DoEvents();
		}

		/// <summary>
		/// From a timer, hands the open form of that type to act until act reports it done; past
		/// the time the timer stops and closes the form if it is open. Disposing the timer ends it.
		/// </summary>
		private static Timer WhenOpen(string formType, Func<Form, bool> act, int seconds = 30) {
			var deadline = DateTime.Now.AddSeconds(seconds);
			var timer = new Timer { Interval = 100 };
			// The timer ticks every 100 ms on the UI thread, so it also runs inside a modal
			// dialog's loop. Once late, it stops even with no form found, and it closes an open
			// form so the modal call returns instead of hanging the test.
			timer.Tick += (s, e) => {
				Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(open => open.GetType().Name == formType);
				bool late = DateTime.Now > deadline;
				if ((form != null && !late && act(form)) || late) {
					timer.Stop();
					if (late && form != null)
						form.Close();
				}
			};
			timer.Start();
			return timer;
		}

		/// <summary>
		/// Chooses "Add Device" and adds a device of the SQL protocol in the dialog.
		/// </summary>
		private static void AddDevice(EmailServiceManagerForm manager) {
			// The timer is armed before Choose, because choosing 'Add Device' opens the dialog
			// modally and Choose returns only after the dialog closes.
			using (WhenOpen("AddNewDeviceForm", form => {
				Find<ListView>(form, "MachineProtocolsListView").Items.Cast<ListViewItem>().Single(item => item.Text == "SQL").Selected = true;
				Find<Button>(form, "AddDeviceButton").PerformClick();
				return true;
			}))
				Choose(manager, "Add Device");
		}

		/// <summary>
		/// Clicks Save, answering a question with Yes; true when a message box was shown.
		/// </summary>
		private static bool Save(EmailServiceManagerForm manager) {
			bool asked = false;
			// With a five-second limit, a Save that shows no message box simply lets the timer
			// expire, and asked stays false.
			using (WhenOpen("MessageBoxForm", box => {
				asked = true;
				// Setting DialogResult on a modal form closes it with that answer.
				box.DialogResult = DialogResult.Yes;
				return true;
			}, 5))
				Click(manager, "SaveButton");
			return asked;
		}

		private static string[] SavedDevices(string folder) {
			// A new configuration object reads the file back, so the result reflects what Save
			// wrote and not the model's state in memory.
			return new EmailServiceConfiguration(Path.Combine(folder, SettingsPath)).Machines.Select(machine => machine.DeviceName).ToArray();
		}

		[Fact]
		public void OpensTheSettingsFileAndListsItsDevices() {
			WithManager(TestPaths.NewFolder(), manager => {
				// The list holds the general entry, each device, and a trailing 'Add Device' entry
				// that opens the add dialog.
				Assert.Equal(new[] { "General Settings", "Press1", "Add Device" }, Items(manager));
				Assert.Equal("localhost", Find<TextBox>(manager, "HostTextBox").Text);
				Assert.Equal("No errors.", Find<TextBox>(manager, "ErrorMessagesTextBox").Text);

				Choose(manager, "Press1");
				Assert.Equal("Press1", Find<TextBox>(manager, "MachineNameTextBox").Text);
				Assert.Equal("select max(id) from alarms", Find<TextBox>(manager, "TriggerQueryTextBox").Text);
				Assert.True(Find<Control>(manager, "PluginDynamicPanel").Height * 2 > Find<TabPage>(manager, "ConfigurationTabPage").Height, "the plug-in's settings are squashed");
				// Choosing a device switches the dynamic pages to the device tab.
				Assert.Same(Find<TabPage>(manager, "DeviceTabPage"), Find<TabControl>(manager, "PagesDynamicPanel").SelectedTab);
			});
		}

		[Fact]
		public void AddsDevicesRefusesDuplicateOrBlankNamesAndSaves() {
			string folder = TestPaths.NewFolder();
			WithManager(folder, manager => {
				AddDevice(manager);
				AddDevice(manager);
				// Each added device takes the next 'New DeviceN' name, and the last one added
				// becomes the current selection.
				Assert.Equal(new[] { "General Settings", "Press1", "New Device0", "New Device1", "Add Device" }, Items(manager));
				Assert.Equal("New Device1", Model(manager).CurrentDeviceSelection.DeviceName);

				Choose(manager, "New Device0");
				var name = Find<TextBox>(manager, "MachineNameTextBox");
				// A duplicate name and a blank one each make the configuration invalid. Save then
				// shows a message box, and the file still lists only Press1.
				foreach (string refused in new[] { "Press1", "" }) {
					name.Text = refused;
					Assert.False(Model(manager).ValidConfiguration);
					Assert.True(Save(manager));
					Assert.Equal(new[] { "Press1" }, SavedDevices(folder));
				}

				name.Text = "Press2";
				Assert.Contains("Press2", Items(manager));
				// Showing another device must leave the one shown before as it was.
				Choose(manager, "Press1");
				// All names are now unique, so Save asks nothing. Press2 keeps the name typed in,
				// and the devices are written in list order.
				Assert.False(Save(manager));
				Assert.Equal(new[] { "Press1", "Press2", "New Device1" }, SavedDevices(folder));
			});
		}

		[Fact]
		public void DeletesADeviceWhenSavedAndTheFileReadsBack() {
			string folder = TestPaths.NewFolder();
			// A second device in the written settings gives the test one to delete.
			Action<EmailServiceConfiguration> twoDevices = config => config.Add(new DeviceConfiguration { DeviceName = "Press2", Protocol = "SQL" });
			WithManager(folder, manager => {
				Choose(manager, "Press2");
				Find<CheckBox>(manager, "DeleteMachineCheckBox").Checked = true;
				Assert.True(Model(manager).HasDeletedItems);
				Assert.True(Save(manager));
				Assert.Equal(new[] { "Press1" }, SavedDevices(folder));
			}, change: twoDevices);

			// A new form reads the settings relative to the current directory, so the directory is
			// switched to the folder and restored afterwards.
			string current = Directory.GetCurrentDirectory();
			Directory.SetCurrentDirectory(folder);
			try {
				using (var reopened = new EmailServiceManagerForm())
					Assert.Equal(new[] { "General Settings", "Press1", "Add Device" }, Items(reopened));
			}
			finally {
				Directory.SetCurrentDirectory(current);
			}
		}

		[Fact]
		public void GeneralSettingsEditedAndSaved() {
			string folder = TestPaths.NewFolder();
			WithManager(folder, manager => {
				Find<TextBox>(manager, "HostTextBox").Text = "mail.example.com";
				Find<NumericUpDown>(manager, "SMTPPortNumericUpDown").Value = 2525;
				Find<CheckBox>(manager, "TraceLogEnableCheckBox").Checked = true;
				Find<TextBox>(manager, "SQLDatabaseSourceTextBox").Text = "127.0.0.1,1433";
				// Valid general settings save without any message box.
				Assert.False(Save(manager));
			});

			var saved = new EmailServiceConfiguration(Path.Combine(folder, SettingsPath));
			Assert.Equal("mail.example.com", saved.EmailServerDetails.Host);
			// The port is stored unsigned, hence the 2525u literal.
			Assert.Equal(2525u, saved.EmailServerDetails.Port);
			Assert.True(saved.TraceLogEnabled);
			Assert.Equal("127.0.0.1,1433", saved.ConnectionDetails.Source);
			Assert.Equal("Press1", saved[0].DeviceName);
		}

		[Fact]
		public void TestEmailDeliversTheTemplate() {
			string folder = TestPaths.NewFolder();
			string status = null;
			WithManager(folder, manager => {
				Choose(manager, "Press1");
				using (WhenOpen("TestEmailForm", form => {
					string text = Find<TextBox>(form, "EmailStatusTextBox").Text;
					// Returning false keeps the timer polling until a mail exists and the status
					// shows the template line. No database answers the test e-mail, so its
					// placeholders stay as written.
					if (EngineTests.Mails(folder).Length == 0 || !text.Contains(@"Latest: \Row1Column1"))
						return false;
					status = text;
					Find<Button>(form, "CloseButton").PerformClick();
					return true;
				}))
					Click(manager, "TestEmailButton");
			});

			string mail = Assert.Single(EngineTests.Mails(folder));
			Assert.Contains("Subject: Alarm", mail);
			Assert.Contains(@"Latest: \Row1Column1 = \Value2", mail);
			Assert.Contains("To: ops@example.com", status);
		}

		[Fact]
		public void TestSettingsPollsTheDeviceOnTheDatabase() {
			string folder = TestPaths.NewFolder();
			string status = null;
			// The server object keeps its database in the test folder. Its connection string goes
			// into the settings, so the device's queries run against the alarms table created
			// next.
			using (var server = new SqlServerStandIn(Path.Combine(folder, "mail.db"))) {
				server.Execute("create table alarms (id integer, name text, value text); insert into alarms values (1, 'Pressure', '12 bar')");
				WithManager(folder, manager => {
					Choose(manager, "Press1");
					using (WhenOpen("TestStatusForm", form => {
						string text = Find<TextBox>(form, "StatusTextBox").Text;
						if (!text.Contains("Succeeded"))
							return false;
						status = text;
						Find<Button>(form, "CloseButton").PerformClick();
						return true;
					}))
						Click(manager, "TestSettingsButton");
				}, server.ConnectionString);
			}

			// The poll filled the template from the alarms row, so the placeholders became
			// Pressure and 12 bar.
			Assert.Contains("Latest: Pressure = 12 bar", Assert.Single(EngineTests.Mails(folder)));
			Assert.Contains("Device connected.", status);
			Assert.Contains("Succeeded: e-mail to 'ops@example.com' with subject 'Alarm' sent.", File.ReadAllText(Path.Combine(folder, "service.log")));
		}

		[Fact]
		public void LicenceLimitDisablesDevicesPastTheLicensedCount() {
			string folder = TestPaths.NewFolder();
			string status = null;
			WithManager(folder, manager => {
				// The devices the change adds come before Press1, so Press1 is the third of three.
				// With two licensed machines it is the one disabled, and its Disable box is
				// checked and locked.
				Assert.Equal(2, Model(manager).Licensing.MachineCount);
				Assert.Equal(new[] { false, false, true }, Model(manager).DevicesInConfiguration.Select(device => device.Disabled));

				Choose(manager, "Press1");
				var disable = Find<CheckBox>(manager, "DisableMachineCheckBox");
				Assert.True(disable.Checked);
				Assert.False(disable.Enabled);

				// Testing a disabled device reports that it is disabled and sends no mail.
				using (WhenOpen("TestStatusForm", form => {
					status = Find<TextBox>(form, "StatusTextBox").Text;
					if (!status.Contains("disabled"))
						return false;
					Find<Button>(form, "CloseButton").PerformClick();
					return true;
				}))
					Click(manager, "TestSettingsButton");
			}, change: config => {
				config.Add(new DeviceConfiguration { DeviceName = "Press2", Protocol = "SQL" });
				config.Add(new DeviceConfiguration { DeviceName = "Press3", Protocol = "SQL" });
			});

			Assert.Contains("The device is disabled.", status);
			Assert.Empty(EngineTests.Mails(folder));
		}

		[Fact]
		public void NameRulesAndTheLicensedCount() {
			var config = new EmailServiceConfiguration(Path.Combine(TestPaths.NewFolder(), "settings.ini"));
			foreach (string name in new[] { "A", "B", "C", "D" })
				config.Add(new DeviceConfiguration { DeviceName = name, Protocol = "SQL" });
			// The model is built without a form. Plug-ins must be loaded and entries built before
			// any name check.
			var model = new EmailServiceManagerModel(ref config);
			model.LoadAllPluginsInSubDirectories(TestPaths.Bin);
			model.BuildDeviceEntryCollection();
			List<DeviceEntry> devices = model.DevicesInConfiguration;
			devices[2].DeviceName = "A";
			devices[3].DeviceName = "B";
			devices[3].Deleted = true;

			// After the renames, entries 0 and 2 share 'A', while 1 and 3 share 'B' with 3
			// deleted. Only the live 'A' pair is listed, entry 2 first.
			Assert.Equal(new[] { devices[2], devices[0] }, model.MachinesWithDuplicateNames());
			Assert.False(model.ValidConfiguration);
			// A deleted entry counts every entry of its name; a live one only the live ones.
			Assert.True(model.NameIsDuplicate(devices[3]));
			Assert.False(model.NameIsDuplicate(devices[1]));

			devices[2].DeviceName = "C";
			Assert.True(model.ValidConfiguration);
			Assert.Empty(model.MachinesWithDuplicateNames());

			// With a licensed count of two, entries from the third on are locked disabled, whether
			// or not they are deleted. A new entry outside the collection is not.
			Assert.Equal(new[] { false, false, true, true }, devices.Select(model.ShouldBeLockedDisabled));
			Assert.False(model.ShouldBeLockedDisabled(new DeviceEntry(new DeviceConfiguration(), model)));
		}
	}
}
