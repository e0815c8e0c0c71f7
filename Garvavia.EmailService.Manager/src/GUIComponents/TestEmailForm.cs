/*
 * Sends one test email built from a device configuration and server details, and shows progress in
 * a read-only log box. The constructor builds the template and subscribes to the processor's sent
 * and failure events. Load then builds the MailMessage and SmtpClient, queues the message and
 * starts the processor, and FormClosing stops it. Every status line goes through OnDisplayMessage,
 * which marshals to the text box and prepends a timestamped entry.
 */
using Garvavia.EmailService.Plugins.Configurations;
using System;
using System.Net.Mail;
using System.Windows.Forms;
using Garvavia.GUI;
using Garvavia.EmailService.Framework;
using Garvavia.EmailService.Framework.Configurations;
using Garvavia.EmailService.Plugins;

namespace Garvavia.EmailService.Manager.GUIComponents
{
    public class TestEmailForm : Form
    {
        private DeviceConfiguration m_Config;

        private IEmail m_EmailTemplate;

        private EmailServerDetails m_EmailServerDetails;

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Created in the constructor and started in Load; its SmtpClient is assigned only when a
        /// host is set.
        /// </summary>
        private EmailProcessor m_EmailProcessor;
        private TextBox EmailStatusTextBox;
        private Button CloseButton;

        public TestEmailForm(DeviceConfiguration config, EmailServerDetails emailServerDetails)
        {
            m_EmailProcessor = new EmailProcessor();
            m_Config = config;
            // The template is built from the device configuration, which supplies the To, CC, BCC,
            // subject and body.
            m_EmailTemplate = new EmailTemplate(ref m_Config);
            m_EmailServerDetails = emailServerDetails;
            // Handlers are attached before the processor is started in Load, so no sent or failure
            // event is missed.
            m_EmailProcessor.EmailSent += m_EmailProcessor_EmailSent;
            m_EmailProcessor.LogFailure += m_EmailProcessor_LogFailure;

            InitializeComponent();
        }

        /// <summary>
        /// Each call adds one log line; EmailSent calls it six times for a single message.
        /// </summary>
        private void OnDisplayMessage(string message)
        {
            // Processor events can arrive off the UI thread; the text box is updated through a
            // queued invoke.
            ControlMethods.InvokeOnRequired(EmailStatusTextBox, new MethodInvoker(() =>
            {
                MessageFormattedDisplay(EmailStatusTextBox, message);
            }), ControlMethods.InvokeOptions.Asynchronous);
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Wires FormClosing and Load, so the send begins only once the form is shown.
        /// </summary>
        private void InitializeComponent()
        {
            this.EmailStatusTextBox = new System.Windows.Forms.TextBox();
            this.CloseButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // EmailStatusTextBox
            // 
            this.EmailStatusTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.EmailStatusTextBox.Location = new System.Drawing.Point(12, 12);
            this.EmailStatusTextBox.Multiline = true;
            this.EmailStatusTextBox.Name = "EmailStatusTextBox";
            this.EmailStatusTextBox.ReadOnly = true;
            this.EmailStatusTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.EmailStatusTextBox.Size = new System.Drawing.Size(774, 379);
            this.EmailStatusTextBox.TabIndex = 0;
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
            // TestEmailForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(798, 432);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.EmailStatusTextBox);
            this.Name = "TestEmailForm";
            this.Text = "Testing Email";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TestEmailForm_FormClosing);
            this.Load += new System.EventHandler(this.TestEmailForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void TestEmailForm_Load(object sender, EventArgs e)
        {
            try
            {
                OnDisplayMessage("Initializing Email Processing System.");
                // The MailMessage constructor parses both addresses, so an empty or malformed From
                // or To throws here and the catch below logs it.
                var messageToSend = new MailMessage(m_EmailServerDetails.From, m_EmailTemplate.To);
                if (!string.IsNullOrWhiteSpace(m_EmailTemplate.BCC))
                {
                    // A string passed to the address collection may hold several comma-separated
                    // addresses.
                    messageToSend.Bcc.Add(m_EmailTemplate.BCC);
                }

                if (!string.IsNullOrWhiteSpace(m_EmailTemplate.CC))
                {
                    messageToSend.CC.Add(m_EmailTemplate.CC);
                }

                // Subject and body are copied from the template as they stand, with no defaults
                // for empty values.
                messageToSend.Subject = m_EmailTemplate.Subject;
                messageToSend.Body = m_EmailTemplate.Body;
                // The message is queued together with the number 1.
                var wrappedMessageToSend = new Tuple<MailMessage, uint>(messageToSend, 1);

                // Lets the operating system choose the TLS version for the connection.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.SystemDefault;

                // Matching ignores case. Any value not listed, including an empty one, falls back
                // to Network.
                var deliveryMethod = m_EmailServerDetails.DeliveryMethod.ToLowerInvariant();
                // Start value, so the final else branch sets the same Network value again.
                var deliveryMethodValue = System.Net.Mail.SmtpDeliveryMethod.Network;
                if (deliveryMethod == "network")
                {
                    deliveryMethodValue = System.Net.Mail.SmtpDeliveryMethod.Network;
                }
                else if (deliveryMethod == "iis directory")
                {
                    deliveryMethodValue = System.Net.Mail.SmtpDeliveryMethod.PickupDirectoryFromIis;
                }
                else if (deliveryMethod == "pickup directory")
                {
                    deliveryMethodValue = System.Net.Mail.SmtpDeliveryMethod.SpecifiedPickupDirectory;
                }
                else
                {
                    deliveryMethodValue = System.Net.Mail.SmtpDeliveryMethod.Network;
                }

                // The return skips building the client and queuing the message, but the processor
                // is still started after the try.
                if (string.IsNullOrWhiteSpace(m_EmailServerDetails.Host))
                {
                    OnDisplayMessage("Email Server Host value not set.");
                    return;
                }

                // With default credentials off, the sender address is used as the user name
                // together with the stored password.
                if (!m_EmailServerDetails.DefaultCredentials)
                {
                    var networkCredentials = new System.Net.NetworkCredential(m_EmailServerDetails.From, m_EmailServerDetails.Password);
                    // The uint port is cast to int, and SmtpClient rejects a port of zero or above
                    // 65535 with an exception that the catch logs.
                    m_EmailProcessor.SmtpClient = new System.Net.Mail.SmtpClient
                    {
                        Host = m_EmailServerDetails.Host,
                        Port = (int)m_EmailServerDetails.Port,
                        EnableSsl = m_EmailServerDetails.SSLEnabled,
                        UseDefaultCredentials = m_EmailServerDetails.DefaultCredentials,
                        DeliveryMethod = deliveryMethodValue,
                        Credentials = networkCredentials,
                        PickupDirectoryLocation = m_EmailServerDetails.DeliveryDirectory
                    };
                }
                else
                {
                    m_EmailProcessor.SmtpClient = new System.Net.Mail.SmtpClient
                    {
                        Host = m_EmailServerDetails.Host,
                        Port = (int)m_EmailServerDetails.Port,
                        EnableSsl = m_EmailServerDetails.SSLEnabled,
                        UseDefaultCredentials = m_EmailServerDetails.DefaultCredentials,
                        DeliveryMethod = deliveryMethodValue,
                        PickupDirectoryLocation = m_EmailServerDetails.DeliveryDirectory
                    };
                }

                // Reached only when the client was built without throwing.
                m_EmailProcessor.QueueMessageToSend(wrappedMessageToSend);
            }
            catch(Exception ex)
            {
                // Errors while building the message or the client, such as a bad address, are
                // shown in the log and not thrown.
                OnDisplayMessage(ex.Message);
            }
            // Starts even if queuing failed, and FormClosing stops it again.
            m_EmailProcessor.Start();
        }

        /// <summary>
        /// Failure text is shown as sent, after line breaks are escaped.
        /// </summary>
        private void m_EmailProcessor_LogFailure(object sender, DeviceLogEventArgs e)
        {
            OnDisplayMessage(e.Message);
        }

        /// <summary>
        /// To and From are formatted through their string forms, so a collection prints its
        /// addresses as one line.
        /// </summary>
        private void m_EmailProcessor_EmailSent(object sender, EmailMessageEventArgs e)
        {
            OnDisplayMessage("Sent Email:");
            OnDisplayMessage(string.Format("To: {0}", e.Message.To));
            OnDisplayMessage(string.Format("From: {0}", e.Message.From));
            OnDisplayMessage(string.Format("Subject: {0}", e.Message.Subject));
            OnDisplayMessage("Body:");
            OnDisplayMessage(e.Message.Body);
        }

        /// <summary>
        /// Assigning Text replaces the whole content, so the caret and scroll position reset after
        /// each entry.
        /// </summary>
        private static void MessageFormattedDisplay(TextBox textBox, string message)
        {
            // The newest entry is put at the top, and the view is scrolled back to the start
            // first.
            textBox.SelectionStart = 0;
            textBox.ScrollToCaret();
            textBox.Text = CleanedFormattedText(message) + textBox.Text;
        }

        private static string NowFormattedString()
        {
            var date = DateTime.Now;
            // Both parts follow the current culture, so the timestamp layout changes with the
            // machine's regional settings.
            return date.ToShortDateString() + " " + date.ToLongTimeString() + " - ";
        }

        private static string CleanedFormattedText(string message)
        {
            // Escapes line breaks inside a message so each entry stays on one line of the log,
            // with CR shown as \13 and LF as \10.
            var cleanedMessage = message.Replace("\r", "\\13").Replace("\n", "\\10");  //Arg! \r, \n are escape characters!
            // Example: "a\r\nb" becomes the timestamp, " - ", then a\13\10b followed by one real
            // CR LF, giving one log line.
            return NowFormattedString() + cleanedMessage + "\r\n";
        }

        private void TestEmailForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs for every close, including the early return in Load, where the processor was
            // still started.
            m_EmailProcessor.Stop();
        }

        /// <summary>
        /// The designer container is never filled here, so it stays null and only the base dispose
        /// runs.
        /// </summary>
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
