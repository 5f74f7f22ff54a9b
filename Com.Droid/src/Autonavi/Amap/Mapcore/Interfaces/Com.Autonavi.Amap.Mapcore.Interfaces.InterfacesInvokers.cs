/*
 * Wraps a Java object that implements the com/autonavi/amap/mapcore/interfaces/IInfoWindowManager
 * interface so managed code can call it, and also lets Java call managed implementations of that
 * interface. Going out, each public method looks up a JNI method ID on the object's runtime class
 * the first time it is called, packs its arguments into a stack-allocated JValue array and invokes
 * the Java method on Handle. Coming in, each static Get...Handler builds and caches a delegate
 * over the matching n_ method, which turns the raw JNI pointers back into managed objects and
 * calls the interface method. The constructor must validate the handle and take a global class
 * reference before any outgoing call can work, and Dispose releases that reference.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Autonavi.Amap.Mapcore.Interfaces {

	/// <summary>
	/// The Register attribute binds this type to the Java interface name; DoNotGenerateAcw=true
	/// means no Java callable wrapper is produced, since this type only wraps instances that
	/// already exist on the Java side.
	/// </summary>
	[global::Android.Runtime.Register ("com/autonavi/amap/mapcore/interfaces/IInfoWindowManager", DoNotGenerateAcw=true)]
	internal class IInfoWindowManagerInvoker : Java.Lang.Object, global::Com.Autonavi.Amap.Mapcore.Interfaces.IInfoWindowManager {

		/// <summary>
		/// Global reference to the concrete Java class of the wrapped instance, not the interface;
		/// every method ID below is resolved against it. It is set in the constructor and cleared
		/// in Dispose.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Class reference of the Java interface itself, read from _members; Validate checks
		/// incoming handles against it.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Hands the runtime class held in class_ref to the Java.Lang.Object base, together with
		/// the managed type that ThresholdType reports from _members.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Hides the base GetObject so callers get the handle back typed as IInfoWindowManager;
		/// transfer says whether the returned wrapper takes over the given JNI reference.
		/// </summary>
		public static new IInfoWindowManager GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return Java.Lang.Object.GetObject<Com.Autonavi.Amap.Mapcore.Interfaces.IInfoWindowManager> (handle, transfer);
		}

		/// <summary>
		/// Runs as the base-constructor argument, so a handle whose object does not implement the
		/// interface is rejected before the base class takes it over; the exception message names
		/// the object's actual Java class.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.autonavi.amap.mapcore.interfaces.IInfoWindowManager"));
			return handle;
		}

		/// <summary>
		/// Deletes the global class reference at most once, because zeroing class_ref makes a
		/// second Dispose skip the delete. base.Dispose is then left to deal with the instance
		/// handle.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (class_ref);
			class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IInfoWindowManagerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference that is valid only for the current JNI
			// frame. It is promoted to a global reference that lives as long as this wrapper, and
			// the local one is freed at once so the local reference table does not fill.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Static, so all instances share it: the delegate is built on the first request and reused
		/// after that.
		/// </summary>
		static Delegate cb_setInfoWindowAnimation_Lcom_amap_api_maps_model_animation_Animation_Lcom_amap_api_maps_model_animation_Animation_AnimationListener_;
#pragma warning disable 0169
		/// <summary>
		/// Supplies the delegate that Java calls to setInfoWindowAnimation land on when a managed
		/// class implements the interface, created once through JNINativeWrapper.CreateDelegate.
		/// </summary>
		static Delegate GetSetInfoWindowAnimation_Lcom_amap_api_maps_model_animation_Animation_Lcom_amap_api_maps_model_animation_Animation_AnimationListener_Handler ()
		{
			if (cb_setInfoWindowAnimation_Lcom_amap_api_maps_model_animation_Animation_Lcom_amap_api_maps_model_animation_Animation_AnimationListener_ == null)
				cb_setInfoWindowAnimation_Lcom_amap_api_maps_model_animation_Animation_Lcom_amap_api_maps_model_animation_Animation_AnimationListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetInfoWindowAnimation_Lcom_amap_api_maps_model_animation_Animation_Lcom_amap_api_maps_model_animation_Animation_AnimationListener_);
			return cb_setInfoWindowAnimation_Lcom_amap_api_maps_model_animation_Animation_Lcom_amap_api_maps_model_animation_Animation_AnimationListener_;
		}

		/// <summary>
		/// jnienv and native__this come from JNI. Each handle is mapped to its managed object with
		/// DoNotTransfer because the references belong to the Java caller and must not be released
		/// here, and p0 and p1 keep their order when passed on.
		/// </summary>
		static void n_SetInfoWindowAnimation_Lcom_amap_api_maps_model_animation_Animation_Lcom_amap_api_maps_model_animation_Animation_AnimationListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			Com.Autonavi.Amap.Mapcore.Interfaces.IInfoWindowManager __this = global::Java.Lang.Object.GetObject<Com.Autonavi.Amap.Mapcore.Interfaces.IInfoWindowManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Amap.Api.Maps.Model.Animation.Animation p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Maps.Model.Animation.Animation> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Amap.Api.Maps.Model.Animation.Animation.IAnimationListener p1 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Maps.Model.Animation.Animation.IAnimationListener> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.SetInfoWindowAnimation (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance cache of the JNI method ID, where IntPtr.Zero means it has not been looked
		/// up yet.
		/// </summary>
		IntPtr id_setInfoWindowAnimation_Lcom_amap_api_maps_model_animation_Animation_Lcom_amap_api_maps_model_animation_Animation_AnimationListener_;
		public unsafe void SetInfoWindowAnimation (global::Com.Amap.Api.Maps.Model.Animation.Animation p0, global::Com.Amap.Api.Maps.Model.Animation.Animation.IAnimationListener p1)
		{
			// The signature encodes two object parameters, an Animation and the nested
			// Animation$AnimationListener, plus a void return. It must match the Java declaration
			// exactly or GetMethodID cannot resolve it.
			if (id_setInfoWindowAnimation_Lcom_amap_api_maps_model_animation_Animation_Lcom_amap_api_maps_model_animation_Animation_AnimationListener_ == IntPtr.Zero)
				id_setInfoWindowAnimation_Lcom_amap_api_maps_model_animation_Animation_Lcom_amap_api_maps_model_animation_Animation_AnimationListener_ = JNIEnv.GetMethodID (class_ref, "setInfoWindowAnimation", "(Lcom/amap/api/maps/model/animation/Animation;Lcom/amap/api/maps/model/animation/Animation$AnimationListener;)V");
			// One slot per argument, in declaration order. A null managed argument becomes
			// IntPtr.Zero, which Java receives as a null reference.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			JNIEnv.CallVoidMethod (Handle, id_setInfoWindowAnimation_Lcom_amap_api_maps_model_animation_Animation_Lcom_amap_api_maps_model_animation_Animation_AnimationListener_, __args);
		}

		static Delegate cb_setInfoWindowAppearAnimation_Lcom_amap_api_maps_model_animation_Animation_;
#pragma warning disable 0169
		static Delegate GetSetInfoWindowAppearAnimation_Lcom_amap_api_maps_model_animation_Animation_Handler ()
		{
			if (cb_setInfoWindowAppearAnimation_Lcom_amap_api_maps_model_animation_Animation_ == null)
				cb_setInfoWindowAppearAnimation_Lcom_amap_api_maps_model_animation_Animation_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetInfoWindowAppearAnimation_Lcom_amap_api_maps_model_animation_Animation_);
			return cb_setInfoWindowAppearAnimation_Lcom_amap_api_maps_model_animation_Animation_;
		}

		/// <summary>
		/// Uses the same incoming pattern with a single Animation argument, and the Java side keeps
		/// ownership of native_p0.
		/// </summary>
		static void n_SetInfoWindowAppearAnimation_Lcom_amap_api_maps_model_animation_Animation_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			Com.Autonavi.Amap.Mapcore.Interfaces.IInfoWindowManager __this = global::Java.Lang.Object.GetObject<Com.Autonavi.Amap.Mapcore.Interfaces.IInfoWindowManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Amap.Api.Maps.Model.Animation.Animation p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Maps.Model.Animation.Animation> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetInfoWindowAppearAnimation (p0);
		}
#pragma warning restore 0169

		IntPtr id_setInfoWindowAppearAnimation_Lcom_amap_api_maps_model_animation_Animation_;
		public unsafe void SetInfoWindowAppearAnimation (global::Com.Amap.Api.Maps.Model.Animation.Animation p0)
		{
			// Looked up against the wrapped object's own class on first use, then reused for every
			// later call on this instance.
			if (id_setInfoWindowAppearAnimation_Lcom_amap_api_maps_model_animation_Animation_ == IntPtr.Zero)
				id_setInfoWindowAppearAnimation_Lcom_amap_api_maps_model_animation_Animation_ = JNIEnv.GetMethodID (class_ref, "setInfoWindowAppearAnimation", "(Lcom/amap/api/maps/model/animation/Animation;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (Handle, id_setInfoWindowAppearAnimation_Lcom_amap_api_maps_model_animation_Animation_, __args);
		}

		static Delegate cb_setInfoWindowBackColor_I;
#pragma warning disable 0169
		static Delegate GetSetInfoWindowBackColor_IHandler ()
		{
			if (cb_setInfoWindowBackColor_I == null)
				cb_setInfoWindowBackColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetInfoWindowBackColor_I);
			return cb_setInfoWindowBackColor_I;
		}

		/// <summary>
		/// The int arrives as a plain JNI value, so only native__this needs mapping to a managed
		/// object.
		/// </summary>
		static void n_SetInfoWindowBackColor_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			Com.Autonavi.Amap.Mapcore.Interfaces.IInfoWindowManager __this = global::Java.Lang.Object.GetObject<Com.Autonavi.Amap.Mapcore.Interfaces.IInfoWindowManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetInfoWindowBackColor (p0);
		}
#pragma warning restore 0169

		IntPtr id_setInfoWindowBackColor_I;
		public unsafe void SetInfoWindowBackColor (int p0)
		{
			// (I)V means one Java int and a void return; p0 is passed through unchanged, with no
			// range check on this side.
			if (id_setInfoWindowBackColor_I == IntPtr.Zero)
				id_setInfoWindowBackColor_I = JNIEnv.GetMethodID (class_ref, "setInfoWindowBackColor", "(I)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_setInfoWindowBackColor_I, __args);
		}

		static Delegate cb_setInfoWindowBackEnable_Z;
#pragma warning disable 0169
		static Delegate GetSetInfoWindowBackEnable_ZHandler ()
		{
			if (cb_setInfoWindowBackEnable_Z == null)
				cb_setInfoWindowBackEnable_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetInfoWindowBackEnable_Z);
			return cb_setInfoWindowBackEnable_Z;
		}

		/// <summary>
		/// The JNI boolean already arrives as a bool, because the handler built the delegate as
		/// Action&lt;IntPtr, IntPtr, bool&gt;.
		/// </summary>
		static void n_SetInfoWindowBackEnable_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			Com.Autonavi.Amap.Mapcore.Interfaces.IInfoWindowManager __this = global::Java.Lang.Object.GetObject<Com.Autonavi.Amap.Mapcore.Interfaces.IInfoWindowManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetInfoWindowBackEnable (p0);
		}
#pragma warning restore 0169

		IntPtr id_setInfoWindowBackEnable_Z;
		public unsafe void SetInfoWindowBackEnable (bool p0)
		{
			// (Z)V uses Z, the JNI code for boolean.
			if (id_setInfoWindowBackEnable_Z == IntPtr.Zero)
				id_setInfoWindowBackEnable_Z = JNIEnv.GetMethodID (class_ref, "setInfoWindowBackEnable", "(Z)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_setInfoWindowBackEnable_Z, __args);
		}

		static Delegate cb_setInfoWindowBackScale_FF;
#pragma warning disable 0169
		static Delegate GetSetInfoWindowBackScale_FFHandler ()
		{
			if (cb_setInfoWindowBackScale_FF == null)
				cb_setInfoWindowBackScale_FF = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float, float>) n_SetInfoWindowBackScale_FF);
			return cb_setInfoWindowBackScale_FF;
		}

		/// <summary>
		/// Both floats are forwarded in the order Java passed them, p0 then p1.
		/// </summary>
		static void n_SetInfoWindowBackScale_FF (IntPtr jnienv, IntPtr native__this, float p0, float p1)
		{
			Com.Autonavi.Amap.Mapcore.Interfaces.IInfoWindowManager __this = global::Java.Lang.Object.GetObject<Com.Autonavi.Amap.Mapcore.Interfaces.IInfoWindowManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetInfoWindowBackScale (p0, p1);
		}
#pragma warning restore 0169

		IntPtr id_setInfoWindowBackScale_FF;
		public unsafe void SetInfoWindowBackScale (float p0, float p1)
		{
			// (FF)V means two Java floats and a void return. __args[0] carries p0 and __args[1]
			// carries p1; since both have the same type, swapping them would silently swap the
			// values Java sees.
			if (id_setInfoWindowBackScale_FF == IntPtr.Zero)
				id_setInfoWindowBackScale_FF = JNIEnv.GetMethodID (class_ref, "setInfoWindowBackScale", "(FF)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			JNIEnv.CallVoidMethod (Handle, id_setInfoWindowBackScale_FF, __args);
		}

		static Delegate cb_setInfoWindowDisappearAnimation_Lcom_amap_api_maps_model_animation_Animation_;
#pragma warning disable 0169
		static Delegate GetSetInfoWindowDisappearAnimation_Lcom_amap_api_maps_model_animation_Animation_Handler ()
		{
			if (cb_setInfoWindowDisappearAnimation_Lcom_amap_api_maps_model_animation_Animation_ == null)
				cb_setInfoWindowDisappearAnimation_Lcom_amap_api_maps_model_animation_Animation_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetInfoWindowDisappearAnimation_Lcom_amap_api_maps_model_animation_Animation_);
			return cb_setInfoWindowDisappearAnimation_Lcom_amap_api_maps_model_animation_Animation_;
		}

		/// <summary>
		/// Same single-Animation incoming pattern as the appear animation, with the Java caller
		/// keeping ownership of native_p0.
		/// </summary>
		static void n_SetInfoWindowDisappearAnimation_Lcom_amap_api_maps_model_animation_Animation_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			Com.Autonavi.Amap.Mapcore.Interfaces.IInfoWindowManager __this = global::Java.Lang.Object.GetObject<Com.Autonavi.Amap.Mapcore.Interfaces.IInfoWindowManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Amap.Api.Maps.Model.Animation.Animation p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Maps.Model.Animation.Animation> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetInfoWindowDisappearAnimation (p0);
		}
#pragma warning restore 0169

		IntPtr id_setInfoWindowDisappearAnimation_Lcom_amap_api_maps_model_animation_Animation_;
		public unsafe void SetInfoWindowDisappearAnimation (global::Com.Amap.Api.Maps.Model.Animation.Animation p0)
		{
			// A null p0 is sent to Java as a null reference, exactly as in
			// SetInfoWindowAppearAnimation.
			if (id_setInfoWindowDisappearAnimation_Lcom_amap_api_maps_model_animation_Animation_ == IntPtr.Zero)
				id_setInfoWindowDisappearAnimation_Lcom_amap_api_maps_model_animation_Animation_ = JNIEnv.GetMethodID (class_ref, "setInfoWindowDisappearAnimation", "(Lcom/amap/api/maps/model/animation/Animation;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (Handle, id_setInfoWindowDisappearAnimation_Lcom_amap_api_maps_model_animation_Animation_, __args);
		}

		static Delegate cb_setInfoWindowMovingAnimation_Lcom_amap_api_maps_model_animation_Animation_;
#pragma warning disable 0169
		static Delegate GetSetInfoWindowMovingAnimation_Lcom_amap_api_maps_model_animation_Animation_Handler ()
		{
			if (cb_setInfoWindowMovingAnimation_Lcom_amap_api_maps_model_animation_Animation_ == null)
				cb_setInfoWindowMovingAnimation_Lcom_amap_api_maps_model_animation_Animation_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetInfoWindowMovingAnimation_Lcom_amap_api_maps_model_animation_Animation_);
			return cb_setInfoWindowMovingAnimation_Lcom_amap_api_maps_model_animation_Animation_;
		}

		/// <summary>
		/// Maps the receiver and the one Animation handle with DoNotTransfer, then forwards to the
		/// managed implementation.
		/// </summary>
		static void n_SetInfoWindowMovingAnimation_Lcom_amap_api_maps_model_animation_Animation_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			Com.Autonavi.Amap.Mapcore.Interfaces.IInfoWindowManager __this = global::Java.Lang.Object.GetObject<Com.Autonavi.Amap.Mapcore.Interfaces.IInfoWindowManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Amap.Api.Maps.Model.Animation.Animation p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Maps.Model.Animation.Animation> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetInfoWindowMovingAnimation (p0);
		}
#pragma warning restore 0169

		IntPtr id_setInfoWindowMovingAnimation_Lcom_amap_api_maps_model_animation_Animation_;
		public unsafe void SetInfoWindowMovingAnimation (global::Com.Amap.Api.Maps.Model.Animation.Animation p0)
		{
			// Method ID cached per instance after the first lookup, like the other setters.
			if (id_setInfoWindowMovingAnimation_Lcom_amap_api_maps_model_animation_Animation_ == IntPtr.Zero)
				id_setInfoWindowMovingAnimation_Lcom_amap_api_maps_model_animation_Animation_ = JNIEnv.GetMethodID (class_ref, "setInfoWindowMovingAnimation", "(Lcom/amap/api/maps/model/animation/Animation;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (Handle, id_setInfoWindowMovingAnimation_Lcom_amap_api_maps_model_animation_Animation_, __args);
		}

		static Delegate cb_startAnimation;
#pragma warning disable 0169
		static Delegate GetStartAnimationHandler ()
		{
			if (cb_startAnimation == null)
				cb_startAnimation = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_StartAnimation);
			return cb_startAnimation;
		}

		/// <summary>
		/// Takes no arguments, so only the receiver needs mapping before the call.
		/// </summary>
		static void n_StartAnimation (IntPtr jnienv, IntPtr native__this)
		{
			Com.Autonavi.Amap.Mapcore.Interfaces.IInfoWindowManager __this = global::Java.Lang.Object.GetObject<Com.Autonavi.Amap.Mapcore.Interfaces.IInfoWindowManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.StartAnimation ();
		}
#pragma warning restore 0169

		IntPtr id_startAnimation;
		public void StartAnimation ()
		{
			// ()V means no parameters and a void return, so CallVoidMethod is used without an
			// argument array.
			if (id_startAnimation == IntPtr.Zero)
				id_startAnimation = JNIEnv.GetMethodID (class_ref, "startAnimation", "()V");
			JNIEnv.CallVoidMethod (Handle, id_startAnimation);
		}

		/// <summary>
		/// Static peer-member table keyed by the Java interface name and this invoker type;
		/// JniPeerMembers, ThresholdType and java_class_ref all read from it.
		/// </summary>
		internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/autonavi/amap/mapcore/interfaces/IInfoWindowManager", typeof (IInfoWindowManagerInvoker));
	}
}
