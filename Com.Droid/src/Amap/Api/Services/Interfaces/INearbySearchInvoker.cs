/*
 * Lets managed code call a Java object that implements the nearby-search interface as if it were
 * an INearbySearch. The constructor checks that the handle's Java class implements the interface,
 * then keeps a global reference to the object's runtime class. Each public method looks up its
 * Java method ID against that class the first time it is called, packs its arguments into a stack
 * array of JValue, and calls through JNI on the wrapped handle. The static n_ methods go the other
 * way: from raw JNI pointers they recover the managed object and its arguments and call the
 * matching interface member, and each Get...Handler method builds and caches the delegate for one
 * of them.
 */
using System;
using Android.Runtime;

namespace Com.Amap.Api.Services.Interfaces
{
	/// <java-name>
	/// com/amap/api/services/interfaces/INearbySearch
	/// </java-name>
	[global::Android.Runtime.Register("com/amap/api/services/interfaces/INearbySearch", DoNotGenerateAcw = true)]
	internal class INearbySearchInvoker : global::Java.Lang.Object, INearbySearch
	{

		/// <summary>
		/// Returns the managed wrapper for a raw Java handle; transfer says whether the caller's
		/// JNI reference is handed over to the wrapper or left with the caller.
		/// </summary>
		public static global::Com.Amap.Api.Services.Interfaces.INearbySearch GetObject(global::System.IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Interfaces.INearbySearch>(handle, transfer);
		}

		/// <summary>
		/// Runs inside the constructor's base call, so a handle whose Java class does not implement
		/// the interface throws InvalidCastException before any peer is built. The message names
		/// both the object's actual Java class and the interface it was expected to implement.
		/// </summary>
		static System.IntPtr Validate(System.IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf(handle, java_class_ref))
				throw new InvalidCastException(string.Format("Unable to convert instance of type '{0}' to type '{1}'.",
				        JNIEnv.GetClassNameFromInstance(handle), "com.amap.api.services.interfaces.INearbySearch"));
			return handle;
		}

		/// <summary>
		/// Frees the cached class reference before base disposal and sets it to zero, so a second
		/// Dispose call does not delete the same global reference twice.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef(this.class_ref);

			this.class_ref = IntPtr.Zero;
			base.Dispose(disposing);
		}

		/// <summary>
		/// Global reference to the wrapped object's runtime class, which may be a concrete
		/// implementing class rather than the interface. This instance owns it, every method ID
		/// lookup below resolves against it, and Dispose frees it.
		/// </summary>
		IntPtr class_ref;

		public INearbySearchInvoker(IntPtr handle, JniHandleOwnership transfer) : base(Validate(handle), transfer)
		{
			// GetObjectClass returns a local reference, which is valid only in the current JNI
			// frame. It is promoted to a global reference so later calls can still use it, and the
			// local reference is deleted at once so it does not stay in the local reference table.
			var class_local_ref = JNIEnv.GetObjectClass(base.Handle);
			this.class_ref = JNIEnv.NewGlobalRef(class_local_ref);
			JNIEnv.DeleteLocalRef(class_local_ref);
		}

		/// <summary>
		/// The interface's own Java class, taken from the static _members and shared by all
		/// instances; Validate tests incoming handles against it.
		/// </summary>
		static IntPtr java_class_ref
		{
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Hands the base Java.Lang.Object the static member table that ties this type to the Java
		/// interface name.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers
		{
			get { return _members; }
		}

		/// <summary>
		/// Gives the base class the runtime class of the wrapped object, the same reference used
		/// for method ID lookups.
		/// </summary>
		protected override IntPtr ThresholdClass
		{
			get { return this.class_ref; }
		}

		/// <summary>
		/// Gives the base class the managed type registered in _members, which is this invoker
		/// type.
		/// </summary>
		protected override global::System.Type ThresholdType
		{
			get { return _members.ManagedPeerType; }
		}
		/// <summary>
		/// Cached delegate for the Java-to-managed call of addNearbyListener. It is static, so all
		/// instances share one delegate.
		/// </summary>
		static Delegate cb_addNearbyListener_Lcom_amap_api_services_nearby_NearbySearch_NearbyListener_;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate on the first request and returns the cached one on later requests.
		/// Every Get...Handler method below follows this pattern for its own n_ method.
		/// </summary>
		static Delegate GetAddNearbyListener_Lcom_amap_api_services_nearby_NearbySearch_NearbyListener_Handler()
		{
			if (cb_addNearbyListener_Lcom_amap_api_services_nearby_NearbySearch_NearbyListener_ == null)
				cb_addNearbyListener_Lcom_amap_api_services_nearby_NearbySearch_NearbyListener_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_AddNearbyListener_Lcom_amap_api_services_nearby_NearbySearch_NearbyListener_);
			return cb_addNearbyListener_Lcom_amap_api_services_nearby_NearbySearch_NearbyListener_;
		}

		/// <summary>
		/// Entry point for calls that come from Java. Both the target and the listener are looked
		/// up with DoNotTransfer, so the JNI references stay owned by the Java caller and are not
		/// freed here.
		/// </summary>
		static void n_AddNearbyListener_Lcom_amap_api_services_nearby_NearbySearch_NearbyListener_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amap.Api.Services.Interfaces.INearbySearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Interfaces.INearbySearch>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Amap.Api.Services.Nearby.NearbySearch.INearbyListener p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Nearby.NearbySearch.INearbyListener>(native_p0, JniHandleOwnership.DoNotTransfer);
			__this.AddNearbyListener(p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for this instance; zero means the ID has not been looked up yet. Each
		/// id_ field below works the same way.
		/// </summary>
		IntPtr id_addNearbyListener_Lcom_amap_api_services_nearby_NearbySearch_NearbyListener_;
		public unsafe void AddNearbyListener(global::Com.Amap.Api.Services.Nearby.NearbySearch.INearbyListener p0)
		{
			// The descriptor must match the Java method exactly. Here "(L...NearbyListener;)V"
			// means one object argument and a void return; a mismatch makes the lookup fail.
			if (id_addNearbyListener_Lcom_amap_api_services_nearby_NearbySearch_NearbyListener_ == IntPtr.Zero)
				id_addNearbyListener_Lcom_amap_api_services_nearby_NearbySearch_NearbyListener_ = JNIEnv.GetMethodID(class_ref, "addNearbyListener", "(Lcom/amap/api/services/nearby/NearbySearch$NearbyListener;)V");
			JValue* __args = stackalloc JValue[1];
			// A null listener is passed as a null Java reference (IntPtr.Zero). Any other listener
			// passes the handle of its Java peer.
			__args[0] = new JValue(p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
			JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_addNearbyListener_Lcom_amap_api_services_nearby_NearbySearch_NearbyListener_, __args);
		}
		static Delegate cb_clearUserInfoAsyn;
#pragma warning disable 0169
		static Delegate GetClearUserInfoAsynHandler()
		{
			if (cb_clearUserInfoAsyn == null)
				cb_clearUserInfoAsyn = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_ClearUserInfoAsyn);
			return cb_clearUserInfoAsyn;
		}

		/// <summary>
		/// Recovers the managed target from the Java this-pointer and calls the interface member.
		/// There are no arguments to convert.
		/// </summary>
		static void n_ClearUserInfoAsyn(IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Amap.Api.Services.Interfaces.INearbySearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Interfaces.INearbySearch>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ClearUserInfoAsyn();
		}
#pragma warning restore 0169

		IntPtr id_clearUserInfoAsyn;
		/// <summary>
		/// Takes no arguments, so the call passes no JValue array.
		/// </summary>
		public void ClearUserInfoAsyn()
		{
			if (id_clearUserInfoAsyn == IntPtr.Zero)
				id_clearUserInfoAsyn = JNIEnv.GetMethodID(class_ref, "clearUserInfoAsyn", "()V");
			JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_clearUserInfoAsyn);
		}
		static Delegate cb_destroy;
#pragma warning disable 0169
		static Delegate GetDestroyHandler()
		{
			if (cb_destroy == null)
				cb_destroy = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_Destroy);
			return cb_destroy;
		}

		static void n_Destroy(IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Amap.Api.Services.Interfaces.INearbySearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Interfaces.INearbySearch>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Destroy();
		}
#pragma warning restore 0169

		IntPtr id_destroy;
		/// <summary>
		/// Calls the Java destroy method only. The managed wrapper and its class reference stay
		/// alive until Dispose.
		/// </summary>
		public void Destroy()
		{
			if (id_destroy == IntPtr.Zero)
				id_destroy = JNIEnv.GetMethodID(class_ref, "destroy", "()V");
			JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_destroy);
		}
		static Delegate cb_removeNearbyListener_Lcom_amap_api_services_nearby_NearbySearch_NearbyListener_;
#pragma warning disable 0169
		static Delegate GetRemoveNearbyListener_Lcom_amap_api_services_nearby_NearbySearch_NearbyListener_Handler()
		{
			if (cb_removeNearbyListener_Lcom_amap_api_services_nearby_NearbySearch_NearbyListener_ == null)
				cb_removeNearbyListener_Lcom_amap_api_services_nearby_NearbySearch_NearbyListener_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_RemoveNearbyListener_Lcom_amap_api_services_nearby_NearbySearch_NearbyListener_);
			return cb_removeNearbyListener_Lcom_amap_api_services_nearby_NearbySearch_NearbyListener_;
		}

		/// <summary>
		/// Mirror of the add callback: the listener handle is wrapped without taking ownership
		/// before RemoveNearbyListener is called.
		/// </summary>
		static void n_RemoveNearbyListener_Lcom_amap_api_services_nearby_NearbySearch_NearbyListener_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amap.Api.Services.Interfaces.INearbySearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Interfaces.INearbySearch>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Amap.Api.Services.Nearby.NearbySearch.INearbyListener p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Nearby.NearbySearch.INearbyListener>(native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RemoveNearbyListener(p0);
		}
#pragma warning restore 0169

		IntPtr id_removeNearbyListener_Lcom_amap_api_services_nearby_NearbySearch_NearbyListener_;
		/// <summary>
		/// Same marshalling as AddNearbyListener, with a null listener passed as IntPtr.Zero.
		/// </summary>
		public unsafe void RemoveNearbyListener(global::Com.Amap.Api.Services.Nearby.NearbySearch.INearbyListener p0)
		{
			if (id_removeNearbyListener_Lcom_amap_api_services_nearby_NearbySearch_NearbyListener_ == IntPtr.Zero)
				id_removeNearbyListener_Lcom_amap_api_services_nearby_NearbySearch_NearbyListener_ = JNIEnv.GetMethodID(class_ref, "removeNearbyListener", "(Lcom/amap/api/services/nearby/NearbySearch$NearbyListener;)V");
			JValue* __args = stackalloc JValue[1];
			__args[0] = new JValue(p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
			JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_removeNearbyListener_Lcom_amap_api_services_nearby_NearbySearch_NearbyListener_, __args);
		}
		static Delegate cb_searchNearbyInfo_Lcom_amap_api_services_nearby_NearbySearch_NearbyQuery_;
#pragma warning disable 0169
		static Delegate GetSearchNearbyInfo_Lcom_amap_api_services_nearby_NearbySearch_NearbyQuery_Handler()
		{
			if (cb_searchNearbyInfo_Lcom_amap_api_services_nearby_NearbySearch_NearbyQuery_ == null)
				cb_searchNearbyInfo_Lcom_amap_api_services_nearby_NearbySearch_NearbyQuery_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr>)n_SearchNearbyInfo_Lcom_amap_api_services_nearby_NearbySearch_NearbyQuery_);
			return cb_searchNearbyInfo_Lcom_amap_api_services_nearby_NearbySearch_NearbyQuery_;
		}

		/// <summary>
		/// The managed result is turned into a local JNI handle because a Java caller receives its
		/// return value as a JNI reference.
		/// </summary>
		static IntPtr n_SearchNearbyInfo_Lcom_amap_api_services_nearby_NearbySearch_NearbyQuery_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amap.Api.Services.Interfaces.INearbySearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Interfaces.INearbySearch>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Amap.Api.Services.Nearby.NearbySearch.NearbyQuery p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Nearby.NearbySearch.NearbyQuery>(native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.SearchNearbyInfo(p0));
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_searchNearbyInfo_Lcom_amap_api_services_nearby_NearbySearch_NearbyQuery_;
		public unsafe global::Com.Amap.Api.Services.Nearby.NearbySearchResult SearchNearbyInfo(global::Com.Amap.Api.Services.Nearby.NearbySearch.NearbyQuery p0)
		{
			if (id_searchNearbyInfo_Lcom_amap_api_services_nearby_NearbySearch_NearbyQuery_ == IntPtr.Zero)
				id_searchNearbyInfo_Lcom_amap_api_services_nearby_NearbySearch_NearbyQuery_ = JNIEnv.GetMethodID(class_ref, "searchNearbyInfo", "(Lcom/amap/api/services/nearby/NearbySearch$NearbyQuery;)Lcom/amap/api/services/nearby/NearbySearchResult;");
			JValue* __args = stackalloc JValue[1];
			__args[0] = new JValue(p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
			// CallObjectMethod returns a local reference. TransferLocalRef gives that reference to
			// the returned wrapper, which then owns it, so no separate DeleteLocalRef is needed
			// here.
			return global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Nearby.NearbySearchResult>(JNIEnv.CallObjectMethod(((global::Java.Lang.Object)this).Handle, id_searchNearbyInfo_Lcom_amap_api_services_nearby_NearbySearch_NearbyQuery_, __args), JniHandleOwnership.TransferLocalRef);
		}
		static Delegate cb_searchNearbyInfoAsyn_Lcom_amap_api_services_nearby_NearbySearch_NearbyQuery_;
#pragma warning disable 0169
		static Delegate GetSearchNearbyInfoAsyn_Lcom_amap_api_services_nearby_NearbySearch_NearbyQuery_Handler()
		{
			if (cb_searchNearbyInfoAsyn_Lcom_amap_api_services_nearby_NearbySearch_NearbyQuery_ == null)
				cb_searchNearbyInfoAsyn_Lcom_amap_api_services_nearby_NearbySearch_NearbyQuery_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_SearchNearbyInfoAsyn_Lcom_amap_api_services_nearby_NearbySearch_NearbyQuery_);
			return cb_searchNearbyInfoAsyn_Lcom_amap_api_services_nearby_NearbySearch_NearbyQuery_;
		}

		/// <summary>
		/// Wraps the query handle without taking ownership and forwards it to the asynchronous
		/// search. Nothing is returned to Java, unlike the synchronous search above.
		/// </summary>
		static void n_SearchNearbyInfoAsyn_Lcom_amap_api_services_nearby_NearbySearch_NearbyQuery_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amap.Api.Services.Interfaces.INearbySearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Interfaces.INearbySearch>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Amap.Api.Services.Nearby.NearbySearch.NearbyQuery p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Nearby.NearbySearch.NearbyQuery>(native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SearchNearbyInfoAsyn(p0);
		}
#pragma warning restore 0169

		IntPtr id_searchNearbyInfoAsyn_Lcom_amap_api_services_nearby_NearbySearch_NearbyQuery_;
		/// <summary>
		/// Marshals the query like SearchNearbyInfo but calls a void method, so no result object is
		/// created.
		/// </summary>
		public unsafe void SearchNearbyInfoAsyn(global::Com.Amap.Api.Services.Nearby.NearbySearch.NearbyQuery p0)
		{
			if (id_searchNearbyInfoAsyn_Lcom_amap_api_services_nearby_NearbySearch_NearbyQuery_ == IntPtr.Zero)
				id_searchNearbyInfoAsyn_Lcom_amap_api_services_nearby_NearbySearch_NearbyQuery_ = JNIEnv.GetMethodID(class_ref, "searchNearbyInfoAsyn", "(Lcom/amap/api/services/nearby/NearbySearch$NearbyQuery;)V");
			JValue* __args = stackalloc JValue[1];
			__args[0] = new JValue(p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
			JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_searchNearbyInfoAsyn_Lcom_amap_api_services_nearby_NearbySearch_NearbyQuery_, __args);
		}
		static Delegate cb_setUserID_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetUserID_Ljava_lang_String_Handler()
		{
			if (cb_setUserID_Ljava_lang_String_ == null)
				cb_setUserID_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_SetUserID_Ljava_lang_String_);
			return cb_setUserID_Ljava_lang_String_;
		}

		static void n_SetUserID_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amap.Api.Services.Interfaces.INearbySearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Interfaces.INearbySearch>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java string into a managed string, leaving the JNI reference with the
			// caller.
			string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetUserID(p0);
		}
#pragma warning restore 0169

		IntPtr id_setUserID_Ljava_lang_String_;
		public unsafe void SetUserID(string p0)
		{
			if (id_setUserID_Ljava_lang_String_ == IntPtr.Zero)
				id_setUserID_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "setUserID", "(Ljava/lang/String;)V");
			// A managed string has no Java peer, so a new Java string is created for the call.
			IntPtr native_p0 = JNIEnv.NewString(p0);
			JValue* __args = stackalloc JValue[1];
			__args[0] = new JValue(native_p0);
			JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_setUserID_Ljava_lang_String_, __args);
			// The Java string was only needed for the call, so its local reference is deleted
			// right after the call returns.
			JNIEnv.DeleteLocalRef(native_p0);
		}
		static Delegate cb_startUploadNearbyInfoAuto_Lcom_amap_api_services_nearby_UploadInfoCallback_I;
#pragma warning disable 0169
		static Delegate GetStartUploadNearbyInfoAuto_Lcom_amap_api_services_nearby_UploadInfoCallback_IHandler()
		{
			if (cb_startUploadNearbyInfoAuto_Lcom_amap_api_services_nearby_UploadInfoCallback_I == null)
				cb_startUploadNearbyInfoAuto_Lcom_amap_api_services_nearby_UploadInfoCallback_I = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, int>)n_StartUploadNearbyInfoAuto_Lcom_amap_api_services_nearby_UploadInfoCallback_I);
			return cb_startUploadNearbyInfoAuto_Lcom_amap_api_services_nearby_UploadInfoCallback_I;
		}

		/// <summary>
		/// The int argument is already a primitive, so p1 is passed on as is; only the callback
		/// handle needs a managed lookup.
		/// </summary>
		static void n_StartUploadNearbyInfoAuto_Lcom_amap_api_services_nearby_UploadInfoCallback_I(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Com.Amap.Api.Services.Interfaces.INearbySearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Interfaces.INearbySearch>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Amap.Api.Services.Nearby.IUploadInfoCallback p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Nearby.IUploadInfoCallback>(native_p0, JniHandleOwnership.DoNotTransfer);
			__this.StartUploadNearbyInfoAuto(p0, p1);
		}
#pragma warning restore 0169

		IntPtr id_startUploadNearbyInfoAuto_Lcom_amap_api_services_nearby_UploadInfoCallback_I;
		public unsafe void StartUploadNearbyInfoAuto(global::Com.Amap.Api.Services.Nearby.IUploadInfoCallback p0, int p1)
		{
			if (id_startUploadNearbyInfoAuto_Lcom_amap_api_services_nearby_UploadInfoCallback_I == IntPtr.Zero)
				id_startUploadNearbyInfoAuto_Lcom_amap_api_services_nearby_UploadInfoCallback_I = JNIEnv.GetMethodID(class_ref, "startUploadNearbyInfoAuto", "(Lcom/amap/api/services/nearby/UploadInfoCallback;I)V");
			// The two slots follow the descriptor "(L...UploadInfoCallback;I)V": slot 0 holds the
			// callback handle (zero if null) and slot 1 the int. For example, with p1 = 5000 the
			// Java method receives 5000 as its int argument.
			JValue* __args = stackalloc JValue[2];
			__args[0] = new JValue(p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
			__args[1] = new JValue(p1);
			JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_startUploadNearbyInfoAuto_Lcom_amap_api_services_nearby_UploadInfoCallback_I, __args);
		}
		static Delegate cb_stopUploadNearbyInfoAuto;
#pragma warning disable 0169
		static Delegate GetStopUploadNearbyInfoAutoHandler()
		{
			if (cb_stopUploadNearbyInfoAuto == null)
				cb_stopUploadNearbyInfoAuto = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_StopUploadNearbyInfoAuto);
			return cb_stopUploadNearbyInfoAuto;
		}

		/// <summary>
		/// Recovers the managed target and calls the stop member. There are no arguments to
		/// convert.
		/// </summary>
		static void n_StopUploadNearbyInfoAuto(IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Amap.Api.Services.Interfaces.INearbySearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Interfaces.INearbySearch>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.StopUploadNearbyInfoAuto();
		}
#pragma warning restore 0169

		IntPtr id_stopUploadNearbyInfoAuto;
		/// <summary>
		/// Takes no arguments, so the call passes no JValue array, the same as ClearUserInfoAsyn.
		/// </summary>
		public void StopUploadNearbyInfoAuto()
		{
			if (id_stopUploadNearbyInfoAuto == IntPtr.Zero)
				id_stopUploadNearbyInfoAuto = JNIEnv.GetMethodID(class_ref, "stopUploadNearbyInfoAuto", "()V");
			JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_stopUploadNearbyInfoAuto);
		}
		static Delegate cb_uploadNearbyInfoAsyn_Lcom_amap_api_services_nearby_UploadInfo_;
#pragma warning disable 0169
		static Delegate GetUploadNearbyInfoAsyn_Lcom_amap_api_services_nearby_UploadInfo_Handler()
		{
			if (cb_uploadNearbyInfoAsyn_Lcom_amap_api_services_nearby_UploadInfo_ == null)
				cb_uploadNearbyInfoAsyn_Lcom_amap_api_services_nearby_UploadInfo_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_UploadNearbyInfoAsyn_Lcom_amap_api_services_nearby_UploadInfo_);
			return cb_uploadNearbyInfoAsyn_Lcom_amap_api_services_nearby_UploadInfo_;
		}

		/// <summary>
		/// Wraps the upload-info handle without taking ownership, then calls the managed upload
		/// method.
		/// </summary>
		static void n_UploadNearbyInfoAsyn_Lcom_amap_api_services_nearby_UploadInfo_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amap.Api.Services.Interfaces.INearbySearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Interfaces.INearbySearch>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Amap.Api.Services.Nearby.UploadInfo p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Nearby.UploadInfo>(native_p0, JniHandleOwnership.DoNotTransfer);
			__this.UploadNearbyInfoAsyn(p0);
		}
#pragma warning restore 0169

		IntPtr id_uploadNearbyInfoAsyn_Lcom_amap_api_services_nearby_UploadInfo_;
		/// <summary>
		/// Passes a null UploadInfo as IntPtr.Zero, otherwise its Java peer handle, the same way as
		/// the other single-object methods.
		/// </summary>
		public unsafe void UploadNearbyInfoAsyn(global::Com.Amap.Api.Services.Nearby.UploadInfo p0)
		{
			if (id_uploadNearbyInfoAsyn_Lcom_amap_api_services_nearby_UploadInfo_ == IntPtr.Zero)
				id_uploadNearbyInfoAsyn_Lcom_amap_api_services_nearby_UploadInfo_ = JNIEnv.GetMethodID(class_ref, "uploadNearbyInfoAsyn", "(Lcom/amap/api/services/nearby/UploadInfo;)V");
			JValue* __args = stackalloc JValue[1];
			__args[0] = new JValue(p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
			JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_uploadNearbyInfoAsyn_Lcom_amap_api_services_nearby_UploadInfo_, __args);
		}
		/// <summary>
		/// Static member table linking the Java interface name to this invoker type.
		/// java_class_ref, JniPeerMembers and ThresholdType all read from it, so it must be
		/// initialized before Validate runs. As a static readonly field it is initialized before
		/// the first instance is constructed.
		/// </summary>
		internal static readonly Java.Interop.JniPeerMembers _members = new Java.Interop.JniPeerMembers ("com/amap/api/services/interfaces/INearbySearch", typeof (INearbySearchInvoker));
	}
}
