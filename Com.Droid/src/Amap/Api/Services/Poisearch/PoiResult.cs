/*
 * Exposes a Java search-result object to C# through JNI, with no logic of its own: every property
 * getter forwards to a Java getter found by name and signature through the shared _members table,
 * then wraps the returned local reference as a managed object or list. CreatePagedResult goes the
 * other way: it turns managed lists into temporary Java lists, calls a static Java factory and
 * frees those temporaries afterwards.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;
using Com.Amap.Api.Services.Poisearch;

namespace Com.Amap.Api.Services.Poisearch {

	[global::Android.Runtime.Register ("com/amap/api/services/poisearch/PoiResult", DoNotGenerateAcw=true)]
	public sealed class PoiResult : global::Java.Lang.Object {
		/// <summary>
		/// Gives the Java class handle held by _members, so static lookups share the one class
		/// reference that the instance members also use.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The base class uses this handle and ThresholdType below, both taken from _members, to
		/// decide which Java class and managed type to treat as this binding's own.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference rather than creating a Java object; transfer tells the
		/// base class whether the wrapper takes over that handle or must make its own reference.
		/// </summary>
		internal PoiResult (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Every call below looks up its Java method through this table by the "name.signature"
		/// string in its __id, so each __id must match the Java method exactly.
		/// </summary>
		internal static readonly JniPeerMembers _members =  new XAPeerMembers ("com/amap/api/services/poisearch/PoiResult", typeof (PoiResult));
		public unsafe global::Com.Amap.Api.Services.Poisearch.PoiSearch.SearchBound Bound {
			[Register ("getBound", "()Lcom/amap/api/services/poisearch/PoiSearch$SearchBound;", "GetGetBoundHandler")]
			get {
				const string __id = "getBound.()Lcom/amap/api/services/poisearch/PoiSearch$SearchBound;";
				// Calls the Java getter on this instance; TransferLocalRef on the next line hands
				// the returned local reference to the new wrapper, so it is not freed here.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch.SearchBound> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		public unsafe int PageCount {
			[Register ("getPageCount", "()I", "GetGetPageCountHandler")]
			get {
				const string __id = "getPageCount.()I";
				var __rm = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
				return __rm;
			}
		}
		public unsafe global::System.Collections.Generic.IList<global::Com.Amap.Api.Services.Core.PoiItem> Pois {
			[Register ("getPois", "()Ljava/util/ArrayList;", "GetGetPoisHandler")]
			get {
				const string __id = "getPois.()Ljava/util/ArrayList;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// The result is a managed list view over the Java ArrayList rather than a copied
				// array.
				return global::Android.Runtime.JavaList<global::Com.Amap.Api.Services.Core.PoiItem>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		public unsafe global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query Query {
			[Register ("getQuery", "()Lcom/amap/api/services/poisearch/PoiSearch$Query;", "GetGetQueryHandler")]
			get {
				const string __id = "getQuery.()Lcom/amap/api/services/poisearch/PoiSearch$Query;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		public unsafe global::System.Collections.Generic.IList<global::Com.Amap.Api.Services.Core.SuggestionCity> SearchSuggestionCitys {
			[Register ("getSearchSuggestionCitys", "()Ljava/util/List;", "GetGetSearchSuggestionCitysHandler")]
			get {
				const string __id = "getSearchSuggestionCitys.()Ljava/util/List;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Android.Runtime.JavaList<global::Com.Amap.Api.Services.Core.SuggestionCity>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		public unsafe global::System.Collections.Generic.IList<string> SearchSuggestionKeywords {
			[Register ("getSearchSuggestionKeywords", "()Ljava/util/List;", "GetGetSearchSuggestionKeywordsHandler")]
			get {
				const string __id = "getSearchSuggestionKeywords.()Ljava/util/List;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Android.Runtime.JavaList<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		[Register ("createPagedResult", "(Lcom/amap/api/services/poisearch/PoiSearch$Query;Lcom/amap/api/services/poisearch/PoiSearch$SearchBound;Ljava/util/List;Ljava/util/List;IILjava/util/ArrayList;)Lcom/amap/api/services/poisearch/PoiResult;", "")]
		public static unsafe global::Com.Amap.Api.Services.Poisearch.PoiResult CreatePagedResult (global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query p0, global::Com.Amap.Api.Services.Poisearch.PoiSearch.SearchBound p1, global::System.Collections.Generic.IList<string> p2, global::System.Collections.Generic.IList<global::Com.Amap.Api.Services.Core.SuggestionCity> p3, int p4, int p5, global::System.Collections.Generic.IList<global::Com.Amap.Api.Services.Core.PoiItem> p6)
		{
			const string __id = "createPagedResult.(Lcom/amap/api/services/poisearch/PoiSearch$Query;Lcom/amap/api/services/poisearch/PoiSearch$SearchBound;Ljava/util/List;Ljava/util/List;IILjava/util/ArrayList;)Lcom/amap/api/services/poisearch/PoiResult;";
			// Each managed list becomes a new local Java list reference; these three are released
			// in the finally block whether the call succeeds or throws.
			IntPtr native_p2 = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (p2);
			IntPtr native_p3 = global::Android.Runtime.JavaList<global::Com.Amap.Api.Services.Core.SuggestionCity>.ToLocalJniHandle (p3);
			IntPtr native_p6 = global::Android.Runtime.JavaList<global::Com.Amap.Api.Services.Core.PoiItem>.ToLocalJniHandle (p6);
			try {
				// Seven slots match the seven parameters in the JNI signature, in order: Query,
				// SearchBound, List, List, int, int, ArrayList.
				JniArgumentValue* __args = stackalloc JniArgumentValue [7];
				// A null Query or SearchBound is passed to Java as a null reference (IntPtr.Zero),
				// not as an error.
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) p0) == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (((global::Java.Lang.Object) p1) == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue (native_p2);
				__args [3] = new JniArgumentValue (native_p3);
				// Slots 4 and 5 carry p4 and p5 by value, filling the two "I" entries that sit
				// between the second List and the ArrayList in the signature.
				__args [4] = new JniArgumentValue (p4);
				__args [5] = new JniArgumentValue (p5);
				__args [6] = new JniArgumentValue (native_p6);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The new PoiResult takes over the returned local reference, so it is not in the
				// finally block's cleanup.
				return global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Deleting these local references stops the argument lists from piling up in the
				// JNI local-reference table when this method is called many times on one thread.
				JNIEnv.DeleteLocalRef (native_p2);
				JNIEnv.DeleteLocalRef (native_p3);
				JNIEnv.DeleteLocalRef (native_p6);
			}
		}
	}
}
