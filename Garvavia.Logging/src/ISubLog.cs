/*
 * Contract shared by the sinks here: write a message or an exception with an entry type that
 * defaults to Error, and report writability.
 */
using System;
using System.Diagnostics;

namespace Garvavia.Logging
{
    public interface ISubLog
    {
        void WriteEntry(string message, EventLogEntryType entryType = EventLogEntryType.Error);
        void WriteEntry(Exception exc, EventLogEntryType entryType = EventLogEntryType.Error);
        bool CheckLogIsWritable();
    }
}
