using System;
using System.Collections.Generic;
using System.Threading;
using Garvavia.EmailService.Plugins;
using System.Net.Mail;
using Garvavia.EmailService.Plugins.Configurations;
using System.Globalization;

namespace Garvavia.EmailService.Framework
{
    // Start Event Handlers
    public partial class EmailProcessor
    {
        /// <summary>
        /// Event that occurs after a machine sends email.
        /// </summary>
        public event EventHandler<EmailMessageEventArgs> EmailSent;
        /// <summary>
        /// Event handler for when an error log is sent.
        /// </summary>
        public event EventHandler<DeviceLogEventArgs> LogFailure;
    }
    // End Event Handlers

    // Start Properties
    public partial class EmailProcessor
    {
        #region Properties
        /// <summary>
        /// The SMTP client used to send the queued messages.
        /// </summary>
        public SmtpClient SmtpClient { get; set; }
        #endregion Properties
    }
    //End Properities

    // Start Definition
    public partial class EmailProcessor
    {
        #region Definition
        /// <summary>
        /// Upper limit on how long Stop waits for the worker to finish before aborting it.
        /// </summary>
        private const int m_StopTimeoutInMilliSeconds = 1000;
        private readonly Thread m_Thread = null;
        /// <summary>
        /// Volatile so the worker thread sees the stop request without taking a lock.
        /// </summary>
        private volatile bool m_QuitFlag;
        /// <summary>
        /// Auto-reset, so each Set wakes the waiting worker once; messages queued in the meantime
        /// are still drained because the queue is checked first.
        /// </summary>
        private readonly AutoResetEvent m_SendingFlag = new AutoResetEvent(false);
        /// <summary>
        /// Each item is a message and the ID of the machine it belongs to; the ID is passed to the
        /// sent and failure events.
        /// </summary>
        private readonly Queue<Tuple<MailMessage, uint>> m_MessagesToSend = new Queue<Tuple<MailMessage, uint>>();
        #endregion Definition
    }
    // End Definition

    // Start Constructors, Destructors, and Instancing.
    public partial class EmailProcessor
    {
        #region Constructors
        public EmailProcessor()
        {
            SmtpClient = new SmtpClient();

            // The thread is created here but only started by Start.
            m_Thread = new Thread(SendingThread);

            m_Thread.Name = "Email Service Sending Thread";
            // en-US culture keeps exception and log text the same whatever the host's locale.
            m_Thread.CurrentCulture = new CultureInfo("en-US");
            m_Thread.CurrentUICulture = new CultureInfo("en-US");
        }
        #endregion Constructors
    }
    // End Constructors, Destructors, and Instancing.

    // Start Controls.
    public partial class EmailProcessor
    {
        #region Controls
        /// <summary>
        /// Starts the worker thread created as part of the Email Serice.
        /// </summary>
        public void Start()
        {
            // Guards against a second Start, since a thread can be started only once.
            if (m_Thread.ThreadState == ThreadState.Unstarted)
                m_Thread.Start();
        }

        /// <summary>
        /// Stops the worker thread associated with the Email Service.
        /// </summary>
        public void Stop()
        {
            m_QuitFlag = true;
            // Wakes a worker waiting on an empty queue so it sees the flag and ends.
            m_SendingFlag.Set();
            // Gives the worker up to one second to finish, then aborts it; the worker catches
            // ThreadAbortException.
            m_Thread.Join(m_StopTimeoutInMilliSeconds);
            if (m_Thread != null)
                m_Thread.Abort();
        }

        /// <summary>
        /// Can be called from any thread; the queue is locked, and the signal is raised after the
        /// message is added so the worker never wakes to an empty queue for this item.
        /// </summary>
        public void QueueMessageToSend(Tuple<MailMessage, uint> messageToSend)
        {
            lock (m_MessagesToSend)
                m_MessagesToSend.Enqueue(messageToSend);
            // Set outside the lock so the worker can take the lock as soon as it wakes.
            m_SendingFlag.Set();
        }

        private void OnEmailSent(EmailMessageEventArgs e)
        {
            if (EmailSent != null)
                EmailSent(this, e);
        }

        private void OnLogFailure(DeviceLogEventArgs e)
        {
            if (LogFailure != null)
                LogFailure(this, e);
        }
        #endregion Controls
    }
    // End Controls.

    // Start Methods
    public partial class EmailProcessor
    {
        #region Methods
        /// <summary>
        /// Unreferenced thread that will sleep until a message arrives,
        /// at which point it will wake and process the message.
        /// </summary>
        private void SendingThread()
        {
            try
            {
                do
                {
                    var messageCount = 0;
                    Tuple<MailMessage, uint> messageToSend = null;

                    try
                    {
                        lock (m_MessagesToSend)
                            messageCount = m_MessagesToSend.Count;

                        // Waits only when the queue looked empty; the count is checked again under
                        // the lock below because the two locks are taken separately.
                        if (messageCount == 0)
                            m_SendingFlag.WaitOne();

                        lock (m_MessagesToSend)
                        {
                            if (m_MessagesToSend.Count == 0)
                                continue;
                            messageToSend = m_MessagesToSend.Dequeue();
                        }

                        bool successful = SendMessage(messageToSend);

                        // Failed sends have already raised LogFailure in SendMessage, so only
                        // successful sends raise EmailSent.
                        if (successful)
                        {
                            IEmail outGoingMessageInfo = new Email
                            {
                                To = messageToSend.Item1.To.ToString(),
                                From = messageToSend.Item1.From.ToString(),
                                Subject = messageToSend.Item1.Subject,
                                Body = messageToSend.Item1.Body,
                                BCC = messageToSend.Item1.Bcc.ToString(),
                                CC = messageToSend.Item1.CC.ToString()
                            };

                            OnEmailSent(new EmailMessageEventArgs(outGoingMessageInfo, messageToSend.Item2));
                        }
                        // Sent or not, the message is done with, so its attachment streams are closed.
                        messageToSend.Item1.Dispose();
                    }
                    // The abort from Stop goes on to the outer handler, so stopping reports no error.
                    catch (Exception e) when (!(e is ThreadAbortException))
                    {
                        string outMessageString =
                            $"Email Service Error, exception message was {e.Message}\r\n" +
                            $"Stack Trace: {e.StackTrace}";

                        DeviceLogEventArgs outMessageEventArgs = new DeviceLogEventArgs(outMessageString)
                        {
                            MachineID = -1
                        };

                        OnLogFailure(outMessageEventArgs);
                        continue;
                    }

                } while (!m_QuitFlag);
            }
            catch (ThreadAbortException)
            {

            }
        }

        private bool SendMessage(Tuple<MailMessage, uint> messagePair)
        {
            uint machineID = messagePair.Item2;
            MailMessage outGoingMessage = messagePair.Item1;

            try
            {
                SmtpClient.Send(outGoingMessage);
            }
            catch (Exception e)
            {
                // Line breaks in the subject are written as \13 and \10 so the log entry stays on
                // one line.
                string errorSubject = outGoingMessage.Subject.Replace("\r", "\\13").Replace("\n", "\\10");
                string errorMessage = e.Message;
                // The inner exception's message is used when there is one, because SmtpException
                // often puts the network cause there.
                if (e.InnerException != null) errorMessage = e.InnerException.Message;

                DeviceLogEventArgs outMessageEventArgs = new DeviceLogEventArgs(
                    $"Failed to send email with subject: '{errorSubject}' Error: '{errorMessage}'\r\n")
                {
                    MachineID = (int) machineID
                };

                OnLogFailure(outMessageEventArgs);
                return false;
            }
            return true;
        }
        #endregion Methods
    }
    // End Methods
}
