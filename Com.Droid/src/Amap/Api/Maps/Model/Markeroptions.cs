/*
 * Wraps the Java class com/amap/api/maps/model/MarkerOptions so managed code can build and read
 * marker settings through JNI. Each property getter calls the matching Java getter. Each builder
 * method packs its arguments into a JniArgumentValue buffer, calls the Java method, and wraps the
 * MarkerOptions reference that Java returns, so calls can be chained. All calls go through the
 * shared static _members table and are keyed by strings of the form name.signature, which must
 * match the Java method exactly. Methods that pass strings or lists first create a temporary local
 * JNI reference and release it in a finally block once the Java call returns.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace Com.Amap.Api.Maps.Model
{
    /// <summary>
    /// Binds this managed type to the existing Java class; DoNotGenerateAcw tells the build not to
    /// emit a Java callable wrapper, because the Java class already exists and nothing here
    /// overrides it in Java. IParcelable is satisfied by DescribeContents and WriteToParcel, which
    /// both forward to Java.
    /// </summary>
    [Register("com/amap/api/maps/model/MarkerOptions", DoNotGenerateAcw = true)]
    public sealed class MarkerOptions : Java.Lang.Object, global::Android.OS.IParcelable
    {
        /// <summary>
        /// Each access reads the static CREATOR field again through JNI; the key carries the
        /// field's type descriptor, which must match the Java field exactly. The local reference
        /// returned by the read is handed to the wrapper (TransferLocalRef), so the wrapper owns it
        /// from then on.
        /// </summary>
        [Register("CREATOR")]
        public static MarkerOptionsCreator Creator { get => Java.Lang.Object.GetObject<MarkerOptionsCreator>(_members.StaticFields.GetObjectValue("CREATOR.Lcom/amap/api/maps/model/MarkerOptionsCreator;").Handle, JniHandleOwnership.TransferLocalRef); }
        /// <summary>
        /// JNI class handle taken from the peer type in _members; 'new' hides the base class_ref so
        /// lookups use this Java class rather than java.lang.Object.
        /// </summary>
        internal static new IntPtr class_ref
        {
            get => _members.JniPeerType.PeerReference.Handle;
        }

        /// <summary>
        /// Supplies the shared member table to the base Java.Lang.Object, so any base-class JNI
        /// calls resolve against this Java class.
        /// </summary>
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get => _members;
        }

        /// <summary>
        /// ThresholdClass and ThresholdType tell the base Java.Lang.Object which Java class and
        /// managed type this wrapper binds; both come from _members, so they cannot drift apart.
        /// </summary>
        protected override IntPtr ThresholdClass
        {
            get => _members.JniPeerType.PeerReference.Handle;
        }

        protected override global::System.Type ThresholdType
        {
            get => _members.ManagedPeerType;
        }

        /// <summary>
        /// Used when the runtime wraps a Java MarkerOptions that already exists; transfer states
        /// whether this wrapper takes ownership of javaReference or leaves it with the caller.
        /// </summary>
        internal MarkerOptions(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Binds the Java no-argument constructor, signature ()V.
        /// </summary>
        [Register(".ctor", "()V", "")]
        public unsafe MarkerOptions() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // The base constructor is given a zero handle. If a Java peer is nonetheless already
            // attached at this point, no second Java object is created.
            if (Handle != IntPtr.Zero)
                return;

            // Begins creating the Java object through its ()V constructor and returns a local
            // reference to it.
            var __o = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
            // The handle must be attached before FinishCreateInstance runs, because that call
            // receives this and works on its Java peer; TransferLocalRef lets the wrapper take
            // over the local reference.
            SetHandle(__o.Handle, JniHandleOwnership.TransferLocalRef);
            // Completes construction with the same ()V signature used in StartCreateInstance; the
            // two must agree.
            _members.InstanceMethods.FinishCreateInstance("()V", this, null);
        }

        /// <summary>
        /// The float getters (Alpha, AnchorU, AnchorV, AngleOffset, RotateAngle, ZIndex) receive a
        /// JNI float as System.Single. Nothing is cached on the managed side, so every read is a
        /// fresh Java call.
        /// </summary>
        public unsafe float Alpha
        {
            [Register("getAlpha", "()F", "GetGetAlphaHandler")]
            get
            {
                // The name.signature string is the lookup key in _members. The first use resolves
                // the Java method ID and later uses reuse it; a mismatch with the Java method
                // fails only at run time, when the getter is first called.
                const string __id = "getAlpha.()F";
                return _members.InstanceMethods.InvokeAbstractSingleMethod(__id, this, null);
            }
        }

        public unsafe float AnchorU
        {
            [Register("getAnchorU", "()F", "GetGetAnchorUHandler")]
            get
            {
                const string __id = "getAnchorU.()F";
                return _members.InstanceMethods.InvokeAbstractSingleMethod(__id, this, null);
            }
        }

        public unsafe float AnchorV
        {
            [Register("getAnchorV", "()F", "GetGetAnchorVHandler")]
            get
            {
                const string __id = "getAnchorV.()F";
                return _members.InstanceMethods.InvokeAbstractSingleMethod(__id, this, null);
            }
        }

        public unsafe float AngleOffset
        {
            [Register("getAngleOffset", "()F", "GetGetAngleOffsetHandler")]
            get
            {
                const string __id = "getAngleOffset.()F";
                return _members.InstanceMethods.InvokeAbstractSingleMethod(__id, this, null);
            }
        }

        public unsafe int DisplayLevel
        {
            [Register("getDisplayLevel", "()I", "GetGetDisplayLevelHandler")]
            get
            {
                const string __id = "getDisplayLevel.()I";
                // A JNI int (signature I) maps directly to a 32-bit C# int.
                return _members.InstanceMethods.InvokeAbstractInt32Method(__id, this, null);
            }
        }

        public unsafe BitmapDescriptor Icon
        {
            [Register("getIcon", "()Lcom/amap/api/maps/model/BitmapDescriptor;", "GetGetIconHandler")]
            get
            {
                const string __id = "getIcon.()Lcom/amap/api/maps/model/BitmapDescriptor;";
                // The returned local reference is handed to a BitmapDescriptor wrapper, which owns
                // it from then on.
                return Java.Lang.Object.GetObject<BitmapDescriptor>(_members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        public unsafe global::System.Collections.Generic.IList<Com.Amap.Api.Maps.Model.BitmapDescriptor> Icons
        {
            [Register("getIcons", "()Ljava/util/ArrayList;", "GetGetIconsHandler")]
            get
            {
                const string __id = "getIcons.()Ljava/util/ArrayList;";
                // The Java method returns a java.util.ArrayList. JavaList wraps that list rather
                // than copying it into a managed list, so reads on the result go back through JNI.
                return global::Android.Runtime.JavaList<Com.Amap.Api.Maps.Model.BitmapDescriptor>.FromJniHandle(_members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        public unsafe int InfoWindowOffsetX
        {
            [Register("getInfoWindowOffsetX", "()I", "GetGetInfoWindowOffsetXHandler")]
            get
            {
                const string __id = "getInfoWindowOffsetX.()I";
                // Reads the X part of the info-window offset; SetInfoWindowOffset passes it as its
                // first int argument.
                return _members.InstanceMethods.InvokeAbstractInt32Method(__id, this, null);
            }
        }

        public unsafe int InfoWindowOffsetY
        {
            [Register("getInfoWindowOffsetY", "()I", "GetGetInfoWindowOffsetYHandler")]
            get
            {
                const string __id = "getInfoWindowOffsetY.()I";
                return _members.InstanceMethods.InvokeAbstractInt32Method(__id, this, null);
            }
        }

        public unsafe bool IsBelowMaskLayer
        {
            [Register("isBelowMaskLayer", "()Z", "GetIsBelowMaskLayerHandler")]
            get
            {
                const string __id = "isBelowMaskLayer.()Z";
                // The boolean getters map a JNI boolean (signature Z) to bool; like the other
                // getters, each read is a new Java call.
                return _members.InstanceMethods.InvokeAbstractBooleanMethod(__id, this, null);
            }
        }

        public unsafe bool IsDraggable
        {
            [Register("isDraggable", "()Z", "GetIsDraggableHandler")]
            get
            {
                const string __id = "isDraggable.()Z";
                return _members.InstanceMethods.InvokeAbstractBooleanMethod(__id, this, null);
            }
        }

        public unsafe bool IsFlat
        {
            [Register("isFlat", "()Z", "GetIsFlatHandler")]
            get
            {
                const string __id = "isFlat.()Z";
                return _members.InstanceMethods.InvokeAbstractBooleanMethod(__id, this, null);
            }
        }

        public unsafe bool IsGps
        {
            [Register("isGps", "()Z", "GetIsGpsHandler")]
            get
            {
                const string __id = "isGps.()Z";
                return _members.InstanceMethods.InvokeAbstractBooleanMethod(__id, this, null);
            }
        }

        public unsafe bool IsInfoWindowAutoOverturn
        {
            [Register("isInfoWindowAutoOverturn", "()Z", "GetIsInfoWindowAutoOverturnHandler")]
            get
            {
                const string __id = "isInfoWindowAutoOverturn.()Z";
                return _members.InstanceMethods.InvokeAbstractBooleanMethod(__id, this, null);
            }
        }

        public unsafe bool IsInfoWindowEnable
        {
            [Register("isInfoWindowEnable", "()Z", "GetIsInfoWindowEnableHandler")]
            get
            {
                const string __id = "isInfoWindowEnable.()Z";
                return _members.InstanceMethods.InvokeAbstractBooleanMethod(__id, this, null);
            }
        }

        public unsafe bool IsPerspective
        {
            [Register("isPerspective", "()Z", "GetIsPerspectiveHandler")]
            get
            {
                const string __id = "isPerspective.()Z";
                return _members.InstanceMethods.InvokeAbstractBooleanMethod(__id, this, null);
            }
        }

        public unsafe bool IsRotatingMode
        {
            [Register("isRotatingMode", "()Z", "GetIsRotatingModeHandler")]
            get
            {
                const string __id = "isRotatingMode.()Z";
                return _members.InstanceMethods.InvokeAbstractBooleanMethod(__id, this, null);
            }
        }

        public unsafe bool IsVisible
        {
            [Register("isVisible", "()Z", "GetIsVisibleHandler")]
            get
            {
                const string __id = "isVisible.()Z";
                return _members.InstanceMethods.InvokeAbstractBooleanMethod(__id, this, null);
            }
        }

        public unsafe int Period
        {
            [Register("getPeriod", "()I", "GetGetPeriodHandler")]
            get
            {
                const string __id = "getPeriod.()I";
                // Read back as a plain int; this wrapper applies no unit or range to the value.
                return _members.InstanceMethods.InvokeAbstractInt32Method(__id, this, null);
            }
        }

        public unsafe LatLng Position
        {
            [Register("getPosition", "()Lcom/amap/api/maps/model/LatLng;", "GetGetPositionHandler")]
            get
            {
                const string __id = "getPosition.()Lcom/amap/api/maps/model/LatLng;";
                // Wraps the LatLng reference that Java returns and takes ownership of the local
                // reference.
                return Java.Lang.Object.GetObject<LatLng>(_members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        public unsafe float RotateAngle
        {
            [Register("getRotateAngle", "()F", "GetGetRotateAngleHandler")]
            get
            {
                const string __id = "getRotateAngle.()F";
                return _members.InstanceMethods.InvokeAbstractSingleMethod(__id, this, null);
            }
        }

        public unsafe string Snippet
        {
            [Register("getSnippet", "()Ljava/lang/String;", "GetGetSnippetHandler")]
            get
            {
                const string __id = "getSnippet.()Ljava/lang/String;";
                // JNIEnv.GetString turns the java.lang.String into a managed string; with
                // TransferLocalRef it also releases the local reference once the conversion is
                // done.
                return Android.Runtime.JNIEnv.GetString(_members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        public unsafe string Title
        {
            [Register("getTitle", "()Ljava/lang/String;", "GetGetTitleHandler")]
            get
            {
                const string __id = "getTitle.()Ljava/lang/String;";
                // Same string conversion and release as Snippet, applied to the result of
                // getTitle.
                return Android.Runtime.JNIEnv.GetString(_members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        public unsafe float ZIndex
        {
            [Register("getZIndex", "()F", "GetGetZIndexHandler")]
            get
            {
                const string __id = "getZIndex.()F";
                // Last float getter; it reads the value that InvokeZIndex passes to Java.
                return _members.InstanceMethods.InvokeAbstractSingleMethod(__id, this, null);
            }
        }

        /// <summary>
        /// Builder-style setter: the Java method takes one float and returns a MarkerOptions. The
        /// wrapper for that result is returned, so calls such as InvokeAlpha(0.5f).Anchor(0.5f, 1f)
        /// can be chained.
        /// </summary>
        [Register("alpha", "(F)Lcom/amap/api/maps/model/MarkerOptions;", "")]
        public unsafe Com.Amap.Api.Maps.Model.MarkerOptions InvokeAlpha(float p0)
        {
            const string __id = "alpha.(F)Lcom/amap/api/maps/model/MarkerOptions;";
            // One stack slot per Java parameter, filled in signature order. The buffer lives only
            // for this call, so Java must not keep the pointer.
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue(p0);
            return Java.Lang.Object.GetObject<Com.Amap.Api.Maps.Model.MarkerOptions>(_members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// The two floats go to Java in signature order (FF): p0 first, then p1. Swapping the
        /// arguments swaps the values Java receives.
        /// </summary>
        [Register("anchor", "(FF)Lcom/amap/api/maps/model/MarkerOptions;", "")]
        public unsafe Com.Amap.Api.Maps.Model.MarkerOptions Anchor(float p0, float p1)
        {
            const string __id = "anchor.(FF)Lcom/amap/api/maps/model/MarkerOptions;";
            JniArgumentValue* __args = stackalloc JniArgumentValue[2];
            __args[0] = new JniArgumentValue(p0);
            __args[1] = new JniArgumentValue(p1);
            // The returned reference is wrapped with TransferLocalRef, like every other builder
            // method here.
            return Java.Lang.Object.GetObject<Com.Amap.Api.Maps.Model.MarkerOptions>(_members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Same single-float pattern as InvokeAlpha, here for the Java angleOffset method; this
        /// member is protected, not public.
        /// </summary>
        [Register("angleOffset", "(F)Lcom/amap/api/maps/model/MarkerOptions;", "")]
        protected unsafe Com.Amap.Api.Maps.Model.MarkerOptions InvokeAngleOffset(float p0)
        {
            const string __id = "angleOffset.(F)Lcom/amap/api/maps/model/MarkerOptions;";
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue(p0);
            return Java.Lang.Object.GetObject<Com.Amap.Api.Maps.Model.MarkerOptions>(_members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Passes the bool to Java as JNI boolean Z; the Java call's return value becomes the
        /// result for chaining.
        /// </summary>
        [Register("autoOverturnInfoWindow", "(Z)Lcom/amap/api/maps/model/MarkerOptions;", "")]
        public unsafe Com.Amap.Api.Maps.Model.MarkerOptions AutoOverturnInfoWindow(bool p0)
        {
            const string __id = "autoOverturnInfoWindow.(Z)Lcom/amap/api/maps/model/MarkerOptions;";
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue(p0);
            return Java.Lang.Object.GetObject<Com.Amap.Api.Maps.Model.MarkerOptions>(_members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Same bool pattern, for the Java belowMaskLayer method; IsBelowMaskLayer reads through
        /// the Java isBelowMaskLayer getter.
        /// </summary>
        [Register("belowMaskLayer", "(Z)Lcom/amap/api/maps/model/MarkerOptions;", "")]
        public unsafe Com.Amap.Api.Maps.Model.MarkerOptions BelowMaskLayer(bool p0)
        {
            const string __id = "belowMaskLayer.(Z)Lcom/amap/api/maps/model/MarkerOptions;";
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue(p0);
            return Java.Lang.Object.GetObject<Com.Amap.Api.Maps.Model.MarkerOptions>(_members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Part of IParcelable: returns whatever int the Java describeContents reports, with no
        /// managed-side logic.
        /// </summary>
        [Register("describeContents", "()I", "")]
        public unsafe int DescribeContents()
        {
            const string __id = "describeContents.()I";
            return _members.InstanceMethods.InvokeAbstractInt32Method(__id, this, null);
        }

        /// <summary>
        /// Passes the int as JNI I. IsDisplayLevel is not checked here, so any int, including
        /// negatives, reaches Java unchanged.
        /// </summary>
        [Register("displayLevel", "(I)Lcom/amap/api/maps/model/MarkerOptions;", "")]
        public unsafe Com.Amap.Api.Maps.Model.MarkerOptions InvokeDisplayLevel(int p0)
        {
            const string __id = "displayLevel.(I)Lcom/amap/api/maps/model/MarkerOptions;";
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue(p0);
            return Java.Lang.Object.GetObject<Com.Amap.Api.Maps.Model.MarkerOptions>(_members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Same bool-to-Z pattern; the Java return is wrapped for chaining.
        /// </summary>
        [Register("draggable", "(Z)Lcom/amap/api/maps/model/MarkerOptions;", "")]
        public unsafe Com.Amap.Api.Maps.Model.MarkerOptions Draggable(bool p0)
        {
            const string __id = "draggable.(Z)Lcom/amap/api/maps/model/MarkerOptions;";
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue(p0);
            return Java.Lang.Object.GetObject<Com.Amap.Api.Maps.Model.MarkerOptions>(_members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Passes an existing BitmapDescriptor peer to Java.
        /// </summary>
        [Register("icon", "(Lcom/amap/api/maps/model/BitmapDescriptor;)Lcom/amap/api/maps/model/MarkerOptions;", "")]
        public unsafe Com.Amap.Api.Maps.Model.MarkerOptions InvokeIcon(Com.Amap.Api.Maps.Model.BitmapDescriptor p0)
        {
            const string __id = "icon.(Lcom/amap/api/maps/model/BitmapDescriptor;)Lcom/amap/api/maps/model/MarkerOptions;";
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            // A null icon becomes a zero handle, which Java receives as null. A non-null icon
            // passes its own handle and keeps ownership of it, so nothing has to be freed here.
            __args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : ((Java.Lang.Object)p0).Handle);
            return Java.Lang.Object.GetObject<Com.Amap.Api.Maps.Model.MarkerOptions>(_members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Accepts any managed IList, but the Java method expects a java.util.ArrayList, so the
        /// list is converted before the call.
        /// </summary>
        [Register("icons", "(Ljava/util/ArrayList;)Lcom/amap/api/maps/model/MarkerOptions;", "")]
        public unsafe Com.Amap.Api.Maps.Model.MarkerOptions InvokeIcons(global::System.Collections.Generic.IList<Com.Amap.Api.Maps.Model.BitmapDescriptor> p0)
        {
            const string __id = "icons.(Ljava/util/ArrayList;)Lcom/amap/api/maps/model/MarkerOptions;";
            // ToLocalJniHandle builds a Java ArrayList from p0 and returns a local reference that
            // this method owns.
            var native_p0 = global::Android.Runtime.JavaList<Com.Amap.Api.Maps.Model.BitmapDescriptor>.ToLocalJniHandle(p0);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_p0);
                // The Java call is made while native_p0 is still valid; the list reference must
                // not be released before this line.
                var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, __args);
                return Java.Lang.Object.GetObject<Com.Amap.Api.Maps.Model.MarkerOptions>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                // Runs even if the Java call throws, so the temporary list reference is always
                // released. If this is left out, repeated calls fill the JNI local reference
                // table.
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        [Register("infoWindowEnable", "(Z)Lcom/amap/api/maps/model/MarkerOptions;", "")]
        public unsafe Com.Amap.Api.Maps.Model.MarkerOptions InfoWindowEnable(bool p0)
        {
            const string __id = "infoWindowEnable.(Z)Lcom/amap/api/maps/model/MarkerOptions;";
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue(p0);
            // Forwards the flag as Z; the value can be read back through IsInfoWindowEnable.
            return Java.Lang.Object.GetObject<Com.Amap.Api.Maps.Model.MarkerOptions>(_members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("period", "(I)Lcom/amap/api/maps/model/MarkerOptions;", "")]
        public unsafe Com.Amap.Api.Maps.Model.MarkerOptions InvokePeriod(int p0)
        {
            const string __id = "period.(I)Lcom/amap/api/maps/model/MarkerOptions;";
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue(p0);
            // Sends the int unchanged; Period reads back whatever Java stores.
            return Java.Lang.Object.GetObject<Com.Amap.Api.Maps.Model.MarkerOptions>(_members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("perspective", "(Z)Lcom/amap/api/maps/model/MarkerOptions;", "")]
        public unsafe Com.Amap.Api.Maps.Model.MarkerOptions Perspective(bool p0)
        {
            const string __id = "perspective.(Z)Lcom/amap/api/maps/model/MarkerOptions;";
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue(p0);
            // Same bool pattern, forwarded to the Java perspective method.
            return Java.Lang.Object.GetObject<Com.Amap.Api.Maps.Model.MarkerOptions>(_members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Sets the position from an existing LatLng peer.
        /// </summary>
        [Register("position", "(Lcom/amap/api/maps/model/LatLng;)Lcom/amap/api/maps/model/MarkerOptions;", "")]
        public unsafe Com.Amap.Api.Maps.Model.MarkerOptions InvokePosition(Com.Amap.Api.Maps.Model.LatLng p0)
        {
            const string __id = "position.(Lcom/amap/api/maps/model/LatLng;)Lcom/amap/api/maps/model/MarkerOptions;";
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            // Null becomes a zero handle, which is Java null. A non-null LatLng passes its handle
            // without handing over ownership.
            __args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : ((Java.Lang.Object)p0).Handle);
            return Java.Lang.Object.GetObject<Com.Amap.Api.Maps.Model.MarkerOptions>(_members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("rotateAngle", "(F)Lcom/amap/api/maps/model/MarkerOptions;", "")]
        public unsafe Com.Amap.Api.Maps.Model.MarkerOptions InvokeRotateAngle(float p0)
        {
            const string __id = "rotateAngle.(F)Lcom/amap/api/maps/model/MarkerOptions;";
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue(p0);
            // Sends one float, read back through RotateAngle; no range is enforced on the managed
            // side.
            return Java.Lang.Object.GetObject<Com.Amap.Api.Maps.Model.MarkerOptions>(_members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Takes a list of icons plus one float, in that order, matching the (ArrayList, F)
        /// signature.
        /// </summary>
        [Register("rotatingIcons", "(Ljava/util/ArrayList;F)Lcom/amap/api/maps/model/MarkerOptions;", "")]
        public unsafe Com.Amap.Api.Maps.Model.MarkerOptions RotatingIcons(global::System.Collections.Generic.IList<Com.Amap.Api.Maps.Model.BitmapDescriptor> p0, float p1)
        {
            const string __id = "rotatingIcons.(Ljava/util/ArrayList;F)Lcom/amap/api/maps/model/MarkerOptions;";
            // Converts p0 into a local Java ArrayList reference, exactly as InvokeIcons does.
            var native_p0 = global::Android.Runtime.JavaList<Com.Amap.Api.Maps.Model.BitmapDescriptor>.ToLocalJniHandle(p0);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue(native_p0);
                // The float goes into the second slot, after the list, as the Java signature
                // requires.
                __args[1] = new JniArgumentValue(p1);
                var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, __args);
                return Java.Lang.Object.GetObject<Com.Amap.Api.Maps.Model.MarkerOptions>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                // Releases the temporary list reference in every case, including when the call
                // throws.
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        [Register("setFlat", "(Z)Lcom/amap/api/maps/model/MarkerOptions;", "")]
        public unsafe Com.Amap.Api.Maps.Model.MarkerOptions SetFlat(bool p0)
        {
            const string __id = "setFlat.(Z)Lcom/amap/api/maps/model/MarkerOptions;";
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue(p0);
            // The Java method name here is setFlat; it returns a MarkerOptions for chaining like
            // the other builder methods.
            return Java.Lang.Object.GetObject<Com.Amap.Api.Maps.Model.MarkerOptions>(_members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("setGps", "(Z)Lcom/amap/api/maps/model/MarkerOptions;", "")]
        public unsafe Com.Amap.Api.Maps.Model.MarkerOptions SetGps(bool p0)
        {
            const string __id = "setGps.(Z)Lcom/amap/api/maps/model/MarkerOptions;";
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue(p0);
            // Bool forwarded as Z to setGps; IsGps reads it back.
            return Java.Lang.Object.GetObject<Com.Amap.Api.Maps.Model.MarkerOptions>(_members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Two ints go in signature order: p0 first, then p1. They are read back separately through
        /// InfoWindowOffsetX and InfoWindowOffsetY.
        /// </summary>
        [Register("setInfoWindowOffset", "(II)Lcom/amap/api/maps/model/MarkerOptions;", "")]
        public unsafe Com.Amap.Api.Maps.Model.MarkerOptions SetInfoWindowOffset(int p0, int p1)
        {
            const string __id = "setInfoWindowOffset.(II)Lcom/amap/api/maps/model/MarkerOptions;";
            JniArgumentValue* __args = stackalloc JniArgumentValue[2];
            __args[0] = new JniArgumentValue(p0);
            __args[1] = new JniArgumentValue(p1);
            return Java.Lang.Object.GetObject<Com.Amap.Api.Maps.Model.MarkerOptions>(_members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Protected, like InvokeAngleOffset; it forwards the bool to setRotatingMode, and the
        /// value can be read back through IsRotatingMode.
        /// </summary>
        [Register("setRotatingMode", "(Z)Lcom/amap/api/maps/model/MarkerOptions;", "")]
        protected unsafe Com.Amap.Api.Maps.Model.MarkerOptions SetRotatingMode(bool p0)
        {
            const string __id = "setRotatingMode.(Z)Lcom/amap/api/maps/model/MarkerOptions;";
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue(p0);
            return Java.Lang.Object.GetObject<Com.Amap.Api.Maps.Model.MarkerOptions>(_members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Strings cross JNI as java.lang.String objects, so a temporary Java string is created
        /// first.
        /// </summary>
        [Register("snippet", "(Ljava/lang/String;)Lcom/amap/api/maps/model/MarkerOptions;", "")]
        public unsafe Com.Amap.Api.Maps.Model.MarkerOptions InvokeSnippet(string p0)
        {
            const string __id = "snippet.(Ljava/lang/String;)Lcom/amap/api/maps/model/MarkerOptions;";
            // NewString copies p0 into a new Java string and returns a local reference that this
            // method must release.
            var native_p0 = JNIEnv.NewString(p0);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_p0);
                var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, __args);
                return Java.Lang.Object.GetObject<Com.Amap.Api.Maps.Model.MarkerOptions>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                // Releases the temporary string whether or not the Java call succeeds; the
                // returned MarkerOptions wrapper does not depend on that reference.
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        [Register("title", "(Ljava/lang/String;)Lcom/amap/api/maps/model/MarkerOptions;", "")]
        public unsafe Com.Amap.Api.Maps.Model.MarkerOptions InvokeTitle(string p0)
        {
            const string __id = "title.(Ljava/lang/String;)Lcom/amap/api/maps/model/MarkerOptions;";
            // Same string conversion as InvokeSnippet; the local reference is released in the
            // finally block below.
            var native_p0 = JNIEnv.NewString(p0);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_p0);
                var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, __args);
                return Java.Lang.Object.GetObject<Com.Amap.Api.Maps.Model.MarkerOptions>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        [Register("visible", "(Z)Lcom/amap/api/maps/model/MarkerOptions;", "")]
        public unsafe Com.Amap.Api.Maps.Model.MarkerOptions Visible(bool p0)
        {
            const string __id = "visible.(Z)Lcom/amap/api/maps/model/MarkerOptions;";
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue(p0);
            // Bool forwarded as Z; IsVisible reads the value back.
            return Java.Lang.Object.GetObject<Com.Amap.Api.Maps.Model.MarkerOptions>(_members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Part of IParcelable: it writes the marker state into the given Parcel on the Java side
        /// and returns nothing.
        /// </summary>
        [Register("writeToParcel", "(Landroid/os/Parcel;I)V", "")]
        public unsafe void WriteToParcel(global::Android.OS.Parcel p0, [global::Android.Runtime.GeneratedEnum] global::Android.OS.ParcelableWriteFlags p1)
        {
            const string __id = "writeToParcel.(Landroid/os/Parcel;I)V";
            JniArgumentValue* __args = stackalloc JniArgumentValue[2];
            // A null parcel becomes a zero handle, which is Java null. How that is handled is up
            // to the Java writeToParcel.
            __args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
            // The flags enum is cast to its underlying int, because the Java signature takes a
            // plain int (I).
            __args[1] = new JniArgumentValue((int)p1);
            // Void JNI call; nothing is returned, so there is no reference to wrap or release.
            _members.InstanceMethods.InvokeAbstractVoidMethod(__id, this, __args);
        }

        [Register("zIndex", "(F)Lcom/amap/api/maps/model/MarkerOptions;", "")]
        public unsafe Com.Amap.Api.Maps.Model.MarkerOptions InvokeZIndex(float p0)
        {
            const string __id = "zIndex.(F)Lcom/amap/api/maps/model/MarkerOptions;";
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue(p0);
            // Last builder method; like the others, it wraps the Java return value so the call can
            // end a chain.
            return Java.Lang.Object.GetObject<Com.Amap.Api.Maps.Model.MarkerOptions>(_members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Shared by all instances: it binds the Java class name to this managed type and caches
        /// the method and field IDs looked up through the name.signature keys. Being a static
        /// readonly initializer, it is ready before any member above is used.
        /// </summary>
        internal static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers("com/amap/api/maps/model/MarkerOptions", typeof(MarkerOptions));
    }
}
