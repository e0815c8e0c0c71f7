using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Garvavia.Logging;

namespace Garvavia.Threading
{
	/// <summary>
	/// This class implements a queue that only lets items be dequeued
	/// that match the constraint, if a constraint is set
	/// </summary>
	/// <typeparam name="T">A type T constrained by an item class ICloneable,
	/// the cloneable is used as a safe copy of the item</typeparam>
	public class ConstraintBasedQueue<T> : IConsumerProducerQueue<T> where T : class, ICloneable
	{
		/// <summary>
		///  delegate for when an item is added to the queue
		/// </summary>
		/// <param name="sender">the instance of this class calling the event</param>
		/// <param name="e">the event arguments, containing a coped item</param>
		public delegate void ItemEvent(object sender, ThreadingEventArgs<T> e);

		/// <summary>
		///  delegate for when an item is added to the queue
		/// </summary>
		public event ItemEvent ItemAdded;
        /// <summary>
        /// Manual reset so it stays signalled while items remain; only a waiter that finds the list
        /// empty resets it.
        /// </summary>
        private readonly ManualResetEvent m_ItemInQueueSignaler;
		private Predicate<T> m_Constraint;
		private List<T> m_ItemQueue;
		private LogSystem m_Log;

		/// <summary>
		/// The constructor for the constraint based queue
		/// </summary>
		/// <param name="log">the log to put any logging messages to</param>
		/// <param name="constraintCheck">the constraint that only allows certain items to be dequed</param>
		protected ConstraintBasedQueue(LogSystem log, Predicate<T> constraintCheck)
		{
			m_Log = log;
			// Guarded by locking this list itself; the field is never replaced, so every thread
			// locks the same object.
			m_ItemQueue = new List<T>();
			m_Constraint = constraintCheck;
			m_ItemInQueueSignaler = new ManualResetEvent(false);
		}

		/// <summary>
		///  Constraint for this queue, only dequeue items that get true retruned from this item when called
		/// if its no longer needed set this to null
		/// </summary>
		public Predicate<T> Constraint
		{
			get { return m_Constraint; }
			set { m_Constraint = value; }
		}

		/// <summary>
		/// Gets all the currently enqueud files
		/// </summary>        
		public virtual List<T> CurrentlyEnqueuedFiles
		{
			get
			{
				// Each item is cloned under the lock so callers get copies and cannot alter the
				// queued originals.
				List<T> cloneList = new List<T>();
				lock (m_ItemQueue)
				{
					foreach (T item in m_ItemQueue)
						cloneList.Add((T) item.Clone());
				}
				return cloneList;
			}
		}

		/// <summary>
		///  Gets how many items are currently queued
		/// </summary>
		public virtual int Count
		{
			get
			{
				int val;
				lock (m_ItemQueue)
					val = m_ItemQueue.Count;

				return val;
			}
		}

		/// <summary>
		///  the log system being used
		/// </summary>
		public LogSystem Log
		{
			get { return m_Log; }
			set { m_Log = value; }
		}

		/// <summary>
		/// Notifies the listener for the event created by this class
		/// </summary>
		/// <param name="e">the event arguments</param>
		protected virtual void OnItemAdded(ThreadingEventArgs<T> e)
		{
			if (ItemAdded != null)
				ItemAdded(this, e);
		}

		/// <summary>
		/// Adds an item to the queue
		/// </summary>
		/// <param name="itemToAdd">The item that wishes to be added to the queue</param>
		public virtual bool EnqueueItem(T itemToAdd)
		{
			// Null is refused because WaitForQueuedItem uses null to mean that nothing was
			// dequeued.
			if (itemToAdd == null)
				return false;

			// The clone for the event is taken before the item is queued, so listeners see the
			// item as it was added.
			ThreadingEventArgs<T> args = new ThreadingEventArgs<T>((T)itemToAdd.Clone());
			lock (m_ItemQueue)
				m_ItemQueue.Add(itemToAdd);

			// Set after the lock is released; a waiter woken early simply loops and checks again.
			m_ItemInQueueSignaler.Set();

			// Raised on the caller's thread outside the lock, so a slow handler delays only the
			// enqueuer.
			OnItemAdded(args);

            return true;
        }
        /// <summary>
        /// Waits unit the next item is available in the queue, 
        /// and then returns that same item to the caller
        /// </summary>
        /// <returns>The next item in the queue</returns>
        public T WaitForQueuedItem()
        {
            T msg;

            do
            {
                msg = null;
                lock (m_ItemQueue)
                {
                    if (m_ItemQueue.Count > 0)
                    {
                        try
                        {
                            // With a constraint set, Find returns null when no item matches;
                            // Remove(null) then removes nothing and the thread waits.
                            if (m_Constraint == null)
                                msg = m_ItemQueue[0]; //no constraint, use first
                            else
                                msg = m_ItemQueue.Find(m_Constraint); //use constraint to find the item to retrieve

                            // Remove drops the first entry equal to msg, so with duplicates the
                            // earliest one goes.
                            m_ItemQueue.Remove(msg);
                        }
                        catch (InvalidOperationException) //another thread removed just before this thread could remove an item
                        {
                            msg = null; //signal that there was not a good item dequeued, wait a bit and try agian
                            Thread.SpinWait(5);
                        }
                    }
                    else
                        m_ItemInQueueSignaler.Reset();
                }

                //no item was in queue
                if (msg == null)
                    m_ItemInQueueSignaler.WaitOne(); //wait till an item has been added
            }
            while (msg == null);

            return msg;
        }

        /// <summary>
        /// Removes all enqueed items from this queue
        /// </summary>
        public virtual IEnumerable<T> RemoveEnqueuedItems()
        {
            List<T> itemsToReturn;
            lock (m_ItemQueue)
            {
                // The items are copied out and the list emptied, so callers own the returned items
                // and the lock object stays the same.
                itemsToReturn = new List<T>(m_ItemQueue);
                m_ItemQueue.Clear();
            }
            return itemsToReturn;
        }
    }
}
