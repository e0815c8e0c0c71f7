/*
 * Holds the settings used to open a database connection and implements the cloning required by
 * IConnectionDetails. Clone builds a new instance and copies every property across. String
 * properties share their references, which is enough because .NET strings are immutable.
 */
using System;

namespace Garvavia.Database
{
    public class ConnectionDetails : IConnectionDetails
    {
        public string SimulationPath { get; set; }
        public string Source { get; set; }
        public string Name { get; set; }
        public string Host { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Type { get; set; }
        public bool TraceMode { get; set; }

        public bool CustomConnectEnabled { get; set; }
        public string CustomConnectString { get; set; }

        /// <summary>
        /// Explicit implementation, so Clone is reachable only through an ICloneable or
        /// IConnectionDetails reference, and the returned object must be cast back to use its
        /// properties.
        /// </summary>
        object ICloneable.Clone()
        {
            return new ConnectionDetails()
            {
                SimulationPath = this.SimulationPath,
                Source = this.Source,
                Name = this.Name,
                Host = this.Host,
                UserName = this.UserName,
                Password = this.Password,
                Type = this.Type,
                TraceMode = this.TraceMode,
                CustomConnectEnabled = this.CustomConnectEnabled,
                CustomConnectString = this.CustomConnectString
            };
        }
    }
}
