/*
 * Binds a Java base class that exposes a native instance value as a long and a virtual method that
 * creates it. A .NET object either adopts an existing Java reference through the protected
 * constructor or creates a new Java object through the parameterless one. NativeInstance reads the
 * value with a nonvirtual Java call. CreateNativeInstace can be overridden in .NET; Java then
 * reaches the override through the delegate returned by GetCreateNativeInstaceHandler, which wraps
 * n_CreateNativeInstace.
 */
using System;
using Android.Runtime;

namespace Com.Autonavi.Amap.Mapcore
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.autonavi.amap.mapcore']/class[@name='AbstractNativeInstance']"
    [Register ("com/autonavi/amap/mapcore/AbstractNativeInstance", DoNotGenerateAcw=true)]
    public class AbstractNativeInstance : global::Java.Lang.Object {
        /// <summary>
        /// Shared member table for the Java class; class_ref, both constructors and every call
        /// below resolve through it.
        /// </summary>
        internal static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/autonavi/amap/mapcore/AbstractNativeInstance", typeof (AbstractNativeInstance));

        internal static IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        protected AbstractNativeInstance (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.autonavi.amap.mapcore']/class[@name='AbstractNativeInstance']/constructor[@name='AbstractNativeInstance' and count(parameter)=0]"
        [Register (".ctor", "()V", "")]
        public unsafe AbstractNativeInstance () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A nonzero Handle means a Java object is already bound to this instance, so the body
            // stops rather than creating a second one.
            if (Handle != IntPtr.Zero)
                return;

            // Passing GetType() instead of the declared class lets a .NET subclass have its Java
            // object created for its own Java type.
            global::Java.Interop.JniObjectReference reference = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
            // The handle must be set before FinishCreateInstance, which runs the Java constructor
            // against this object; TransferLocalRef makes the wrapper own the local reference.
            SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.autonavi.amap.mapcore']/class[@name='AbstractNativeInstance']/method[@name='getNativeInstance' and count(parameter)=0]"
        public unsafe long NativeInstance {
            [Register ("getNativeInstance", "()J", "GetGetNativeInstanceHandler")]
            get {
                const string __id = "getNativeInstance.()J";
                // Nonvirtual invocation runs this Java class's getNativeInstance even when the
                // Java object belongs to a subclass that overrides it.
                return _members.InstanceMethods.InvokeNonvirtualInt64Method (__id, this, null);
            }
        }

        /// <summary>
        /// Delegate cached on first request and returned by every later request.
        /// </summary>
        static Delegate cb_createNativeInstace;
#pragma warning disable 0169
        /// <summary>
        /// Named in the Register attribute of CreateNativeInstace, so the runtime finds it by that
        /// string rather than by a direct call, which is why the unused-member warning is turned
        /// off around it.
        /// </summary>
        static Delegate GetCreateNativeInstaceHandler ()
        {
            if (cb_createNativeInstace == null)
                cb_createNativeInstace = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_CreateNativeInstace);
            return cb_createNativeInstace;
        }

        static void n_CreateNativeInstace (IntPtr jnienv, IntPtr native__this)
        {
            // Java passes a reference to itself; DoNotTransfer finds the existing .NET wrapper
            // without taking ownership of that reference, which stays with the JNI call.
            global::Com.Autonavi.Amap.Mapcore.AbstractNativeInstance __this = global::Java.Lang.Object.GetObject<global::Com.Autonavi.Amap.Mapcore.AbstractNativeInstance> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.CreateNativeInstace ();
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.autonavi.amap.mapcore']/class[@name='AbstractNativeInstance']/method[@name='createNativeInstace' and count(parameter)=0]"
        [Register ("createNativeInstace", "()V", "GetCreateNativeInstaceHandler")]
        public virtual unsafe void CreateNativeInstace ()
        {
            const string __id = "createNativeInstace.()V";
            // Virtual invocation lets a Java subclass's override run; a .NET override replaces
            // this body and reaches it only by calling base.
            _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
        }

    }
}
