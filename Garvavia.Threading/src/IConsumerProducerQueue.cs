using System;

namespace Garvavia.Threading
{
	/// <summary>
	/// A queue that producers fill and a Consumer's worker threads drain.
	/// </summary>
	public interface IConsumerProducerQueue<T> where T : class, ICloneable
	{
		/// <summary>
		/// Blocks until an item can be taken from the queue, then returns it.
		/// </summary>
		T WaitForQueuedItem();
	}
}
