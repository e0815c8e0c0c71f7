/*
 * Wraps a highlighting text box and a status icon into one control that checks, once the user
 * stops typing, whether the entered text reaches something: an existing file, a host that answers
 * a ping, or a web server that replies HTTP 200. Each text change clears the icon and restarts a
 * 3000 ms timer. When the timer fires, DoneTyping subscribers may rewrite the text, which is
 * stored in m_CheckedText and then run on a background task through the file, ping and HTTP steps
 * in that order, each gated by its flag. Every step reports only through the Set* methods, which
 * update the icon and tooltip via ControlMethods.InvokeOnRequired. The HTTP reply arrives later in
 * a continuation, which drops it if the text has changed since.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Garvavia.GUI
{
	public partial class PingAddressBox : UserControl
	{
		/// <summary>
		/// These ChildControl_* handlers are wired to both child controls in InitializeComponent
		/// and call this control's own On* methods. A click or mouse action on either the text box
		/// or the icon therefore raises the matching event on PingAddressBox itself, so outside
		/// code only has to subscribe here.
		/// </summary>
		private void ChildControl_Click(object sender, EventArgs e)
		{
			OnClick(e);
		}

		private void ChildControl_DoubleClick(object sender, EventArgs e)
		{
			OnDoubleClick(e);
		}

		private void ChildControl_MouseCaptureChanged(object sender, EventArgs e)
		{
			OnMouseCaptureChanged(e);
		}

		private void ChildControl_MouseClick(object sender, MouseEventArgs e)
		{
			OnMouseClick(e);
		}

		private void ChildControl_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			OnMouseDoubleClick(e);
		}

		/// <summary>
		/// The accessors combine and remove handlers on the private m_DoneTyping field by hand, so
		/// the field stays the single list that OnDoneTyping invokes.
		/// </summary>
		public event DoneTypingEventHandler DoneTyping
		{
			add
			{
				m_DoneTyping = (DoneTypingEventHandler)Delegate.Combine(m_DoneTyping, value);
			}
			remove
			{
				m_DoneTyping = (DoneTypingEventHandler)Delegate.Remove(m_DoneTyping, value);
			}
		}
		private event DoneTypingEventHandler m_DoneTyping;
		/// <summary>
		/// A handler gets the raw text typed by the user and returns the text to check. It can
		/// trim, complete or otherwise rewrite the address before any file, ping or HTTP step sees
		/// it.
		/// </summary>
		[Serializable]
		public delegate string DoneTypingEventHandler(object sender, string preProcessedText);
		/// <summary>
		/// Runs on the UI thread from the timer tick. With no subscriber the text passes through
		/// unchanged. With several subscribers every handler runs, but each gets the same original
		/// text, and only the last handler's return value is used, as with any multicast delegate.
		/// </summary>
		string OnDoneTyping(string text)
		{
			if (m_DoneTyping != null)
			{
				return m_DoneTyping(this, text);
			}
			return text;
		}

		// Ping object
		private Ping m_Ping = new Ping();

		// Determines whether we use the ping logic or not
		private bool m_DoPing = true;
		// Determines whether we use the http logic or not
		private bool m_DoHttp = true;

		/// <summary>
		/// The background task of the latest check. The tick handler inspects it so that two checks
		/// never overlap while one is still Running.
		/// </summary>
		private Task m_AsyncTask;

		// The text of the check in progress; an HTTP reply for any other text is dropped.
		private string m_CheckedText;

		/// <summary>
		/// The timer and the event wiring come from InitializeComponent, so nothing is checked
		/// until the text first changes.
		/// </summary>
		public PingAddressBox()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Fires for every edit, including when the Text property is set from code, so each edit
		/// both clears the status and postpones the check.
		/// </summary>
		private void URLTextBox_TextChanged(object sender, EventArgs e)
		{
			OnTextChanged(e);
			// Clearing this makes any HTTP continuation still in flight see a mismatch and drop
			// its reply, so a result for old text cannot overwrite the fresh blank status.
			m_CheckedText = null;
			// The icon and tooltip are blanked at once; the user sees no stale result while
			// typing.
			ControlMethods.InvokeOnRequired(this, () =>
			{
				StatusPictureBox.Image = null;
				StatusToolTip.SetToolTip(StatusPictureBox, string.Empty);
			}, ControlMethods.InvokeOptions.Always);

			// Reset the timer
			PingStartTimer.Enabled = false;
			// Turning the timer off and on again restarts its 3000 ms countdown. With keys typed
			// at 0 s and 2 s, the tick comes at 5 s, not 3 s.
			PingStartTimer.Enabled = true;
			PingStartTimer.Start();
		}

		/// <summary>
		/// Any property change of the inner text box is reported as a TextChanged of this control.
		/// Unlike URLTextBox_TextChanged, this handler neither clears the status nor restarts the
		/// timer.
		/// </summary>
		private void URLTextBox_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			OnTextChanged(EventArgs.Empty);
		}

		private void ChildControl_ChangeUICues(object sender, UICuesEventArgs e)
		{
			OnChangeUICues(e);
		}

		private void ChildControl_ControlAdded(object sender, ControlEventArgs e)
		{
			OnControlAdded(e);
		}

		private void ChildControl_ControlRemoved(object sender, ControlEventArgs e)
		{
			OnControlRemoved(e);
		}

		private void ChildControl_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			OnHelpRequested(hlpevent);
		}

		private void URLTextBox_ImeModeChanged(object sender, EventArgs e)
		{
			OnImeModeChanged(e);
		}

		private void ChildControl_StyleChanged(object sender, EventArgs e)
		{
			OnStyleChanged(e);
		}

		private void ChildControl_DragDrop(object sender, DragEventArgs e)
		{
			OnDragDrop(e);
		}

		private void ChildControl_GiveFeedback(object sender, GiveFeedbackEventArgs e)
		{
			OnGiveFeedback(e);
		}

		private void ChildControl_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
		{
			OnQueryContinueDrag(e);
		}

		private void ChildControl_SystemColorsChanged(object sender, EventArgs e)
		{
			OnSystemColorsChanged(e);
		}

		/// <summary>
		/// Raises this control's Paint with the picture box's own PaintEventArgs, so a Paint
		/// handler here draws with the icon's Graphics and clip area, not this control's.
		/// </summary>
		private void StatusPictureBox_Paint(object sender, PaintEventArgs e)
		{
			OnPaint(e);
		}

		private void ChildControl_Validated(object sender, EventArgs e)
		{
			OnValidated(e);
		}

		private void ChildControl_Validating(object sender, CancelEventArgs e)
		{
			OnValidating(e);
		}

		private void ChildControl_MouseDown(object sender, MouseEventArgs e)
		{
			OnMouseDown(e);
		}

		private void ChildControl_MouseMove(object sender, MouseEventArgs e)
		{
			OnMouseMove(e);
		}

		private void ChildControl_MouseUp(object sender, MouseEventArgs e)
		{
			OnMouseUp(e);
		}

		/// <summary>
		/// The key handlers are wired only on the text box, since the picture box does not take
		/// focus (TabStop is false).
		/// </summary>
		private void URLTextBox_KeyDown(object sender, KeyEventArgs e)
		{
			OnKeyDown(e);
		}

		private void URLTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			OnKeyPress(e);
		}

		private void URLTextBox_KeyUp(object sender, KeyEventArgs e)
		{
			OnKeyUp(e);
		}

		private void URLTextBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			OnPreviewKeyDown(e);
		}

		/// <summary>
		/// Reads and writes go straight to the inner text box. Setting it from code therefore
		/// triggers URLTextBox_TextChanged and schedules a new check, just like typing.
		/// </summary>
		public override string Text
		{
			get
			{
				return URLTextBox.Text;
			}
			set
			{
				URLTextBox.Text = value;
			}
		}
		/// <summary>
		/// The three Do* flags are read inside the background task when each step is reached, not
		/// when the check starts. Changing one during a check affects only the steps that have not
		/// run yet.
		/// </summary>
		[Category("Garvavia"), Bindable(true), Description("Determines if the control will do a Ping request."), DefaultValue(typeof(bool), "true"), Browsable(true), Localizable(true)]public bool DoPing
		{
			get
			{
				return m_DoPing;
			}
			set
			{
				m_DoPing = value;
			}
		}
		[Category("Garvavia"), Bindable(true), Description("Determines if the control will do an HTTP request."), DefaultValue(typeof(bool), "true"), Browsable(true), Localizable(true)]public bool DoHttp
		{
			get
			{
				return m_DoHttp;
			}
			set
			{
				m_DoHttp = value;
			}
		}
		// Determines whether we use the file system logic or not
		private bool m_DoFileSystem = true;
		[Category("Garvavia"), Bindable(true), Description("Determines if the control will do a file system request."), DefaultValue(typeof(bool), "true"), Browsable(true), Localizable(true)]public bool DoFileSystem
		{
			get
			{
				return m_DoFileSystem;
			}
			set
			{
				m_DoFileSystem = value;
			}
		}
		/// <summary>
		/// Passed through to the inner HighlightTextBox; this control keeps no copy of its own.
		/// </summary>
		[Category("Garvavia Elements"), DefaultValue(typeof(Color), "Color.Blue")]public Color AutoHighlightColor
		{
			get
			{
				return URLTextBox.AutoHighlightColor;
			}
			set
			{
				URLTextBox.AutoHighlightColor = value;
			}
		}
		/// <summary>
		/// Content serialization makes the designer write out the items of the inner box's
		/// collection rather than replacing the collection object.
		/// </summary>
		[Editor("System.Windows.Forms.Design.StringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor)), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]public StringCollection HighlightTexts
		{
			get
			{
				return URLTextBox.HighlightTexts;
			}
			set
			{
				URLTextBox.HighlightTexts = value;
			}
		}
		[Editor("System.Windows.Forms.Design.StringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor)), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]public StringCollection HighlightRegexs
		{
			get
			{
				return URLTextBox.HighlightRegexs;
			}
			set
			{
				URLTextBox.HighlightRegexs = value;
			}
		}
		/// <summary>
		/// Forwards to the inner text box.
		/// </summary>
		[DefaultValue(true)]public bool Multiline
		{
			get
			{
				return URLTextBox.Multiline;
			}
			set
			{
				URLTextBox.Multiline = value;
			}
		}

		// This is the logic that starts a timer that will get processed after 3 seconds.
		//  this is used to process the ping operation, but if the user starts typing again
		//  we don't want to call ping, we would rather wait for the next time they stop typing.
		private void PingStartTimer_Tick(object sender, EventArgs e)
		{
			// Stopping first makes the timer fire once per pause instead of every 3000 ms.
			PingStartTimer.Enabled = false;
			// While the previous check is still Running, the timer is re-armed and this tick
			// skips, so the new text is checked about 3000 ms later instead of running alongside
			// the old check.
			if (m_AsyncTask != null && m_AsyncTask.Status == TaskStatus.Running)
			{
				PingStartTimer.Enabled = true;
				return;
			}

			// Done on the UI thread before the task starts, so DoneTyping handlers can read
			// controls safely.
			string processedText = OnDoneTyping(URLTextBox.Text);
			// Set before the task starts so that the HTTP continuation compares against this exact
			// text.
			m_CheckedText = processedText;
			// The steps run in order and stop at the first one that returns true. A step that
			// returns false has already shown a warning, which a later step may overwrite.
			m_AsyncTask = Task.Factory.StartNew(() =>
			   {
				   if (DoFileSystem)
				   {
					   // True only when the text names an existing file.
					   if (ProcessFileSystemRequest(processedText))
					   {
						   return;
					   }
				   }

				   try
				   {
					   Uri uri;
					   // Text that is a file URI, such as a drive path, stops here even if the
					   // file step failed or is off, so no ping or HTTP request is made for it.
					   // For a relative Uri, as a bare host name with no scheme parses, IsFile
					   // throws; the empty catch lets such text go on to the ping.
					   if (Uri.TryCreate(processedText, UriKind.RelativeOrAbsolute, out uri))
					   {
						   if (uri.IsFile)
						   {
							   return;
						   }
					   }
				   }
				   catch
				   {
				   }

				   // Do the ping test
				   try
				   {
					   if (DoPing)
					   {
						   if (ProcessPing(processedText))
						   {
							   return;
						   }
					   }
				   }
				   catch (Exception ex)
				   {
					   // Ping.Send usually wraps the real cause, for example a name that cannot be
					   // resolved, in InnerException, so that message is shown when present.
					   // Execution then falls through to the HTTP step.
					   if (ex.InnerException != null)
					   {
						   SetErrorMessage(ex.InnerException.Message);
					   }
					   else
					   {
						   SetErrorMessage(ex.Message);
					   }
				   }

				   // Ping may have failed, let's try a WEB test
				   try
				   {
					   // Reached after a failed or disabled ping. HTTPRequest returns true as soon
					   // as the request is sent; the icon is set later by its continuation.
					   if (DoHttp)
					   {
						   if (HTTPRequest(processedText))
						   {
							   return;
						   }
					   }
				   }
				   catch
				   {
				   }
			   });
		}

		/// <summary>
		/// Returns true only after showing the file-found mark. A non-file URI returns false
		/// without any warning, leaving the waiting icon for the ping step to replace. A missing
		/// file returns false with a warning.
		/// </summary>
		private bool ProcessFileSystemRequest(string processedText)
		{
			try
			{
				// Shows the loading icon before any check, so even text that turns out not to be a
				// file briefly shows as waiting.
				SetWaitingForFileSystem();

				Uri uri;
				if (Uri.TryCreate(processedText, UriKind.RelativeOrAbsolute, out uri))
				{
					// Text that does not parse as a Uri at all skips this test and is still
					// checked with File.Exists. If IsFile throws on a relative Uri, the catch
					// below makes the method return false silently.
					if (!uri.IsFile)
					{
						return false;
					}
				}

				if (File.Exists(processedText))
				{
					SetFileFoundSuccess();
					return true;
				}

				// Shown even though the ping and HTTP steps are skipped afterwards for a file URI,
				// so this warning stays as the final status.
				SetErrorMessage(string.Format("File '{0}' not found.", processedText));
				return false;
			}
			catch
			{
			}

			return false;
		}

		/// <summary>
		/// Sends one synchronous ping from the background task. It returns true only for
		/// IPStatus.Success. Any other status shows its resource message and returns false, so the
		/// caller goes on to HTTP.
		/// </summary>
		private bool ProcessPing(string processedText)
		{
			try
			{
				SetWaitingForPing();
				string ip = processedText;
				if (ip.StartsWith("http://"))
				{
					ip = processedText.Replace("http://", string.Empty);
				}
				if (ip.StartsWith("https://"))
				{
					ip = processedText.Replace("https://", string.Empty);
				}
				if (ip.StartsWith("ftp://"))
				{
					ip = processedText.Replace("ftp://", string.Empty);
				}
				// Blocks the background task until a reply or the Ping class's default timeout.
				PingReply reply = m_Ping.Send(ip);
				switch (reply.Status)
				{
					case IPStatus.BadDestination:
						{
							SetErrorMessage(Resources.BadDestinationMessage);

							break;
						}

					case IPStatus.BadHeader:
						{
							SetErrorMessage(Resources.BadHeaderMessage);

							break;
						}

					case IPStatus.BadOption:
						{
							SetErrorMessage(Resources.BadOptionMessage);

							break;
						}

					case IPStatus.BadRoute:
						{
							SetErrorMessage(Resources.BadRouteMessage);

							break;
						}

					case IPStatus.DestinationHostUnreachable:
						{
							SetErrorMessage(Resources.DestinationHostUnreachableMessage);

							break;
						}

					case IPStatus.DestinationNetworkUnreachable:
						{
							SetErrorMessage(Resources.DestinationNetworkUnreachableMessage);

							break;
						}

					case IPStatus.DestinationPortUnreachable:
						{
							SetErrorMessage(Resources.DestinationPortUnreachableMessage);

							break;
						}

					case IPStatus.DestinationProtocolUnreachable:
						{
							SetErrorMessage(Resources.DestinationOrProtocolUnreachableMessage);

							break;
						}

					case IPStatus.DestinationScopeMismatch:
						{
							SetErrorMessage(Resources.DestinationScopeMismatchMessage);

							break;
						}

					case IPStatus.DestinationUnreachable:
						{
							SetErrorMessage(Resources.DestinationUnreachableMessage);

							break;
						}

					case IPStatus.HardwareError:
						{
							SetErrorMessage(Resources.HardwareErrorMessage);

							break;
						}

					case IPStatus.IcmpError:
						{
							SetErrorMessage(Resources.ICMPErrorMessage);

							break;
						}

					case IPStatus.NoResources:
						{
							SetErrorMessage(Resources.NoResourcesMessage);

							break;
						}

					case IPStatus.PacketTooBig:
						{
							SetErrorMessage(Resources.PacketTooBigMessage);

							break;
						}

					case IPStatus.ParameterProblem:
						{
							SetErrorMessage(Resources.ParameterProblemMessage);

							break;
						}

					case IPStatus.SourceQuench:
						{
							SetErrorMessage(Resources.SourceQuenchMessage);

							break;
						}

					// The only status that ends the check here; every other case breaks out to
					// return false.
					case IPStatus.Success:
						{
							SetPingSuccess();
							return true;
						}

					case IPStatus.TimedOut:
						{
							SetErrorMessage(Resources.TimedOutMessage);

							break;
						}

					case IPStatus.TimeExceeded:
						{
							SetErrorMessage(Resources.TimeExceededMessage);

							break;
						}

					case IPStatus.TtlExpired:
						{
							SetErrorMessage(Resources.TTLExpiredMessage);

							break;
						}

					case IPStatus.TtlReassemblyTimeExceeded:
						{
							SetErrorMessage(Resources.TTLReassemblyTimeMessage);

							break;
						}

					// Unknown shares the default branch, so any status not listed above shows the
					// same unknown message.
					case IPStatus.Unknown:
					default:
						{
							SetErrorMessage(Resources.UnknownMessage);

							break;
						}

					case IPStatus.UnrecognizedNextHeader:
						{
							SetErrorMessage(Resources.UnrecognizedNextHeaderMessage);

							break;
						}
				}
			}
			catch
			{
				// The caller shows the message of what Send throws.
				throw;
			}

			return false;
		}
		/// <summary>
		/// The Set* methods are called from the background task and from HTTP continuations. They
		/// route the image and tooltip change through ControlMethods.InvokeOnRequired rather than
		/// touching the controls directly.
		/// </summary>
		private void SetURLSuccess()
		{
			ControlMethods.InvokeOnRequired(this, () =>
			{
				StatusPictureBox.Image = Resources.CheckMark;
				StatusPictureBox.Invalidate();
				StatusToolTip.SetToolTip(StatusPictureBox, Resources.WebSuccessMessage);
			}, ControlMethods.InvokeOptions.Always);
		}
		private void SetFileFoundSuccess()
		{
			ControlMethods.InvokeOnRequired(this, () =>
			{
				StatusPictureBox.Image = Resources.CheckMark;
				StatusPictureBox.Invalidate();
				StatusToolTip.SetToolTip(StatusPictureBox, Resources.FileFoundSuccessMessage);
			}, ControlMethods.InvokeOptions.Always);
		}

		private void SetPingSuccess()
		{
			ControlMethods.InvokeOnRequired(this, () =>
			{
				StatusPictureBox.Image = Resources.CheckMark;
				StatusPictureBox.Invalidate();
				StatusToolTip.SetToolTip(StatusPictureBox, Resources.PingSuccessMessage);
			}, ControlMethods.InvokeOptions.Always);
		}
		private void SetWaitingForPing()
		{
			ControlMethods.InvokeOnRequired(this, () =>
			{
				StatusPictureBox.Image = Resources.Loading;
				StatusPictureBox.Invalidate();
				StatusToolTip.SetToolTip(StatusPictureBox, Resources.WaitingForPingMessage);
			}, ControlMethods.InvokeOptions.Always);
		}

		private void SetWaitingForFileSystem()
		{
			ControlMethods.InvokeOnRequired(this, () =>
			{
				StatusPictureBox.Image = Resources.Loading;
				StatusPictureBox.Invalidate();
				StatusToolTip.SetToolTip(StatusPictureBox, Resources.WaitingForPingMessage);
			}, ControlMethods.InvokeOptions.Always);
		}
		/// <summary>
		/// Used for every failure text. The message is captured by the lambda and applied with the
		/// warning icon.
		/// </summary>
		private void SetErrorMessage(string message)
		{
			ControlMethods.InvokeOnRequired(this, () =>
			{
				StatusPictureBox.Image = Resources.Warning;
				StatusToolTip.SetToolTip(StatusPictureBox, message);
			}, ControlMethods.InvokeOptions.Always);
		}

		/// <summary>
		/// Starts an asynchronous GET and returns true once it is under way, not when it succeeds;
		/// false or a warning means the request could not even be created. tryCount is the number
		/// of retries left for name-resolution failures.
		/// </summary>
		private bool HTTPRequest(string address, int tryCount = 2)
		{
			Uri uri = null;
			try
			{
				string sourceUri = address;
				if (!sourceUri.StartsWith("http://") && !sourceUri.StartsWith("https://") && !sourceUri.StartsWith("\\"))
				{
					sourceUri = "http://" + sourceUri;
				}

				if (!Uri.TryCreate(sourceUri, UriKind.RelativeOrAbsolute, out uri))
				{
					SetErrorMessage(string.Format("'{0}' is an invalid URI.", address));
					return false;
				}

				var request = WebRequest.Create(uri);

				// tryCount is passed as the async state, so the continuation reads the remaining
				// retries from task.AsyncState.
				Task<WebResponse> waitForResponseTask = Task.Factory.FromAsync(request.BeginGetResponse, request.EndGetResponse, tryCount);

				waitForResponseTask.ContinueWith((task) =>
				{
					// A reply for text that is no longer being checked is dropped. m_CheckedText
					// becomes null on the next edit or changes on the next tick.
					if (address != m_CheckedText)
					{
						return;
					}
					HttpWebResponse response = null;
					try
					{
						response = (HttpWebResponse)task.Result;
					}
					catch (Exception ex)
					{
						// With the default of 2, a name that cannot be resolved is retried with 1
						// and then 0, so there are at most three attempts before the error is
						// shown.
						if ((int)task.AsyncState != 0)
						{
							// In this case we might need to retry the operation, if the message states could not resolve then we will try again.
							if (ex.InnerException.Message.Contains("The remote name could not be resolved:"))
							{
								// The task has already finished, so this continuation runs right
								// away and starts a fresh request with one retry less.
								task.ContinueWith((retryTask) =>
								{
									HTTPRequest(address, (int)task.AsyncState - 1);
								});
								return;
							}
						}

						// task.Result wraps failures in an AggregateException, so the
						// WebException's message is in InnerException. HttpWebRequest throws for
						// error statuses such as 404 or 500, so those are normally reported here
						// with that message.
						SetErrorMessage(ex.InnerException.Message);
						return;
					}
					finally
					{
						// The finally block runs on every path, including the early returns in the
						// catch, so a response that was received is always closed.
						if (response != null)
						{
							response.Close();
						}
					}

					// Only OK counts as success; other 2xx and redirect codes still show as
					// warnings. A code not listed here leaves the icon as the ping step left it.
					switch (response.StatusCode)
					{
						case HttpStatusCode.Accepted:
							{
								SetErrorMessage(Resources.WebAcceptedMessage);

								break;
							}

						case HttpStatusCode.Continue:
							{
								SetErrorMessage(Resources.WebContinueMessage);

								break;
							}

						case HttpStatusCode.Created:
							{
								SetErrorMessage(Resources.WebCreatedMessage);

								break;
							}

						case HttpStatusCode.NoContent:
							{
								SetErrorMessage(Resources.WebNoContentMessage);

								break;
							}

						case HttpStatusCode.NonAuthoritativeInformation:
							{
								SetErrorMessage(Resources.WebNonAuthoritativeInformationMessage);

								break;
							}

						case HttpStatusCode.OK:
							{
								SetURLSuccess();
								break;
							}

						case HttpStatusCode.PartialContent:
							{
								SetErrorMessage(Resources.WebPartialContentMessage);

								break;
							}

						case HttpStatusCode.ResetContent:
							{
								SetErrorMessage(Resources.WebResetContentMessage);

								break;
							}

						case HttpStatusCode.SwitchingProtocols:
							{
								SetErrorMessage(Resources.WebSwitchingProtocolsMessage);

								break;
							}

						case HttpStatusCode.UseProxy:
							{
								SetErrorMessage(Resources.WebUseProxyMessage);

								break;
							}

						case HttpStatusCode.MultipleChoices:
							{
								SetErrorMessage(Resources.WebAmbiguousOrMultipleChoicesMessage);

								break;
							}

						case HttpStatusCode.BadGateway:
							{
								SetErrorMessage(Resources.WebBadGatewayMessage);

								break;
							}

						case HttpStatusCode.BadRequest:
							{
								SetErrorMessage(Resources.WebBadRequestMessage);

								break;
							}

						case HttpStatusCode.Conflict:
							{
								SetErrorMessage(Resources.WebConflictMessage);

								break;
							}

						case HttpStatusCode.ExpectationFailed:
							{
								SetErrorMessage(Resources.WebExpectationFailedMessage);

								break;
							}

						case HttpStatusCode.Forbidden:
							{
								SetErrorMessage(Resources.WebForbiddenMessage);

								break;
							}

						case HttpStatusCode.Found:
							{
								SetErrorMessage(Resources.WebFoundOrRedirectMessage);

								break;
							}

						case HttpStatusCode.GatewayTimeout:
							{
								SetErrorMessage(Resources.WebGatewayTimeoutMessage);

								break;
							}

						case HttpStatusCode.Gone:
							{
								SetErrorMessage(Resources.WebGoneMessage);

								break;
							}

						case HttpStatusCode.HttpVersionNotSupported:
							{
								SetErrorMessage(Resources.WebHttpWersionNotsupportedMessage);

								break;
							}

						case HttpStatusCode.InternalServerError:
							{
								SetErrorMessage(Resources.WebInternalServerErrorMessage);

								break;
							}

						case HttpStatusCode.LengthRequired:
							{
								SetErrorMessage(Resources.WebLengthRequiredMessage);

								break;
							}

						case HttpStatusCode.MethodNotAllowed:
							{
								SetErrorMessage(Resources.WebMethodNotAllowedMessage);

								break;
							}

						case HttpStatusCode.MovedPermanently:
							{
								SetErrorMessage(Resources.WebMovedOrMovedPermanentlyMoMessage);

								break;
							}

						case HttpStatusCode.NotAcceptable:
							{
								SetErrorMessage(Resources.WebNotAcceptableMessage);

								break;
							}

						case HttpStatusCode.NotFound:
							{
								SetErrorMessage(Resources.WebNotFoundMessage);

								break;
							}

						case HttpStatusCode.NotImplemented:
							{
								SetErrorMessage(Resources.WebNotImplementedMessage);

								break;
							}

						case HttpStatusCode.NotModified:
							{
								SetErrorMessage(Resources.WebNotModifiedMessage);

								break;
							}

						case HttpStatusCode.PaymentRequired:
							{
								SetErrorMessage(Resources.WebPaymentRequiredMessage);

								break;
							}

						case HttpStatusCode.PreconditionFailed:
							{
								SetErrorMessage(Resources.WebPreconditionFailedMessage);

								break;
							}

						case HttpStatusCode.ProxyAuthenticationRequired:
							{
								SetErrorMessage(Resources.WebProcyAuthenticationRequiredMessage);

								break;
							}

						case HttpStatusCode.TemporaryRedirect:
							{
								SetErrorMessage(Resources.WebRedirectKeepVerbOrTemporaryRedirectMessage);

								break;
							}

						case HttpStatusCode.SeeOther:
							{
								SetErrorMessage(Resources.WebredirectMethodOrSeeOtherMessage);

								break;
							}

						case HttpStatusCode.RequestedRangeNotSatisfiable:
							{
								SetErrorMessage(Resources.WebRequestedRangeNotSatisfiableMessage);

								break;
							}

						case HttpStatusCode.RequestEntityTooLarge:
							{
								SetErrorMessage(Resources.WebRequestEntityTooLargeMessage);

								break;
							}

						case HttpStatusCode.RequestTimeout:
							{
								SetErrorMessage(Resources.WebRequestTimeoutMessage);

								break;
							}

						case HttpStatusCode.RequestUriTooLong:
							{
								SetErrorMessage(Resources.WebRequestUriTooLongMessage);

								break;
							}

						case HttpStatusCode.ServiceUnavailable:
							{
								SetErrorMessage(Resources.WebServiceUnavailableMessage);

								break;
							}

						case HttpStatusCode.Unauthorized:
							{
								SetErrorMessage(Resources.WebUnathourizedMessage);

								break;
							}

						case HttpStatusCode.UnsupportedMediaType:
							{
								SetErrorMessage(Resources.WebUnsupportedMediaTypeMessage);

								break;
							}

						case HttpStatusCode.Unused:
							{
								SetErrorMessage(Resources.WebUnusedMessage);

								break;
							}
					}

				});
			}
			catch (Exception ex)
			{
				// Covers failures while building or sending the request, such as WebRequest.Create
				// rejecting the Uri. Errors inside the continuation are not caught here.
				SetErrorMessage(ex.Message);
				return false;
			}

			// Means only that the request was sent; the outcome is shown later by the
			// continuation.
			return true;
		}
	}
}
