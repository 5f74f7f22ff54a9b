// Stand-in for Android's main looper: the one main-thread queue of the host program.
// Device.BeginInvokeOnMainThread, Device.StartTimer and Android Handlers post to it; the host
// runs it on its own thread (RunFor), in real time.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace AndroidHost
{
	public static class MainQueue
	{
		private static readonly object mLock = new object();
		private static readonly List<(long due, long seq, Action action)> mItems = new List<(long, long, Action)>();
		private static readonly Stopwatch mClock = Stopwatch.StartNew();
		private static long mSeq;

		/// <summary>The thread that runs the queue (the app's main thread).</summary>
		public static Thread MainThread { get; private set; } = Thread.CurrentThread;

		public static bool IsMainThread => Thread.CurrentThread == MainThread;

		/// <summary>Makes the calling thread the main thread and routes its awaits back to the queue.</summary>
		public static void BindToCurrentThread()
		{
			MainThread = Thread.CurrentThread;
			SynchronizationContext.SetSynchronizationContext(new QueueSynchronizationContext());
		}

		public static void Post(Action action, long delayMillis = 0)
		{
			lock (mLock)
			{
				mItems.Add((mClock.ElapsedMilliseconds + Math.Max(0, delayMillis), mSeq++, action));
				Monitor.PulseAll(mLock);
			}
		}

		/// <summary>Runs what is due now, then keeps running the queue for the given time.</summary>
		public static void RunFor(TimeSpan time)
		{
			long end = mClock.ElapsedMilliseconds + (long)time.TotalMilliseconds;
			while (true)
			{
				Action next = null;
				lock (mLock)
				{
					long now = mClock.ElapsedMilliseconds;
					int best = -1;
					for (int i = 0; i < mItems.Count; i++)
					{
						if (mItems[i].due <= now && (best < 0 || mItems[i].due < mItems[best].due || (mItems[i].due == mItems[best].due && mItems[i].seq < mItems[best].seq)))
						{
							best = i;
						}
					}
					if (best >= 0)
					{
						next = mItems[best].action;
						mItems.RemoveAt(best);
					}
					else
					{
						if (now >= end)
						{
							return;
						}
						long wake = end;
						foreach (var item in mItems)
						{
							wake = Math.Min(wake, item.due);
						}
						Monitor.Wait(mLock, (int)Math.Max(1, wake - now));
						continue;
					}
				}
				next();
			}
		}

		/// <summary>Runs what is due now and returns.</summary>
		public static void RunPending() => RunFor(TimeSpan.Zero);

		private sealed class QueueSynchronizationContext : SynchronizationContext
		{
			public override void Post(SendOrPostCallback d, object state) => MainQueue.Post(() => d(state));

			public override void Send(SendOrPostCallback d, object state)
			{
				if (IsMainThread)
				{
					d(state);
				}
				else
				{
					using (var done = new ManualResetEventSlim())
					{
						MainQueue.Post(() => { d(state); done.Set(); });
						done.Wait();
					}
				}
			}

			public override SynchronizationContext CreateCopy() => this;
		}
	}
}
