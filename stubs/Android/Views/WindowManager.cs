// Stand-in for Mono.Android's Android.Views.IWindowManager and Display: the phone's one screen
// (1080x1920 px at density 3) and the views added over the app's windows.
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
	public interface IWindowManager : IViewManager
	{
		Display DefaultDisplay { get; }
	}

	public sealed class Display : Java.Lang.Object
	{
		internal const int WidthPixels = 1080;
		internal const int HeightPixels = 1920;
		internal const float Density = 3f;

		internal static readonly Display Default = new Display();

		public void GetRealSize(Point outSize)
		{
			outSize.Set(WidthPixels, HeightPixels);
		}

		public void GetSize(Point outSize)
		{
			outSize.Set(WidthPixels, HeightPixels);
		}

		public void GetRealMetrics(DisplayMetrics outMetrics)
		{
			outMetrics.SetToPhone();
		}
	}

	/// <summary>The window manager service: keeps the views added over the app (overlays), in order.</summary>
	public sealed class WindowManagerImpl : Java.Lang.Object, IWindowManager
	{
		private readonly List<View> mViews = new List<View>();

		public Display DefaultDisplay => Display.Default;

		public IReadOnlyList<View> Views => mViews;

		public void AddView(View view, ViewGroup.LayoutParams @params)
		{
			view.LayoutParameters = @params;
			mViews.Add(view);
		}

		public void RemoveView(View view)
		{
			if (!mViews.Remove(view))
			{
				throw new Java.Lang.IllegalArgumentException("View not attached to window manager");
			}
		}
	}

	public class ContextThemeWrapper : Android.Content.ContextWrapper
	{
		public ContextThemeWrapper() : base((Android.Content.Context)null)
		{
		}

		protected ContextThemeWrapper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}
}
