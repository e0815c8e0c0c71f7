using System;
using System.Collections.Generic;
using System.Threading;
using System.Globalization;

namespace Garvavia.Threading
{
	/// <summary>
	/// This class only allows type T to be passed in and T must be of type ICloneable
	/// </summary>
	/// <typeparam name="T">A type T constrained by an item class ICloneable,
	/// the cloneable is used as a safe copy of the item</typeparam>
	public class Consumer<T> where T : class, ICloneable
	{
		/// <summary>
		///  delegate for event that ocours when an item is retreaved somehow
		/// </summary>
		/// <param name="sender">the class sending the event</param>
		/// <param name="e">the event arguments containing a clone of the item retrieved</param>
		protected delegate void ItemEvent(object sender, ThreadingEventArgs<T> e);

		/// <summary>
		///  event for when an item is retreaved somehow
		/// </summary>
		protected ItemEvent ItemRetrieved;
        private readonly List<Thread> m_BackgroundThreads = new List<Thread>();
        private IConsumerProducerQueue<T> m_ConsumerProducerQueue;
		/// <summary>
		/// Fixed at one thread; SetupAndStartThreads uses it as the number of workers to start.
		/// </summary>
		private int m_MaxThreadCount = 1;
        private bool m_ShutDownFlag;

		/// <summary>
		/// The constuctor for this class
		/// </summary>
		/// <param name="queue">the queue to retrieve items from</param>
		public Consumer(IConsumerProducerQueue<T> queue)
		{
			m_ConsumerProducerQueue = queue;
			m_ShutDownFlag = false;
			// Threads are not started here, so a derived class's ConsumeItem never runs before its
			// own constructor has finished; the owner calls SetupAndStartThreads once it is built.
		}

		/// <summary>
		///  gets or sets the queue that is used to retrieve items from
		/// </summary>
		public IConsumerProducerQueue<T> ConsumerProducerQueue
		{
			get { return m_ConsumerProducerQueue; }
			set { m_ConsumerProducerQueue = value; }
		}

		/// <summary>
		///   gets the amount of threads currently currently running
		/// </summary>
		public int ThreadsRunning
		{
			get
			{
				int runningThreads = 0;
				// Not locked; the thread list is only added to in SetupAndStartThreads.
				foreach (Thread thread in m_BackgroundThreads)
					// ThreadState is a set of flags and workers carry Background, so test the bits.
					if ((thread.ThreadState & (ThreadState.Aborted | ThreadState.Stopped | ThreadState.WaitSleepJoin)) == 0)
						runningThreads++;

				return runningThreads;
			}
		}

		/// <summary>
		///  gets the amount of threads currently sleeping
		/// </summary>
		public int ThreadsSleeping
		{
			get
			{
				int sleepingThreads = 0;
				foreach (Thread thread in m_BackgroundThreads)
					if ((thread.ThreadState & ThreadState.WaitSleepJoin) != 0)
						sleepingThreads++;

				return sleepingThreads;
			}
		}

		/// <summary>
		///  gets the amount of background threads total
		/// </summary>
		public int BackgroundThreadCount
		{
			get { return m_BackgroundThreads.Count; }
		}

		/// <summary>
		/// this is called when notifying the listen for the eevnt that an item has been retrieved
		/// </summary>
		/// <param name="e"></param>
		public virtual void OnItemRetrieved(ThreadingEventArgs<T> e)
		{
			if (ItemRetrieved != null)
				ItemRetrieved(this, e);
		}

		/// <summary>
		/// stops the current background threads
		/// </summary>
		public void ShutDownThreads()
		{
			m_ShutDownFlag = true;
			// Abort is needed because workers block in WaitForQueuedItem and would not see the
			// flag until another item arrives.
			foreach (Thread thread in m_BackgroundThreads)
				thread.Abort();
		}

		/// <summary>
		///  sets everything in motion; call it once the consumer is constructed
		/// </summary>
		public void SetupAndStartThreads()
		{
			// Each call adds more threads, so calling this again after the constructor doubles the
			// worker count.
			for (int i = 0; i < m_MaxThreadCount; i++)
			{
				Thread newThread = new Thread(BackgroundActionHandler);
				// Workers use a fixed en-US culture so formatting does not depend on the machine's
				// settings.
				newThread.CurrentCulture = new CultureInfo("en-US");
                newThread.CurrentUICulture = new CultureInfo("en-US");
                // Background threads do not keep the process alive at exit.
                newThread.IsBackground = true;
				m_BackgroundThreads.Add(newThread);
				newThread.Start();
			}
		}

		/// <summary>
		/// waits till all the threads are sleeping
		/// </summary>
		public void WaitTillAllThreadsSleeping()
		{
			// Polls every 10 ms; it returns once every worker is blocked, stopped or aborted.
			while (ThreadsRunning != 0)
				Thread.Sleep(10);
		}

		/// <summary>
		///  handls the actual retrieval of item from queue and startign hte item processing
		/// </summary>
		private void BackgroundActionHandler()
		{
			try
			{
				while (!m_ShutDownFlag)
				{
					T nextItem = m_ConsumerProducerQueue.WaitForQueuedItem();

					ThreadingEventArgs<T> e = new ThreadingEventArgs<T>();
					// Listeners get a clone; the original item goes to ConsumeItem.
					e.Item = (T) nextItem.Clone ();

					try
					{
						OnItemRetrieved(e);
						ConsumeItem(nextItem);
					}
					catch (Exception exc) when (!(exc is ThreadAbortException))
					{
						// An item that fails to be consumed does not end the worker or the process;
						// the worker goes on with the next item.
					}
				}
			}
			catch (ThreadAbortException)
			{
			}
		}

		/// <summary>
		///  the class overriding this will consume consume the item picked up
		/// </summary>
		/// <param name="item">the item to be consumed</param>
		public virtual void ConsumeItem(T item)
		{
		}
	}
}
