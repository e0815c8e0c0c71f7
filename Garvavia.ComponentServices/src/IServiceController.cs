/*
 * Declares the operations for controlling one Windows service, including restart, status waits and
 * an installed check.
 */
#region Garvavia USING Directives

using System;
using System.ServiceProcess;

#endregion


namespace Garvavia.ComponentServices
{
    public interface IServiceController
    {
        // inherited from .Net Framework
        void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout);
        void WaitForStatus(ServiceControllerStatus desiredStatus);

        /// <summary>
        /// ServiceControllerEx stops only a running service, then starts a stopped one, waiting
        /// without timeout after each.
        /// </summary>
        void Restart();
        void Stop();
        void Start();
        void Refresh();
        void Pause();
        void Continue();
        bool IsInstalled();

        bool CanPauseAndContinue { get; }

        string ServiceName { get; }

        ServiceControllerStatus Status { get; }
    }
}
