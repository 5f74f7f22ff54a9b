/*
 * Lets managed code implement a one-method Java callback that receives two lists and a string.
 */
namespace Com.Amap.Api.Trace {

	[global::Android.Runtime.Register ("com/amap/api/trace/TraceStatusListener", "", "Com.Amap.Api.Trace.ITraceStatusListenerInvoker")]
	public interface ITraceStatusListener : global::Android.Runtime.IJavaObject {

		/// <summary>
		/// Per (Ljava/util/List;Ljava/util/List;Ljava/lang/String;)V, Java passes two
		/// java.util.List arguments and a string, and expects nothing back.
		/// </summary>
		[global::Android.Runtime.Register ("onTraceStatus", "(Ljava/util/List;Ljava/util/List;Ljava/lang/String;)V", "GetOnTraceStatus_Ljava_util_List_Ljava_util_List_Ljava_lang_String_Handler:Com.Amap.Api.Trace.ITraceStatusListenerInvoker, ObtaRel.Droid")]
		void OnTraceStatus (global::System.Collections.Generic.IList<global::Com.Amap.Api.Trace.TraceLocation> p0, global::System.Collections.Generic.IList<global::Com.Amap.Api.Maps.Model.LatLng> p1, string p2);

	}
}
