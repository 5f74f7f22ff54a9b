/*
 * Lets managed code call a Java object that implements the route POI search interface through JNI,
 * and lets Java call into a managed implementation through static callbacks. For outgoing calls,
 * each member looks up its JNI method ID on first use and caches it in an instance field. It then
 * invokes that method on the wrapped handle, resolving against a global class reference taken in
 * the constructor. For incoming calls, lazily created static delegates resolve the managed peer
 * for the Java this-pointer and forward to the matching interface member. The class reference
 * stays valid until Dispose releases it.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;


namespace Com.Amap.Api.Services.Interfaces {
	[global::Android.Runtime.Register ("com/amap/api/services/interfaces/IRoutePOISearch", DoNotGenerateAcw=true)]
	internal class IRoutePOISearchInvoker : global::Java.Lang.Object, global::Com.Amap.Api.Services.Interfaces.IRoutePOISearch {
		/// <summary>
		/// Peer metadata keyed by the Java interface name; java_class_ref reads the interface class
		/// from it, and Validate checks incoming handles against that class.
		/// </summary>
		internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/amap/api/services/interfaces/IRoutePOISearch", typeof (IRoutePOISearchInvoker));

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Returns the wrapped object's concrete runtime class held in class_ref, not the interface
		/// class that java_class_ref points to.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		public static new global::Com.Amap.Api.Services.Interfaces.IRoutePOISearch GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Interfaces.IRoutePOISearch> (handle, transfer);
		}

		/// <summary>
		/// Runs inside the base constructor call, before the base takes ownership of the handle. An
		/// object that does not implement the interface is rejected with an InvalidCastException
		/// naming both the actual and the expected Java class.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.amap.api.services.interfaces.IRoutePOISearch"));
			return handle;
		}

		/// <summary>
		/// Deletes the global class reference once and zeroes it, so a second Dispose skips the
		/// delete. The cached method IDs are left as they are, although they were resolved against
		/// this class.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Global reference to the wrapped object's own class. It is created in the constructor,
		/// and every GetMethodID call below resolves against it.
		/// </summary>
		IntPtr class_ref;

		public IRoutePOISearchInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass yields a local reference that is only valid during this native frame.
			// It is promoted to a global reference so later calls can use it, and the local one is
			// freed at once so it does not hold a slot in the local reference table.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Created on the first request for the handler and reused after that, so every
		/// Java-to-managed getQuery call shares one delegate instance.
		/// </summary>
		static Delegate cb_getQuery;
#pragma warning disable 0169
		static Delegate GetGetQueryHandler ()
		{
			if (cb_getQuery == null)
				cb_getQuery = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetQuery);
			return cb_getQuery;
		}

		/// <summary>
		/// Java passes its JNI environment and this-pointer. DoNotTransfer leaves ownership of that
		/// reference with the caller, and the managed result goes back to Java as a new local
		/// reference.
		/// </summary>
		static IntPtr n_GetQuery (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Interfaces.IRoutePOISearch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Query);
		}
#pragma warning restore 0169

		static Delegate cb_setQuery_Lcom_amap_api_services_routepoisearch_RoutePOISearchQuery_;
#pragma warning disable 0169
		static Delegate GetSetQuery_Lcom_amap_api_services_routepoisearch_RoutePOISearchQuery_Handler ()
		{
			if (cb_setQuery_Lcom_amap_api_services_routepoisearch_RoutePOISearchQuery_ == null)
				cb_setQuery_Lcom_amap_api_services_routepoisearch_RoutePOISearchQuery_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetQuery_Lcom_amap_api_services_routepoisearch_RoutePOISearchQuery_);
			return cb_setQuery_Lcom_amap_api_services_routepoisearch_RoutePOISearchQuery_;
		}

		static void n_SetQuery_Lcom_amap_api_services_routepoisearch_RoutePOISearchQuery_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Both incoming references are borrowed with DoNotTransfer, so neither wrapper deletes
			// the Java reference it was given.
			global::Com.Amap.Api.Services.Interfaces.IRoutePOISearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Interfaces.IRoutePOISearch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Amap.Api.Services.Routepoisearch.RoutePOISearchQuery p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Routepoisearch.RoutePOISearchQuery> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Query = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method IDs stay IntPtr.Zero until their member is first used; each member fills its own
		/// ID and later calls skip the lookup.
		/// </summary>
		IntPtr id_getQuery;
		IntPtr id_setQuery_Lcom_amap_api_services_routepoisearch_RoutePOISearchQuery_;
		public unsafe global::Com.Amap.Api.Services.Routepoisearch.RoutePOISearchQuery Query {
			get {
				if (id_getQuery == IntPtr.Zero)
					id_getQuery = JNIEnv.GetMethodID (class_ref, "getQuery", "()Lcom/amap/api/services/routepoisearch/RoutePOISearchQuery;");
				// CallObjectMethod returns a local reference, and TransferLocalRef hands it to the
				// returned wrapper, which then owns its release.
				return global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Routepoisearch.RoutePOISearchQuery> (JNIEnv.CallObjectMethod (Handle, id_getQuery), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (id_setQuery_Lcom_amap_api_services_routepoisearch_RoutePOISearchQuery_ == IntPtr.Zero)
					id_setQuery_Lcom_amap_api_services_routepoisearch_RoutePOISearchQuery_ = JNIEnv.GetMethodID (class_ref, "setQuery", "(Lcom/amap/api/services/routepoisearch/RoutePOISearchQuery;)V");
				// Builds a one-element JNI argument array on the stack; a null query is sent to
				// Java as a null reference (IntPtr.Zero).
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				JNIEnv.CallVoidMethod (Handle, id_setQuery_Lcom_amap_api_services_routepoisearch_RoutePOISearchQuery_, __args);
			}
		}

		static Delegate cb_searchRoutePOI;
#pragma warning disable 0169
		static Delegate GetSearchRoutePOIHandler ()
		{
			if (cb_searchRoutePOI == null)
				cb_searchRoutePOI = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_SearchRoutePOI);
			return cb_searchRoutePOI;
		}

		/// <summary>
		/// Runs the managed implementation's synchronous search and hands its result back to Java
		/// as a local reference.
		/// </summary>
		static IntPtr n_SearchRoutePOI (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Interfaces.IRoutePOISearch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SearchRoutePOI ());
		}
#pragma warning restore 0169

		IntPtr id_searchRoutePOI;
		/// <summary>
		/// Makes a synchronous Java call. Its returned local reference is adopted by the result
		/// wrapper in the same way as the Query getter's.
		/// </summary>
		public unsafe global::Com.Amap.Api.Services.Routepoisearch.RoutePOISearchResult SearchRoutePOI ()
		{
			if (id_searchRoutePOI == IntPtr.Zero)
				id_searchRoutePOI = JNIEnv.GetMethodID (class_ref, "searchRoutePOI", "()Lcom/amap/api/services/routepoisearch/RoutePOISearchResult;");
			return global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Routepoisearch.RoutePOISearchResult> (JNIEnv.CallObjectMethod (Handle, id_searchRoutePOI), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_searchRoutePOIAsyn;
#pragma warning disable 0169
		static Delegate GetSearchRoutePOIAsynHandler ()
		{
			if (cb_searchRoutePOIAsyn == null)
				cb_searchRoutePOIAsyn = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_SearchRoutePOIAsyn);
			return cb_searchRoutePOIAsyn;
		}

		/// <summary>
		/// Forwards a Java call that takes no arguments and returns nothing to the managed peer's
		/// SearchRoutePOIAsyn.
		/// </summary>
		static void n_SearchRoutePOIAsyn (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Amap.Api.Services.Interfaces.IRoutePOISearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Interfaces.IRoutePOISearch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SearchRoutePOIAsyn ();
		}
#pragma warning restore 0169

		IntPtr id_searchRoutePOIAsyn;
		/// <summary>
		/// Calls the Java method with no arguments through CallVoidMethod; this wrapper returns
		/// nothing to the caller.
		/// </summary>
		public unsafe void SearchRoutePOIAsyn ()
		{
			if (id_searchRoutePOIAsyn == IntPtr.Zero)
				id_searchRoutePOIAsyn = JNIEnv.GetMethodID (class_ref, "searchRoutePOIAsyn", "()V");
			JNIEnv.CallVoidMethod (Handle, id_searchRoutePOIAsyn);
		}

		static Delegate cb_setRoutePOISearchListener_Lcom_amap_api_services_routepoisearch_RoutePOISearch_OnRoutePOISearchListener_;
#pragma warning disable 0169
		static Delegate GetSetRoutePOISearchListener_Lcom_amap_api_services_routepoisearch_RoutePOISearch_OnRoutePOISearchListener_Handler ()
		{
			if (cb_setRoutePOISearchListener_Lcom_amap_api_services_routepoisearch_RoutePOISearch_OnRoutePOISearchListener_ == null)
				cb_setRoutePOISearchListener_Lcom_amap_api_services_routepoisearch_RoutePOISearch_OnRoutePOISearchListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetRoutePOISearchListener_Lcom_amap_api_services_routepoisearch_RoutePOISearch_OnRoutePOISearchListener_);
			return cb_setRoutePOISearchListener_Lcom_amap_api_services_routepoisearch_RoutePOISearch_OnRoutePOISearchListener_;
		}

		/// <summary>
		/// Wraps the incoming listener reference without taking ownership and passes it to the
		/// managed implementation.
		/// </summary>
		static void n_SetRoutePOISearchListener_Lcom_amap_api_services_routepoisearch_RoutePOISearch_OnRoutePOISearchListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amap.Api.Services.Interfaces.IRoutePOISearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Interfaces.IRoutePOISearch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Amap.Api.Services.Routepoisearch.RoutePOISearch.IOnRoutePOISearchListener p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Routepoisearch.RoutePOISearch.IOnRoutePOISearchListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetRoutePOISearchListener (p0);
		}
#pragma warning restore 0169

		IntPtr id_setRoutePOISearchListener_Lcom_amap_api_services_routepoisearch_RoutePOISearch_OnRoutePOISearchListener_;
		/// <summary>
		/// Passes the listener's handle to Java through a stack-allocated single argument. A null
		/// listener becomes a null Java reference.
		/// </summary>
		public unsafe void SetRoutePOISearchListener (global::Com.Amap.Api.Services.Routepoisearch.RoutePOISearch.IOnRoutePOISearchListener p0)
		{
			if (id_setRoutePOISearchListener_Lcom_amap_api_services_routepoisearch_RoutePOISearch_OnRoutePOISearchListener_ == IntPtr.Zero)
				id_setRoutePOISearchListener_Lcom_amap_api_services_routepoisearch_RoutePOISearch_OnRoutePOISearchListener_ = JNIEnv.GetMethodID (class_ref, "setRoutePOISearchListener", "(Lcom/amap/api/services/routepoisearch/RoutePOISearch$OnRoutePOISearchListener;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (Handle, id_setRoutePOISearchListener_Lcom_amap_api_services_routepoisearch_RoutePOISearch_OnRoutePOISearchListener_, __args);
		}

	}
}
