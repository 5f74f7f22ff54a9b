/*
 * Lets managed code implement a one-method Java listener that receives an Inner_3dMap_location
 * object each time Java calls it.
 */
namespace Com.Autonavi.Amap.Mapcore {

	[global::Android.Runtime.Register ("com/autonavi/amap/mapcore/Inner_3dMap_locationListener", "", "Com.Autonavi.Amap.Mapcore.IInner_3dMap_locationListenerInvoker")]
	public interface IInner_3dMap_locationListener : global::Android.Runtime.IJavaObject {

		/// <summary>
		/// The JNI signature names the same Java class that the managed Inner_3dMap_location
		/// parameter binds to.
		/// </summary>
		[global::Android.Runtime.Register ("onLocationChanged", "(Lcom/autonavi/amap/mapcore/Inner_3dMap_location;)V", "GetOnLocationChanged_Lcom_autonavi_amap_mapcore_Inner_3dMap_location_Handler:Com.Autonavi.Amap.Mapcore.IInner_3dMap_locationListenerInvoker, ObtaRel.Droid")]
		void OnLocationChanged (global::Com.Autonavi.Amap.Mapcore.Inner_3dMap_location p0);

	}
}
