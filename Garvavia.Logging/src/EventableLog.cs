/*
 * Turns log writes into an event: each entry becomes a LogEventArgs with a text severity and is
 * raised to whoever subscribed to EntryReceived. With no subscriber, writes are dropped and the
 * writability check reports false, and exceptions thrown by handlers are swallowed.
 */
using System;
using System.Diagnostics;

namespace Garvavia.Logging
{
    public class EventableLog : ISubLog
    {
        public event EventHandler<LogEventArgs> EntryReceived; 

        /// <summary>
        /// True only when at least one handler is attached.
        /// </summary>
        public bool CheckLogIsWritable()
        {
            try
            {
                if (EntryReceived == null)
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public void WriteEntry(string message, EventLogEntryType entryType = EventLogEntryType.Error)
        {
            try
            {
                if (EntryReceived == null)
                {
                    return;
                }
                LogEventArgs args = new LogEventArgs();    
                args.Message = message;
                // Maps the entry type to a label, e.g. Warning gives "Warning" and Information
                // gives "Info"; any other value leaves Severity null.
                if (entryType == EventLogEntryType.Error)
                {
                    args.Severity = "Error";
                }
                else if (entryType == EventLogEntryType.Information)
                {
                    args.Severity = "Info";
                }else if(entryType == EventLogEntryType.Warning)
                {
                    args.Severity = "Warning";
                }else if(entryType == EventLogEntryType.SuccessAudit)
                {
                    args.Severity = "Success";
                }
                else if(entryType == EventLogEntryType.FailureAudit)
                {
                    args.Severity = "Failure";
                }
                // Handlers run synchronously on the caller's thread, and anything they throw is
                // caught below and discarded.
                EntryReceived(this, args);        
            }
            catch (Exception ex)
            {
                
            }
        }

        public void WriteEntry(Exception exc, EventLogEntryType entryType = EventLogEntryType.Error)
        {
            // The passed entry type is not forwarded, so every exception entry is raised with
            // Severity "Error".
            WriteEntry(exc.Message + "\r\n" +exc.StackTrace, EventLogEntryType.Error);
        }
    }
}
