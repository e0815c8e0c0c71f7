/*
 * Carries a caught exception to an error handler instead of rethrowing it.
 */
using System;

namespace Garvavia.FileSystem
{
    public class ExceptionEventArgs : EventArgs
    {
        public Exception ThrownException { get; set; }
    }
}
