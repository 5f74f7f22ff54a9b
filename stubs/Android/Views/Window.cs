// Stand-in for Mono.Android's Android.Views.Window (and the phone window behind it): a decor view
// holding the content frame (Android.Resource.Id.Content), window flags and the status bar colour.
using System;
using Android.Content;
using Android.Graphics;
using Android.Widget;

namespace Android.Views
{
	[Flags]
	public enum WindowManagerFlags
	{
		NotFocusable = 8,
		NotTouchModal = 32,
		KeepScreenOn = 128,
		Fullscreen = 1024,
		TranslucentStatus = 67108864,
		DrawsSystemBarBackgrounds = -2147483648
	}

	public enum WindowManagerTypes
	{
		Phone = 2002,
		ApplicationOverlay = 2038
	}

	public abstract class Window : Java.Lang.Object
	{
		public WindowManagerFlags Flags { get; private set; }

		public virtual void AddFlags(WindowManagerFlags flags)
		{
			Flags |= flags;
		}

		public virtual void ClearFlags(WindowManagerFlags flags)
		{
			Flags &= ~flags;
		}

		public abstract void SetStatusBarColor(Color color);

		public abstract View DecorView { get; }

		public virtual View FindViewById(int id)
		{
			return DecorView.FindViewById(id);
		}
	}

	/// <summary>The phone's window (com.android.internal.policy.PhoneWindow).</summary>
	internal sealed class PhoneWindow : Window
	{
		private readonly FrameLayout mDecor;

		public PhoneWindow(Context context)
		{
			mDecor = new FrameLayout(context);
			var content = new FrameLayout(context);
			content.Id = Android.Resource.Id.Content;
			// The content frame is the decor's only child, unlike Android's decor view, which also
			// holds the status and action bar areas around it.
			mDecor.AddView(content, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
			// The window fills the display.
			mDecor.Measure(View.MeasureSpec.MakeMeasureSpec(Display.WidthPixels, MeasureSpecMode.Exactly), View.MeasureSpec.MakeMeasureSpec(Display.HeightPixels, MeasureSpecMode.Exactly));
		}

		public Color StatusBarColor { get; private set; }

		public override void SetStatusBarColor(Color color)
		{
			StatusBarColor = color;
		}

		public override View DecorView => mDecor;
	}

	public class WindowManagerLayoutParams : ViewGroup.LayoutParams
	{
		public WindowManagerLayoutParams(int w, int h, int xpos, int ypos, WindowManagerTypes _type, WindowManagerFlags _flags, Format _format) : base(w, h)
		{
			X = xpos;
			Y = ypos;
			Type = _type;
			Flags = _flags;
			Format = _format;
		}

		public int X { get; set; }
		public int Y { get; set; }
		public WindowManagerTypes Type { get; set; }
		public WindowManagerFlags Flags { get; set; }
		public Format Format { get; set; }
		public GravityFlags Gravity { get; set; }
	}
}
