/*
 * Runs the SQL plug-in's terminal against a ScriptedDatabase. Each query the terminal enqueues is
 * recorded and answered at once by a script, which pushes rows back through the terminal's
 * response queue. Run builds the device settings, connects, waits until a predicate on the sent
 * mails holds or the time runs out, then disconnects and joins. The tests cover trigger handling,
 * template filling and how device settings are stored as text.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Garvavia.EmailService.Plugins;
using Garvavia.EmailService.Plugins.Configurations;
using Garvavia.EmailService.Plugins.Database;
using SQLComponent.Configurations;
using Xunit;

namespace Garvavia.Tests {
	/// <summary>
	/// The SQL plug-in's job through PollBasedTerminal, with a query channel of the test's own that
	/// answers each query from a script.
	/// </summary>
	public class PluginTests {

		private class ScriptedDatabase : IDatabaseProcessor {
			public ITerminal Terminal;
			public Func<string, List<List<string>>> Answer;
			public readonly List<string> Queries = new List<string>();

			/// <summary>
			/// The answer goes back synchronously inside EnqueueQuery. Queries is locked because
			/// the terminal, not the test, calls this.
			/// </summary>
			public void EnqueueQuery(uint machineID, int queryID, string query) {
				lock (Queries)
					Queries.Add(query);
				Terminal.EnqueueDatabaseResponse(queryID, Answer(query));
			}
		}

		private static List<List<string>> Rows(params string[][] rows) {
			var list = new List<List<string>>();
			foreach (var row in rows)
				list.Add(new List<string>(row));
			return list;
		}

		/// <summary>
		/// Runs a SQL terminal until it mails or the time is up; returns the mails it sent.
		/// </summary>
		private static List<IEmail> Run(ScriptedDatabase database, string dataQuery, uint pollSpeed, int milliseconds, Func<List<IEmail>, bool> done, string body = @"First \Value1, second \Row2Column1, missing \Value9") {
			var config = new DeviceConfiguration { DeviceName = "Press1", Protocol = "SQL" };
			var sql = new SQLConfig(ref config) { TriggerQuery = "select state from t", DataQuery = dataQuery, PollSpeed = pollSpeed };
			sql.Email.To = "ops@example.com";
			sql.Email.Subject = "Alert";
			sql.Email.Body = body;

			var mails = new List<IEmail>();
			ITerminal terminal = ((IPluginFactory)new SQLComponent.PluginFactory()).GetTerminal();
			terminal.SendEmail += (s, e) => { lock (mails) mails.Add(e.Message); };
			database.Terminal = terminal;
			Assert.True(terminal.LoadSettings(config, database, 3));
			Assert.True(terminal.Connect());
			var deadline = DateTime.Now.AddMilliseconds(milliseconds);
			while (DateTime.Now < deadline) {
				// The mails list is locked while done inspects it, since the SendEmail handler
				// adds to it from the terminal's side.
				lock (mails)
					if (done(mails))
						break;
				Thread.Sleep(20);
			}
			// Disconnect and then JoinWait must succeed, so no terminal work outlives the test.
			terminal.Disconnect();
			Assert.True(terminal.JoinWait());
			return mails;
		}

		[Fact]
		public void ChangedTriggerRunsTheDataQueryAndMailsTheFilledTemplate() {
			var database = new ScriptedDatabase {
				Answer = q => q.StartsWith("select state") ? Rows(new[] { "1" }) : Rows(new[] { "a", "b" }, new[] { "c" })
			};
			// A poll speed of 3600 allows no second poll within five seconds, so the single mail
			// comes from the first trigger reading.
			var mails = Run(database, "select * from data", 3600, 5000, m => m.Count > 0);

			var mail = Assert.Single(mails);
			Assert.Equal("ops@example.com", mail.To);
			Assert.Equal("Alert", mail.Subject);
			// \Value1 is the first value of row one and \Row2Column1 is the first cell of row two.
			// \Value9 has no ninth value, so it stays as written.
			Assert.Equal(@"First a, second c, missing \Value9", mail.Body);
			Assert.Equal(new[] { "select state from t", "select * from data" }, database.Queries);

			// A tenth value or column is not read as the first one followed by a digit.
			var wide = new ScriptedDatabase {
				Answer = q => q.StartsWith("select state") ? Rows(new[] { "1" }) : Rows("a b c d e f g h i j".Split(' '))
			};
			mail = Assert.Single(Run(wide, "select * from data", 3600, 5000, m => m.Count > 0, @"\Value1 \Value10 \Row1Column10 \Value11"));
			// From the ten values a to j, \Value1 is a, while \Value10 and \Row1Column10 are both
			// j. \Value11 has no value and is left unchanged.
			Assert.Equal(@"a j j \Value11", mail.Body);
		}

		[Fact]
		public void UnchangedEmptyOrFalseTriggerSendsNothing() {
			// Of the three trigger answers, only '7' mails, and only once. No rows and 'False'
			// send nothing.
			foreach (var trigger in new[] { Rows(new[] { "7" }), Rows(), Rows(new[] { "False" }) }) {
				var database = new ScriptedDatabase { Answer = q => q.StartsWith("select state") ? trigger : Rows(new[] { "x" }) };
				// Polls every second; an unchanged trigger mails only after its first change.
				var mails = Run(database, "select * from data", 1, 2500, m => false);
				Assert.Equal(trigger.Count == 1 && trigger[0][0] == "7" ? 1 : 0, mails.Count);
				// At least two trigger polls show the terminal kept polling through the 2.5
				// seconds.
				Assert.True(database.Queries.FindAll(q => q == "select state from t").Count >= 2);
			}
		}

		[Fact]
		public void EmptyDataQueryMailsTheTemplateAsWritten() {
			var database = new ScriptedDatabase { Answer = q => Rows(new[] { "1" }) };
			// A blank data query is never sent, so only the trigger query is recorded and the
			// placeholders stay unfilled.
			var mails = Run(database, "  ", 3600, 5000, m => m.Count > 0);

			Assert.Equal(@"First \Value1, second \Row2Column1, missing \Value9", Assert.Single(mails).Body);
			Assert.Single(database.Queries);
		}

		[Fact]
		public void DeviceConfigurationStoresDefaultsAndConvertsThroughText() {
			var config = new DeviceConfiguration { DeviceName = "Press1" };
			// Building SQLConfig writes its defaults into the configuration, so PollSpeed 10 is
			// also stored as the text '10'.
			Assert.Equal(10u, new SQLConfig(ref config).PollSpeed);
			Assert.Equal("10", config["PollSpeed"]);

			config["Count"] = "12";
			Assert.Equal(12, config.GetInt("Count", 5));
			// Between bounds 1 and 10 the stored 12 is out of range, so the default 5 comes back.
			// Non-numeric text also falls back to the default.
			Assert.Equal(5, config.GetInt("Count", 5, 1, 10));
			config["Count"] = "twelve";
			Assert.Equal(5, config.GetInt("Count", 5));
			Assert.True(config.GetBool("Flag", true));
			// A missing key returns the given default bit index, and 'b6' reads as 6.
			Assert.Equal(3, config.GetBitIndexForByte("Bit", 3));
			config["Bit"] = "b6";
			Assert.Equal(6, config.GetBitIndexForByte("Bit"));
			Assert.EndsWith("Press1.log", config.LogPath);
			Assert.Equal(new Uri("http://localhost/"), config.GetAddress("Host", null));
		}

		[Fact]
		public void NotesAndQueriesAreStoredOnOneLine() {
			var config = new DeviceConfiguration();
			config.Notes = "line [1]\r\nx=\"y\"";
			// Line breaks, brackets, '=' and quotes become backslash words, so the note fits on
			// one settings line. Reading Notes reverses the change.
			Assert.Equal(@"line \lbrace1\rbrace\ret\newlx\eq\qouy\qou", config["Notes"]);
			Assert.Equal("line [1]\r\nx=\"y\"", config.Notes);

			var sql = new SQLConfig(ref config) { TriggerQuery = "select 1\r\nfrom t", DataQuery = "select *\nfrom d" };
			// Queries use another escape: each CR and each LF becomes a backslash followed by its
			// character code, 13 or 10.
			Assert.Equal(@"select 1\13\10from t", config["TriggerQuery"]);
			Assert.Equal(@"select *\10from d", config["DataQuery"]);
			Assert.Equal("select 1\r\nfrom t", sql.TriggerQuery);

			// The clone reads back the same note, so the escaped text carries over.
			var clone = (DeviceConfiguration)config.Clone();
			Assert.Equal(config.Notes, clone.Notes);
		}
	}
}
