#region Garvavia USING Directives

using System;
using System.Management;
using System.ServiceProcess;
using Microsoft.Win32;

#endregion

namespace Garvavia.ComponentServices
{
    /// <summary>
    /// ServiceControllerEx extends and encapsulates the functionality of the .Net
    /// framework ServiceController class.  This class also provides functions to
    /// obtain routing logging data associated with the registered service installation.
    /// Note: Almost all ServiceController properties returned from this class are read-only.
    /// </summary>
    public class ServiceControllerEx : IServiceController
    {
        #region Private members

        private string                  m_ServiceDescription;
        private string                  m_ServicePath;
        private ServiceStartUpMode      m_ServiceStartUpMode;
        private ServiceController       m_InternalServiceController;

        #endregion

        #region Public interface

        /// <summary>
        /// Nothing is checked here; a name that does not exist only fails later, when a member of
        /// the controller is read or called.
        /// </summary>
        public ServiceControllerEx(string serviceName)
        {
            // by defaults the single param constructor finds a matching service name.
            m_InternalServiceController = new ServiceController(serviceName);
        }

        public bool IsInstalled()
        {
            // rather than examine the windows service list to see if the service is installed,
            // just check to see if we can read the service system path.  If it is not there return false
            return !string.IsNullOrEmpty(ServicePath);
        }


        // --- Encapsulated properties
        #region Encapsulated properties

        // -- NET framework encapsulated properties

        public string ServiceDescription
        {
            get
            {
                try
                {
                    // A null key means the service is not registered, and the result is then empty
                    // rather than null.
                    RegistryKey serviceKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\services\" + ServiceName);
                    if (serviceKey == null)
                        return string.Empty;
                    // Null is returned when the key exists but has no Description value.
                    m_ServiceDescription = (string)serviceKey.GetValue(@"Description");
                    serviceKey.Close();
                    return m_ServiceDescription;
                }
                catch
                {
                    m_ServiceDescription = string.Empty;
                }

                return m_ServiceDescription;
            }
        }


        public string ServicePath
        {
            get
            {
                try
                {
                    RegistryKey serviceKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\services\" + ServiceName);
                    if (serviceKey == null)
                        return string.Empty;
                    // ImagePath may be absent even though the key exists, and then the result is
                    // null; IsInstalled treats null the same as empty.
                    m_ServicePath = (string)serviceKey.GetValue(@"ImagePath");
                    serviceKey.Close();
                }
                catch
                {
                    m_ServicePath = string.Empty;
                }

                return m_ServicePath;
            }
        }


        public ServiceStartUpMode StartUpMode
        {
            get
            {
                try
                {
                    RegistryKey serviceKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\services\" + ServiceName);
                    // A missing service key reads as Disabled, while any other read error falls
                    // back to Manual.
                    if (serviceKey == null)
                        return ServiceStartUpMode.Disabled;
                    // The registry Start value is a DWORD; the cast relies on the enum order
                    // matching its values 0 to 4, so Boot is 0 and Disabled is 4.
                    m_ServiceStartUpMode = (ServiceStartUpMode)serviceKey.GetValue(@"Start");
                    serviceKey.Close();
                    return m_ServiceStartUpMode;
                }
                catch (Exception)
                {
                    m_ServiceStartUpMode = ServiceStartUpMode.Manual;
                }

                return m_ServiceStartUpMode;
            }

            set
            {
                try
                {
                    // Write access is needed here, which usually means the process must run
                    // elevated; if it cannot, the catch below swallows the error.
                    RegistryKey serviceKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\services\" + ServiceName, true);
                    if (serviceKey == null)
                        return;
                    // The enum is written as an int so the value stays a DWORD that the service
                    // control manager can read.
                    serviceKey.SetValue("Start", (int)value);
                    // The value is read back after writing so the cached field holds what the
                    // registry actually stored.
                    m_ServiceStartUpMode = (ServiceStartUpMode)serviceKey.GetValue(@"Start");
                    serviceKey.Close();
                }
                catch
                {
                    m_ServiceStartUpMode = ServiceStartUpMode.Manual;
                }
            }
        }

        public static string StartUpModeString(ServiceStartUpMode mode)
        {
            return mode.ToString();
        }


        public string GetServiceLogInUserName()
        {
            try
            {
                // The name is escaped so that a quote or backslash in it cannot end the WQL string
                // literal early.
                var query = new SelectQuery(string.Format("select name, startname from Win32_Service where name = '{0}'", EscapeWqlValue(ServiceName)));
                using (var searcher = new ManagementObjectSearcher(query))
                {
                    foreach (ManagementObject s in searcher.Get())
                    {
                        // Only the first match is read, since service names are unique, so at most
                        // one row comes back.
                        return (string)s["startname"];
                    }
                }

                // Null, not an empty string, means no matching service was found or the query
                // failed.
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }


        /// <summary>
        /// Sets the log-on account of the Windows Service.
        /// </summary>
        /// <param name="username">The user name to set for the log-on user name</param>
        /// <param name="password">The password for the log-on user name param</param>
        /// <returns>true if the update was successful, false otherwise.</returns>
        public bool SetServiceLogIn(string username, string password)
        {
            try
            {
                string wqlPath = string.Format("Win32_Service.Name='{0}'", EscapeWqlValue(ServiceName));
                using (ManagementObject mo = new ManagementObject (new ManagementPath (wqlPath)))
                {
                    // The Change method takes eleven arguments in a fixed order; only the seventh
                    // and eighth, the start account name and its password, are set here, and the
                    // null entries leave every other setting as it is.
                    var result = mo.InvokeMethod("Change", new object[] { null, null, null, null, null, null, username, password, null, null, null });
                    // Change reports success as a return value of 0; any other code means the
                    // account was not changed, so the result is false.
                    return ((UInt32)result == 0);
                }
            }
            catch
            {
                return false;
            }
        }

        private static string EscapeWqlValue(string value)
        {
            if (string.IsNullOrEmpty(value))
                return string.Empty;
            // Backslashes are doubled before quotes are escaped; reversing the order would double
            // the backslash just added in front of each quote.
            return value.Replace(@"\", @"\\").Replace("'", @"\'");
        }
        #endregion


        // --- Wrapped ServiceController properties

        public ServiceControllerStatus Status
        {
            get { return m_InternalServiceController.Status; }
        }

        public string ServiceName
        {
            get
            {
                string name = string.Empty;
                try
                {
                    // Reading the name may throw if the service is not found; the exception is
                    // swallowed and an empty string is returned instead.
                    name = m_InternalServiceController.ServiceName;
                }
                catch (Exception)
                {
                }
                return name;
            }

            set
            {
                try
                {
                    // A failed rename of the target is ignored, and the previous name stays in
                    // force.
                    m_InternalServiceController.ServiceName = value;
                }
                catch (Exception)
                {
                }
            }
        }

        public string DisplayName
        {
            get
            {
                string name = string.Empty;
                try
                {
                    // Looking up the display name may throw for an unknown service, and then the
                    // result is empty.
                    name = m_InternalServiceController.DisplayName;
                }
                catch (Exception)
                {
                }
                return name;
            }

            set
            {
                try
                {
                    m_InternalServiceController.DisplayName = value;
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Restart the Windows Service using the service control manager.  When stopping the service, this function
        /// will block unless the underlying service has correctly IMPLEMENTED the OnStop() virtual method
        /// </summary>
        public void Restart()
        {
            // only stop the service if it is running - otherwise just start it.  This means
            // that we can call Restart() even if the service is stopped and it will still work
            if (m_InternalServiceController.Status == ServiceControllerStatus.Running)
            {
                // some Windows Services are not implementing OnStop properly and blocking . . .
                m_InternalServiceController.Stop();
                // This waits with no timeout, so Restart blocks for as long as the service takes
                // to stop.
                m_InternalServiceController.WaitForStatus(ServiceControllerStatus.Stopped);
            }

            // The status is read again because the stop above may have changed it; a service that
            // is starting or pausing is left untouched.
            if (m_InternalServiceController.Status == ServiceControllerStatus.Stopped)
            {
                m_InternalServiceController.Start();
                // Like the stop above, this wait has no timeout.
                m_InternalServiceController.WaitForStatus(ServiceControllerStatus.Running);
            }

        }

        /// <summary>
        /// Stop the Windows Service using the service control manager.
        /// </summary>
        public void Stop()
        {
            m_InternalServiceController.Stop();
        }

        /// <summary>
        /// Start the Windows Service using the service control manager.
        /// </summary>
        public void Start()
        {
            m_InternalServiceController.Start();
        }

        /// <summary>
        /// Causes the Service Control Manager to retrieve the property value from the Windows Service.
        /// </summary>
        public void Refresh()
        {
            m_InternalServiceController.Refresh();
        }

        // Inherited from .Net framework - only available for services IMPLEMENTED
        // to support PAUSE and CONTINUE
        public void Pause()
        {
            m_InternalServiceController.Pause();
        }

        // Inherited from .Net framework - only available for services IMPLEMENTED
        // to support PAUSE and CONTINUE
        public void Continue()
        {
            m_InternalServiceController.Continue();
        }

        // Inherited from .Net framework - waits for a service to change it's execution status as requested.
        public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
        {
            m_InternalServiceController.WaitForStatus(desiredStatus, timeout);
        }

        public void WaitForStatus(ServiceControllerStatus desiredStatus)
        {
            m_InternalServiceController.WaitForStatus(desiredStatus);
        }

        /// <summary>
        /// Gets a value indicating whether the service can be paused and resumed.  In order to determine
        /// the status the running service underlying this wrapped object, make sure to call Refresh() prior
        /// to calling CanPauseAndContinue.
        /// </summary>
        /// <returns>true if the service can be paused and resumed, otherwise false.</returns>
        public bool CanPauseAndContinue
        {
            // This value can be stale until Refresh is called.
            get { return m_InternalServiceController.CanPauseAndContinue; }
        }


        #endregion

    }
}
