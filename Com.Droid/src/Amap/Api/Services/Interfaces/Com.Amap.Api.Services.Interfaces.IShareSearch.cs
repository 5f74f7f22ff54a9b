/*
 * Lets managed code use a Java object that implements the
 * com.amap.api.services.interfaces.IShareSearch interface as the C# IShareSearch, and also
 * provides static entry points through which Java can call a managed implementation. Outgoing
 * calls go through the public methods. Each one looks up a JNI method ID against class_ref on
 * first use, puts its one argument into a stack-allocated JValue and calls the Java method; when
 * that method returns a java.lang.String, it is converted to a C# string. Incoming calls arrive at
 * the static n_ methods, which turn raw JNI handles into managed peers and forward to the
 * interface method; the Get…Handler methods build and cache the delegates that wrap them. The
 * constructor runs Validate before the base class keeps the handle, then creates the global class
 * reference that every method-ID lookup needs, and Dispose releases it.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Amap.Api.Services.Interfaces {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.amap.api.services.interfaces']/interface[@name='IShareSearch']"
	[Register ("com/amap/api/services/interfaces/IShareSearch", DoNotGenerateAcw=true)]
	internal class IShareSearchInvoker : global::Java.Lang.Object, global::Com.Amap.Api.Services.Interfaces.IShareSearch {
		/// <summary>
		/// Links the Java interface name to this invoker type. Because the field is static, all
		/// invokers share one instance, and it supplies both java_class_ref and the managed peer
		/// type given to the base class.
		/// </summary>
		internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/amap/api/services/interfaces/IShareSearch", typeof (IShareSearchInvoker));

		/// <summary>
		/// Handle of the interface class itself, not of any one object's class. Validate tests
		/// incoming handles against this value, while method lookups use the per-instance
		/// class_ref.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}
		/// <summary>
		/// Gives the base Java.Lang.Object the shared peer-member table for this Java type.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Returns the per-instance class_ref, so the value is the wrapped object's runtime class
		/// from construction until Dispose and IntPtr.Zero afterwards.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// The managed half of the threshold pair: the peer type recorded in _members, which is
		/// IShareSearchInvoker.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference to the wrapped object's own Java class, created in the constructor and
		/// deleted in Dispose. Every GetMethodID call below resolves against it, so methods are
		/// looked up on the class that implements the interface rather than on the interface.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Hides the base GetObject so callers get the typed interface back. transfer decides
		/// whether the wrapper takes over the caller's JNI reference (TransferLocalRef) or leaves
		/// it with the caller (DoNotTransfer).
		/// </summary>
		public static new global::Com.Amap.Api.Services.Interfaces.IShareSearch GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Interfaces.IShareSearch> (handle, transfer);
		}

		/// <summary>
		/// Runs inside the base-constructor argument list, so the type check happens before
		/// Java.Lang.Object stores the handle; a handle of the wrong Java type never becomes a
		/// wrapper.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			// Tests the object against the interface class with JNI IsInstanceOf. On failure the
			// message gives the object's actual class name, as reported by JNIEnv, next to the
			// expected interface name.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.amap.api.services.interfaces.IShareSearch"));
			// The handle comes back unchanged: Validate only checks it and neither copies it nor
			// takes ownership of it.
			return handle;
		}

		/// <summary>
		/// Releases the per-instance global class reference, then lets the base class release the
		/// object handle.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			// Setting the field to zero right after the delete is what lets a repeated Dispose
			// skip this branch instead of deleting the same global reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			// Base disposal comes after the class reference is released. It handles the wrapped
			// object's own reference according to the ownership chosen at construction.
			base.Dispose (disposing);
		}

		/// <summary>
		/// Before the body runs, Validate has already rejected any handle that is not an
		/// IShareSearch instance, so the body can assume a valid object.
		/// </summary>
		public IShareSearchInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns the runtime class of the wrapped object as a local reference,
			// which is valid only in the current JNI frame.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			// The local reference is promoted to a global one so that class_ref stays usable on
			// later calls and on other threads after this frame ends.
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			// Once the global reference exists, the local one is not needed; deleting it keeps the
			// JNI local reference table from growing.
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Cached delegate for calls from Java to searchBusRouteShareUrl. It is static, so one
		/// delegate serves every instance and it is built only when the field is still null.
		/// </summary>
		static Delegate cb_searchBusRouteShareUrl_Lcom_amap_api_services_share_ShareSearch_ShareBusRouteQuery_;
#pragma warning disable 0169
		/// <summary>
		/// Returns the delegate that wraps n_SearchBusRouteShareUrl…, creating it on first request.
		/// Its Func shape (env, this, argument) returning IntPtr matches a JNI native method that
		/// returns an object reference.
		/// </summary>
		static Delegate GetSearchBusRouteShareUrl_Lcom_amap_api_services_share_ShareSearch_ShareBusRouteQuery_Handler ()
		{
			// JNINativeWrapper.CreateDelegate wraps the static method so it can be handed to the
			// runtime as the native callback.
			if (cb_searchBusRouteShareUrl_Lcom_amap_api_services_share_ShareSearch_ShareBusRouteQuery_ == null)
				cb_searchBusRouteShareUrl_Lcom_amap_api_services_share_ShareSearch_ShareBusRouteQuery_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SearchBusRouteShareUrl_Lcom_amap_api_services_share_ShareSearch_ShareBusRouteQuery_);
			return cb_searchBusRouteShareUrl_Lcom_amap_api_services_share_ShareSearch_ShareBusRouteQuery_;
		}

		/// <summary>
		/// Receives a Java call to searchBusRouteShareUrl on an object backed by a managed
		/// IShareSearch. native__this and native_p0 are raw JNI references that belong to the
		/// caller's frame.
		/// </summary>
		static IntPtr n_SearchBusRouteShareUrl_Lcom_amap_api_services_share_ShareSearch_ShareBusRouteQuery_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// DoNotTransfer because those references belong to the JNI call; the managed peers
			// must not delete them.
			global::Com.Amap.Api.Services.Interfaces.IShareSearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Interfaces.IShareSearch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The argument is looked up as the managed ShareBusRouteQuery peer with the same
			// no-ownership rule.
			global::Com.Amap.Api.Services.Share.ShareSearch.ShareBusRouteQuery p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Share.ShareSearch.ShareBusRouteQuery> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The managed string result becomes a new Java string, and that handle is what Java
			// receives as the method's return value.
			IntPtr __ret = JNIEnv.NewString (__this.SearchBusRouteShareUrl (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance cache for the JNI method ID. IntPtr.Zero means it has not been looked up
		/// yet, so the first call does the lookup and later calls reuse the stored ID.
		/// </summary>
		IntPtr id_searchBusRouteShareUrl_Lcom_amap_api_services_share_ShareSearch_ShareBusRouteQuery_;
		/// <summary>
		/// Calls the wrapped Java object's searchBusRouteShareUrl with the query and returns its
		/// string result.
		/// </summary>
		public unsafe string SearchBusRouteShareUrl (global::Com.Amap.Api.Services.Share.ShareSearch.ShareBusRouteQuery p0)
		{
			// The JNI signature must match the Java method exactly. The nested Java class is
			// written as ShareSearch$ShareBusRouteQuery with '$' where the C# type uses a dot, and
			// 'Ljava/lang/String;' after the parentheses is the return type.
			if (id_searchBusRouteShareUrl_Lcom_amap_api_services_share_ShareSearch_ShareBusRouteQuery_ == IntPtr.Zero)
				id_searchBusRouteShareUrl_Lcom_amap_api_services_share_ShareSearch_ShareBusRouteQuery_ = JNIEnv.GetMethodID (class_ref, "searchBusRouteShareUrl", "(Lcom/amap/api/services/share/ShareSearch$ShareBusRouteQuery;)Ljava/lang/String;");
			// One JValue slot on the stack holds the single argument, so no heap array is
			// allocated per call; the slot is valid only until this method returns.
			JValue* __args = stackalloc JValue [1];
			// A null query is passed as a zero handle, which the Java method receives as null.
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// CallObjectMethod returns a local reference to the Java string. GetString with
			// TransferLocalRef converts it to a C# string and takes over that local reference so
			// it gets released.
			return JNIEnv.GetString (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_searchBusRouteShareUrl_Lcom_amap_api_services_share_ShareSearch_ShareBusRouteQuery_, __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cached delegate for the void searchBusRouteShareUrlAsyn; it follows the same build-once
		/// rule as the synchronous bus-route delegate.
		/// </summary>
		static Delegate cb_searchBusRouteShareUrlAsyn_Lcom_amap_api_services_share_ShareSearch_ShareBusRouteQuery_;
#pragma warning disable 0169
		/// <summary>
		/// The Action shape (env, this, argument) has no return value, which matches a void JNI
		/// native method.
		/// </summary>
		static Delegate GetSearchBusRouteShareUrlAsyn_Lcom_amap_api_services_share_ShareSearch_ShareBusRouteQuery_Handler ()
		{
			// The delegate is built only while the cache field is still null.
			if (cb_searchBusRouteShareUrlAsyn_Lcom_amap_api_services_share_ShareSearch_ShareBusRouteQuery_ == null)
				cb_searchBusRouteShareUrlAsyn_Lcom_amap_api_services_share_ShareSearch_ShareBusRouteQuery_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SearchBusRouteShareUrlAsyn_Lcom_amap_api_services_share_ShareSearch_ShareBusRouteQuery_);
			return cb_searchBusRouteShareUrlAsyn_Lcom_amap_api_services_share_ShareSearch_ShareBusRouteQuery_;
		}

		/// <summary>
		/// Java-side entry for searchBusRouteShareUrlAsyn. It converts the handles the same way as
		/// the synchronous version but has no result to send back.
		/// </summary>
		static void n_SearchBusRouteShareUrlAsyn_Lcom_amap_api_services_share_ShareSearch_ShareBusRouteQuery_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// The managed target is found from the Java this reference without taking ownership of
			// it.
			global::Com.Amap.Api.Services.Interfaces.IShareSearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Interfaces.IShareSearch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Amap.Api.Services.Share.ShareSearch.ShareBusRouteQuery p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Share.ShareSearch.ShareBusRouteQuery> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Forwards to the managed implementation; because the method is void, no Java string
			// is created.
			__this.SearchBusRouteShareUrlAsyn (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method-ID cache for searchBusRouteShareUrlAsyn, kept apart from the synchronous one
		/// because the two Java methods have different signatures.
		/// </summary>
		IntPtr id_searchBusRouteShareUrlAsyn_Lcom_amap_api_services_share_ShareSearch_ShareBusRouteQuery_;
		/// <summary>
		/// Calls searchBusRouteShareUrlAsyn on the wrapped Java object and returns when that call
		/// returns; no URL comes back through this method.
		/// </summary>
		public unsafe void SearchBusRouteShareUrlAsyn (global::Com.Amap.Api.Services.Share.ShareSearch.ShareBusRouteQuery p0)
		{
			// The signature ends in 'V' for void; otherwise it differs from the synchronous
			// bus-route lookup only in the method name.
			if (id_searchBusRouteShareUrlAsyn_Lcom_amap_api_services_share_ShareSearch_ShareBusRouteQuery_ == IntPtr.Zero)
				id_searchBusRouteShareUrlAsyn_Lcom_amap_api_services_share_ShareSearch_ShareBusRouteQuery_ = JNIEnv.GetMethodID (class_ref, "searchBusRouteShareUrlAsyn", "(Lcom/amap/api/services/share/ShareSearch$ShareBusRouteQuery;)V");
			// A single stack slot again, because the Java method takes exactly one parameter.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// CallVoidMethod leaves no returned reference to convert or release.
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_searchBusRouteShareUrlAsyn_Lcom_amap_api_services_share_ShareSearch_ShareBusRouteQuery_, __args);
		}

		/// <summary>
		/// Cached delegate for calls from Java to searchDrivingRouteShareUrl, shared by all
		/// instances.
		/// </summary>
		static Delegate cb_searchDrivingRouteShareUrl_Lcom_amap_api_services_share_ShareSearch_ShareDrivingRouteQuery_;
#pragma warning disable 0169
		/// <summary>
		/// Returns the Func delegate over n_SearchDrivingRouteShareUrl…, creating it on first
		/// request; the IntPtr result carries the Java string back.
		/// </summary>
		static Delegate GetSearchDrivingRouteShareUrl_Lcom_amap_api_services_share_ShareSearch_ShareDrivingRouteQuery_Handler ()
		{
			if (cb_searchDrivingRouteShareUrl_Lcom_amap_api_services_share_ShareSearch_ShareDrivingRouteQuery_ == null)
				cb_searchDrivingRouteShareUrl_Lcom_amap_api_services_share_ShareSearch_ShareDrivingRouteQuery_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SearchDrivingRouteShareUrl_Lcom_amap_api_services_share_ShareSearch_ShareDrivingRouteQuery_);
			return cb_searchDrivingRouteShareUrl_Lcom_amap_api_services_share_ShareSearch_ShareDrivingRouteQuery_;
		}

		/// <summary>
		/// Receives Java calls to searchDrivingRouteShareUrl for managed implementations. Both
		/// incoming handles stay owned by the JNI caller.
		/// </summary>
		static IntPtr n_SearchDrivingRouteShareUrl_Lcom_amap_api_services_share_ShareSearch_ShareDrivingRouteQuery_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amap.Api.Services.Interfaces.IShareSearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Interfaces.IShareSearch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The driving-route query handle is turned into its managed ShareDrivingRouteQuery
			// peer without taking ownership.
			global::Com.Amap.Api.Services.Share.ShareSearch.ShareDrivingRouteQuery p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Share.ShareSearch.ShareDrivingRouteQuery> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The managed result is converted with JNIEnv.NewString, and that new handle is what
			// Java receives.
			IntPtr __ret = JNIEnv.NewString (__this.SearchDrivingRouteShareUrl (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Lazily filled method ID for searchDrivingRouteShareUrl; zero until the first call.
		/// </summary>
		IntPtr id_searchDrivingRouteShareUrl_Lcom_amap_api_services_share_ShareSearch_ShareDrivingRouteQuery_;
		/// <summary>
		/// Calls the wrapped object's searchDrivingRouteShareUrl and converts the Java string it
		/// returns.
		/// </summary>
		public unsafe string SearchDrivingRouteShareUrl (global::Com.Amap.Api.Services.Share.ShareSearch.ShareDrivingRouteQuery p0)
		{
			// The nested query class appears as ShareSearch$ShareDrivingRouteQuery in the
			// signature; a mismatch in name or signature makes the lookup fail on the first call.
			if (id_searchDrivingRouteShareUrl_Lcom_amap_api_services_share_ShareSearch_ShareDrivingRouteQuery_ == IntPtr.Zero)
				id_searchDrivingRouteShareUrl_Lcom_amap_api_services_share_ShareSearch_ShareDrivingRouteQuery_ = JNIEnv.GetMethodID (class_ref, "searchDrivingRouteShareUrl", "(Lcom/amap/api/services/share/ShareSearch$ShareDrivingRouteQuery;)Ljava/lang/String;");
			JValue* __args = stackalloc JValue [1];
			// A null query is sent as a zero handle, which is Java null.
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// TransferLocalRef hands the returned local string reference to GetString, which
			// releases it after conversion.
			return JNIEnv.GetString (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_searchDrivingRouteShareUrl_Lcom_amap_api_services_share_ShareSearch_ShareDrivingRouteQuery_, __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cached delegate for the void searchDrivingRouteShareUrlAsyn callback path.
		/// </summary>
		static Delegate cb_searchDrivingRouteShareUrlAsyn_Lcom_amap_api_services_share_ShareSearch_ShareDrivingRouteQuery_;
#pragma warning disable 0169
		/// <summary>
		/// Builds the Action delegate over n_SearchDrivingRouteShareUrlAsyn… on first request and
		/// returns the cached one afterwards.
		/// </summary>
		static Delegate GetSearchDrivingRouteShareUrlAsyn_Lcom_amap_api_services_share_ShareSearch_ShareDrivingRouteQuery_Handler ()
		{
			if (cb_searchDrivingRouteShareUrlAsyn_Lcom_amap_api_services_share_ShareSearch_ShareDrivingRouteQuery_ == null)
				cb_searchDrivingRouteShareUrlAsyn_Lcom_amap_api_services_share_ShareSearch_ShareDrivingRouteQuery_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SearchDrivingRouteShareUrlAsyn_Lcom_amap_api_services_share_ShareSearch_ShareDrivingRouteQuery_);
			return cb_searchDrivingRouteShareUrlAsyn_Lcom_amap_api_services_share_ShareSearch_ShareDrivingRouteQuery_;
		}

		/// <summary>
		/// Java-to-managed entry for searchDrivingRouteShareUrlAsyn; it borrows both references
		/// from the JNI frame.
		/// </summary>
		static void n_SearchDrivingRouteShareUrlAsyn_Lcom_amap_api_services_share_ShareSearch_ShareDrivingRouteQuery_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amap.Api.Services.Interfaces.IShareSearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Interfaces.IShareSearch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Amap.Api.Services.Share.ShareSearch.ShareDrivingRouteQuery p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Share.ShareSearch.ShareDrivingRouteQuery> (native_p0, JniHandleOwnership.DoNotTransfer);
			// A void forward, so nothing is converted back for Java.
			__this.SearchDrivingRouteShareUrlAsyn (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method-ID cache for the void driving-route call.
		/// </summary>
		IntPtr id_searchDrivingRouteShareUrlAsyn_Lcom_amap_api_services_share_ShareSearch_ShareDrivingRouteQuery_;
		/// <summary>
		/// Calls searchDrivingRouteShareUrlAsyn on the Java object; the method returns nothing to
		/// the caller.
		/// </summary>
		public unsafe void SearchDrivingRouteShareUrlAsyn (global::Com.Amap.Api.Services.Share.ShareSearch.ShareDrivingRouteQuery p0)
		{
			// The void signature takes the same ShareSearch$ShareDrivingRouteQuery parameter as
			// the synchronous one and ends in 'V'.
			if (id_searchDrivingRouteShareUrlAsyn_Lcom_amap_api_services_share_ShareSearch_ShareDrivingRouteQuery_ == IntPtr.Zero)
				id_searchDrivingRouteShareUrlAsyn_Lcom_amap_api_services_share_ShareSearch_ShareDrivingRouteQuery_ = JNIEnv.GetMethodID (class_ref, "searchDrivingRouteShareUrlAsyn", "(Lcom/amap/api/services/share/ShareSearch$ShareDrivingRouteQuery;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// Invokes the Java method with the one packed argument; there is no result reference
			// to handle.
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_searchDrivingRouteShareUrlAsyn_Lcom_amap_api_services_share_ShareSearch_ShareDrivingRouteQuery_, __args);
		}

		/// <summary>
		/// Cached delegate for calls from Java to searchLocationShareUrl, which takes a
		/// LatLonSharePoint instead of a ShareSearch query.
		/// </summary>
		static Delegate cb_searchLocationShareUrl_Lcom_amap_api_services_core_LatLonSharePoint_;
#pragma warning disable 0169
		/// <summary>
		/// Returns the Func delegate over n_SearchLocationShareUrl…, creating it on first request.
		/// </summary>
		static Delegate GetSearchLocationShareUrl_Lcom_amap_api_services_core_LatLonSharePoint_Handler ()
		{
			if (cb_searchLocationShareUrl_Lcom_amap_api_services_core_LatLonSharePoint_ == null)
				cb_searchLocationShareUrl_Lcom_amap_api_services_core_LatLonSharePoint_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SearchLocationShareUrl_Lcom_amap_api_services_core_LatLonSharePoint_);
			return cb_searchLocationShareUrl_Lcom_amap_api_services_core_LatLonSharePoint_;
		}

		/// <summary>
		/// Receives Java calls to searchLocationShareUrl. Unlike the route variants, the argument
		/// is a com.amap.api.services.core.LatLonSharePoint.
		/// </summary>
		static IntPtr n_SearchLocationShareUrl_Lcom_amap_api_services_core_LatLonSharePoint_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amap.Api.Services.Interfaces.IShareSearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Interfaces.IShareSearch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The point handle is turned into its managed LatLonSharePoint peer without taking
			// ownership.
			global::Com.Amap.Api.Services.Core.LatLonSharePoint p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Core.LatLonSharePoint> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The managed string result becomes a new Java string handle returned to the caller.
			IntPtr __ret = JNIEnv.NewString (__this.SearchLocationShareUrl (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Lazily resolved method ID for searchLocationShareUrl.
		/// </summary>
		IntPtr id_searchLocationShareUrl_Lcom_amap_api_services_core_LatLonSharePoint_;
		/// <summary>
		/// Calls the wrapped object's searchLocationShareUrl with the point and returns the
		/// converted string.
		/// </summary>
		public unsafe string SearchLocationShareUrl (global::Com.Amap.Api.Services.Core.LatLonSharePoint p0)
		{
			// LatLonSharePoint is a top-level class, so its JNI name has no '$', unlike the
			// ShareSearch query types: Lcom/amap/api/services/core/LatLonSharePoint;.
			if (id_searchLocationShareUrl_Lcom_amap_api_services_core_LatLonSharePoint_ == IntPtr.Zero)
				id_searchLocationShareUrl_Lcom_amap_api_services_core_LatLonSharePoint_ = JNIEnv.GetMethodID (class_ref, "searchLocationShareUrl", "(Lcom/amap/api/services/core/LatLonSharePoint;)Ljava/lang/String;");
			JValue* __args = stackalloc JValue [1];
			// A null point is passed as Java null.
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// The returned local string reference is converted to a C# string and released through
			// TransferLocalRef.
			return JNIEnv.GetString (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_searchLocationShareUrl_Lcom_amap_api_services_core_LatLonSharePoint_, __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cached delegate for the void searchLocationShareUrlAsyn path.
		/// </summary>
		static Delegate cb_searchLocationShareUrlAsyn_Lcom_amap_api_services_core_LatLonSharePoint_;
#pragma warning disable 0169
		/// <summary>
		/// Creates the Action delegate on first request and returns the cached instance afterwards.
		/// </summary>
		static Delegate GetSearchLocationShareUrlAsyn_Lcom_amap_api_services_core_LatLonSharePoint_Handler ()
		{
			if (cb_searchLocationShareUrlAsyn_Lcom_amap_api_services_core_LatLonSharePoint_ == null)
				cb_searchLocationShareUrlAsyn_Lcom_amap_api_services_core_LatLonSharePoint_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SearchLocationShareUrlAsyn_Lcom_amap_api_services_core_LatLonSharePoint_);
			return cb_searchLocationShareUrlAsyn_Lcom_amap_api_services_core_LatLonSharePoint_;
		}

		/// <summary>
		/// Java-side entry for searchLocationShareUrlAsyn; both references are borrowed from the
		/// JNI frame.
		/// </summary>
		static void n_SearchLocationShareUrlAsyn_Lcom_amap_api_services_core_LatLonSharePoint_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amap.Api.Services.Interfaces.IShareSearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Interfaces.IShareSearch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Amap.Api.Services.Core.LatLonSharePoint p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Core.LatLonSharePoint> (native_p0, JniHandleOwnership.DoNotTransfer);
			// A void forward to the managed implementation.
			__this.SearchLocationShareUrlAsyn (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method-ID cache for searchLocationShareUrlAsyn.
		/// </summary>
		IntPtr id_searchLocationShareUrlAsyn_Lcom_amap_api_services_core_LatLonSharePoint_;
		/// <summary>
		/// Calls searchLocationShareUrlAsyn on the Java object; nothing is returned here.
		/// </summary>
		public unsafe void SearchLocationShareUrlAsyn (global::Com.Amap.Api.Services.Core.LatLonSharePoint p0)
		{
			// The signature takes the top-level LatLonSharePoint type and returns void.
			if (id_searchLocationShareUrlAsyn_Lcom_amap_api_services_core_LatLonSharePoint_ == IntPtr.Zero)
				id_searchLocationShareUrlAsyn_Lcom_amap_api_services_core_LatLonSharePoint_ = JNIEnv.GetMethodID (class_ref, "searchLocationShareUrlAsyn", "(Lcom/amap/api/services/core/LatLonSharePoint;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// Plain void invocation with the single packed argument.
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_searchLocationShareUrlAsyn_Lcom_amap_api_services_core_LatLonSharePoint_, __args);
		}

		/// <summary>
		/// Cached delegate for calls from Java to searchNaviShareUrl, which takes a ShareNaviQuery.
		/// </summary>
		static Delegate cb_searchNaviShareUrl_Lcom_amap_api_services_share_ShareSearch_ShareNaviQuery_;
#pragma warning disable 0169
		/// <summary>
		/// Returns the Func delegate over n_SearchNaviShareUrl…, building it only while the field
		/// is null.
		/// </summary>
		static Delegate GetSearchNaviShareUrl_Lcom_amap_api_services_share_ShareSearch_ShareNaviQuery_Handler ()
		{
			if (cb_searchNaviShareUrl_Lcom_amap_api_services_share_ShareSearch_ShareNaviQuery_ == null)
				cb_searchNaviShareUrl_Lcom_amap_api_services_share_ShareSearch_ShareNaviQuery_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SearchNaviShareUrl_Lcom_amap_api_services_share_ShareSearch_ShareNaviQuery_);
			return cb_searchNaviShareUrl_Lcom_amap_api_services_share_ShareSearch_ShareNaviQuery_;
		}

		/// <summary>
		/// Receives Java calls to searchNaviShareUrl for managed implementations; the handles stay
		/// owned by the JNI caller.
		/// </summary>
		static IntPtr n_SearchNaviShareUrl_Lcom_amap_api_services_share_ShareSearch_ShareNaviQuery_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amap.Api.Services.Interfaces.IShareSearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Interfaces.IShareSearch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The navigation query handle is mapped to its managed ShareNaviQuery peer.
			global::Com.Amap.Api.Services.Share.ShareSearch.ShareNaviQuery p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Share.ShareSearch.ShareNaviQuery> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The managed result is returned to Java as a newly created Java string.
			IntPtr __ret = JNIEnv.NewString (__this.SearchNaviShareUrl (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Lazily resolved method ID for searchNaviShareUrl.
		/// </summary>
		IntPtr id_searchNaviShareUrl_Lcom_amap_api_services_share_ShareSearch_ShareNaviQuery_;
		/// <summary>
		/// Calls the wrapped object's searchNaviShareUrl and returns its string result as a C#
		/// string.
		/// </summary>
		public unsafe string SearchNaviShareUrl (global::Com.Amap.Api.Services.Share.ShareSearch.ShareNaviQuery p0)
		{
			// The nested type is written as ShareSearch$ShareNaviQuery in the JNI signature, with
			// the String return type after the parentheses.
			if (id_searchNaviShareUrl_Lcom_amap_api_services_share_ShareSearch_ShareNaviQuery_ == IntPtr.Zero)
				id_searchNaviShareUrl_Lcom_amap_api_services_share_ShareSearch_ShareNaviQuery_ = JNIEnv.GetMethodID (class_ref, "searchNaviShareUrl", "(Lcom/amap/api/services/share/ShareSearch$ShareNaviQuery;)Ljava/lang/String;");
			JValue* __args = stackalloc JValue [1];
			// A null query becomes a zero handle, which is Java null.
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// GetString takes over the returned local reference and releases it after conversion.
			return JNIEnv.GetString (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_searchNaviShareUrl_Lcom_amap_api_services_share_ShareSearch_ShareNaviQuery_, __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cached delegate for the void searchNaviShareUrlAsyn path.
		/// </summary>
		static Delegate cb_searchNaviShareUrlAsyn_Lcom_amap_api_services_share_ShareSearch_ShareNaviQuery_;
#pragma warning disable 0169
		/// <summary>
		/// Builds or returns the Action delegate over n_SearchNaviShareUrlAsyn….
		/// </summary>
		static Delegate GetSearchNaviShareUrlAsyn_Lcom_amap_api_services_share_ShareSearch_ShareNaviQuery_Handler ()
		{
			if (cb_searchNaviShareUrlAsyn_Lcom_amap_api_services_share_ShareSearch_ShareNaviQuery_ == null)
				cb_searchNaviShareUrlAsyn_Lcom_amap_api_services_share_ShareSearch_ShareNaviQuery_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SearchNaviShareUrlAsyn_Lcom_amap_api_services_share_ShareSearch_ShareNaviQuery_);
			return cb_searchNaviShareUrlAsyn_Lcom_amap_api_services_share_ShareSearch_ShareNaviQuery_;
		}

		/// <summary>
		/// Java-side entry for searchNaviShareUrlAsyn, borrowing both JNI references.
		/// </summary>
		static void n_SearchNaviShareUrlAsyn_Lcom_amap_api_services_share_ShareSearch_ShareNaviQuery_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amap.Api.Services.Interfaces.IShareSearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Interfaces.IShareSearch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Amap.Api.Services.Share.ShareSearch.ShareNaviQuery p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Share.ShareSearch.ShareNaviQuery> (native_p0, JniHandleOwnership.DoNotTransfer);
			// A void forward, with no string to create for Java.
			__this.SearchNaviShareUrlAsyn (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method-ID cache for searchNaviShareUrlAsyn.
		/// </summary>
		IntPtr id_searchNaviShareUrlAsyn_Lcom_amap_api_services_share_ShareSearch_ShareNaviQuery_;
		/// <summary>
		/// Calls searchNaviShareUrlAsyn on the Java object and returns nothing.
		/// </summary>
		public unsafe void SearchNaviShareUrlAsyn (global::Com.Amap.Api.Services.Share.ShareSearch.ShareNaviQuery p0)
		{
			// A void signature over ShareSearch$ShareNaviQuery.
			if (id_searchNaviShareUrlAsyn_Lcom_amap_api_services_share_ShareSearch_ShareNaviQuery_ == IntPtr.Zero)
				id_searchNaviShareUrlAsyn_Lcom_amap_api_services_share_ShareSearch_ShareNaviQuery_ = JNIEnv.GetMethodID (class_ref, "searchNaviShareUrlAsyn", "(Lcom/amap/api/services/share/ShareSearch$ShareNaviQuery;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// Invokes the Java method; nothing is returned or released.
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_searchNaviShareUrlAsyn_Lcom_amap_api_services_share_ShareSearch_ShareNaviQuery_, __args);
		}

		/// <summary>
		/// Cached delegate for calls from Java to searchPoiShareUrl, which takes a PoiItem.
		/// </summary>
		static Delegate cb_searchPoiShareUrl_Lcom_amap_api_services_core_PoiItem_;
#pragma warning disable 0169
		/// <summary>
		/// Returns the Func delegate over n_SearchPoiShareUrl…, creating it on first request.
		/// </summary>
		static Delegate GetSearchPoiShareUrl_Lcom_amap_api_services_core_PoiItem_Handler ()
		{
			if (cb_searchPoiShareUrl_Lcom_amap_api_services_core_PoiItem_ == null)
				cb_searchPoiShareUrl_Lcom_amap_api_services_core_PoiItem_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SearchPoiShareUrl_Lcom_amap_api_services_core_PoiItem_);
			return cb_searchPoiShareUrl_Lcom_amap_api_services_core_PoiItem_;
		}

		/// <summary>
		/// Receives Java calls to searchPoiShareUrl. The argument is a
		/// com.amap.api.services.core.PoiItem handle owned by the caller.
		/// </summary>
		static IntPtr n_SearchPoiShareUrl_Lcom_amap_api_services_core_PoiItem_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amap.Api.Services.Interfaces.IShareSearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Interfaces.IShareSearch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Maps the item handle to its managed PoiItem peer without taking ownership.
			global::Com.Amap.Api.Services.Core.PoiItem p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Core.PoiItem> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The managed result is sent back as a new Java string handle.
			IntPtr __ret = JNIEnv.NewString (__this.SearchPoiShareUrl (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Lazily resolved method ID for searchPoiShareUrl.
		/// </summary>
		IntPtr id_searchPoiShareUrl_Lcom_amap_api_services_core_PoiItem_;
		/// <summary>
		/// Calls the wrapped object's searchPoiShareUrl with the item and converts the returned
		/// string.
		/// </summary>
		public unsafe string SearchPoiShareUrl (global::Com.Amap.Api.Services.Core.PoiItem p0)
		{
			// PoiItem is a top-level class in the core package, so its signature entry is
			// Lcom/amap/api/services/core/PoiItem; with no '$'.
			if (id_searchPoiShareUrl_Lcom_amap_api_services_core_PoiItem_ == IntPtr.Zero)
				id_searchPoiShareUrl_Lcom_amap_api_services_core_PoiItem_ = JNIEnv.GetMethodID (class_ref, "searchPoiShareUrl", "(Lcom/amap/api/services/core/PoiItem;)Ljava/lang/String;");
			JValue* __args = stackalloc JValue [1];
			// A null item is passed as Java null.
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// The local reference to the returned Java string is converted and released through
			// TransferLocalRef.
			return JNIEnv.GetString (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_searchPoiShareUrl_Lcom_amap_api_services_core_PoiItem_, __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cached delegate for the void searchPoiShareUrlAsyn path.
		/// </summary>
		static Delegate cb_searchPoiShareUrlAsyn_Lcom_amap_api_services_core_PoiItem_;
#pragma warning disable 0169
		/// <summary>
		/// Builds the Action delegate once and returns the cached value afterwards.
		/// </summary>
		static Delegate GetSearchPoiShareUrlAsyn_Lcom_amap_api_services_core_PoiItem_Handler ()
		{
			if (cb_searchPoiShareUrlAsyn_Lcom_amap_api_services_core_PoiItem_ == null)
				cb_searchPoiShareUrlAsyn_Lcom_amap_api_services_core_PoiItem_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SearchPoiShareUrlAsyn_Lcom_amap_api_services_core_PoiItem_);
			return cb_searchPoiShareUrlAsyn_Lcom_amap_api_services_core_PoiItem_;
		}

		/// <summary>
		/// Java-side entry for searchPoiShareUrlAsyn; both handles are borrowed.
		/// </summary>
		static void n_SearchPoiShareUrlAsyn_Lcom_amap_api_services_core_PoiItem_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amap.Api.Services.Interfaces.IShareSearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Interfaces.IShareSearch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Amap.Api.Services.Core.PoiItem p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Core.PoiItem> (native_p0, JniHandleOwnership.DoNotTransfer);
			// A void forward to the managed implementation.
			__this.SearchPoiShareUrlAsyn (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method-ID cache for searchPoiShareUrlAsyn.
		/// </summary>
		IntPtr id_searchPoiShareUrlAsyn_Lcom_amap_api_services_core_PoiItem_;
		/// <summary>
		/// Calls searchPoiShareUrlAsyn on the Java object; no result comes back.
		/// </summary>
		public unsafe void SearchPoiShareUrlAsyn (global::Com.Amap.Api.Services.Core.PoiItem p0)
		{
			// A void signature taking the top-level PoiItem type.
			if (id_searchPoiShareUrlAsyn_Lcom_amap_api_services_core_PoiItem_ == IntPtr.Zero)
				id_searchPoiShareUrlAsyn_Lcom_amap_api_services_core_PoiItem_ = JNIEnv.GetMethodID (class_ref, "searchPoiShareUrlAsyn", "(Lcom/amap/api/services/core/PoiItem;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// Invokes the void Java method with the packed item handle.
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_searchPoiShareUrlAsyn_Lcom_amap_api_services_core_PoiItem_, __args);
		}

		/// <summary>
		/// Cached delegate for calls from Java to searchWalkRouteShareUrl, which takes a
		/// ShareWalkRouteQuery.
		/// </summary>
		static Delegate cb_searchWalkRouteShareUrl_Lcom_amap_api_services_share_ShareSearch_ShareWalkRouteQuery_;
#pragma warning disable 0169
		/// <summary>
		/// Returns the Func delegate over n_SearchWalkRouteShareUrl…, building it on first request.
		/// </summary>
		static Delegate GetSearchWalkRouteShareUrl_Lcom_amap_api_services_share_ShareSearch_ShareWalkRouteQuery_Handler ()
		{
			if (cb_searchWalkRouteShareUrl_Lcom_amap_api_services_share_ShareSearch_ShareWalkRouteQuery_ == null)
				cb_searchWalkRouteShareUrl_Lcom_amap_api_services_share_ShareSearch_ShareWalkRouteQuery_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SearchWalkRouteShareUrl_Lcom_amap_api_services_share_ShareSearch_ShareWalkRouteQuery_);
			return cb_searchWalkRouteShareUrl_Lcom_amap_api_services_share_ShareSearch_ShareWalkRouteQuery_;
		}

		/// <summary>
		/// Receives Java calls to searchWalkRouteShareUrl for managed implementations, with the
		/// handles owned by the JNI caller.
		/// </summary>
		static IntPtr n_SearchWalkRouteShareUrl_Lcom_amap_api_services_share_ShareSearch_ShareWalkRouteQuery_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amap.Api.Services.Interfaces.IShareSearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Interfaces.IShareSearch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The walk-route query handle is mapped to its managed peer without taking ownership.
			global::Com.Amap.Api.Services.Share.ShareSearch.ShareWalkRouteQuery p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Share.ShareSearch.ShareWalkRouteQuery> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The managed string result becomes a new Java string returned to the caller.
			IntPtr __ret = JNIEnv.NewString (__this.SearchWalkRouteShareUrl (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Lazily resolved method ID for searchWalkRouteShareUrl.
		/// </summary>
		IntPtr id_searchWalkRouteShareUrl_Lcom_amap_api_services_share_ShareSearch_ShareWalkRouteQuery_;
		/// <summary>
		/// Calls the wrapped object's searchWalkRouteShareUrl and returns the converted string.
		/// </summary>
		public unsafe string SearchWalkRouteShareUrl (global::Com.Amap.Api.Services.Share.ShareSearch.ShareWalkRouteQuery p0)
		{
			// The nested type is written as ShareSearch$ShareWalkRouteQuery, and the method
			// returns java.lang.String.
			if (id_searchWalkRouteShareUrl_Lcom_amap_api_services_share_ShareSearch_ShareWalkRouteQuery_ == IntPtr.Zero)
				id_searchWalkRouteShareUrl_Lcom_amap_api_services_share_ShareSearch_ShareWalkRouteQuery_ = JNIEnv.GetMethodID (class_ref, "searchWalkRouteShareUrl", "(Lcom/amap/api/services/share/ShareSearch$ShareWalkRouteQuery;)Ljava/lang/String;");
			JValue* __args = stackalloc JValue [1];
			// A null query is passed as a zero handle.
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// The returned local string reference is converted and released by GetString under
			// TransferLocalRef.
			return JNIEnv.GetString (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_searchWalkRouteShareUrl_Lcom_amap_api_services_share_ShareSearch_ShareWalkRouteQuery_, __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cached delegate for the void searchWalkRouteShareUrlAsyn path.
		/// </summary>
		static Delegate cb_searchWalkRouteShareUrlAsyn_Lcom_amap_api_services_share_ShareSearch_ShareWalkRouteQuery_;
#pragma warning disable 0169
		/// <summary>
		/// Creates the Action delegate on first request and reuses it afterwards.
		/// </summary>
		static Delegate GetSearchWalkRouteShareUrlAsyn_Lcom_amap_api_services_share_ShareSearch_ShareWalkRouteQuery_Handler ()
		{
			if (cb_searchWalkRouteShareUrlAsyn_Lcom_amap_api_services_share_ShareSearch_ShareWalkRouteQuery_ == null)
				cb_searchWalkRouteShareUrlAsyn_Lcom_amap_api_services_share_ShareSearch_ShareWalkRouteQuery_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SearchWalkRouteShareUrlAsyn_Lcom_amap_api_services_share_ShareSearch_ShareWalkRouteQuery_);
			return cb_searchWalkRouteShareUrlAsyn_Lcom_amap_api_services_share_ShareSearch_ShareWalkRouteQuery_;
		}

		/// <summary>
		/// Java-side entry for searchWalkRouteShareUrlAsyn, borrowing both JNI references.
		/// </summary>
		static void n_SearchWalkRouteShareUrlAsyn_Lcom_amap_api_services_share_ShareSearch_ShareWalkRouteQuery_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amap.Api.Services.Interfaces.IShareSearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Interfaces.IShareSearch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Amap.Api.Services.Share.ShareSearch.ShareWalkRouteQuery p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Share.ShareSearch.ShareWalkRouteQuery> (native_p0, JniHandleOwnership.DoNotTransfer);
			// A void forward; nothing is created for Java.
			__this.SearchWalkRouteShareUrlAsyn (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method-ID cache for searchWalkRouteShareUrlAsyn.
		/// </summary>
		IntPtr id_searchWalkRouteShareUrlAsyn_Lcom_amap_api_services_share_ShareSearch_ShareWalkRouteQuery_;
		/// <summary>
		/// Calls searchWalkRouteShareUrlAsyn on the Java object and returns nothing to the caller.
		/// </summary>
		public unsafe void SearchWalkRouteShareUrlAsyn (global::Com.Amap.Api.Services.Share.ShareSearch.ShareWalkRouteQuery p0)
		{
			// A void signature over ShareSearch$ShareWalkRouteQuery.
			if (id_searchWalkRouteShareUrlAsyn_Lcom_amap_api_services_share_ShareSearch_ShareWalkRouteQuery_ == IntPtr.Zero)
				id_searchWalkRouteShareUrlAsyn_Lcom_amap_api_services_share_ShareSearch_ShareWalkRouteQuery_ = JNIEnv.GetMethodID (class_ref, "searchWalkRouteShareUrlAsyn", "(Lcom/amap/api/services/share/ShareSearch$ShareWalkRouteQuery;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// Invokes the void Java method with the single argument.
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_searchWalkRouteShareUrlAsyn_Lcom_amap_api_services_share_ShareSearch_ShareWalkRouteQuery_, __args);
		}

		/// <summary>
		/// Cached delegate for calls from Java to setOnShareSearchListener.
		/// </summary>
		static Delegate cb_setOnShareSearchListener_Lcom_amap_api_services_share_ShareSearch_OnShareSearchListener_;
#pragma warning disable 0169
		/// <summary>
		/// Returns the Action delegate over n_SetOnShareSearchListener…, creating it on first
		/// request; the method is void, so the shape has no return value.
		/// </summary>
		static Delegate GetSetOnShareSearchListener_Lcom_amap_api_services_share_ShareSearch_OnShareSearchListener_Handler ()
		{
			if (cb_setOnShareSearchListener_Lcom_amap_api_services_share_ShareSearch_OnShareSearchListener_ == null)
				cb_setOnShareSearchListener_Lcom_amap_api_services_share_ShareSearch_OnShareSearchListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetOnShareSearchListener_Lcom_amap_api_services_share_ShareSearch_OnShareSearchListener_);
			return cb_setOnShareSearchListener_Lcom_amap_api_services_share_ShareSearch_OnShareSearchListener_;
		}

		/// <summary>
		/// Receives Java calls that install a listener on a managed IShareSearch. The listener
		/// arrives as a raw handle owned by the caller.
		/// </summary>
		static void n_SetOnShareSearchListener_Lcom_amap_api_services_share_ShareSearch_OnShareSearchListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amap.Api.Services.Interfaces.IShareSearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Interfaces.IShareSearch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Java interface OnShareSearchListener corresponds to the C#
			// IOnShareSearchListener; the handle is wrapped without taking ownership.
			global::Com.Amap.Api.Services.Share.ShareSearch.IOnShareSearchListener p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Share.ShareSearch.IOnShareSearchListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Hands the wrapped listener to the managed implementation, which decides how long it
			// keeps it.
			__this.SetOnShareSearchListener (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method-ID cache for setOnShareSearchListener.
		/// </summary>
		IntPtr id_setOnShareSearchListener_Lcom_amap_api_services_share_ShareSearch_OnShareSearchListener_;
		/// <summary>
		/// Passes a listener to the wrapped Java object's setOnShareSearchListener.
		/// </summary>
		public unsafe void SetOnShareSearchListener (global::Com.Amap.Api.Services.Share.ShareSearch.IOnShareSearchListener p0)
		{
			// The Java listener type is nested in ShareSearch, so the signature uses
			// ShareSearch$OnShareSearchListener, and the method returns void.
			if (id_setOnShareSearchListener_Lcom_amap_api_services_share_ShareSearch_OnShareSearchListener_ == IntPtr.Zero)
				id_setOnShareSearchListener_Lcom_amap_api_services_share_ShareSearch_OnShareSearchListener_ = JNIEnv.GetMethodID (class_ref, "setOnShareSearchListener", "(Lcom/amap/api/services/share/ShareSearch$OnShareSearchListener;)V");
			JValue* __args = stackalloc JValue [1];
			// A null listener is passed to Java as null.
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// After this call returns, the Java object holds whatever reference it keeps to the
			// listener; this wrapper stores nothing.
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setOnShareSearchListener_Lcom_amap_api_services_share_ShareSearch_OnShareSearchListener_, __args);
		}

	}

}
