/*
 * Registry of named sinks kept in one dictionary, with the three static keys as predefined names.
 * Both AddLog and the indexer setter insert or replace, so a name maps to at most one sink.
 */
using System.Collections.Generic;

namespace Garvavia.Logging
{
    public class LogSystem
    {
        public static readonly string EventLogKey = "Main Event Log";
        public static readonly string MainTextLogKey = "Main Text Log";
        public static readonly string MainTraceLogKey = "Main Trace Log";

        Dictionary<string, ISubLog> m_SubLogs = new Dictionary<string, ISubLog>();

        public Dictionary<string, ISubLog> SubLogs
        {
            get { return m_SubLogs; }
            // Replacing the dictionary swaps every registration at once.
            set { m_SubLogs = value; }
        }

        public void AddLog(string subLogName, ISubLog log)
        {
            if (m_SubLogs.ContainsKey(subLogName))
            {
                m_SubLogs[subLogName] = log;
                return;
            }
            m_SubLogs.Add(subLogName, log);
        }

        public ISubLog this[string key]
        {
            // A name that was never registered throws KeyNotFoundException rather than returning
            // null.
            get { return m_SubLogs[key]; }
            set
            {
                if (!m_SubLogs.ContainsKey(key))
                {
                    m_SubLogs.Add(key, value);
                    return;
                }
                m_SubLogs[key] = value;
            }

        }

    }
}
