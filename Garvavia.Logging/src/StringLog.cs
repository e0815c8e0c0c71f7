/*
 * Accumulates entries in memory; Content returns a new string holding everything written so far.
 */
using System;
using System.Text;
using System.Diagnostics;

namespace Garvavia.Logging
{
    public class StringLog : ISubLog
    {
        StringBuilder m_Content = new StringBuilder();

        public string Content
        {
            get { return m_Content.ToString(); }
        }
        
        #region ISubLog Members

        void ISubLog.WriteEntry(string message, EventLogEntryType entryType)
        {
            m_Content.AppendLine(message);
        }

        void ISubLog.WriteEntry(Exception exc, EventLogEntryType entryType)
        {
            // Unlike the message overload, this adds no line break, so the next entry continues on
            // the same line as the exception text.
            m_Content.Append(exc);
        }

        bool ISubLog.CheckLogIsWritable()
        {
            return true;
        }

        #endregion
    }
}
