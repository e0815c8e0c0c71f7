/*
 * Keeps a hidden form alive to host a ServiceTrayIcon that shows the mail service's state in the
 * notification area. The form's Load handler hides the form and sets up the icon's name, state
 * icons and check interval. It then builds the menus for the running, disabled and uninstalled
 * states and sets the tooltip from the installed version. Only after that does it enable the icon.
 * Closing the form disables and hides the icon. The ServiceController property passes straight
 * through to the icon, so a caller can replace the controller before the form runs.
 */
using Garvavia.GUI.ComponentServices;

namespace Garvavia.EmailService.Tray
{
	public class MailServiceTrayForm : System.Windows.Forms.Form
	{
		private ServiceTrayIcon m_GarvaviaMailServiceTrayIcon;

		public Garvavia.ComponentServices.IServiceController ServiceController
		{
			get { return m_GarvaviaMailServiceTrayIcon.ServiceController; }
			set { m_GarvaviaMailServiceTrayIcon.ServiceController = value; }
		}

		public MailServiceTrayForm()
		{
			InitializeComponent();
		}

		#region Load

		private void LoadGarvaviaMailServiceTrayIcon()
		{
			// The icon is kept disabled while it is configured and is only enabled at the end of
			// the Load handler.
			m_GarvaviaMailServiceTrayIcon.Enabled = false;
			// Overrides the 100 set in InitializeComponent.
			m_GarvaviaMailServiceTrayIcon.IntervalToCheckStatus = 1000;
			m_GarvaviaMailServiceTrayIcon.ServiceName = "Garvavia Mail Service v12";
			m_GarvaviaMailServiceTrayIcon.ServiceRunningIcon = Resources.pemail;
			m_GarvaviaMailServiceTrayIcon.ServiceStoppedIcon = Resources.pemail___stopped;
			m_GarvaviaMailServiceTrayIcon.ServiceUninstalledIcon = Resources.pemail___stopped;
			// Default text that LoadTrayToolTipText replaces when a version string is found.
			m_GarvaviaMailServiceTrayIcon.Text = "Garvavia Mail Service is not installed.";
		}

		private void LoadTrayToolTipText()
		{
			try
			{
				string version = Framework.EmailServiceController.GetVersionInformation(System.Windows.Forms.Application.StartupPath);

				// An empty or whitespace version counts as not installed; any exception leaves the
				// default text from LoadGarvaviaMailServiceTrayIcon.
				if (string.IsNullOrWhiteSpace(version) == true)
				{
					m_GarvaviaMailServiceTrayIcon.Text = "Garvavia Mail Service is not installed.";
				}
				else
				{
					m_GarvaviaMailServiceTrayIcon.Text = "Garvavia Mail Service - " + version;
				}
			}
			catch { }
		}

		private void LoadTrayMenuItems()
		{
			m_GarvaviaMailServiceTrayIcon.RunningTrayMenu = new System.Windows.Forms.ContextMenu();
			m_GarvaviaMailServiceTrayIcon.DisabledTrayMenu = new System.Windows.Forms.ContextMenu();
			m_GarvaviaMailServiceTrayIcon.UninstalledTrayMenu = new System.Windows.Forms.ContextMenu();
			System.Windows.Forms.MenuItem restartServiceMenu = new System.Windows.Forms.MenuItem("Restart", new System.EventHandler(OnRestartService));
			m_GarvaviaMailServiceTrayIcon.RunningTrayMenu.MenuItems.Add(restartServiceMenu);
			// The disabled state reuses the running menu instance, so the menu created for it
			// above is dropped and both states offer Restart.
			m_GarvaviaMailServiceTrayIcon.DisabledTrayMenu = m_GarvaviaMailServiceTrayIcon.RunningTrayMenu;
			// Has no click handler, so it only shows the text.
			System.Windows.Forms.MenuItem notInstalledMenu = new System.Windows.Forms.MenuItem("Garvavia Mail Service is not installed");
			notInstalledMenu.Enabled = true;
			m_GarvaviaMailServiceTrayIcon.UninstalledTrayMenu.MenuItems.Add(notInstalledMenu);
		}

		#endregion Load

		#region Events

		private void OnRestartService(object sender, System.EventArgs e)
		{
			try
			{
				m_GarvaviaMailServiceTrayIcon.RestartService();
			}
			catch
			{
				// Every exception from RestartService, whatever its cause, produces this same
				// permission message.
				System.Windows.Forms.MessageBox.Show("Because of the security settings of this computer, restarting the service can only be done from the windows service application.", "Permission Error");
			}
		}

		private void MailServiceTrayForm_Load(object sender, System.EventArgs e)
		{
			Visible = false;
			ShowInTaskbar = false;
			LoadGarvaviaMailServiceTrayIcon();
			LoadTrayMenuItems();
			// Runs after the icon setup so its text overwrites the default tooltip.
			LoadTrayToolTipText();
			m_GarvaviaMailServiceTrayIcon.Enabled = true;
		}

		private void MailServiceTrayForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			m_GarvaviaMailServiceTrayIcon.Enabled = false;
			m_GarvaviaMailServiceTrayIcon.Visible = false;
		}

		#endregion Events

		#region InitializeComponent

		private void InitializeComponent()
		{
			m_GarvaviaMailServiceTrayIcon = new ServiceTrayIcon();
			this.SuspendLayout();
			//m_GarvaviaMailServiceTrayIcon
			m_GarvaviaMailServiceTrayIcon.Enabled = false;
			m_GarvaviaMailServiceTrayIcon.IntervalToCheckStatus = 100;
			m_GarvaviaMailServiceTrayIcon.ServiceName = "";
			m_GarvaviaMailServiceTrayIcon.ServiceRunningIcon = null;
			m_GarvaviaMailServiceTrayIcon.ServiceStoppedIcon = null;
			m_GarvaviaMailServiceTrayIcon.ServiceUninstalledIcon = null;
			m_GarvaviaMailServiceTrayIcon.Text = "";
			//MailServiceTrayForm
			ClientSize = new System.Drawing.Size(284, 262);
			Name = "MailServiceTrayForm";
			FormClosed += new System.Windows.Forms.FormClosedEventHandler(MailServiceTrayForm_FormClosed);
			Load += new System.EventHandler(MailServiceTrayForm_Load);
			this.ResumeLayout(false);
		}

		#endregion InitializeComponent
	}
}
