using System;
using Android.Runtime;

namespace Com.Amap.Api.Fence {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.amap.api.fence']/interface[@name='GeoFenceListener']"
	[Register ("com/amap/api/fence/GeoFenceListener", "", "Com.Amap.Api.Fence.IGeoFenceListenerInvoker")]
	public partial interface IGeoFenceListener : global::Android.Runtime.IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.fence']/interface[@name='GeoFenceListener']/method[@name='onGeoFenceCreateFinished' and count(parameter)=3 and parameter[1][@type='java.util.List&lt;com.amap.api.fence.GeoFence&gt;'] and parameter[2][@type='int'] and parameter[3][@type='java.lang.String']]"
		[Register ("onGeoFenceCreateFinished", "(Ljava/util/List;ILjava/lang/String;)V", "GetOnGeoFenceCreateFinished_Ljava_util_List_ILjava_lang_String_Handler:Com.Amap.Api.Fence.IGeoFenceListenerInvoker, ObtaRel.Droid")]
		void OnGeoFenceCreateFinished (System.Collections.Generic.IList<global::Com.Amap.Api.Fence.GeoFence> p0, int p1, string p2);

	}
}
