// Stand-in for Mono.Android's Android.Graphics.Color: an ARGB colour value.
namespace Android.Graphics
{
	public struct Color
	{
		private readonly int mArgb;

		public Color(int argb)
		{
			mArgb = argb;
		}

		public Color(int r, int g, int b) : this(r, g, b, 255)
		{
		}

		public Color(int r, int g, int b, int a)
		{
			mArgb = ((a & 0xff) << 24) | ((r & 0xff) << 16) | ((g & 0xff) << 8) | (b & 0xff);
		}

		public byte A => (byte)(mArgb >> 24);
		public byte R => (byte)(mArgb >> 16);
		public byte G => (byte)(mArgb >> 8);
		public byte B => (byte)mArgb;

		public static Color Transparent => new Color(0);

		public static Color White => new Color(255, 255, 255);

		public static Color Black => new Color(0, 0, 0);

		public static Color Rgb(int red, int green, int blue) => new Color(red, green, blue);

		public static Color Argb(int alpha, int red, int green, int blue) => new Color(red, green, blue, alpha);

		public int ToArgb() => mArgb;

		public static implicit operator int(Color color) => color.mArgb;

		public override string ToString() => "#" + ((uint)mArgb).ToString("X8");
	}

	public enum Format
	{
		Transparent = -2,
		Translucent = -3,
		Opaque = -1
	}
}
