using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garvavia.ComponentServices;
using ServiceControllerStatus = System.ServiceProcess.ServiceControllerStatus;

namespace Garvavia.GUI.ComponentServices
{
	/// <summary>
	/// A tray icon that watches a service. While enabled it checks the service every
	/// <see cref="IntervalToCheckStatus"/> milliseconds and shows the icon and menu that match its
	/// state: running, stopped (any other state) or not installed.
	/// </summary>
	public class ServiceTrayIcon : Component
	{
		/// <summary>
		/// The controller handed in through <see cref="ServiceController"/>; null if none was.
		/// </summary>
		private IServiceController m_ServiceController;

		/// <summary>
		/// Made from <see cref="ServiceName"/> on first use when no controller was handed in, and
		/// dropped again when the name changes.
		/// </summary>
		private ServiceControllerEx m_NamedServiceController;

		private string m_ServiceName = string.Empty;

		private Icon m_ServiceRunningIcon;
		private Icon m_ServiceStoppedIcon;
		private Icon m_ServiceUninstalledIcon;

		private ContextMenu m_RunningTrayMenu;
		private ContextMenu m_DisabledTrayMenu;
		private ContextMenu m_UninstalledTrayMenu;

		public ServiceTrayIcon()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Turns the status checks on and off. Enabling checks the status at once, so the icon
		/// does not wait a whole interval to appear; disabling leaves the icon as it is.
		/// </summary>
		public bool Enabled
		{
			get { return StatusTimer.Enabled; }
			set
			{
				StatusTimer.Enabled = value;
				if (value)
					CheckServiceStatus();
			}
		}

		public bool Visible
		{
			get { return TrayNotifyIcon.Visible; }
			set { TrayNotifyIcon.Visible = value; }
		}

		/// <summary>
		/// The tooltip of the tray icon.
		/// </summary>
		public string Text
		{
			get { return TrayNotifyIcon.Text; }
			set { TrayNotifyIcon.Text = value; }
		}

		/// <summary>
		/// Time between two status checks, in milliseconds.
		/// </summary>
		public int IntervalToCheckStatus
		{
			get { return StatusTimer.Interval; }
			set { StatusTimer.Interval = value; }
		}

		/// <summary>
		/// The name of the service to watch. It is used only when no <see cref="ServiceController"/>
		/// has been handed in.
		/// </summary>
		public string ServiceName
		{
			get { return m_ServiceName; }
			set
			{
				m_ServiceName = value;
				m_NamedServiceController = null;
			}
		}

		public Icon ServiceRunningIcon
		{
			get { return m_ServiceRunningIcon; }
			set { m_ServiceRunningIcon = value; }
		}

		public Icon ServiceStoppedIcon
		{
			get { return m_ServiceStoppedIcon; }
			set { m_ServiceStoppedIcon = value; }
		}

		public Icon ServiceUninstalledIcon
		{
			get { return m_ServiceUninstalledIcon; }
			set { m_ServiceUninstalledIcon = value; }
		}

		public ContextMenu RunningTrayMenu
		{
			get { return m_RunningTrayMenu; }
			set { m_RunningTrayMenu = value; }
		}

		/// <summary>
		/// Shown while the service is installed but not running.
		/// </summary>
		public ContextMenu DisabledTrayMenu
		{
			get { return m_DisabledTrayMenu; }
			set { m_DisabledTrayMenu = value; }
		}

		public ContextMenu UninstalledTrayMenu
		{
			get { return m_UninstalledTrayMenu; }
			set { m_UninstalledTrayMenu = value; }
		}

		/// <summary>
		/// The controller the icon watches. Without one, a <see cref="ServiceControllerEx"/> for
		/// <see cref="ServiceName"/> is used.
		/// </summary>
		public IServiceController ServiceController
		{
			get { return m_ServiceController; }
			set { m_ServiceController = value; }
		}

		/// <summary>
		/// Restarts the service through the controller. Exceptions from the controller are passed
		/// on to the caller.
		/// </summary>
		public void RestartService()
		{
			CurrentServiceController.Restart();
		}

		private IServiceController CurrentServiceController
		{
			get
			{
				if (m_ServiceController != null)
					return m_ServiceController;

				if (m_NamedServiceController == null)
					m_NamedServiceController = new ServiceControllerEx(m_ServiceName);

				return m_NamedServiceController;
			}
		}

		/// <summary>
		/// Shows the icon and menu for the current service state. The status is read only for an
		/// installed service, and Refresh is called first because the controller caches it.
		/// </summary>
		private void CheckServiceStatus()
		{
			IServiceController controller = CurrentServiceController;

			if (!controller.IsInstalled())
			{
				ShowStatus(m_ServiceUninstalledIcon, m_UninstalledTrayMenu);
				return;
			}

			controller.Refresh();

			if (controller.Status == ServiceControllerStatus.Running)
				ShowStatus(m_ServiceRunningIcon, m_RunningTrayMenu);
			else
				ShowStatus(m_ServiceStoppedIcon, m_DisabledTrayMenu);
		}

		private void ShowStatus(Icon icon, ContextMenu menu)
		{
			TrayNotifyIcon.Icon = icon;
			TrayNotifyIcon.ContextMenu = menu;
		}

		private void StatusTimer_Tick(object sender, EventArgs e)
		{
			CheckServiceStatus();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.NotifyIcon TrayNotifyIcon;
		private System.Windows.Forms.Timer StatusTimer;

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.TrayNotifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
			this.StatusTimer = new System.Windows.Forms.Timer(this.components);
			// 
			// TrayNotifyIcon
			// 
			this.TrayNotifyIcon.Visible = true;
			// 
			// StatusTimer
			// 
			this.StatusTimer.Interval = 1000;
			this.StatusTimer.Tick += new System.EventHandler(this.StatusTimer_Tick);
		}
		#endregion
	}
}
