// Stand-in for Mono.Android's Android.Graphics.Point, PointF and Rect.
namespace Android.Graphics
{
	public class Point : Java.Lang.Object
	{
		public Point()
		{
		}

		public Point(int x, int y)
		{
			X = x;
			Y = y;
		}

		public int X { get; set; }

		public int Y { get; set; }

		public void Set(int x, int y)
		{
			X = x;
			Y = y;
		}
	}

	public class PointF : Java.Lang.Object
	{
		public PointF()
		{
		}

		public PointF(float x, float y)
		{
			X = x;
			Y = y;
		}

		public float X { get; set; }

		public float Y { get; set; }
	}

	/// <summary>
	/// Android's Rect also has a parameterless constructor and methods such as Set and Contains,
	/// which this stub lacks.
	/// </summary>
	public sealed class Rect : Java.Lang.Object
	{
		public Rect(int left, int top, int right, int bottom)
		{
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}

		public int Left { get; set; }
		public int Top { get; set; }
		public int Right { get; set; }
		public int Bottom { get; set; }

		public int Width() => Right - Left;

		public int Height() => Bottom - Top;
	}
}
