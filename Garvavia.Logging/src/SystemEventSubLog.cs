/*
 * Forwards entries to a System.Diagnostics.EventLog with their entry type; a null log turns writes
 * into no-ops and makes the check fail.
 */
using System;
using System.Diagnostics;

namespace Garvavia.Logging
{
    public class SystemEventSubLog : ISubLog
    {
        readonly EventLog m_EventLog;

        public SystemEventSubLog(EventLog log)
        {
            this.m_EventLog = log;
        }

        public void WriteEntry(string message, EventLogEntryType entryType = EventLogEntryType.Error)
        {
            if (m_EventLog == null)
            {
                return;
            }
            try
            {
                // Any failure from the event log is discarded.
                m_EventLog.WriteEntry(message, entryType);
            }
            catch{}
        }

        public void WriteEntry(Exception exc, EventLogEntryType entryType = EventLogEntryType.Error)
        {
            // ToString carries the exception type, message, inner exceptions and stack trace.
            WriteEntry(exc.ToString(), entryType);
        }

        public bool CheckLogIsWritable()
        {
            // Only the null test is made; nothing is written to verify access.
            if (m_EventLog == null)
            {
                return false;
            }
            return true;
        }
    }
}
