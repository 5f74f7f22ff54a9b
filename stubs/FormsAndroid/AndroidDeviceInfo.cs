// Stand-in for the AndroidDeviceInfo of Xamarin.Forms.Platform.Android: the screen size Forms sees.
using Android.Content;
using Android.Util;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
	internal class AndroidDeviceInfo : DeviceInfo
	{
		private readonly Size mPixelScreenSize;
		private readonly double mScalingFactor;

		public AndroidDeviceInfo(Context context)
		{
			DisplayMetrics metrics = context.Resources.DisplayMetrics;
			mScalingFactor = metrics.Density;
			mPixelScreenSize = new Size(metrics.WidthPixels, metrics.HeightPixels);
			// Orientation is set once here, while Forms' Android device info updates it when the
			// configuration changes.
			CurrentOrientation = metrics.HeightPixels >= metrics.WidthPixels ? DeviceOrientation.Portrait : DeviceOrientation.Landscape;
		}

		public override Size PixelScreenSize => mPixelScreenSize;

		public override Size ScaledScreenSize => new Size(mPixelScreenSize.Width / mScalingFactor, mPixelScreenSize.Height / mScalingFactor);

		public override double ScalingFactor => mScalingFactor;
	}
}
