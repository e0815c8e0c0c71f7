/*
 * Lets the Manager try one device's settings live, wiring together the same parts the engine uses.
 * The constructor stores the settings, opens the log files and hooks the e-mail processor. Load
 * then starts that processor, finds the plug-in terminal, sets up SMTP, builds and starts the
 * database processor and connects the terminal, stopping at the first step that fails. E-mail
 * requests from the terminal become MailMessages queued on the e-mail processor, and database
 * results go back to the terminal by query ID. FormClosing stops whatever was started.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Mail;
using System.Windows.Forms;
using Garvavia.Database;
using Garvavia.EmailService.Framework;
using Garvavia.EmailService.Framework.Configurations;
using Garvavia.EmailService.Framework.Database;
using Garvavia.EmailService.Manager.Properties;
using Garvavia.EmailService.Plugins;
using Garvavia.EmailService.Plugins.Configurations;
using Garvavia.GUI;
using Garvavia.Logging;

namespace Garvavia.EmailService.Manager.GUIComponents
{
    /// <summary>
    /// Runs one device the way the engine runs it, from Load until the form closes: its protocol's
    /// terminal, a database processor and an e-mail processor. Every log line and every e-mail the
    /// terminal sends, with its result, is shown and written to the log and trace files given.
    /// </summary>
    public class TestStatusForm : Form
    {
        /// <summary>
        /// The settings under test, which this form reads but never changes.
        /// </summary>
        private DeviceConfiguration m_Config;
        private IConnectionDetails m_ConnectionDetails;
        private EmailServerDetails m_EmailServerDetails;
        /// <summary>
        /// Also serves as the lock for writes coming from worker threads; it is filled only in the
        /// constructor.
        /// </summary>
        private List<FileLog> m_Logs = new List<FileLog>();

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Created in the constructor, so it exists even when Load stops early.
        /// </summary>
        private EmailProcessor m_EmailProcessor;
        /// <summary>
        /// These stay null when Load stops before creating them, which is why FormClosing checks
        /// for null.
        /// </summary>
        private IDatabase m_Database;
        private DatabaseProcessor m_DatabaseProcessor;
        private ITerminal m_Terminal;
        private TextBox StatusTextBox;
        private Button CloseButton;

        /// <summary>
        /// A blank log or trace path writes no file.
        /// </summary>
        public TestStatusForm(DeviceConfiguration config, IConnectionDetails connectionDetails, EmailServerDetails emailServerDetails, string logPath, string tracePath)
        {
            m_Config = config;
            m_ConnectionDetails = connectionDetails;
            m_EmailServerDetails = emailServerDetails;
            // Log and trace files receive the same messages; they differ only in their paths.
            if (!string.IsNullOrWhiteSpace(logPath))
                m_Logs.Add(new FileLog(logPath));
            if (!string.IsNullOrWhiteSpace(tracePath))
                m_Logs.Add(new FileLog(tracePath));

            m_EmailProcessor = new EmailProcessor();
            m_EmailProcessor.EmailSent += m_EmailProcessor_EmailSent;
            m_EmailProcessor.LogFailure += m_EmailProcessor_LogFailure;

            InitializeComponent();
        }

        private void OnDisplayMessage(string message)
        {
            // The terminal, the database and the e-mail processor report from their own threads.
            lock (m_Logs)
            {
                // Each message goes to every open log file before it reaches the text box.
                foreach (FileLog log in m_Logs)
                    log.WriteEntry(message);
            }
            // The text box is updated with the Asynchronous option because the caller may be a
            // worker thread rather than the UI thread.
            ControlMethods.InvokeOnRequired(StatusTextBox, new MethodInvoker(() =>
            {
                // Only the text box line gets this local-time prefix; the files receive the bare
                // message.
                StatusTextBox.AppendText(DateTime.Now + " - " + message + "\r\n");
            }), ControlMethods.InvokeOptions.Asynchronous);
        }

        private void TestStatusForm_Load(object sender, EventArgs e)
        {
            // Started first so that closing can always stop it.
            m_EmailProcessor.Start();
            // Any exception from the steps below is shown as a message, and the form stays open.
            try
            {
                OnDisplayMessage(string.Format("Testing the settings of device '{0}'.", m_Config.DeviceName));
                // The engine does not run a disabled device, and devices past the licensed count
                // are disabled.
                if (m_Config.Disabled)
                {
                    OnDisplayMessage("The device is disabled.");
                    return;
                }

                // This check comes before the SMTP setup, so a missing plug-in is reported even
                // when no host is set.
                m_Terminal = FindTerminal();
                if (m_Terminal == null)
                {
                    OnDisplayMessage(string.Format("No plug-in found for the protocol '{0}'.", m_Config.Protocol));
                    return;
                }

                // InitializeEmailer reports its own failure, so nothing more is shown here.
                if (!InitializeEmailer())
                    return;

                // The database side is created only for a test that passed the terminal and SMTP
                // checks.
                m_Database = Builder.Build(m_ConnectionDetails);
                m_DatabaseProcessor = new DatabaseProcessor(m_Database);
                m_DatabaseProcessor.LogFailureSent += AnyLog;
                m_DatabaseProcessor.QueryProcessed += m_DatabaseProcessor_QueryProcessed;
                m_DatabaseProcessor.Start();

                // Handlers are attached before LoadSettings so that messages the plug-in raises
                // while loading are shown.
                m_Terminal.LogError += AnyLog;
                m_Terminal.SendEmail += m_Terminal_SendEmail;
                // The terminal receives the database processor to enqueue its queries on, and 0 as
                // the machine ID; results are routed back by query ID only.
                if (!m_Terminal.LoadSettings(m_Config, m_DatabaseProcessor, 0))
                {
                    OnDisplayMessage("The plug-in did not accept the device's settings.");
                    return;
                }

                OnDisplayMessage(m_Terminal.Connect() ? "Device connected." : "Device failed to connect.");
            }
            catch (Exception ex)
            {
                OnDisplayMessage(ex.Message);
            }
        }

        /// <summary>
        /// Searches the plug-in folders below the program's folder as the engine does; the first
        /// plug-in with the device's protocol name gives the terminal.
        /// </summary>
        private ITerminal FindTerminal()
        {
            string errorMessages;
            // errorMessages collects problems found while searching the plug-in folders. They are
            // shown, and the search still goes on with the paths that were found.
            List<string> pluginPaths = PluginSystem.FindPluginPaths(AppDomain.CurrentDomain.BaseDirectory, out errorMessages);
            if (!string.IsNullOrWhiteSpace(errorMessages))
                OnDisplayMessage("Error while loading plugins.\r\n" + errorMessages);

            foreach (string path in pluginPaths)
            {
                IPluginFactory pluginFactory = PluginSystem.DynamicallyLoadPlugin(path);
                // A path that fails to load gives null and is skipped; the protocol name must
                // match exactly, case included.
                if (pluginFactory != null && pluginFactory.GetProtocolInformation().Name == m_Config.Protocol)
                    return pluginFactory.GetTerminal();
            }
            return null;
        }

        /// <summary>
        /// Sets up the SMTP client as TestEmailForm and the engine do; false when no host is set.
        /// </summary>
        private bool InitializeEmailer()
        {
            // This setting applies to the whole process, so it governs every later connection the
            // Manager makes, not only this client's.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.SystemDefault;

            var deliveryMethod = m_EmailServerDetails.DeliveryMethod.ToLowerInvariant();
            var deliveryMethodValue = SmtpDeliveryMethod.Network;
            // The value is compared in lower case: "IIS Directory" and "Pickup Directory" map to
            // their SMTP methods, and any other value, empty included, means Network.
            if (deliveryMethod == "iis directory")
                deliveryMethodValue = SmtpDeliveryMethod.PickupDirectoryFromIis;
            else if (deliveryMethod == "pickup directory")
                deliveryMethodValue = SmtpDeliveryMethod.SpecifiedPickupDirectory;

            // A host is required whichever delivery method is chosen, and when it is missing no
            // SmtpClient is set.
            if (string.IsNullOrWhiteSpace(m_EmailServerDetails.Host))
            {
                OnDisplayMessage("Email Server Host value not set.");
                return false;
            }

            m_EmailProcessor.SmtpClient = new SmtpClient
            {
                Host = m_EmailServerDetails.Host,
                Port = (int)m_EmailServerDetails.Port,
                EnableSsl = m_EmailServerDetails.SSLEnabled,
                UseDefaultCredentials = m_EmailServerDetails.DefaultCredentials,
                DeliveryMethod = deliveryMethodValue,
                PickupDirectoryLocation = m_EmailServerDetails.DeliveryDirectory
            };
            // Explicit credentials built from From and Password are set only when the account's
            // default credentials are not used.
            if (!m_EmailServerDetails.DefaultCredentials)
                m_EmailProcessor.SmtpClient.Credentials = new NetworkCredential(m_EmailServerDetails.From, m_EmailServerDetails.Password);
            return true;
        }

        private void AnyLog(object sender, DeviceLogEventArgs e)
        {
            // Log entries from both the terminal and the database processor arrive here with their
            // severity.
            OnDisplayMessage(string.Format(Resources.PluginSentLogMessage, e.LogSeverity, e.Message));
        }

        private void m_DatabaseProcessor_QueryProcessed(object sender, Plugins.Database.QueryResultEventArgs e)
        {
            // The query ID alone routes the result back to the single terminal.
            m_Terminal.EnqueueDatabaseResponse(e.QueryID, e.Results);
        }

        /// <summary>
        /// Checks and sends the e-mail as the engine does. An exception goes back to the terminal,
        /// which logs it.
        /// </summary>
        private void m_Terminal_SendEmail(object sender, EmailMessageEventArgs e)
        {
            // The request is shown before any check, so rejected messages are visible too.
            OnDisplayMessage(string.Format(Resources.PluginSentDataMessage, e.Message.To, e.Message.Subject, e.Message.Body));
            if (string.IsNullOrWhiteSpace(e.Message.To))
            {
                OnDisplayMessage(string.Format(Resources.FailedMessage, "Unable to send email. Email To field unset."));
                return;
            }
            if (string.IsNullOrWhiteSpace(m_EmailServerDetails.From))
            {
                OnDisplayMessage(string.Format(Resources.FailedMessage, "Unable to send email. Email From field unset."));
                return;
            }

            // The sender is always the server's configured From address.
            var messageToSend = new MailMessage(m_EmailServerDetails.From, e.Message.To);
            // Adding a string to these collections accepts a comma-separated list, so BCC and CC
            // may each name several addresses.
            if (!string.IsNullOrWhiteSpace(e.Message.BCC))
                messageToSend.Bcc.Add(e.Message.BCC);
            if (!string.IsNullOrWhiteSpace(e.Message.CC))
                messageToSend.CC.Add(e.Message.CC);
            messageToSend.Subject = e.Message.Subject;
            messageToSend.Body = e.Message.Body;
            // The message is queued with the terminal's device ID; the e-mail processor sends it
            // later and reports the result through EmailSent or LogFailure.
            m_EmailProcessor.QueueMessageToSend(new Tuple<MailMessage, uint>(messageToSend, e.DeviceID));
        }

        private void m_EmailProcessor_EmailSent(object sender, EmailMessageEventArgs e)
        {
            OnDisplayMessage(string.Format(Resources.SuccededMessage, e.Message.To, e.Message.Subject));
        }

        private void m_EmailProcessor_LogFailure(object sender, DeviceLogEventArgs e)
        {
            OnDisplayMessage(string.Format(Resources.FailedMessage, e.Message));
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Stops in the engine's order: the terminal, the e-mail processor, then the database.
        /// </summary>
        private void TestStatusForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The terminal stops first so that no new e-mails or queries arrive, and JoinWait
            // follows before the processors stop.
            if (m_Terminal != null)
            {
                m_Terminal.Disconnect();
                m_Terminal.JoinWait();
            }
            // Load starts this processor as its first step, so it is stopped unconditionally.
            m_EmailProcessor.Stop();
            if (m_DatabaseProcessor != null)
            {
                // A query cut short by the stop is logged as failed; that is not shown any more.
                m_DatabaseProcessor.LogFailureSent -= AnyLog;
                m_DatabaseProcessor.Stop();
                // The database is disconnected only after its processor has stopped taking
                // queries.
                m_Database.Disconnect();
            }
        }

        /// <summary>
        /// The Load and FormClosing handlers are wired here, so renaming either handler also means
        /// changing this method.
        /// </summary>
        private void InitializeComponent()
        {
            this.StatusTextBox = new System.Windows.Forms.TextBox();
            this.CloseButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // StatusTextBox
            // 
            this.StatusTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.StatusTextBox.Location = new System.Drawing.Point(12, 12);
            this.StatusTextBox.Multiline = true;
            this.StatusTextBox.Name = "StatusTextBox";
            this.StatusTextBox.ReadOnly = true;
            this.StatusTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.StatusTextBox.Size = new System.Drawing.Size(774, 379);
            this.StatusTextBox.TabIndex = 0;
            // 
            // CloseButton
            // 
            this.CloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CloseButton.Location = new System.Drawing.Point(711, 397);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(75, 23);
            this.CloseButton.TabIndex = 1;
            this.CloseButton.Text = "Close";
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // TestStatusForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(798, 432);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.StatusTextBox);
            this.Name = "TestStatusForm";
            this.Text = "Testing Settings";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TestStatusForm_FormClosing);
            this.Load += new System.EventHandler(this.TestStatusForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
