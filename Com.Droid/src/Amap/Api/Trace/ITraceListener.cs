/*
 * Lets managed code implement a Java callback with three void methods. The Java runtime reaches
 * each method through the handler that its Register attribute names on the invoker type.
 */
namespace Com.Amap.Api.Trace {

	[global::Android.Runtime.Register ("com/amap/api/trace/TraceListener", "", "Com.Amap.Api.Trace.ITraceListenerInvoker")]
	public interface ITraceListener : global::Android.Runtime.IJavaObject {

		/// <summary>
		/// The JNI signature (ILjava/util/List;II)V means Java passes an int, a java.util.List and
		/// two ints, and expects no return value.
		/// </summary>
		[global::Android.Runtime.Register ("onFinished", "(ILjava/util/List;II)V", "GetOnFinished_ILjava_util_List_IIHandler:Com.Amap.Api.Trace.ITraceListenerInvoker, ObtaRel.Droid")]
		void OnFinished (int p0, global::System.Collections.Generic.IList<global::Com.Amap.Api.Maps.Model.LatLng> p1, int p2, int p3);

		[global::Android.Runtime.Register ("onRequestFailed", "(ILjava/lang/String;)V", "GetOnRequestFailed_ILjava_lang_String_Handler:Com.Amap.Api.Trace.ITraceListenerInvoker, ObtaRel.Droid")]
		void OnRequestFailed (int p0, string p1);

		[global::Android.Runtime.Register ("onTraceProcessing", "(IILjava/util/List;)V", "GetOnTraceProcessing_IILjava_util_List_Handler:Com.Amap.Api.Trace.ITraceListenerInvoker, ObtaRel.Droid")]
		void OnTraceProcessing (int p0, int p1, global::System.Collections.Generic.IList<global::Com.Amap.Api.Maps.Model.LatLng> p2);

	}
}
