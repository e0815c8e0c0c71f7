/*
 * Runs the engine through the tray's in-process controller against a local SQL server holding one
 * alarms row, with settings written into a fresh folder. The first start must send one mail. A
 * restart clears the trigger state, so a second mail follows, and stop must report Stopped.
 * Afterwards service.log must hold two start lines, a stop after the first start, and a start
 * after that stop.
 */
using System.IO;
using System.Linq;
using System.ServiceProcess;
using Garvavia.ComponentServices;
using Xunit;

namespace Garvavia.Tests {
	/// <summary>
	/// The tray's in-process controller, as `simplemdc` makes it.
	/// </summary>
	public class TrayTests {

		[Fact]
		public void RestartStopsAndStartsTheEngine() {
			string folder = TestPaths.NewFolder();
			string current = Directory.GetCurrentDirectory();
			using (var server = new SqlServerStandIn(Path.Combine(folder, "mail.db"))) {
				server.Execute("create table alarms (id integer, name text, value text); insert into alarms values (1, 'Pressure', '12 bar')");
				EngineTests.WriteSettings(folder, server.ConnectionString);
				try {
					// The controller starts the engine from the built programs in TestPaths.Bin
					// and is expected to report Running straight away.
					IServiceController controller = new EmailService.Tray.ServiceController(TestPaths.Bin);
					Assert.Equal(ServiceControllerStatus.Running, controller.Status);
					Assert.True(TestPaths.WaitFor(() => EngineTests.Mails(folder).Length == 1, 20));

					controller.Restart();
					Assert.Equal(ServiceControllerStatus.Running, controller.Status);
					// The restarted engine starts from an empty trigger state, so it mails the row again.
					Assert.True(TestPaths.WaitFor(() => EngineTests.Mails(folder).Length == 2, 20));
					controller.Stop();
					Assert.Equal(ServiceControllerStatus.Stopped, controller.Status);
				}
				finally {
					// The working folder saved before the controller was created is restored even
					// when an assertion above fails.
					Directory.SetCurrentDirectory(current);
				}
				// Drops each line's prefix up to the first " - ", so a line such as "x - Service
				// Started" becomes "Service Started".
				var log = File.ReadAllLines(Path.Combine(folder, "service.log")).Select(line => line.Substring(line.IndexOf(" - ") + 3)).ToList();
				Assert.Equal(2, log.Count(line => line.StartsWith("Service Started")));
				// IndexOf matches the first whole line equal to the text, so the stop must come
				// after the first start, and the next check needs a start after that stop.
				Assert.True(log.IndexOf("Service Stopped") > log.IndexOf("Service Started"));
				Assert.True(log.FindLastIndex(line => line.StartsWith("Service Started")) > log.IndexOf("Service Stopped"));
			}
		}
	}
}
