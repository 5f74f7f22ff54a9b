/*
 * Lets managed code implement a Java callback with four void methods: two take no arguments, one
 * takes a float and one takes a boolean. Java reaches each one through the handler named in its
 * Register attribute.
 */
namespace Com.Autonavi.AE.Gmap.Listener {

	[global::Android.Runtime.Register ("com/autonavi/ae/gmap/listener/AMapWidgetListener", "", "Com.Autonavi.AE.Gmap.Listener.IAMapWidgetListenerInvoker")]
	public interface IAMapWidgetListener : global::Android.Runtime.IJavaObject {

		[global::Android.Runtime.Register ("invalidateCompassView", "()V", "GetInvalidateCompassViewHandler:Com.Autonavi.AE.Gmap.Listener.IAMapWidgetListenerInvoker, ObtaRel.Droid")]
		void InvalidateCompassView ();

		[global::Android.Runtime.Register ("invalidateScaleView", "()V", "GetInvalidateScaleViewHandler:Com.Autonavi.AE.Gmap.Listener.IAMapWidgetListenerInvoker, ObtaRel.Droid")]
		void InvalidateScaleView ();

		/// <summary>
		/// In the JNI signature (F)V, the single F is a Java float, which maps directly to a C#
		/// float.
		/// </summary>
		[global::Android.Runtime.Register ("invalidateZoomController", "(F)V", "GetInvalidateZoomController_FHandler:Com.Autonavi.AE.Gmap.Listener.IAMapWidgetListenerInvoker, ObtaRel.Droid")]
		void InvalidateZoomController (float p0);

		/// <summary>
		/// In the JNI signature (Z)V, Z is a Java boolean, which appears here as a C# bool.
		/// </summary>
		[global::Android.Runtime.Register ("setFrontViewVisibility", "(Z)V", "GetSetFrontViewVisibility_ZHandler:Com.Autonavi.AE.Gmap.Listener.IAMapWidgetListenerInvoker, ObtaRel.Droid")]
		void SetFrontViewVisibility (bool p0);

	}
}
