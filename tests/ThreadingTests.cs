/*
 * Tests the threading queues and consumers with each wait bounded by Timeout. ProcessQueue must
 * process items queued before Start in order, report an item whose handler throws through
 * ErrorProcessing and then go on to the next item. ConstraintBasedQueue must hold back items its
 * constraint rejects until the constraint is cleared, refuse null, and hand out copies made with
 * Clone, so callers cannot change its contents. Consumer must not consume until its subclass
 * constructor has finished, must survive a failing item, and must report its worker as sleeping
 * once the queue is empty.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Garvavia.Threading;
using Xunit;

namespace Garvavia.Tests {
	public class ThreadingTests {
		/// <summary>
		/// Milliseconds, shared by BlockingQueue.Take and the Join in the sleeping test.
		/// </summary>
		const int Timeout = 5000;

		class Job : ICloneable {
			public string Name; public bool Ready;
			/// <summary>
			/// Copies both fields; the null-refusal test relies on this when it renames a job
			/// through CurrentlyEnqueuedFiles and then expects the removed job to still be named x.
			/// </summary>
			public object Clone() { return new Job { Name = Name, Ready = Ready }; }
		}

		class JobQueue : ConstraintBasedQueue<Job> {
			public JobQueue(Predicate<Job> constraint) : base(null, constraint) { }
		}

		class JobConsumer : Consumer<Job> {
			public readonly BlockingQueue Consumed = new BlockingQueue();
			public JobConsumer(IConsumerProducerQueue<Job> queue) : base(queue) { }
			public override void ConsumeItem(Job item) { Consumed.Add(item.Name); }
		}

		/// <summary>Sets up its prefix in its constructor body, after the base constructor.</summary>
		class PrefixConsumer : JobConsumer {
			readonly string m_Prefix;
			/// <summary>
			/// The 200 ms sleep holds off setting m_Prefix after the base constructor has run; an
			/// item consumed during that gap would arrive as "queued first" without the prefix and
			/// fail the test.
			/// </summary>
			public PrefixConsumer(IConsumerProducerQueue<Job> queue) : base(queue) { Thread.Sleep(200); m_Prefix = "done "; }
			public override void ConsumeItem(Job item) {
				if (item.Name == "bad") throw new InvalidOperationException("broken");
				Consumed.Add(m_Prefix + item.Name);
			}
		}

		class BlockingQueue {
			readonly System.Collections.Concurrent.BlockingCollection<string> m_Items = new System.Collections.Concurrent.BlockingCollection<string>();
			public void Add(string s) { m_Items.Add(s); }
			/// <summary>
			/// Waits up to Timeout for an item and fails the test with the message when none
			/// arrives.
			/// </summary>
			public string Take() { string s; Assert.True(m_Items.TryTake(out s, Timeout), "nothing arrived in time"); return s; }
		}

		[Fact]
		public void ProcessQueue_DrainsItemsQueuedBeforeStartInOrder() {
			var queue = new ProcessQueue<string>();
			var done = new BlockingQueue();
			queue.ProcessSuccess += (s, e) => done.Add(e.Item);
			foreach (var item in new[] { "a", "b", "c" })
				queue.QueueItemToProcess(item);
			queue.Start();
			try {
				// The three Take calls run left to right, so the array records the order of
				// ProcessSuccess events.
				Assert.Equal(new[] { "a", "b", "c" }, new[] { done.Take(), done.Take(), done.Take() });
			}
			finally { queue.Stop(); }
		}

		[Fact]
		public void ProcessQueue_ReportsFailedItemAndCarriesOn() {
			var queue = new ProcessQueue<string>();
			var done = new BlockingQueue();
			var failures = new List<ErrorThreadingEventArgs<string>>();
			queue.ProcessItem += (s, e) => { if (e.Item == "bad") throw new InvalidOperationException("broken"); };
			// The handler and the assertions below share the list, so both lock it.
			queue.ErrorProcessing += (s, e) => { lock (failures) failures.Add(e); };
			queue.ProcessSuccess += (s, e) => done.Add(e.Item);
			queue.Start();
			try {
				queue.QueueItemToProcess("bad");
				queue.QueueItemToProcess("good");
				// The failures are checked only after good has succeeded; because bad was queued
				// first, its error is expected to have been recorded by then.
				Assert.Equal("good", done.Take());
				lock (failures) {
					Assert.Single(failures);
					Assert.Equal("bad", failures[0].Item);
					Assert.Equal("broken", failures[0].Except.Message);
				}
			}
			finally { queue.Stop(); }
		}

		[Fact]
		public void ConstraintBasedQueue_ConsumerTakesOnlyMatchingItemsUntilConstraintCleared() {
			var queue = new JobQueue(j => j.Ready);
			var consumer = new JobConsumer(queue);
			consumer.SetupAndStartThreads();
			try {
				queue.EnqueueItem(new Job { Name = "waiting" });
				queue.EnqueueItem(new Job { Name = "ready", Ready = true });
				Assert.Equal("ready", consumer.Consumed.Take());
				// The rejected job is still queued after the ready one has been consumed.
				Assert.Equal("waiting", Assert.Single(queue.CurrentlyEnqueuedFiles).Name);

				// With no constraint every item qualifies, so the waiting job is released and the
				// queue empties.
				queue.Constraint = null;
				Assert.Equal("waiting", consumer.Consumed.Take());
				Assert.Equal(0, queue.Count);
			}
			finally { consumer.ShutDownThreads(); }
		}

		[Fact]
		public void ConstraintBasedQueue_RefusesNullAndHandsOutItsItemsOnRemove() {
			var queue = new JobQueue(null);
			Assert.False(queue.EnqueueItem(null));
			Assert.True(queue.EnqueueItem(new Job { Name = "x" }));
			// Changing the returned job must not reach the queued one, as the removal below shows.
			queue.CurrentlyEnqueuedFiles[0].Name = "changed";

			var removed = new List<Job>(queue.RemoveEnqueuedItems());
			Assert.Equal("x", Assert.Single(removed).Name);
			Assert.Equal(0, queue.Count);
		}

		[Fact]
		public void Consumer_ConsumesOnlyOnceConstructedAndCarriesOnAfterAFailedItem() {
			var queue = new JobQueue(null);
			queue.EnqueueItem(new Job { Name = "bad" });
			queue.EnqueueItem(new Job { Name = "queued first" });
			var consumer = new PrefixConsumer(queue);
			consumer.SetupAndStartThreads();
			try {
				// bad comes first and throws; only the second job, with the prefix, is expected to
				// reach Consumed.
				Assert.Equal("done queued first", consumer.Consumed.Take());
			}
			finally { consumer.ShutDownThreads(); }
		}

		[Fact]
		public void Consumer_WaitTillAllThreadsSleepingReturnsOnceWorkerBlocksOnEmptyQueue() {
			var queue = new JobQueue(null);
			var consumer = new JobConsumer(queue);
			consumer.SetupAndStartThreads();
			try {
				queue.EnqueueItem(new Job { Name = "one" });
				Assert.Equal("one", consumer.Consumed.Take());
				var waiter = new Thread(consumer.WaitTillAllThreadsSleeping) { IsBackground = true };
				waiter.Start();
				bool returned = waiter.Join(Timeout);
				if (!returned) waiter.Abort();
				Assert.True(returned, "worker never counted as sleeping");
				// The queue's single worker is the one counted as sleeping.
				Assert.Equal(1, consumer.ThreadsSleeping);
			}
			finally { consumer.ShutDownThreads(); }
		}
	}
}
