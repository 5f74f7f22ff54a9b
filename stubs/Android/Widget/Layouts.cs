// Stand-in for Mono.Android's Android.Widget.FrameLayout, LinearLayout and ImageView.
using System;
using Android.Content;
using Android.Views;

namespace Android.Widget
{
	public enum Orientation
	{
		Horizontal = 0,
		Vertical = 1
	}

	/// <summary>
	/// Children are not measured here, so the frame sizes itself as a plain view, unlike Android.
	/// </summary>
	public class FrameLayout : ViewGroup
	{
		public FrameLayout(Context context) : base(context)
		{
		}
	}

	public class LinearLayout : ViewGroup
	{
		public LinearLayout(Context context) : base(context)
		{
		}

		public virtual Orientation Orientation { get; set; } = Orientation.Horizontal;

		public new class LayoutParams : ViewGroup.MarginLayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height)
			{
			}

			public GravityFlags Gravity { get; set; }
		}
	}

	public class ImageView : View
	{
		public ImageView(Context context) : base(context)
		{
		}

		public int ImageResource { get; private set; }

		public virtual void SetImageResource(int resId)
		{
			ImageResource = resId;
		}
	}
}
