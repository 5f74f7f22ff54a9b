/*
 * Exposes a Java utility class to .NET: its constant fields become C# constants, and its static
 * methods loadLib, initResource, readAssetsFileAndSave and decompress are forwarded to Java. Each
 * forwarder turns its arguments into JNI values and invokes the Java method by name and signature
 * through the shared _members table. Strings and streams converted here are released in a finally
 * block, while Context arguments are only borrowed. Two nested types follow:
 * IZipCompressProgressListener, whose invoker lets .NET call a Java listener and whose handler
 * lets Java call a .NET one, and UnZipFileBrake, whose boolean property reads or writes a Java
 * field on every access.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Autonavi.Amap.Mapcore
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.autonavi.amap.mapcore']/class[@name='AeUtil']"
    [global::Android.Runtime.Register ("com/autonavi/amap/mapcore/AeUtil", DoNotGenerateAcw=true)]
    public partial class AeUtil : global::Java.Lang.Object {

        /// <summary>
        /// Member table for the Java class, shared by the constructor and all four static
        /// forwarders below.
        /// </summary>
        internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/autonavi/amap/mapcore/AeUtil", typeof (AeUtil));

        /// <summary>
        /// Reads the Java class handle from _members on each access rather than keeping a separate
        /// copy.
        /// </summary>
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

        /// <summary>
        /// Used when the runtime wraps an existing Java object; transfer decides whether this
        /// wrapper takes ownership of javaReference.
        /// </summary>
        protected AeUtil (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.autonavi.amap.mapcore']/class[@name='AeUtil']/constructor[@name='AeUtil' and count(parameter)=0]"
        [Register (".ctor", "()V", "")]
        public unsafe AeUtil () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A nonzero Handle means a Java object is already bound, so no second one is created.
            if (Handle != IntPtr.Zero)
                return;

            // GetType() lets a .NET subclass get a Java object of its own Java type rather than
            // the base class.
            global::Java.Interop.JniObjectReference reference = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
            // The handle has to be set before FinishCreateInstance runs the Java constructor
            // against this object.
            SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='com.autonavi.amap.mapcore']/class[@name='AeUtil']/field[@name='CONFIGNAME']"
        [Register ("CONFIGNAME")]
        public const string Configname = (string) "GNaviConfig.xml";
        // Metadata.xml XPath field reference: path="/api/package[@name='com.autonavi.amap.mapcore']/class[@name='AeUtil']/field[@name='IS_AE']"
        [Register ("IS_AE")]
        public const bool IsAe = true;
        // Metadata.xml XPath field reference: path="/api/package[@name='com.autonavi.amap.mapcore']/class[@name='AeUtil']/field[@name='RESZIPNAME']"
        [Register ("RESZIPNAME")]
        public const string Reszipname = (string) "res.zip";
        // Metadata.xml XPath field reference: path="/api/package[@name='com.autonavi.amap.mapcore']/class[@name='AeUtil']/field[@name='ROOTPATH']"
        [Register ("ROOTPATH")]
        public const string Rootpath = (string) "/amap/";
        // Metadata.xml XPath field reference: path="/api/package[@name='com.autonavi.amap.mapcore']/class[@name='AeUtil']/field[@name='ROOT_DATA_PATH_NAME']"
        [Register ("ROOT_DATA_PATH_NAME")]
        public const string RootDataPathName = (string) "data_v6";
        // Metadata.xml XPath field reference: path="/api/package[@name='com.autonavi.amap.mapcore']/class[@name='AeUtil']/field[@name='ROOT_DATA_PATH_OLD_NAME']"
        [Register ("ROOT_DATA_PATH_OLD_NAME")]
        public const string RootDataPathOldName = (string) "data";
        // Metadata.xml XPath field reference: path="/api/package[@name='com.autonavi.amap.mapcore']/class[@name='AeUtil']/field[@name='SO_FILENAME']"
        [Register ("SO_FILENAME")]
        public const string SoFilename = (string) "AMapSDK_MAP_v6_8_0";
        // Metadata.xml XPath field reference: path="/api/package[@name='com.autonavi.amap.mapcore']/class[@name='AeUtil']/field[@name='SO_FILENAME_NAVI']"
        [Register ("SO_FILENAME_NAVI")]
        public const string SoFilenameNavi = (string) "AMapSDK_NAVI_v6_5_0";

        // Metadata.xml XPath method reference: path="/api/package[@name='com.autonavi.amap.mapcore']/class[@name='AeUtil']/method[@name='decompress' and count(parameter)=2 and parameter[1][@type='java.io.InputStream'] and parameter[2][@type='java.lang.String']]"
        [Register ("decompress", "(Ljava/io/InputStream;Ljava/lang/String;)V", "")]
        public static unsafe void Decompress (global::System.IO.Stream p0, string p1)
        {
			// InputStreamAdapter exposes the .NET stream to Java as an InputStream and returns a
			// local reference this method must free; the stream itself is not closed here.
			IntPtr native_p0 = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (p0);
			// Creates a Java copy of p1 as a second local reference, also freed below.
			IntPtr native_p1 = JNIEnv.NewString (p1);
            try {
                // Two slots, in the order of the Java signature: the input stream first, then the
                // string.
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue (native_p0);
                __args [1] = new JniArgumentValue (native_p1);
                // A static call, so no instance is passed; an exception thrown in Java surfaces
                // here and still reaches the finally block.
                _members.StaticMethods.InvokeVoidMethod ("decompress.(Ljava/io/InputStream;Ljava/lang/String;)V", __args);
            } finally {
				// Both local references are freed whether the call succeeds or throws, keeping
				// repeated calls from filling the JNI local reference table.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.autonavi.amap.mapcore']/class[@name='AeUtil']/method[@name='initResource' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
        [Register ("initResource", "(Landroid/content/Context;)Lcom/autonavi/ae/gmap/GLMapEngine$InitParam;", "")]
        public static unsafe global::Com.Autonavi.AE.Gmap.GLMapEngine.InitParam InitResource (global::Android.Content.Context p0)
        {
            // One slot for the Context, the only argument of initResource.
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            // A null Context reaches Java as a null reference; otherwise its existing handle is
            // borrowed and not released afterwards.
            __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            // The object call returns a local reference to the Java result.
            var __rm = _members.StaticMethods.InvokeObjectMethod ("initResource.(Landroid/content/Context;)Lcom/autonavi/ae/gmap/GLMapEngine$InitParam;", __args);
            // TransferLocalRef makes the returned wrapper own that local reference, so nothing is
            // freed here; a null Java result gives null.
            return global::Java.Lang.Object.GetObject<global::Com.Autonavi.AE.Gmap.GLMapEngine.InitParam> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }


        // Metadata.xml XPath method reference: path="/api/package[@name='com.autonavi.amap.mapcore']/class[@name='AeUtil']/method[@name='loadLib' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
        [Register ("loadLib", "(Landroid/content/Context;)V", "")]
        public static unsafe void LoadLib (global::Android.Content.Context p0)
        {
            // This method creates no local references of its own, so it needs no finally block.
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            // Forwards the Context to the Java static method and returns nothing.
            _members.StaticMethods.InvokeVoidMethod ("loadLib.(Landroid/content/Context;)V", __args);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.autonavi.amap.mapcore']/class[@name='AeUtil']/method[@name='readAssetsFileAndSave' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='android.content.Context']]"
        [Register ("readAssetsFileAndSave", "(Ljava/lang/String;Ljava/lang/String;Landroid/content/Context;)V", "")]
        public static unsafe void ReadAssetsFileAndSave (string p0, string p1, global::Android.Content.Context p2)
        {
			// p0 and p1 become Java strings whose local references this method owns and frees in
			// the finally block.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [3];
                __args [0] = new JniArgumentValue (native_p0);
                __args [1] = new JniArgumentValue (native_p1);
                // The Context handle is borrowed from the caller's wrapper, so it is not among the
                // references released below.
                __args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
                // Arguments go in signature order: two strings, then the Context.
                _members.StaticMethods.InvokeVoidMethod ("readAssetsFileAndSave.(Ljava/lang/String;Ljava/lang/String;Landroid/content/Context;)V", __args);
            } finally {
				// Only the two strings created above are released; releasing the borrowed Context
				// handle here would break the caller's wrapper.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
            }
        }

        // Metadata.xml XPath interface reference: path="/api/package[@name='com.autonavi.amap.mapcore']/class[@name='AeUtil.ZipCompressProgressListener']"
        [Register ("com/autonavi/amap/mapcore/AeUtil$ZipCompressProgressListener", "", "Com.Autonavi.Amap.Mapcore.AeUtil/IZipCompressProgressListenerInvoker")]
        public interface IZipCompressProgressListener : global::Android.Runtime.IJavaObject {

            // Metadata.xml XPath method reference: path="/api/package[@name='com.autonavi.amap.mapcore']/class[@name='AeUtil.ZipCompressProgressListener']/method[@name='onFinishProgress' and count(parameter)=1 and parameter[1][@type='long']]"
            [Register ("onFinishProgress", "(J)V", "GetOnFinishProgress_JHandler:Com.Autonavi.Amap.Mapcore.AeUtil/IZipCompressProgressListenerInvoker, ObtaRel.Droid")]
            void OnFinishProgress (long p0);
        }

        // Metadata.xml XPath interface reference: path="/api/package[@name='com.autonavi.amap.mapcore']/class[@name='AeUtil.ZipCompressProgressListener']"
        [global::Android.Runtime.Register ("com/autonavi/amap/mapcore/AeUtil$ZipCompressProgressListener", DoNotGenerateAcw=true)]
        internal class IZipCompressProgressListenerInvoker : global::Java.Lang.Object, IZipCompressProgressListener {

            /// <summary>
            /// Global reference to the concrete Java class of the wrapped object, taken in the
            /// constructor and released in Dispose.
            /// </summary>
            IntPtr class_ref;

            /// <summary>
            /// The listener interface's own class, used by Validate to check that a handle
            /// implements it.
            /// </summary>
            static IntPtr java_class_ref {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get { return _members; }
            }

            /// <summary>
            /// Returns the object's concrete class rather than the interface, so lookups run
            /// against what the Java object really is.
            /// </summary>
            protected override IntPtr ThresholdClass {
                get { return class_ref; }
            }

            protected override global::System.Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Returns the existing wrapper for handle if one is registered, otherwise a new one
            /// typed as the interface.
            /// </summary>
            public static IZipCompressProgressListener GetObject (IntPtr handle, JniHandleOwnership transfer)
            {
                return Java.Lang.Object.GetObject<IZipCompressProgressListener> (handle, transfer);
            }

            /// <summary>
            /// Static and called from the constructor's base call, so a handle that does not
            /// implement the interface throws InvalidCastException, naming its actual Java class,
            /// before any wrapper adopts it.
            /// </summary>
            static IntPtr Validate (IntPtr handle)
            {
                if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                    throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                                JNIEnv.GetClassNameFromInstance (handle), "com.autonavi.amap.mapcore.AeUtil.ZipCompressProgressListener"));
                return handle;
            }

            protected override void Dispose (bool disposing)
            {
                // Zeroing class_ref after deleting it means a second Dispose does not delete the
                // same global reference twice.
                if (this.class_ref != IntPtr.Zero)
                    JNIEnv.DeleteGlobalRef (this.class_ref);
                this.class_ref = IntPtr.Zero;
                base.Dispose (disposing);
            }

            /// <summary>
            /// Validate runs before the base constructor takes handle.
            /// </summary>
            public IZipCompressProgressListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
            {
                // GetObjectClass yields a local reference, promoted to a global one so it outlives
                // the current JNI frame; the local one is freed at once.
                IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
                class_ref = JNIEnv.NewGlobalRef (local_ref);
                JNIEnv.DeleteLocalRef (local_ref);
            }

            /// <summary>
            /// Delegate built on first request and reused afterwards.
            /// </summary>
            static Delegate cb_onFinishProgress_J;
#pragma warning disable 0169
            /// <summary>
            /// Named as a string in the interface's Register attribute, which is how the runtime
            /// finds it when Java calls a .NET implementation of the listener.
            /// </summary>
            static Delegate GetOnFinishProgress_JHandler ()
            {
                if (cb_onFinishProgress_J == null)
                    cb_onFinishProgress_J = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, long>) n_OnFinishProgress_J);
                return cb_onFinishProgress_J;
            }

            static void n_OnFinishProgress_J (IntPtr jnienv, IntPtr native__this, long p0)
            {
                // Finds the .NET object behind the Java reference without taking ownership of it,
                // then forwards the long unchanged.
                global::Com.Autonavi.Amap.Mapcore.AeUtil.IZipCompressProgressListener __this = global::Java.Lang.Object.GetObject<global::Com.Autonavi.Amap.Mapcore.AeUtil.IZipCompressProgressListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                __this.OnFinishProgress (p0);
            }
#pragma warning restore 0169

            /// <summary>
            /// Method ID cached per instance after the first call; JNI method IDs stay valid as
            /// long as their class stays loaded.
            /// </summary>
            IntPtr id_onFinishProgress_J;
            public unsafe void OnFinishProgress (long p0)
            {
                // The lookup uses class_ref, the object's concrete class, with the signature of a
                // long argument and void result.
                if (id_onFinishProgress_J == IntPtr.Zero)
                    id_onFinishProgress_J = JNIEnv.GetMethodID (class_ref, "onFinishProgress", "(J)V");
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue (p0);
                // Calls onFinishProgress on the wrapped Java object with p0 as a JNI long.
                JNIEnv.CallVoidMethod  (Handle, id_onFinishProgress_J, __args);
            }

            /// <summary>
            /// Member table for the listener interface; java_class_ref, JniPeerMembers and
            /// ThresholdType read from it.
            /// </summary>
            internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/autonavi/amap/mapcore/AeUtil$ZipCompressProgressListener", typeof (IZipCompressProgressListenerInvoker));
        }

        // Metadata.xml XPath class reference: path="/api/package[@name='com.autonavi.amap.mapcore']/class[@name='AeUtil.UnZipFileBrake']"
        [global::Android.Runtime.Register ("com/autonavi/amap/mapcore/AeUtil$UnZipFileBrake", DoNotGenerateAcw=true)]
        public class UnZipFileBrake : global::Java.Lang.Object {
            /// <summary>
            /// Member table for the nested Java class; class_ref, the constructor and the
            /// MIsAborted accessors resolve through it.
            /// </summary>
            internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/autonavi/amap/mapcore/AeUtil$UnZipFileBrake", typeof (UnZipFileBrake));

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

            protected UnZipFileBrake (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
            // Metadata.xml XPath constructor reference: path="/api/package[@name='com.autonavi.amap.mapcore']/class[@name='AeUtil.UnZipFileBrake']/constructor[@name='AeUtil.UnZipFileBrake' and count(parameter)=0]"
            [Register (".ctor", "()V", "")]
            public unsafe UnZipFileBrake () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // If a Java object is already bound, the constructor keeps it rather than creating
                // another.
                if (Handle != IntPtr.Zero)
                    return;

                // GetType() lets a .NET subclass have its Java object created for its own Java
                // type.
                global::Java.Interop.JniObjectReference reference = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
                // The handle must be set before FinishCreateInstance runs the Java constructor
                // against this object.
                SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
            }

            // Metadata.xml XPath field reference: path="/api/package[@name='com.autonavi.amap.mapcore']/class[@name='AeUtil.UnZipFileBrake']/field[@name='mIsAborted']"
            [Register ("mIsAborted")]
            public bool MIsAborted {
                get {
                    // The id is the Java field name followed by its JNI type code Z, which denotes
                    // boolean.
                    const string __id = "mIsAborted.Z";

                    // No value is cached: each get reads the Java field at that moment.
                    var __v = _members.InstanceFields.GetBooleanValue (__id, this);
                    return __v;
                }
                set {
                    const string __id = "mIsAborted.Z";
                    // Writes straight into the Java field, so Java code reading mIsAborted sees
                    // the new value with no further step.
                    _members.InstanceFields.SetValue (__id, this, value);
                }
            }

        }
    }
}
