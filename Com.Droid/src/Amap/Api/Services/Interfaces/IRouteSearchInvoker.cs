/*
 * Lets managed code call a Java object that implements the route search interface through JNI, and
 * gives Java callback entry points that call back into managed code. The constructor checks the
 * handle against the interface's Java class. It then keeps a global reference to the object's
 * runtime class, and every outgoing call resolves its method ID against that class. Each Java
 * method has three parts: a static delegate field, a lazy getter that builds the delegate, and an
 * n_ callback that turns raw handles into managed wrappers and calls the interface member. The
 * synchronous calculate methods return a wrapped result object, while the Asyn variants and the
 * listener setters return nothing. Dispose releases the class reference, after which no further
 * calls should be made.
 */
using System;
using Android.Runtime;

namespace Com.Amap.Api.Services.Interfaces {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.amap.api.services.interfaces']/interface[@name='IRouteSearch']"
	[Register ("com/amap/api/services/interfaces/IRouteSearch", DoNotGenerateAcw=true)]
	internal class IRouteSearchInvoker : global::Java.Lang.Object, global::Com.Amap.Api.Services.Interfaces.IRouteSearch {

		/// <summary>
		/// Global reference to the runtime Java class of the wrapped object. The constructor sets
		/// it and Dispose clears it, and every method ID lookup and ThresholdClass read it, so it
		/// must be non-zero while the wrapper is in use.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Hides the base GetObject so callers get the peer already typed as IRouteSearch. The
		/// transfer argument says whether the returned wrapper takes over the handle's reference:
		/// TransferLocalRef for a handle just returned from a JNI call, DoNotTransfer for one that
		/// is only borrowed.
		/// </summary>
		public static new IRouteSearch GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<Com.Amap.Api.Services.Interfaces.IRouteSearch> (handle, transfer);
		}

		/// <summary>
		/// Runs as the argument to the base constructor, before the instance exists, so it may use
		/// only static state such as java_class_ref. A handle whose object does not implement the
		/// interface throws InvalidCastException naming both the actual Java class and the expected
		/// interface, and a matching handle is returned unchanged.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			// The test is against the interface class, so any Java class that implements the
			// interface passes, whatever its concrete type.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.amap.api.services.interfaces.IRouteSearch"));
			return handle;
		}

		/// <summary>
		/// Releases the class reference first, then lets the base class release the instance
		/// handle.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			// Guarding on zero and then zeroing the field makes a repeated Dispose skip the delete
			// instead of freeing the same global reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			// The base call must still run even when class_ref was already zero, because it owns
			// the instance handle.
			base.Dispose (disposing);
		}

		/// <summary>
		/// Because Validate runs in the base constructor argument, an incompatible handle throws
		/// before the base class ever stores it.
		/// </summary>
		public IRouteSearchInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// Asks for the class of the actual object rather than the interface class, so later
			// method IDs are resolved against the concrete Java implementation.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			// A local reference lasts only for the current JNI frame, but method lookups happen in
			// later calls, so a global reference is kept.
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			// The local reference is not needed once the global copy exists, and deleting it keeps
			// the frame's local reference table from growing.
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Delegate for the Java-to-managed bus route callback. It stays null until its getter
		/// first runs and is then reused for the life of the process.
		/// </summary>
		static Delegate cb_calculateBusRoute_Lcom_amap_api_services_route_RouteSearch_BusRouteQuery_;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate over n_CalculateBusRoute with the JNI native shape (environment,
		/// receiver, argument) returning a handle, using JNINativeWrapper so it can be registered
		/// as a native method.
		/// </summary>
		static Delegate GetCalculateBusRoute_Lcom_amap_api_services_route_RouteSearch_BusRouteQuery_Handler ()
		{
			if (cb_calculateBusRoute_Lcom_amap_api_services_route_RouteSearch_BusRouteQuery_ == null)
				cb_calculateBusRoute_Lcom_amap_api_services_route_RouteSearch_BusRouteQuery_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_CalculateBusRoute_Lcom_amap_api_services_route_RouteSearch_BusRouteQuery_);
			return cb_calculateBusRoute_Lcom_amap_api_services_route_RouteSearch_BusRouteQuery_;
		}

		/// <summary>
		/// Entry point Java calls. Both incoming handles belong to the JNI caller, so they are
		/// wrapped with DoNotTransfer and never released here.
		/// </summary>
		static IntPtr n_CalculateBusRoute_Lcom_amap_api_services_route_RouteSearch_BusRouteQuery_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Resolves the receiver handle to the managed object registered for it, typed as the
			// interface, so the call below dispatches to whatever managed implementation backs it.
			global::Com.Amap.Api.Services.Interfaces.IRouteSearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Interfaces.IRouteSearch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Amap.Api.Services.Route.RouteSearch.BusRouteQuery p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Route.RouteSearch.BusRouteQuery> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The managed result is turned into a fresh local reference, which becomes the Java
			// method's return value.
			return JNIEnv.ToLocalJniHandle (__this.CalculateBusRoute (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache, zero until the first call. It is per instance because it is resolved
		/// against this instance's class_ref rather than a shared class.
		/// </summary>
		IntPtr id_calculateBusRoute_Lcom_amap_api_services_route_RouteSearch_BusRouteQuery_;
		/// <summary>
		/// Calls Java calculateBusRoute on the calling thread and returns its result as a managed
		/// wrapper.
		/// </summary>
		public unsafe global::Com.Amap.Api.Services.Route.BusRouteResult CalculateBusRoute (global::Com.Amap.Api.Services.Route.RouteSearch.BusRouteQuery p0)
		{
			// The signature must match the Java method exactly: one RouteSearch$BusRouteQuery
			// parameter and a BusRouteResult return. The name and descriptor together select the
			// method.
			if (id_calculateBusRoute_Lcom_amap_api_services_route_RouteSearch_BusRouteQuery_ == IntPtr.Zero)
				id_calculateBusRoute_Lcom_amap_api_services_route_RouteSearch_BusRouteQuery_ = JNIEnv.GetMethodID (class_ref, "calculateBusRoute", "(Lcom/amap/api/services/route/RouteSearch$BusRouteQuery;)Lcom/amap/api/services/route/BusRouteResult;");
			// One JValue slot for the single parameter. It lives on the stack only for this call,
			// so no heap allocation is made per invocation.
			JValue* __args = stackalloc JValue [1];
			// A null query is sent as a zero handle, which Java receives as null. A non-null query
			// is cast to Java.Lang.Object to reach its handle.
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// CallObjectMethod returns a local reference. TransferLocalRef hands that reference to
			// the wrapper, so it is released by the wrapper instead of piling up in the current
			// frame.
			return global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Route.BusRouteResult> (JNIEnv.CallObjectMethod  (Handle, id_calculateBusRoute_Lcom_amap_api_services_route_RouteSearch_BusRouteQuery_, __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate for the Java-to-managed asynchronous bus route callback, built lazily like the
		/// synchronous one.
		/// </summary>
		static Delegate cb_calculateBusRouteAsyn_Lcom_amap_api_services_route_RouteSearch_BusRouteQuery_;
#pragma warning disable 0169
		/// <summary>
		/// Uses an Action rather than a Func because the Java method returns void, so there is no
		/// handle to pass back.
		/// </summary>
		static Delegate GetCalculateBusRouteAsyn_Lcom_amap_api_services_route_RouteSearch_BusRouteQuery_Handler ()
		{
			if (cb_calculateBusRouteAsyn_Lcom_amap_api_services_route_RouteSearch_BusRouteQuery_ == null)
				cb_calculateBusRouteAsyn_Lcom_amap_api_services_route_RouteSearch_BusRouteQuery_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_CalculateBusRouteAsyn_Lcom_amap_api_services_route_RouteSearch_BusRouteQuery_);
			return cb_calculateBusRouteAsyn_Lcom_amap_api_services_route_RouteSearch_BusRouteQuery_;
		}

		/// <summary>
		/// Wraps the borrowed receiver and query handles with DoNotTransfer and forwards to the
		/// managed CalculateBusRouteAsyn. Nothing is returned to Java.
		/// </summary>
		static void n_CalculateBusRouteAsyn_Lcom_amap_api_services_route_RouteSearch_BusRouteQuery_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amap.Api.Services.Interfaces.IRouteSearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Interfaces.IRouteSearch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Amap.Api.Services.Route.RouteSearch.BusRouteQuery p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Route.RouteSearch.BusRouteQuery> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.CalculateBusRouteAsyn (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Separate ID cache from the synchronous variant, because a different name and descriptor
		/// identify a different Java method.
		/// </summary>
		IntPtr id_calculateBusRouteAsyn_Lcom_amap_api_services_route_RouteSearch_BusRouteQuery_;
		/// <summary>
		/// Calls Java calculateBusRouteAsyn with one query argument. The descriptor ends in V, so
		/// CallVoidMethod is used and no result is wrapped.
		/// </summary>
		public unsafe void CalculateBusRouteAsyn (global::Com.Amap.Api.Services.Route.RouteSearch.BusRouteQuery p0)
		{
			if (id_calculateBusRouteAsyn_Lcom_amap_api_services_route_RouteSearch_BusRouteQuery_ == IntPtr.Zero)
				id_calculateBusRouteAsyn_Lcom_amap_api_services_route_RouteSearch_BusRouteQuery_ = JNIEnv.GetMethodID (class_ref, "calculateBusRouteAsyn", "(Lcom/amap/api/services/route/RouteSearch$BusRouteQuery;)V");
			JValue* __args = stackalloc JValue [1];
			// Same null handling as the synchronous call: a null query reaches Java as null.
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (Handle, id_calculateBusRouteAsyn_Lcom_amap_api_services_route_RouteSearch_BusRouteQuery_, __args);
		}

		/// <summary>
		/// Delegate for the drive route callback. It follows the bus route pattern with
		/// DriveRouteQuery and DriveRouteResult in place of the bus types.
		/// </summary>
		static Delegate cb_calculateDriveRoute_Lcom_amap_api_services_route_RouteSearch_DriveRouteQuery_;
#pragma warning disable 0169
		/// <summary>
		/// Lazily wraps n_CalculateDriveRoute in a delegate with the (environment, receiver,
		/// argument) to handle signature.
		/// </summary>
		static Delegate GetCalculateDriveRoute_Lcom_amap_api_services_route_RouteSearch_DriveRouteQuery_Handler ()
		{
			if (cb_calculateDriveRoute_Lcom_amap_api_services_route_RouteSearch_DriveRouteQuery_ == null)
				cb_calculateDriveRoute_Lcom_amap_api_services_route_RouteSearch_DriveRouteQuery_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_CalculateDriveRoute_Lcom_amap_api_services_route_RouteSearch_DriveRouteQuery_);
			return cb_calculateDriveRoute_Lcom_amap_api_services_route_RouteSearch_DriveRouteQuery_;
		}

		/// <summary>
		/// Resolves the receiver and the drive query from borrowed handles, calls the managed
		/// CalculateDriveRoute, and returns the result as a new local reference.
		/// </summary>
		static IntPtr n_CalculateDriveRoute_Lcom_amap_api_services_route_RouteSearch_DriveRouteQuery_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amap.Api.Services.Interfaces.IRouteSearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Interfaces.IRouteSearch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Amap.Api.Services.Route.RouteSearch.DriveRouteQuery p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Route.RouteSearch.DriveRouteQuery> (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.CalculateDriveRoute (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance drive route method ID, looked up on first use against class_ref.
		/// </summary>
		IntPtr id_calculateDriveRoute_Lcom_amap_api_services_route_RouteSearch_DriveRouteQuery_;
		/// <summary>
		/// Synchronous drive route call. The query handle goes into a one-slot stack JValue array,
		/// and the returned local reference is adopted by the DriveRouteResult wrapper.
		/// </summary>
		public unsafe global::Com.Amap.Api.Services.Route.DriveRouteResult CalculateDriveRoute (global::Com.Amap.Api.Services.Route.RouteSearch.DriveRouteQuery p0)
		{
			// The descriptor pins the parameter to RouteSearch$DriveRouteQuery and the return to
			// DriveRouteResult, and both must match the Java declaration.
			if (id_calculateDriveRoute_Lcom_amap_api_services_route_RouteSearch_DriveRouteQuery_ == IntPtr.Zero)
				id_calculateDriveRoute_Lcom_amap_api_services_route_RouteSearch_DriveRouteQuery_ = JNIEnv.GetMethodID (class_ref, "calculateDriveRoute", "(Lcom/amap/api/services/route/RouteSearch$DriveRouteQuery;)Lcom/amap/api/services/route/DriveRouteResult;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// A DriveRouteResult wrapper takes ownership of the returned local reference via
			// TransferLocalRef.
			return global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Route.DriveRouteResult> (JNIEnv.CallObjectMethod  (Handle, id_calculateDriveRoute_Lcom_amap_api_services_route_RouteSearch_DriveRouteQuery_, __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate for the asynchronous drive route callback, void on the Java side.
		/// </summary>
		static Delegate cb_calculateDriveRouteAsyn_Lcom_amap_api_services_route_RouteSearch_DriveRouteQuery_;
#pragma warning disable 0169
		static Delegate GetCalculateDriveRouteAsyn_Lcom_amap_api_services_route_RouteSearch_DriveRouteQuery_Handler ()
		{
			if (cb_calculateDriveRouteAsyn_Lcom_amap_api_services_route_RouteSearch_DriveRouteQuery_ == null)
				cb_calculateDriveRouteAsyn_Lcom_amap_api_services_route_RouteSearch_DriveRouteQuery_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_CalculateDriveRouteAsyn_Lcom_amap_api_services_route_RouteSearch_DriveRouteQuery_);
			return cb_calculateDriveRouteAsyn_Lcom_amap_api_services_route_RouteSearch_DriveRouteQuery_;
		}

		/// <summary>
		/// Forwards a Java call of calculateDriveRouteAsyn to the managed implementation, with both
		/// handles only borrowed.
		/// </summary>
		static void n_CalculateDriveRouteAsyn_Lcom_amap_api_services_route_RouteSearch_DriveRouteQuery_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amap.Api.Services.Interfaces.IRouteSearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Interfaces.IRouteSearch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Amap.Api.Services.Route.RouteSearch.DriveRouteQuery p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Route.RouteSearch.DriveRouteQuery> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.CalculateDriveRouteAsyn (p0);
		}
#pragma warning restore 0169

		IntPtr id_calculateDriveRouteAsyn_Lcom_amap_api_services_route_RouteSearch_DriveRouteQuery_;
		/// <summary>
		/// Calls Java calculateDriveRouteAsyn. With a void descriptor the call goes through
		/// CallVoidMethod and produces nothing to wrap.
		/// </summary>
		public unsafe void CalculateDriveRouteAsyn (global::Com.Amap.Api.Services.Route.RouteSearch.DriveRouteQuery p0)
		{
			if (id_calculateDriveRouteAsyn_Lcom_amap_api_services_route_RouteSearch_DriveRouteQuery_ == IntPtr.Zero)
				id_calculateDriveRouteAsyn_Lcom_amap_api_services_route_RouteSearch_DriveRouteQuery_ = JNIEnv.GetMethodID (class_ref, "calculateDriveRouteAsyn", "(Lcom/amap/api/services/route/RouteSearch$DriveRouteQuery;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (Handle, id_calculateDriveRouteAsyn_Lcom_amap_api_services_route_RouteSearch_DriveRouteQuery_, __args);
		}

		/// <summary>
		/// Delegate for the ride route callback, following the same shape as bus and drive with
		/// RideRouteQuery and RideRouteResult.
		/// </summary>
		static Delegate cb_calculateRideRoute_Lcom_amap_api_services_route_RouteSearch_RideRouteQuery_;
#pragma warning disable 0169
		static Delegate GetCalculateRideRoute_Lcom_amap_api_services_route_RouteSearch_RideRouteQuery_Handler ()
		{
			if (cb_calculateRideRoute_Lcom_amap_api_services_route_RouteSearch_RideRouteQuery_ == null)
				cb_calculateRideRoute_Lcom_amap_api_services_route_RouteSearch_RideRouteQuery_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_CalculateRideRoute_Lcom_amap_api_services_route_RouteSearch_RideRouteQuery_);
			return cb_calculateRideRoute_Lcom_amap_api_services_route_RouteSearch_RideRouteQuery_;
		}

		/// <summary>
		/// Borrowed handles are turned into the interface receiver and the ride query. The managed
		/// result goes back to Java as a new local reference.
		/// </summary>
		static IntPtr n_CalculateRideRoute_Lcom_amap_api_services_route_RouteSearch_RideRouteQuery_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amap.Api.Services.Interfaces.IRouteSearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Interfaces.IRouteSearch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Amap.Api.Services.Route.RouteSearch.RideRouteQuery p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Route.RouteSearch.RideRouteQuery> (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.CalculateRideRoute (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Ride route method ID, cached per instance after the first lookup.
		/// </summary>
		IntPtr id_calculateRideRoute_Lcom_amap_api_services_route_RouteSearch_RideRouteQuery_;
		/// <summary>
		/// Synchronous ride route call that packs the query, calls the Java method and adopts the
		/// returned local reference into a RideRouteResult.
		/// </summary>
		public unsafe global::Com.Amap.Api.Services.Route.RideRouteResult CalculateRideRoute (global::Com.Amap.Api.Services.Route.RouteSearch.RideRouteQuery p0)
		{
			if (id_calculateRideRoute_Lcom_amap_api_services_route_RouteSearch_RideRouteQuery_ == IntPtr.Zero)
				id_calculateRideRoute_Lcom_amap_api_services_route_RouteSearch_RideRouteQuery_ = JNIEnv.GetMethodID (class_ref, "calculateRideRoute", "(Lcom/amap/api/services/route/RouteSearch$RideRouteQuery;)Lcom/amap/api/services/route/RideRouteResult;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			return global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Route.RideRouteResult> (JNIEnv.CallObjectMethod  (Handle, id_calculateRideRoute_Lcom_amap_api_services_route_RouteSearch_RideRouteQuery_, __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate for the asynchronous ride route callback. It is an Action because the Java
		/// method is void.
		/// </summary>
		static Delegate cb_calculateRideRouteAsyn_Lcom_amap_api_services_route_RouteSearch_RideRouteQuery_;
#pragma warning disable 0169
		static Delegate GetCalculateRideRouteAsyn_Lcom_amap_api_services_route_RouteSearch_RideRouteQuery_Handler ()
		{
			if (cb_calculateRideRouteAsyn_Lcom_amap_api_services_route_RouteSearch_RideRouteQuery_ == null)
				cb_calculateRideRouteAsyn_Lcom_amap_api_services_route_RouteSearch_RideRouteQuery_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_CalculateRideRouteAsyn_Lcom_amap_api_services_route_RouteSearch_RideRouteQuery_);
			return cb_calculateRideRouteAsyn_Lcom_amap_api_services_route_RouteSearch_RideRouteQuery_;
		}

		/// <summary>
		/// Forwards Java's calculateRideRouteAsyn to the managed implementation and returns
		/// nothing.
		/// </summary>
		static void n_CalculateRideRouteAsyn_Lcom_amap_api_services_route_RouteSearch_RideRouteQuery_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amap.Api.Services.Interfaces.IRouteSearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Interfaces.IRouteSearch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Amap.Api.Services.Route.RouteSearch.RideRouteQuery p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Route.RouteSearch.RideRouteQuery> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.CalculateRideRouteAsyn (p0);
		}
#pragma warning restore 0169

		IntPtr id_calculateRideRouteAsyn_Lcom_amap_api_services_route_RouteSearch_RideRouteQuery_;
		/// <summary>
		/// Calls Java calculateRideRouteAsyn with the query handle, or a zero handle for null,
		/// through CallVoidMethod.
		/// </summary>
		public unsafe void CalculateRideRouteAsyn (global::Com.Amap.Api.Services.Route.RouteSearch.RideRouteQuery p0)
		{
			if (id_calculateRideRouteAsyn_Lcom_amap_api_services_route_RouteSearch_RideRouteQuery_ == IntPtr.Zero)
				id_calculateRideRouteAsyn_Lcom_amap_api_services_route_RouteSearch_RideRouteQuery_ = JNIEnv.GetMethodID (class_ref, "calculateRideRouteAsyn", "(Lcom/amap/api/services/route/RouteSearch$RideRouteQuery;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (Handle, id_calculateRideRouteAsyn_Lcom_amap_api_services_route_RouteSearch_RideRouteQuery_, __args);
		}

		/// <summary>
		/// Delegate for the truck route callback. The result type is named TruckRouteRestult, both
		/// in the managed wrapper and in the Java descriptor, and the two must keep agreeing.
		/// </summary>
		static Delegate cb_calculateTruckRoute_Lcom_amap_api_services_route_RouteSearch_TruckRouteQuery_;
#pragma warning disable 0169
		static Delegate GetCalculateTruckRoute_Lcom_amap_api_services_route_RouteSearch_TruckRouteQuery_Handler ()
		{
			if (cb_calculateTruckRoute_Lcom_amap_api_services_route_RouteSearch_TruckRouteQuery_ == null)
				cb_calculateTruckRoute_Lcom_amap_api_services_route_RouteSearch_TruckRouteQuery_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_CalculateTruckRoute_Lcom_amap_api_services_route_RouteSearch_TruckRouteQuery_);
			return cb_calculateTruckRoute_Lcom_amap_api_services_route_RouteSearch_TruckRouteQuery_;
		}

		/// <summary>
		/// Borrowed handles become the interface receiver and the TruckRouteQuery. The managed
		/// result is handed back as a local reference.
		/// </summary>
		static IntPtr n_CalculateTruckRoute_Lcom_amap_api_services_route_RouteSearch_TruckRouteQuery_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amap.Api.Services.Interfaces.IRouteSearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Interfaces.IRouteSearch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Amap.Api.Services.Route.RouteSearch.TruckRouteQuery p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Route.RouteSearch.TruckRouteQuery> (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.CalculateTruckRoute (p0));
		}
#pragma warning restore 0169

		IntPtr id_calculateTruckRoute_Lcom_amap_api_services_route_RouteSearch_TruckRouteQuery_;
		/// <summary>
		/// Synchronous truck route call. It uses the same one-argument JValue packing as the other
		/// calculate methods and wraps the result as TruckRouteRestult.
		/// </summary>
		public unsafe global::Com.Amap.Api.Services.Route.TruckRouteRestult CalculateTruckRoute (global::Com.Amap.Api.Services.Route.RouteSearch.TruckRouteQuery p0)
		{
			// The return part of this descriptor must spell the Java result class exactly as Java
			// declares it, or GetMethodID finds no method.
			if (id_calculateTruckRoute_Lcom_amap_api_services_route_RouteSearch_TruckRouteQuery_ == IntPtr.Zero)
				id_calculateTruckRoute_Lcom_amap_api_services_route_RouteSearch_TruckRouteQuery_ = JNIEnv.GetMethodID (class_ref, "calculateTruckRoute", "(Lcom/amap/api/services/route/RouteSearch$TruckRouteQuery;)Lcom/amap/api/services/route/TruckRouteRestult;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			return global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Route.TruckRouteRestult> (JNIEnv.CallObjectMethod  (Handle, id_calculateTruckRoute_Lcom_amap_api_services_route_RouteSearch_TruckRouteQuery_, __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate for the asynchronous truck route callback, void on the Java side.
		/// </summary>
		static Delegate cb_calculateTruckRouteAsyn_Lcom_amap_api_services_route_RouteSearch_TruckRouteQuery_;
#pragma warning disable 0169
		static Delegate GetCalculateTruckRouteAsyn_Lcom_amap_api_services_route_RouteSearch_TruckRouteQuery_Handler ()
		{
			if (cb_calculateTruckRouteAsyn_Lcom_amap_api_services_route_RouteSearch_TruckRouteQuery_ == null)
				cb_calculateTruckRouteAsyn_Lcom_amap_api_services_route_RouteSearch_TruckRouteQuery_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_CalculateTruckRouteAsyn_Lcom_amap_api_services_route_RouteSearch_TruckRouteQuery_);
			return cb_calculateTruckRouteAsyn_Lcom_amap_api_services_route_RouteSearch_TruckRouteQuery_;
		}

		/// <summary>
		/// Forwards Java's calculateTruckRouteAsyn with a borrowed receiver and query.
		/// </summary>
		static void n_CalculateTruckRouteAsyn_Lcom_amap_api_services_route_RouteSearch_TruckRouteQuery_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amap.Api.Services.Interfaces.IRouteSearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Interfaces.IRouteSearch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Amap.Api.Services.Route.RouteSearch.TruckRouteQuery p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Route.RouteSearch.TruckRouteQuery> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.CalculateTruckRouteAsyn (p0);
		}
#pragma warning restore 0169

		IntPtr id_calculateTruckRouteAsyn_Lcom_amap_api_services_route_RouteSearch_TruckRouteQuery_;
		/// <summary>
		/// Calls Java calculateTruckRouteAsyn via CallVoidMethod, with a null query sent as a zero
		/// handle.
		/// </summary>
		public unsafe void CalculateTruckRouteAsyn (global::Com.Amap.Api.Services.Route.RouteSearch.TruckRouteQuery p0)
		{
			if (id_calculateTruckRouteAsyn_Lcom_amap_api_services_route_RouteSearch_TruckRouteQuery_ == IntPtr.Zero)
				id_calculateTruckRouteAsyn_Lcom_amap_api_services_route_RouteSearch_TruckRouteQuery_ = JNIEnv.GetMethodID (class_ref, "calculateTruckRouteAsyn", "(Lcom/amap/api/services/route/RouteSearch$TruckRouteQuery;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (Handle, id_calculateTruckRouteAsyn_Lcom_amap_api_services_route_RouteSearch_TruckRouteQuery_, __args);
		}

		/// <summary>
		/// Delegate for the walk route callback, the last calculate pair, with WalkRouteQuery and
		/// WalkRouteResult.
		/// </summary>
		static Delegate cb_calculateWalkRoute_Lcom_amap_api_services_route_RouteSearch_WalkRouteQuery_;
#pragma warning disable 0169
		static Delegate GetCalculateWalkRoute_Lcom_amap_api_services_route_RouteSearch_WalkRouteQuery_Handler ()
		{
			if (cb_calculateWalkRoute_Lcom_amap_api_services_route_RouteSearch_WalkRouteQuery_ == null)
				cb_calculateWalkRoute_Lcom_amap_api_services_route_RouteSearch_WalkRouteQuery_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_CalculateWalkRoute_Lcom_amap_api_services_route_RouteSearch_WalkRouteQuery_);
			return cb_calculateWalkRoute_Lcom_amap_api_services_route_RouteSearch_WalkRouteQuery_;
		}

		/// <summary>
		/// Wraps borrowed handles and returns the managed WalkRouteResult to Java as a new local
		/// reference.
		/// </summary>
		static IntPtr n_CalculateWalkRoute_Lcom_amap_api_services_route_RouteSearch_WalkRouteQuery_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amap.Api.Services.Interfaces.IRouteSearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Interfaces.IRouteSearch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Amap.Api.Services.Route.RouteSearch.WalkRouteQuery p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Route.RouteSearch.WalkRouteQuery> (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.CalculateWalkRoute (p0));
		}
#pragma warning restore 0169

		IntPtr id_calculateWalkRoute_Lcom_amap_api_services_route_RouteSearch_WalkRouteQuery_;
		/// <summary>
		/// Synchronous walk route call whose returned local reference is adopted by the
		/// WalkRouteResult wrapper.
		/// </summary>
		public unsafe global::Com.Amap.Api.Services.Route.WalkRouteResult CalculateWalkRoute (global::Com.Amap.Api.Services.Route.RouteSearch.WalkRouteQuery p0)
		{
			if (id_calculateWalkRoute_Lcom_amap_api_services_route_RouteSearch_WalkRouteQuery_ == IntPtr.Zero)
				id_calculateWalkRoute_Lcom_amap_api_services_route_RouteSearch_WalkRouteQuery_ = JNIEnv.GetMethodID (class_ref, "calculateWalkRoute", "(Lcom/amap/api/services/route/RouteSearch$WalkRouteQuery;)Lcom/amap/api/services/route/WalkRouteResult;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			return global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Route.WalkRouteResult> (JNIEnv.CallObjectMethod  (Handle, id_calculateWalkRoute_Lcom_amap_api_services_route_RouteSearch_WalkRouteQuery_, __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate for the asynchronous walk route callback.
		/// </summary>
		static Delegate cb_calculateWalkRouteAsyn_Lcom_amap_api_services_route_RouteSearch_WalkRouteQuery_;
#pragma warning disable 0169
		static Delegate GetCalculateWalkRouteAsyn_Lcom_amap_api_services_route_RouteSearch_WalkRouteQuery_Handler ()
		{
			if (cb_calculateWalkRouteAsyn_Lcom_amap_api_services_route_RouteSearch_WalkRouteQuery_ == null)
				cb_calculateWalkRouteAsyn_Lcom_amap_api_services_route_RouteSearch_WalkRouteQuery_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_CalculateWalkRouteAsyn_Lcom_amap_api_services_route_RouteSearch_WalkRouteQuery_);
			return cb_calculateWalkRouteAsyn_Lcom_amap_api_services_route_RouteSearch_WalkRouteQuery_;
		}

		/// <summary>
		/// Forwards Java's calculateWalkRouteAsyn to the managed implementation.
		/// </summary>
		static void n_CalculateWalkRouteAsyn_Lcom_amap_api_services_route_RouteSearch_WalkRouteQuery_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amap.Api.Services.Interfaces.IRouteSearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Interfaces.IRouteSearch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Amap.Api.Services.Route.RouteSearch.WalkRouteQuery p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Route.RouteSearch.WalkRouteQuery> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.CalculateWalkRouteAsyn (p0);
		}
#pragma warning restore 0169

		IntPtr id_calculateWalkRouteAsyn_Lcom_amap_api_services_route_RouteSearch_WalkRouteQuery_;
		/// <summary>
		/// Calls Java calculateWalkRouteAsyn with one query argument through CallVoidMethod.
		/// </summary>
		public unsafe void CalculateWalkRouteAsyn (global::Com.Amap.Api.Services.Route.RouteSearch.WalkRouteQuery p0)
		{
			if (id_calculateWalkRouteAsyn_Lcom_amap_api_services_route_RouteSearch_WalkRouteQuery_ == IntPtr.Zero)
				id_calculateWalkRouteAsyn_Lcom_amap_api_services_route_RouteSearch_WalkRouteQuery_ = JNIEnv.GetMethodID (class_ref, "calculateWalkRouteAsyn", "(Lcom/amap/api/services/route/RouteSearch$WalkRouteQuery;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (Handle, id_calculateWalkRouteAsyn_Lcom_amap_api_services_route_RouteSearch_WalkRouteQuery_, __args);
		}

		/// <summary>
		/// Delegate for the callback that installs a truck route listener. It takes a listener
		/// argument instead of a query and returns void.
		/// </summary>
		static Delegate cb_setOnTruckRouteSearchListener_Lcom_amap_api_services_route_RouteSearch_OnTruckRouteSearchListener_;
#pragma warning disable 0169
		static Delegate GetSetOnTruckRouteSearchListener_Lcom_amap_api_services_route_RouteSearch_OnTruckRouteSearchListener_Handler ()
		{
			if (cb_setOnTruckRouteSearchListener_Lcom_amap_api_services_route_RouteSearch_OnTruckRouteSearchListener_ == null)
				cb_setOnTruckRouteSearchListener_Lcom_amap_api_services_route_RouteSearch_OnTruckRouteSearchListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetOnTruckRouteSearchListener_Lcom_amap_api_services_route_RouteSearch_OnTruckRouteSearchListener_);
			return cb_setOnTruckRouteSearchListener_Lcom_amap_api_services_route_RouteSearch_OnTruckRouteSearchListener_;
		}

		/// <summary>
		/// The listener handle is wrapped as IOnTruckRouteSearchListener with DoNotTransfer, so the
		/// managed setter receives a peer without taking over Java's reference.
		/// </summary>
		static void n_SetOnTruckRouteSearchListener_Lcom_amap_api_services_route_RouteSearch_OnTruckRouteSearchListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amap.Api.Services.Interfaces.IRouteSearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Interfaces.IRouteSearch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Amap.Api.Services.Route.RouteSearch.IOnTruckRouteSearchListener p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Route.RouteSearch.IOnTruckRouteSearchListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetOnTruckRouteSearchListener (p0);
		}
#pragma warning restore 0169

		IntPtr id_setOnTruckRouteSearchListener_Lcom_amap_api_services_route_RouteSearch_OnTruckRouteSearchListener_;
		/// <summary>
		/// Passes a truck route listener to Java. The listener must be a Java.Lang.Object so its
		/// Java peer handle can be sent; any other implementation fails the cast with
		/// InvalidCastException.
		/// </summary>
		public unsafe void SetOnTruckRouteSearchListener (global::Com.Amap.Api.Services.Route.RouteSearch.IOnTruckRouteSearchListener p0)
		{
			if (id_setOnTruckRouteSearchListener_Lcom_amap_api_services_route_RouteSearch_OnTruckRouteSearchListener_ == IntPtr.Zero)
				id_setOnTruckRouteSearchListener_Lcom_amap_api_services_route_RouteSearch_OnTruckRouteSearchListener_ = JNIEnv.GetMethodID (class_ref, "setOnTruckRouteSearchListener", "(Lcom/amap/api/services/route/RouteSearch$OnTruckRouteSearchListener;)V");
			JValue* __args = stackalloc JValue [1];
			// A null listener is sent as a zero handle, which Java receives as null.
			__args [0] = new JValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (Handle, id_setOnTruckRouteSearchListener_Lcom_amap_api_services_route_RouteSearch_OnTruckRouteSearchListener_, __args);
		}

		/// <summary>
		/// Delegate for the callback that installs the general route search listener.
		/// </summary>
		static Delegate cb_setRouteSearchListener_Lcom_amap_api_services_route_RouteSearch_OnRouteSearchListener_;
#pragma warning disable 0169
		static Delegate GetSetRouteSearchListener_Lcom_amap_api_services_route_RouteSearch_OnRouteSearchListener_Handler ()
		{
			if (cb_setRouteSearchListener_Lcom_amap_api_services_route_RouteSearch_OnRouteSearchListener_ == null)
				cb_setRouteSearchListener_Lcom_amap_api_services_route_RouteSearch_OnRouteSearchListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetRouteSearchListener_Lcom_amap_api_services_route_RouteSearch_OnRouteSearchListener_);
			return cb_setRouteSearchListener_Lcom_amap_api_services_route_RouteSearch_OnRouteSearchListener_;
		}

		/// <summary>
		/// Wraps the borrowed listener handle as IOnRouteSearchListener and hands it to the managed
		/// SetRouteSearchListener.
		/// </summary>
		static void n_SetRouteSearchListener_Lcom_amap_api_services_route_RouteSearch_OnRouteSearchListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amap.Api.Services.Interfaces.IRouteSearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Interfaces.IRouteSearch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Amap.Api.Services.Route.RouteSearch.IOnRouteSearchListener p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Route.RouteSearch.IOnRouteSearchListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetRouteSearchListener (p0);
		}
#pragma warning restore 0169

		IntPtr id_setRouteSearchListener_Lcom_amap_api_services_route_RouteSearch_OnRouteSearchListener_;
		/// <summary>
		/// Passes the general route search listener to Java. As with the truck listener, the object
		/// must derive from Java.Lang.Object for the cast to its handle to succeed.
		/// </summary>
		public unsafe void SetRouteSearchListener (global::Com.Amap.Api.Services.Route.RouteSearch.IOnRouteSearchListener p0)
		{
			if (id_setRouteSearchListener_Lcom_amap_api_services_route_RouteSearch_OnRouteSearchListener_ == IntPtr.Zero)
				id_setRouteSearchListener_Lcom_amap_api_services_route_RouteSearch_OnRouteSearchListener_ = JNIEnv.GetMethodID (class_ref, "setRouteSearchListener", "(Lcom/amap/api/services/route/RouteSearch$OnRouteSearchListener;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (Handle, id_setRouteSearchListener_Lcom_amap_api_services_route_RouteSearch_OnRouteSearchListener_, __args);
		}

		/// <summary>
		/// Handle of the interface's Java class taken from _members. It is static so that Validate
		/// can use it before any instance exists.
		/// </summary>
		static IntPtr java_class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the base class the member table built for the interface's Java name.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the instance's runtime class, not the interface class, so it agrees with the
		/// class the method IDs were resolved against.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Reports the managed type recorded in _members, which is IRouteSearchInvoker.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Binds the Java interface name to this invoker type. As a static readonly field it is set
		/// before any static member runs, which java_class_ref and Validate rely on.
		/// </summary>
		internal static readonly global::Java.Interop.JniPeerMembers _members = new global::Java.Interop.JniPeerMembers ("com/amap/api/services/interfaces/IRouteSearch", typeof (IRouteSearchInvoker));
	}
}
