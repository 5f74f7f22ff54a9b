/*
 * Managed wrappers that let C# drive Java objects for an arc overlay, its options builder, the
 * parcel creator for those options and an abstract hole-options base. Each class keeps one static
 * JniPeerMembers table keyed by its Java class name. Every property and method packs its arguments
 * into a stackalloc'd JniArgumentValue array, looks up the Java member by a "name.signature"
 * string, invokes it through JNI and wraps any returned reference as a managed object.
 * Constructors create the Java object in three ordered steps: StartCreateInstance, SetHandle,
 * FinishCreateInstance. They skip all three when a handle already exists. ArcOptionsCreator also
 * exposes static native callbacks so Java code can reach overrides in managed subclasses.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Amap.Api.Maps.Model {
	[global::Android.Runtime.Register ("com/amap/api/maps/model/Arc", DoNotGenerateAcw=true)]
	public sealed partial class Arc : global::Com.Amap.Api.Maps.Model.BaseOverlay {
		/// <summary>
		/// Raw JNI handle of the Java class, read from the shared peer table; `new` hides the base
		/// class's class_ref, so code that names this type gets the arc class and not the base
		/// overlay's class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returning this type's own table makes every _members lookup on an Arc resolve against
		/// the arc's Java class rather than the base overlay's.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType record the Java class and the managed type at which
		/// this binding sits in the hierarchy; Java.Lang.Object consults them when dispatching
		/// calls to the Java side.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference. transfer tells the object whether it takes over that
		/// reference (TransferLocalRef) or leaves it with the caller (DoNotTransfer).
		/// </summary>
		internal Arc (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Built once per type and shared by all instances. The class name must match the Java
		/// class exactly, or member lookups fail the first time they are used.
		/// </summary>
		internal static readonly JniPeerMembers _members =  new XAPeerMembers ("com/amap/api/maps/model/Arc", typeof (Arc));

		/// <summary>
		/// Passing IntPtr.Zero to the base leaves the object without a Java counterpart until the
		/// steps below attach one.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Lcom/autonavi/amap/mapcore/interfaces/IArc;)V", "")]
		public unsafe Arc (global::Com.Autonavi.Amap.Mapcore.Interfaces.IArc p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle is already set when Java created this object and the runtime is only
			// attaching the managed wrapper; creating a second Java object here would leave the
			// first one unreferenced.
			if (Handle != IntPtr.Zero)
				return;

			// The stackalloc buffer lives only for this call, which is why the constructor is
			// marked unsafe.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null argument is passed to Java as a null reference (handle zero).
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// StartCreateInstance allocates the Java object for GetType() and returns a local
			// reference; the Java constructor itself has not run yet.
			var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/autonavi/amap/mapcore/interfaces/IArc;)V", GetType (), __args);
			// SetHandle takes ownership of the local reference. It must come before
			// FinishCreateInstance, so that the Java constructor runs on an object this wrapper
			// already holds.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(Lcom/autonavi/amap/mapcore/interfaces/IArc;)V", this, __args);
		}

		/// <summary>
		/// Same three-step creation as the constructor above, with two arguments; either one may be
		/// null and becomes a Java null.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Lcom/amap/api/maps/interfaces/IGlOverlayLayer;Lcom/amap/api/maps/model/ArcOptions;)V", "")]
		public unsafe Arc (global::Com.Amap.Api.Maps.Interfaces.IGlOverlayLayer p0, global::Com.Amap.Api.Maps.Model.ArcOptions p1)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/amap/api/maps/interfaces/IGlOverlayLayer;Lcom/amap/api/maps/model/ArcOptions;)V", GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(Lcom/amap/api/maps/interfaces/IGlOverlayLayer;Lcom/amap/api/maps/model/ArcOptions;)V", this, __args);
		}

		public unsafe string Id {
			[global::Android.Runtime.Register ("getId", "()Ljava/lang/String;", "GetGetIdHandler")]
			get {
				// Each read calls getId on the Java object; the managed side caches nothing.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("getId.()Ljava/lang/String;", this, null);
				// GetString copies the Java string into a managed string and, because of
				// TransferLocalRef, releases the local reference.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public unsafe int StrokeColor {
			[global::Android.Runtime.Register ("getStrokeColor", "()I", "GetGetStrokeColorHandler")]
			get {
				// The getter and the setter are separate Java calls, with no managed state kept
				// between them.
				return _members.InstanceMethods.InvokeAbstractInt32Method ("getStrokeColor.()I", this, null);
			}
			[global::Android.Runtime.Register ("setStrokeColor", "(I)V", "GetSetStrokeColor_IHandler")]
			set {
				// The int is passed as a JNI int argument to setStrokeColor, whose signature
				// "(I)V" must match the Java method or the lookup fails.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("setStrokeColor.(I)V", this, __args);
			}
		}

		public unsafe float StrokeWidth {
			[global::Android.Runtime.Register ("getStrokeWidth", "()F", "GetGetStrokeWidthHandler")]
			get {
				return _members.InstanceMethods.InvokeAbstractSingleMethod ("getStrokeWidth.()F", this, null);
			}
			[global::Android.Runtime.Register ("setStrokeWidth", "(F)V", "GetSetStrokeWidth_FHandler")]
			set {
				// A C# float maps to the JNI F type named in the "(F)V" signature.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("setStrokeWidth.(F)V", this, __args);
			}
		}

		public unsafe bool Visible {
			[global::Android.Runtime.Register ("isVisible", "()Z", "GetIsVisibleHandler")]
			get {
				return _members.InstanceMethods.InvokeAbstractBooleanMethod ("isVisible.()Z", this, null);
			}
			[global::Android.Runtime.Register ("setVisible", "(Z)V", "GetSetVisible_ZHandler")]
			set {
				// bool maps to JNI Z; the Java setVisible receives the flag directly.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("setVisible.(Z)V", this, __args);
			}
		}

		public unsafe float ZIndex {
			[global::Android.Runtime.Register ("getZIndex", "()F", "GetGetZIndexHandler")]
			get {
				return _members.InstanceMethods.InvokeAbstractSingleMethod ("getZIndex.()F", this, null);
			}
			[global::Android.Runtime.Register ("setZIndex", "(F)V", "GetSetZIndex_FHandler")]
			set {
				// Same pattern as StrokeWidth: one float argument and a void Java call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("setZIndex.(F)V", this, __args);
			}
		}

		[global::Android.Runtime.Register ("remove", "()V", "")]
		public unsafe void Remove ()
		{
			// A null argument pointer matches the empty "()V" parameter list.
			_members.InstanceMethods.InvokeAbstractVoidMethod ("remove.()V", this, null);
		}

	}

	[global::Android.Runtime.Register ("com/amap/api/maps/model/ArcOptions", DoNotGenerateAcw=true)]
	public sealed partial class ArcOptions : global::Com.Amap.Api.Maps.Model.BaseOptions, global::Android.OS.IParcelable {

		/// <summary>
		/// Reads the Java static CREATOR field again on every access and wraps it; GetObject takes
		/// over the local reference.
		/// </summary>
		[global::Android.Runtime.Register ("CREATOR")]
		public static global::Com.Amap.Api.Maps.Model.ArcOptionsCreator Creator {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Maps.Model.ArcOptionsCreator> (_members.StaticFields.GetObjectValue ("CREATOR.Lcom/amap/api/maps/model/ArcOptionsCreator;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		/// <summary>
		/// Hides the base class_ref so that this type's own Java class handle is returned.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference; the runtime uses this constructor when Java hands back
		/// an ArcOptions object.
		/// </summary>
		internal ArcOptions (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		internal static readonly JniPeerMembers _members =  new XAPeerMembers ("com/amap/api/maps/model/ArcOptions", typeof (ArcOptions));

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe ArcOptions ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when Java already built the object and only the managed wrapper is
			// being attached.
			if (Handle != IntPtr.Zero)
				return;

			// Same start, handle, finish order as the Arc constructors, with no arguments.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		public unsafe global::Com.Amap.Api.Maps.Model.LatLng End {
			[global::Android.Runtime.Register ("getEnd", "()Lcom/amap/api/maps/model/LatLng;", "GetGetEndHandler")]
			get {
				// The Java getter's reference is wrapped as a LatLng; GetObject takes over the
				// local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Maps.Model.LatLng> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getEnd.()Lcom/amap/api/maps/model/LatLng;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// A property cannot share the name Visible with the builder method below, so it is called
		/// IsVisible.
		/// </summary>
		public unsafe bool IsVisible {
			[global::Android.Runtime.Register ("isVisible", "()Z", "GetIsVisibleHandler")]
			get {
				return _members.InstanceMethods.InvokeAbstractBooleanMethod ("isVisible.()Z", this, null);
			}
		}

		/// <summary>
		/// Read-only here, like the other getters on this class.
		/// </summary>
		public unsafe global::Com.Amap.Api.Maps.Model.LatLng Passed {
			[global::Android.Runtime.Register ("getPassed", "()Lcom/amap/api/maps/model/LatLng;", "GetGetPassedHandler")]
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Maps.Model.LatLng> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getPassed.()Lcom/amap/api/maps/model/LatLng;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public unsafe global::Com.Amap.Api.Maps.Model.LatLng Start {
			[global::Android.Runtime.Register ("getStart", "()Lcom/amap/api/maps/model/LatLng;", "GetGetStartHandler")]
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Maps.Model.LatLng> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getStart.()Lcom/amap/api/maps/model/LatLng;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// The options expose getters only; values are written through the builder methods below,
		/// which return an ArcOptions so that calls can be chained.
		/// </summary>
		public unsafe int StrokeColor {
			[global::Android.Runtime.Register ("getStrokeColor", "()I", "GetGetStrokeColorHandler")]
			get {
				return _members.InstanceMethods.InvokeAbstractInt32Method ("getStrokeColor.()I", this, null);
			}
		}

		public unsafe float StrokeWidth {
			[global::Android.Runtime.Register ("getStrokeWidth", "()F", "GetGetStrokeWidthHandler")]
			get {
				return _members.InstanceMethods.InvokeAbstractSingleMethod ("getStrokeWidth.()F", this, null);
			}
		}

		public unsafe float ZIndex {
			[global::Android.Runtime.Register ("getZIndex", "()F", "GetGetZIndexHandler")]
			get {
				return _members.InstanceMethods.InvokeAbstractSingleMethod ("getZIndex.()F", this, null);
			}
		}

		[global::Android.Runtime.Register ("describeContents", "()I", "")]
		public unsafe int DescribeContents ()
		{
			// Part of the IParcelable contract; the value comes from the Java implementation.
			return _members.InstanceMethods.InvokeAbstractInt32Method ("describeContents.()I", this, null);
		}

		[global::Android.Runtime.Register ("point", "(Lcom/amap/api/maps/model/LatLng;Lcom/amap/api/maps/model/LatLng;Lcom/amap/api/maps/model/LatLng;)Lcom/amap/api/maps/model/ArcOptions;", "")]
		public unsafe global::Com.Amap.Api.Maps.Model.ArcOptions Point (global::Com.Amap.Api.Maps.Model.LatLng p0, global::Com.Amap.Api.Maps.Model.LatLng p1, global::Com.Amap.Api.Maps.Model.LatLng p2)
		{
			// The three LatLng handles are packed in the order p0, p1, p2 to match the Java
			// signature; any null becomes a Java null.
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
			// The Java result is wrapped as ArcOptions so that further builder calls can follow.
			return global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Maps.Model.ArcOptions> (_members.InstanceMethods.InvokeAbstractObjectMethod ("point.(Lcom/amap/api/maps/model/LatLng;Lcom/amap/api/maps/model/LatLng;Lcom/amap/api/maps/model/LatLng;)Lcom/amap/api/maps/model/ArcOptions;", this, __args).Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Prefixed with Invoke because the name StrokeColor is already used by the property above.
		/// </summary>
		[global::Android.Runtime.Register ("strokeColor", "(I)Lcom/amap/api/maps/model/ArcOptions;", "")]
		public unsafe global::Com.Amap.Api.Maps.Model.ArcOptions InvokeStrokeColor (int p0)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			return global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Maps.Model.ArcOptions> (_members.InstanceMethods.InvokeAbstractObjectMethod ("strokeColor.(I)Lcom/amap/api/maps/model/ArcOptions;", this, __args).Handle, JniHandleOwnership.TransferLocalRef);
		}

		[global::Android.Runtime.Register ("strokeWidth", "(F)Lcom/amap/api/maps/model/ArcOptions;", "")]
		public unsafe global::Com.Amap.Api.Maps.Model.ArcOptions InvokeStrokeWidth (float p0)
		{
			// The width goes to Java as a single float argument.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			return global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Maps.Model.ArcOptions> (_members.InstanceMethods.InvokeAbstractObjectMethod ("strokeWidth.(F)Lcom/amap/api/maps/model/ArcOptions;", this, __args).Handle, JniHandleOwnership.TransferLocalRef);
		}

		[global::Android.Runtime.Register ("visible", "(Z)Lcom/amap/api/maps/model/ArcOptions;", "")]
		public unsafe global::Com.Amap.Api.Maps.Model.ArcOptions Visible (bool p0)
		{
			// Named Visible; it does not clash because the read-only property is called IsVisible.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			return global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Maps.Model.ArcOptions> (_members.InstanceMethods.InvokeAbstractObjectMethod ("visible.(Z)Lcom/amap/api/maps/model/ArcOptions;", this, __args).Handle, JniHandleOwnership.TransferLocalRef);
		}

		[global::Android.Runtime.Register ("writeToParcel", "(Landroid/os/Parcel;I)V", "")]
		public unsafe void WriteToParcel (global::Android.OS.Parcel p0, [global::Android.Runtime.GeneratedEnum] global::Android.OS.ParcelableWriteFlags p1)
		{
			// A Parcel wrapper becomes its handle, or zero when it is null.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// ParcelableWriteFlags is an enum over the int flags that Java expects, so it is cast
			// back to int.
			__args [1] = new JniArgumentValue ((int) p1);
			_members.InstanceMethods.InvokeAbstractVoidMethod ("writeToParcel.(Landroid/os/Parcel;I)V", this, __args);
		}

		[global::Android.Runtime.Register ("zIndex", "(F)Lcom/amap/api/maps/model/ArcOptions;", "")]
		public unsafe global::Com.Amap.Api.Maps.Model.ArcOptions InvokeZIndex (float p0)
		{
			// Prefixed with Invoke because the ZIndex property takes the plain name.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			return global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Maps.Model.ArcOptions> (_members.InstanceMethods.InvokeAbstractObjectMethod ("zIndex.(F)Lcom/amap/api/maps/model/ArcOptions;", this, __args).Handle, JniHandleOwnership.TransferLocalRef);
		}

	}

	[global::Android.Runtime.Register ("com/amap/api/maps/model/ArcOptionsCreator", DoNotGenerateAcw=true)]
	public partial class ArcOptionsCreator : global::Java.Lang.Object, global::Android.OS.IParcelableCreator {
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Protected, so the runtime and subclasses can wrap an existing Java reference.
		/// </summary>
		protected ArcOptionsCreator (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		internal static readonly JniPeerMembers _members =  new XAPeerMembers ("com/amap/api/maps/model/ArcOptionsCreator", typeof (ArcOptionsCreator));

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe ArcOptionsCreator ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// As with the other constructors, creation is skipped when a handle is already set.
			if (Handle != IntPtr.Zero)
				return;

			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Cached so the wrapper delegate is built only once, however many times the handler is
		/// requested.
		/// </summary>
		static Delegate cb_createFromParcel_Landroid_os_Parcel_;
#pragma warning disable 0169
		/// <summary>
		/// Nothing in C# calls this method. It is found by the name given in CreateFromParcel's
		/// Register attribute and builds the native-callable wrapper on first request.
		/// </summary>
		static Delegate GetCreateFromParcel_Landroid_os_Parcel_Handler ()
		{
			if (cb_createFromParcel_Landroid_os_Parcel_ == null)
				cb_createFromParcel_Landroid_os_Parcel_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_CreateFromParcel_Landroid_os_Parcel_);
			return cb_createFromParcel_Landroid_os_Parcel_;
		}

		/// <summary>
		/// Java enters here when a managed subclass overrides createFromParcel. Both incoming
		/// references belong to the JNI frame, so they are wrapped with DoNotTransfer. The virtual
		/// CreateFromParcel then runs, and its result goes back to Java as a new local reference.
		/// </summary>
		static IntPtr n_CreateFromParcel_Landroid_os_Parcel_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amap.Api.Maps.Model.ArcOptionsCreator __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Maps.Model.ArcOptionsCreator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.OS.Parcel p0 = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Object __ret = __this.CreateFromParcel (p0);
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("createFromParcel", "(Landroid/os/Parcel;)Lcom/amap/api/maps/model/ArcOptions;", "GetCreateFromParcel_Landroid_os_Parcel_Handler")]
		public unsafe virtual global::Java.Lang.Object CreateFromParcel (global::Android.OS.Parcel p0)
		{
			const string __id = "createFromParcel.(Landroid/os/Parcel;)Lcom/amap/api/maps/model/ArcOptions;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// InvokeVirtualObjectMethod, unlike the abstract invoke used elsewhere, lets a managed
			// subclass reach the Java base method without re-entering its own override.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			// Typed as Java.Lang.Object to satisfy IParcelableCreator, although the Java signature
			// returns ArcOptions.
			return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_newArray_I;
#pragma warning disable 0169
		/// <summary>
		/// Found by the name in NewArray's Register attribute; it wraps n_NewArray_I once and then
		/// returns the cached delegate.
		/// </summary>
		static Delegate GetNewArray_IHandler ()
		{
			if (cb_newArray_I == null)
				cb_newArray_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_NewArray_I);
			return cb_newArray_I;
		}

		/// <summary>
		/// Callback for a managed newArray override; the Java size arrives as a plain int.
		/// </summary>
		static IntPtr n_NewArray_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Amap.Api.Maps.Model.ArcOptionsCreator __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Maps.Model.ArcOptionsCreator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// JNIEnv.NewArray converts the managed array returned by the override into a Java
			// array reference for the caller.
			return JNIEnv.NewArray (__this.NewArray (p0));
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("newArray", "(I)[Lcom/amap/api/maps/model/ArcOptions;", "GetNewArray_IHandler")]
		public unsafe virtual global::Java.Lang.Object[] NewArray (int p0)
		{
			const string __id = "newArray.(I)[Lcom/amap/api/maps/model/ArcOptions;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			// GetArray copies the Java array into managed ArcOptions wrappers and releases the
			// local reference; the cast holds because ArcOptions is passed as the element type.
			return (global::Com.Amap.Api.Maps.Model.ArcOptions[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Amap.Api.Maps.Model.ArcOptions));
		}

	}

	[global::Android.Runtime.Register ("com/amap/api/maps/model/BaseHoleOptions", DoNotGenerateAcw=true)]
	public abstract partial class BaseHoleOptions : global::Com.Amap.Api.Maps.Model.BaseOptions {
		/// <summary>
		/// Reads and writes the Java instance field directly (Z is the JNI boolean type), so no
		/// Java getter or setter runs; the value is whatever the Java object holds at that moment.
		/// </summary>
		[global::Android.Runtime.Register ("isPolygonHoleOptions")]
		protected bool IsPolygonHoleOptions {
			get {
				return _members.InstanceFields.GetBooleanValue ("isPolygonHoleOptions.Z", this);
			}
			set {
				_members.InstanceFields.SetValue ("isPolygonHoleOptions.Z", this, value);
			}
		}

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference; protected because the class is abstract and only
		/// subclasses, such as the invoker, can be constructed.
		/// </summary>
		protected BaseHoleOptions (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		internal static readonly JniPeerMembers _members =  new XAPeerMembers ("com/amap/api/maps/model/BaseHoleOptions", typeof (BaseHoleOptions));

		/// <summary>
		/// Public although the class is abstract: a managed subclass chains to it, and GetType()
		/// passes that subclass's type to StartCreateInstance.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe BaseHoleOptions ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

	}
}
