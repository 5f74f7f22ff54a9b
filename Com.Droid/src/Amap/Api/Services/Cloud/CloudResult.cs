/*
 * Wraps the Java class com/amap/api/services/cloud/CloudResult as a sealed managed type whose
 * properties forward to the matching Java getters. Every read calls the Java method again by its
 * JNI signature through the shared _members table, and nothing is kept on the managed side. Object
 * results are wrapped with GetObject, and the item list is wrapped with JavaList. From C#,
 * CreatePagedResult builds a new instance: it converts the managed list to a Java local reference,
 * calls the static Java factory with five arguments in signature order, wraps the result and then
 * frees that reference.
 */
using System;
using System.Collections.Generic;
using Com.Amap.Api.Services.Cloud;
using Android.Runtime;
using Java.Interop;

namespace Com.Amap.Api.Services.Cloud
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.amap.api.services.cloud']/class[@name='CloudResult']"
    [global::Android.Runtime.Register("com/amap/api/services/cloud/CloudResult", DoNotGenerateAcw = true)]
    public sealed class CloudResult : global::Java.Lang.Object
	{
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
		/// Internal, so outside code gets instances from CreatePagedResult or from JNI wrapping,
		/// not by calling this constructor.
		/// </summary>
		internal CloudResult (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// A single table keyed by the Java class name; all property getters and the static factory
		/// look up their methods through it.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/amap/api/services/cloud/CloudResult", typeof (CloudResult));

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.services.cloud']/class[@name='CloudResult']/method[@name='getBound' and count(parameter)=0]"
		public unsafe CloudSearch.SearchBound Bound {
			[Register ("getBound", "()Lcom/amap/api/services/cloud/CloudSearch$SearchBound;", "GetGetBoundHandler")]
			get {
				const string __id = "getBound.()Lcom/amap/api/services/cloud/CloudSearch$SearchBound;";
				// Calls getBound on this object through JNI. GetObject takes over the returned
				// local reference and yields a managed SearchBound, or null when Java returns
				// null.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Cloud.CloudSearch.SearchBound> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.services.cloud']/class[@name='CloudResult']/method[@name='getClouds' and count(parameter)=0]"
		public unsafe global::System.Collections.Generic.IList<global::Com.Amap.Api.Services.Cloud.CloudItem> Clouds {
			[Register ("getClouds", "()Ljava/util/ArrayList;", "GetGetCloudsHandler")]
			get {
				const string __id = "getClouds.()Ljava/util/ArrayList;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// FromJniHandle wraps the returned Java ArrayList as an IList of CloudItem instead
				// of copying it, and takes ownership of the local reference.
				return global::Android.Runtime.JavaList<global::Com.Amap.Api.Services.Cloud.CloudItem>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.services.cloud']/class[@name='CloudResult']/method[@name='getPageCount' and count(parameter)=0]"
		public unsafe int PageCount {
			[Register ("getPageCount", "()I", "GetGetPageCountHandler")]
			get {
				const string __id = "getPageCount.()I";
				// A primitive int comes back directly, so there is no reference to wrap or
				// release.
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.services.cloud']/class[@name='CloudResult']/method[@name='getQuery' and count(parameter)=0]"
		public unsafe CloudSearch.Query Query {
			[Register ("getQuery", "()Lcom/amap/api/services/cloud/CloudSearch$Query;", "GetGetQueryHandler")]
			get {
				const string __id = "getQuery.()Lcom/amap/api/services/cloud/CloudSearch$Query;";
				// Same steps as Bound, here for the Query object.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Cloud.CloudSearch.Query> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.services.cloud']/class[@name='CloudResult']/method[@name='getTotalCount' and count(parameter)=0]"
		public unsafe int TotalCount {
			[Register ("getTotalCount", "()I", "GetGetTotalCountHandler")]
			get {
				const string __id = "getTotalCount.()I";
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.services.cloud']/class[@name='CloudResult']/method[@name='createPagedResult' and count(parameter)=5 and parameter[1][@type='com.amap.api.services.cloud.CloudSearch.Query'] and parameter[2][@type='int'] and parameter[3][@type='com.amap.api.services.cloud.CloudSearch.SearchBound'] and parameter[4][@type='int'] and parameter[5][@type='java.util.ArrayList']]"
		[Register ("createPagedResult", "(Lcom/amap/api/services/cloud/CloudSearch$Query;ILcom/amap/api/services/cloud/CloudSearch$SearchBound;ILjava/util/ArrayList;)Lcom/amap/api/services/cloud/CloudResult;", "")]
		public static unsafe global::Com.Amap.Api.Services.Cloud.CloudResult CreatePagedResult (global::Com.Amap.Api.Services.Cloud.CloudSearch.Query p0, int p1, global::Com.Amap.Api.Services.Cloud.CloudSearch.SearchBound p2, int p3, global::System.Collections.Generic.IList<global::Com.Amap.Api.Services.Cloud.CloudItem> p4)
		{
			// Converts the managed list into a Java list reference that the finally block deletes,
			// whether the static call returns or throws.
			IntPtr native_p4 = global::Android.Runtime.JavaList<global::Com.Amap.Api.Services.Cloud.CloudItem>.ToLocalJniHandle (p4);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				// A null Query or SearchBound is sent as IntPtr.Zero. The two ints p1 and p3 are
				// passed by value.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				__args [3] = new JniArgumentValue (p3);
				__args [4] = new JniArgumentValue (native_p4);
				// The argument order in __args must match the signature exactly: Query, int,
				// SearchBound, int, ArrayList. A mismatch would pass values into the wrong JNI
				// slots.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("createPagedResult.(Lcom/amap/api/services/cloud/CloudSearch$Query;ILcom/amap/api/services/cloud/CloudSearch$SearchBound;ILjava/util/ArrayList;)Lcom/amap/api/services/cloud/CloudResult;", __args);
				// The result is wrapped before the finally block runs, so deleting native_p4
				// afterwards does not affect the returned object.
				return global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Cloud.CloudResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p4);
			}
		}
	}
}
