/*
 * Declares an eleven-method Java callback interface that mixes void notifications with requests
 * that return an int or a byte array. For the requests, the managed implementation's return value
 * is passed back to the Java caller, so those methods must produce a result and cannot just
 * observe.
 */
namespace Com.Autonavi.Amap.Mapcore {

	/// <summary>
	/// Each member's handler string names a static method on the invoker type in the ObtaRel.Droid
	/// assembly; a mismatch there fails only when Java first calls the method.
	/// </summary>
	[global::Android.Runtime.Register ("com/autonavi/amap/mapcore/IAMapEngineCallback", "", "Com.Autonavi.Amap.Mapcore.IAMapEngineCallbackInvoker")]
	public interface IAMapEngineCallback : global::Android.Runtime.IJavaObject {

		/// <summary>
		/// In the signature (I[B)V, Java passes an int and a Java byte[], which arrives here as a
		/// C# byte array, and expects no result.
		/// </summary>
		[global::Android.Runtime.Register ("OnIndoorBuildingActivity", "(I[B)V", "GetOnIndoorBuildingActivity_IarrayBHandler:Com.Autonavi.Amap.Mapcore.IAMapEngineCallbackInvoker, ObtaRel.Droid")]
		void OnIndoorBuildingActivity (int p0, byte[] p1);

		/// <summary>
		/// The argument is typed only as java.lang.Object, so no managed type narrows what Java may
		/// pass in.
		/// </summary>
		[global::Android.Runtime.Register ("cancelRequireMapData", "(Ljava/lang/Object;)V", "GetCancelRequireMapData_Ljava_lang_Object_Handler:Com.Autonavi.Amap.Mapcore.IAMapEngineCallbackInvoker, ObtaRel.Droid")]
		void CancelRequireMapData (global::Java.Lang.Object p0);

		[global::Android.Runtime.Register ("generateRequestId", "()I", "GetGenerateRequestIdHandler:Com.Autonavi.Amap.Mapcore.IAMapEngineCallbackInvoker, ObtaRel.Droid")]
		int GenerateRequestId ();

		[global::Android.Runtime.Register ("onMapRender", "(II)V", "GetOnMapRender_IIHandler:Com.Autonavi.Amap.Mapcore.IAMapEngineCallbackInvoker, ObtaRel.Droid")]
		void OnMapRender (int p0, int p1);

		[global::Android.Runtime.Register ("reloadMapResource", "(ILjava/lang/String;I)V", "GetReloadMapResource_ILjava_lang_String_IHandler:Com.Autonavi.Amap.Mapcore.IAMapEngineCallbackInvoker, ObtaRel.Droid")]
		void ReloadMapResource (int p0, string p1, int p2);

		/// <summary>
		/// In the signature (III)[B, three ints go in and a Java byte array comes back from the
		/// returned C# byte[].
		/// </summary>
		[global::Android.Runtime.Register ("requireCharBitmap", "(III)[B", "GetRequireCharBitmap_IIIHandler:Com.Autonavi.Amap.Mapcore.IAMapEngineCallbackInvoker, ObtaRel.Droid")]
		byte[] RequireCharBitmap (int p0, int p1, int p2);

		/// <summary>
		/// In the signature (I[III)[B, Java passes an int, an int array and two ints, and expects a
		/// byte array in return.
		/// </summary>
		[global::Android.Runtime.Register ("requireCharsWidths", "(I[III)[B", "GetRequireCharsWidths_IarrayIIIHandler:Com.Autonavi.Amap.Mapcore.IAMapEngineCallbackInvoker, ObtaRel.Droid")]
		byte[] RequireCharsWidths (int p0, int[] p1, int p2, int p3);

		/// <summary>
		/// Because of the Obsolete attribute, C# callers get a deprecation warning, but Java can
		/// still invoke this method through its handler.
		/// </summary>
		[global::System.Obsolete ("deprecated")]
		[global::Android.Runtime.Register ("requireMapData", "(I[B)V", "GetRequireMapData_IarrayBHandler:Com.Autonavi.Amap.Mapcore.IAMapEngineCallbackInvoker, ObtaRel.Droid")]
		void RequireMapData (int p0, byte[] p1);

		[global::Android.Runtime.Register ("requireMapDataAsyn", "(I[B)I", "GetRequireMapDataAsyn_IarrayBHandler:Com.Autonavi.Amap.Mapcore.IAMapEngineCallbackInvoker, ObtaRel.Droid")]
		int RequireMapDataAsyn (int p0, byte[] p1);

		[global::Android.Runtime.Register ("requireMapRender", "(III)V", "GetRequireMapRender_IIIHandler:Com.Autonavi.Amap.Mapcore.IAMapEngineCallbackInvoker, ObtaRel.Droid")]
		void RequireMapRender (int p0, int p1, int p2);

		/// <summary>
		/// In the signature (ILjava/lang/String;)[B, Java passes an int and a string and expects a
		/// byte array back.
		/// </summary>
		[global::Android.Runtime.Register ("requireMapResource", "(ILjava/lang/String;)[B", "GetRequireMapResource_ILjava_lang_String_Handler:Com.Autonavi.Amap.Mapcore.IAMapEngineCallbackInvoker, ObtaRel.Droid")]
		byte[] RequireMapResource (int p0, string p1);

	}
}
