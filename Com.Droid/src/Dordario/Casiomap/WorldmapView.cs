/*
 * Binds the Java class com/dordario/casiomap/WorldMapView, a SurfaceView that also implements
 * Choreographer.IFrameCallback, together with its nested parameter, statistics, enum and listener
 * types, so managed code can use them. Each managed member packs its arguments into JNI slots in
 * signature order. It then calls the Java member named by a "name.signature" string through a
 * shared _members table. Each static n_ method runs the other way, letting Java reach a managed
 * override of the same member. Listener Invokers call Java implementations, while Implementors
 * turn Java callbacks into the view's .NET events.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Dordario.Casiomap
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']"
    [global::Android.Runtime.Register("com/dordario/casiomap/WorldMapView", DoNotGenerateAcw = true)]
    public class WorldMapView : global::Android.Views.SurfaceView, global::Android.Views.Choreographer.IFrameCallback
    {
        /// <summary>
        /// Shared member table for WorldMapView. It resolves the Java class and the method and
        /// field IDs used by every instance member below. Encoded member strings are the Java name,
        /// a dot, then the JNI signature, so "getMapScale.()F" means getMapScale taking no
        /// arguments and returning a float. Each nested type declares its own _members, which hides
        /// this one inside that type.
        /// </summary>
        internal static readonly JniPeerMembers _members = new XAPeerMembers("com/dordario/casiomap/WorldMapView", typeof(WorldMapView));

        /// <summary>
        /// Handle of the Java class this type binds. The new modifier hides the inherited member of
        /// the same name, so code in this type that reads class_ref gets WorldMapView's class
        /// rather than SurfaceView's.
        /// </summary>
        internal static new IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Gives the base-class plumbing this type's member table, so lookups made through
        /// JniPeerMembers resolve against WorldMapView and not an ancestor class.
        /// </summary>
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get {
                return _members;
            }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType mark where this binding sits in the type chain. When
        /// the instance is a managed subclass, the runtime uses them to call Java members declared
        /// here non-virtually. A subclass override that calls base therefore reaches the Java
        /// implementation instead of recursing into itself.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Managed type paired with ThresholdClass. For an instance whose runtime type is exactly
        /// WorldMapView, the Java members are called virtually.
        /// </summary>
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps a Java object that already exists, for example one returned from Java or one whose
        /// Java-side construction created this managed peer. The transfer value says whether this
        /// wrapper takes over the reference it is given. No Java constructor runs on this path.
        /// </summary>
        protected WorldMapView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) {}

        // Metadata.xml XPath class reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/constructor[@name='WorldMapView' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.util.AttributeSet'] and parameter[3][@type='int']]"
        [Register(".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;I)V", "")]
        public unsafe WorldMapView(global::Android.Content.Context p0, global::Android.Util.IAttributeSet p1, int p2) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A non-zero handle means this managed object is being built as the peer of a Java
            // object that already exists. Returning here avoids creating a second Java view for
            // the same wrapper.
            if (Handle != IntPtr.Zero)
                return;

            // Three stack slots match the signature (Context, AttributeSet, int) in that order. A
            // null context or attribute set is sent as a zero handle, which Java sees as null, and
            // the int is passed by value.
            global::Java.Interop.JniArgumentValue* __a = stackalloc global::Java.Interop.JniArgumentValue[3];
            __a[0] = new global::Java.Interop.JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
            __a[1] = new global::Java.Interop.JniArgumentValue((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p1).Handle);
            __a[2] = new global::Java.Interop.JniArgumentValue(p2);
            // Passing GetType() rather than a fixed type lets a managed subclass be backed by its
            // own Java class, so Java calls to overridden members come back to it. Construction is
            // split into a start step and a finish step around SetHandle.
            var __id = _members.InstanceMethods.StartCreateInstance("(Landroid/content/Context;Landroid/util/AttributeSet;I)V", this.GetType(), __a);
            // Binds the new Java object to this wrapper and takes over its local reference. This
            // must happen before FinishCreateInstance, which receives this wrapper rather than a
            // raw handle and so needs the peer already set.
            SetHandle(__id.Handle, JniHandleOwnership.TransferLocalRef);
            // Completes construction with the same signature and arguments. The argument slots are
            // still valid because they live on this constructor's stack frame.
            _members.InstanceMethods.FinishCreateInstance("(Landroid/content/Context;Landroid/util/AttributeSet;I)V", this, __a);
        }

        // Metadata.xml XPath class reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/constructor[@name='WorldMapView' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
        [Register(".ctor", "(Landroid/content/Context;)V", "")]
        public unsafe WorldMapView(global::Android.Content.Context p0) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Same early return as the three-argument constructor: an existing handle means the
            // Java object is already there.
            if (Handle != IntPtr.Zero)
                return;

            // One slot holds the Context handle; a null Context becomes a zero handle, which is
            // Java null.
            global::Java.Interop.JniArgumentValue* __a = stackalloc global::Java.Interop.JniArgumentValue[1];
            __a[0] = new global::Java.Interop.JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
            // The signature (Landroid/content/Context;)V selects the Java constructor that takes
            // only a Context.
            var __id = _members.InstanceMethods.StartCreateInstance("(Landroid/content/Context;)V", this.GetType(), __a);
            // The wrapper takes ownership of the local reference before the finish step runs,
            // exactly as in the three-argument form.
            SetHandle(__id.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance("(Landroid/content/Context;)V", this, __a);
        }

        // Metadata.xml XPath class reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/constructor[@name='WorldMapView' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.util.AttributeSet']]"
        [Register(".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
        public unsafe WorldMapView(global::Android.Content.Context p0, global::Android.Util.IAttributeSet p1) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A handle that is already set means the Java side created this peer, so no new Java
            // object is made.
            if (Handle != IntPtr.Zero)
                return;

            // Two slots hold the Context and then the AttributeSet, in the order the signature
            // gives; each null becomes a zero handle.
            global::Java.Interop.JniArgumentValue* __a = stackalloc global::Java.Interop.JniArgumentValue[2];
            __a[0] = new global::Java.Interop.JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
            __a[1] = new global::Java.Interop.JniArgumentValue((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p1).Handle);
            // This is the two-argument form, the constructor Android's layout inflation calls on
            // views, so a managed subclass declared in XML layouts comes through here.
            var __id = _members.InstanceMethods.StartCreateInstance("(Landroid/content/Context;Landroid/util/AttributeSet;)V", this.GetType(), __a);
            SetHandle(__id.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance("(Landroid/content/Context;Landroid/util/AttributeSet;)V", this, __a);
        }

        /// <summary>
        /// Cached delegate for the Java-to-managed path of getCurrentLocationMarker. It stays null
        /// until the runtime first asks for it and is reused after that.
        /// </summary>
        static Delegate cb_getCurrentLocationMarker;
#pragma warning disable 0169
        /// <summary>
        /// Named as the connector in the getter's Register attribute. The runtime calls it when it
        /// registers a managed subclass that overrides CurrentLocationMarker. JNINativeWrapper
        /// wraps n_GetCurrentLocationMarker so that a managed exception is handed to the runtime's
        /// handling instead of unwinding into Java.
        /// </summary>
        static Delegate GetGetCurrentLocationMarkerHandler()
        {
            // Lazy creation without a lock: two threads racing here may each build a delegate and
            // the last one stored is kept. Both wrap the same method.
            if (cb_getCurrentLocationMarker == null)
                cb_getCurrentLocationMarker = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetCurrentLocationMarker);
            return cb_getCurrentLocationMarker;
        }

        /// <summary>
        /// Java calls this when the object's managed type overrides CurrentLocationMarker. The
        /// managed peer is found without taking the caller's reference (DoNotTransfer), and the
        /// property is read virtually. ToLocalJniHandle returns a fresh local reference, or zero
        /// for null, which becomes Java's return value.
        /// </summary>
        static IntPtr n_GetCurrentLocationMarker(IntPtr jnienv, IntPtr native__this)
        {
            return JNIEnv.ToLocalJniHandle(global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).CurrentLocationMarker);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/method[@name='getCurrentLocationMarker' and count(parameter)=0]"
        public virtual unsafe global::Android.Graphics.Bitmap CurrentLocationMarker
        {
            // Maps the getter to Java getCurrentLocationMarker returning android.graphics.Bitmap.
            // The third string names the handler getter above, which the runtime looks up by name.
            [Register("getCurrentLocationMarker", "()Landroid/graphics/Bitmap;", "GetGetCurrentLocationMarkerHandler")]
            get
            {
                // Invokes getCurrentLocationMarker with no arguments, hence the null argument
                // pointer. GetObject adopts the returned local reference (TransferLocalRef), so
                // the wrapper releases it, and a null Java result gives null here.
                return global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap>(_members.InstanceMethods.InvokeVirtualObjectMethod("getCurrentLocationMarker.()Landroid/graphics/Bitmap;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Delegate cache for isHighlightTimezone, filled on first request by
        /// GetIsHighlightTimezoneHandler.
        /// </summary>
        static Delegate cb_isHighlightTimezone;
#pragma warning disable 0169
        /// <summary>
        /// The delegate shape Func&lt;IntPtr, IntPtr, bool&gt; reads as: JNI environment, the Java
        /// object, and a boolean result, matching n_IsHighlightTimezone exactly.
        /// </summary>
        static Delegate GetIsHighlightTimezoneHandler()
        {
            if (cb_isHighlightTimezone == null)
                cb_isHighlightTimezone = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, bool>)n_IsHighlightTimezone);
            return cb_isHighlightTimezone;
        }

        /// <summary>
        /// Reverse path for isHighlightTimezone: a Java call on a managed subclass lands here and
        /// returns the override's value. A bool crosses JNI as a value, so there is no reference to
        /// create or release.
        /// </summary>
        static bool n_IsHighlightTimezone(IntPtr jnienv, IntPtr native__this)
        {
            return global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).IsHighlightTimezone;
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/method[@name='isHighlightTimezone' and count(parameter)=0]"
        public virtual unsafe bool IsHighlightTimezone
        {
            [Register("isHighlightTimezone", "()Z", "GetIsHighlightTimezoneHandler")]
            get
            {
                // Calls isHighlightTimezone with JNI signature ()Z. It has no arguments, hence the
                // null pointer, and the boolean result is read directly from JNI.
                return _members.InstanceMethods.InvokeVirtualBooleanMethod("isHighlightTimezone.()Z", this, null);
            }
        }

        /// <summary>
        /// Delegate cache for isOtherCitiesVisible; like the others it is static, so one delegate
        /// serves every WorldMapView instance.
        /// </summary>
        static Delegate cb_isOtherCitiesVisible;
#pragma warning disable 0169
        static Delegate GetIsOtherCitiesVisibleHandler()
        {
            if (cb_isOtherCitiesVisible == null)
                cb_isOtherCitiesVisible = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, bool>)n_IsOtherCitiesVisible);
            return cb_isOtherCitiesVisible;
        }

        /// <summary>
        /// Java isOtherCitiesVisible on a managed subclass comes through here. The peer lookup does
        /// not take ownership of native__this, which belongs to the calling Java frame.
        /// </summary>
        static bool n_IsOtherCitiesVisible(IntPtr jnienv, IntPtr native__this)
        {
            return global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).IsOtherCitiesVisible;
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/method[@name='isOtherCitiesVisible' and count(parameter)=0]"
        public virtual unsafe bool IsOtherCitiesVisible
        {
            [Register("isOtherCitiesVisible", "()Z", "GetIsOtherCitiesVisibleHandler")]
            get
            {
                // Reads isOtherCitiesVisible ()Z from Java on every access. Nothing is cached on
                // the managed side, so the result is whatever the Java view reports at that
                // moment.
                return _members.InstanceMethods.InvokeVirtualBooleanMethod("isOtherCitiesVisible.()Z", this, null);
            }
        }

        /// <summary>
        /// Delegate cache for getLastMovedCoord; its delegate returns an IntPtr because the Java
        /// result is an object reference.
        /// </summary>
        static Delegate cb_getLastMovedCoord;
#pragma warning disable 0169
        static Delegate GetGetLastMovedCoordHandler()
        {
            if (cb_getLastMovedCoord == null)
                cb_getLastMovedCoord = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetLastMovedCoord);
            return cb_getLastMovedCoord;
        }

        /// <summary>
        /// Reverse path for getLastMovedCoord: the managed override's PointF is turned into a new
        /// local reference that Java receives as the return value, or zero when the override
        /// returns null.
        /// </summary>
        static IntPtr n_GetLastMovedCoord(IntPtr jnienv, IntPtr native__this)
        {
            return JNIEnv.ToLocalJniHandle(global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).LastMovedCoord);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/method[@name='getLastMovedCoord' and count(parameter)=0]"
        public virtual unsafe global::Android.Graphics.PointF LastMovedCoord
        {
            [Register("getLastMovedCoord", "()Landroid/graphics/PointF;", "GetGetLastMovedCoordHandler")]
            get
            {
                // Each read calls getLastMovedCoord and wraps the returned
                // android.graphics.PointF, adopting its local reference. A null Java result stays
                // null.
                return global::Java.Lang.Object.GetObject<global::Android.Graphics.PointF>(_members.InstanceMethods.InvokeVirtualObjectMethod("getLastMovedCoord.()Landroid/graphics/PointF;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// The two halves of MapScale have separate delegate caches, because Java sees getMapScale
        /// and setMapScale as two distinct methods.
        /// </summary>
        static Delegate cb_getMapScale;
#pragma warning disable 0169
        static Delegate GetGetMapScaleHandler()
        {
            if (cb_getMapScale == null)
                cb_getMapScale = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, float>)n_GetMapScale);
            return cb_getMapScale;
        }

        /// <summary>
        /// Java getMapScale on a managed subclass returns the managed override's float unchanged.
        /// </summary>
        static float n_GetMapScale(IntPtr jnienv, IntPtr native__this)
        {
            return global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).MapScale;
        }
#pragma warning restore 0169

        /// <summary>
        /// Cache for the setter's delegate, an Action taking the JNI environment, the Java object
        /// and one float.
        /// </summary>
        static Delegate cb_setMapScale_F;
#pragma warning disable 0169
        static Delegate GetSetMapScale_FHandler()
        {
            if (cb_setMapScale_F == null)
                cb_setMapScale_F = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, float>)n_SetMapScale_F);
            return cb_setMapScale_F;
        }

        /// <summary>
        /// Java setMapScale(float) on a managed subclass lands here and assigns through the managed
        /// setter. An override of the setter therefore also sees calls that start in Java.
        /// </summary>
        static void n_SetMapScale_F(IntPtr jnienv, IntPtr native__this, float p0)
        {
            global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).MapScale = p0;
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/method[@name='getMapScale' and count(parameter)=0]"
        public virtual unsafe float MapScale
        {
            // Each accessor carries its own Register attribute: the getter maps to getMapScale ()F
            // and the setter to setMapScale (F)V.
            [Register("getMapScale", "()F", "GetGetMapScaleHandler")]
            get
            {
                // Reads the float from Java each time; no managed field backs this property.
                return _members.InstanceMethods.InvokeVirtualSingleMethod("getMapScale.()F", this, null);
            }
            // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/method[@name='setMapScale' and count(parameter)=1 and parameter[1][@type='float']]"
            [Register("setMapScale", "(F)V", "GetSetMapScale_FHandler")]
            set
            {
                // One slot holds the new value, since (F)V means a single float argument and no
                // result.
                global::Java.Interop.JniArgumentValue* __a = stackalloc global::Java.Interop.JniArgumentValue[1];
                __a[0] = new global::Java.Interop.JniArgumentValue(value);
                _members.InstanceMethods.InvokeVirtualVoidMethod("setMapScale.(F)V", this, __a);
            }
        }

        /// <summary>
        /// Delegate cache for the getMarker reverse path.
        /// </summary>
        static Delegate cb_getMarker;
#pragma warning disable 0169
        static Delegate GetGetMarkerHandler()
        {
            if (cb_getMarker == null)
                cb_getMarker = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetMarker);
            return cb_getMarker;
        }

        /// <summary>
        /// Java getMarker on a managed subclass: reads Marker and hands Java a new local reference,
        /// or zero when the property is null.
        /// </summary>
        static IntPtr n_GetMarker(IntPtr jnienv, IntPtr native__this)
        {
            return JNIEnv.ToLocalJniHandle(global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).Marker);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/method[@name='getMarker' and count(parameter)=0]"
        public virtual unsafe global::Android.Graphics.Bitmap Marker
        {
            [Register("getMarker", "()Landroid/graphics/Bitmap;", "GetGetMarkerHandler")]
            get
            {
                // Calls getMarker ()Landroid/graphics/Bitmap; and adopts the returned reference.
                // Marker has only a getter here; the Java setMarker takes an extra float and is
                // bound separately as SetMarker.
                return global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap>(_members.InstanceMethods.InvokeVirtualObjectMethod("getMarker.()Landroid/graphics/Bitmap;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Delegate cache for getPointCityNameIcon.
        /// </summary>
        static Delegate cb_getPointCityNameIcon;
#pragma warning disable 0169
        static Delegate GetGetPointCityNameIconHandler()
        {
            if (cb_getPointCityNameIcon == null)
                cb_getPointCityNameIcon = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetPointCityNameIcon);
            return cb_getPointCityNameIcon;
        }

        /// <summary>
        /// Reverse path for getPointCityNameIcon: the managed override's Bitmap becomes a local
        /// reference owned by the Java caller.
        /// </summary>
        static IntPtr n_GetPointCityNameIcon(IntPtr jnienv, IntPtr native__this)
        {
            return JNIEnv.ToLocalJniHandle(global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).PointCityNameIcon);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/method[@name='getPointCityNameIcon' and count(parameter)=0]"
        public virtual unsafe global::Android.Graphics.Bitmap PointCityNameIcon
        {
            [Register("getPointCityNameIcon", "()Landroid/graphics/Bitmap;", "GetGetPointCityNameIconHandler")]
            get
            {
                // Calls getPointCityNameIcon and wraps the Bitmap it returns. Its write side is
                // SetPointNameIcon, which takes the bitmap and two floats, so no property setter
                // exists.
                return global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap>(_members.InstanceMethods.InvokeVirtualObjectMethod("getPointCityNameIcon.()Landroid/graphics/Bitmap;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Delegate cache for getPointMarker.
        /// </summary>
        static Delegate cb_getPointMarker;
#pragma warning disable 0169
        static Delegate GetGetPointMarkerHandler()
        {
            if (cb_getPointMarker == null)
                cb_getPointMarker = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetPointMarker);
            return cb_getPointMarker;
        }

        /// <summary>
        /// Java getPointMarker on a managed subclass returns the override's Bitmap through a fresh
        /// local reference.
        /// </summary>
        static IntPtr n_GetPointMarker(IntPtr jnienv, IntPtr native__this)
        {
            return JNIEnv.ToLocalJniHandle(global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).PointMarker);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/method[@name='getPointMarker' and count(parameter)=0]"
        public virtual unsafe global::Android.Graphics.Bitmap PointMarker
        {
            [Register("getPointMarker", "()Landroid/graphics/Bitmap;", "GetGetPointMarkerHandler")]
            get
            {
                // Calls getPointMarker ()Landroid/graphics/Bitmap; and wraps the result;
                // SetPointMarker further down is the matching writer.
                return global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap>(_members.InstanceMethods.InvokeVirtualObjectMethod("getPointMarker.()Landroid/graphics/Bitmap;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// OCEANUS_VIEW_PARAMS is a static Java field, so it is read through StaticFields without
        /// an instance. The encoded string gives the field name and its type,
        /// WorldMapView$ViewParams.
        /// </summary>
        [global::Android.Runtime.Register("OCEANUS_VIEW_PARAMS")]
        public static global::Com.Dordario.Casiomap.WorldMapView.ViewParams OceanusViewParams
        {
            get
            {
                // Each access performs a fresh static field read and wraps the result; no managed
                // copy is kept. Because the result wraps the Java object and not a copy made here,
                // writing its fields changes what the Java static field refers to.
                return global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView.ViewParams>(_members.StaticFields.GetObjectValue("OCEANUS_VIEW_PARAMS.Lcom/dordario/casiomap/WorldMapView$ViewParams;").Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Delegate cache for getSelectedCityCoord.
        /// </summary>
        static Delegate cb_getSelectedCityCoord;
#pragma warning disable 0169
        static Delegate GetGetSelectedCityCoordHandler()
        {
            if (cb_getSelectedCityCoord == null)
                cb_getSelectedCityCoord = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetSelectedCityCoord);
            return cb_getSelectedCityCoord;
        }

        /// <summary>
        /// Reverse path for getSelectedCityCoord: the override's PointF is returned to Java as a
        /// new local reference, or zero for null.
        /// </summary>
        static IntPtr n_GetSelectedCityCoord(IntPtr jnienv, IntPtr native__this)
        {
            return JNIEnv.ToLocalJniHandle(global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).SelectedCityCoord);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/method[@name='getSelectedCityCoord' and count(parameter)=0]"
        public virtual unsafe global::Android.Graphics.PointF SelectedCityCoord
        {
            [Register("getSelectedCityCoord", "()Landroid/graphics/PointF;", "GetGetSelectedCityCoordHandler")]
            get
            {
                // Calls getSelectedCityCoord ()Landroid/graphics/PointF; and adopts the returned
                // reference.
                return global::Java.Lang.Object.GetObject<global::Android.Graphics.PointF>(_members.InstanceMethods.InvokeVirtualObjectMethod("getSelectedCityCoord.()Landroid/graphics/PointF;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Delegate cache for addCities; the delegate is an Action over an IntPtr because the list
        /// arrives as a Java reference.
        /// </summary>
        static Delegate cb_addCities_Ljava_util_List_;
#pragma warning disable 0169
        static Delegate GetAddCities_Ljava_util_List_Handler()
        {
            if (cb_addCities_Ljava_util_List_ == null)
                cb_addCities_Ljava_util_List_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_AddCities_Ljava_util_List_);
            return cb_addCities_Ljava_util_List_;
        }

        /// <summary>
        /// Java addCities on a managed subclass: both the managed peer and the list are looked up
        /// without taking the caller's references. The override then receives the list as
        /// IList&lt;CityInfo&gt;.
        /// </summary>
        static void n_AddCities_Ljava_util_List_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Dordario.Casiomap.WorldMapView __this = global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The java.util.List handle is presented as IList<CityInfo>, with each element exposed
            // as a CityInfo wrapper.
            global::System.Collections.Generic.IList<global::Com.Dordario.Casiomap.CityInfo> p0 = global::Android.Runtime.JavaList<global::Com.Dordario.Casiomap.CityInfo>.FromJniHandle(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.AddCities(p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/method[@name='addCities' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;com.dordario.casiomap.CityInfo&gt;']]"
        [Register("addCities", "(Ljava/util/List;)V", "GetAddCities_Ljava_util_List_Handler")]
        public virtual unsafe void AddCities(global::System.Collections.Generic.IList<global::Com.Dordario.Casiomap.CityInfo> p0)
        {
            // Turns the managed list into a java.util.List local reference, which is the single
            // argument of addCities (Ljava/util/List;)V.
            IntPtr native_p0 = global::Android.Runtime.JavaList<global::Com.Dordario.Casiomap.CityInfo>.ToLocalJniHandle(p0);
            // The try/finally exists to release native_p0 on every path. The Java call can throw,
            // and without the finally each failed call would leave one local reference behind in
            // the JNI local reference table.
            try
            {
                global::Java.Interop.JniArgumentValue* __a = stackalloc global::Java.Interop.JniArgumentValue[1];
                __a[0] = new global::Java.Interop.JniArgumentValue(native_p0);
                _members.InstanceMethods.InvokeVirtualVoidMethod("addCities.(Ljava/util/List;)V", this, __a);
            }
            finally
            {
                // Releases the list reference made above whether the Java call returned normally
                // or threw.
                global::Android.Runtime.JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        /// <summary>
        /// Delegate cache for cancelCitySelection.
        /// </summary>
        static Delegate cb_cancelCitySelection;
#pragma warning disable 0169
        static Delegate GetCancelCitySelectionHandler()
        {
            if (cb_cancelCitySelection == null)
                cb_cancelCitySelection = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_CancelCitySelection);
            return cb_cancelCitySelection;
        }

        static void n_CancelCitySelection(IntPtr jnienv, IntPtr native__this)
        {
            // Java cancelCitySelection on a managed subclass calls the managed override here.
            global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).CancelCitySelection();
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/method[@name='cancelCitySelection' and count(parameter)=0]"
        [Register("cancelCitySelection", "()V", "GetCancelCitySelectionHandler")]
        public virtual unsafe void CancelCitySelection()
        {
            // Forwards to Java cancelCitySelection ()V; a null argument pointer is passed because
            // there are no arguments.
            _members.InstanceMethods.InvokeVirtualVoidMethod("cancelCitySelection.()V", this, null);
        }

        /// <summary>
        /// Delegate cache for destroyMapView.
        /// </summary>
        static Delegate cb_destroyMapView;
#pragma warning disable 0169
        static Delegate GetDestroyMapViewHandler()
        {
            if (cb_destroyMapView == null)
                cb_destroyMapView = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_DestroyMapView);
            return cb_destroyMapView;
        }

        static void n_DestroyMapView(IntPtr jnienv, IntPtr native__this)
        {
            // Java destroyMapView on a managed subclass reaches the override here.
            global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).DestroyMapView();
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/method[@name='destroyMapView' and count(parameter)=0]"
        [Register("destroyMapView", "()V", "GetDestroyMapViewHandler")]
        public virtual unsafe void DestroyMapView()
        {
            // Forwards to Java destroyMapView ()V. This only calls Java; it does not dispose this
            // managed wrapper or release its handle.
            _members.InstanceMethods.InvokeVirtualVoidMethod("destroyMapView.()V", this, null);
        }

        /// <summary>
        /// Delegate cache for doFrame; its Action carries a long for the JNI J type.
        /// </summary>
        static Delegate cb_doFrame_J;
#pragma warning disable 0169
        static Delegate GetDoFrame_JHandler()
        {
            if (cb_doFrame_J == null)
                cb_doFrame_J = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, long>)n_DoFrame_J);
            return cb_doFrame_J;
        }

        /// <summary>
        /// Java doFrame on a managed subclass arrives here with the long argument passed through
        /// unchanged.
        /// </summary>
        static void n_DoFrame_J(IntPtr jnienv, IntPtr native__this, long p0)
        {
            global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).DoFrame(p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/method[@name='doFrame' and count(parameter)=1 and parameter[1][@type='long']]"
        [Register("doFrame", "(J)V", "GetDoFrame_JHandler")]
        public virtual unsafe void DoFrame(long p0)
        {
            // DoFrame is also this class's implementation of Choreographer.IFrameCallback. The
            // long fills the one slot of signature (J)V.
            global::Java.Interop.JniArgumentValue* __a = stackalloc global::Java.Interop.JniArgumentValue[1];
            __a[0] = new global::Java.Interop.JniArgumentValue(p0);
            _members.InstanceMethods.InvokeVirtualVoidMethod("doFrame.(J)V", this, __a);
        }

        /// <summary>
        /// Delegate cache for drag, whose Action has four float parameters after the environment
        /// and object handles.
        /// </summary>
        static Delegate cb_drag_FFFF;
#pragma warning disable 0169
        static Delegate GetDrag_FFFFHandler()
        {
            if (cb_drag_FFFF == null)
                cb_drag_FFFF = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, float, float, float, float>)n_Drag_FFFF);
            return cb_drag_FFFF;
        }

        /// <summary>
        /// Java drag(float, float, float, float) on a managed subclass passes all four floats
        /// through in the same order.
        /// </summary>
        static void n_Drag_FFFF(IntPtr jnienv, IntPtr native__this, float p0, float p1, float p2, float p3)
        {
            global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).Drag(p0, p1, p2, p3);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/method[@name='drag' and count(parameter)=4 and parameter[1][@type='float'] and parameter[2][@type='float'] and parameter[3][@type='float'] and parameter[4][@type='float']]"
        [Register("drag", "(FFFF)V", "GetDrag_FFFFHandler")]
        public virtual unsafe void Drag(float p0, float p1, float p2, float p3)
        {
            // Four float slots in parameter order, matching (FFFF)V. JNI checks only the types, so
            // swapping any two arguments would not be caught and would change what the Java method
            // receives.
            global::Java.Interop.JniArgumentValue* __a = stackalloc global::Java.Interop.JniArgumentValue[4];
            __a[0] = new global::Java.Interop.JniArgumentValue(p0);
            __a[1] = new global::Java.Interop.JniArgumentValue(p1);
            __a[2] = new global::Java.Interop.JniArgumentValue(p2);
            __a[3] = new global::Java.Interop.JniArgumentValue(p3);
            _members.InstanceMethods.InvokeVirtualVoidMethod("drag.(FFFF)V", this, __a);
        }

        /// <summary>
        /// Delegate cache for getCities.
        /// </summary>
        static Delegate cb_getCities;
#pragma warning disable 0169
        static Delegate GetGetCitiesHandler()
        {
            if (cb_getCities == null)
                cb_getCities = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetCities);
            return cb_getCities;
        }

        /// <summary>
        /// Reverse path for getCities: JNIEnv.NewArray turns the managed CityInfo[] returned by the
        /// override into a Java array local reference, which becomes the return value.
        /// </summary>
        static IntPtr n_GetCities(IntPtr jnienv, IntPtr native__this)
        {
            return JNIEnv.NewArray(global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetCities());
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/method[@name='getCities' and count(parameter)=0]"
        [Register("getCities", "()[Lcom/dordario/casiomap/CityInfo;", "GetGetCitiesHandler")]
        public virtual unsafe global::Com.Dordario.Casiomap.CityInfo[] GetCities()
        {
            // Reads getCities, which returns a Java array of CityInfo, and lets JNIEnv.GetArray
            // build a managed CityInfo[] from it. TransferLocalRef makes GetArray responsible for
            // the array reference. The cast is needed because GetArray returns a plain Array.
            return (global::Com.Dordario.Casiomap.CityInfo[]) JNIEnv.GetArray(_members.InstanceMethods.InvokeVirtualObjectMethod("getCities.()[Lcom/dordario/casiomap/CityInfo;", this, null).Handle, JniHandleOwnership.TransferLocalRef, typeof(global::Com.Dordario.Casiomap.CityInfo));
        }

        /// <summary>
        /// Delegate cache for getCity(int); the delegate takes an int and returns an object
        /// reference.
        /// </summary>
        static Delegate cb_getCity_I;
#pragma warning disable 0169
        static Delegate GetGetCity_IHandler()
        {
            if (cb_getCity_I == null)
                cb_getCity_I = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, int, IntPtr>)n_GetCity_I);
            return cb_getCity_I;
        }

        /// <summary>
        /// Java getCity(int) on a managed subclass: the int is passed straight to the override, and
        /// the CityInfo result is returned as a new local reference, or zero for null.
        /// </summary>
        static IntPtr n_GetCity_I(IntPtr jnienv, IntPtr native__this, int p0)
        {
            return JNIEnv.ToLocalJniHandle(global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetCity(p0));
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/method[@name='getCity' and count(parameter)=1 and parameter[1][@type='int']]"
        [Register("getCity", "(I)Lcom/dordario/casiomap/CityInfo;", "GetGetCity_IHandler")]
        public virtual unsafe global::Com.Dordario.Casiomap.CityInfo GetCity(int p0)
        {
            // The int travels by value in the single slot of (I)Lcom/dordario/casiomap/CityInfo;.
            // The returned CityInfo reference is adopted, and a null result stays null.
            global::Java.Interop.JniArgumentValue* __a = stackalloc global::Java.Interop.JniArgumentValue[1];
            __a[0] = new global::Java.Interop.JniArgumentValue(p0);
            return global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.CityInfo>(_members.InstanceMethods.InvokeVirtualObjectMethod("getCity.(I)Lcom/dordario/casiomap/CityInfo;", this, __a).Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Delegate cache for getLocation(float, float).
        /// </summary>
        static Delegate cb_getLocation_FF;
#pragma warning disable 0169
        static Delegate GetGetLocation_FFHandler()
        {
            if (cb_getLocation_FF == null)
                cb_getLocation_FF = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, float, float, IntPtr>)n_GetLocation_FF);
            return cb_getLocation_FF;
        }

        /// <summary>
        /// Java getLocation on a managed subclass: the two floats go to the override unchanged, and
        /// its LatLng result goes back as a local reference.
        /// </summary>
        static IntPtr n_GetLocation_FF(IntPtr jnienv, IntPtr native__this, float p0, float p1)
        {
            return JNIEnv.ToLocalJniHandle(global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetLocation(p0, p1));
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/method[@name='getLocation' and count(parameter)=2 and parameter[1][@type='float'] and parameter[2][@type='float']]"
        [Register("getLocation", "(FF)Lcom/dordario/casiomap/CityInfo$LatLng;", "GetGetLocation_FFHandler")]
        public virtual unsafe global::Com.Dordario.Casiomap.CityInfo.LatLng GetLocation(float p0, float p1)
        {
            // Two float slots, in the order of signature (FF).
            global::Java.Interop.JniArgumentValue* __a = stackalloc global::Java.Interop.JniArgumentValue[2];
            __a[0] = new global::Java.Interop.JniArgumentValue(p0);
            __a[1] = new global::Java.Interop.JniArgumentValue(p1);
            // The $ in CityInfo$LatLng is how JNI names the nested Java class that appears here as
            // CityInfo.LatLng. The result reference is adopted by GetObject.
            return global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.CityInfo.LatLng>(_members.InstanceMethods.InvokeVirtualObjectMethod("getLocation.(FF)Lcom/dordario/casiomap/CityInfo$LatLng;", this, __a).Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Delegate cache for getViewParams.
        /// </summary>
        static Delegate cb_getViewParams;
#pragma warning disable 0169
        static Delegate GetGetViewParamsHandler()
        {
            if (cb_getViewParams == null)
                cb_getViewParams = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetViewParams);
            return cb_getViewParams;
        }

        /// <summary>
        /// Reverse path for getViewParams: the override's ViewParams is returned to Java as a fresh
        /// local reference.
        /// </summary>
        static IntPtr n_GetViewParams(IntPtr jnienv, IntPtr native__this)
        {
            return JNIEnv.ToLocalJniHandle(global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetViewParams());
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/method[@name='getViewParams' and count(parameter)=0]"
        [Register("getViewParams", "()Lcom/dordario/casiomap/WorldMapView$ViewParams;", "GetGetViewParamsHandler")]
        public virtual unsafe global::Com.Dordario.Casiomap.WorldMapView.ViewParams GetViewParams()
        {
            // Calls getViewParams and wraps the ViewParams it returns. Writes to that wrapper's
            // fields go to the same Java object, since no copy is made here.
            return global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView.ViewParams>(_members.InstanceMethods.InvokeVirtualObjectMethod("getViewParams.()Lcom/dordario/casiomap/WorldMapView$ViewParams;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Delegate cache for highlightTimezone(int).
        /// </summary>
        static Delegate cb_highlightTimezone_I;
#pragma warning disable 0169
        static Delegate GetHighlightTimezone_IHandler()
        {
            if (cb_highlightTimezone_I == null)
                cb_highlightTimezone_I = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, int>)n_HighlightTimezone_I);
            return cb_highlightTimezone_I;
        }

        /// <summary>
        /// Java highlightTimezone(int) on a managed subclass calls the managed override with the
        /// same int.
        /// </summary>
        static void n_HighlightTimezone_I(IntPtr jnienv, IntPtr native__this, int p0)
        {
            global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).HighlightTimezone(p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/method[@name='highlightTimezone' and count(parameter)=1 and parameter[1][@type='int']]"
        [Register("highlightTimezone", "(I)V", "GetHighlightTimezone_IHandler")]
        public virtual unsafe void HighlightTimezone(int p0)
        {
            // One int slot for (I)V. This is a separate Java method from isHighlightTimezone and
            // setHighlightTimezone(boolean, boolean).
            global::Java.Interop.JniArgumentValue* __a = stackalloc global::Java.Interop.JniArgumentValue[1];
            __a[0] = new global::Java.Interop.JniArgumentValue(p0);
            _members.InstanceMethods.InvokeVirtualVoidMethod("highlightTimezone.(I)V", this, __a);
        }

        /// <summary>
        /// Delegate cache for moveTo(double, double, float).
        /// </summary>
        static Delegate cb_moveTo_DDF;
#pragma warning disable 0169
        static Delegate GetMoveTo_DDFHandler()
        {
            if (cb_moveTo_DDF == null)
                cb_moveTo_DDF = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, double, double, float>)n_MoveTo_DDF);
            return cb_moveTo_DDF;
        }

        /// <summary>
        /// Java moveTo on a managed subclass passes both doubles and the float to the override in
        /// order.
        /// </summary>
        static void n_MoveTo_DDF(IntPtr jnienv, IntPtr native__this, double p0, double p1, float p2)
        {
            global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).MoveTo(p0, p1, p2);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/method[@name='moveTo' and count(parameter)=3 and parameter[1][@type='double'] and parameter[2][@type='double'] and parameter[3][@type='float']]"
        [Register("moveTo", "(DDF)V", "GetMoveTo_DDFHandler")]
        public virtual unsafe void MoveTo(double p0, double p1, float p2)
        {
            // Slots follow (DDF)V: two doubles then a float. Because the C# parameter types match
            // exactly, JniArgumentValue uses its double constructor for p0 and p1 and its float
            // one for p2, giving the widths JNI expects.
            global::Java.Interop.JniArgumentValue* __a = stackalloc global::Java.Interop.JniArgumentValue[3];
            __a[0] = new global::Java.Interop.JniArgumentValue(p0);
            __a[1] = new global::Java.Interop.JniArgumentValue(p1);
            __a[2] = new global::Java.Interop.JniArgumentValue(p2);
            _members.InstanceMethods.InvokeVirtualVoidMethod("moveTo.(DDF)V", this, __a);
        }

        /// <summary>
        /// Delegate cache for moveToAnimate; its Action lists double, double, float, long and int,
        /// the same order as the Java method.
        /// </summary>
        static Delegate cb_moveToAnimate_DDFJI;
#pragma warning disable 0169
        static Delegate GetMoveToAnimate_DDFJIHandler()
        {
            if (cb_moveToAnimate_DDFJI == null)
                cb_moveToAnimate_DDFJI = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, double, double, float, long, int>)n_MoveToAnimate_DDFJI);
            return cb_moveToAnimate_DDFJI;
        }

        /// <summary>
        /// Java moveToAnimate on a managed subclass forwards all five values to the override in
        /// order.
        /// </summary>
        static void n_MoveToAnimate_DDFJI(IntPtr jnienv, IntPtr native__this, double p0, double p1, float p2, long p3, int p4)
        {
            global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).MoveToAnimate(p0, p1, p2, p3, p4);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/method[@name='moveToAnimate' and count(parameter)=5 and parameter[1][@type='double'] and parameter[2][@type='double'] and parameter[3][@type='float'] and parameter[4][@type='long'] and parameter[5][@type='int']]"
        [Register("moveToAnimate", "(DDFJI)V", "GetMoveToAnimate_DDFJIHandler")]
        public virtual unsafe void MoveToAnimate(double p0, double p1, float p2, long p3, int p4)
        {
            // Five slots in the order of (DDFJI)V: double, double, float, long, int. For example,
            // MoveToAnimate(1.0, 2.0, 3f, 500L, 0) fills slots 0 to 4 with those values unchanged.
            // The long and the int are distinct JNI types, so their positions matter.
            global::Java.Interop.JniArgumentValue* __a = stackalloc global::Java.Interop.JniArgumentValue[5];
            __a[0] = new global::Java.Interop.JniArgumentValue(p0);
            __a[1] = new global::Java.Interop.JniArgumentValue(p1);
            __a[2] = new global::Java.Interop.JniArgumentValue(p2);
            __a[3] = new global::Java.Interop.JniArgumentValue(p3);
            __a[4] = new global::Java.Interop.JniArgumentValue(p4);
            _members.InstanceMethods.InvokeVirtualVoidMethod("moveToAnimate.(DDFJI)V", this, __a);
        }

        /// <summary>
        /// Delegate cache for onClick(float, float).
        /// </summary>
        static Delegate cb_onClick_FF;
#pragma warning disable 0169
        static Delegate GetOnClick_FFHandler()
        {
            if (cb_onClick_FF == null)
                cb_onClick_FF = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, float, float>)n_OnClick_FF);
            return cb_onClick_FF;
        }

        /// <summary>
        /// Java onClick(float, float) on a managed subclass reaches the override here with both
        /// floats.
        /// </summary>
        static void n_OnClick_FF(IntPtr jnienv, IntPtr native__this, float p0, float p1)
        {
            global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).OnClick(p0, p1);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/method[@name='onClick' and count(parameter)=2 and parameter[1][@type='float'] and parameter[2][@type='float']]"
        [Register("onClick", "(FF)V", "GetOnClick_FFHandler")]
        public virtual unsafe void OnClick(float p0, float p1)
        {
            // Two float slots for (FF)V. This two-float method is its own Java member and is not
            // the View click-listener callback.
            global::Java.Interop.JniArgumentValue* __a = stackalloc global::Java.Interop.JniArgumentValue[2];
            __a[0] = new global::Java.Interop.JniArgumentValue(p0);
            __a[1] = new global::Java.Interop.JniArgumentValue(p1);
            _members.InstanceMethods.InvokeVirtualVoidMethod("onClick.(FF)V", this, __a);
        }

        /// <summary>
        /// Delegate cache for onPause.
        /// </summary>
        static Delegate cb_onPause;
#pragma warning disable 0169
        static Delegate GetOnPauseHandler()
        {
            if (cb_onPause == null)
                cb_onPause = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_OnPause);
            return cb_onPause;
        }

        /// <summary>
        /// Java onPause on a managed subclass calls the managed override here.
        /// </summary>
        static void n_OnPause(IntPtr jnienv, IntPtr native__this)
        {
            global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).OnPause();
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/method[@name='onPause' and count(parameter)=0]"
        [Register("onPause", "()V", "GetOnPauseHandler")]
        public virtual unsafe void OnPause()
        {
            // Forwards to Java onPause ()V. SurfaceView has no onPause of its own, so this is a
            // method declared by WorldMapView, and nothing here calls it automatically.
            _members.InstanceMethods.InvokeVirtualVoidMethod("onPause.()V", this, null);
        }

        /// <summary>
        /// Delegate cache for onResume.
        /// </summary>
        static Delegate cb_onResume;
#pragma warning disable 0169
        static Delegate GetOnResumeHandler()
        {
            if (cb_onResume == null)
                cb_onResume = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_OnResume);
            return cb_onResume;
        }

        /// <summary>
        /// Java onResume on a managed subclass reaches the override here.
        /// </summary>
        static void n_OnResume(IntPtr jnienv, IntPtr native__this)
        {
            global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).OnResume();
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/method[@name='onResume' and count(parameter)=0]"
        [Register("onResume", "()V", "GetOnResumeHandler")]
        public virtual unsafe void OnResume()
        {
            // Forwards to Java onResume ()V with no arguments; it is the counterpart method to
            // OnPause and is likewise only run when called.
            _members.InstanceMethods.InvokeVirtualVoidMethod("onResume.()V", this, null);
        }

        /// <summary>
        /// Delegate cache for removeCities.
        /// </summary>
        static Delegate cb_removeCities_Ljava_util_List_;
#pragma warning disable 0169
        static Delegate GetRemoveCities_Ljava_util_List_Handler()
        {
            if (cb_removeCities_Ljava_util_List_ == null)
                cb_removeCities_Ljava_util_List_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_RemoveCities_Ljava_util_List_);
            return cb_removeCities_Ljava_util_List_;
        }

        /// <summary>
        /// Java removeCities on a managed subclass: the peer and the list are both looked up
        /// without owning the caller's references, then passed to the override.
        /// </summary>
        static void n_RemoveCities_Ljava_util_List_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Dordario.Casiomap.WorldMapView __this = global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Presents the incoming java.util.List as IList<CityInfo> for the managed override.
            global::System.Collections.Generic.IList<global::Com.Dordario.Casiomap.CityInfo> p0 = global::Android.Runtime.JavaList<global::Com.Dordario.Casiomap.CityInfo>.FromJniHandle(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.RemoveCities(p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/method[@name='removeCities' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;com.dordario.casiomap.CityInfo&gt;']]"
        [Register("removeCities", "(Ljava/util/List;)V", "GetRemoveCities_Ljava_util_List_Handler")]
        public virtual unsafe void RemoveCities(global::System.Collections.Generic.IList<global::Com.Dordario.Casiomap.CityInfo> p0)
        {
            // Makes a java.util.List local reference from the managed list, the sole argument of
            // removeCities (Ljava/util/List;)V.
            IntPtr native_p0 = global::Android.Runtime.JavaList<global::Com.Dordario.Casiomap.CityInfo>.ToLocalJniHandle(p0);
            // As in AddCities, the try/finally guarantees the list reference is deleted even when
            // Java throws.
            try
            {
                global::Java.Interop.JniArgumentValue* __a = stackalloc global::Java.Interop.JniArgumentValue[1];
                __a[0] = new global::Java.Interop.JniArgumentValue(native_p0);
                _members.InstanceMethods.InvokeVirtualVoidMethod("removeCities.(Ljava/util/List;)V", this, __a);
            }
            finally
            {
                // Deleting the local reference only drops this method's handle; the Java method
                // got the list during the call.
                global::Android.Runtime.JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        /// <summary>
        /// Delegate cache for saveScreen; its Func returns bool and takes the string as an IntPtr
        /// reference.
        /// </summary>
        static Delegate cb_saveScreen_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetSaveScreen_Ljava_lang_String_Handler()
        {
            if (cb_saveScreen_Ljava_lang_String_ == null)
                cb_saveScreen_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, bool>)n_SaveScreen_Ljava_lang_String_);
            return cb_saveScreen_Ljava_lang_String_;
        }

        /// <summary>
        /// Java saveScreen on a managed subclass: the Java string is read into a managed string
        /// without taking its reference. The override's boolean then becomes Java's result.
        /// </summary>
        static bool n_SaveScreen_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Dordario.Casiomap.WorldMapView __this = global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            return __this.SaveScreen(p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/method[@name='saveScreen' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register("saveScreen", "(Ljava/lang/String;)Z", "GetSaveScreen_Ljava_lang_String_Handler")]
        public virtual unsafe bool SaveScreen(string p0)
        {
            // Makes a java.lang.String local reference from the managed string for the single
            // argument of (Ljava/lang/String;)Z.
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                global::Java.Interop.JniArgumentValue* __a = stackalloc global::Java.Interop.JniArgumentValue[1];
                __a[0] = new global::Java.Interop.JniArgumentValue(native_p0);
                // Returning from inside try still runs the finally, so the string reference is
                // deleted after the boolean result has been read.
                return _members.InstanceMethods.InvokeVirtualBooleanMethod("saveScreen.(Ljava/lang/String;)Z", this, __a);
            }
            finally
            {
                // Releases the Java string made by NewString on every path.
                global::Android.Runtime.JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        /// <summary>
        /// The three SelectCity overloads differ only by JNI signature. Each has its own delegate
        /// cache and encoded member string, and C# overload resolution chooses which Java overload
        /// runs; this one is (DDF)V.
        /// </summary>
        static Delegate cb_selectCity_DDF;
#pragma warning disable 0169
        static Delegate GetSelectCity_DDFHandler()
        {
            if (cb_selectCity_DDF == null)
                cb_selectCity_DDF = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, double, double, float>)n_SelectCity_DDF);
            return cb_selectCity_DDF;
        }

        /// <summary>
        /// Java selectCity(double, double, float) on a managed subclass reaches the matching
        /// three-argument override.
        /// </summary>
        static void n_SelectCity_DDF(IntPtr jnienv, IntPtr native__this, double p0, double p1, float p2)
        {
            global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).SelectCity(p0, p1, p2);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/method[@name='selectCity' and count(parameter)=3 and parameter[1][@type='double'] and parameter[2][@type='double'] and parameter[3][@type='float']]"
        [Register("selectCity", "(DDF)V", "GetSelectCity_DDFHandler")]
        public virtual unsafe void SelectCity(double p0, double p1, float p2)
        {
            // Three slots, double, double, float, as (DDF)V lists them.
            global::Java.Interop.JniArgumentValue* __a = stackalloc global::Java.Interop.JniArgumentValue[3];
            __a[0] = new global::Java.Interop.JniArgumentValue(p0);
            __a[1] = new global::Java.Interop.JniArgumentValue(p1);
            __a[2] = new global::Java.Interop.JniArgumentValue(p2);
            _members.InstanceMethods.InvokeVirtualVoidMethod("selectCity.(DDF)V", this, __a);
        }

        /// <summary>
        /// Delegate cache for the selectCity(int, float) overload.
        /// </summary>
        static Delegate cb_selectCity_IF;
#pragma warning disable 0169
        static Delegate GetSelectCity_IFHandler()
        {
            if (cb_selectCity_IF == null)
                cb_selectCity_IF = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, int, float>)n_SelectCity_IF);
            return cb_selectCity_IF;
        }

        /// <summary>
        /// Java selectCity(int, float) on a managed subclass comes here and calls the two-argument
        /// override; the other SelectCity overloads are not involved.
        /// </summary>
        static void n_SelectCity_IF(IntPtr jnienv, IntPtr native__this, int p0, float p1)
        {
            global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).SelectCity(p0, p1);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/method[@name='selectCity' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='float']]"
        [Register("selectCity", "(IF)V", "GetSelectCity_IFHandler")]
        public virtual unsafe void SelectCity(int p0, float p1)
        {
            // Two slots for (IF)V: the int first, then the float.
            global::Java.Interop.JniArgumentValue* __a = stackalloc global::Java.Interop.JniArgumentValue[2];
            __a[0] = new global::Java.Interop.JniArgumentValue(p0);
            __a[1] = new global::Java.Interop.JniArgumentValue(p1);
            _members.InstanceMethods.InvokeVirtualVoidMethod("selectCity.(IF)V", this, __a);
        }

        /// <summary>
        /// Delegate cache for the four-argument selectCity overload that includes a string.
        /// </summary>
        static Delegate cb_selectCity_ILjava_lang_String_IF;
#pragma warning disable 0169
        static Delegate GetSelectCity_ILjava_lang_String_IFHandler()
        {
            if (cb_selectCity_ILjava_lang_String_IF == null)
                cb_selectCity_ILjava_lang_String_IF = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, int, IntPtr, int, float>)n_SelectCity_ILjava_lang_String_IF);
            return cb_selectCity_ILjava_lang_String_IF;
        }

        /// <summary>
        /// native_p1 is the Java string in the second position. It is converted to a managed
        /// string, while the int and float values pass straight through to the four-argument
        /// override.
        /// </summary>
        static void n_SelectCity_ILjava_lang_String_IF(IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, int p2, float p3)
        {
            global::Com.Dordario.Casiomap.WorldMapView __this = global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p1 = JNIEnv.GetString(native_p1, JniHandleOwnership.DoNotTransfer);
            __this.SelectCity(p0, p1, p2, p3);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/method[@name='selectCity' and count(parameter)=4 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='int'] and parameter[4][@type='float']]"
        [Register("selectCity", "(ILjava/lang/String;IF)V", "GetSelectCity_ILjava_lang_String_IFHandler")]
        public virtual unsafe void SelectCity(int p0, string p1, int p2, float p3)
        {
            // Creates the Java string for the second argument; it is released in the finally
            // below.
            IntPtr native_p1 = JNIEnv.NewString(p1);
            try
            {
                // Four slots follow (ILjava/lang/String;IF)V: an int, the string handle made
                // above, another int, then a float.
                global::Java.Interop.JniArgumentValue* __a = stackalloc global::Java.Interop.JniArgumentValue[4];
                __a[0] = new global::Java.Interop.JniArgumentValue(p0);
                __a[1] = new global::Java.Interop.JniArgumentValue(native_p1);
                __a[2] = new global::Java.Interop.JniArgumentValue(p2);
                __a[3] = new global::Java.Interop.JniArgumentValue(p3);
                _members.InstanceMethods.InvokeVirtualVoidMethod("selectCity.(ILjava/lang/String;IF)V", this, __a);
            }
            finally
            {
                // Deletes the Java string whether the call succeeded or threw.
                global::Android.Runtime.JNIEnv.DeleteLocalRef(native_p1);
            }
        }

        /// <summary>
        /// Delegate cache for setCityVisible(boolean).
        /// </summary>
        static Delegate cb_setCityVisible_Z;
#pragma warning disable 0169
        static Delegate GetSetCityVisible_ZHandler()
        {
            if (cb_setCityVisible_Z == null)
                cb_setCityVisible_Z = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, bool>)n_SetCityVisible_Z);
            return cb_setCityVisible_Z;
        }

        /// <summary>
        /// Java setCityVisible on a managed subclass passes the boolean to the override unchanged.
        /// </summary>
        static void n_SetCityVisible_Z(IntPtr jnienv, IntPtr native__this, bool p0)
        {
            global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).SetCityVisible(p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/method[@name='setCityVisible' and count(parameter)=1 and parameter[1][@type='boolean']]"
        [Register("setCityVisible", "(Z)V", "GetSetCityVisible_ZHandler")]
        public virtual unsafe void SetCityVisible(bool p0)
        {
            // One boolean slot for (Z)V. The getter IsOtherCitiesVisible calls a differently named
            // Java method, isOtherCitiesVisible, so the two are not bound as one property.
            global::Java.Interop.JniArgumentValue* __a = stackalloc global::Java.Interop.JniArgumentValue[1];
            __a[0] = new global::Java.Interop.JniArgumentValue(p0);
            _members.InstanceMethods.InvokeVirtualVoidMethod("setCityVisible.(Z)V", this, __a);
        }

        /// <summary>
        /// Delegate cache for setCurrentLocationMarker(Bitmap, float).
        /// </summary>
        static Delegate cb_setCurrentLocationMarker_Landroid_graphics_Bitmap_F;
#pragma warning disable 0169
        static Delegate GetSetCurrentLocationMarker_Landroid_graphics_Bitmap_FHandler()
        {
            if (cb_setCurrentLocationMarker_Landroid_graphics_Bitmap_F == null)
                cb_setCurrentLocationMarker_Landroid_graphics_Bitmap_F = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, float>)n_SetCurrentLocationMarker_Landroid_graphics_Bitmap_F);
            return cb_setCurrentLocationMarker_Landroid_graphics_Bitmap_F;
        }

        /// <summary>
        /// Java setCurrentLocationMarker on a managed subclass: the Bitmap handle is wrapped
        /// without taking ownership, and the float is passed through.
        /// </summary>
        static void n_SetCurrentLocationMarker_Landroid_graphics_Bitmap_F(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, float p1)
        {
            global::Com.Dordario.Casiomap.WorldMapView __this = global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Android.Graphics.Bitmap p0 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap>(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.SetCurrentLocationMarker(p0, p1);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/method[@name='setCurrentLocationMarker' and count(parameter)=2 and parameter[1][@type='android.graphics.Bitmap'] and parameter[2][@type='float']]"
        [Register("setCurrentLocationMarker", "(Landroid/graphics/Bitmap;F)V", "GetSetCurrentLocationMarker_Landroid_graphics_Bitmap_FHandler")]
        public virtual unsafe void SetCurrentLocationMarker(global::Android.Graphics.Bitmap p0, float p1)
        {
            // A null bitmap is sent as a zero handle, Java null. No new reference is made here, so
            // nothing needs deleting afterwards, unlike the list and string methods.
            global::Java.Interop.JniArgumentValue* __a = stackalloc global::Java.Interop.JniArgumentValue[2];
            __a[0] = new global::Java.Interop.JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
            __a[1] = new global::Java.Interop.JniArgumentValue(p1);
            _members.InstanceMethods.InvokeVirtualVoidMethod("setCurrentLocationMarker.(Landroid/graphics/Bitmap;F)V", this, __a);
        }

        /// <summary>
        /// Delegate cache for setHighlightTimezone(boolean, boolean).
        /// </summary>
        static Delegate cb_setHighlightTimezone_ZZ;
#pragma warning disable 0169
        static Delegate GetSetHighlightTimezone_ZZHandler()
        {
            if (cb_setHighlightTimezone_ZZ == null)
                cb_setHighlightTimezone_ZZ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, bool, bool>)n_SetHighlightTimezone_ZZ);
            return cb_setHighlightTimezone_ZZ;
        }

        /// <summary>
        /// Java setHighlightTimezone on a managed subclass passes both booleans to the override in
        /// order.
        /// </summary>
        static void n_SetHighlightTimezone_ZZ(IntPtr jnienv, IntPtr native__this, bool p0, bool p1)
        {
            global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).SetHighlightTimezone(p0, p1);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/method[@name='setHighlightTimezone' and count(parameter)=2 and parameter[1][@type='boolean'] and parameter[2][@type='boolean']]"
        [Register("setHighlightTimezone", "(ZZ)V", "GetSetHighlightTimezone_ZZHandler")]
        public virtual unsafe void SetHighlightTimezone(bool p0, bool p1)
        {
            // Two boolean slots in the order of (ZZ)V.
            global::Java.Interop.JniArgumentValue* __a = stackalloc global::Java.Interop.JniArgumentValue[2];
            __a[0] = new global::Java.Interop.JniArgumentValue(p0);
            __a[1] = new global::Java.Interop.JniArgumentValue(p1);
            _members.InstanceMethods.InvokeVirtualVoidMethod("setHighlightTimezone.(ZZ)V", this, __a);
        }

        /// <summary>
        /// Delegate cache for setMarker(Bitmap, float).
        /// </summary>
        static Delegate cb_setMarker_Landroid_graphics_Bitmap_F;
#pragma warning disable 0169
        static Delegate GetSetMarker_Landroid_graphics_Bitmap_FHandler()
        {
            if (cb_setMarker_Landroid_graphics_Bitmap_F == null)
                cb_setMarker_Landroid_graphics_Bitmap_F = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, float>)n_SetMarker_Landroid_graphics_Bitmap_F);
            return cb_setMarker_Landroid_graphics_Bitmap_F;
        }

        /// <summary>
        /// Java setMarker on a managed subclass: the bitmap is wrapped without ownership and the
        /// float passed along.
        /// </summary>
        static void n_SetMarker_Landroid_graphics_Bitmap_F(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, float p1)
        {
            global::Com.Dordario.Casiomap.WorldMapView __this = global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Android.Graphics.Bitmap p0 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap>(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.SetMarker(p0, p1);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/method[@name='setMarker' and count(parameter)=2 and parameter[1][@type='android.graphics.Bitmap'] and parameter[2][@type='float']]"
        [Register("setMarker", "(Landroid/graphics/Bitmap;F)V", "GetSetMarker_Landroid_graphics_Bitmap_FHandler")]
        public virtual unsafe void SetMarker(global::Android.Graphics.Bitmap p0, float p1)
        {
            // Slot 0 holds the bitmap's existing handle or zero for null, and slot 1 holds the
            // float, per (Landroid/graphics/Bitmap;F)V.
            global::Java.Interop.JniArgumentValue* __a = stackalloc global::Java.Interop.JniArgumentValue[2];
            __a[0] = new global::Java.Interop.JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
            __a[1] = new global::Java.Interop.JniArgumentValue(p1);
            _members.InstanceMethods.InvokeVirtualVoidMethod("setMarker.(Landroid/graphics/Bitmap;F)V", this, __a);
        }

        /// <summary>
        /// Delegate cache for setOnMapCancelListener.
        /// </summary>
        static Delegate cb_setOnMapCancelListener_Lcom_dordario_casiomap_WorldMapView_OnMapCancelListener_;
#pragma warning disable 0169
        static Delegate GetSetOnMapCancelListener_Lcom_dordario_casiomap_WorldMapView_OnMapCancelListener_Handler()
        {
            if (cb_setOnMapCancelListener_Lcom_dordario_casiomap_WorldMapView_OnMapCancelListener_ == null)
                cb_setOnMapCancelListener_Lcom_dordario_casiomap_WorldMapView_OnMapCancelListener_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_SetOnMapCancelListener_Lcom_dordario_casiomap_WorldMapView_OnMapCancelListener_);
            return cb_setOnMapCancelListener_Lcom_dordario_casiomap_WorldMapView_OnMapCancelListener_;
        }

        /// <summary>
        /// The listener handle is resolved to whatever managed object implements
        /// IOnMapCancelListener. That is an IOnMapCancelListenerInvoker when the listener is a
        /// plain Java object without a managed peer.
        /// </summary>
        static void n_SetOnMapCancelListener_Lcom_dordario_casiomap_WorldMapView_OnMapCancelListener_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Dordario.Casiomap.WorldMapView __this = global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Com.Dordario.Casiomap.WorldMapView.IOnMapCancelListener p0 = global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView.IOnMapCancelListener>(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.SetOnMapCancelListener(p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/method[@name='setOnMapCancelListener' and count(parameter)=1 and parameter[1][@type='com.dordario.casiomap.WorldMapView.OnMapCancelListener']]"
        [Register("setOnMapCancelListener", "(Lcom/dordario/casiomap/WorldMapView$OnMapCancelListener;)V", "GetSetOnMapCancelListener_Lcom_dordario_casiomap_WorldMapView_OnMapCancelListener_Handler")]
        public virtual unsafe void SetOnMapCancelListener(global::Com.Dordario.Casiomap.WorldMapView.IOnMapCancelListener p0)
        {
            // The listener's own handle is passed; for a managed implementation, this is the
            // handle of its Java peer. The MapCancel event calls this with its implementor when
            // the first handler is added, and with null after the last one is removed.
            global::Java.Interop.JniArgumentValue* __a = stackalloc global::Java.Interop.JniArgumentValue[1];
            __a[0] = new global::Java.Interop.JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
            _members.InstanceMethods.InvokeVirtualVoidMethod("setOnMapCancelListener.(Lcom/dordario/casiomap/WorldMapView$OnMapCancelListener;)V", this, __a);
        }

        /// <summary>
        /// Delegate cache for setOnMapFinishListener.
        /// </summary>
        static Delegate cb_setOnMapFinishListener_Lcom_dordario_casiomap_WorldMapView_OnMapFinishListener_;
#pragma warning disable 0169
        static Delegate GetSetOnMapFinishListener_Lcom_dordario_casiomap_WorldMapView_OnMapFinishListener_Handler()
        {
            if (cb_setOnMapFinishListener_Lcom_dordario_casiomap_WorldMapView_OnMapFinishListener_ == null)
                cb_setOnMapFinishListener_Lcom_dordario_casiomap_WorldMapView_OnMapFinishListener_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_SetOnMapFinishListener_Lcom_dordario_casiomap_WorldMapView_OnMapFinishListener_);
            return cb_setOnMapFinishListener_Lcom_dordario_casiomap_WorldMapView_OnMapFinishListener_;
        }

        /// <summary>
        /// Java setOnMapFinishListener on a managed subclass: a Java listener without a managed
        /// peer is wrapped by IOnMapFinishListenerInvoker.
        /// </summary>
        static void n_SetOnMapFinishListener_Lcom_dordario_casiomap_WorldMapView_OnMapFinishListener_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Dordario.Casiomap.WorldMapView __this = global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Com.Dordario.Casiomap.WorldMapView.IOnMapFinishListener p0 = global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView.IOnMapFinishListener>(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.SetOnMapFinishListener(p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/method[@name='setOnMapFinishListener' and count(parameter)=1 and parameter[1][@type='com.dordario.casiomap.WorldMapView.OnMapFinishListener']]"
        [Register("setOnMapFinishListener", "(Lcom/dordario/casiomap/WorldMapView$OnMapFinishListener;)V", "GetSetOnMapFinishListener_Lcom_dordario_casiomap_WorldMapView_OnMapFinishListener_Handler")]
        public virtual unsafe void SetOnMapFinishListener(global::Com.Dordario.Casiomap.WorldMapView.IOnMapFinishListener p0)
        {
            // Passes the listener handle or Java null. The MapFinish event installs and clears its
            // implementor through this method.
            global::Java.Interop.JniArgumentValue* __a = stackalloc global::Java.Interop.JniArgumentValue[1];
            __a[0] = new global::Java.Interop.JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
            _members.InstanceMethods.InvokeVirtualVoidMethod("setOnMapFinishListener.(Lcom/dordario/casiomap/WorldMapView$OnMapFinishListener;)V", this, __a);
        }

        /// <summary>
        /// Delegate cache for setOnMapGestureEventListener.
        /// </summary>
        static Delegate cb_setOnMapGestureEventListener_Lcom_dordario_casiomap_WorldMapView_OnMapGestureEventListener_;
#pragma warning disable 0169
        static Delegate GetSetOnMapGestureEventListener_Lcom_dordario_casiomap_WorldMapView_OnMapGestureEventListener_Handler()
        {
            if (cb_setOnMapGestureEventListener_Lcom_dordario_casiomap_WorldMapView_OnMapGestureEventListener_ == null)
                cb_setOnMapGestureEventListener_Lcom_dordario_casiomap_WorldMapView_OnMapGestureEventListener_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_SetOnMapGestureEventListener_Lcom_dordario_casiomap_WorldMapView_OnMapGestureEventListener_);
            return cb_setOnMapGestureEventListener_Lcom_dordario_casiomap_WorldMapView_OnMapGestureEventListener_;
        }

        /// <summary>
        /// Java setOnMapGestureEventListener on a managed subclass: the listener is wrapped as
        /// IOnMapGestureEventListener without taking the caller's reference.
        /// </summary>
        static void n_SetOnMapGestureEventListener_Lcom_dordario_casiomap_WorldMapView_OnMapGestureEventListener_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Dordario.Casiomap.WorldMapView __this = global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Com.Dordario.Casiomap.WorldMapView.IOnMapGestureEventListener p0 = global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView.IOnMapGestureEventListener>(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.SetOnMapGestureEventListener(p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/method[@name='setOnMapGestureEventListener' and count(parameter)=1 and parameter[1][@type='com.dordario.casiomap.WorldMapView.OnMapGestureEventListener']]"
        [Register("setOnMapGestureEventListener", "(Lcom/dordario/casiomap/WorldMapView$OnMapGestureEventListener;)V", "GetSetOnMapGestureEventListener_Lcom_dordario_casiomap_WorldMapView_OnMapGestureEventListener_Handler")]
        public virtual unsafe void SetOnMapGestureEventListener(global::Com.Dordario.Casiomap.WorldMapView.IOnMapGestureEventListener p0)
        {
            // Tapped, Scaled and Dragged all install their one shared implementor through this
            // method, and clear it with null once none of the three has a handler.
            global::Java.Interop.JniArgumentValue* __a = stackalloc global::Java.Interop.JniArgumentValue[1];
            __a[0] = new global::Java.Interop.JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
            _members.InstanceMethods.InvokeVirtualVoidMethod("setOnMapGestureEventListener.(Lcom/dordario/casiomap/WorldMapView$OnMapGestureEventListener;)V", this, __a);
        }

        /// <summary>
        /// Delegate cache for setOnMapStartListener.
        /// </summary>
        static Delegate cb_setOnMapStartListener_Lcom_dordario_casiomap_WorldMapView_OnMapStartListener_;
#pragma warning disable 0169
        static Delegate GetSetOnMapStartListener_Lcom_dordario_casiomap_WorldMapView_OnMapStartListener_Handler()
        {
            if (cb_setOnMapStartListener_Lcom_dordario_casiomap_WorldMapView_OnMapStartListener_ == null)
                cb_setOnMapStartListener_Lcom_dordario_casiomap_WorldMapView_OnMapStartListener_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_SetOnMapStartListener_Lcom_dordario_casiomap_WorldMapView_OnMapStartListener_);
            return cb_setOnMapStartListener_Lcom_dordario_casiomap_WorldMapView_OnMapStartListener_;
        }

        /// <summary>
        /// Java setOnMapStartListener on a managed subclass: the listener arrives as
        /// IOnMapStartListener, wrapped by an Invoker if it has no managed peer.
        /// </summary>
        static void n_SetOnMapStartListener_Lcom_dordario_casiomap_WorldMapView_OnMapStartListener_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Dordario.Casiomap.WorldMapView __this = global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Com.Dordario.Casiomap.WorldMapView.IOnMapStartListener p0 = global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView.IOnMapStartListener>(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.SetOnMapStartListener(p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/method[@name='setOnMapStartListener' and count(parameter)=1 and parameter[1][@type='com.dordario.casiomap.WorldMapView.OnMapStartListener']]"
        [Register("setOnMapStartListener", "(Lcom/dordario/casiomap/WorldMapView$OnMapStartListener;)V", "GetSetOnMapStartListener_Lcom_dordario_casiomap_WorldMapView_OnMapStartListener_Handler")]
        public virtual unsafe void SetOnMapStartListener(global::Com.Dordario.Casiomap.WorldMapView.IOnMapStartListener p0)
        {
            // Passes the listener handle or Java null. The MapStart event calls this the first
            // time a handler is added.
            global::Java.Interop.JniArgumentValue* __a = stackalloc global::Java.Interop.JniArgumentValue[1];
            __a[0] = new global::Java.Interop.JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
            _members.InstanceMethods.InvokeVirtualVoidMethod("setOnMapStartListener.(Lcom/dordario/casiomap/WorldMapView$OnMapStartListener;)V", this, __a);
        }

        /// <summary>
        /// Delegate cache for setPointMarker(Bitmap, float).
        /// </summary>
        static Delegate cb_setPointMarker_Landroid_graphics_Bitmap_F;
#pragma warning disable 0169
        static Delegate GetSetPointMarker_Landroid_graphics_Bitmap_FHandler()
        {
            if (cb_setPointMarker_Landroid_graphics_Bitmap_F == null)
                cb_setPointMarker_Landroid_graphics_Bitmap_F = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, float>)n_SetPointMarker_Landroid_graphics_Bitmap_F);
            return cb_setPointMarker_Landroid_graphics_Bitmap_F;
        }

        /// <summary>
        /// Java setPointMarker on a managed subclass forwards the wrapped bitmap and the float to
        /// the override.
        /// </summary>
        static void n_SetPointMarker_Landroid_graphics_Bitmap_F(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, float p1)
        {
            global::Com.Dordario.Casiomap.WorldMapView __this = global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Android.Graphics.Bitmap p0 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap>(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.SetPointMarker(p0, p1);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/method[@name='setPointMarker' and count(parameter)=2 and parameter[1][@type='android.graphics.Bitmap'] and parameter[2][@type='float']]"
        [Register("setPointMarker", "(Landroid/graphics/Bitmap;F)V", "GetSetPointMarker_Landroid_graphics_Bitmap_FHandler")]
        public virtual unsafe void SetPointMarker(global::Android.Graphics.Bitmap p0, float p1)
        {
            // Bitmap handle then float, matching (Landroid/graphics/Bitmap;F)V; the PointMarker
            // getter reads through getPointMarker.
            global::Java.Interop.JniArgumentValue* __a = stackalloc global::Java.Interop.JniArgumentValue[2];
            __a[0] = new global::Java.Interop.JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
            __a[1] = new global::Java.Interop.JniArgumentValue(p1);
            _members.InstanceMethods.InvokeVirtualVoidMethod("setPointMarker.(Landroid/graphics/Bitmap;F)V", this, __a);
        }

        /// <summary>
        /// Delegate cache for setPointNameIcon, which takes a bitmap and two floats.
        /// </summary>
        static Delegate cb_setPointNameIcon_Landroid_graphics_Bitmap_FF;
#pragma warning disable 0169
        static Delegate GetSetPointNameIcon_Landroid_graphics_Bitmap_FFHandler()
        {
            if (cb_setPointNameIcon_Landroid_graphics_Bitmap_FF == null)
                cb_setPointNameIcon_Landroid_graphics_Bitmap_FF = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, float, float>)n_SetPointNameIcon_Landroid_graphics_Bitmap_FF);
            return cb_setPointNameIcon_Landroid_graphics_Bitmap_FF;
        }

        /// <summary>
        /// Java setPointNameIcon on a managed subclass passes the wrapped bitmap and both floats to
        /// the override.
        /// </summary>
        static void n_SetPointNameIcon_Landroid_graphics_Bitmap_FF(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, float p1, float p2)
        {
            global::Com.Dordario.Casiomap.WorldMapView __this = global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Android.Graphics.Bitmap p0 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap>(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.SetPointNameIcon(p0, p1, p2);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/method[@name='setPointNameIcon' and count(parameter)=3 and parameter[1][@type='android.graphics.Bitmap'] and parameter[2][@type='float'] and parameter[3][@type='float']]"
        [Register("setPointNameIcon", "(Landroid/graphics/Bitmap;FF)V", "GetSetPointNameIcon_Landroid_graphics_Bitmap_FFHandler")]
        public virtual unsafe void SetPointNameIcon(global::Android.Graphics.Bitmap p0, float p1, float p2)
        {
            // Three slots: the bitmap handle, then two floats, as (Landroid/graphics/Bitmap;FF)V
            // requires.
            global::Java.Interop.JniArgumentValue* __a = stackalloc global::Java.Interop.JniArgumentValue[3];
            __a[0] = new global::Java.Interop.JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
            __a[1] = new global::Java.Interop.JniArgumentValue(p1);
            __a[2] = new global::Java.Interop.JniArgumentValue(p2);
            _members.InstanceMethods.InvokeVirtualVoidMethod("setPointNameIcon.(Landroid/graphics/Bitmap;FF)V", this, __a);
        }

        /// <summary>
        /// Delegate cache for setSelectedMarker(Bitmap, float).
        /// </summary>
        static Delegate cb_setSelectedMarker_Landroid_graphics_Bitmap_F;
#pragma warning disable 0169
        static Delegate GetSetSelectedMarker_Landroid_graphics_Bitmap_FHandler()
        {
            if (cb_setSelectedMarker_Landroid_graphics_Bitmap_F == null)
                cb_setSelectedMarker_Landroid_graphics_Bitmap_F = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, float>)n_SetSelectedMarker_Landroid_graphics_Bitmap_F);
            return cb_setSelectedMarker_Landroid_graphics_Bitmap_F;
        }

        /// <summary>
        /// Java setSelectedMarker on a managed subclass forwards to the override with the bitmap
        /// wrapped without ownership.
        /// </summary>
        static void n_SetSelectedMarker_Landroid_graphics_Bitmap_F(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, float p1)
        {
            global::Com.Dordario.Casiomap.WorldMapView __this = global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Android.Graphics.Bitmap p0 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap>(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.SetSelectedMarker(p0, p1);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/method[@name='setSelectedMarker' and count(parameter)=2 and parameter[1][@type='android.graphics.Bitmap'] and parameter[2][@type='float']]"
        [Register("setSelectedMarker", "(Landroid/graphics/Bitmap;F)V", "GetSetSelectedMarker_Landroid_graphics_Bitmap_FHandler")]
        public virtual unsafe void SetSelectedMarker(global::Android.Graphics.Bitmap p0, float p1)
        {
            // Bitmap handle or zero, then the float. No getter for this marker is bound.
            global::Java.Interop.JniArgumentValue* __a = stackalloc global::Java.Interop.JniArgumentValue[2];
            __a[0] = new global::Java.Interop.JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
            __a[1] = new global::Java.Interop.JniArgumentValue(p1);
            _members.InstanceMethods.InvokeVirtualVoidMethod("setSelectedMarker.(Landroid/graphics/Bitmap;F)V", this, __a);
        }

        /// <summary>
        /// Delegate cache for setTouchable(boolean).
        /// </summary>
        static Delegate cb_setTouchable_Z;
#pragma warning disable 0169
        static Delegate GetSetTouchable_ZHandler()
        {
            if (cb_setTouchable_Z == null)
                cb_setTouchable_Z = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, bool>)n_SetTouchable_Z);
            return cb_setTouchable_Z;
        }

        /// <summary>
        /// Java setTouchable on a managed subclass passes the boolean to the override.
        /// </summary>
        static void n_SetTouchable_Z(IntPtr jnienv, IntPtr native__this, bool p0)
        {
            global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).SetTouchable(p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/method[@name='setTouchable' and count(parameter)=1 and parameter[1][@type='boolean']]"
        [Register("setTouchable", "(Z)V", "GetSetTouchable_ZHandler")]
        public virtual unsafe void SetTouchable(bool p0)
        {
            // One boolean slot for (Z)V.
            global::Java.Interop.JniArgumentValue* __a = stackalloc global::Java.Interop.JniArgumentValue[1];
            __a[0] = new global::Java.Interop.JniArgumentValue(p0);
            _members.InstanceMethods.InvokeVirtualVoidMethod("setTouchable.(Z)V", this, __a);
        }

        /// <summary>
        /// Delegate cache for setUnfocusedCityMarker(Bitmap, float).
        /// </summary>
        static Delegate cb_setUnfocusedCityMarker_Landroid_graphics_Bitmap_F;
#pragma warning disable 0169
        static Delegate GetSetUnfocusedCityMarker_Landroid_graphics_Bitmap_FHandler()
        {
            if (cb_setUnfocusedCityMarker_Landroid_graphics_Bitmap_F == null)
                cb_setUnfocusedCityMarker_Landroid_graphics_Bitmap_F = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, float>)n_SetUnfocusedCityMarker_Landroid_graphics_Bitmap_F);
            return cb_setUnfocusedCityMarker_Landroid_graphics_Bitmap_F;
        }

        /// <summary>
        /// Java setUnfocusedCityMarker on a managed subclass forwards the wrapped bitmap and the
        /// float.
        /// </summary>
        static void n_SetUnfocusedCityMarker_Landroid_graphics_Bitmap_F(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, float p1)
        {
            global::Com.Dordario.Casiomap.WorldMapView __this = global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Android.Graphics.Bitmap p0 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap>(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.SetUnfocusedCityMarker(p0, p1);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/method[@name='setUnfocusedCityMarker' and count(parameter)=2 and parameter[1][@type='android.graphics.Bitmap'] and parameter[2][@type='float']]"
        [Register("setUnfocusedCityMarker", "(Landroid/graphics/Bitmap;F)V", "GetSetUnfocusedCityMarker_Landroid_graphics_Bitmap_FHandler")]
        public virtual unsafe void SetUnfocusedCityMarker(global::Android.Graphics.Bitmap p0, float p1)
        {
            // Bitmap handle or zero, then the float, per (Landroid/graphics/Bitmap;F)V.
            global::Java.Interop.JniArgumentValue* __a = stackalloc global::Java.Interop.JniArgumentValue[2];
            __a[0] = new global::Java.Interop.JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
            __a[1] = new global::Java.Interop.JniArgumentValue(p1);
            _members.InstanceMethods.InvokeVirtualVoidMethod("setUnfocusedCityMarker.(Landroid/graphics/Bitmap;F)V", this, __a);
        }

        /// <summary>
        /// Delegate cache for setViewParams.
        /// </summary>
        static Delegate cb_setViewParams_Lcom_dordario_casiomap_WorldMapView_ViewParams_;
#pragma warning disable 0169
        static Delegate GetSetViewParams_Lcom_dordario_casiomap_WorldMapView_ViewParams_Handler()
        {
            if (cb_setViewParams_Lcom_dordario_casiomap_WorldMapView_ViewParams_ == null)
                cb_setViewParams_Lcom_dordario_casiomap_WorldMapView_ViewParams_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_SetViewParams_Lcom_dordario_casiomap_WorldMapView_ViewParams_);
            return cb_setViewParams_Lcom_dordario_casiomap_WorldMapView_ViewParams_;
        }

        /// <summary>
        /// Java setViewParams on a managed subclass: the ViewParams handle is wrapped without
        /// ownership and passed to the override.
        /// </summary>
        static void n_SetViewParams_Lcom_dordario_casiomap_WorldMapView_ViewParams_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Dordario.Casiomap.WorldMapView __this = global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Com.Dordario.Casiomap.WorldMapView.ViewParams p0 = global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView.ViewParams>(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.SetViewParams(p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/method[@name='setViewParams' and count(parameter)=1 and parameter[1][@type='com.dordario.casiomap.WorldMapView.ViewParams']]"
        [Register("setViewParams", "(Lcom/dordario/casiomap/WorldMapView$ViewParams;)V", "GetSetViewParams_Lcom_dordario_casiomap_WorldMapView_ViewParams_Handler")]
        public virtual unsafe void SetViewParams(global::Com.Dordario.Casiomap.WorldMapView.ViewParams p0)
        {
            // The ViewParams wrapper's own handle is passed, so Java receives the very object the
            // wrapper points to and not a copy made here; a null argument becomes Java null.
            global::Java.Interop.JniArgumentValue* __a = stackalloc global::Java.Interop.JniArgumentValue[1];
            __a[0] = new global::Java.Interop.JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
            _members.InstanceMethods.InvokeVirtualVoidMethod("setViewParams.(Lcom/dordario/casiomap/WorldMapView$ViewParams;)V", this, __a);
        }

        /// <summary>
        /// Delegate cache for startMapView, which takes a java.util.List of CityInfo.
        /// </summary>
        static Delegate cb_startMapView_Ljava_util_List_;
#pragma warning disable 0169
        static Delegate GetStartMapView_Ljava_util_List_Handler()
        {
            if (cb_startMapView_Ljava_util_List_ == null)
                cb_startMapView_Ljava_util_List_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_StartMapView_Ljava_util_List_);
            return cb_startMapView_Ljava_util_List_;
        }

        /// <summary>
        /// Java startMapView on a managed subclass: the list is presented as IList&lt;CityInfo&gt;
        /// and handed to the override.
        /// </summary>
        static void n_StartMapView_Ljava_util_List_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Dordario.Casiomap.WorldMapView __this = global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::System.Collections.Generic.IList<global::Com.Dordario.Casiomap.CityInfo> p0 = global::Android.Runtime.JavaList<global::Com.Dordario.Casiomap.CityInfo>.FromJniHandle(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.StartMapView(p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/method[@name='startMapView' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;com.dordario.casiomap.CityInfo&gt;']]"
        [Register("startMapView", "(Ljava/util/List;)V", "GetStartMapView_Ljava_util_List_Handler")]
        public virtual unsafe void StartMapView(global::System.Collections.Generic.IList<global::Com.Dordario.Casiomap.CityInfo> p0)
        {
            // Converts the managed list to a java.util.List local reference for startMapView
            // (Ljava/util/List;)V.
            IntPtr native_p0 = global::Android.Runtime.JavaList<global::Com.Dordario.Casiomap.CityInfo>.ToLocalJniHandle(p0);
            // The try/finally releases the list reference even if starting the map throws in Java.
            try
            {
                global::Java.Interop.JniArgumentValue* __a = stackalloc global::Java.Interop.JniArgumentValue[1];
                __a[0] = new global::Java.Interop.JniArgumentValue(native_p0);
                _members.InstanceMethods.InvokeVirtualVoidMethod("startMapView.(Ljava/util/List;)V", this, __a);
            }
            finally
            {
                // Frees this method's list reference after the call.
                global::Android.Runtime.JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        // Metadata.xml XPath class reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/class[@name='ViewParams']"
        [global::Android.Runtime.Register("com/dordario/casiomap/WorldMapView$ViewParams", DoNotGenerateAcw=true)]
        public class ViewParams : global::Java.Lang.Object
        {
            /// <summary>
            /// Each ViewParams property maps one Java instance field. Reads and writes go straight
            /// to the Java object through JNI field access with no managed copy, so a change is
            /// visible to Java at once and nothing else runs.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "XA1801:MarkMemberSerializable", Justification = "Java fields are not valid serializable members")]
            [global::Android.Runtime.Register("mBackgroundColor")]
            public int MBackgroundColor
            {
                get
                {
                    // "mBackgroundColor.I" names the field and its JNI type, int; the value passes
                    // through unchanged as an Int32.
                    return _members.InstanceFields.GetInt32Value("mBackgroundColor.I", this);
                }
                set
                {
                    // Writes the int into this instance's Java field; only the field changes, as
                    // no Java method is called.
                    _members.InstanceFields.SetValue("mBackgroundColor.I", this, value);
                }
            }

            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "XA1801:MarkMemberSerializable", Justification = "Java fields are not valid serializable members")]
            [global::Android.Runtime.Register("mCityNameBaseColor")]
            public int MCityNameBaseColor
            {
                get
                {
                    // Reads the int field mCityNameBaseColor of this ViewParams object.
                    return _members.InstanceFields.GetInt32Value("mCityNameBaseColor.I", this);
                }
                set
                {
                    _members.InstanceFields.SetValue("mCityNameBaseColor.I", this, value);
                }
            }

            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "XA1801:MarkMemberSerializable", Justification = "Java fields are not valid serializable members")]
            [global::Android.Runtime.Register("mCityNameColor")]
            public int MCityNameColor
            {
                get
                {
                    // Reads the int field mCityNameColor; a write through the setter below changes
                    // only this one Java object.
                    return _members.InstanceFields.GetInt32Value("mCityNameColor.I", this);
                }
                set
                {
                    _members.InstanceFields.SetValue("mCityNameColor.I", this, value);
                }
            }

            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "XA1801:MarkMemberSerializable", Justification = "Java fields are not valid serializable members")]
            [global::Android.Runtime.Register("mCityNameMargin")]
            public float MCityNameMargin
            {
                get
                {
                    return _members.InstanceFields.GetSingleValue("mCityNameMargin.F", this);
                }
                set
                {
                    // Stores the float into mCityNameMargin; the F code must match the Java
                    // field's declared type, or the field lookup fails.
                    _members.InstanceFields.SetValue("mCityNameMargin.F", this, value);
                }
            }

            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "XA1801:MarkMemberSerializable", Justification = "Java fields are not valid serializable members")]
            [global::Android.Runtime.Register("mCityNameTextSize")]
            public float MCityNameTextSize
            {
                get
                {
                    // Reads the float field mCityNameTextSize directly from Java.
                    return _members.InstanceFields.GetSingleValue("mCityNameTextSize.F", this);
                }
                set
                {
                    _members.InstanceFields.SetValue("mCityNameTextSize.F", this, value);
                }
            }

            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "XA1801:MarkMemberSerializable", Justification = "Java fields are not valid serializable members")]
            [global::Android.Runtime.Register("mCityNameTypeface")]
            public global::Android.Graphics.Typeface MCityNameTypeface
            {
                get
                {
                    // Object fields come back as local references. GetObject adopts the reference
                    // and yields null when the field holds null.
                    return global::Java.Lang.Object.GetObject<global::Android.Graphics.Typeface>(_members.InstanceFields.GetObjectValue("mCityNameTypeface.Landroid/graphics/Typeface;", this).Handle, JniHandleOwnership.TransferLocalRef);
                }
                set
                {
                    // Object writes need a reference: ToLocalJniHandle makes a local one for the
                    // Typeface, and SetValue stores it into the field.
                    IntPtr native_value = JNIEnv.ToLocalJniHandle(value);
                    try {
                        // JniObjectReference wraps the raw handle in the type the field setter
                        // takes for object values.
                        _members.InstanceFields.SetValue("mCityNameTypeface.Landroid/graphics/Typeface;", this, new JniObjectReference(native_value));
                    } finally {
                        // Deleting the local handle does not clear the field; the Java object
                        // stays referenced by the field itself.
                        JNIEnv.DeleteLocalRef(native_value);
                    }
                }
            }

            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "XA1801:MarkMemberSerializable", Justification = "Java fields are not valid serializable members")]
            [global::Android.Runtime.Register("mDotCityColor")]
            public int MDotCityColor
            {
                get
                {
                    return _members.InstanceFields.GetInt32Value("mDotCityColor.I", this);
                }
                set
                {
                    _members.InstanceFields.SetValue("mDotCityColor.I", this, value);
                }
            }

            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "XA1801:MarkMemberSerializable", Justification = "Java fields are not valid serializable members")]
            [global::Android.Runtime.Register("mDotGroundColor")]
            public int MDotGroundColor
            {
                get
                {
                    // Int field mDotGroundColor of this ViewParams instance.
                    return _members.InstanceFields.GetInt32Value("mDotGroundColor.I", this);
                }
                set
                {
                    _members.InstanceFields.SetValue("mDotGroundColor.I", this, value);
                }
            }

            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "XA1801:MarkMemberSerializable", Justification = "Java fields are not valid serializable members")]
            [global::Android.Runtime.Register("mDotInnerSide")]
            public float MDotInnerSide
            {
                get
                {
                    // Float field mDotInnerSide; every access is a separate JNI field read.
                    return _members.InstanceFields.GetSingleValue("mDotInnerSide.F", this);
                }
                set
                {
                    _members.InstanceFields.SetValue("mDotInnerSide.F", this, value);
                }
            }

            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "XA1801:MarkMemberSerializable", Justification = "Java fields are not valid serializable members")]
            [global::Android.Runtime.Register("mDotSeaColor")]
            public int MDotSeaColor
            {
                get
                {
                    // Int field mDotSeaColor, stored and returned as a plain Int32.
                    return _members.InstanceFields.GetInt32Value("mDotSeaColor.I", this);
                }
                set
                {
                    _members.InstanceFields.SetValue("mDotSeaColor.I", this, value);
                }
            }

            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "XA1801:MarkMemberSerializable", Justification = "Java fields are not valid serializable members")]
            [global::Android.Runtime.Register("mDotSize")]
            public float MDotSize
            {
                get
                {
                    // Float field mDotSize, read directly from the Java object.
                    return _members.InstanceFields.GetSingleValue("mDotSize.F", this);
                }
                set
                {
                    _members.InstanceFields.SetValue("mDotSize.F", this, value);
                }
            }

            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "XA1801:MarkMemberSerializable", Justification = "Java fields are not valid serializable members")]
            [global::Android.Runtime.Register("mDotTzColor")]
            public int MDotTzColor
            {
                get
                {
                    // Int field mDotTzColor, read with type code I.
                    return _members.InstanceFields.GetInt32Value("mDotTzColor.I", this);
                }
                set
                {
                    _members.InstanceFields.SetValue("mDotTzColor.I", this, value);
                }
            }

            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "XA1801:MarkMemberSerializable", Justification = "Java fields are not valid serializable members")]
            [global::Android.Runtime.Register("mPointNameIconRightMargin")]
            public float MPointNameIconRightMargin
            {
                get
                {
                    // Float field mPointNameIconRightMargin; the F type code pairs with
                    // GetSingleValue.
                    return _members.InstanceFields.GetSingleValue("mPointNameIconRightMargin.F", this);
                }
                set
                {
                    _members.InstanceFields.SetValue("mPointNameIconRightMargin.F", this, value);
                }
            }

            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "XA1801:MarkMemberSerializable", Justification = "Java fields are not valid serializable members")]
            [global::Android.Runtime.Register("mPointNameMargin")]
            public float MPointNameMargin
            {
                get
                {
                    // Float field mPointNameMargin of this instance.
                    return _members.InstanceFields.GetSingleValue("mPointNameMargin.F", this);
                }
                set
                {
                    _members.InstanceFields.SetValue("mPointNameMargin.F", this, value);
                }
            }

            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "XA1801:MarkMemberSerializable", Justification = "Java fields are not valid serializable members")]
            [global::Android.Runtime.Register("mSelectedCityNameBaseColor")]
            public int MSelectedCityNameBaseColor
            {
                get
                {
                    // Int field mSelectedCityNameBaseColor, read directly from Java.
                    return _members.InstanceFields.GetInt32Value("mSelectedCityNameBaseColor.I", this);
                }
                set
                {
                    _members.InstanceFields.SetValue("mSelectedCityNameBaseColor.I", this, value);
                }
            }

            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "XA1801:MarkMemberSerializable", Justification = "Java fields are not valid serializable members")]
            [global::Android.Runtime.Register("mSelectedCityNameColor")]
            public int MSelectedCityNameColor
            {
                get
                {
                    // Int field mSelectedCityNameColor.
                    return _members.InstanceFields.GetInt32Value("mSelectedCityNameColor.I", this);
                }
                set
                {
                    _members.InstanceFields.SetValue("mSelectedCityNameColor.I", this, value);
                }
            }

            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "XA1801:MarkMemberSerializable", Justification = "Java fields are not valid serializable members")]
            [global::Android.Runtime.Register("mSelectedCityNameMargin")]
            public float MSelectedCityNameMargin
            {
                get
                {
                    // Float field mSelectedCityNameMargin.
                    return _members.InstanceFields.GetSingleValue("mSelectedCityNameMargin.F", this);
                }
                set
                {
                    _members.InstanceFields.SetValue("mSelectedCityNameMargin.F", this, value);
                }
            }

            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "XA1801:MarkMemberSerializable", Justification = "Java fields are not valid serializable members")]
            [global::Android.Runtime.Register("mSelectedCityNameTextSize")]
            public float MSelectedCityNameTextSize
            {
                get
                {
                    // Float field mSelectedCityNameTextSize.
                    return _members.InstanceFields.GetSingleValue("mSelectedCityNameTextSize.F", this);
                }
                set
                {
                    _members.InstanceFields.SetValue("mSelectedCityNameTextSize.F", this, value);
                }
            }

            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "XA1801:MarkMemberSerializable", Justification = "Java fields are not valid serializable members")]
            [global::Android.Runtime.Register("mSelectedCityNameTypeface")]
            public global::Android.Graphics.Typeface MSelectedCityNameTypeface
            {
                get
                {
                    // Same object-field read as MCityNameTypeface: the returned local reference is
                    // adopted, and null stays null.
                    return global::Java.Lang.Object.GetObject<global::Android.Graphics.Typeface>(_members.InstanceFields.GetObjectValue("mSelectedCityNameTypeface.Landroid/graphics/Typeface;", this).Handle, JniHandleOwnership.TransferLocalRef);
                }
                set
                {
                    // Local reference for the new Typeface, stored into mSelectedCityNameTypeface
                    // and then deleted in the finally.
                    IntPtr native_value = JNIEnv.ToLocalJniHandle(value);
                    try {
                        _members.InstanceFields.SetValue("mSelectedCityNameTypeface.Landroid/graphics/Typeface;", this, new JniObjectReference(native_value));
                    } finally {
                        // Releases only this setter's local handle; the field keeps its own
                        // reference to the Typeface.
                        JNIEnv.DeleteLocalRef(native_value);
                    }
                }
            }

            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "XA1801:MarkMemberSerializable", Justification = "Java fields are not valid serializable members")]
            [global::Android.Runtime.Register("mTapArea")]
            public float MTapArea
            {
                get
                {
                    // Float field mTapArea, read directly on each access.
                    return _members.InstanceFields.GetSingleValue("mTapArea.F", this);
                }
                set
                {
                    _members.InstanceFields.SetValue("mTapArea.F", this, value);
                }
            }

            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "XA1801:MarkMemberSerializable", Justification = "Java fields are not valid serializable members")]
            [global::Android.Runtime.Register("mTapInterval")]
            public int MTapInterval
            {
                get
                {
                    // mTapInterval is an int field (type code I), unlike the float mTapArea next
                    // to it.
                    return _members.InstanceFields.GetInt32Value("mTapInterval.I", this);
                }
                set
                {
                    _members.InstanceFields.SetValue("mTapInterval.I", this, value);
                }
            }

            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "XA1801:MarkMemberSerializable", Justification = "Java fields are not valid serializable members")]
            [global::Android.Runtime.Register("mUnfocusedCityNameMargin")]
            public float MUnfocusedCityNameMargin
            {
                get
                {
                    // Float field mUnfocusedCityNameMargin, the last field bound on ViewParams.
                    return _members.InstanceFields.GetSingleValue("mUnfocusedCityNameMargin.F", this);
                }
                set
                {
                    _members.InstanceFields.SetValue("mUnfocusedCityNameMargin.F", this, value);
                }
            }

            /// <summary>
            /// Inside ViewParams, _members is this nested type's own table (declared below), so
            /// these members return ViewParams's Java class rather than WorldMapView's.
            /// </summary>
            internal static new IntPtr class_ref {
                get {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get {
                    return _members;
                }
            }

            protected override IntPtr ThresholdClass {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            protected override global::System.Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Wraps an existing Java ViewParams, for example one returned by GetViewParams or
            /// OceanusViewParams.
            /// </summary>
            protected ViewParams (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

            /// <summary>
            /// Declared after the members that use it; that works because those members are
            /// properties, read only after type initialization. The key WorldMapView$ViewParams is
            /// the JNI name of the nested Java class.
            /// </summary>
            internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/dordario/casiomap/WorldMapView$ViewParams", typeof (ViewParams));

            // Metadata.xml XPath constructor reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/class[@name='ViewParams']/constructor[@name='WorldMapView.ViewParams' and count(parameter)=0]"
            [Register (".ctor", "()V", "")]
            public unsafe ViewParams () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // Same peer check as the view constructors: a Java-created instance already has
                // its handle.
                if (Handle != IntPtr.Zero)
                    return;

                try {
                    // No arguments, so null is passed as the argument pointer; signature ()V
                    // selects the Java no-argument constructor.
                    var __id = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
                    SetHandle(__id.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
                } finally {
                }
            }

            // Metadata.xml XPath constructor reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/class[@name='ViewParams']/constructor[@name='WorldMapView.ViewParams' and count(parameter)=1 and parameter[1][@type='com.dordario.casiomap.WorldMapView.ViewParams']]"
            [Register (".ctor", "(Lcom/dordario/casiomap/WorldMapView$ViewParams;)V", "")]
            public unsafe ViewParams (global::Com.Dordario.Casiomap.WorldMapView.ViewParams p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // A handle that is already set means the Java side created this peer, so the copy
                // constructor does nothing.
                if (Handle != IntPtr.Zero)
                    return;

                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    // Slot 0 holds p0's handle, or zero for null. The new Java object is separate
                    // from p0's, and what the Java constructor takes from p0 is decided on the
                    // Java side.
                    __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                    // Signature (Lcom/dordario/casiomap/WorldMapView$ViewParams;)V selects the
                    // Java constructor taking another ViewParams.
                    var __id = _members.InstanceMethods.StartCreateInstance ("(Lcom/dordario/casiomap/WorldMapView$ViewParams;)V", GetType (), __args);
                    SetHandle(__id.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance ("(Lcom/dordario/casiomap/WorldMapView$ViewParams;)V", this, __args);
                } finally {
                }
            }

        }

        // Metadata.xml XPath class reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/class[@name='ScaleParams']"
        [global::Android.Runtime.Register("com/dordario/casiomap/WorldMapView$ScaleParams", DoNotGenerateAcw=true)]
        public class ScaleParams : global::Java.Lang.Object
        {

            /// <summary>
            /// Returns ScaleParams's own Java class, since _members here resolves to the table
            /// declared in this nested type.
            /// </summary>
            internal static new IntPtr class_ref {
                get {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get {
                    return _members;
                }
            }

            protected override IntPtr ThresholdClass {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            protected override global::System.Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Wraps a Java ScaleParams that already exists without running a constructor.
            /// </summary>
            protected ScaleParams (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

            /// <summary>
            /// Member table keyed by WorldMapView$ScaleParams; used by the two fields, the
            /// constructor and Scale below.
            /// </summary>
            internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/dordario/casiomap/WorldMapView$ScaleParams", typeof (ScaleParams));

            /// <summary>
            /// The two ScaleParams fields map Java float fields directly, read and written through
            /// JNI field access with no managed copy.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "XA1801:MarkMemberSerializable", Justification = "Java fields are not valid serializable members")]
            [global::Android.Runtime.Register("mScaledModelHeight")]
            public float MScaledModelHeight
            {
                get
                {
                    // Reads the float field mScaledModelHeight of this instance.
                    return _members.InstanceFields.GetSingleValue("mScaledModelHeight.F", this);
                }
                set
                {
                    _members.InstanceFields.SetValue("mScaledModelHeight.F", this, value);
                }
            }

            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "XA1801:MarkMemberSerializable", Justification = "Java fields are not valid serializable members")]
            [global::Android.Runtime.Register("mVisibleScaledModelWidth")]
            public float MVisibleScaledModelWidth
            {
                get
                {
                    // Reads the float field mVisibleScaledModelWidth of this instance.
                    return _members.InstanceFields.GetSingleValue("mVisibleScaledModelWidth.F", this);
                }
                set
                {
                    _members.InstanceFields.SetValue("mVisibleScaledModelWidth.F", this, value);
                }
            }

            // Metadata.xml XPath constructor reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/class[@name='ScaleParams']/constructor[@name='WorldMapView.ScaleParams' and count(parameter)=4 and parameter[1][@type='com.dordario.casiomap.MapModel'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='float']]"
            [Register (".ctor", "(Lcom/dordario/casiomap/MapModel;IIF)V", "")]
            public unsafe ScaleParams (global::Com.Dordario.Casiomap.MapModel p0, int p1, int p2, float p3) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // Skips construction when a Java object is already bound to this managed peer.
                if (Handle != IntPtr.Zero)
                    return;

                try {
                    // Four slots in the order of (Lcom/dordario/casiomap/MapModel;IIF)V: the
                    // MapModel handle or zero for null, two ints, then a float.
                    JniArgumentValue* __args = stackalloc JniArgumentValue [4];
                    __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                    __args [1] = new JniArgumentValue (p1);
                    __args [2] = new JniArgumentValue (p2);
                    __args [3] = new JniArgumentValue (p3);
                    // Runtime type passed so a managed subclass of ScaleParams gets its own Java
                    // class.
                    var __id = _members.InstanceMethods.StartCreateInstance ("(Lcom/dordario/casiomap/MapModel;IIF)V", GetType (), __args);
                    SetHandle(__id.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance ("(Lcom/dordario/casiomap/MapModel;IIF)V", this, __args);
                } finally {
                }
            }

            /// <summary>
            /// Delegate cache for getScale on ScaleParams.
            /// </summary>
            static Delegate cb_getScale;
#pragma warning disable 0169
            static Delegate GetGetScaleHandler()
            {
                if (cb_getScale == null)
                    cb_getScale = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, float>)n_GetScale);
                return cb_getScale;
            }

            /// <summary>
            /// Java getScale on a managed ScaleParams subclass returns the override's float.
            /// </summary>
            static float n_GetScale(IntPtr jnienv, IntPtr native__this)
            {
                return global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView.ScaleParams>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).Scale;
            }
#pragma warning restore 0169

            static Delegate cb_setScale_F;
#pragma warning disable 0169
            static Delegate GetSetScale_FHandler()
            {
                if (cb_setScale_F == null)
                    cb_setScale_F = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, float>)n_SetScale_F);
                return cb_setScale_F;
            }

            /// <summary>
            /// Java setScale(float) on a managed subclass assigns through the managed Scale setter.
            /// </summary>
            static void n_SetScale_F(IntPtr jnienv, IntPtr native__this, float p0)
            {
                global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView.ScaleParams>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).Scale = p0;
            }
#pragma warning restore 0169

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/class[@name='ScaleParams']/method[@name='getScale' and count(parameter)=0]"
            public virtual unsafe float Scale
            {
                // Scale has a getter and a setter that map to getScale ()F and setScale (F)V; they
                // are calls into Java methods, not field access like the two fields above.
                [Register("getScale", "()F", "GetGetScaleHandler")]
                get
                {
                    // Reads the scale by calling Java getScale each time.
                    return _members.InstanceMethods.InvokeVirtualSingleMethod("getScale.()F", this, null);
                }
                // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/class[@name='ScaleParams']/method[@name='setScale' and count(parameter)=1 and parameter[1][@type='float']]"
                [Register("setScale", "(F)V", "GetSetScale_FHandler")]
                set
                {
                    // One float slot for setScale (F)V.
                    global::Java.Interop.JniArgumentValue* __a = stackalloc global::Java.Interop.JniArgumentValue[1];
                    __a[0] = new global::Java.Interop.JniArgumentValue(value);
                    _members.InstanceMethods.InvokeVirtualVoidMethod("setScale.(F)V", this, __a);
                }
            }

        }

        // Metadata.xml XPath class reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/class[@name='MapScaleGestureListener']"
        [global::Android.Runtime.Register("com/dordario/casiomap/WorldMapView$MapScaleGestureListener", DoNotGenerateAcw=true)]
        public class MapScaleGestureListener : global::Android.Views.ScaleGestureDetector.SimpleOnScaleGestureListener
        {

            /// <summary>
            /// MapScaleGestureListener binds only peer plumbing. With no public constructor and no
            /// members of its own, managed code can wrap an existing Java instance but cannot
            /// create one; it inherits the SimpleOnScaleGestureListener callbacks.
            /// </summary>
            internal static new IntPtr class_ref {
                get {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get {
                    return _members;
                }
            }

            protected override IntPtr ThresholdClass {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            protected override global::System.Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Wraps a Java MapScaleGestureListener that already exists.
            /// </summary>
            protected MapScaleGestureListener (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

            /// <summary>
            /// Member table keyed by the JNI name WorldMapView$MapScaleGestureListener.
            /// </summary>
            internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/dordario/casiomap/WorldMapView$MapScaleGestureListener", typeof (MapScaleGestureListener));

        }

        // Metadata.xml XPath class reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/class[@name='GestureEventStatus']"
        [global::Android.Runtime.Register("com/dordario/casiomap/WorldMapView$GestureEventStatus", DoNotGenerateAcw=true)]
        public sealed class GestureEventStatus : global::Java.Lang.Enum
        {
            /// <summary>
            /// Each constant below reads the matching static field of the Java enum on every access
            /// and wraps the result with GetObject.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]

            [global::Android.Runtime.Register("End")]
            public static global::Com.Dordario.Casiomap.WorldMapView.GestureEventStatus End {
                get {
                    // Reads the static enum field End, typed WorldMapView$GestureEventStatus.
                    return global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView.GestureEventStatus>(_members.StaticFields.GetObjectValue("End.Lcom/dordario/casiomap/WorldMapView$GestureEventStatus;").Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]

            [global::Android.Runtime.Register("Start")]
            public static global::Com.Dordario.Casiomap.WorldMapView.GestureEventStatus Start {
                get {
                    // Reads the static enum field Start.
                    return global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView.GestureEventStatus>(_members.StaticFields.GetObjectValue("Start.Lcom/dordario/casiomap/WorldMapView$GestureEventStatus;").Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]

            [global::Android.Runtime.Register("Update")]
            public static global::Com.Dordario.Casiomap.WorldMapView.GestureEventStatus Update {
                get {
                    // Reads the static enum field Update. The gesture listener callbacks receive
                    // one of these statuses as their first argument.
                    return global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView.GestureEventStatus>(_members.StaticFields.GetObjectValue("Update.Lcom/dordario/casiomap/WorldMapView$GestureEventStatus;").Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            /// <summary>
            /// Class handle of the Java enum, from this nested type's own member table.
            /// </summary>
            internal static new IntPtr class_ref {
                get {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get {
                    return _members;
                }
            }

            protected override IntPtr ThresholdClass {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            protected override global::System.Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Internal, so code outside this assembly cannot make new values. Instances only come
            /// from the static fields, ValueOf, Values or the listener callbacks.
            /// </summary>
            internal GestureEventStatus (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
            {
            }

            /// <summary>
            /// Member table keyed by WorldMapView$GestureEventStatus, used for the static fields
            /// and the two static methods.
            /// </summary>
            internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/dordario/casiomap/WorldMapView$GestureEventStatus", typeof (GestureEventStatus));

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/class[@name='GestureEventStatus']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
            [Register ("valueOf", "(Ljava/lang/String;)Lcom/dordario/casiomap/WorldMapView$GestureEventStatus;", "")]
            public static unsafe global::Com.Dordario.Casiomap.WorldMapView.GestureEventStatus ValueOf (string p0)
            {
                // Java string for the name passed to valueOf, deleted in the finally. A name such
                // as "Start" matches the constant with that field name; an unknown name makes
                // Java's enum valueOf throw IllegalArgumentException.
                IntPtr native_p0 = JNIEnv.NewString (p0);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (native_p0);
                    // Static call, so no instance is passed. __rm is the returned constant's local
                    // reference, adopted on the next line.
                    var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/dordario/casiomap/WorldMapView$GestureEventStatus;", __args);
                    return global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView.GestureEventStatus>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    // Releases the name string whether valueOf returned or threw.
                    JNIEnv.DeleteLocalRef (native_p0);
                }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/class[@name='GestureEventStatus']/method[@name='values' and count(parameter)=0]"
            [Register ("values", "()[Lcom/dordario/casiomap/WorldMapView$GestureEventStatus;", "")]
            public static unsafe global::Com.Dordario.Casiomap.WorldMapView.GestureEventStatus[] Values ()
            {
                // Java values() returns a new array on each call. GetArray builds a managed
                // GestureEventStatus[] from it and takes over the array reference.
                return (global::Com.Dordario.Casiomap.WorldMapView.GestureEventStatus[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/dordario/casiomap/WorldMapView$GestureEventStatus;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Dordario.Casiomap.WorldMapView.GestureEventStatus));
            }

        }

        // Metadata.xml XPath class reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/class[@name='RenderingStatistics']"
        [global::Android.Runtime.Register("com/dordario/casiomap/WorldMapView$RenderingStatistics", DoNotGenerateAcw=true)]
        public class RenderingStatistics : global::Java.Lang.Object
        {

            /// <summary>
            /// RenderingStatistics has no public constructor, so managed code only works with
            /// instances handed over from Java.
            /// </summary>
            internal static new IntPtr class_ref {
                get {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get {
                    return _members;
                }
            }

            protected override IntPtr ThresholdClass {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            protected override global::System.Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            protected RenderingStatistics (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

            /// <summary>
            /// Member table keyed by WorldMapView$RenderingStatistics.
            /// </summary>
            internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/dordario/casiomap/WorldMapView$RenderingStatistics", typeof (RenderingStatistics));

            /// <summary>
            /// Delegate cache for getCountSkipDrawing.
            /// </summary>
            static Delegate cb_getCountSkipDrawing;
#pragma warning disable 0169
            static Delegate GetGetCountSkipDrawingHandler()
            {
                if (cb_getCountSkipDrawing == null)
                    cb_getCountSkipDrawing = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, int>)n_GetCountSkipDrawing);
                return cb_getCountSkipDrawing;
            }

            /// <summary>
            /// Java getCountSkipDrawing on a managed subclass returns the override's int.
            /// </summary>
            static int n_GetCountSkipDrawing(IntPtr jnienv, IntPtr native__this)
            {
                return global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView.RenderingStatistics>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).CountSkipDrawing;
            }
#pragma warning restore 0169

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/class[@name='RenderingStatistics']/method[@name='getCountSkipDrawing' and count(parameter)=0]"
            public virtual unsafe int CountSkipDrawing
            {
                [Register("getCountSkipDrawing", "()I", "GetGetCountSkipDrawingHandler")]
                get
                {
                    return _members.InstanceMethods.InvokeVirtualInt32Method("getCountSkipDrawing.()I", this, null);
                }
            }

            /// <summary>
            /// Delegate cache for getMeanDrawingTime; its Func returns long for the JNI J type.
            /// </summary>
            static Delegate cb_getMeanDrawingTime;
#pragma warning disable 0169
            static Delegate GetGetMeanDrawingTimeHandler()
            {
                if (cb_getMeanDrawingTime == null)
                    cb_getMeanDrawingTime = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, long>)n_GetMeanDrawingTime);
                return cb_getMeanDrawingTime;
            }

            /// <summary>
            /// Java getMeanDrawingTime on a managed subclass returns the override's long.
            /// </summary>
            static long n_GetMeanDrawingTime(IntPtr jnienv, IntPtr native__this)
            {
                return global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView.RenderingStatistics>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).MeanDrawingTime;
            }
#pragma warning restore 0169

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/class[@name='RenderingStatistics']/method[@name='getMeanDrawingTime' and count(parameter)=0]"
            public virtual unsafe long MeanDrawingTime
            {
                [Register("getMeanDrawingTime", "()J", "GetGetMeanDrawingTimeHandler")]
                get
                {
                    // getMeanDrawingTime ()J returns a 64-bit long; how the mean is formed is
                    // decided by the Java class.
                    return _members.InstanceMethods.InvokeVirtualInt64Method("getMeanDrawingTime.()J", this, null);
                }
            }

            /// <summary>
            /// Delegate cache for getMeanProcessingTime.
            /// </summary>
            static Delegate cb_getMeanProcessingTime;
#pragma warning disable 0169
            static Delegate GetGetMeanProcessingTimeHandler()
            {
                if (cb_getMeanProcessingTime == null)
                    cb_getMeanProcessingTime = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, long>)n_GetMeanProcessingTime);
                return cb_getMeanProcessingTime;
            }

            /// <summary>
            /// Java getMeanProcessingTime on a managed subclass returns the override's long.
            /// </summary>
            static long n_GetMeanProcessingTime(IntPtr jnienv, IntPtr native__this)
            {
                return global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView.RenderingStatistics>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).MeanProcessingTime;
            }
#pragma warning restore 0169

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/class[@name='RenderingStatistics']/method[@name='getMeanProcessingTime' and count(parameter)=0]"
            public virtual unsafe long MeanProcessingTime
            {
                [Register("getMeanProcessingTime", "()J", "GetGetMeanProcessingTimeHandler")]
                get
                {
                    // getMeanProcessingTime ()J is read from Java each time; nothing is cached
                    // here.
                    return _members.InstanceMethods.InvokeVirtualInt64Method("getMeanProcessingTime.()J", this, null);
                }
            }

            /// <summary>
            /// Delegate cache for addCountSkipDrawing.
            /// </summary>
            static Delegate cb_addCountSkipDrawing;
#pragma warning disable 0169
            static Delegate GetAddCountSkipDrawingHandler()
            {
                if (cb_addCountSkipDrawing == null)
                    cb_addCountSkipDrawing = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_AddCountSkipDrawing);
                return cb_addCountSkipDrawing;
            }

            /// <summary>
            /// Java addCountSkipDrawing on a managed subclass calls the override.
            /// </summary>
            static void n_AddCountSkipDrawing(IntPtr jnienv, IntPtr native__this)
            {
                global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView.RenderingStatistics>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).AddCountSkipDrawing();
            }
#pragma warning restore 0169

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/class[@name='RenderingStatistics']/method[@name='addCountSkipDrawing' and count(parameter)=0]"
            [Register("addCountSkipDrawing", "()V", "GetAddCountSkipDrawingHandler")]
            public virtual unsafe void AddCountSkipDrawing()
            {
                // Calls addCountSkipDrawing ()V with no arguments; the counter it changes lives in
                // the Java object.
                _members.InstanceMethods.InvokeVirtualVoidMethod("addCountSkipDrawing.()V", this, null);
            }

            /// <summary>
            /// Delegate cache for addDrawingTime(long).
            /// </summary>
            static Delegate cb_addDrawingTime_J;
#pragma warning disable 0169
            static Delegate GetAddDrawingTime_JHandler()
            {
                if (cb_addDrawingTime_J == null)
                    cb_addDrawingTime_J = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, long>)n_AddDrawingTime_J);
                return cb_addDrawingTime_J;
            }

            /// <summary>
            /// Java addDrawingTime on a managed subclass passes the long to the override.
            /// </summary>
            static void n_AddDrawingTime_J(IntPtr jnienv, IntPtr native__this, long p0)
            {
                global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView.RenderingStatistics>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).AddDrawingTime(p0);
            }
#pragma warning restore 0169

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/class[@name='RenderingStatistics']/method[@name='addDrawingTime' and count(parameter)=1 and parameter[1][@type='long']]"
            [Register("addDrawingTime", "(J)V", "GetAddDrawingTime_JHandler")]
            public virtual unsafe void AddDrawingTime(long p0)
            {
                // One long slot for addDrawingTime (J)V; the value goes to Java without
                // conversion.
                global::Java.Interop.JniArgumentValue* __a = stackalloc global::Java.Interop.JniArgumentValue[1];
                __a[0] = new global::Java.Interop.JniArgumentValue(p0);
                _members.InstanceMethods.InvokeVirtualVoidMethod("addDrawingTime.(J)V", this, __a);
            }

            /// <summary>
            /// Delegate cache for addProcessingTime(long).
            /// </summary>
            static Delegate cb_addProcessingTime_J;
#pragma warning disable 0169
            static Delegate GetAddProcessingTime_JHandler()
            {
                if (cb_addProcessingTime_J == null)
                    cb_addProcessingTime_J = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, long>)n_AddProcessingTime_J);
                return cb_addProcessingTime_J;
            }

            /// <summary>
            /// Java addProcessingTime on a managed subclass forwards the long to the override.
            /// </summary>
            static void n_AddProcessingTime_J(IntPtr jnienv, IntPtr native__this, long p0)
            {
                global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView.RenderingStatistics>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).AddProcessingTime(p0);
            }
#pragma warning restore 0169

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/class[@name='RenderingStatistics']/method[@name='addProcessingTime' and count(parameter)=1 and parameter[1][@type='long']]"
            [Register("addProcessingTime", "(J)V", "GetAddProcessingTime_JHandler")]
            public virtual unsafe void AddProcessingTime(long p0)
            {
                // One long slot for addProcessingTime (J)V.
                global::Java.Interop.JniArgumentValue* __a = stackalloc global::Java.Interop.JniArgumentValue[1];
                __a[0] = new global::Java.Interop.JniArgumentValue(p0);
                _members.InstanceMethods.InvokeVirtualVoidMethod("addProcessingTime.(J)V", this, __a);
            }

            /// <summary>
            /// Delegate cache for clear.
            /// </summary>
            static Delegate cb_clear;
#pragma warning disable 0169
            static Delegate GetClearHandler()
            {
                if (cb_clear == null)
                    cb_clear = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_Clear);
                return cb_clear;
            }

            /// <summary>
            /// Java clear on a managed subclass calls the override.
            /// </summary>
            static void n_Clear(IntPtr jnienv, IntPtr native__this)
            {
                global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView.RenderingStatistics>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).Clear();
            }
#pragma warning restore 0169

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/class[@name='RenderingStatistics']/method[@name='clear' and count(parameter)=0]"
            [Register("clear", "()V", "GetClearHandler")]
            public virtual unsafe void Clear()
            {
                // Calls Java clear ()V. ResetSkipDrawing is a separate Java method, and which
                // state each one resets is up to the Java class.
                _members.InstanceMethods.InvokeVirtualVoidMethod("clear.()V", this, null);
            }

            /// <summary>
            /// Delegate cache for resetSkipDrawing.
            /// </summary>
            static Delegate cb_resetSkipDrawing;
#pragma warning disable 0169
            static Delegate GetResetSkipDrawingHandler()
            {
                if (cb_resetSkipDrawing == null)
                    cb_resetSkipDrawing = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_ResetSkipDrawing);
                return cb_resetSkipDrawing;
            }

            /// <summary>
            /// Java resetSkipDrawing on a managed subclass calls the override.
            /// </summary>
            static void n_ResetSkipDrawing(IntPtr jnienv, IntPtr native__this)
            {
                global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView.RenderingStatistics>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).ResetSkipDrawing();
            }
#pragma warning restore 0169

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/class[@name='WorldMapView']/class[@name='RenderingStatistics']/method[@name='resetSkipDrawing' and count(parameter)=0]"
            [Register("resetSkipDrawing", "()V", "GetResetSkipDrawingHandler")]
            public virtual unsafe void ResetSkipDrawing()
            {
                // Calls Java resetSkipDrawing ()V with no arguments.
                _members.InstanceMethods.InvokeVirtualVoidMethod("resetSkipDrawing.()V", this, null);
            }

        }

        // Metadata.xml XPath interface reference: path="/api/package[@name='com.dordario.casiomap']/interface[@name='WorldMapView.OnMapGestureEventListener']"
        [global::Android.Runtime.Register("com/dordario/casiomap/WorldMapView$OnMapGestureEventListener", "", "Com.Dordario.Casiomap.WorldMapView/IOnMapGestureEventListenerInvoker")]
        public interface IOnMapGestureEventListener : IJavaObject
        {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/interface[@name='WorldMapView.OnMapGestureEventListener']/method[@name='onDragged' and count(parameter)=1 and parameter[1][@type='com.dordario.casiomap.WorldMapView.GestureEventStatus']]"
            [Register("onDragged", "(Lcom/dordario/casiomap/WorldMapView$GestureEventStatus;)V", "GetOnDragged_Lcom_dordario_casiomap_WorldMapView_GestureEventStatus_Handler:Com.Dordario.Casiomap.WorldMapView/IOnMapGestureEventListenerInvoker, ObtaRel.Droid")]
            void OnDragged (global::Com.Dordario.Casiomap.WorldMapView.GestureEventStatus p0);

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/interface[@name='WorldMapView.OnMapGestureEventListener']/method[@name='onScaled' and count(parameter)=2 and parameter[1][@type='com.dordario.casiomap.WorldMapView.GestureEventStatus'] and parameter[2][@type='float']]"
            [Register("onScaled", "(Lcom/dordario/casiomap/WorldMapView$GestureEventStatus;F)V", "GetOnScaled_Lcom_dordario_casiomap_WorldMapView_GestureEventStatus_FHandler:Com.Dordario.Casiomap.WorldMapView/IOnMapGestureEventListenerInvoker, ObtaRel.Droid")]
            void OnScaled (global::Com.Dordario.Casiomap.WorldMapView.GestureEventStatus p0, float p1);

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/interface[@name='WorldMapView.OnMapGestureEventListener']/method[@name='onTapped' and count(parameter)=1 and parameter[1][@type='com.dordario.casiomap.CityInfo']]"
            [Register("onTapped", "(Lcom/dordario/casiomap/CityInfo;)V", "GetOnTapped_Lcom_dordario_casiomap_CityInfo_Handler:Com.Dordario.Casiomap.WorldMapView/IOnMapGestureEventListenerInvoker, ObtaRel.Droid")]
            void OnTapped (global::Com.Dordario.Casiomap.CityInfo p0);
        }

        /// <summary>
        /// Invoker for OnMapGestureEventListener. When Java hands over an object that implements
        /// the interface but has no managed peer, the runtime wraps it in this class, named in the
        /// interface's Register attribute. Interface calls then forward back to Java.
        /// </summary>
        [global::Android.Runtime.Register ("com/dordario/casiomap/WorldMapView$OnMapGestureEventListener", DoNotGenerateAcw=true)]
        internal class IOnMapGestureEventListenerInvoker : global::Java.Lang.Object, IOnMapGestureEventListener
        {
            /// <summary>
            /// Plain JniPeerMembers keyed by the interface name; here it supplies only the
            /// interface class handle and the managed peer type.
            /// </summary>
            internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dordario/casiomap/WorldMapView$OnMapGestureEventListener", typeof (IOnMapGestureEventListenerInvoker));

            /// <summary>
            /// Handle of the Java interface itself, used by Validate for the instance check.
            /// </summary>
            static IntPtr java_class_ref {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get { return _members; }
            }

            /// <summary>
            /// Returns the concrete class of the wrapped object rather than the interface, because
            /// the method IDs below are looked up on that class.
            /// </summary>
            protected override IntPtr ThresholdClass {
                get { return class_ref; }
            }

            protected override global::System.Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Global reference to the wrapped object's concrete class. It is created in the
            /// constructor, used for method lookups, and released in Dispose.
            /// </summary>
            IntPtr class_ref;

            /// <summary>
            /// Wraps a handle as IOnMapGestureEventListener through the runtime's peer lookup,
            /// which may create an Invoker.
            /// </summary>
            public static IOnMapGestureEventListener GetObject (IntPtr handle, JniHandleOwnership transfer)
            {
                return global::Java.Lang.Object.GetObject<IOnMapGestureEventListener> (handle, transfer);
            }

            /// <summary>
            /// Runs as the base constructor's argument, so a handle to an object that does not
            /// implement the interface throws InvalidCastException before any wrapper state exists.
            /// The message names the object's actual Java class.
            /// </summary>
            static IntPtr Validate (IntPtr handle)
            {
                if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                    throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                                JNIEnv.GetClassNameFromInstance (handle), "com.dordario.casiomap.WorldMapView.OnMapGestureEventListener"));
                return handle;
            }

            /// <summary>
            /// Deletes the class global reference once and zeroes it, so a second Dispose does not
            /// delete it again; the base then releases the object handle.
            /// </summary>
            protected override void Dispose (bool disposing)
            {
                if (this.class_ref != IntPtr.Zero)
                    JNIEnv.DeleteGlobalRef (this.class_ref);
                this.class_ref = IntPtr.Zero;
                base.Dispose (disposing);
            }

            /// <summary>
            /// The handle is checked by Validate before the base constructor takes it.
            /// </summary>
            public IOnMapGestureEventListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
            {
                // GetObjectClass returns a local reference. Promoting it to a global one keeps it
                // valid after this JNI frame ends, and the local one is deleted at once.
                IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
                this.class_ref = JNIEnv.NewGlobalRef (local_ref);
                JNIEnv.DeleteLocalRef (local_ref);
            }

            /// <summary>
            /// Delegate cache used when a managed class, such as the Implementor below, implements
            /// onDragged.
            /// </summary>
            static Delegate cb_onDragged_Lcom_dordario_casiomap_WorldMapView_GestureEventStatus_;
#pragma warning disable 0169
            static Delegate GetOnDragged_Lcom_dordario_casiomap_WorldMapView_GestureEventStatus_Handler ()
            {
                if (cb_onDragged_Lcom_dordario_casiomap_WorldMapView_GestureEventStatus_ == null)
                    cb_onDragged_Lcom_dordario_casiomap_WorldMapView_GestureEventStatus_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnDragged_Lcom_dordario_casiomap_WorldMapView_GestureEventStatus_);
                return cb_onDragged_Lcom_dordario_casiomap_WorldMapView_GestureEventStatus_;
            }

            /// <summary>
            /// Java calls to onDragged on a managed implementation arrive here. The target is
            /// looked up as whatever managed object implements the interface, and the status enum
            /// is wrapped without taking the caller's reference.
            /// </summary>
            static void n_OnDragged_Lcom_dordario_casiomap_WorldMapView_GestureEventStatus_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                global::Com.Dordario.Casiomap.WorldMapView.IOnMapGestureEventListener __this = global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView.IOnMapGestureEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                global::Com.Dordario.Casiomap.WorldMapView.GestureEventStatus p0 = global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView.GestureEventStatus> (native_p0, JniHandleOwnership.DoNotTransfer);
                __this.OnDragged (p0);
            }
#pragma warning restore 0169

            /// <summary>
            /// Method ID cached per Invoker instance on the first call; zero means not yet looked
            /// up.
            /// </summary>
            IntPtr id_onDragged_Lcom_dordario_casiomap_WorldMapView_GestureEventStatus_;
            public unsafe void OnDragged (global::Com.Dordario.Casiomap.WorldMapView.GestureEventStatus p0)
            {
                // Looks the method up on the concrete class_ref, so an implementation class that
                // declares onDragged is found directly.
                if (id_onDragged_Lcom_dordario_casiomap_WorldMapView_GestureEventStatus_ == IntPtr.Zero)
                    id_onDragged_Lcom_dordario_casiomap_WorldMapView_GestureEventStatus_ = JNIEnv.GetMethodID (class_ref, "onDragged", "(Lcom/dordario/casiomap/WorldMapView$GestureEventStatus;)V");
                // Older JValue API, one slot for the status handle; a null status is sent as Java
                // null.
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                // Calls onDragged on the wrapped Java object through its Handle.
                JNIEnv.CallVoidMethod (Handle, id_onDragged_Lcom_dordario_casiomap_WorldMapView_GestureEventStatus_, __args);
            }

            /// <summary>
            /// Delegate cache for onScaled on managed implementations.
            /// </summary>
            static Delegate cb_onScaled_Lcom_dordario_casiomap_WorldMapView_GestureEventStatus_F;
#pragma warning disable 0169
            static Delegate GetOnScaled_Lcom_dordario_casiomap_WorldMapView_GestureEventStatus_FHandler ()
            {
                if (cb_onScaled_Lcom_dordario_casiomap_WorldMapView_GestureEventStatus_F == null)
                    cb_onScaled_Lcom_dordario_casiomap_WorldMapView_GestureEventStatus_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, float>) n_OnScaled_Lcom_dordario_casiomap_WorldMapView_GestureEventStatus_F);
                return cb_onScaled_Lcom_dordario_casiomap_WorldMapView_GestureEventStatus_F;
            }

            /// <summary>
            /// Java onScaled on a managed implementation: the status is wrapped without ownership
            /// and the float passed along.
            /// </summary>
            static void n_OnScaled_Lcom_dordario_casiomap_WorldMapView_GestureEventStatus_F (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, float p1)
            {
                global::Com.Dordario.Casiomap.WorldMapView.IOnMapGestureEventListener __this = global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView.IOnMapGestureEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                global::Com.Dordario.Casiomap.WorldMapView.GestureEventStatus p0 = global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView.GestureEventStatus> (native_p0, JniHandleOwnership.DoNotTransfer);
                __this.OnScaled (p0, p1);
            }
#pragma warning restore 0169

            /// <summary>
            /// Per-instance cache for the onScaled method ID, looked up lazily like onDragged.
            /// </summary>
            IntPtr id_onScaled_Lcom_dordario_casiomap_WorldMapView_GestureEventStatus_F;
            public unsafe void OnScaled (global::Com.Dordario.Casiomap.WorldMapView.GestureEventStatus p0, float p1)
            {
                if (id_onScaled_Lcom_dordario_casiomap_WorldMapView_GestureEventStatus_F == IntPtr.Zero)
                    id_onScaled_Lcom_dordario_casiomap_WorldMapView_GestureEventStatus_F = JNIEnv.GetMethodID (class_ref, "onScaled", "(Lcom/dordario/casiomap/WorldMapView$GestureEventStatus;F)V");
                // Two JValue slots: the status handle, then the float, matching
                // (Lcom/dordario/casiomap/WorldMapView$GestureEventStatus;F)V.
                JValue* __args = stackalloc JValue [2];
                __args [0] = new JValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                __args [1] = new JValue (p1);
                JNIEnv.CallVoidMethod (Handle, id_onScaled_Lcom_dordario_casiomap_WorldMapView_GestureEventStatus_F, __args);
            }

            /// <summary>
            /// Delegate cache for onTapped on managed implementations.
            /// </summary>
            static Delegate cb_onTapped_Lcom_dordario_casiomap_CityInfo_;
#pragma warning disable 0169
            static Delegate GetOnTapped_Lcom_dordario_casiomap_CityInfo_Handler ()
            {
                if (cb_onTapped_Lcom_dordario_casiomap_CityInfo_ == null)
                    cb_onTapped_Lcom_dordario_casiomap_CityInfo_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnTapped_Lcom_dordario_casiomap_CityInfo_);
                return cb_onTapped_Lcom_dordario_casiomap_CityInfo_;
            }

            /// <summary>
            /// Java onTapped on a managed implementation: the CityInfo argument is wrapped without
            /// taking the caller's reference; null arrives as null.
            /// </summary>
            static void n_OnTapped_Lcom_dordario_casiomap_CityInfo_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                global::Com.Dordario.Casiomap.WorldMapView.IOnMapGestureEventListener __this = global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView.IOnMapGestureEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                global::Com.Dordario.Casiomap.CityInfo p0 = global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.CityInfo> (native_p0, JniHandleOwnership.DoNotTransfer);
                __this.OnTapped (p0);
            }
#pragma warning restore 0169

            /// <summary>
            /// Per-instance cache for the onTapped method ID.
            /// </summary>
            IntPtr id_onTapped_Lcom_dordario_casiomap_CityInfo_;
            public unsafe void OnTapped (global::Com.Dordario.Casiomap.CityInfo p0)
            {
                if (id_onTapped_Lcom_dordario_casiomap_CityInfo_ == IntPtr.Zero)
                    id_onTapped_Lcom_dordario_casiomap_CityInfo_ = JNIEnv.GetMethodID (class_ref, "onTapped", "(Lcom/dordario/casiomap/CityInfo;)V");
                JValue* __args = stackalloc JValue [1];
                // One slot for the CityInfo handle, or zero when p0 is null.
                __args [0] = new JValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                JNIEnv.CallVoidMethod (Handle, id_onTapped_Lcom_dordario_casiomap_CityInfo_, __args);
            }

        }

        /// <summary>
        /// Registered under a mono/ Java class name, so the runtime has a Java class for this
        /// managed type. Java calls to that class's listener methods come back to the methods here.
        /// </summary>
        [global::Android.Runtime.Register ("mono/com/dordario/casiomap/WorldMapView_OnMapGestureEventListenerImplementor")]
        internal sealed class IOnMapGestureEventListenerImplementor : global::Java.Lang.Object, IOnMapGestureEventListener {

            /// <summary>
            /// Object passed as sender to every handler; the view's event accessors pass the
            /// WorldMapView itself.
            /// </summary>
            object sender;

            /// <summary>
            /// StartCreateInstance builds the Java object with its ()V constructor, and the base
            /// constructor takes over that local reference.
            /// </summary>
            public IOnMapGestureEventListenerImplementor (object sender)
                : base (
                    global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/dordario/casiomap/WorldMapView_OnMapGestureEventListenerImplementor", "()V"),
                    JniHandleOwnership.TransferLocalRef)
            {
                // Finishes Java construction on the handle the base constructor has just bound.
                global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
                this.sender = sender;
            }
            /// <summary>
            /// Public handler fields combined with += and -= by the view's Dragged, Scaled and
            /// Tapped events.
            /// </summary>
            public System.EventHandler<DraggedEventArgs> OnDraggedHandler;
            public System.EventHandler<ScaledEventArgs> OnScaledHandler;
            public System.EventHandler<TappedEventArgs> OnTappedHandler;
            /// <summary>
            /// Raises Dragged with a new DraggedEventArgs holding the Java status.
            /// </summary>
            public void OnDragged (global::Com.Dordario.Casiomap.WorldMapView.GestureEventStatus p0)
            {
                // Copying to a local first means a handler removed on another thread between the
                // null check and the call cannot cause a call on null.
                var __h = OnDraggedHandler;
                if (__h != null)
                    __h (sender, new DraggedEventArgs (p0));
            }

            /// <summary>
            /// Raises Scaled, carrying both the status and the float into ScaledEventArgs.
            /// </summary>
            public void OnScaled (global::Com.Dordario.Casiomap.WorldMapView.GestureEventStatus p0, float p1)
            {
                var __h = OnScaledHandler;
                if (__h != null)
                    __h (sender, new ScaledEventArgs (p0, p1));
            }

            /// <summary>
            /// Raises Tapped with the CityInfo Java passed, which may be null.
            /// </summary>
            public void OnTapped (global::Com.Dordario.Casiomap.CityInfo p0)
            {
                var __h = OnTappedHandler;
                if (__h != null)
                    __h (sender, new TappedEventArgs (p0));
            }

            /// <summary>
            /// True only when all three handler fields are null. The gesture events share one
            /// implementor, so the Java listener is cleared only after the last of Tapped, Scaled
            /// and Dragged loses its last handler.
            /// </summary>
            internal static bool __IsEmpty (IOnMapGestureEventListenerImplementor value)
            {
                return value.OnDraggedHandler == null && value.OnScaledHandler == null && value.OnTappedHandler == null;
            }
        }

        /// <summary>
        /// Event data for Dragged: holds the status from onDragged unchanged.
        /// </summary>
        public class DraggedEventArgs : global::System.EventArgs {
            public DraggedEventArgs (global::Com.Dordario.Casiomap.WorldMapView.GestureEventStatus p0)
            {
                this.p0 = p0;
            }

            global::Com.Dordario.Casiomap.WorldMapView.GestureEventStatus p0;
            public global::Com.Dordario.Casiomap.WorldMapView.GestureEventStatus P0 {
                get { return p0; }
            }
        }

        /// <summary>
        /// Event data for Scaled: the status and the float, exposed as P0 and P1 in the Java
        /// parameter order.
        /// </summary>
        public class ScaledEventArgs : global::System.EventArgs {
            public ScaledEventArgs (global::Com.Dordario.Casiomap.WorldMapView.GestureEventStatus p0, float p1)
            {
                this.p0 = p0;
                this.p1 = p1;
            }

            global::Com.Dordario.Casiomap.WorldMapView.GestureEventStatus p0;
            public global::Com.Dordario.Casiomap.WorldMapView.GestureEventStatus P0 {
                get { return p0; }
            }

            float p1;
            public float P1 {
                get { return p1; }
            }
        }

        /// <summary>
        /// Event data for Tapped: holds the CityInfo from onTapped.
        /// </summary>
        public class TappedEventArgs : global::System.EventArgs {
            public TappedEventArgs (global::Com.Dordario.Casiomap.CityInfo p0)
            {
                this.p0 = p0;
            }

            global::Com.Dordario.Casiomap.CityInfo p0;
            public global::Com.Dordario.Casiomap.CityInfo P0 {
                get { return p0; }
            }
        }

        // Metadata.xml XPath interface reference: path="/api/package[@name='com.dordario.casiomap']/interface[@name='WorldMapView.OnMapCancelListener']"
        [global::Android.Runtime.Register("com/dordario/casiomap/WorldMapView$OnMapCancelListener", "", "Com.Dordario.Casiomap.WorldMapView/IOnMapCancelListenerInvoker")]
        public interface IOnMapCancelListener : IJavaObject
        {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/interface[@name='WorldMapView.OnMapCancelListener']/method[@name='onMapCancel' and count(parameter)=0]"
            [Register("onMapCancel", "()V", "GetOnMapCancelHandler:Com.Dordario.Casiomap.WorldMapView/IOnMapCancelListenerInvoker, ObtaRel.Droid")]
            void OnMapCancel ();
        }

        /// <summary>
        /// Invoker for OnMapCancelListener: wraps a Java implementation without a managed peer, so
        /// managed calls to OnMapCancel reach it.
        /// </summary>
        [global::Android.Runtime.Register ("com/dordario/casiomap/WorldMapView$OnMapCancelListener", DoNotGenerateAcw=true)]
        internal class IOnMapCancelListenerInvoker : global::Java.Lang.Object, IOnMapCancelListener
        {
            /// <summary>
            /// Keyed by the interface name; supplies the interface class handle for Validate.
            /// </summary>
            internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dordario/casiomap/WorldMapView$OnMapCancelListener", typeof (IOnMapCancelListenerInvoker));

            static IntPtr java_class_ref {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get { return _members; }
            }

            /// <summary>
            /// Uses the wrapped object's concrete class, held in class_ref, rather than the
            /// interface.
            /// </summary>
            protected override IntPtr ThresholdClass {
                get { return class_ref; }
            }

            protected override global::System.Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Global reference to the concrete class, made in the constructor and released in
            /// Dispose.
            /// </summary>
            IntPtr class_ref;

            public static IOnMapCancelListener GetObject (IntPtr handle, JniHandleOwnership transfer)
            {
                return global::Java.Lang.Object.GetObject<IOnMapCancelListener> (handle, transfer);
            }

            /// <summary>
            /// Throws InvalidCastException, naming the object's real class, if the handle does not
            /// implement OnMapCancelListener; it runs before the base constructor.
            /// </summary>
            static IntPtr Validate (IntPtr handle)
            {
                if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                    throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                                JNIEnv.GetClassNameFromInstance (handle), "com.dordario.casiomap.WorldMapView.OnMapCancelListener"));
                return handle;
            }

            /// <summary>
            /// Releases the class global reference once, then the base disposes the object handle.
            /// </summary>
            protected override void Dispose (bool disposing)
            {
                if (this.class_ref != IntPtr.Zero)
                    JNIEnv.DeleteGlobalRef (this.class_ref);
                this.class_ref = IntPtr.Zero;
                base.Dispose (disposing);
            }

            /// <summary>
            /// The handle passes through Validate before the base constructor adopts it.
            /// </summary>
            public IOnMapCancelListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
            {
                // The concrete class is promoted to a global reference so it outlives this JNI
                // frame; the local reference is freed straight away.
                IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
                this.class_ref = JNIEnv.NewGlobalRef (local_ref);
                JNIEnv.DeleteLocalRef (local_ref);
            }

            /// <summary>
            /// Delegate cache for onMapCancel on managed implementations such as the Implementor
            /// below.
            /// </summary>
            static Delegate cb_onMapCancel;
#pragma warning disable 0169
            static Delegate GetOnMapCancelHandler ()
            {
                if (cb_onMapCancel == null)
                    cb_onMapCancel = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnMapCancel);
                return cb_onMapCancel;
            }

            /// <summary>
            /// Java onMapCancel on a managed implementation: finds the managed object and calls its
            /// OnMapCancel.
            /// </summary>
            static void n_OnMapCancel (IntPtr jnienv, IntPtr native__this)
            {
                global::Com.Dordario.Casiomap.WorldMapView.IOnMapCancelListener __this = global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView.IOnMapCancelListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                __this.OnMapCancel ();
            }
#pragma warning restore 0169

            /// <summary>
            /// Method ID for onMapCancel, looked up on first use and kept per instance.
            /// </summary>
            IntPtr id_onMapCancel;
            public void OnMapCancel ()
            {
                if (id_onMapCancel == IntPtr.Zero)
                    id_onMapCancel = JNIEnv.GetMethodID (class_ref, "onMapCancel", "()V");
                // No arguments, so the call takes only the object handle and the method ID.
                JNIEnv.CallVoidMethod (Handle, id_onMapCancel);
            }

        }

        /// <summary>
        /// Java-visible class for the MapCancel event; Java calls to onMapCancel on it reach the
        /// managed method here.
        /// </summary>
        [global::Android.Runtime.Register ("mono/com/dordario/casiomap/WorldMapView_OnMapCancelListenerImplementor")]
        internal sealed class IOnMapCancelListenerImplementor : global::Java.Lang.Object, IOnMapCancelListener {

            /// <summary>
            /// Sender for the MapCancel handlers, set to the view by the event accessor.
            /// </summary>
            object sender;

            public IOnMapCancelListenerImplementor (object sender)
                : base (
                    global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/dordario/casiomap/WorldMapView_OnMapCancelListenerImplementor", "()V"),
                    JniHandleOwnership.TransferLocalRef)
            {
                // Completes the Java ()V constructor for the object started in the base
                // constructor call.
                global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
                this.sender = sender;
            }
            /// <summary>
            /// Multicast handler field that the MapCancel accessors add to and remove from.
            /// </summary>
            public EventHandler Handler;
            public void OnMapCancel ()
            {
                // Local copy so the null check and the call see the same delegate.
                var __h = Handler;
                if (__h != null)
                    __h (sender, new EventArgs ());
            }

            /// <summary>
            /// True when MapCancel has no handlers left, which is when the Java listener gets
            /// cleared.
            /// </summary>
            internal static bool __IsEmpty (IOnMapCancelListenerImplementor value)
            {
                return value.Handler == null;
            }
        }

        // Metadata.xml XPath interface reference: path="/api/package[@name='com.dordario.casiomap']/interface[@name='WorldMapView.OnMapFinishListener']"
        [global::Android.Runtime.Register("com/dordario/casiomap/WorldMapView$OnMapFinishListener", "", "Com.Dordario.Casiomap.WorldMapView/IOnMapFinishListenerInvoker")]
        public interface IOnMapFinishListener : IJavaObject
        {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/interface[@name='WorldMapView.OnMapFinishListener']/method[@name='onMapFinish' and count(parameter)=0]"
            [Register("onMapFinish", "()V", "GetOnMapFinishHandler:Com.Dordario.Casiomap.WorldMapView/IOnMapFinishListenerInvoker, ObtaRel.Droid")]
            void OnMapFinish ();
        }

        /// <summary>
        /// Invoker for OnMapFinishListener: wraps a peerless Java implementation so OnMapFinish
        /// calls reach Java.
        /// </summary>
        [global::Android.Runtime.Register ("com/dordario/casiomap/WorldMapView$OnMapFinishListener", DoNotGenerateAcw=true)]
        internal class IOnMapFinishListenerInvoker : global::Java.Lang.Object, IOnMapFinishListener
        {
            /// <summary>
            /// Keyed by the interface name and used for the instance check in Validate.
            /// </summary>
            internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dordario/casiomap/WorldMapView$OnMapFinishListener", typeof (IOnMapFinishListenerInvoker));

            static IntPtr java_class_ref {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get { return _members; }
            }

            /// <summary>
            /// Per-instance concrete class, so method lookups use the implementation class.
            /// </summary>
            protected override IntPtr ThresholdClass {
                get { return class_ref; }
            }

            protected override global::System.Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Global class reference owned by this Invoker; Dispose deletes it.
            /// </summary>
            IntPtr class_ref;

            public static IOnMapFinishListener GetObject (IntPtr handle, JniHandleOwnership transfer)
            {
                return global::Java.Lang.Object.GetObject<IOnMapFinishListener> (handle, transfer);
            }

            /// <summary>
            /// Rejects a handle that is not an OnMapFinishListener with InvalidCastException before
            /// the wrapper is built.
            /// </summary>
            static IntPtr Validate (IntPtr handle)
            {
                if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                    throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                                JNIEnv.GetClassNameFromInstance (handle), "com.dordario.casiomap.WorldMapView.OnMapFinishListener"));
                return handle;
            }

            /// <summary>
            /// Deletes the class reference only if set, then zeroes it, so repeated Dispose calls
            /// are harmless to it.
            /// </summary>
            protected override void Dispose (bool disposing)
            {
                if (this.class_ref != IntPtr.Zero)
                    JNIEnv.DeleteGlobalRef (this.class_ref);
                this.class_ref = IntPtr.Zero;
                base.Dispose (disposing);
            }

            /// <summary>
            /// The validated handle is adopted by the base constructor according to transfer.
            /// </summary>
            public IOnMapFinishListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
            {
                // Local class reference promoted to a global one and then deleted.
                IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
                this.class_ref = JNIEnv.NewGlobalRef (local_ref);
                JNIEnv.DeleteLocalRef (local_ref);
            }

            /// <summary>
            /// Delegate cache for onMapFinish on managed implementations.
            /// </summary>
            static Delegate cb_onMapFinish;
#pragma warning disable 0169
            static Delegate GetOnMapFinishHandler ()
            {
                if (cb_onMapFinish == null)
                    cb_onMapFinish = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnMapFinish);
                return cb_onMapFinish;
            }

            /// <summary>
            /// Java onMapFinish on a managed implementation calls its OnMapFinish here.
            /// </summary>
            static void n_OnMapFinish (IntPtr jnienv, IntPtr native__this)
            {
                global::Com.Dordario.Casiomap.WorldMapView.IOnMapFinishListener __this = global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView.IOnMapFinishListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                __this.OnMapFinish ();
            }
#pragma warning restore 0169

            /// <summary>
            /// Lazily cached method ID for onMapFinish ()V.
            /// </summary>
            IntPtr id_onMapFinish;
            public void OnMapFinish ()
            {
                if (id_onMapFinish == IntPtr.Zero)
                    id_onMapFinish = JNIEnv.GetMethodID (class_ref, "onMapFinish", "()V");
                // Calls onMapFinish on the wrapped Java object with no arguments.
                JNIEnv.CallVoidMethod (Handle, id_onMapFinish);
            }

        }

        /// <summary>
        /// Java-visible class for the MapFinish event; its onMapFinish comes back to the managed
        /// method below.
        /// </summary>
        [global::Android.Runtime.Register ("mono/com/dordario/casiomap/WorldMapView_OnMapFinishListenerImplementor")]
        internal sealed class IOnMapFinishListenerImplementor : global::Java.Lang.Object, IOnMapFinishListener {

            /// <summary>
            /// Sender handed to MapFinish handlers, the view that created this implementor.
            /// </summary>
            object sender;

            public IOnMapFinishListenerImplementor (object sender)
                : base (
                    global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/dordario/casiomap/WorldMapView_OnMapFinishListenerImplementor", "()V"),
                    JniHandleOwnership.TransferLocalRef)
            {
                // Completes Java construction of the implementor's Java object.
                global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
                this.sender = sender;
            }
            /// <summary>
            /// Handler field changed by the MapFinish event accessors.
            /// </summary>
            public EventHandler Handler;
            public void OnMapFinish ()
            {
                // Local copy guards against the field becoming null between check and call.
                var __h = Handler;
                if (__h != null)
                    __h (sender, new EventArgs ());
            }

            /// <summary>
            /// True when MapFinish has no handlers, the point at which the Java listener is set to
            /// null.
            /// </summary>
            internal static bool __IsEmpty (IOnMapFinishListenerImplementor value)
            {
                return value.Handler == null;
            }
        }

        // Metadata.xml XPath interface reference: path="/api/package[@name='com.dordario.casiomap']/interface[@name='WorldMapView.OnMapStartListener']"
        [global::Android.Runtime.Register("com/dordario/casiomap/WorldMapView$OnMapStartListener", "", "Com.Dordario.Casiomap.WorldMapView/IOnMapStartListenerInvoker")]
        public interface IOnMapStartListener : IJavaObject
        {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.dordario.casiomap']/interface[@name='WorldMapView.OnMapStartListener']/method[@name='onMapStart' and count(parameter)=0]"
            [Register("onMapStart", "()V", "GetOnMapStartHandler:Com.Dordario.Casiomap.WorldMapView/IOnMapStartListenerInvoker, ObtaRel.Droid")]
            void OnMapStart ();
        }

        /// <summary>
        /// Invoker for OnMapStartListener: wraps a peerless Java implementation so OnMapStart calls
        /// reach Java.
        /// </summary>
        [global::Android.Runtime.Register ("com/dordario/casiomap/WorldMapView$OnMapStartListener", DoNotGenerateAcw=true)]
        internal class IOnMapStartListenerInvoker : global::Java.Lang.Object, IOnMapStartListener
        {
            /// <summary>
            /// Keyed by the interface name, supplying the class handle for Validate.
            /// </summary>
            internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dordario/casiomap/WorldMapView$OnMapStartListener", typeof (IOnMapStartListenerInvoker));

            static IntPtr java_class_ref {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get { return _members; }
            }

            /// <summary>
            /// Returns the wrapped object's concrete class held in class_ref.
            /// </summary>
            protected override IntPtr ThresholdClass {
                get { return class_ref; }
            }

            protected override global::System.Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Global class reference created in the constructor and deleted in Dispose.
            /// </summary>
            IntPtr class_ref;

            public static IOnMapStartListener GetObject (IntPtr handle, JniHandleOwnership transfer)
            {
                return global::Java.Lang.Object.GetObject<IOnMapStartListener> (handle, transfer);
            }

            /// <summary>
            /// Throws InvalidCastException naming the actual Java class when the handle does not
            /// implement OnMapStartListener.
            /// </summary>
            static IntPtr Validate (IntPtr handle)
            {
                if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                    throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                                JNIEnv.GetClassNameFromInstance (handle), "com.dordario.casiomap.WorldMapView.OnMapStartListener"));
                return handle;
            }

            /// <summary>
            /// Deletes the class global reference once and clears the field before base disposal.
            /// </summary>
            protected override void Dispose (bool disposing)
            {
                if (this.class_ref != IntPtr.Zero)
                    JNIEnv.DeleteGlobalRef (this.class_ref);
                this.class_ref = IntPtr.Zero;
                base.Dispose (disposing);
            }

            /// <summary>
            /// The handle is checked by Validate first, then adopted by the base constructor.
            /// </summary>
            public IOnMapStartListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
            {
                // Makes the concrete class reference global and frees the local one.
                IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
                this.class_ref = JNIEnv.NewGlobalRef (local_ref);
                JNIEnv.DeleteLocalRef (local_ref);
            }

            /// <summary>
            /// Delegate cache for onMapStart on managed implementations.
            /// </summary>
            static Delegate cb_onMapStart;
#pragma warning disable 0169
            static Delegate GetOnMapStartHandler ()
            {
                if (cb_onMapStart == null)
                    cb_onMapStart = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnMapStart);
                return cb_onMapStart;
            }

            /// <summary>
            /// Java onMapStart on a managed implementation reaches its OnMapStart here.
            /// </summary>
            static void n_OnMapStart (IntPtr jnienv, IntPtr native__this)
            {
                global::Com.Dordario.Casiomap.WorldMapView.IOnMapStartListener __this = global::Java.Lang.Object.GetObject<global::Com.Dordario.Casiomap.WorldMapView.IOnMapStartListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                __this.OnMapStart ();
            }
#pragma warning restore 0169

            /// <summary>
            /// Method ID for onMapStart, resolved on first call and kept per instance.
            /// </summary>
            IntPtr id_onMapStart;
            public void OnMapStart ()
            {
                if (id_onMapStart == IntPtr.Zero)
                    id_onMapStart = JNIEnv.GetMethodID (class_ref, "onMapStart", "()V");
                // Invokes onMapStart ()V on the wrapped Java object.
                JNIEnv.CallVoidMethod (Handle, id_onMapStart);
            }

        }

        /// <summary>
        /// Java-visible class for the MapStart event; its onMapStart comes back to the managed
        /// method below.
        /// </summary>
        [global::Android.Runtime.Register ("mono/com/dordario/casiomap/WorldMapView_OnMapStartListenerImplementor")]
        internal sealed class IOnMapStartListenerImplementor : global::Java.Lang.Object, IOnMapStartListener {

            /// <summary>
            /// Sender for MapStart handlers, set to the view by the event accessor.
            /// </summary>
            object sender;

            public IOnMapStartListenerImplementor (object sender)
                : base (
                    global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/dordario/casiomap/WorldMapView_OnMapStartListenerImplementor", "()V"),
                    JniHandleOwnership.TransferLocalRef)
            {
                // Completes the Java ()V constructor for this implementor's Java object.
                global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
                this.sender = sender;
            }
            /// <summary>
            /// Handler field the MapStart accessors add to and remove from.
            /// </summary>
            public EventHandler Handler;
            public void OnMapStart ()
            {
                // Local copy so a concurrent removal cannot null the delegate between check and
                // call.
                var __h = Handler;
                if (__h != null)
                    __h (sender, new EventArgs ());
            }

            /// <summary>
            /// True when MapStart has no handlers left.
            /// </summary>
            internal static bool __IsEmpty (IOnMapStartListenerImplementor value)
            {
                return value.Handler == null;
            }
        }

        public event EventHandler MapStart {
                // Adding: EventHelper checks the weak reference. If no live implementor exists, it
                // creates one with this view as sender, installs it through SetOnMapStartListener
                // and stores it, then adds the handler to its Handler field. Later additions reuse
                // that implementor.
                add {Java.Interop.EventHelper.AddEventHandler<IOnMapStartListener, IOnMapStartListenerImplementor>(ref weak_implementor_SetOnMapStartListener, __CreateIOnMapStartListenerImplementor, SetOnMapStartListener, __h => __h.Handler += value);}
                // Removing: the handler is taken off the live implementor. Once Handler is empty,
                // the Java listener is cleared with SetOnMapStartListener(null) and the weak
                // reference is dropped. If no live implementor exists, nothing happens.
                remove {Java.Interop.EventHelper.RemoveEventHandler<IOnMapStartListener, IOnMapStartListenerImplementor>(ref weak_implementor_SetOnMapStartListener, IOnMapStartListenerImplementor.__IsEmpty, __v => SetOnMapStartListener(null), __h => __h.Handler -= value);}
            }

            /// <summary>
            /// Factory EventHelper calls when MapStart needs a new implementor; it passes this view
            /// as the sender.
            /// </summary>
            private IOnMapStartListenerImplementor __CreateIOnMapStartListenerImplementor()
            {
                return new IOnMapStartListenerImplementor(this);
            }
            /// <summary>
            /// Weak, so this view does not keep the implementor alive by itself. It becomes null
            /// when the last MapStart handler is removed, and the next addition installs a new
            /// implementor.
            /// </summary>
            private System.WeakReference weak_implementor_SetOnMapStartListener;

        public event EventHandler MapFinish {
                // Same add path as MapStart, through SetOnMapFinishListener and the MapFinish
                // implementor.
                add {Java.Interop.EventHelper.AddEventHandler<IOnMapFinishListener, IOnMapFinishListenerImplementor>(ref weak_implementor_SetOnMapFinishListener, __CreateIOnMapFinishListenerImplementor, SetOnMapFinishListener, __h => __h.Handler += value);}
                // Clears the Java finish listener once the implementor's Handler is empty.
                remove {Java.Interop.EventHelper.RemoveEventHandler<IOnMapFinishListener, IOnMapFinishListenerImplementor>(ref weak_implementor_SetOnMapFinishListener, IOnMapFinishListenerImplementor.__IsEmpty, __v => SetOnMapFinishListener(null), __h => __h.Handler -= value);}
            }

            private IOnMapFinishListenerImplementor __CreateIOnMapFinishListenerImplementor()
            {
                // Creates the MapFinish implementor with this view as sender.
                return new IOnMapFinishListenerImplementor(this);
            }
            /// <summary>
            /// Weak link to the current MapFinish implementor, reset when its last handler goes.
            /// </summary>
            private System.WeakReference weak_implementor_SetOnMapFinishListener;

        public event EventHandler<TappedEventArgs> Tapped {
                // Tapped shares one implementor and weak reference with Scaled and Dragged. For
                // example, adding a Tapped handler and then a Dragged handler creates and installs
                // one implementor once, and both handlers sit on it.
                add {Java.Interop.EventHelper.AddEventHandler<IOnMapGestureEventListener, IOnMapGestureEventListenerImplementor>(ref weak_implementor_SetOnMapGestureEventListener, __CreateIOnMapGestureEventListenerImplementor, SetOnMapGestureEventListener, __h => __h.OnTappedHandler += value);}
                // Removing a Tapped handler clears the Java gesture listener only if Scaled and
                // Dragged have no handlers either, as __IsEmpty checks all three fields.
                remove {Java.Interop.EventHelper.RemoveEventHandler<IOnMapGestureEventListener, IOnMapGestureEventListenerImplementor>(ref weak_implementor_SetOnMapGestureEventListener, IOnMapGestureEventListenerImplementor.__IsEmpty, __v => SetOnMapGestureEventListener(null), __h => __h.OnTappedHandler -= value);}
            }

        public event EventHandler<ScaledEventArgs> Scaled {
                // Adds to OnScaledHandler on the shared gesture implementor, creating and
                // installing it only if none is live.
                add {Java.Interop.EventHelper.AddEventHandler<IOnMapGestureEventListener, IOnMapGestureEventListenerImplementor>(ref weak_implementor_SetOnMapGestureEventListener, __CreateIOnMapGestureEventListenerImplementor, SetOnMapGestureEventListener, __h => __h.OnScaledHandler += value);}
                // Removes from OnScaledHandler; the listener stays installed while a Tapped or
                // Dragged handler remains.
                remove {Java.Interop.EventHelper.RemoveEventHandler<IOnMapGestureEventListener, IOnMapGestureEventListenerImplementor>(ref weak_implementor_SetOnMapGestureEventListener, IOnMapGestureEventListenerImplementor.__IsEmpty, __v => SetOnMapGestureEventListener(null), __h => __h.OnScaledHandler -= value);}
            }

        public event EventHandler<DraggedEventArgs> Dragged {
                // Adds to OnDraggedHandler on the shared gesture implementor.
                add {Java.Interop.EventHelper.AddEventHandler<IOnMapGestureEventListener, IOnMapGestureEventListenerImplementor>(ref weak_implementor_SetOnMapGestureEventListener, __CreateIOnMapGestureEventListenerImplementor, SetOnMapGestureEventListener, __h => __h.OnDraggedHandler += value);}
                // Removes from OnDraggedHandler, clearing the Java listener only when all three
                // gesture handlers are gone.
                remove {Java.Interop.EventHelper.RemoveEventHandler<IOnMapGestureEventListener, IOnMapGestureEventListenerImplementor>(ref weak_implementor_SetOnMapGestureEventListener, IOnMapGestureEventListenerImplementor.__IsEmpty, __v => SetOnMapGestureEventListener(null), __h => __h.OnDraggedHandler -= value);}
            }

            private IOnMapGestureEventListenerImplementor __CreateIOnMapGestureEventListenerImplementor()
            {
                // One factory serves all three gesture events, so they always share the same
                // implementor.
                return new IOnMapGestureEventListenerImplementor(this);
            }
            /// <summary>
            /// Shared weak reference for Tapped, Scaled and Dragged; it becomes null only after all
            /// three are empty.
            /// </summary>
            private System.WeakReference weak_implementor_SetOnMapGestureEventListener;

        public event EventHandler MapCancel {
                // Adds a MapCancel handler, installing the cancel implementor through
                // SetOnMapCancelListener the first time.
                add {Java.Interop.EventHelper.AddEventHandler<IOnMapCancelListener, IOnMapCancelListenerImplementor>(ref weak_implementor_SetOnMapCancelListener, __CreateIOnMapCancelListenerImplementor, SetOnMapCancelListener, __h => __h.Handler += value);}
                // Clears the Java cancel listener when the last MapCancel handler is removed.
                remove {Java.Interop.EventHelper.RemoveEventHandler<IOnMapCancelListener, IOnMapCancelListenerImplementor>(ref weak_implementor_SetOnMapCancelListener, IOnMapCancelListenerImplementor.__IsEmpty, __v => SetOnMapCancelListener(null), __h => __h.Handler -= value);}
            }

            private IOnMapCancelListenerImplementor __CreateIOnMapCancelListenerImplementor()
            {
                // Creates the MapCancel implementor with this view as sender.
                return new IOnMapCancelListenerImplementor(this);
            }
            /// <summary>
            /// Weak link to the MapCancel implementor, dropped when its Handler becomes empty.
            /// </summary>
            private System.WeakReference weak_implementor_SetOnMapCancelListener;
    }
}
