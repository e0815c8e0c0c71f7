using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.ServiceProcess;
using System.Windows.Forms;
using Garvavia.ComponentServices;
using Garvavia.GUI.ComponentServices;
using Xunit;

namespace Garvavia.Tests {
	public class ServiceControlsTests {
		class FakeServiceController : IServiceController {
			public bool Installed = true;
			public int RestartCalls;
			public ServiceControllerStatus Status { get; set; }
			public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout) { }
			public void WaitForStatus(ServiceControllerStatus desiredStatus) { }
			public void Restart() { RestartCalls++; }
			public void Stop() { }
			public void Start() { }
			public void Refresh() { }
			public void Pause() { }
			public void Continue() { }
			public bool IsInstalled() { return Installed; }
			public bool CanPauseAndContinue { get { return false; } }
			public string ServiceName { get { return "Fake"; } }
		}

		[Fact]
		public void TrayIconFollowsTheController() {
			var controller = new FakeServiceController { Status = ServiceControllerStatus.Running };
			var runningMenu = new ContextMenu();
			var uninstalledMenu = new ContextMenu();
			using (var tray = new ServiceTrayIcon {
				ServiceController = controller, IntervalToCheckStatus = 10, Text = "Mail Service",
				ServiceRunningIcon = SystemIcons.Information, ServiceStoppedIcon = SystemIcons.Warning, ServiceUninstalledIcon = SystemIcons.Error,
				RunningTrayMenu = runningMenu, DisabledTrayMenu = new ContextMenu(), UninstalledTrayMenu = uninstalledMenu }) {
				var notifyIcon = (NotifyIcon)typeof(ServiceTrayIcon).GetField("TrayNotifyIcon", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tray);

				tray.Enabled = true;
				Assert.Same(SystemIcons.Information, notifyIcon.Icon);
				Assert.Same(runningMenu, notifyIcon.ContextMenu);
				Assert.Equal("Mail Service", notifyIcon.Text);

				// The uninstalled state arrives through the timer.
				controller.Installed = false;
				var clock = Stopwatch.StartNew();
				while (notifyIcon.ContextMenu != uninstalledMenu && clock.ElapsedMilliseconds < 5000)
					Application.DoEvents();
				Assert.Same(uninstalledMenu, notifyIcon.ContextMenu);
				Assert.Same(SystemIcons.Error, notifyIcon.Icon);

				tray.RestartService();
				Assert.Equal(1, controller.RestartCalls);
				tray.Enabled = false;
			}
		}

		[Fact]
		public void SettingsControlShowsNotInstalled() {
			using (var form = new Form())
			using (var control = new ServiceSettingsControl()) {
				form.Controls.Add(control);
				control.Controller = new ServiceControllerEx("Some Service");
				form.Show();
				Application.DoEvents();
				Assert.Equal("Not installed", control.Controls.Find("ServiceStatusLabel", true)[0].Text);
				Assert.False(control.Controls.Find("StartButton", true)[0].Enabled);
				form.Close();
			}
		}
	}
}
