// Stand-in for Mono.Android's Android.Graphics.Canvas: draws bitmaps into a bitmap (rotation about a
// point, nearest-pixel scaling; source-over blending).
using System;

namespace Android.Graphics
{
	public class Canvas : Java.Lang.Object
	{
		private readonly Bitmap mBitmap;
		private double mDegrees;
		private float mPivotX;
		private float mPivotY;

		public Canvas(Bitmap bitmap)
		{
			mBitmap = bitmap;
		}

		/// <summary>
		/// Only the latest pivot is kept, so rotations about different points don't compose as they
		/// do through Android's canvas matrix.
		/// </summary>
		public void Rotate(float degrees, float px, float py)
		{
			mDegrees += degrees;
			mPivotX = px;
			mPivotY = py;
		}

		public virtual void DrawBitmap(Bitmap bitmap, float left, float top, Paint paint)
		{
			DrawBitmap(bitmap, new Rect(0, 0, bitmap.Width, bitmap.Height), new Rect((int)left, (int)top, (int)left + bitmap.Width, (int)top + bitmap.Height), paint);
		}

		/// <summary>
		/// The paint is ignored, unlike Android, which applies its alpha, filtering and transfer
		/// mode.
		/// </summary>
		public virtual void DrawBitmap(Bitmap bitmap, Rect src, Rect dst, Paint paint)
		{
			src = src ?? new Rect(0, 0, bitmap.Width, bitmap.Height);
			if (dst.Width() <= 0 || dst.Height() <= 0 || src.Width() <= 0 || src.Height() <= 0)
			{
				return;
			}
			double rad = -mDegrees * Math.PI / 180;
			double cos = Math.Cos(rad);
			double sin = Math.Sin(rad);
			int[] target = mBitmap.Pixels;
			for (int y = 0; y < mBitmap.Height; y++)
			{
				for (int x = 0; x < mBitmap.Width; x++)
				{
					// Map the target pixel back through the rotation into the destination rectangle.
					double dx = x + 0.5 - mPivotX;
					double dy = y + 0.5 - mPivotY;
					double ux = mPivotX + dx * cos - dy * sin;
					double uy = mPivotY + dx * sin + dy * cos;
					if (ux < dst.Left || uy < dst.Top || ux >= dst.Right || uy >= dst.Bottom)
					{
						continue;
					}
					int sx = src.Left + (int)((ux - dst.Left) * src.Width() / dst.Width());
					int sy = src.Top + (int)((uy - dst.Top) * src.Height() / dst.Height());
					target[y * mBitmap.Width + x] = Blend(bitmap.GetPixel(sx, sy), target[y * mBitmap.Width + x]);
				}
			}
		}

		private static int Blend(int over, int under)
		{
			int a = (over >> 24) & 0xff;
			if (a == 255)
			{
				return over;
			}
			int ua = (under >> 24) & 0xff;
			int outA = a + ua * (255 - a) / 255;
			if (outA == 0)
			{
				return 0;
			}
			int Channel(int shift) => ((((over >> shift) & 0xff) * a) + (((under >> shift) & 0xff) * ua * (255 - a) / 255)) / outA;
			return (outA << 24) | (Channel(16) << 16) | (Channel(8) << 8) | Channel(0);
		}
	}
}
