using System;

namespace Garvavia.Threading
{
	/// <summary>
	/// This class is the event argments for events that deals with notfiyng events about
	/// items being dequeued
	/// </summary>
	/// <typeparam name="T">the type of the item</typeparam>
	public class ThreadingEventArgs<T> : EventArgs
    {
        /// <summary>
        /// Leaves Item unset; callers assign it afterwards.
        /// </summary>
        public ThreadingEventArgs ()
        {
        }
 
		/// <summary>
		/// Constructor for this event args
		/// </summary>
		/// <param name="clonedItem">the cloned item to use for this event args</param>
		public ThreadingEventArgs(T clonedItem) 
		{ 
			Item = clonedItem;
		}


		/// <summary>
		/// Gets the item cloned being dequeued from the queue
		/// </summary>
		public T Item { get; set; }
    }

	/// <summary>
	///  Extends the generic event args class
	/// </summary>
	/// <typeparam name="T">The type of the item</typeparam>
    public class ErrorThreadingEventArgs<T> : ThreadingEventArgs<T>
    {
		/// <summary>
		/// the exception that was the cause for this error
		/// </summary>
        public Exception Except { get; set; }

		/// <summary>
		/// constructor explicitly specifying error message to use for the event args
		/// </summary>
		/// <param name="item">the item that was the cause of the exception</param>
		/// <param name="exc">the exception causing the problem</param>
		public ErrorThreadingEventArgs(T item, Exception exc)
			: base(item)
        {
			Except	= exc;
        }

		/// <summary>
		/// Constructor for this error args
		/// </summary>
		/// <param name="item">the item that caused the exception</param>
		public ErrorThreadingEventArgs(T item)
			: base(item)
		{
		} 
        
        /// <summary>
        /// Leaves both Item and Except unset.
        /// </summary>
        public ErrorThreadingEventArgs()
		{
		}

    }
}
