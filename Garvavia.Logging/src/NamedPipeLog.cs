/*
 * Sends each entry as raw text to a named pipe server on the local machine, opening a fresh client
 * connection for each message and closing it once written. Failures of any kind are swallowed, so
 * a write never throws to the caller.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;

namespace Garvavia.Logging
{
    public class NamedPipeLog : ISubLog, IDisposable
    {
        private string m_PipeName;

        public NamedPipeLog(string pipeName)
        {
            this.m_PipeName = pipeName;
        }

        /// <summary>
        /// Nothing persists between calls, which is why Dispose has no work; the message goes out
        /// without a timestamp or line ending.
        /// </summary>
        private void Write(string message)
        {
            try
            {
                using (NamedPipeClientStream client = new NamedPipeClientStream(".", this.m_PipeName, PipeDirection.Out))
                {
                    // Waits at most a second for a server, so a missing one drops the entry (the
                    // timeout is eaten below) instead of stalling the calling thread.
                    client.Connect(1000);
                    using (StreamWriter writer = new StreamWriter(client))
                    {
                        writer.AutoFlush = true;
                        writer.Write(message);
                    }
                }
            }
            catch (Exception)
            {
                //eat exception
            }
        }
        #region ISubLog Members

        /// <summary>
        /// The entry type is ignored; only the text is sent.
        /// </summary>
        void ISubLog.WriteEntry(string message, EventLogEntryType entryType)
        {
            try
            {
                this.Write(message);
                
            }
            catch (Exception)
            {
                //eat exception
            }
        }

        void ISubLog.WriteEntry(Exception exc, EventLogEntryType entryType)
        {
            try
            {
                string entry = exc.Message + "\r\n" + exc.StackTrace;
                this.Write(entry);
            }
            catch (Exception)
            {
                //eat exception
            }
        }

        /// <summary>
        /// Reports true without trying to connect, so an absent server shows up only as dropped
        /// entries.
        /// </summary>
        bool ISubLog.CheckLogIsWritable()
        {
            return true;
        }

        #endregion

        #region IDisposable Members

        void IDisposable.Dispose()
        {

        }

        #endregion
    }
}
