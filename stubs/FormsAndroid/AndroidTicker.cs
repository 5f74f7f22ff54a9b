// Stand-in for the AndroidTicker of Xamarin.Forms.Platform.Android: animation frames on the main queue.
using AndroidHost;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
	internal class AndroidTicker : Ticker
	{
		/// <summary>
		/// A fixed 16 ms delay stands in for Android's animator frame timing.
		/// </summary>
		private const long FrameMillis = 16;

		private int mRun;

		protected override void EnableTimer()
		{
			int run = ++mRun;
			MainQueue.Post(() => Frame(run), FrameMillis);
		}

		protected override void DisableTimer()
		{
			mRun++;
		}

		private void Frame(int run)
		{
			if (run != mRun)
			{
				return;
			}
			SendSignals();
			if (run == mRun)
			{
				MainQueue.Post(() => Frame(run), FrameMillis);
			}
		}
	}
}
