/*
 * Tests the log sinks behind ISubLog: file, string, event-raising and named-pipe logs, the
 * MultiLog fan-out and the keyed LogSystem registry. Each sink is written through the interface.
 * The result is read back from the file, from the Content string or from the EntryReceived event.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Garvavia.Logging;
using Xunit;

namespace Garvavia.Tests {
	public class LoggingTests {
		[Fact]
		public void FileLog_CreatesFolderAndFileThenAppendsTimestampedLines() {
			using (var temp = new TempFolder()) {
				// Two missing folder levels show that FileLog creates the whole directory chain
				// before its first write.
				string path = Path.Combine(temp.Path, "logs", "day", "service.log");
				ISubLog log = new FileLog(path);
				log.WriteEntry("first");
				// An exception entry is written as its message, so its line ends like a plain text
				// entry.
				log.WriteEntry(new InvalidOperationException("second"));

				string[] lines = File.ReadAllLines(path);
				Assert.EndsWith(" - first", lines[0]);
				Assert.EndsWith(" - second", lines[1]);
			}
		}

		[Fact]
		public void FileLog_UnwritablePathIsReportedAndEntriesAreDropped() {
			using (var temp = new TempFolder()) {
				// A path that names a folder makes every write fail. WriteEntry must still return
				// without throwing.
				ISubLog log = new FileLog(temp.Path); // a folder, not a file
				Assert.False(log.CheckLogIsWritable());
				log.WriteEntry("lost");
			}
		}

		[Fact]
		public void MultiLog_FansOutToEverySinkAndIsWritableOnlyIfAllAre() {
			ISubLog first = new StringLog(), second = new StringLog();
			var events = new EventableLog();
			var multi = new MultiLog { Logs = new List<ISubLog> { first, second, events } };
			// The EventableLog has no subscriber yet, so it is not writable. MultiLog needs every
			// sink writable, so it reports false.
			Assert.False(multi.CheckLogIsWritable());

			var received = new List<string>();
			events.EntryReceived += (s, e) => received.Add(e.Message);
			Assert.True(multi.CheckLogIsWritable());
			multi.WriteEntry("hello", EventLogEntryType.Information);

			Assert.Equal("hello" + Environment.NewLine, ((StringLog)first).Content);
			Assert.Equal("hello" + Environment.NewLine, ((StringLog)second).Content);
			Assert.Equal(new[] { "hello" }, received);
		}

		[Theory]
		[InlineData(EventLogEntryType.Error, "Error")]
		[InlineData(EventLogEntryType.Information, "Info")]
		[InlineData(EventLogEntryType.Warning, "Warning")]
		[InlineData(EventLogEntryType.SuccessAudit, "Success")]
		[InlineData(EventLogEntryType.FailureAudit, "Failure")]
		[InlineData((EventLogEntryType)0, null)]
		public void EventableLog_MapsEntryTypeToSeverity(EventLogEntryType type, string severity) {
			var log = new EventableLog();
			LogEventArgs received = null;
			log.EntryReceived += (s, e) => received = e;
			log.WriteEntry("m", type);
			Assert.Equal("m", received.Message);
			Assert.Equal(severity, received.Severity);
		}

		[Fact]
		public void EventableLog_ExceptionEntriesAreAlwaysErrors() {
			var log = new EventableLog();
			LogEventArgs received = null;
			log.EntryReceived += (s, e) => received = e;
			log.WriteEntry(new Exception("bad"), EventLogEntryType.Information);
			Assert.Equal("Error", received.Severity);
			// The entry carries the exception message followed by CRLF. The assertion allows
			// further text after it.
			Assert.StartsWith("bad\r\n", received.Message);
		}

		[Fact]
		public void NamedPipeLog_DropsTheEntryWhenNoServerListens() {
			ISubLog log = new NamedPipeLog("garvavia-tests-" + Guid.NewGuid().ToString("N"));
			// The write runs on a background thread so that a write blocking on a missing pipe
			// server cannot hang the test run. Join gives it ten seconds.
			var writer = new System.Threading.Thread(() => log.WriteEntry("lost")) { IsBackground = true };
			writer.Start();
			Assert.True(writer.Join(10000), "the write waited for a server that never came");
		}

		[Fact]
		public void LogSystem_RegisteringANameAgainReplacesTheSink() {
			var system = new LogSystem();
			ISubLog first = new StringLog(), second = new StringLog();
			system.AddLog(LogSystem.MainTextLogKey, first);
			system.AddLog(LogSystem.MainTextLogKey, second);
			// Registering a second sink under the same key replaces the first rather than adding
			// one beside it.
			Assert.Same(second, system[LogSystem.MainTextLogKey]);
			Assert.Single(system.SubLogs);
		}
	}
}
