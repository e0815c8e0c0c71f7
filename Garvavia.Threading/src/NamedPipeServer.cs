using System;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using System.Diagnostics;
using System.Globalization;


namespace Garvavia.Threading
{
	/// <summary>
	/// Defines a simple string-oriented 'protocol' for passing messages between
	/// the monitor and the logging server via a Windows Named Pipe
	/// </summary>
	public class NamedPipeServer
	{
		/// <summary>
		/// threading actions
		/// </summary>
		private readonly Thread m_Thread;

		/// <summary>
		///  the pipe to the msg server
		/// </summary>
		private NamedPipeServerStream m_InternalServerPipe;

		/// <summary>
		///  when true the app is trying to smoothly shutdown
		/// if the thread is idle then dont try to send more msg
		/// and just shutdown the app at once
		/// </summary>
		private volatile bool m_QuitFlag;

		/// <summary>
		/// When the process receives a message from the client,
		/// raise the ProcessMessage event to invoke function that
		/// actually handles the message
		/// </summary>
		public event EventHandler<ThreadingEventArgs<string>> ProcessMessage;

        /// <summary>
        /// Kept so Stop can connect a client to the same name to unblock WaitForConnection.
        /// </summary>
        private string m_PipeName = string.Empty;
		#region -- Constructor (Public) --

		/// <summary>
		/// Constructor only specifying pipe name to use
		/// </summary>
		/// <param name="pipeName">the message pipe to use for this service</param>
		public NamedPipeServer(string pipeName)
		{
		    m_PipeName	= pipeName;
            Thread thread = new Thread(PipeThread);
            thread.Name = string.Format("Pipe Thread '{0}'", pipeName);
            thread.CurrentCulture = new CultureInfo("en-US");
            thread.CurrentUICulture = new CultureInfo("en-US");
            // Background so a blocked pipe wait never keeps the process alive.
            thread.IsBackground = true;
            m_Thread = thread;
		}

		#endregion

		#region -- Protected Functions --

		/// <summary>
		/// Notifies event handler that there is a message to be processed, if any
		/// </summary>
		/// <param name="message">the message to process or none if its empty</param>
		protected void OnProcessMessage(string message)
		{
			// Notify the message handler we've found a message 
			if (ProcessMessage == null)
				return;

			ThreadingEventArgs<string> e = new ThreadingEventArgs<string>(message);
			ProcessMessage(this, e);
		}

		#endregion


		#region -- Private Functions --

		/// <summary>
		/// Main processing routine for this class
		/// performs the reading of the pipe and notifying thereafter
		/// </summary>
		private void PipeThread()
		{
			try
			{
				// Inbound only, message mode, at most 254 server instances for this name.
				m_InternalServerPipe = new NamedPipeServerStream(
				    m_PipeName, PipeDirection.In, 254, 
					PipeTransmissionMode.Message);
				// Create a stream reader for the server pipe
				using (StreamReader reader = new StreamReader (m_InternalServerPipe))
				{					
					do
					{
						try
						{
							string message;

							// Quiting Trying to connect to the pipe, just return
							if (m_QuitFlag)
								return;

							// WaitForConnection blocks until a client connects; the quit flag is
							// checked again afterwards because Stop wakes it by connecting.
							if (!m_InternalServerPipe.IsConnected)
								m_InternalServerPipe.WaitForConnection();

							// Quiting Trying to connect to the pipe, just return
							if (m_QuitFlag)
								return;

							if (!m_InternalServerPipe.IsConnected)
								continue;

							// Quiting Trying to connect to the pipe, just return
							if (m_QuitFlag)
								return;

							// Read a line from the pipe
							message = reader.ReadLine();

							// Attempt to process the message; a handler's error is traced and the
							// listener goes on with the next message.
							if (message != null)
							{
								try
								{
									OnProcessMessage(message);
								}
								catch (Exception exc) when (!(exc is ThreadAbortException))
								{
									Trace.TraceError("Processing pipe message failed: {0}", exc);
								}
							}
						}
						catch (IOException)
						{
							// Quiting Trying to connect to the pipe, just return
							if (m_QuitFlag)
								return;

							// After an IO error the pipe is disconnected so the next pass waits
							// for a new client.
							m_InternalServerPipe.Disconnect();
						}
						catch (Exception)
						{
							// Any other error stops the listener for good.
							m_QuitFlag = true;
							return;
						}
					}
					while (!m_QuitFlag);
				}
			}
			catch (ThreadAbortException)
			{
				m_QuitFlag = true;
			}
		}

		#endregion

		#region -- Public Abstract Functions --

		/// <summary>
		/// starts the thread to read the messages
		/// </summary>
		public void Start()
		{
			// Exact match of Unstarted and Background, so a second call after starting does
			// nothing.
			if (m_Thread.ThreadState == (System.Threading.ThreadState.Unstarted | System.Threading.ThreadState.Background))
				m_Thread.Start();
		}

		/// <summary>
		/// stops the thread reading the messages
		/// </summary>		
		public void Stop()
		{
			try
			{
				m_QuitFlag = true;

				if (m_Thread == null || !m_Thread.IsAlive)
					return;

				// wait up to 100 ms for the thread to die smoothly
				m_Thread.Join(100);

				if (m_Thread.IsAlive)
					m_Thread.Abort();

				// A short client connect wakes a WaitForConnection that may still be blocked, while
				// the server pipe is still open; failure is ignored.
				try
				{
					using (NamedPipeClientStream client = new NamedPipeClientStream (m_PipeName))
					{
						client.Connect(100); // time outs after 100 ms if couldnt connect.
					}
				}
				catch (Exception)
				{
				}

				if (m_InternalServerPipe != null)
				{
					// Disposed after the abort and the wake-up so the thread no longer uses the stream.
					m_InternalServerPipe.Dispose();
					m_InternalServerPipe = null;
				}
			}
			catch
			{ 
				//quiet
			}
		}
		#endregion
	}
}
