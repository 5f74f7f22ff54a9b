using System;
using Xamarin.Forms;

namespace EDIFICE
{
	/// <summary>
	/// A repeating timer on the main thread; Stop ends it, and a later Start begins a new one.
	/// </summary>
	public class Timer : IDisposable
	{
		private int mGeneration;

		public void Start(TimeSpan interval, Action callback)
		{
			int generation = ++mGeneration;
			Device.StartTimer(interval, () =>
			{
				if (generation != mGeneration)
				{
					return false;
				}
				callback();
				return generation == mGeneration;
			});
		}

		public void Stop()
		{
			mGeneration++;
		}

		public void Dispose()
		{
			Stop();
		}
	}
}
