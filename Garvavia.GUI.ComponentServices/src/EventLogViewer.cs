using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace Garvavia.GUI.ComponentServices
{
    public class EventLogViewer : UserControl
	{
		private bool m_LogReadFlag;
		
		/// <summary>
		/// This default instance lets the properties be set before any log is chosen. SelectLog
		/// replaces it, so values set through the properties are lost on the next SelectLog.
		/// </summary>
		private EventLog m_WatchedEventLog = new EventLog();

		public delegate void LogBeforeClearedHandler(object sender, EventArgs e);

		public EventLogViewer()
		{
			InitializeComponent();
		}

		public EventLogViewer(string logSource)
		{
			InitializeComponent();

			SelectLog(logSource);
		}

		public string EventLogSource
		{
			get { return m_WatchedEventLog.Source; }
			set { m_WatchedEventLog.Source = value; }
		}

		public string EventLogName
		{
			get { return m_WatchedEventLog.Log; }
			set { m_WatchedEventLog.Log = value; }
		}

		public string EventLogMachineName
		{
			get { return m_WatchedEventLog.MachineName; }
			set { m_WatchedEventLog.MachineName = value; }
		}

		/// <summary>
		/// Select the event log to monitor
		/// </summary>
		/// <param name="logName">Logical name of the event log</param>
		/// <param name="machineName">If required, the name of the machine containing the event log</param>
		/// <param name="logSource">The source of the event log</param>
		public void SelectLog(string logName, string machineName, string logSource)
		{
			// The log watched so far stops raising events
			m_WatchedEventLog.EntryWritten -= WatchedEventLog_EntryWritten;
			m_WatchedEventLog.Dispose();

			// Create an instance of EventLog
			//
			m_WatchedEventLog = new EventLog(logName, machineName, logSource);
			// Add an event handler for when new log entries are added
            m_WatchedEventLog.EntryWritten += WatchedEventLog_EntryWritten;
			// Specify for the eventlog to broadcast the EntryWrittenEvents
			m_WatchedEventLog.EnableRaisingEvents = true;

			// Update the contents of the event info list, read in full again for this log
			m_LogReadFlag = false;
			UpdateEventInfoListView();
		}

		/// <summary>
		/// Select the event log to monitor, on the local machine
		/// </summary>
		/// <param name="logSource"></param>
		public void SelectLog(string logSource)
		{
			// This always watches the Application log on the local machine.
			SelectLog("Application", Environment.MachineName, logSource);
		}

		/// <summary>
		/// Update the list of event log entries
		/// </summary>
		private void UpdateEventInfoListView()
		{
			// A running worker or a finished full read makes this call do nothing. This keeps
			// RunWorkerAsync from being called while busy, which would throw. After one full read,
			// the list is not cleared or reloaded here until SelectLog chooses a log again; new
			// entries arrive only through EntryWritten. Before the control is created the read
			// waits for Load, as entries read while it is hidden would be dropped.
			if (IsHandleCreated && !EventLogBackgroundWorker.IsBusy && !m_LogReadFlag)
			{
					// Clear the exisiting contents of the list and add any relevant entries
					//
					EventInfoListView.Items.Clear();

					// Clear the details
					EventDetailsRichTextBox.Clear();

					// Fill the list
					EventLogBackgroundWorker.RunWorkerAsync();
			}
		}

		/// <summary>
		/// The message is cut at its first '.' and then to 30 characters plus "...". For example,
		/// "Service started. Details" becomes "Service started". A 40-character first sentence
		/// becomes 33 characters. A message with no '.' is kept whole before the length cut.
		/// </summary>
		private static ListViewItem CreateListViewEntry(EventLogEntry entry)
		{
			// Format a string containing the first line of the event and the source application
			//
			string firstLine = entry.Message;

			// Strip unnecessary lines from the log entry (originally trap for Exchange)
			if(firstLine.Contains("."))
				firstLine = firstLine.Split('.')[0];

			// Chop off anything after the 30th charater
			if (firstLine.Length > 30)
				firstLine = firstLine.Substring(0, 30) + "...";

			var itemText = new[] { firstLine, entry.TimeGenerated.ToShortDateString() };

			var lvi = new ListViewItem(itemText);

			// Set some formatting according to the entry type
			//
			if (entry.EntryType == EventLogEntryType.Error)
				lvi.BackColor = System.Drawing.Color.LightPink;
			// Entry types other than Error, Warning and Information keep the default background.
			if (entry.EntryType == EventLogEntryType.Warning)
				lvi.BackColor = System.Drawing.Color.LightYellow;
			if (entry.EntryType == EventLogEntryType.Information)
				lvi.BackColor = System.Drawing.Color.LightSteelBlue;

			// Store the eventloge entry with the item
			lvi.Tag = entry;

			return lvi;
		}

		/// <summary>
		/// Handler for new entries to be written
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void WatchedEventLog_EntryWritten(object source, EntryWrittenEventArgs e)
		{
            // This will get called on another thread, but we need to marshall it to this thread because
            // this loop can insert entries into the list  
			this.InvokeOnRequired(
				delegate
					{
						// EntryWritten fires for every entry written to the log, whatever its
						// source, so other sources are dropped here.
						if (e.Entry.Source != m_WatchedEventLog.Source)
						   return;

						var lvi = CreateListViewEntry(e.Entry);

						// Inserting at index 0 keeps the newest-first order that the background
						// read builds.
						EventInfoListView.Items.Insert(0, lvi);
					});
            }

		/// <summary>
		/// Handler for selecting and item
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void EventInfoListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			// Deselection empties the details, so the box never shows an entry that is no longer
			// selected.
			if (!e.IsSelected)
			{
				// Nothing selected, so reset the dialog
				//
				EventDetailsRichTextBox.Text = string.Empty;
				return;
			}

			// If an entry was selected, update the details
			//
			var entry = e.Item.Tag as EventLogEntry;
			SetEventDetailsText(entry);
		}

		/// <summary>
		/// Fill the detail window with the specified entry's detail
		/// </summary>
		/// <param name="entry"></param>
		private void SetEventDetailsText(EventLogEntry entry)
		{
			// The resource text expects {0} generated time, {1} written time and {2} message, in
			// that order.
			EventDetailsRichTextBox.Text = string.Format(Resources.EventDetailsMessage, 
                                                         entry.TimeGenerated, entry.TimeWritten, entry.Message);
		}

		private void EventLogViewer_Load(object sender, EventArgs e)
		{
			UpdateEventInfoListView();
		}

		private void AddEntry(EventLogEntry entry)
		{
			var lvi = CreateListViewEntry(entry);
			EventInfoListView.Items.Add(lvi);
		}
        
		private void EventLogBackgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			// We're doing this check here as opposed to during the UI layout so that we don't
			// block the UI unnecessarily
			//
			try
			{
				// Entries are indexed oldest first, so walking down from the last index adds the
				// newest entries at the top.
				for (var entryNo = m_WatchedEventLog.Entries.Count - 1; entryNo >= 0; entryNo--)
				{
					var entry = m_WatchedEventLog.Entries[entryNo];
					// The log holds entries from every source, so only those matching the watched
					// source are listed.
					if (entry.Source != m_WatchedEventLog.Source)
						continue;

					this.InvokeOnRequired(() => AddEntry(entry));
				}

				// This is reached only if the loop finishes without throwing. After a failed read
				// the flag stays false, so a later update can try again.
				m_LogReadFlag = true;
			}
			catch (Exception)
			{
				// Do nowt.
				//
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			// The watched log raises events until disposed, so it goes with the control.
			if (disposing)
			{
				m_WatchedEventLog.Dispose();
			}
			base.Dispose(disposing);
		}

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.RichTextBox EventDetailsRichTextBox;
        private System.Windows.Forms.ListView EventInfoListView;
        private System.Windows.Forms.ColumnHeader MessageColumnHeader;
        private System.ComponentModel.BackgroundWorker EventLogBackgroundWorker;
        private System.Windows.Forms.ColumnHeader DateColumnHeader;

	    #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.EventDetailsRichTextBox = new System.Windows.Forms.RichTextBox();
            this.EventInfoListView = new System.Windows.Forms.ListView();
            this.MessageColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.DateColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.EventLogBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // EventDetailsRichTextBox
            // 
            this.EventDetailsRichTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.EventDetailsRichTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.EventDetailsRichTextBox.Location = new System.Drawing.Point(217, 0);
            this.EventDetailsRichTextBox.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.EventDetailsRichTextBox.Name = "EventDetailsRichTextBox";
            this.EventDetailsRichTextBox.ReadOnly = true;
            this.EventDetailsRichTextBox.Size = new System.Drawing.Size(157, 238);
            this.EventDetailsRichTextBox.TabIndex = 6;
            this.EventDetailsRichTextBox.Text = "";
            // 
            // EventInfoListView
            // 
            this.EventInfoListView.Alignment = System.Windows.Forms.ListViewAlignment.Left;
            this.EventInfoListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.MessageColumnHeader,
            this.DateColumnHeader});
            this.EventInfoListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EventInfoListView.FullRowSelect = true;
            this.EventInfoListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.EventInfoListView.HideSelection = false;
            this.EventInfoListView.LabelWrap = false;
            this.EventInfoListView.Location = new System.Drawing.Point(0, 0);
            this.EventInfoListView.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.EventInfoListView.MultiSelect = false;
            this.EventInfoListView.Name = "EventInfoListView";
            this.EventInfoListView.Size = new System.Drawing.Size(374, 238);
            this.EventInfoListView.TabIndex = 5;
            this.EventInfoListView.UseCompatibleStateImageBehavior = false;
            this.EventInfoListView.View = System.Windows.Forms.View.Details;
            this.EventInfoListView.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.EventInfoListView_ItemSelectionChanged);
            // 
            // MessageColumnHeader
            // 
            this.MessageColumnHeader.Text = "Message";
            this.MessageColumnHeader.Width = 116;
            // 
            // DateColumnHeader
            // 
            this.DateColumnHeader.Text = "Date";
            this.DateColumnHeader.Width = 87;
            // 
            // EventLogBackgroundWorker
            // 
            this.EventLogBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.EventLogBackgroundWorker_DoWork);
            // 
            // EventLogViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.EventDetailsRichTextBox);
            this.Controls.Add(this.EventInfoListView);
            this.Name = "EventLogViewer";
            this.Size = new System.Drawing.Size(374, 238);
            this.Load += new System.EventHandler(this.EventLogViewer_Load);
            this.ResumeLayout(false);
        }

        private delegate void EntryWrittenInvoker(object sender, EntryWrittenEventArgs e);
		#endregion
    }
}
