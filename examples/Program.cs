/*
 * Runs a set of library calls in a fixed order and prints one console line per result. Main first
 * builds a temp folder of sample files, then the threading, logging and file-system helpers run,
 * with a five-second limit on the waits for the threaded parts. Address parsing, the grey image
 * and the instance check follow, then ShowControls blocks in a message loop until its own timer
 * closes the form. The temp folder is deleted last, after the file helpers and the event log
 * placed inside it are done.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Garvavia.EmailService.Plugins;
using Garvavia.GUI;
using Garvavia.GUI.ComponentServices;
using Garvavia.Logging;
using Garvavia.Threading;
using FileSystemDirectory = Garvavia.FileSystem.Directory;
using FindFilesMatcher = Garvavia.FileSystem.FindFilesMatcher;
using PathUtilities = Garvavia.FileSystem.PathUtilities;

namespace Garvavia.Examples
{
	/// <summary>
	/// Calls each library part that no program calls once, the way a caller would, and prints what
	/// comes back. The controls are shown on one form that closes itself.
	/// </summary>
	public static class Program
	{
		/// <summary>
		/// Folder with a few files for the file-system parts and the event log; deleted at the end.
		/// </summary>
		private static readonly string m_Root = Path.Combine(Path.GetTempPath(), "garvavia-examples");

		[STAThread]
		public static void Main()
		{
			// The folder gets two .txt files, one at the top and one in sub, plus a .log file, so
			// the searches and path checks below have names to work on; logo.png holds plain text,
			// not image data.
			System.IO.Directory.CreateDirectory(Path.Combine(m_Root, "sub"));
			System.IO.File.WriteAllText(Path.Combine(m_Root, "report.txt"), "report");
			System.IO.File.WriteAllText(Path.Combine(m_Root, "mail.log"), "log");
			System.IO.File.WriteAllText(Path.Combine(m_Root, "sub", "notes.txt"), "notes");
			System.IO.File.WriteAllText(Path.Combine(m_Root, "sub", "logo.png"), "not really a picture");

			ThreadingParts();
			LoggingParts();
			FileSystemParts();

			Tuple<string, uint> address = IPParser.CleanPortAndIP("localhost:25");
			Console.WriteLine("IPParser: 'localhost:25' -> {0} port {1}", address.Item1, address.Item2);

			// A 2 by 2 bitmap cleared to red has the same colour in every pixel, so pixel 0,0 of
			// the grey copy shows how pure red is mapped.
			using (Bitmap red = new Bitmap(2, 2))
			{
				using (Graphics graphics = Graphics.FromImage(red))
					graphics.Clear(Color.Red);
				using (Bitmap grey = GreyImageMethods.CreateGreyImage(red))
					Console.WriteLine("GreyImageMethods: red becomes {0}", grey.GetPixel(0, 0));
			}

			// A fresh Guid in the name keeps any other process from sharing it, so the check
			// reports on this run alone.
			CrossApplicationSignaller signaller = new CrossApplicationSignaller("Garvavia.Examples." + Guid.NewGuid());
			Console.WriteLine("CrossApplicationSignaller: IsAnotherInstance -> {0}", signaller.IsAnotherInstance());
			Console.WriteLine("CrossApplicationSignaller: SendBringToFront posts a message through user32.dll, which needs Windows; not called.");

			ShowControls();

			// Runs after ShowControls, because under Mono the event log written there lives inside
			// this folder.
			FileSystemDirectory.RecursiveDeleteAll(m_Root);
			Console.WriteLine("Directory.RecursiveDeleteAll: folder left behind -> {0}", System.IO.Directory.Exists(m_Root));
		}

		/// <summary>
		/// ConstraintBasedQueue and Consumer, ProcessElement and NamedPipeServer.
		/// </summary>
		private static void ThreadingParts()
		{
			// The predicate tests the first letter, and apple is queued before banana, so the
			// printed item shows which one the constraint let through.
			NameQueue queue = new NameQueue(name => name.StartsWith("b"));
			queue.EnqueueItem("apple");
			queue.EnqueueItem("banana");
			string taken = queue.WaitForQueuedItem();
			Console.WriteLine("ConstraintBasedQueue: constraint 'starts with b' takes {0}; {1} left", taken, queue.Count);

			// The constraint is cleared before the consumer starts, so its thread is not limited
			// by the predicate when it takes what is left.
			queue.Constraint = null;
			PrintingConsumer consumer = new PrintingConsumer(queue);
			consumer.SetupAndStartThreads();
			// Waits at most five seconds for ConsumeItem to signal; if nothing comes in time the
			// threads are shut down anyway.
			consumer.Consumed.WaitOne(5000);
			consumer.ShutDownThreads();

			ProcessElement<string> element = new ProcessElement<string>();
			ManualResetEvent processed = new ManualResetEvent(false);
			// Both handlers are attached before Start and before the item is queued, so its
			// processing cannot be missed.
			element.ProcessItem += (sender, e) => Console.WriteLine("ProcessElement: processed '{0}'", e.Item);
			element.ProcessSuccess += (sender, e) => processed.Set();
			element.Start();
			element.QueueItemToProcess("latest item");
			processed.WaitOne(5000);
			element.Stop();

			// Created and stopped without Start, so no pipe is opened.
			NamedPipeServer server = new NamedPipeServer("garvavia-examples");
			Console.WriteLine("NamedPipeServer: reads a message-mode named pipe, which needs Windows; Start not called.");
			server.Stop();
		}

		/// <summary>
		/// NamedPipeLog (into a byte-mode pipe opened here), StringLog and EventableLog.
		/// </summary>
		private static void LoggingParts()
		{
			// The server end has to exist before NamedPipeLog, given the same pipe name, tries to
			// connect to it.
			using (NamedPipeServerStream pipe = new NamedPipeServerStream("garvavia-examples-log", PipeDirection.In))
			{
				// WaitForConnection blocks, so it runs on a pool thread while this thread writes
				// the entry.
				Task<string> received = Task.Run(() =>
				{
					pipe.WaitForConnection();
					using (StreamReader reader = new StreamReader(pipe))
						return reader.ReadToEnd();
				});
				ISubLog pipeLog = new NamedPipeLog("garvavia-examples-log");
				pipeLog.WriteEntry("mail sent", EventLogEntryType.Information);
				// Result blocks until the task ends, and ReadToEnd ends only once the writing end
				// of the pipe has closed.
				Console.WriteLine("NamedPipeLog: the pipe received '{0}'", received.Result);
			}

			StringLog stringLog = new StringLog();
			((ISubLog)stringLog).WriteEntry("first entry");
			// TrimEnd drops trailing whitespace such as a line break after the entry.
			Console.WriteLine("StringLog: Content = '{0}'", stringLog.Content.TrimEnd());

			EventableLog eventableLog = new EventableLog();
			eventableLog.EntryReceived += (sender, e) => Console.WriteLine("EventableLog: {0}: {1}", e.Severity, e.Message);
			eventableLog.WriteEntry("disk almost full", EventLogEntryType.Warning);
		}

		/// <summary>
		/// Garvavia.FileSystem's Directory, FindFilesMatcher and PathUtilities.
		/// </summary>
		private static void FileSystemParts()
		{
			// Errors met while listing are printed by the handler instead of ending the example.
			var files = FileSystemDirectory.GetFiles(m_Root, "*.txt", (sender, e) => Console.WriteLine("Directory.GetFiles error: {0}", e.ThrownException.Message));
			Console.WriteLine("Directory.GetFiles(*.txt): {0}", string.Join(", ", files.Select(Path.GetFileName)));
			Console.WriteLine("FindFilesMatcher: '*.txt;*.log' matches 'Mail.LOG' -> {0}", FindFilesMatcher.IsFindFilesPatternMatch("*.txt;*.log", "Mail.LOG"));
			// Only report.txt exists, so the path asked about is a near miss of a real file name.
			Console.WriteLine("PathUtilities: {0}", PathUtilities.PathSuggestion(Path.Combine(m_Root, "repot.txt")));
		}

		/// <summary>
		/// Shows the controls on one form, prints what each holds once it is up, then closes it.
		/// </summary>
		private static void ShowControls()
		{
			// Mono keeps no event log unless told where; a local one in the temp folder lets the
			// viewer list an entry.
			if (Type.GetType("Mono.Runtime") != null)
				Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + Path.Combine(m_Root, "eventlog"));
			// The source name is the one EventLogViewer is given below, so the viewer has this
			// entry to list.
			EventLog.WriteEntry("Garvavia Examples", "Example started. Written by the example program", EventLogEntryType.Information);

			ExampleSettings settings = new ExampleSettings { Protocol = "POP3" };
			// The box is disposed at once and never placed on the form; only its BytesToRead value
			// is read.
			using (TextFileBox textFileBox = new TextFileBox())
				Console.WriteLine("TextFileBox: hides its caret through user32.dll whenever it shows text, which needs Windows; not shown (it reads the last {0} bytes).", textFileBox.BytesToRead);
			LabeledImage labeledImage = new LabeledImage { Text = "Mail service", Image = SystemIcons.Information.ToBitmap(), Height = 40 };
			CheckedGroupBox checkedGroupBox = new CheckedGroupBox { Text = "Use SMTP login" };
			HighlightTextBox highlightTextBox = new HighlightTextBox();
			highlightTextBox.HighlightTexts.Add("error");
			highlightTextBox.Text = "one error in the log";
			PasswordTextBox passwordTextBox = new PasswordTextBox { Text = "secret" };
			BindableComboBox comboBox = new BindableComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DataSource = new[] { "SMTP", "POP3", "IMAP" } };
			// With OnPropertyChanged a new selection is written straight back to Protocol;
			// SelectedItem is read only from the timer, once the form is up.
			comboBox.DataBindings.Add("SelectedItem", settings, "Protocol", false, DataSourceUpdateMode.OnPropertyChanged);
			EventLogViewer eventLogViewer = new EventLogViewer("Garvavia Examples");

			using (Form form = new Form { Text = "Garvavia examples", Width = 480, Height = 720 })
			{
				FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
				panel.Controls.AddRange(new Control[] { labeledImage, checkedGroupBox, highlightTextBox, passwordTextBox, comboBox, eventLogViewer });
				checkedGroupBox.Height = 60;
				highlightTextBox.Height = 40;
				form.Controls.Add(panel);

				System.Windows.Forms.Timer closeTimer = new System.Windows.Forms.Timer { Interval = 1500 };
				closeTimer.Tick += (sender, e) =>
				{
					// Stopping first keeps the timer from firing again while the values are
					// printed and the form closes.
					closeTimer.Stop();
					Console.WriteLine("LabeledImage: '{0}' with a {1}x{2} image", labeledImage.Text, labeledImage.Image.Width, labeledImage.Image.Height);
					Console.WriteLine("CheckedGroupBox: '{0}'", checkedGroupBox.Text);
					Console.WriteLine("HighlightTextBox: '{0}', highlighting '{1}'", highlightTextBox.Text, highlightTextBox.HighlightTexts[0]);
					Console.WriteLine("PasswordTextBox: '{0}'", passwordTextBox.Text);
					Console.WriteLine("BindableComboBox: '{0}' of {1} items", comboBox.SelectedItem, comboBox.Items.Count);
					// The entries are read from the first ListView among the viewer's child
					// controls.
					ListView entries = eventLogViewer.Controls.OfType<ListView>().First();
					Console.WriteLine("EventLogViewer: {0} entries{1}", entries.Items.Count, entries.Items.Count > 0 ? ", first '" + entries.Items[0].Text + "'" : "");
					form.Close();
				};
				// Starting on Shown makes the 1500 ms count from when the form appears, not from
				// when it was built.
				form.Shown += (sender, e) => closeTimer.Start();
				// Returns when the tick handler closes the form; the using then disposes the form
				// and the controls on it.
				Application.Run(form);
			}
		}

		/// <summary>
		/// The queue's constructor is protected, so a caller derives its own.
		/// </summary>
		private class NameQueue : ConstraintBasedQueue<string>
		{
			public NameQueue(Predicate<string> constraint) : base(new LogSystem(), constraint)
			{
			}
		}

		/// <summary>
		/// Prints each item its worker thread takes from the queue.
		/// </summary>
		private class PrintingConsumer : Consumer<string>
		{
			/// <summary>
			/// A ManualResetEvent stays signalled once set, so the wait in ThreadingParts returns
			/// even if it begins after the item was consumed.
			/// </summary>
			public readonly ManualResetEvent Consumed = new ManualResetEvent(false);

			public PrintingConsumer(IConsumerProducerQueue<string> queue) : base(queue)
			{
			}

			/// <summary>
			/// Called for each item taken from the queue; setting Consumed wakes the wait in
			/// ThreadingParts.
			/// </summary>
			public override void ConsumeItem(string item)
			{
				Console.WriteLine("Consumer: consumed {0}", item);
				Consumed.Set();
			}
		}

		/// <summary>
		/// The object the combo box is bound to.
		/// </summary>
		private class ExampleSettings
		{
			/// <summary>
			/// A plain auto-property with no change event, so updates only flow from the combo box
			/// into it.
			/// </summary>
			public string Protocol { get; set; }
		}
	}
}
