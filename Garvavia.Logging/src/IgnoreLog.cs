/*
 * Sink that does nothing: both writes discard their input and the writability check always reports
 * true. The writes are reachable only through an ISubLog reference.
 */
using System;
using System.Diagnostics;

namespace Garvavia.Logging
{
    public class IgnoreLog : ISubLog
    {
        #region ISubLog Members

        void ISubLog.WriteEntry(string message, EventLogEntryType entryType)
        {
        }

        void ISubLog.WriteEntry(Exception exc, EventLogEntryType entryType)
        {
        }

        public bool CheckLogIsWritable()
        {
            return true;
        }

        #endregion
    }
}
