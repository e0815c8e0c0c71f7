/*
 * Checks that the service GUI components follow their IServiceController: the tray icon's icon,
 * menu and text; the settings control's status label and start button; the status-changing form's
 * lifetime; and the event log viewer's selected log. Tests that wait on timers or background work
 * pump messages with Application.DoEvents in loops that give up after a few seconds, so a stalled
 * component shows up as a failed assertion rather than a hung run. The tray and form tests use an
 * in-memory controller whose status, install flag and wait the test sets.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;
using Garvavia.ComponentServices;
using Garvavia.GUI.ComponentServices;
using Xunit;

namespace Garvavia.Tests {
	public class ServiceControlsTests {
		/// <summary>
		/// Controller driven entirely by the test: Status is settable, IsInstalled returns the
		/// Installed field, Restart only counts calls, and every other command does nothing.
		/// </summary>
		class FakeServiceController : IServiceController {
			public bool Installed = true;
			public int RestartCalls;
			public ManualResetEvent StatusReached;
			public ServiceControllerStatus Status { get; set; }
			public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout) { }
			/// <summary>
			/// Blocks until StatusReached is set, for at most 3000 ms, and returns at once when it
			/// is null; this is what keeps the status-changing form open until the test releases
			/// it.
			/// </summary>
			public void WaitForStatus(ServiceControllerStatus desiredStatus) { StatusReached?.WaitOne(3000); }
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
				// TrayNotifyIcon is private, so reflection reads it to check what the tray
				// actually shows; renaming that field breaks this test at run time, not at compile
				// time.
				var notifyIcon = (NotifyIcon)typeof(ServiceTrayIcon).GetField("TrayNotifyIcon", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tray);

				// These asserts run with no message pumping, so enabling has to apply the running
				// state straight away.
				tray.Enabled = true;
				Assert.Same(SystemIcons.Information, notifyIcon.Icon);
				Assert.Same(runningMenu, notifyIcon.ContextMenu);
				Assert.Equal("Mail Service", notifyIcon.Text);

				// The uninstalled state arrives through the timer.
				controller.Installed = false;
				var clock = Stopwatch.StartNew();
				// DoEvents pumps messages so the tray's periodic status check can run and notice
				// IsInstalled turning false; after 5 s the loop ends and the assertion below
				// reports the failure.
				while (notifyIcon.ContextMenu != uninstalledMenu && clock.ElapsedMilliseconds < 5000)
					Application.DoEvents();
				Assert.Same(uninstalledMenu, notifyIcon.ContextMenu);
				Assert.Same(SystemIcons.Error, notifyIcon.Icon);

				// Even though the controller now reports uninstalled, RestartService is expected
				// to pass through to it exactly once.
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
				// The test expects no service of this name to be installed on the machine it runs
				// on.
				control.Controller = new ServiceControllerEx("Some Service");
				form.Show();
				Application.DoEvents();
				Assert.Equal("Not installed", control.Controls.Find("ServiceStatusLabel", true)[0].Text);
				Assert.False(control.Controls.Find("StartButton", true)[0].Enabled);
				form.Close();
			}
		}

		[Fact]
		public void StatusChangingFormShowsWhileTheServiceChanges() {
			var controller = new FakeServiceController { StatusReached = new ManualResetEvent(false) };
			using (var form = new ServiceStatusChangingForm("Starting the service", "Mail Service", controller)) {
				// Start on this controller does nothing, so the form stays up only as long as
				// WaitForStatus blocks.
				form.WaitCall = controller.Start;
				var bar = (ProgressBar)form.Controls.Find("DummyProgressBar", true)[0];
				form.Show();
				var clock = Stopwatch.StartNew();
				// Waits up to 2 s for the progress bar to leave zero, which shows the form is
				// animating while the wait is still blocked.
				while (bar.Value == 0 && clock.ElapsedMilliseconds < 2000)
					Application.DoEvents();
				// Up, and its bar moving, until the service reaches the state.
				Assert.True(form.Visible);
				Assert.NotEqual(0, bar.Value);
				// Releasing the event lets WaitForStatus return; the form is then expected to hide
				// within the 5 s counted from the same clock.
				controller.StatusReached.Set();
				while (form.Visible && clock.ElapsedMilliseconds < 5000)
					Application.DoEvents();
				Assert.False(form.Visible);
			}
		}

		[Fact]
		public void EventLogViewerListsTheLogSelectedLast() {
			// Saved so the finally block can restore it and later tests see the environment
			// unchanged.
			string previous = Environment.GetEnvironmentVariable("MONO_EVENTLOG_TYPE");
			using (var folder = new TempFolder())
			using (var form = new Form())
			using (var viewer = new EventLogViewer()) {
				try {
					// Points the event log at a local store inside the temp folder, so both
					// entries below are written there and the folder's disposal removes them.
					Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + folder.Path);
					EventLog.WriteEntry("Garvavia Tests One", "First source entry", EventLogEntryType.Information);
					EventLog.WriteEntry("Garvavia Tests Two", "Second source entry", EventLogEntryType.Information);
					form.Controls.Add(viewer);
					var list = viewer.Controls.OfType<ListView>().Single();
					var worker = (BackgroundWorker)typeof(EventLogViewer).GetField("EventLogBackgroundWorker", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(viewer);
					// Pumps messages for at least 500 ms, then for as long as the viewer's worker
					// is busy, up to 5 s in total, and returns the first listed entry's text, or
					// null when the list is empty.
					Func<string> read = () => {
						var clock = Stopwatch.StartNew();
						while (clock.ElapsedMilliseconds < 500 || (worker.IsBusy && clock.ElapsedMilliseconds < 5000))
							Application.DoEvents();
						return list.Items.Count > 0 ? list.Items[0].Text : null;
					};
					// Chosen before the form shows.
					viewer.SelectLog("Garvavia Tests One");
					// The result is not checked; this only lets any work started by the selection
					// settle before the form shows.
					read();
					form.Show();
					// After Show, the list must hold the log selected earlier rather than some
					// default one.
					Assert.Equal("First source entry", read());
					viewer.SelectLog("Garvavia Tests Two");
					Assert.Equal("Second source entry", read());
				}
				finally {
					Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", previous);
				}
			}
		}
	}
}
