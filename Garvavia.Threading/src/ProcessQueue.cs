using System;
using System.Collections.Generic;
using System.Threading;
using System.Globalization;

namespace Garvavia.Threading
{
	/// <summary>
	///  This class defines a queueing of objects to be processed in a background task by a thread
	/// </summary>
	/// <typeparam name="T">the type of msg it should process</typeparam>
	public class ProcessQueue<T>
	{
		/// <summary>
		/// Handles the error object that occoured durnig processing via delegates
		/// </summary>
		public event EventHandler<ErrorThreadingEventArgs<T>> ErrorProcessing;
		
		/// <summary>
		/// Notifies the application that an item was processes successfully and
		/// provides the item that was processed
		/// </summary>
		public event EventHandler<ThreadingEventArgs<T>> ProcessSuccess;

		/// <summary>
		/// Event for when the abstract class wants to process its self
		/// </summary>
		public event EventHandler<ThreadingEventArgs<T>> ProcessItem;
        private readonly Thread m_Thread;

        private volatile bool m_QuitFlag;

        private volatile bool m_WaitingForProcessing;

        public ProcessQueue() : this("Process Queue")
		{
		}

		
		/// <summary>
		/// This auto reset flag is used to signal if an item is incoming for the queue
		/// </summary>
        private readonly AutoResetEvent m_ProcessingFlag = new AutoResetEvent(false);

        /// <summary>
		/// This is where the items are stored
		/// </summary>
        private readonly Queue<T> m_ItemsToProcess = new Queue<T>();

        public ProcessQueue(string threadName)
		{
            Thread thread = new Thread(QueueProcessingThread);
            thread.Name = threadName;
            thread.CurrentCulture = new CultureInfo("en-US");
            thread.CurrentUICulture = new CultureInfo("en-US");
            thread.IsBackground = true;
            m_Thread = thread;
		}

		/// <summary>
		///  gets a value indicating if we are currently waiting for message
		/// </summary>
		public bool WaitingForMessage
		{
			get { return m_WaitingForProcessing; }
		}

		/// <summary>
		/// Notifies the implmenting class that an item needs to be processed sin
		/// </summary>
		/// <param name="item">the item to process</param>
		protected void OnProcessItem(T item)
		{
			// Notify the message handler we've found a message 
			if (ProcessItem == null)
				return;

			ThreadingEventArgs<T> e = new ThreadingEventArgs<T>(item);
			ProcessItem(this, e);
		}

		/// <summary>
		/// Notfies the implmenting class that an exception happened, and also provides the item
		/// ie missed for further processing if needed elsewhere
		/// </summary>
		/// <param name="item">the item that wasnt processed</param>
		/// <param name="e">the exception that ocoured</param>
		protected void OnErrorProcessing(T item, Exception e)
		{
			if (ErrorProcessing == null)
				return;

			ErrorThreadingEventArgs<T> args = new ErrorThreadingEventArgs<T>(item, e);
			ErrorProcessing(this, args);
		}

		/// <summary>
		/// Is invoked when an item was processed successfully
		/// </summary>
		/// <param name="item">the item that was processed</param>
		protected void OnProcessSuccess(T item)
		{
			if (ProcessSuccess == null)
				return;

			ThreadingEventArgs<T> args = new ThreadingEventArgs<T>( item );
			ProcessSuccess(this, args);
		}

		private void QueueProcessingThread()
		{
			T itemToprocess = default;

			do
			{
				try
				{                    
					// Checks the count first so the thread only blocks when nothing is queued.
					int itemsInQueue = Count();

					if (itemsInQueue == 0)
					{
						m_WaitingForProcessing = true;
						m_ProcessingFlag.WaitOne();
						m_WaitingForProcessing = false;

						// Stop sets the event after the flag, which lets the worker leave here
						// without taking more items.
						if (m_QuitFlag) 
							break;
					}

					itemToprocess = GetItemFromQueue();

					if (itemToprocess == null)
						continue;
	
					OnProcessItem(itemToprocess);
					OnProcessSuccess( itemToprocess);
				}
				catch(ThreadAbortException)
				{
					//when this ocours stop processing
					m_QuitFlag = true;
				}
				catch(Exception Ex)
				{
					// The failed item is already dequeued; it is passed to the error event and the
					// thread moves on.
					OnErrorProcessing(itemToprocess, Ex);
				}
			}
				
			while (!m_QuitFlag);
		}

		/// <summary>
		/// Just gets the head item in the queue and removes it from the queue as well
		/// </summary>
		/// <returns>the current top head of the queue, or none if the queue is empty</returns>
		private T GetItemFromQueue()
		{
			lock (m_ItemsToProcess)
			{
				if (m_ItemsToProcess.Count == 0)
					return default;

				return m_ItemsToProcess.Dequeue();
			}
		}

		/// <summary>
		/// Returns how many messages are in the queue
		/// </summary>
		/// <returns>The amount of messages in the count</returns>
		private int Count()
		{
			int count = 0;
			lock (m_ItemsToProcess)
				count = m_ItemsToProcess.Count;

			return count;
		}

		/// <summary>
		///  adds an item to the queue
		/// </summary>
		/// <param name="item">the item to be added</param>
		public void QueueItemToProcess(T item)
		{
			lock(m_ItemsToProcess)
				m_ItemsToProcess.Enqueue(item);
            // Auto reset: several enqueues may give one signal, and the worker drains by looping
            // until Count is zero.
            m_ProcessingFlag.Set();
		}

		#region -- Public Abstract Functions --

		/// <summary>
		/// starts the thread to read the messages
		/// </summary>
		public void Start()
		{
			if (m_Thread.ThreadState == (ThreadState.Unstarted | ThreadState.Background))
				m_Thread.Start();
		}

		/// <summary>
		/// stops the processing thread
		/// </summary>		
		public void Stop()
		{
			m_QuitFlag = true;

			// Wakes a worker blocked in WaitOne so it can see the flag and leave.
			m_ProcessingFlag.Set();
			
			// wait up to a second for the thread to die smoothly
			m_Thread.Join(1000);

			if (m_Thread != null &&
				m_Thread.IsAlive)
					m_Thread.Abort();
		}

		public void SleepTillAllMessagesDequeued()
		{
			while (!m_WaitingForProcessing)
				continue;
		}
		#endregion
	}
}
