/*
 * Declares a connection's contract: connect, disconnect, state check, queries returning rows of
 * string columns, and an error event.
 */
using System;
using System.Collections.Generic;

namespace Garvavia.EmailService.Framework.Database
{
    public interface IDatabase
    {
        List<List<String>> Query(string query);
        bool Connect();
        bool Disconnect();
        bool isConnected { get; }

        event EventHandler<DatabaseLogEventArgs> LogError;
    }
}
