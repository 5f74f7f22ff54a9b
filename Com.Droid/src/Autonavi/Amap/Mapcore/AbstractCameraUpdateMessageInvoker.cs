/*
 * Wraps a Java object whose runtime class extends the abstract camera-update message class but has
 * no .NET type of its own, so .NET code can still call its two abstract methods. The runtime
 * builds this wrapper from an existing JNI handle. Each override packs its single argument into a
 * one-slot JNI argument array and dispatches through _members to the Java object's own
 * implementation, so all behaviour comes from the concrete Java subclass.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;

namespace Com.Autonavi.Amap.Mapcore
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.autonavi.amap.mapcore']/class[@name='AbstractCameraUpdateMessage']"
    [global::Android.Runtime.Register("com/autonavi/amap/mapcore/AbstractCameraUpdateMessage", DoNotGenerateAcw=true)]
    internal class AbstractCameraUpdateMessageInvoker : global::Com.Autonavi.Amap.Mapcore.AbstractCameraUpdateMessage {
        /// <summary>
        /// Adopts an existing Java reference instead of creating a Java object; transfer decides
        /// whether this wrapper takes ownership of handle or leaves it with the caller.
        /// </summary>
        public AbstractCameraUpdateMessageInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

        /// <summary>
        /// Returns the invoker's member table so every method lookup below resolves against the
        /// abstract Java class.
        /// </summary>
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// Resolves to AbstractCameraUpdateMessageInvoker, the type given when _members was built.
        /// </summary>
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.autonavi.amap.mapcore']/class[@name='AbstractCameraUpdateMessage']/method[@name='mergeCameraUpdateDelegate' and count(parameter)=1 and parameter[1][@type='com.autonavi.amap.mapcore.AbstractCameraUpdateMessage']]"
        [Register ("mergeCameraUpdateDelegate", "(Lcom/autonavi/amap/mapcore/AbstractCameraUpdateMessage;)V", "GetMergeCameraUpdateDelegate_Lcom_autonavi_amap_mapcore_AbstractCameraUpdateMessage_Handler")]
        public override unsafe void MergeCameraUpdateDelegate (global::Com.Autonavi.Amap.Mapcore.AbstractCameraUpdateMessage p0)
        {
            // The id joins the Java method name with its JNI signature, one object argument and a
            // void result; it must match the Java declaration exactly or the lookup fails at call
            // time.
            const string __id = "mergeCameraUpdateDelegate.(Lcom/autonavi/amap/mapcore/AbstractCameraUpdateMessage;)V";
            global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
            // A null p0 reaches Java as a null reference (IntPtr.Zero); otherwise the argument's
            // existing handle is borrowed, not released here.
            __args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
            // Abstract dispatch goes through the Java object's runtime class, since the abstract
            // Java method has no body that could be called nonvirtually.
            _members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.autonavi.amap.mapcore']/class[@name='AbstractCameraUpdateMessage']/method[@name='runCameraUpdate' and count(parameter)=1 and parameter[1][@type='com.autonavi.ae.gmap.GLMapState']]"
        [Register ("runCameraUpdate", "(Lcom/autonavi/ae/gmap/GLMapState;)V", "GetRunCameraUpdate_Lcom_autonavi_ae_gmap_GLMapState_Handler")]
        public override unsafe void RunCameraUpdate (global::Com.Autonavi.AE.Gmap.GLMapState p0)
        {
            const string __id = "runCameraUpdate.(Lcom/autonavi/ae/gmap/GLMapState;)V";
            global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
            __args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
            _members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
        }

        /// <summary>
        /// Declared new so that this table, keyed to the same Java class name but to the invoker
        /// type, hides the one inherited from the base class.
        /// </summary>
        internal new static readonly global::Java.Interop.JniPeerMembers _members = new global::Java.Interop.JniPeerMembers ("com/autonavi/amap/mapcore/AbstractCameraUpdateMessage", typeof (AbstractCameraUpdateMessageInvoker));
    }
}
