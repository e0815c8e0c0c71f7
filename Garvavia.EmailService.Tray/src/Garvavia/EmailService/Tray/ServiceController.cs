/*
 * Implements IServiceController by hosting the Framework email engine inside this process.
 * Construction starts the engine at once. Start creates a fresh engine, gives it a start message
 * carrying the version, and makes sure the event source exists in the Application log. It then
 * calls OnStart with a new log and marks the status Running. Stop calls OnStop, disposes the log
 * and marks the status Stopped. Restart, Pause and Continue are built from these two calls, and
 * Status reports only the local flag.
 */
using System.Diagnostics;
using System.ServiceProcess;

namespace Garvavia.EmailService.Tray
{
	public class ServiceController : Garvavia.ComponentServices.IServiceController
	{
		private Framework.EmailServiceController m_Controller;
		private EventLog m_MainLog;
		private string m_ServiceName = "Garvavia Mail Service";
		private string m_StartupPath = "";
		private ServiceControllerStatus m_Status = ServiceControllerStatus.Stopped;

		public ServiceController(string startUpPath)
		{
			m_StartupPath = startUpPath;
			// Assigning this controller therefore launches the engine immediately.
			Start();
		}

		public string ServiceName
		{
			get { return m_ServiceName; }
		}

		bool Garvavia.ComponentServices.IServiceController.CanPauseAndContinue
		{
			get { return false; }
		}

		ServiceControllerStatus Garvavia.ComponentServices.IServiceController.Status
		{
			get { return m_Status; }
		}

		public void WaitForStatus(ServiceControllerStatus desiredStatus, System.TimeSpan timeout)
		{
		}

		public void WaitForStatus(ServiceControllerStatus desiredStatus)
		{
		}

		public void Restart()
		{
			Stop();
			Start();
		}

		public void Stop()
		{
			if (m_Controller != null)
				m_Controller.OnStop();
			// The stopped engine's event log is released; Start opens a new one.
			if (m_MainLog != null)
				m_MainLog.Dispose();
			m_Status = ServiceControllerStatus.Stopped;
		}

		public void Start()
		{
			m_Controller = new Framework.EmailServiceController();

			try
			{
				// A failure reading the version is ignored and the engine keeps its default start
				// message.
				string version = Framework.EmailServiceController.GetVersionInformation(m_StartupPath);

				if (string.IsNullOrWhiteSpace(version) == false)
				{
					m_Controller.ServiceStartMessage = string.Format("Service Started ({0})", version);
				}
			}
			catch { }

			string evtSourceName = "Garvavia Mail Service v12";
			string evtLogName = "Application";

			// Creating an event source needs administrative rights; if it fails, the exception
			// leaves Start before the status changes.
			if (EventLog.SourceExists(evtSourceName) == false)
			{
				EventLog.CreateEventSource(evtSourceName, evtLogName);
			}

			// "." names the local machine.
			m_MainLog = new EventLog(evtLogName, ".", evtSourceName);
			m_Controller.OnStart(m_StartupPath, m_MainLog);
			m_Status = ServiceControllerStatus.Running;
		}

		public void Refresh()
		{
		}

		public void Pause()
		{
			// Pause is a full stop, matching CanPauseAndContinue returning false.
			Stop();
		}

		public void Continue()
		{
			Start();
		}

		public bool IsInstalled()
		{
			// Always reports installed, so the uninstalled tray state is never shown for this
			// controller.
			return true;
		}
	}
}
