#region Garvavia USING Directives

using System.Diagnostics;

#endregion

namespace Garvavia.ComponentServices
{
    public static class ServiceUtilities
    {
        /// <summary>
        /// With Windows services running within their own session (since vista), we
        /// can test to see if the task is running in Session0.  If so, then its
        /// a windows service.
        /// </summary>
        /// <returns>true if running within Session0, false otherwise.</returns>
        /// <remarks>This assumes that Services are always running within Session0</remarks>
        public static bool IsRunningAsService()
        {
            // Session 0 is the non-interactive session used for services since Windows Vista; on
            // earlier systems, interactive users shared it too.
            int sessionId = Process.GetCurrentProcess().SessionId;
            return sessionId == 0;
        }
    }
}
