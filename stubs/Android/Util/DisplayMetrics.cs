// Stand-in for Mono.Android's Android.Util.DisplayMetrics: the size of the phone's screen.
namespace Android.Util
{
	public enum ComplexUnitType
	{
		Px = 0,
		Dip = 1,
		Sp = 2
	}

	public class DisplayMetrics : Java.Lang.Object
	{
		public float Density { get; set; }

		public int DensityDpi { get; set; }

		public float ScaledDensity { get; set; }

		public int WidthPixels { get; set; }

		public int HeightPixels { get; set; }

		internal void SetToPhone()
		{
			WidthPixels = Android.Views.Display.WidthPixels;
			HeightPixels = Android.Views.Display.HeightPixels;
			Density = Android.Views.Display.Density;
			// ScaledDensity equals Density here, while Android multiplies it by the user's font
			// scale.
			ScaledDensity = Android.Views.Display.Density;
			DensityDpi = (int)(160 * Android.Views.Display.Density);
		}
	}
}
