/*
 * Provides the editor for a single DeviceEntry, covering its name, protocol, delete and disable
 * flags, log path and notes, along with a plugin-supplied settings panel picked by protocol.
 * SetModel must run before Bind, because it builds a tab page for each plugin control the model
 * offers and fills the protocol list. Bind mutes this control's own events, points every editor at
 * the given device, adds the data bindings and then shows the matching plugin panel through
 * UpdateDynamicControl. After that, user edits raise SettingsChanged, while the protocol and name
 * checks report validity to the host through the other events.
 */
using Garvavia.EmailService.Plugins.Controls;
using Garvavia.Security;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Garvavia.EmailService.Plugins;
using Garvavia.EmailService.Plugins.Configurations;
using Garvavia.Generics;
using Garvavia.ComponentServices;
using System.Security.Cryptography.X509Certificates;
using System.ServiceProcess;
using Garvavia.EmailService.Manager.Properties;
namespace Garvavia.EmailService.Manager.GUIComponents
{
	public partial class DeviceInformationControl : UserControl
	{
		private EmailServiceManagerModel m_Model;
		private List<string> m_Protocols = new List<string>();
		private DeviceEntry m_MachineConfiguration;
		/// <summary>
		/// Maps a protocol key to the plugin control hosted in the tab page of the same name, which
		/// is how LoadProtocolUIComponent finds the page to select.
		/// </summary>
		private Dictionary<string, Control> m_DynamicDisplayProtocolControls = new Dictionary<string, Control>();
		/// <summary>
		/// Gates every On... raiser. It is false while Bind runs and while a plugin loads its
		/// configuration, so values set by code are not reported as user edits.
		/// </summary>
		private bool m_EventsFire = true;
		/// <summary>
		/// Checked only by the protocol combo handler, so that setting SelectedItem inside Bind
		/// does not call UpdateDynamicControl before Bind makes that call itself.
		/// </summary>
		private bool m_ProtocolChangeEventFiresFlag = true;
		public DeviceInformationControl()
		{
			this.InitializeComponent();
		}
		/// <summary>
		/// Bind and the handlers dereference m_Model, so this has to run first. A null model is
		/// stored, but no panels or protocols get loaded.
		/// </summary>
		public void SetModel(ref EmailServiceManagerModel model)
		{
			m_Model = model;

			if (m_Model == null) return;
			
			this.LoadProtocolControls();
			this.LoadProtocolList(this.ProtocolComboBox);

		}
		#region Events
		public event EventHandler<DeviceEventArgs> ProtocolInvalid;
		public event EventHandler<DeviceEventArgs> ProtocolValid;
		public event EventHandler<DeviceEventArgs> SettingsInvalid;
		public event EventHandler<DeviceEventArgs> MachineNameChanged;
		public event EventHandler SettingsChanged;

		/// <summary>
		/// Each raiser fires only when there is a subscriber and m_EventsFire is true.
		/// </summary>
		private void OnProtocolInvalid(DeviceEntry machine)
		{
			if (ProtocolInvalid != null && m_EventsFire)
				ProtocolInvalid(this, new DeviceEventArgs(machine));
		}
		private void OnSettingsChanged()
		{
			if (SettingsChanged != null && m_EventsFire)
				SettingsChanged(this, EventArgs.Empty);
		}
		private void OnProtocolValid(DeviceEntry machine)
		{
			if (ProtocolValid != null && m_EventsFire)
				ProtocolValid(this, new DeviceEventArgs(machine));
		}
		private void OnSettingsInvalid(DeviceEntry machine)
		{
			if (SettingsInvalid != null && m_EventsFire)
				SettingsInvalid(this, new DeviceEventArgs(machine));
		}
		private void OnMachineNameChanged(DeviceEntry machine)
		{
			if (MachineNameChanged != null && m_EventsFire)
				MachineNameChanged(this, new DeviceEventArgs(machine));
		}
		#endregion
		
		private void AnyTextBox_TextChanged(object sender, EventArgs e)
		{
			this.OnSettingsChanged();
		}

		private void GarvaviaPortNumericUpDown_ValueChanged(object sender, EventArgs e)
		{
			this.OnSettingsChanged();
		}

		private void machineProtocolControl_SettingsChanged(object sender, EventArgs e)
		{
			this.OnSettingsChanged();
		}

		private void ProtocolComboBox_SelectedValueChanged(object sender, EventArgs e)
		{
			if (!m_ProtocolChangeEventFiresFlag)
				return;

			var protocolCombo = (ComboBox)sender;
			// SelectedItem is null when nothing is selected, and UpdateDynamicControl treats that
			// as an invalid protocol.
			var protocolText = (string)protocolCombo.SelectedItem;

			this.UpdateDynamicControl(protocolText);
			this.OnSettingsChanged();
		}

		private void MachineNameTextBox_TextChanged(object sender, EventArgs e)
		{
			// This checks the model's current selection, not m_MachineConfiguration. This handler
			// runs before the binding's, so the typed name is pushed into that device first.
			this.MachineNameTextBox.DataBindings["Text"]?.WriteValue();
			this.OnSettingsChanged();
			// An invalid name tints the box pale red and raises SettingsInvalid. A valid name only
			// resets the colour; no matching valid event is raised.
			bool nameValid = m_Model.NameIsValid(m_Model.CurrentDeviceSelection);
			if (nameValid)
				this.MachineNameTextBox.BackColor = Color.White;
			else
			{
				this.MachineNameTextBox.BackColor = ControlPaint.LightLight(Color.Red);
				this.OnSettingsInvalid(m_MachineConfiguration);
			}
		}
		/// <summary>
		/// Removes the bindings from all ten editors, so the previously bound device stops
		/// receiving writes. Bind re-adds bindings for only six of them.
		/// </summary>
		private void ClearBindings()
		{
			this.MachineNameTextBox.DataBindings.Clear();
			this.ProtocolComboBox.DataBindings.Clear();
			this.GarvaviaAddressTextBox.DataBindings.Clear();
			this.GarvaviaPortNumericUpDown.DataBindings.Clear();
			this.DeleteMachineCheckBox.DataBindings.Clear();
			this.DisableMachineCheckBox.DataBindings.Clear();
			this.AdvancedMachineConnectionCheckBox.DataBindings.Clear();
			this.LogPathTextBox.DataBindings.Clear();
			this.PerMachineLoggingCheckBox.DataBindings.Clear();
			this.NotesTextBox.DataBindings.Clear();
		}
		public void Bind(DeviceEntry item)
		{
			m_EventsFire = false;
			m_ProtocolChangeEventFiresFlag = false;
			this.ClearBindings();

			// A device the model says must stay disabled is forced to Disabled, and the checkbox
			// is greyed out so the user cannot clear it.
			var lockedDisabled = m_Model.ShouldBeLockedDisabled(item);
			if (lockedDisabled)
			{
				item.Disabled = true;
			}
			DisableMachineCheckBox.Enabled = !lockedDisabled;

			this.m_MachineConfiguration = item;
			// Values are assigned before the bindings exist and while events are muted. After
			// that, OnPropertyChanged bindings copy each edit straight into the item.
			this.MachineNameTextBox.Text = item.DeviceName;
			this.ProtocolComboBox.SelectedItem = item.Protocol;

			this.DeleteMachineCheckBox.Checked = item.Deleted;
			this.DisableMachineCheckBox.Checked = item.Disabled;

			this.LogPathTextBox.Text = item.LogPath;
			this.NotesTextBox.Text = item.Notes;

			this.LogPathTextBox.DataBindings.Add(new Binding("Text", item, "LogPath", true, DataSourceUpdateMode.OnPropertyChanged)); 
			this.DisableMachineCheckBox.DataBindings.Add(new Binding("Checked", item, "Disabled", true, DataSourceUpdateMode.OnPropertyChanged));
			this.DeleteMachineCheckBox.DataBindings.Add(new Binding("Checked", item, "Deleted", true, DataSourceUpdateMode.OnPropertyChanged));
			this.MachineNameTextBox.DataBindings.Add(new Binding("Text", item, "DeviceName", true, DataSourceUpdateMode.OnPropertyChanged));
			this.ProtocolComboBox.DataBindings.Add(new Binding("SelectedItem", item, "Protocol", true, DataSourceUpdateMode.OnPropertyChanged));
			this.NotesTextBox.DataBindings.Add(new Binding("Text", item, "Notes", true, DataSourceUpdateMode.OnPropertyChanged));

			// A non-empty list with no selection means the item's protocol is missing from the
			// list, so it is appended and selected. For example, a protocol absent from both the
			// plugins and the configured devices gets added here, and then the unknown-protocol
			// page is shown.
			if (this.ProtocolComboBox.SelectedItem == null && this.ProtocolComboBox.Items.Count > 0)
			{
				this.ProtocolComboBox.Items.Add(m_MachineConfiguration.Protocol);
				this.ProtocolComboBox.SelectedItem = m_MachineConfiguration.Protocol;
			}
			// With no protocols at all the combo cannot offer a choice, so it is disabled.
			if (this.ProtocolComboBox.Items.Count == 0)
				this.ProtocolComboBox.Enabled = false;
			
			// Called explicitly because the selection handler was muted above.
			this.UpdateDynamicControl((string)this.ProtocolComboBox.SelectedItem);
			m_EventsFire = true;
			m_ProtocolChangeEventFiresFlag = true;
		}
		
		/// <summary>
		/// Drops the subscribers of three events only; MachineNameChanged and SettingsChanged keep
		/// theirs.
		/// </summary>
		public void ClearAllSettingsEvents()
		{
			this.ProtocolInvalid = null;
			this.ProtocolValid = null;
			this.SettingsInvalid = null;
		}

		/// <summary>
		/// Writes the protocol text into the device in both branches. An unknown or null protocol
		/// raises ProtocolInvalid and shows the unknown-protocol page; a known one loads its panel
		/// first and then raises ProtocolValid.
		/// </summary>
		private void UpdateDynamicControl(string protocoltext)
		{
			if (protocoltext == null || !m_DynamicDisplayProtocolControls.ContainsKey(protocoltext))
			{
				m_MachineConfiguration.Protocol = protocoltext;
				OnProtocolInvalid(m_MachineConfiguration);
				LoadProtocolUIComponent("");
				return;
			}
			LoadProtocolUIComponent(protocoltext);
			m_MachineConfiguration.Protocol = protocoltext;
			OnProtocolValid(m_MachineConfiguration);
			
		}
		private void LoadProtocolControls()
		{
			if (m_Model == null) return;

			// Only plugin entries that yield a control are added to the dictionary; entries whose
			// instance is null are skipped.
			foreach (var item in m_Model.PluginControls)
			{
				var control = CreateProtocolControl(item.Key);
				if (control != null)
				{
					m_DynamicDisplayProtocolControls.Add(item.Key, control);
				}
			}
		}
		private Control CreateProtocolControl(string protocoltext)
		{

			Control control = null;
			IConfig instance = null;

			if(m_Model.PluginControls.ContainsKey(protocoltext)) //Dont add here this will result in the wrong point to the reference
				instance  = m_Model.PluginControls[protocoltext];
			
			if (instance == null)
				return null;
			// The plugin instance from the model is itself the control that gets displayed, so its
			// state is shared with the model's PluginControls entry.
			control = (Control)instance;


			var tabPage = new TabPage(protocoltext);

			control.Parent = tabPage;
			control.Dock = DockStyle.Fill;

			PluginDynamicPanel.SuspendLayout();
			PluginDynamicPanel.Visible = true;
			tabPage.SuspendLayout();
			// The tab page is named after the protocol key so that TabPages[protocol] can select
			// it later.
			tabPage.Name = protocoltext;
			tabPage.Controls.Add(control);
			tabPage.ResumeLayout();
			PluginDynamicPanel.TabPages.Add(tabPage);
			PluginDynamicPanel.ResumeLayout(true);
			return control;
		}

		private void LoadProtocolUIComponent(string protocol)
		{
			if (!m_DynamicDisplayProtocolControls.ContainsKey(protocol))
			{
				this.PluginDynamicPanel.SelectedTab = this.UnknownProtocolTabPage;
				return;
			}

			if (m_DynamicDisplayProtocolControls[protocol] is IConfig)
			{
				this.PluginDynamicPanel.SelectedTab = this.PluginDynamicPanel.TabPages[protocol];
				var UIconfig = (IConfig)m_DynamicDisplayProtocolControls[protocol];
				// Detaching the handlers before loading and re-attaching them afterwards keeps
				// LoadConfiguration from raising SettingsChanged. It also leaves exactly one
				// subscription however many times this method runs for the same plugin.
				UIconfig.TestEmail -= machineProtocolControl_TestEmail;
				UIconfig.SettingsChanged -= this.machineProtocolControl_SettingsChanged;
				
				// The previous state is saved rather than set to true, because Bind keeps events
				// muted until it ends.
				var eventsFire = m_EventsFire;
				m_EventsFire = false;
				UIconfig.LoadConfiguration(m_MachineConfiguration.DeviceSettings);
				
				ServiceControllerEx controller =
					new ServiceControllerEx(Resources.ServiceName);
				// Testing is blocked only when the plugin's protocol style is SingleServer and the
				// service is installed and either running or starting. In every other case the
				// button is re-enabled with its default tooltip.
				if (m_Model.Plugins[protocol].GetProtocolInformation().ProtocolStyle == ProtocolStyle.SingleServer &&
				   controller != null && controller.IsInstalled() &&
				   (controller.Status == ServiceControllerStatus.Running || controller.Status == ServiceControllerStatus.StartPending))
				{
					this.TestSettingsButton.Enabled = false;
					this.DeviceInformationControlToolTip.SetToolTip(this.TestSettingsButton,
						"Tesing settings is disabled on Secure Protocols while the service is running");
				}
				else
				{
					this.TestSettingsButton.Enabled = true;
					this.DeviceInformationControlToolTip.SetToolTip(this.TestSettingsButton,
						"Test settings of this Machine");
				}

				// Bind keeps its own events muted until it ends.
				m_EventsFire = eventsFire;
				UIconfig.SettingsChanged += this.machineProtocolControl_SettingsChanged;
				UIconfig.TestEmail += machineProtocolControl_TestEmail;
			}
			else
			{
				this.PluginDynamicPanel.SelectedTab = this.UnknownProtocolTabPage;
			}
		}

		private void machineProtocolControl_TestEmail(object sender, EmailTemplate e)
		{
			// Opens a modal test form built from this device's settings and the model's email
			// server details, then disposes it once it closes.
			var testform = new TestEmailForm(m_MachineConfiguration.DeviceSettings,
				this.m_Model.EmailServerDetails );
			testform.ShowDialog();
			testform.Dispose();
		}

		private void LoadProtocolList(ComboBox protocolCombo)
		{
			// Plugin keys are added in AlphanumComparator order. Protocols used by configured
			// devices but not already listed are appended afterwards in device order, unsorted.
			IComparer<string> comparer = new AlphanumComparator<string>();
			foreach (string key in m_Model.Plugins.Keys.OrderBy(key => key, comparer))
			{
				m_Protocols.Add(key);
				protocolCombo.Items.Add(key);
			}
			//might have machines that have a protocol that isnt registered (due a plug in gone missing or some other error) 
			//these machines could go missing unless they are inclded in the list somwhere
			foreach (DeviceEntry m in m_Model.DevicesInConfiguration)
			{
				if (!m_Protocols.Contains(m.Protocol))
				{
					m_Protocols.Add(m.Protocol);
					protocolCombo.Items.Add(m.Protocol);
				}
			}
		}

		private void TestSettingsButton_Click(object sender, EventArgs e)
		{
			// The service log and trace paths are passed only when enabled in the model; otherwise
			// the form receives empty strings.
			var logPath = "";
			if (m_Model.ServiceLogEnabled)
				logPath = m_Model.ServiceLogPath;

			var tracePath = "";
			if (m_Model.TraceLogEnabled)
				tracePath = m_Model.TraceLogPath;
			
			var statusform = new TestStatusForm(m_MachineConfiguration.DeviceSettings,
				m_Model.ConnectionDetails, m_Model.EmailServerDetails
				,logPath, tracePath);

			statusform.ShowDialog();
			statusform.Dispose();
		}

		private void AnyCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.OnSettingsChanged();
		}

		private void LogPathBrowseButton_Click(object sender, EventArgs e)
		{
			// The chosen file name goes into LogPathTextBox, whose binding updates the device's
			// LogPath and whose TextChanged handler raises SettingsChanged.
			PerDeviceLogPathSaveFileDialog.InitialDirectory = "C:\\Garvavia Software\\Email Service\\Logs\\";
			var result = PerDeviceLogPathSaveFileDialog.ShowDialog();
			if (result == DialogResult.OK)
				LogPathTextBox.Text = PerDeviceLogPathSaveFileDialog.FileName;
		}

		private void AnyModification_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Control characters such as backspace are ignored here. Printable keys in text boxes
			// also trigger TextChanged, so one keystroke can raise SettingsChanged twice.
			if (char.IsControl(e.KeyChar))
				return;
			
			this.OnSettingsChanged();
		}
	}
}
