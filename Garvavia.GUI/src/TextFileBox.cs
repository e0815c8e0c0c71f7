/*
 * Shows the newest part of a text file in a read-only box, newest line first, and refreshes it
 * while the control is visible. Loading the control starts a background thread that loops in
 * FileProcessingThread. The loop waits on the m_FileCheckFlag event, which the UI timer's Tick
 * signals each interval, and then calls ProcessFile. ProcessFile reads the file's tail, or builds
 * a status message, and passes it through SetTextBox to the text box. Fields shared by the UI
 * thread and the worker are used under lock(this), and Dispose sets the quit flag, signals the
 * event and joins the worker.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Garvavia.GUI
{
		/// <summary>
		/// FilePath picks the file; BytesToRead, UpdateTimeInMilliSecond and LiveUpdate set how
		/// much of it is shown and how often it is checked.
		/// </summary>
		public class TextFileBox : UserControl
		{
				/// <summary>
				/// Set once the path is found blank; together with a blank m_FilePath it makes
				/// SetTextBox drop every update.
				/// </summary>
				protected bool m_EmptyFlag;
				/// <summary>
				/// Read by the worker at the start and end of each loop pass; once true the loop
				/// ends.
				/// </summary>
				protected bool m_QuitFlag;
				/// <summary>
				/// Copy of Visible kept by VisibleChanged, so the worker reads it under the lock
				/// instead of querying the control.
				/// </summary>
				protected bool m_VisibilityFlag;
				/// <summary>
				/// Size seen at the last read. Zero-length files return before the comparison, so a
				/// stored 0 never matches a real size and forces the next pass to read again;
				/// setters and the timer rely on this.
				/// </summary>
				protected long m_PreviousSize;
				protected Thread m_FileProcessThread;
				private IContainer components;
				private TextBox FileContentTextBox;
				private System.Windows.Forms.Timer FileUpdateTimer;

				/// <summary>
				/// Win32 HideCaret hides the text cursor of the given window, so the read-only box
				/// shows no blinking caret.
				/// </summary>
				[DllImport("user32.dll", EntryPoint = "HideCaret")]
				private static extern bool HideCaret(IntPtr hWnd);

				[DefaultValue("")]
				[Category("Misc")]
				public string FilePath
				{
						get
						{
								lock(this)
								{
										return m_FilePath;
								}
						}
						// Resets the stored size and time so the next pass reads the new file even
						// if the old one had the same size and write time. With a blank value
						// m_EmptyFlag is set first, so the SetTextBox call below returns without
						// changing the text.
						set
						{
								lock(this)
								{
										m_FilePath = value;
										if(string.IsNullOrWhiteSpace(value))
										{
												m_EmptyFlag = true;
										}
										m_PreviousSize = 0;
										m_PreviousWriteTime = DateTime.Now;
								}
								SetTextBox(string.Empty);
						}
				}

				[DefaultValue("TextFileBox Thread")]
				[Category("Misc")]
				public string ThreadName
				{
						get { return m_ThreadName; }
						set { m_ThreadName = value; }
				}

				[Category("Misc")]
				[DefaultValue(5000)]
				public int UpdateTimeInMilliSecond
				{
						// Interval of the UI timer, which sets how often Tick releases the worker;
						// Windows Forms rejects values below 1.
						get { return FileUpdateTimer.Interval; }
						set { FileUpdateTimer.Interval = value; }
				}

				[DefaultValue(true)]
				[Category("Misc")]
				public bool LiveUpdate
				{
						get
						{
								lock(this)
								{
										return FileUpdateTimer.Enabled;
								}
						}
						// Turning the timer off also stops the worker from waiting and makes
						// SetTextBox ignore all text, so the box keeps whatever it last showed.
						set
						{
								lock(this)
								{
										FileUpdateTimer.Enabled = value;
										if(!value)
										{
												m_PreviousSize = 0;
												m_PreviousWriteTime = DateTime.Now;
										}
								}
						}
				}

				[Category("Misc")]
				[DefaultValue(1024)]
				public long BytesToRead
				{
						get
						{
								lock(this)
								{
										return m_BytesToRead;
								}
						}
						// A new window size changes what is shown, so the stored size and time are
						// reset to force the next pass to read again.
						set
						{
								lock(this)
								{
										m_BytesToRead = value;
										m_PreviousSize = 0;
										m_PreviousWriteTime = DateTime.Now;
								}
						}
				}

				protected string m_FilePath = string.Empty;
				protected long m_BytesToRead = 1024;
				protected DateTime m_PreviousWriteTime = DateTime.Now;
				protected string m_ThreadName = "TextFileBox Thread";
				/// <summary>
				/// Starts signalled, so the worker's first wait passes at once and the file is read
				/// as soon as the control loads; being auto-reset, each Set lets one wait through.
				/// </summary>
				protected readonly AutoResetEvent m_FileCheckFlag = new AutoResetEvent(true);

				public TextFileBox()
				{
						InitializeComponent();
				}

				/// <summary>
				/// Disposing components also disposes the timer; QuitFileProcessing then blocks
				/// until the worker thread has ended.
				/// </summary>
				protected override void Dispose(bool disposing)
				{
						if(disposing)
						{
								if(components != null)
								{
										components.Dispose();
								}
								QuitFileProcessing();
						}
						base.Dispose(disposing);
				}

				/// <summary>
				/// Setting the event after the flag wakes a worker blocked in WaitOne so it can see
				/// the flag and exit. No further tick would come, because the timer was disposed
				/// just before this call.
				/// </summary>
				private void QuitFileProcessing()
				{
						lock(this)
						{
								m_QuitFlag = true;
						}
						m_FileCheckFlag.Set();
						if(m_FileProcessThread != null)
						{
								m_FileProcessThread.Join();
						}
				}

				/// <summary>
				/// Runs on the worker thread. It copies the path under the lock and then checks, in
				/// order, for a blank path, an offline file, a directory, a missing file, an empty
				/// file and a file unchanged since the last pass. Each case shows a message or
				/// returns early. Otherwise it reads up to BytesToRead bytes from the end of the
				/// file and shows them reversed by line, and exceptions become messages in the box.
				/// </summary>
				protected void ProcessFile()
				{
						string path = null;
						lock(this)
						{
								if(m_FilePath != null)
								{
										path = m_FilePath.Clone() as string;
								}
						}
						// The message appears only on the first such pass; once m_EmptyFlag is
						// set, SetTextBox ignores later ones while the path stays blank.
						if(string.IsNullOrWhiteSpace(path))
						{
								SetTextBox("An empty path is invalid.");
								lock(this)
								{
										m_EmptyFlag = true;
								}
								return;
						}
						try
						{
								FileInfo fileInfo = new FileInfo(path);

								// Compares the whole attribute set for equality, so this branch
								// only matches when Offline is the sole attribute.
								if(fileInfo.Attributes == FileAttributes.Offline)
								{
										var fileName = Path.GetFileName(path);
										SetTextBox(string.Format("The file '{0}' is Offline.", fileName));
										return;
								}

								// FileInfo on a directory reports Exists as false, so this test
								// must come before the Exists check to give the directory message.
								if(Directory.Exists(path))
								{
										SetTextBox(string.Format("'{0}' is a directory.", path));
										return;
								}

								if(!fileInfo.Exists)
								{
										var fileName = Path.GetFileName(path);
										SetTextBox(string.Format("The file '{0}' does not exist", fileName));
										return;
								}

								// Empty files show their timestamps instead of content, formatted
								// in the worker thread's en-US culture.
								if(fileInfo.Length == 0)
								{
										var fileName = Path.GetFileName(path);
										var lineOne = string.Format("The file '{0}' is empty.\r\n", fileName);
										var lineTwo = string.Format("Created: {0}\r\n",
                                    fileInfo.CreationTime);
										var lineThree = string.Format("Last Access: {0}\r\n",
                                    fileInfo.LastAccessTime);
										var lineFour = string.Format("Last Write: {0}\r\n",
                                    fileInfo.LastWriteTime);
										SetTextBox(lineOne + lineTwo + lineThree + lineFour);
										return;
								}

								var writeTime = fileInfo.LastWriteTime;
								var size = fileInfo.Length;

								// Skips the read when both write time and size match the last
								// pass. The new values are stored before reading, so after a
								// failed read this check alone treats the file as unchanged; the
								// IOException handler clears the size to counter that.
								lock(this)
								{
										if(writeTime.CompareTo(m_PreviousWriteTime) == 0
										   && m_PreviousSize == size)
										{
												return;
										}
										m_PreviousSize = size;
										m_PreviousWriteTime = writeTime;
								}
                        
								long bytesToRead;

								lock(this)
								{
										bytesToRead = m_BytesToRead;
								}

								// A file no longer than the window is read whole; the longer case
								// below reads its last BytesToRead bytes. Both detect the encoding
								// from a byte order mark and read UTF-8 otherwise.
								if(fileInfo.Length <= bytesToRead)
								{
										using(var fileStream = new FileStream(path, FileMode.Open, FileAccess.Read,
											 FileShare.ReadWrite))
										{
												using(var streamReader = new StreamReader(fileStream, true))
												{
														var fileText = streamReader.ReadToEnd();
														streamReader.Close();
														SetTextBox(ReverseAndTrim(fileText));
														streamReader.Dispose();
												}
												fileStream.Dispose();
										}
										return;
								}

								// Example: a 5000-byte file with BytesToRead 1024 seeks to offset
								// 3976 and reads the last 1024 bytes, which may begin partway
								// through a line.
								if(fileInfo.Length > bytesToRead)
								{
										using(var fileStream = new FileStream(path, FileMode.Open, FileAccess.Read,
											 FileShare.ReadWrite))
										{
												fileStream.Seek(fileInfo.Length - bytesToRead, SeekOrigin.Begin);
												using(var streamReader = new StreamReader(fileStream, true))
												{
														var fileText = streamReader.ReadToEnd();
														streamReader.Close();
														SetTextBox(ReverseAndTrim(fileText));
														streamReader.Dispose();
												}
												fileStream.Dispose();
										}
								}
						}
						catch(UnauthorizedAccessException)
						{
								var fileName = Path.GetFileName(path);
								SetTextBox(string.Format("An unauthorised access exception occured when reading the file '{0}'.", fileName));
						}
						catch(SecurityException)
						{
								var fileName = Path.GetFileName(path);
								SetTextBox(string.Format("A security exception occured when reading the file '{0}'.", fileName));
						}
						catch(PathTooLongException)
						{
								SetTextBox(string.Format("The path was too long '{0}'.", path));
						}
						catch(NotSupportedException)
						{
								var fileName = Path.GetFileName(path);
								SetTextBox(string.Format("The device reported that reading was not supported for this file '{0}'.", fileName));
						}
						catch(IOException exception)
						{
								// Forgetting the size makes the next pass read the file again,
								// e.g. once another process has released it.
								lock(this)
								{
										m_PreviousSize = 0;
								}
								var fileName = Path.GetFileName(path);
								SetTextBox(string.Format("The file '{0}' could not be read: {1}", fileName, exception.Message));
						}
						catch(ArgumentException)
						{
								SetTextBox(string.Format("The path '{0}' is invalid.", path));
						}
				}

				/// <summary>
				/// Splits the text at '\n', reverses the line order and drops blank or
				/// whitespace-only lines, so the newest line comes first. Lines that still hold
				/// their '\r' get '\n' added and the rest get "\r\n", so each output line ends in
				/// CRLF. Example: "a\r\nb\r\n" splits into "a\r", "b\r" and "", and becomes
				/// "b\r\na\r\n".
				/// </summary>
				protected string ReverseAndTrim(string text)
				{
						List<string> reverseArray;
						string reverseLines = "";
						text.Remove(0, Math.Max(0, text.IndexOf("\r")));
						reverseArray = new List<string>(text.Split('\n'));
						reverseArray.Reverse();
						reverseArray.ForEach(delegate(string line)
						                     {
								                     if(!string.IsNullOrWhiteSpace(line))
								                     {
										                     if(line.Contains("\r"))
										                     {
												                     reverseLines += line + "\n";
										                     }
										                     else
										                     {
												                     reverseLines += line + "\r\n";
										                     }
								                     }
						                     });
						return reverseLines;
				}

				/// <summary>
				/// The worker waits for the event only while the timer is enabled and the control
				/// is visible; otherwise it calls ProcessFile again without waiting. Exceptions
				/// other than ThreadAbortException are swallowed, so one failed pass does not end
				/// the thread.
				/// </summary>
				protected void FileProcessingThread()
				{
						bool quitFlag = false;
						bool updateTimerEnabled = false;
						bool visibilityFlag = false;
						do
						{
								try
								{
										lock(this)
										{
												quitFlag = m_QuitFlag;
												updateTimerEnabled = FileUpdateTimer.Enabled;
										}
										if(quitFlag)
										{
												break;
										}

										lock(this)
										{
												visibilityFlag = m_VisibilityFlag;
										}
										if(updateTimerEnabled && visibilityFlag)
										{
												m_FileCheckFlag.WaitOne();
										}

										ProcessFile();
								}
								catch(ThreadAbortException)
								{
										break;
								}
								catch(Exception)
								{
								}
								// Reading the flag again after ProcessFile lets a quit requested
								// during the pass end the loop without another wait.
								lock(this)
								{
										quitFlag = m_QuitFlag;
								}
						} while(quitFlag == false);
				}

				/// <summary>
				/// Called from the worker and from the FilePath setter. Does nothing when the text
				/// box is gone, when the path is blank with m_EmptyFlag set, or when the timer is
				/// off.
				/// </summary>
				private void SetTextBox(string text)
				{
						if(FileContentTextBox == null)
						{
								return;
						}
						lock(this)
						{
								if(m_EmptyFlag && string.IsNullOrWhiteSpace(m_FilePath))
								{
										return;
								}
								if(FileUpdateTimer.Enabled == false)
								{
										return;
								}
						}
						// The lambda touches the TextBox, which Windows Forms allows only on its
						// owning thread, so it is handed to ControlMethods.InvokeOnRequired with
						// the OnlyWhenVisible option instead of running directly on the worker.
						ControlMethods.InvokeOnRequired(this,
						() =>
						{
								// Hides the caret and drops any selection before the text is
								// replaced; the TextChanged handler repeats this after the
								// replacement.
								HideCaret(FileContentTextBox.Handle);
								if(FileContentTextBox.SelectionLength != 0)
								{
										FileContentTextBox.SelectionLength = 0;
								}
								if(string.IsNullOrEmpty(text))
								{
										FileContentTextBox.Text = string.Empty;
										return;
								}
								FileContentTextBox.Text = text;
						},
                    ControlMethods.InvokeOptions.OnlyWhenVisible);
				}

				/// <summary>
				/// Runs on the UI thread, so it can read Visible directly. Each tick while enabled
				/// and visible releases one wait of the worker; otherwise the stored size is
				/// cleared so a later pass reads the file again instead of treating it as
				/// unchanged.
				/// </summary>
				private void FileUpdateTimer_Tick(object sender, EventArgs e)
				{
						var timerEnabled = false;
						lock(this)
						{
								timerEnabled = FileUpdateTimer.Enabled;
						}
						if(timerEnabled && Visible)
						{
								m_FileCheckFlag.Set();
						}
						else
						{
								lock(this)
								{
										m_PreviousSize = 0;
								}
						}
				}

				/// <summary>
				/// Wired to Click, DoubleClick, Enter and TextChanged of the text box, so the caret
				/// and selection are removed whenever the user touches the box or its content
				/// changes.
				/// </summary>
				private void FileContentTextBox_HideCursorEvent(object sender, EventArgs e)
				{
						HideCaret(FileContentTextBox.Handle);
						if(FileContentTextBox.SelectionLength != 0)
						{
								FileContentTextBox.SelectionLength = 0;
						}
				}

				/// <summary>
				/// The en-US culture sets how dates in the status messages are formatted, and
				/// IsBackground keeps the thread from holding the process open.
				/// </summary>
				private void TextFileBox_Load(object sender, EventArgs e)
				{
						m_FileProcessThread = new Thread(FileProcessingThread)
						                      {
								                      Name = m_ThreadName,
								                      CurrentCulture = new CultureInfo("en-US"),
								                      CurrentUICulture = new CultureInfo("en-US"),
								                      IsBackground = true,
						                      };
						m_FileProcessThread.Start();
				}

				/// <summary>
				/// Mirrors Visible into m_VisibilityFlag under the lock for the worker thread.
				/// </summary>
				private void TextFileBox_VisibleChanged(object sender, EventArgs e)
				{
						lock(this)
						{
								m_VisibilityFlag = Visible;
						}
				}

				/// <summary>
				/// The timer starts enabled with a 5000 ms interval, matching the DefaultValue
				/// attributes on LiveUpdate and UpdateTimeInMilliSecond.
				/// </summary>
				private void InitializeComponent()
				{
						components = new Container();
						FileContentTextBox = new TextBox();
						FileUpdateTimer = new System.Windows.Forms.Timer(components);
						SuspendLayout();
						FileContentTextBox.Cursor = Cursors.Default;
						FileContentTextBox.Dock = DockStyle.Fill;
						FileContentTextBox.Location = new Point(0, 0);
						FileContentTextBox.Multiline = true;
						FileContentTextBox.Name = "FileContentTextBox";
						FileContentTextBox.ReadOnly = true;
						FileContentTextBox.Size = new Size(302, 311);
						FileContentTextBox.TabIndex = 0;
						FileContentTextBox.Click += FileContentTextBox_HideCursorEvent;
						FileContentTextBox.TextChanged += FileContentTextBox_HideCursorEvent;
						FileContentTextBox.DoubleClick += FileContentTextBox_HideCursorEvent;
						FileContentTextBox.Enter += FileContentTextBox_HideCursorEvent;
						FileUpdateTimer.Enabled = true;
						FileUpdateTimer.Interval = 5000;
						FileUpdateTimer.Tick += FileUpdateTimer_Tick;
						AutoScaleDimensions = new SizeF(6F, 13F);
						AutoScaleMode = AutoScaleMode.Font;
						Controls.Add(FileContentTextBox);
						Name = "TextFileBox";
						Size = new Size(302, 311);
						Load += TextFileBox_Load;
						VisibleChanged += TextFileBox_VisibleChanged;
						ResumeLayout(false);
						PerformLayout();
				}
		}
}
