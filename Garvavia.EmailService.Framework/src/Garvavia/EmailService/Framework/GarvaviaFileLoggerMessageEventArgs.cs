using System;

namespace Garvavia.EmailService.Framework
{
    /// <summary>
    /// Event data for one log entry from a machine driver, including whether it was passed on
    /// upstream.
    /// </summary>
    public class GarvaviaFileLoggerMessageEventArgs : EventArgs
    {
        /// <summary>
        /// This is the log severity, errors, etc. Error logs will be sent up-stream to the DNC.
        /// </summary>
        public string Severity { get; set; }

        /// <summary>
        /// This is the ID the machine that generated this information.
        /// </summary>
        public uint MachineID { get; set; }

        /// <summary>
        /// This is the path of the computer where the log file on disk.
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// This is the date time that this event occurred.
        /// </summary>
        public DateTime ReceivedAt { get; set; }

        /// <summary>
        /// The message given to us by the driver, informing us that there has 
        /// been an event that is notable and the DNC should be informed.
        /// </summary>
        public string MessageReceived { get; set; }

        /// <summary>
        /// Lastly the message that we actually log to the DNC. This event is only
        /// raised if we post a log to the DNC.
        /// </summary>
        public string LogMessageReceived { get; set; }

        /// <summary>
        /// This is the success value that we received when we called into the
        /// InLogService.AddInLog(...).
        /// </summary>
        public bool SucceededSendToDNC { get; set; }

        /// <summary>
        /// This is the machine's protocol name.
        /// </summary>
        private string m_ProtocolName = string.Empty;
        /// <summary>
        /// This is the machine's protocol name.
        /// </summary>
        public string ProtocolName
        {
            get { return m_ProtocolName; }
            set { m_ProtocolName = value; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public GarvaviaFileLoggerMessageEventArgs()
            : base()
        {
        }
    }
}
