/*
 * Appends each entry as a timestamped line to the file at PathOfLog, formatting it through
 * LogFormatter and retrying failed writes.
 */
using System;
using System.Diagnostics;

namespace Garvavia.Logging
{
    /// <summary>
    /// Sink that appends timestamped lines to a text file through Garvavia.FileSystem.File.
    /// </summary>
    public class FileLog : ISubLog
    {
        string m_PathOfFileLog;
        public string PathOfLog
        {
            get { return m_PathOfFileLog; }
            set { m_PathOfFileLog = value; }
        }

        public FileLog(string pathOfFileLog)
        {
            m_PathOfFileLog = pathOfFileLog;
        }
        public FileLog()
        {
        }

        /// <summary>
        /// Probes by actually appending a "Log file is writable" line, so each check leaves an
        /// entry in the file; any exception means false.
        /// </summary>
        public bool CheckLogIsWritable()
        {
            try
            {
                Garvavia.FileSystem.File.CreateAndAppendText(m_PathOfFileLog, LogFormatter.GenerateTimeStampedEntry("Log file is writable"));
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public void WriteEntry(string message, EventLogEntryType entryType = EventLogEntryType.Error)
        {
            // Makes up to three attempts: a throwing append moves on to the next try, success
            // breaks out, and after three failures the entry is silently dropped. The entry type
            // is not written.
            for(int i = 0; i < 3; i++)
            {
                try
                {
                    Garvavia.FileSystem.File.CreateAndAppendText(m_PathOfFileLog, LogFormatter.GenerateTimeStampedEntry(message));      
                }
                catch (Exception)
                {
                    continue;
                }
                break;
            }
        }

        public void WriteEntry(Exception exc, EventLogEntryType entryType = EventLogEntryType.Error)
        {
            // Message and stack trace are joined with CRLF into one entry.
            WriteEntry(exc.Message + "\r\n" + exc.StackTrace , EventLogEntryType.Error);
        }
    }
}
