// Stand-in for Mono.Android's Android.Views types that the map binding (003) derives from:
// SurfaceView, Choreographer and ScaleGestureDetector; and Android.Opengl's GLSurfaceView.IRenderer.
using System;
using Android.Content;
using Android.Runtime;

namespace Android.Views
{
	public class SurfaceView : View
	{
		public SurfaceView(Context context) : base(context)
		{
		}

		protected SurfaceView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}

	public sealed class Choreographer : Java.Lang.Object
	{
		private Choreographer()
		{
		}

		public interface IFrameCallback : IJavaObject
		{
			void DoFrame(long frameTimeNanos);
		}
	}

	public class ScaleGestureDetector : Java.Lang.Object
	{
		private ScaleGestureDetector()
		{
		}

		public interface IOnScaleGestureListener : IJavaObject
		{
		}

		public class SimpleOnScaleGestureListener : Java.Lang.Object, IOnScaleGestureListener
		{
			public SimpleOnScaleGestureListener()
			{
			}

			protected SimpleOnScaleGestureListener(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
			{
			}
		}
	}
}

namespace Android.Opengl
{
	public class GLSurfaceView : Android.Views.SurfaceView
	{
		public GLSurfaceView(Context context) : base(context)
		{
		}

		public interface IRenderer : IJavaObject
		{
		}
	}
}

namespace Org.Json
{
	/// <summary>Stands in for the org.json package, which 003 imports but does not use.</summary>
	internal sealed class JSONObject
	{
	}
}
