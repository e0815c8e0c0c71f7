/*
 * Shows the manager's settings on tabs and keeps the controls in step with an
 * EmailServiceManagerModel. SetModel fills the protocol list from the model's plugins. It then
 * calls Bind with m_EventsFireFlag cleared, so the control values Bind writes do not raise
 * SettingsChanged. After that, WinForms data bindings write each edit straight into the model, and
 * the change handlers wired in InitializeComponent report edits through OnSettingsChanged. The
 * database test runs on a background task and reports each step through
 * DatabaseControl.AppendConnectionMessage.
 */
using Garvavia.Database;
using Garvavia.EmailService.Framework.Database;
using Garvavia.EmailService.Manager.Properties;
using Garvavia.EmailService.Plugins;
using Garvavia.GUI.ComponentServices;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading.Tasks;
using Garvavia.ComponentServices;
using Garvavia.GUI.Database;
using Garvavia.GUI;

namespace Garvavia.EmailService.Manager.GUIComponents
{
    public partial class GeneralSettingsControl : UserControl
    {
        /// <summary>
        /// Null until SetModel receives a non-null model, so the handlers that read it assume
        /// SetModel has already run.
        /// </summary>
        EmailServiceManagerModel m_Model;

        /// <summary>
        /// Setting false removes the Service Log and Service Status tabs, while setting true leaves
        /// the tab pages as they are.
        /// </summary>
        public bool IsAdmin
        {
            set
            {
                if (!value)
                {
                    GeneralTabControl.TabPages.Remove(ServiceLogTabPage);
                    GeneralTabControl.TabPages.Remove(ServiceStatusTabPage);
                }
            }
        }

        /// <summary>
        /// Cleared only while SetModel runs Bind; OnSettingsChanged stays silent while it is false.
        /// </summary>
        bool m_EventsFireFlag = true;
        /// <summary>
        /// InitializeComponent assigns a new Label to this field and places it on the Plugin Status
        /// tab.
        /// </summary>
        private Label ProtocolLabel = new Label();

        public GeneralSettingsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Rebuilds the list on each call, one line per plugin as key plus details, e.g. key "Pop3"
        /// with details "Reader" shows "Pop3: Reader".
        /// </summary>
        private void LoadProtocolList(Dictionary<string,IPluginFactory> plugins)
        {
            ProtocolListView.Items.Clear();
            PluginInformation information;

            foreach (KeyValuePair<string, IPluginFactory> plugin in plugins)
            {
                information = plugin.Value.GetProtocolInformation();
                ProtocolListView.Items.Add(new ListViewItem(plugin.Key + ": " + information.Details));
            }
        }

        public void SetModel(ref EmailServiceManagerModel model)
        {
            // A null model returns early and keeps whatever model and bindings were set before.
            if (model == null)
                return;

            m_Model = model;
            LoadProtocolList(model.Plugins);
            
            m_EventsFireFlag = false;
            Bind();
            m_EventsFireFlag = true;
        }

        /// <summary>
        /// Bind adds one binding per control property, and WinForms rejects a second binding to the
        /// same property, so these must be cleared before SetModel can bind again.
        /// </summary>
        private void ClearBinding()
        {
            ServiceLogEnableCheckBox.DataBindings.Clear();
            ServiceLogPathTextBox.DataBindings.Clear();
            TraceLogEnableCheckBox.DataBindings.Clear();
            TraceLogPathTextBox.DataBindings.Clear();
            ErrorMessagesTextBox.DataBindings.Clear();
            DefaultCredentialsCheckBox.DataBindings.Clear();
            EmailFromTextBox.DataBindings.Clear();
            PasswordTextBox.DataBindings.Clear();
            DeliveryMethodComboBox.DataBindings.Clear();
            DeliveryDirectoryTextBox.DataBindings.Clear();
            SSLEnabledCheckBox.DataBindings.Clear();
            HostTextBox.DataBindings.Clear();
            SMTPPortNumericUpDown.DataBindings.Clear();
        }

        private void Bind()
        {
            ClearBinding();
            // Values are copied in first, so the controls show the model even before the bindings
            // are added below.
            ServiceLogEnableCheckBox.Checked = m_Model.ServiceLogEnabled;
            ServiceLogPathTextBox.Text = m_Model.ServiceLogPath;
            TraceLogEnableCheckBox.Checked = m_Model.TraceLogEnabled;
            TraceLogPathTextBox.Text = m_Model.TraceLogPath;
            ErrorMessagesTextBox.Text = m_Model.ErrorMessages;
            DefaultCredentialsCheckBox.Checked = m_Model.EmailServerDetails.DefaultCredentials;
            EmailFromTextBox.Text = m_Model.EmailServerDetails.From;
            PasswordTextBox.Text = m_Model.EmailServerDetails.Password;
            PasswordTextBox.Enabled = m_Model.EmailServerDetails.InvertDefaultCredentials;
            DeliveryMethodComboBox.SelectedItem = m_Model.EmailServerDetails.DeliveryMethod;
            DeliveryDirectoryTextBox.Text = m_Model.EmailServerDetails.DeliveryDirectory;
            DeliveryDirectoryTextBox.Enabled = m_Model.EmailServerDetails.DeliveryIsPickupDirectory;
            SSLEnabledCheckBox.Checked = m_Model.EmailServerDetails.SSLEnabled;
            HostTextBox.Text = m_Model.EmailServerDetails.Host;
            SMTPPortNumericUpDown.Value = m_Model.EmailServerDetails.Port;
            // Connection details go to DatabaseControl's own Bind instead of a binding added here.
            DatabaseControl.Bind(m_Model.ConnectionDetails);

            // OnPropertyChanged pushes each control change into the model at once, without waiting
            // for focus to leave the control.
            ServiceLogEnableCheckBox.DataBindings.Add("Checked", m_Model, "ServiceLogEnabled", true, DataSourceUpdateMode.OnPropertyChanged);
            ServiceLogPathTextBox.DataBindings.Add("Text", m_Model, "ServiceLogPath", true, DataSourceUpdateMode.OnPropertyChanged);
            TraceLogEnableCheckBox.DataBindings.Add("Checked", m_Model, "TraceLogEnabled", true, DataSourceUpdateMode.OnPropertyChanged);
            TraceLogPathTextBox.DataBindings.Add("Text", m_Model, "TraceLogPath", true, DataSourceUpdateMode.OnPropertyChanged);
            ErrorMessagesTextBox.DataBindings.Add("Text", m_Model, "ErrorMessages", true, DataSourceUpdateMode.OnPropertyChanged);
            DefaultCredentialsCheckBox.DataBindings.Add("Checked", m_Model.EmailServerDetails, "DefaultCredentials", true, DataSourceUpdateMode.OnPropertyChanged);
            EmailFromTextBox.DataBindings.Add("Text", m_Model.EmailServerDetails, "From", true, DataSourceUpdateMode.OnPropertyChanged);
            PasswordTextBox.DataBindings.Add("Text", m_Model.EmailServerDetails, "Password", true, DataSourceUpdateMode.OnPropertyChanged);
            // The password box is enabled only while InvertDefaultCredentials is true.
            PasswordTextBox.DataBindings.Add("Enabled", m_Model.EmailServerDetails, "InvertDefaultCredentials", true, DataSourceUpdateMode.OnPropertyChanged);
            DeliveryMethodComboBox.DataBindings.Add("SelectedItem", m_Model.EmailServerDetails, "DeliveryMethod", true, DataSourceUpdateMode.OnPropertyChanged);
            DeliveryDirectoryTextBox.DataBindings.Add("Text", m_Model.EmailServerDetails, "DeliveryDirectory", true, DataSourceUpdateMode.OnPropertyChanged);
            // The delivery directory box is enabled only while DeliveryIsPickupDirectory is true.
            DeliveryDirectoryTextBox.DataBindings.Add("Enabled", m_Model.EmailServerDetails, "DeliveryIsPickupDirectory", true, DataSourceUpdateMode.OnPropertyChanged);
            SSLEnabledCheckBox.DataBindings.Add("Checked", m_Model.EmailServerDetails, "SSLEnabled", true, DataSourceUpdateMode.OnPropertyChanged);
            HostTextBox.DataBindings.Add("Text", m_Model.EmailServerDetails, "Host", true, DataSourceUpdateMode.OnPropertyChanged);
            SMTPPortNumericUpDown.DataBindings.Add("Value", m_Model.EmailServerDetails, "Port", true, DataSourceUpdateMode.OnPropertyChanged);
        }

        private void OnSettingsChanged()
        {
            // Raises the event only when there are subscribers and the control is not in the
            // middle of SetModel's Bind.
            if (SettingsChanged != null && m_EventsFireFlag)
                SettingsChanged(this, EventArgs.Empty);
        }

        private void ServiceSettingsControl_Load(object sender, EventArgs e)
        {
            // Designer sets Controller to null, so the service controller is created here when the
            // child control loads, named by the ServiceName resource.
            ServiceSettingsControl.Controller = new ServiceControllerEx(Resources.ServiceName);
        }

        private void ServiceLogEnableCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            OnSettingsChanged();
        }

        private void ServiceLogPathTextBox_TextChanged(object sender, EventArgs e)
        {
            OnSettingsChanged();
        }

        private void ServiceLogPathBrowseButton_Click(object sender, EventArgs e)
        {
            // Both log Browse buttons share LogPathDialog, so the file name chosen for one becomes
            // the starting name for the other.
            DialogResult result = LogPathDialog.ShowDialog();

            // Any result other than Cancel accepts the dialog's FileName.
            if (result == DialogResult.Cancel)
                return;

            ServiceLogPathTextBox.Text = LogPathDialog.FileName;
            OnSettingsChanged();
        }

        private void TraceLogPathBrowseButton_Click(object sender, EventArgs e)
        {
            DialogResult result = LogPathDialog.ShowDialog();

            if (result == DialogResult.Cancel)
                return;

            TraceLogPathTextBox.Text = LogPathDialog.FileName;
            // TraceLogPathTextBox has no TextChanged handler, so this call is the only change
            // notice for a browsed trace path.
            OnSettingsChanged();
        }

        private void TestDatabaseButton_Click(object sender, EventArgs e)
        {
            // Wired to DatabaseControl.TestConnection and run on a thread pool task, so the form
            // stays responsive while Connect blocks.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    string message = string.Format("Starting connection attempt at {0}", DateTime.Now);
                    DatabaseControl.AppendConnectionMessage(message);
                    // Reads the model's connection details when the task runs, so later edits do
                    // not affect a test already under way.
                    IDatabase database = Builder.Build(m_Model.ConnectionDetails);
                    bool result = database.Connect();

                    if (result == true)
                        DatabaseControl.AppendConnectionMessage("Connection successful.");
                    else
                        DatabaseControl.AppendConnectionMessage("Connection failed.");

                    // Disconnect is attempted whether or not Connect succeeded.
                    result = database.Disconnect();

                    if (result == true)
                        DatabaseControl.AppendConnectionMessage("Disconnection successful.");
                    else
                        DatabaseControl.AppendConnectionMessage("Disconnection failed.");
                }
                catch (Exception ex)
                {
                    // A failure in Build, Connect or Disconnect ends the test with this message.
                    DatabaseControl.AppendConnectionMessage(string.Format("Exception while testing connection: {0}", ex.Message));
                }
            });
        }

        public event EventHandler SettingsChanged;

        private void DatabaseControl_SettingsChanged(object sender, EventArgs e)
        {
            // Also handles text, value and check changes from the Email Server tab fields, not
            // just DatabaseControl.
            OnSettingsChanged();
        }

        /// <summary>
        /// Keystrokes in the SMTP port and delivery folder boxes mark the settings as changed.
        /// </summary>
        private void AnyControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Fires on each keystroke, even when the key leaves the value unchanged.
            OnSettingsChanged();
        }

        private void BrowseDeliveryDirectoryButton_Click(object sender, EventArgs e)
        {
            // A new dialog is created on each click and disposed below, whatever the result.
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            DialogResult result = dialog.ShowDialog();

            // Only OK stores the path, and it goes to the model rather than the text box; this
            // handler does not call OnSettingsChanged itself.
            if (result == DialogResult.OK)
                m_Model.EmailServerDetails.DeliveryDirectory  = dialog.SelectedPath;
            dialog.Dispose();
        }
    }
}
