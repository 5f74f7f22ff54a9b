/*
 * Exposes the Java class com/amap/api/services/cloud/CloudItemDetail to C# as a subclass of
 * CloudItem that also implements IParcelable. All JNI access goes through the shared _members
 * table, which resolves the Java class, its static CREATOR field and its constructors by signature
 * strings. The public constructor turns its strings into JNI local references, creates the Java
 * object, attaches its handle and then frees those references. The Parcel constructor follows the
 * same steps with a single argument and nothing to free.
 */
using Android.OS;
using Android.Runtime;
using Com.Amap.Api.Services.Core;
using Java.Interop;
using System;

namespace Com.Amap.Api.Services.Cloud
{
    [global::Android.Runtime.Register("com/amap/api/services/cloud/CloudItemDetail", DoNotGenerateAcw = true)]
    public class CloudItemDetail : global::Com.Amap.Api.Services.Cloud.CloudItem, global::Android.OS.IParcelable
	{
		// Metadata.xml XPath field reference: path="/api/package[@name='com.amap.api.services.cloud']/class[@name='CloudItemDetail']/field[@name='CREATOR']"
		[global::Android.Runtime.Register("CREATOR")]
		public static global::Android.OS.IParcelableCreator Creator {
			get {
				// The static field is looked up by name and type signature on every read.
				// GetObject takes ownership of the returned local reference and hands back a
				// managed wrapper.
				return global::Java.Lang.Object.GetObject<global::Android.OS.IParcelableCreator>(_members.StaticFields.GetObjectValue ("CREATOR.Landroid/os/Parcelable$Creator;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		internal static IntPtr class_ref {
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
		/// Wraps a Java object that already exists; transfer decides whether this wrapper takes
		/// over the given reference.
		/// </summary>
		protected CloudItemDetail (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Binds the Java class name to this managed type; every property and constructor in the
		/// class resolves its JNI members through this one instance.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/amap/api/services/cloud/CloudItemDetail", typeof (CloudItemDetail));
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.amap.api.services.cloud']/class[@name='CloudItemDetail']/constructor[@name='CloudItemDetail' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.amap.api.services.core.LatLonPoint'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String']]"
		[Register (".ctor", "(Ljava/lang/String;Lcom/amap/api/services/core/LatLonPoint;Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe CloudItemDetail (string p0, global::Com.Amap.Api.Services.Core.LatLonPoint p1, string p2, string p3) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java peer is already attached, so no second Java object is
			// created.
			if (Handle != IntPtr.Zero)
				return;

			// Each string becomes a JNI local reference that the finally block must delete. p1 is
			// passed by its existing handle instead, with null sent as IntPtr.Zero.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			IntPtr native_p3 = JNIEnv.NewString (p3);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue (native_p2);
				__args [3] = new JniArgumentValue (native_p3);
				// Passing this.GetType() lets a managed subclass get its own peer. SetHandle runs
				// between the two calls so that FinishCreateInstance can run the Java constructor
				// on this object's handle.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Lcom/amap/api/services/core/LatLonPoint;Ljava/lang/String;Ljava/lang/String;)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Lcom/amap/api/services/core/LatLonPoint;Ljava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				// The local references are freed even when creating the instance throws, so none
				// of them stay alive.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p2);
				JNIEnv.DeleteLocalRef (native_p3);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.amap.api.services.cloud']/class[@name='CloudItemDetail']/constructor[@name='CloudItemDetail' and count(parameter)=1 and parameter[1][@type='android.os.Parcel']]"
		[Register (".ctor", "(Landroid/os/Parcel;)V", "")]
		protected unsafe CloudItemDetail (global::Android.OS.Parcel p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null Parcel is sent as IntPtr.Zero; no local references are made here, so no
			// cleanup is needed.
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/os/Parcel;)V", this.GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(Landroid/os/Parcel;)V", this, __args);
		}
	}
}
