/*
 * Event payload; EventableLog fills only Message and Severity, leaving Category and Identifier
 * null.
 */
using System;

namespace Garvavia.Logging
{
    public class LogEventArgs : EventArgs
    {
        public string Message; 
        public string Category;
        public string Severity;
        public string Identifier;
    }
}
