/*
 * Fans each entry out to every sink in Logs in list order, and reports writable only when all of
 * them do.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Garvavia.Logging
{
    public class MultiLog : ISubLog
    {
        List<ISubLog> m_Logs = new List<ISubLog>();
        public List<ISubLog> Logs
        {
            get { return m_Logs; }
            set { m_Logs = value; }
        }

        public void WriteEntry(string message, EventLogEntryType entryType = EventLogEntryType.Error)
        {
            // No sink call is guarded here, so one that throws stops delivery to the sinks after
            // it and the exception reaches the caller.
            foreach (ISubLog subLog in m_Logs)
            {
                subLog.WriteEntry(message, entryType);
            }
        }

        public void WriteEntry(Exception exc, EventLogEntryType entryType = EventLogEntryType.Error)
        {
            foreach (ISubLog subLog in m_Logs)
            {
                // The exception is flattened to message plus stack trace once per sink, and the
                // entry type is passed on.
                subLog.WriteEntry(exc.Message + "\r\n" + exc.StackTrace, entryType);
            }
        }

        public bool CheckLogIsWritable()
        {
            try
            {
                // Stops at the first sink that reports false; an empty list yields true.
                foreach (ISubLog subLog in m_Logs)
                {
                    if (!subLog.CheckLogIsWritable())
                    {
                        return false;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }
}
