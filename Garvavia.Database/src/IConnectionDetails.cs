/*
 * Declares mutable connection settings plus an ICloneable copy, so a holder can duplicate a
 * configuration and alter the copy. Clone returns object, so callers cast it back.
 */
using System;

namespace Garvavia.Database
{
    public interface IConnectionDetails : ICloneable
    {
        string SimulationPath { get; set; }
        string Source { get; set; }
        string Name { get; set; }
        string Host { get; set; }
        string UserName { get; set; }
        string Password { get; set; }
        string Type { get; set; }
        bool TraceMode { get; set; }

        bool CustomConnectEnabled { get; set; }
        string CustomConnectString { get; set; }
    }
}
