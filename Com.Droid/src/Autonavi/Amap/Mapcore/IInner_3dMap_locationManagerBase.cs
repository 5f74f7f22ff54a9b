/*
 * Exposes a Java object as a managed interface with six void methods. Three take no arguments and
 * three take a single Java object. C# callers reach the Java implementation through the invoker
 * type named in the Register attribute. Because the listener parameters are typed as
 * IInner_3dMap_locationListener, a managed implementation of that interface can be handed straight
 * to the Java side.
 */
namespace Com.Autonavi.Amap.Mapcore {

	[global::Android.Runtime.Register ("com/autonavi/amap/mapcore/Inner_3dMap_locationManagerBase", "", "Com.Autonavi.Amap.Mapcore.IInner_3dMap_locationManagerBaseInvoker")]
	public interface IInner_3dMap_locationManagerBase : global::Android.Runtime.IJavaObject {

		[global::Android.Runtime.Register ("destroy", "()V", "GetDestroyHandler:Com.Autonavi.Amap.Mapcore.IInner_3dMap_locationManagerBaseInvoker, ObtaRel.Droid")]
		void Destroy ();

		/// <summary>
		/// The parameter is the IInner_3dMap_locationListener binding, so any C# object
		/// implementing it can be passed in here.
		/// </summary>
		[global::Android.Runtime.Register ("setLocationListener", "(Lcom/autonavi/amap/mapcore/Inner_3dMap_locationListener;)V", "GetSetLocationListener_Lcom_autonavi_amap_mapcore_Inner_3dMap_locationListener_Handler:Com.Autonavi.Amap.Mapcore.IInner_3dMap_locationManagerBaseInvoker, ObtaRel.Droid")]
		void SetLocationListener (global::Com.Autonavi.Amap.Mapcore.IInner_3dMap_locationListener p0);

		/// <summary>
		/// The argument must be the managed binding of the Java class Inner_3dMap_locationOption,
		/// as the JNI signature requires.
		/// </summary>
		[global::Android.Runtime.Register ("setLocationOption", "(Lcom/autonavi/amap/mapcore/Inner_3dMap_locationOption;)V", "GetSetLocationOption_Lcom_autonavi_amap_mapcore_Inner_3dMap_locationOption_Handler:Com.Autonavi.Amap.Mapcore.IInner_3dMap_locationManagerBaseInvoker, ObtaRel.Droid")]
		void SetLocationOption (global::Com.Autonavi.Amap.Mapcore.Inner_3dMap_locationOption p0);

		/// <summary>
		/// The signature ()V means no arguments and no return value, as with Destroy and
		/// StopLocation.
		/// </summary>
		[global::Android.Runtime.Register ("startLocation", "()V", "GetStartLocationHandler:Com.Autonavi.Amap.Mapcore.IInner_3dMap_locationManagerBaseInvoker, ObtaRel.Droid")]
		void StartLocation ();

		[global::Android.Runtime.Register ("stopLocation", "()V", "GetStopLocationHandler:Com.Autonavi.Amap.Mapcore.IInner_3dMap_locationManagerBaseInvoker, ObtaRel.Droid")]
		void StopLocation ();

		/// <summary>
		/// Takes the same listener type and has the same signature shape as SetLocationListener.
		/// </summary>
		[global::Android.Runtime.Register ("unRegisterLocationListener", "(Lcom/autonavi/amap/mapcore/Inner_3dMap_locationListener;)V", "GetUnRegisterLocationListener_Lcom_autonavi_amap_mapcore_Inner_3dMap_locationListener_Handler:Com.Autonavi.Amap.Mapcore.IInner_3dMap_locationManagerBaseInvoker, ObtaRel.Droid")]
		void UnRegisterLocationListener (global::Com.Autonavi.Amap.Mapcore.IInner_3dMap_locationListener p0);

	}
}
