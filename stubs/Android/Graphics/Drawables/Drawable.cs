// Stand-in for Mono.Android's Android.Graphics.Drawables.Drawable and GradientDrawable (the shape's
// colour, stroke and corners, not drawn).
using System;

namespace Android.Graphics.Drawables
{
	/// <summary>
	/// Empty here, unlike Android's Drawable, which declares drawing members such as Draw and
	/// SetBounds.
	/// </summary>
	public abstract class Drawable : Java.Lang.Object
	{
	}

	public class GradientDrawable : Drawable
	{
		public GradientDrawable()
		{
		}

		public int Color { get; private set; }

		public int StrokeWidth { get; private set; }

		public Color StrokeColor { get; private set; }

		public float[] CornerRadii { get; private set; }

		public virtual void SetColor(int argb)
		{
			Color = argb;
		}

		public virtual void SetStroke(int width, Color color)
		{
			StrokeWidth = width;
			StrokeColor = color;
		}

		public virtual void SetCornerRadii(float[] radii)
		{
			CornerRadii = radii;
		}
	}
}
