/*
 * Edits the SQL plugin settings for the host through IConfig. LoadConfiguration wraps the given
 * DeviceConfiguration in an SQLConfig, then Bind fills the query boxes and email control and binds
 * both boxes two-way, so every text change goes through the SQLConfig setters. m_EventFlag holds
 * back SettingsChanged while Bind fills the boxes, so loading is not reported as an edit. The send
 * button is enabled only while To, Subject and Body are all non-blank, and clicking it raises
 * TestEmail with the current template. LoadConfiguration must run before any handler that reads
 * m_Config.
 */
using Garvavia.EmailService.Plugins.Controls;
using System.Windows.Forms;
using Garvavia.EmailService.Plugins.Configurations;
using System;

namespace SQLComponent.GUIComponents
{
    public partial class SQLConfigControl : UserControl, IConfig
    {
        private SQLComponent.Configurations.SQLConfig m_Config;

        public SQLConfigControl()
        {
            InitializeComponent();
        }

        #region IConfig Functions

        event EventHandler IConfig.SettingsChanged
        {
            add { m_SettingsChanged += value; }
            remove { m_SettingsChanged -= value; }
        }
        event EventHandler m_SettingsChanged;
        /// <summary>
        /// Fires only when there is a subscriber and m_EventFlag is true.
        /// </summary>
        private void OnSettingsChanged()
        {
            // Settings Changed Event
            if (m_SettingsChanged != null && m_EventFlag == true)
            {
                m_SettingsChanged(this, new EventArgs());
            }
        }

        event EventHandler<EmailTemplate> IConfig.TestEmail
        {
            add { m_TestEmail += value; }
            remove { m_TestEmail -= value; }
        }
        event EventHandler<EmailTemplate> m_TestEmail;
        /// <summary>
        /// Passes m_Config.Email as the event argument, so the host receives the template as it is
        /// when the button is clicked.
        /// </summary>
        private void OnTestEmail()
        {
            // Test Email Event
            if (m_TestEmail != null)
            {
                m_TestEmail(this, m_Config.Email);
            }
        }

        /// <summary>
        /// Reports valid for any content, including empty queries.
        /// </summary>
        bool IConfig.IsSettingsValid()
        {
            return true;
        }

        bool IConfig.LoadConfiguration(DeviceConfiguration config)
        {
            m_Config = new SQLComponent.Configurations.SQLConfig(ref config);
            Bind();
            return true;
        }

        /// <summary>
        /// Returns the given configuration unchanged.
        /// </summary>
        DeviceConfiguration IConfig.FinalConfiguration(DeviceConfiguration config)
        {
            return config;
        }
        #endregion

        #region Databinding Functions
        /// <summary>
        /// Runs only after m_Config is set; the order of steps keeps the event flag off until every
        /// field is filled.
        /// </summary>
        protected void Bind()
        {
            m_EventFlag = false;

            // Clearing first means a second LoadConfiguration does not try to add a second binding
            // to the same Text property, which the bindings collection rejects.
            ClearBindings();

            TriggerQueryTextBox.Text = m_Config.TriggerQuery;
            DataQueryTextBox.Text = m_Config.DataQuery;

            //Bind Email
            EmailTemplateControl.Bind(m_Config.Email);

            // OnPropertyChanged writes each keystroke straight to the SQLConfig setter, which
            // escapes CR and LF before storing.
            TriggerQueryTextBox.DataBindings.Add("Text", m_Config, "TriggerQuery", true, DataSourceUpdateMode.OnPropertyChanged);
            DataQueryTextBox.DataBindings.Add("Text", m_Config, "DataQuery", true, DataSourceUpdateMode.OnPropertyChanged);

            UpdateTestEmailButton();

            // Turned back on only after the assignments above, whose TextChanged events were
            // therefore not reported.
            m_EventFlag = true;
        }

        protected void ClearBindings()
        {
            TriggerQueryTextBox.DataBindings.Clear();
            DataQueryTextBox.DataBindings.Clear();
        }

        #endregion

        #region UI Events

        /// <summary>
        /// False only while Bind is running.
        /// </summary>
        private bool m_EventFlag = true;

        /// <summary>
        /// Every change of the text reports a change: typing, the Delete key, cut and paste.
        /// </summary>
        private void AnyTextBox_TextChanged(object sender, EventArgs e)
        {
            OnSettingsChanged();
        }

        /// <summary>
        /// An edit to the template can change To, Subject or Body, so the button state is checked
        /// again before the change is reported.
        /// </summary>
        private void EmailTemplateControl_SettingsChanged(object sender, EventArgs e)
        {
            UpdateTestEmailButton();
            OnSettingsChanged();
        }

        public void UpdateTestEmailButton()
        {
            // Whitespace-only values count as missing; CC and BCC are not checked.
            if (string.IsNullOrWhiteSpace(m_Config.Email.To) || string.IsNullOrWhiteSpace(m_Config.Email.Subject) || string.IsNullOrWhiteSpace(m_Config.Email.Body))
            {
                TestEmailButton.Enabled = false;
            }
            else
            {
                TestEmailButton.Enabled = true;
            }
        }

        private void TestTriggerQueryButton_Click(object sender, EventArgs e)
        {

        }

        private void TestDataQueryButton_Click(object sender, EventArgs e)
        {

        }

        private void TestEmailButton_Click(object sender, EventArgs e)
        {
            OnTestEmail();
        }
        #endregion
    }
}
