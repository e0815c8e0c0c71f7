using System;
using System.Threading;
using System.Globalization;

namespace Garvavia.Threading
{
	/// <summary>
	///  Defintes a simple thread that just processes the latest item set to it
	/// </summary>
	/// <typeparam name="T">the type of msg it should process, needs to support ICloneable</typeparam>
	public class ProcessElement<T> where T : ICloneable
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

		/// <summary>
		/// Event for when the class itself inits
		/// </summary>
		public event EventHandler Init;
        private readonly Thread m_Thread;

        private volatile bool m_QuitFlag;

        private volatile bool m_WaitingForProcessing;

        public ProcessElement() : this("Process Item")
		{
		}

		
		/// <summary>
		/// This auto reset flag is used to signal if an item is incoming for the queue
		/// </summary>
        private readonly AutoResetEvent m_ProcessingFlag = new AutoResetEvent(false);

        /// <summary>
		/// This is where the item is stored
		/// </summary>
		private object m_ItemToProcessLock = new object();
		/// <summary>
		/// Holds one item only; a newer QueueItemToProcess overwrites any item not yet taken.
		/// </summary>
		private T m_ItemToProcess = default;

		public ProcessElement(string threadName)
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

        protected void OnInit()
        {
            // Notify the listener that the processing thread has started
            if (Init == null)
                return;

            EventArgs e = new EventArgs();
            Init(this, e);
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

            ThreadingEventArgs<T> args = new ThreadingEventArgs<T>(item);
            ProcessSuccess(this, args);
        }

        private void QueueProcessingThread()
        {
            T itemToprocess = default;

            // Raised on the worker thread before it first waits.
            OnInit();

            do
            {
                try
                {
                    // Only waits when the last pass found nothing, so items set during processing
                    // are picked up without waiting.
                    if (itemToprocess == null)
                    {
                        m_WaitingForProcessing = true;
                        m_ProcessingFlag.WaitOne();
                        m_WaitingForProcessing = false;
                    }

                    // Takes a clone and clears the slot, so the caller may keep changing its own
                    // item.
                    itemToprocess = GetItemFromQueue();

                    if (itemToprocess == null)
                        continue;

                    OnProcessItem(itemToprocess);
                    OnProcessSuccess(itemToprocess);
                }
                catch (ThreadAbortException)
                {
                    //when this ocours stop processing
                    m_QuitFlag = true;
                }
                catch (Exception Ex)
                {
                    // On error itemToprocess keeps its value, so the next pass skips the wait and
                    // fetches again.
                    OnErrorProcessing(itemToprocess, Ex);
                }
            }

            while (!m_QuitFlag);
        }

        /// <summary>
        /// Just gets a copy of the stored item and clears it
        /// </summary>
        /// <returns>a copy of the stored item, or none if there is no item</returns>
        private T GetItemFromQueue()
        {
            T item = default;
            lock (m_ItemToProcessLock)
            {
                if (m_ItemToProcess != null)
                    item = (T)m_ItemToProcess.Clone();

                m_ItemToProcess = default;
            }
            return item;
        }


        /// <summary>
        ///  sets the item to be processed
        /// </summary>
        /// <param name="item">the item to be added</param>
        public void QueueItemToProcess(T item)
        {
            lock (m_ItemToProcessLock)
            {
                m_ItemToProcess = item;
            }
            // Auto reset: several sets before the worker wakes lead to a single pass over the
            // latest item.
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
            if (m_Thread == null)
                return;

            // The worker blocked in WaitOne never sees this flag, so Join usually times out after
            // a second.
            m_QuitFlag = true;

            // wait up to a second for the thread to die smoothly
            if (m_Thread != null &&
                m_Thread.IsAlive)
            {
                m_Thread.Join(1000);
                // Called even when Join succeeded; Abort on a finished thread has no effect.
                m_Thread.Abort();
            }
        }

		public void SleepTillAllMessagesDequeued()
		{
			// Busy spin with no sleep; it returns once the worker is blocked waiting.
			while (!m_WaitingForProcessing)
				continue;
		}
        #endregion

    }
}
