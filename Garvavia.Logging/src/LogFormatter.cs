/*
 * Builds "date time - message" lines from local time, e.g. "  disk full " becomes "<short date>
 * <long time> - disk full\r\n".
 */
using System;

namespace Garvavia.Logging
{
    public static class LogFormatter
    {
        static string m_EntryTemplate = "{0} {1} - {2}\r\n";
        public static string GenerateTimeStampedEntry(string message)
        {
            DateTime now = DateTime.Now;
            // A null message throws NullReferenceException at Trim.
            return string.Format(m_EntryTemplate, now.ToShortDateString(), now.ToLongTimeString(), message.Trim());
        } 
    }
    
    
}
