/*
 * Exposes a Java particle overlay to managed code, so callers can create one, set how it emits and
 * renders particles, read how many particles are live, and destroy it. Each public member names
 * its Java method by a name-plus-signature string, packs any arguments into a stack-allocated
 * JniArgumentValue array, and invokes the method through the shared static _members table. For
 * each Java method there is also a lazily built delegate and a static n_ callback, both named in
 * the Register attribute. When Java calls into a managed subclass, control enters the n_ callback,
 * which looks up the managed peer and calls the virtual member. Reference arguments travel as
 * their Java handle, and null travels as IntPtr.Zero.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Java.Interop;

using Com.Amap.Api.Maps.Model;
using Com.Amap.Api.Maps.Interfaces;
using Com.Amap.Api.Maps.Model.Particle;

namespace Com.Amap.Api.Maps.Model.Particle
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.amap.api.maps.model.particle']/class[@name='ParticleOverlay']"
    [global::Android.Runtime.Register("com/amap/api/maps/model/particle/ParticleOverlay", DoNotGenerateAcw=true)]
    public class ParticleOverlay : global::Com.Amap.Api.Maps.Model.BaseOverlay 
    {
        /// <summary>
        /// One table per type caches the Java class and its method IDs, keyed by the __id strings
        /// used below. Every member of this class resolves its call through it, so the class path
        /// string must match the Java class exactly or each lookup fails.
        /// </summary>
        internal static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/amap/api/maps/model/particle/ParticleOverlay", typeof (ParticleOverlay));

        /// <summary>
        /// Hands the runtime this type's own member table rather than the base overlay's, so
        /// instance calls on this wrapper resolve against the particle overlay class.
        /// </summary>
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// Hides the base class's class_ref with the JNI class handle of the particle overlay
        /// itself, taken from the same cached table.
        /// </summary>
        internal static new IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// The runtime compares an instance against this class handle and managed type to tell
        /// whether the instance is this exact type or a managed subclass, and picks the Java class
        /// to dispatch on accordingly.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Reports this managed type as the one bound to the Java class, the other half of the
        /// threshold pair above.
        /// </summary>
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Used when the runtime wraps a Java object that already exists; transfer says whether
        /// this wrapper takes over the JNI reference or leaves it with the caller.
        /// </summary>
        protected ParticleOverlay (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        /// <summary>
        /// Stays null until the runtime first asks for the handler while registering the native
        /// method, then holds the delegate for reuse.
        /// </summary>
        static Delegate cb_getCurrentParticleNum;

        /// <summary>
        /// Builds the marshalling delegate only on first use and returns the same instance
        /// afterwards. The Register attribute on CurrentParticleNum names this method, so the names
        /// must stay in sync.
        /// </summary>
        static Delegate GetGetCurrentParticleNumHandler ()
        {
            if (cb_getCurrentParticleNum == null)
                cb_getCurrentParticleNum = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetCurrentParticleNum);
            return cb_getCurrentParticleNum;
        }

        /// <summary>
        /// Java enters here when it calls getCurrentParticleNum on an object backed by a managed
        /// subclass. DoNotTransfer leaves the incoming reference with the caller, and reading the
        /// virtual property lets an override supply the value returned to Java.
        /// </summary>
        static int n_GetCurrentParticleNum (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Maps.Model.Particle.ParticleOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.CurrentParticleNum;
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.maps.model.particle']/class[@name='ParticleOverlay']/method[@name='getCurrentParticleNum' and count(parameter)=0]"
        public virtual unsafe int CurrentParticleNum {
            [Register ("getCurrentParticleNum", "()I", "GetGetCurrentParticleNumHandler")]
            get {
                // "()I" is the JNI signature for no parameters and a Java int result, and it must
                // match the Java declaration exactly for the method ID lookup to succeed.
                const string __id = "getCurrentParticleNum.()I";

                // Passes null for the arguments because the method takes none; the int comes
                // straight back from Java unchanged.
                var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
                return __rm;
            }
        }

        /// <summary>
        /// The empty third string means no connector, so there is no managed callback for the
        /// constructor. The signature lists the layer first and the options second, matching p0 and
        /// p1.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute (".ctor", "(Lcom/amap/api/maps/interfaces/IGlOverlayLayer;Lcom/amap/api/maps/model/particle/ParticleOverlayOptions;)V", "")]
        public unsafe ParticleOverlay (global::Com.Amap.Api.Maps.Interfaces.IGlOverlayLayer p0, global::Com.Amap.Api.Maps.Model.Particle.ParticleOverlayOptions p1)
            : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // The base call passes IntPtr.Zero, so Handle is non-zero here only if a Java instance
            // became attached to this wrapper during base construction; in that case no second
            // Java object is created.
            if (Handle != IntPtr.Zero)
                return;

            const string __id = "(Lcom/amap/api/maps/interfaces/IGlOverlayLayer;Lcom/amap/api/maps/model/particle/ParticleOverlayOptions;)V";

            // Two slots, one per constructor parameter, in the same order as the signature string.
            JniArgumentValue* __args = stackalloc JniArgumentValue [2];
            // The interface argument is cast to Java.Lang.Object to reach its handle. A null layer
            // is sent to Java as a null reference.
            __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            __args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
            // Passing the runtime type rather than ParticleOverlay lets a managed subclass get its
            // own Java counterpart class instantiated.
            var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
            // Attaches the new Java object to this wrapper, which takes over the local reference
            // returned by the create call.
            SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
            // Must follow SetHandle. Creation is split into a start and a finish call, so the
            // handle is already on this wrapper when the finish step runs with the same arguments.
            _members.InstanceMethods.FinishCreateInstance (__id, this, __args);
        }

        /// <summary>
        /// Cached delegate for the destroy callback, created on first request by GetDestroyHandler.
        /// </summary>
        static Delegate cb_destroy;

        /// <summary>
        /// Same lazy pattern as the other handlers. The Register attribute on Destroy refers to it
        /// by name.
        /// </summary>
        static Delegate GetDestroyHandler ()
        {
            if (cb_destroy == null)
                cb_destroy = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Destroy);
            return cb_destroy;
        }

        /// <summary>
        /// Routes a Java call to destroy on a subclass-backed object into the virtual Destroy, so
        /// an override runs.
        /// </summary>
        static void n_Destroy (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Maps.Model.Particle.ParticleOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.Destroy ();
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.maps.model.particle']/class[@name='ParticleOverlay']/method[@name='destroy' and count(parameter)=0]"
        [Register ("destroy", "()V", "GetDestroyHandler")]
        public virtual unsafe void Destroy ()
        {
            // "()V" means no parameters and no result.
            const string __id = "destroy.()V";

            // Returns nothing. After this call the Java overlay has been told to destroy itself,
            // while this managed wrapper and its handle remain.
            _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
        }

        /// <summary>
        /// Delegate for the setDuration callback; the trailing J in the field name mirrors the Java
        /// long parameter.
        /// </summary>
        static Delegate cb_setDuration_J;

        static Delegate GetSetDuration_JHandler ()
        {
            if (cb_setDuration_J == null)
                cb_setDuration_J = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, long>) n_SetDuration_J);
            return cb_setDuration_J;
        }

        /// <summary>
        /// The long arrives already converted from a Java long and is passed unchanged to the
        /// virtual SetDuration.
        /// </summary>
        static void n_SetDuration_J (IntPtr jnienv, IntPtr native__this, long p0)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Maps.Model.Particle.ParticleOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.SetDuration (p0);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.maps.model.particle']/class[@name='ParticleOverlay']/method[@name='setDuration' and count(parameter)=1 and parameter[1][@type='long']]"
        [Register ("setDuration", "(J)V", "GetSetDuration_JHandler")]
        public virtual unsafe void SetDuration (long p0)
        {
            // "(J)V" takes one Java long and returns nothing. A C# long maps to it one to one, so
            // no value is narrowed or widened.
            const string __id = "setDuration.(J)V";

            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            // Wraps the long as a JNI long, so the full 64-bit value reaches Java.
            __args [0] = new JniArgumentValue (p0);
            _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
        }

        /// <summary>
        /// Delegate for the setLoop callback; Z in the name is the JNI code for a Java boolean.
        /// </summary>
        static Delegate cb_setLoop_Z;

        static Delegate GetSetLoop_ZHandler ()
        {
            if (cb_setLoop_Z == null)
                cb_setLoop_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetLoop_Z);
            return cb_setLoop_Z;
        }

        /// <summary>
        /// Receives the Java boolean as a C# bool and forwards it to the virtual SetLoop.
        /// </summary>
        static void n_SetLoop_Z (IntPtr jnienv, IntPtr native__this, bool p0)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Maps.Model.Particle.ParticleOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.SetLoop (p0);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.maps.model.particle']/class[@name='ParticleOverlay']/method[@name='setLoop' and count(parameter)=1 and parameter[1][@type='boolean']]"
        [Register ("setLoop", "(Z)V", "GetSetLoop_ZHandler")]
        public virtual unsafe void SetLoop (bool p0)
        {
            // "(Z)V" takes a single boolean; the flag is passed to Java as given, with nothing
            // checked on the managed side.
            const string __id = "setLoop.(Z)V";

            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue (p0);
            _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
        }

        static Delegate cb_setMaxParticles_I;

        static Delegate GetSetMaxParticles_IHandler ()
        {
            if (cb_setMaxParticles_I == null)
                cb_setMaxParticles_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetMaxParticles_I);
            return cb_setMaxParticles_I;
        }

        /// <summary>
        /// Forwards the incoming int to the virtual SetMaxParticles, so an override sees every
        /// value Java sends.
        /// </summary>
        static void n_SetMaxParticles_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Maps.Model.Particle.ParticleOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.SetMaxParticles (p0);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.maps.model.particle']/class[@name='ParticleOverlay']/method[@name='setMaxParticles' and count(parameter)=1 and parameter[1][@type='int']]"
        [Register ("setMaxParticles", "(I)V", "GetSetMaxParticles_IHandler")]
        public virtual unsafe void SetMaxParticles (int p0)
        {
            // "(I)V" takes one 32-bit int. Nothing is range-checked here, so zero or negative
            // counts reach Java unchanged.
            const string __id = "setMaxParticles.(I)V";

            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue (p0);
            _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
        }

        /// <summary>
        /// Delegate for the setParticleEmission callback. The long name encodes the Java parameter
        /// type so that overloads would get distinct fields.
        /// </summary>
        static Delegate cb_setParticleEmission_Lcom_amap_api_maps_model_particle_ParticleEmissionModule_;

        static Delegate GetSetParticleEmission_Lcom_amap_api_maps_model_particle_ParticleEmissionModule_Handler ()
        {
            if (cb_setParticleEmission_Lcom_amap_api_maps_model_particle_ParticleEmissionModule_ == null)
                cb_setParticleEmission_Lcom_amap_api_maps_model_particle_ParticleEmissionModule_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetParticleEmission_Lcom_amap_api_maps_model_particle_ParticleEmissionModule_);
            return cb_setParticleEmission_Lcom_amap_api_maps_model_particle_ParticleEmissionModule_;
        }

        /// <summary>
        /// Unlike the value-typed callbacks, the argument arrives as a raw JNI pointer and must be
        /// wrapped before the managed method can take it.
        /// </summary>
        static void n_SetParticleEmission_Lcom_amap_api_maps_model_particle_ParticleEmissionModule_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Maps.Model.Particle.ParticleOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Turns the incoming pointer into a managed emission module wrapper without taking
            // ownership of the reference.
            var p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Maps.Model.Particle.ParticleEmissionModule> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.SetParticleEmission (p0);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.maps.model.particle']/class[@name='ParticleOverlay']/method[@name='setParticleEmission' and count(parameter)=1 and parameter[1][@type='com.amap.api.maps.model.particle.ParticleEmissionModule']]"
        [Register ("setParticleEmission", "(Lcom/amap/api/maps/model/particle/ParticleEmissionModule;)V", "GetSetParticleEmission_Lcom_amap_api_maps_model_particle_ParticleEmissionModule_Handler")]
        public virtual unsafe void SetParticleEmission (global::Com.Amap.Api.Maps.Model.Particle.ParticleEmissionModule p0)
        {
            // The signature names the parameter's full Java class; this string must match the Java
            // declaration exactly.
            const string __id = "setParticleEmission.(Lcom/amap/api/maps/model/particle/ParticleEmissionModule;)V";

            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            // The module is cast to Java.Lang.Object to read its handle. A null module is sent to
            // Java as a null reference.
            __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
        }

        /// <summary>
        /// Delegate for the setParticleLifeTime callback, taking a Java long like setDuration.
        /// </summary>
        static Delegate cb_setParticleLifeTime_J;

        static Delegate GetSetParticleLifeTime_JHandler ()
        {
            if (cb_setParticleLifeTime_J == null)
                cb_setParticleLifeTime_J = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, long>) n_SetParticleLifeTime_J);
            return cb_setParticleLifeTime_J;
        }

        /// <summary>
        /// Forwards the long unchanged to the virtual SetParticleLifeTime.
        /// </summary>
        static void n_SetParticleLifeTime_J (IntPtr jnienv, IntPtr native__this, long p0)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Maps.Model.Particle.ParticleOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.SetParticleLifeTime (p0);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.maps.model.particle']/class[@name='ParticleOverlay']/method[@name='setParticleLifeTime' and count(parameter)=1 and parameter[1][@type='long']]"
        [Register ("setParticleLifeTime", "(J)V", "GetSetParticleLifeTime_JHandler")]
        public virtual unsafe void SetParticleLifeTime (long p0)
        {
            // "(J)V" again: one long and no result, and the value is passed through as is.
            const string __id = "setParticleLifeTime.(J)V";

            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue (p0);
            _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
        }

        /// <summary>
        /// Delegate for the setParticleOverLifeModule callback, keyed by the module's Java class in
        /// its name.
        /// </summary>
        static Delegate cb_setParticleOverLifeModule_Lcom_amap_api_maps_model_particle_ParticleOverLifeModule_;

        static Delegate GetSetParticleOverLifeModule_Lcom_amap_api_maps_model_particle_ParticleOverLifeModule_Handler ()
        {
            if (cb_setParticleOverLifeModule_Lcom_amap_api_maps_model_particle_ParticleOverLifeModule_ == null)
                cb_setParticleOverLifeModule_Lcom_amap_api_maps_model_particle_ParticleOverLifeModule_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetParticleOverLifeModule_Lcom_amap_api_maps_model_particle_ParticleOverLifeModule_);
            return cb_setParticleOverLifeModule_Lcom_amap_api_maps_model_particle_ParticleOverLifeModule_;
        }

        /// <summary>
        /// Wraps the incoming pointer as an over-life module before handing it to the virtual
        /// setter.
        /// </summary>
        static void n_SetParticleOverLifeModule_Lcom_amap_api_maps_model_particle_ParticleOverLifeModule_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Maps.Model.Particle.ParticleOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Maps.Model.Particle.ParticleOverLifeModule> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.SetParticleOverLifeModule (p0);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.maps.model.particle']/class[@name='ParticleOverlay']/method[@name='setParticleOverLifeModule' and count(parameter)=1 and parameter[1][@type='com.amap.api.maps.model.particle.ParticleOverLifeModule']]"
        [Register ("setParticleOverLifeModule", "(Lcom/amap/api/maps/model/particle/ParticleOverLifeModule;)V", "GetSetParticleOverLifeModule_Lcom_amap_api_maps_model_particle_ParticleOverLifeModule_Handler")]
        public virtual unsafe void SetParticleOverLifeModule (global::Com.Amap.Api.Maps.Model.Particle.ParticleOverLifeModule p0)
        {
            // The Java class in this signature must match the parameter type declared by the Java
            // method.
            const string __id = "setParticleOverLifeModule.(Lcom/amap/api/maps/model/particle/ParticleOverLifeModule;)V";

            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            // The module is sent to Java by handle, and null is sent as a null reference.
            __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
        }

        /// <summary>
        /// Delegate for the setParticleShapeModule callback, built lazily like the rest.
        /// </summary>
        static Delegate cb_setParticleShapeModule_Lcom_amap_api_maps_model_particle_ParticleShapeModule_;

        static Delegate GetSetParticleShapeModule_Lcom_amap_api_maps_model_particle_ParticleShapeModule_Handler ()
        {
            if (cb_setParticleShapeModule_Lcom_amap_api_maps_model_particle_ParticleShapeModule_ == null)
                cb_setParticleShapeModule_Lcom_amap_api_maps_model_particle_ParticleShapeModule_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetParticleShapeModule_Lcom_amap_api_maps_model_particle_ParticleShapeModule_);
            return cb_setParticleShapeModule_Lcom_amap_api_maps_model_particle_ParticleShapeModule_;
        }

        /// <summary>
        /// Wraps the raw pointer as a shape module and calls the virtual setter, so a subclass
        /// override receives it.
        /// </summary>
        static void n_SetParticleShapeModule_Lcom_amap_api_maps_model_particle_ParticleShapeModule_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Maps.Model.Particle.ParticleOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Maps.Model.Particle.ParticleShapeModule> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.SetParticleShapeModule (p0);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.maps.model.particle']/class[@name='ParticleOverlay']/method[@name='setParticleShapeModule' and count(parameter)=1 and parameter[1][@type='com.amap.api.maps.model.particle.ParticleShapeModule']]"
        [Register ("setParticleShapeModule", "(Lcom/amap/api/maps/model/particle/ParticleShapeModule;)V", "GetSetParticleShapeModule_Lcom_amap_api_maps_model_particle_ParticleShapeModule_Handler")]
        public virtual unsafe void SetParticleShapeModule (global::Com.Amap.Api.Maps.Model.Particle.ParticleShapeModule p0)
        {
            // One object parameter and no result; the class path in the signature must match the
            // Java declaration exactly.
            const string __id = "setParticleShapeModule.(Lcom/amap/api/maps/model/particle/ParticleShapeModule;)V";

            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            // The shape module travels by its Java handle, and null travels as a null reference.
            __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
        }

        /// <summary>
        /// Delegate for the setParticleStartSpeed callback; its parameter is a velocity generator
        /// object, not a number.
        /// </summary>
        static Delegate cb_setParticleStartSpeed_Lcom_amap_api_maps_model_particle_VelocityGenerate_;

        static Delegate GetSetParticleStartSpeed_Lcom_amap_api_maps_model_particle_VelocityGenerate_Handler ()
        {
            if (cb_setParticleStartSpeed_Lcom_amap_api_maps_model_particle_VelocityGenerate_ == null)
                cb_setParticleStartSpeed_Lcom_amap_api_maps_model_particle_VelocityGenerate_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetParticleStartSpeed_Lcom_amap_api_maps_model_particle_VelocityGenerate_);
            return cb_setParticleStartSpeed_Lcom_amap_api_maps_model_particle_VelocityGenerate_;
        }

        /// <summary>
        /// Wraps the incoming pointer as a VelocityGenerate and passes it to the virtual
        /// SetParticleStartSpeed.
        /// </summary>
        static void n_SetParticleStartSpeed_Lcom_amap_api_maps_model_particle_VelocityGenerate_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Maps.Model.Particle.ParticleOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Maps.Model.Particle.VelocityGenerate> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.SetParticleStartSpeed (p0);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.maps.model.particle']/class[@name='ParticleOverlay']/method[@name='setParticleStartSpeed' and count(parameter)=1 and parameter[1][@type='com.amap.api.maps.model.particle.VelocityGenerate']]"
        [Register ("setParticleStartSpeed", "(Lcom/amap/api/maps/model/particle/VelocityGenerate;)V", "GetSetParticleStartSpeed_Lcom_amap_api_maps_model_particle_VelocityGenerate_Handler")]
        public virtual unsafe void SetParticleStartSpeed (global::Com.Amap.Api.Maps.Model.Particle.VelocityGenerate p0)
        {
            // The JNI signature names the velocity generator class as the only parameter, with no
            // result.
            const string __id = "setParticleStartSpeed.(Lcom/amap/api/maps/model/particle/VelocityGenerate;)V";

            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            // The generator travels by its Java handle, and null travels as a null reference.
            __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
        }

        /// <summary>
        /// Delegate for the setStartColor callback; its argument is a color generator object.
        /// </summary>
        static Delegate cb_setStartColor_Lcom_amap_api_maps_model_particle_ColorGenerate_;

        static Delegate GetSetStartColor_Lcom_amap_api_maps_model_particle_ColorGenerate_Handler ()
        {
            if (cb_setStartColor_Lcom_amap_api_maps_model_particle_ColorGenerate_ == null)
                cb_setStartColor_Lcom_amap_api_maps_model_particle_ColorGenerate_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetStartColor_Lcom_amap_api_maps_model_particle_ColorGenerate_);
            return cb_setStartColor_Lcom_amap_api_maps_model_particle_ColorGenerate_;
        }

        /// <summary>
        /// Wraps the raw pointer as a ColorGenerate before calling the virtual setter.
        /// </summary>
        static void n_SetStartColor_Lcom_amap_api_maps_model_particle_ColorGenerate_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Maps.Model.Particle.ParticleOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Maps.Model.Particle.ColorGenerate> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.SetStartColor (p0);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.maps.model.particle']/class[@name='ParticleOverlay']/method[@name='setStartColor' and count(parameter)=1 and parameter[1][@type='com.amap.api.maps.model.particle.ColorGenerate']]"
        [Register ("setStartColor", "(Lcom/amap/api/maps/model/particle/ColorGenerate;)V", "GetSetStartColor_Lcom_amap_api_maps_model_particle_ColorGenerate_Handler")]
        public virtual unsafe void SetStartColor (global::Com.Amap.Api.Maps.Model.Particle.ColorGenerate p0)
        {
            // The signature names the color generator's full Java class as the single parameter.
            const string __id = "setStartColor.(Lcom/amap/api/maps/model/particle/ColorGenerate;)V";

            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            // The color generator travels by handle, and null becomes a Java null.
            __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
        }

        /// <summary>
        /// Delegate for the setStartParticleSize callback; II marks two Java int parameters.
        /// </summary>
        static Delegate cb_setStartParticleSize_II;

        static Delegate GetSetStartParticleSize_IIHandler ()
        {
            if (cb_setStartParticleSize_II == null)
                cb_setStartParticleSize_II = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, int>) n_SetStartParticleSize_II);
            return cb_setStartParticleSize_II;
        }

        /// <summary>
        /// Both ints arrive in Java order and are forwarded in the same order, p0 first.
        /// </summary>
        static void n_SetStartParticleSize_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Maps.Model.Particle.ParticleOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.SetStartParticleSize (p0, p1);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.maps.model.particle']/class[@name='ParticleOverlay']/method[@name='setStartParticleSize' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
        [Register ("setStartParticleSize", "(II)V", "GetSetStartParticleSize_IIHandler")]
        public virtual unsafe void SetStartParticleSize (int p0, int p1)
        {
            // "(II)V" takes two ints and returns nothing. Swapping the arguments would silently
            // swap what Java receives, since both have the same type.
            const string __id = "setStartParticleSize.(II)V";

            // Two slots, filled by position: p0 goes in slot 0 and p1 in slot 1.
            JniArgumentValue* __args = stackalloc JniArgumentValue [2];
            __args [0] = new JniArgumentValue (p0);
            __args [1] = new JniArgumentValue (p1);
            _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
        }

        /// <summary>
        /// Delegate for the setVisible callback, which takes a Java boolean.
        /// </summary>
        static Delegate cb_setVisible_Z;

        static Delegate GetSetVisible_ZHandler ()
        {
            if (cb_setVisible_Z == null)
                cb_setVisible_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetVisible_Z);
            return cb_setVisible_Z;
        }

        /// <summary>
        /// Forwards Java's boolean to the virtual SetVisible, so a subclass override receives it.
        /// </summary>
        static void n_SetVisible_Z (IntPtr jnienv, IntPtr native__this, bool p0)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Maps.Model.Particle.ParticleOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.SetVisible (p0);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.maps.model.particle']/class[@name='ParticleOverlay']/method[@name='setVisible' and count(parameter)=1 and parameter[1][@type='boolean']]"
        [Register ("setVisible", "(Z)V", "GetSetVisible_ZHandler")]
        public virtual unsafe void SetVisible (bool p0)
        {
            // "(Z)V" takes one boolean, sent to Java unchanged by the lines below.
            const string __id = "setVisible.(Z)V";

            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue (p0);
            _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
        }

    }
}
