// Stand-in for Mono.Android's Android.OS.Looper and Handler: the main looper is the host's main queue.
using System;

namespace Android.OS
{
	public sealed class Looper : Java.Lang.Object
	{
		private Looper()
		{
		}

		public static Looper MainLooper { get; } = new Looper();

		public static Looper MyLooper() => AndroidHost.MainQueue.IsMainThread ? MainLooper : null;
	}

	public class Handler : Java.Lang.Object
	{
		/// <summary>
		/// Android takes the calling thread's looper here; this stub always takes the main one.
		/// </summary>
		public Handler() : this(Looper.MainLooper)
		{
		}

		public Handler(Looper looper)
		{
			Looper = looper ?? throw new Java.Lang.RuntimeException("Can't create handler inside thread that has not called Looper.prepare()");
		}

		public Looper Looper { get; }

		public bool Post(Action action)
		{
			AndroidHost.MainQueue.Post(action);
			return true;
		}

		public bool PostDelayed(Action action, long delayMillis)
		{
			AndroidHost.MainQueue.Post(action, delayMillis);
			return true;
		}
	}
}
