/*
 * Exposes a Java geocoding search class to .NET through JNI: each managed method packs its single
 * argument's handle into a one-slot argument array and invokes the Java method named by its JNI
 * signature, then wraps any returned object or list as a managed peer. Callbacks flow the other
 * way: subscribing to GeocodeSearched or RegeocodeSearched obtains one Java-visible implementor
 * object, registers it through SetOnGeocodeSearchListener and attaches the delegate to it, and the
 * implementor raises the managed event with this search object as sender. Both events share that
 * one implementor through a weak reference, and the Java listener is cleared only once both
 * handler fields are empty. The nested invoker covers the reverse case, wrapping a listener object
 * created on the Java side so managed code can call it.
 */
using System;
using System.Collections.Generic;

using Android.Runtime;
using Android.App;
using Android.Content;
using Java.Interop;

namespace Com.Amap.Api.Services.Geocoder
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.amap.api.services.geocoder']/class[@name='GeocodeSearch']"
	[Register("com/amap/api/services/geocoder/GeocodeSearch", DoNotGenerateAcw = true)]
	public sealed class GeocodeSearch : global::Java.Lang.Object
	{
		/// <summary>
		/// Registered against the Java field name AMAP; as a C# const its value is embedded into
		/// any calling assembly at compile time.
		/// </summary>
		[Register("AMAP")]
		public const string Amap = "autonavi";

		[Register("GPS")]
		public const string Gps = "gps";

		/// <summary>
		/// Caches the Java class lookup and the method IDs keyed by the signature strings below;
		/// shared by every instance and read by class_ref and ThresholdClass.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers("com/amap/api/services/geocoder/GeocodeSearch", typeof(GeocodeSearch));

		/// <summary>
		/// Holds the one listener implementor shared by both events; being weak, this field alone
		/// does not keep it alive, and EventHelper reads and replaces it by ref.
		/// </summary>
		WeakReference weak_implementor_SetOnGeocodeSearchListener;

		internal static IntPtr class_ref
		{
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override JniPeerMembers JniPeerMembers
		{
			get { return _members; }
		}

		protected override IntPtr ThresholdClass
		{
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override Type ThresholdType
		{
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object handle; transfer decides whether this wrapper takes over
		/// that reference.
		/// </summary>
		internal GeocodeSearch(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		[Register(".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe GeocodeSearch(global::Android.Content.Context p0) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle already set means the Java object exists, so creating a second one here is
			// skipped.
			if (Handle != IntPtr.Zero)
				return;

			JniArgumentValue* __args = stackalloc JniArgumentValue[1];
			// A null context is passed to Java as a null reference rather than throwing here.
			__args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
			// The handle must be adopted before FinishCreateInstance runs the Java constructor, so
			// the peer is bound to this managed object when the constructor executes.
			var __r = _members.InstanceMethods.StartCreateInstance("(Landroid/content/Context;)V", GetType(), __args);
			SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance("(Landroid/content/Context;)V", this, __args);
		}

		[Register("setOnGeocodeSearchListener", "(Lcom/amap/api/services/geocoder/GeocodeSearch$OnGeocodeSearchListener;)V", "")]
		public unsafe void SetOnGeocodeSearchListener(global::Com.Amap.Api.Services.Geocoder.GeocodeSearch.IOnGeocodeSearchListener p0)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue[1];
			__args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
			// Passing null clears the Java-side listener; the event remove accessors rely on this
			// to unregister.
			_members.InstanceMethods.InvokeAbstractVoidMethod("setOnGeocodeSearchListener.(Lcom/amap/api/services/geocoder/GeocodeSearch$OnGeocodeSearchListener;)V", this, __args);
		}

		[Register("getFromLocationAsyn", "(Lcom/amap/api/services/geocoder/RegeocodeQuery;)V", "")]
		public unsafe void GetFromLocationAsyn(global::Com.Amap.Api.Services.Geocoder.RegeocodeQuery p0)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue[1];
			__args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
			// No value comes back from this call; any result can reach managed code only through
			// the listener set by SetOnGeocodeSearchListener.
			_members.InstanceMethods.InvokeAbstractVoidMethod("getFromLocationAsyn.(Lcom/amap/api/services/geocoder/RegeocodeQuery;)V", this, __args);
		}

		[Register("getFromLocation", "(Lcom/amap/api/services/geocoder/RegeocodeQuery;)Lcom/amap/api/services/geocoder/RegeocodeAddress;", "")]
		public unsafe global::Com.Amap.Api.Services.Geocoder.RegeocodeAddress GetFromLocation(global::Com.Amap.Api.Services.Geocoder.RegeocodeQuery p0)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue[1];
			__args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod("getFromLocation.(Lcom/amap/api/services/geocoder/RegeocodeQuery;)Lcom/amap/api/services/geocoder/RegeocodeAddress;", this, __args);
			// The wrapper takes ownership of the returned local reference; a null Java result
			// yields null.
			return global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Geocoder.RegeocodeAddress>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		[Register("getFromLocationNameAsyn", "(Lcom/amap/api/services/geocoder/GeocodeQuery;)V", "")]
		public unsafe void GetFromLocationNameAsyn(global::Com.Amap.Api.Services.Geocoder.GeocodeQuery p0)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue[1];
			__args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
			_members.InstanceMethods.InvokeAbstractVoidMethod("getFromLocationNameAsyn.(Lcom/amap/api/services/geocoder/GeocodeQuery;)V", this, __args);
		}

		[Register("getFromLocationName", "(Lcom/amap/api/services/geocoder/GeocodeQuery;)Ljava/util/List;", "")]
		public unsafe global::System.Collections.Generic.IList<global::Com.Amap.Api.Services.Geocoder.GeocodeAddress> GetFromLocationName(global::Com.Amap.Api.Services.Geocoder.GeocodeQuery p0)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue[1];
			__args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod("getFromLocationName.(Lcom/amap/api/services/geocoder/GeocodeQuery;)Ljava/util/List;", this, __args);
			// Wraps the returned java.util.List as a managed IList, taking ownership of its local
			// reference.
			return global::Android.Runtime.JavaList<global::Com.Amap.Api.Services.Geocoder.GeocodeAddress>.FromJniHandle(__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		public event EventHandler<GeocodeSearchedEventArgs> GeocodeSearched
		{
			add
			{
				// EventHelper uses the factory only when the weak reference holds no live
				// implementor, hands the implementor to SetOnGeocodeSearchListener and appends
				// value to its geocode handler field.
				EventHelper.AddEventHandler<IOnGeocodeSearchListener, IOnGeocodeSearchListenerImplementor>(
					ref weak_implementor_SetOnGeocodeSearchListener,
					__CreateIOnGeocodeSearchListenerImplementor,
					SetOnGeocodeSearchListener,
					__h => __h.OnGeocodeSearchedHandler += value);
			}
			remove
			{
				// After value is detached, __IsEmpty checks both handler fields; only when both
				// are null is the Java listener cleared. Example: with A on GeocodeSearched and B
				// on RegeocodeSearched, removing A leaves B attached, so the listener stays
				// registered.
				EventHelper.RemoveEventHandler<IOnGeocodeSearchListener, IOnGeocodeSearchListenerImplementor>(
					ref weak_implementor_SetOnGeocodeSearchListener,
					IOnGeocodeSearchListenerImplementor.__IsEmpty,
					__v => SetOnGeocodeSearchListener(null),
					__h => __h.OnGeocodeSearchedHandler -= value);
			}
		}

		public event EventHandler<RegeocodeSearchedEventArgs> RegeocodeSearched
		{
			add
			{
				// Shares the same weak field as GeocodeSearched, so subscribing to both events
				// still registers a single Java listener.
				EventHelper.AddEventHandler<IOnGeocodeSearchListener, IOnGeocodeSearchListenerImplementor>(
					ref weak_implementor_SetOnGeocodeSearchListener,
					__CreateIOnGeocodeSearchListenerImplementor,
					SetOnGeocodeSearchListener,
					__h => __h.OnRegeocodeSearchedHandler += value);
			}
			remove
			{
				// Clears the Java listener only if GeocodeSearched also has no handlers left.
				EventHelper.RemoveEventHandler<IOnGeocodeSearchListener, IOnGeocodeSearchListenerImplementor>(
					ref weak_implementor_SetOnGeocodeSearchListener,
					IOnGeocodeSearchListenerImplementor.__IsEmpty,
					__v => SetOnGeocodeSearchListener(null),
					__h => __h.OnRegeocodeSearchedHandler -= value);
			}
		}

		/// <summary>
		/// Passes this search object so each raised event reports it as sender.
		/// </summary>
		IOnGeocodeSearchListenerImplementor __CreateIOnGeocodeSearchListenerImplementor()
		{
			return new IOnGeocodeSearchListenerImplementor(this);
		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.amap.api.services.geocoder']/interface[@name='GeocodeSearch.OnGeocodeSearchListener']"
		[Register("com/amap/api/services/geocoder/GeocodeSearch$OnGeocodeSearchListener", "", "Com.Amap.Api.Services.Geocoder.GeocodeSearch/IOnGeocodeSearchListenerInvoker")]
		public interface IOnGeocodeSearchListener : IJavaObject, IDisposable
		{
			/// <summary>
			/// The Register attribute names the static handler getter on the invoker that
			/// Java-to-managed dispatch uses for this method.
			/// </summary>
			[Register("onGeocodeSearched", "(Lcom/amap/api/services/geocoder/GeocodeResult;I)V", "GetOnGeocodeSearched_Lcom_amap_api_services_geocoder_GeocodeResult_IHandler:Com.Amap.Api.Services.Geocoder.GeocodeSearch/IOnGeocodeSearchListenerInvoker, ObtaRel.Droid")]
			void OnGeocodeSearched(global::Com.Amap.Api.Services.Geocoder.GeocodeResult p0, int p1);

			/// <summary>
			/// Same dispatch arrangement as OnGeocodeSearched, carrying a RegeocodeResult instead.
			/// </summary>
			[Register("onRegeocodeSearched", "(Lcom/amap/api/services/geocoder/RegeocodeResult;I)V", "GetOnRegeocodeSearched_Lcom_amap_api_services_geocoder_RegeocodeResult_IHandler:Com.Amap.Api.Services.Geocoder.GeocodeSearch/IOnGeocodeSearchListenerInvoker, ObtaRel.Droid")]
			void OnRegeocodeSearched(global::Com.Amap.Api.Services.Geocoder.RegeocodeResult p0, int p1);
		}

		/// <summary>
		/// Wraps a Java object implementing the listener interface that was not created by managed
		/// code, so it can be called through IOnGeocodeSearchListener.
		/// </summary>
		[Register("com/amap/api/services/geocoder/GeocodeSearch$OnGeocodeSearchListener", DoNotGenerateAcw = true)]
		internal class IOnGeocodeSearchListenerInvoker : global::Java.Lang.Object, IOnGeocodeSearchListener
		{
			internal static readonly JniPeerMembers _members = new JniPeerMembers("com/amap/api/services/geocoder/GeocodeSearch$OnGeocodeSearchListener", typeof(IOnGeocodeSearchListenerInvoker));

			static IntPtr java_class_ref
			{
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			public override JniPeerMembers JniPeerMembers
			{
				get { return _members; }
			}

			protected override IntPtr ThresholdClass
			{
				// Uses the instance's own runtime class, unlike the outer class, which uses the
				// fixed declared class.
				get { return class_ref; }
			}

			protected override Type ThresholdType
			{
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Global reference owned by this invoker; created in the constructor and released in
			/// Dispose.
			/// </summary>
			IntPtr class_ref;

			public static IOnGeocodeSearchListener GetObject(IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IOnGeocodeSearchListener>(handle, transfer);
			}

			static IntPtr Validate(IntPtr handle)
			{
				// Validate runs inside the base constructor call, so a handle whose Java type
				// lacks the interface throws InvalidCastException before any wrapper state is set.
				if (!JNIEnv.IsInstanceOf(handle, java_class_ref))
					throw new InvalidCastException(string.Format("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance(handle), "com.amap.api.services.geocoder.GeocodeSearch.OnGeocodeSearchListener"));
				return handle;
			}

			protected override void Dispose(bool disposing)
			{
				// Zeroing after deletion means a second Dispose call does not delete the same
				// global reference twice.
				if (class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef(class_ref);
				class_ref = IntPtr.Zero;
				base.Dispose(disposing);
			}

			public IOnGeocodeSearchListenerInvoker(IntPtr handle, JniHandleOwnership transfer) : base(Validate(handle), transfer)
			{
				// GetObjectClass returns a local reference, which is promoted to a global one so
				// it outlives the current JNI frame, and the local copy is then freed.
				IntPtr local_ref = JNIEnv.GetObjectClass(Handle);
				class_ref = JNIEnv.NewGlobalRef(local_ref);
				JNIEnv.DeleteLocalRef(local_ref);
			}

			static Delegate cb_onGeocodeSearched_Lcom_amap_api_services_geocoder_GeocodeResult_I;

			/// <summary>
			/// Creates the native-callable delegate on first request and reuses it afterwards from
			/// the static field.
			/// </summary>
			static Delegate GetOnGeocodeSearched_Lcom_amap_api_services_geocoder_GeocodeResult_IHandler()
			{
				if (cb_onGeocodeSearched_Lcom_amap_api_services_geocoder_GeocodeResult_I == null)
					cb_onGeocodeSearched_Lcom_amap_api_services_geocoder_GeocodeResult_I = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, int>)n_OnGeocodeSearched_Lcom_amap_api_services_geocoder_GeocodeResult_I);
				return cb_onGeocodeSearched_Lcom_amap_api_services_geocoder_GeocodeResult_I;
			}

			/// <summary>
			/// Entry point from Java: resolves managed objects for the receiver and the result
			/// without taking ownership, since those references belong to the JNI call, then
			/// dispatches through the interface to whichever managed implementation is bound.
			/// </summary>
			static void n_OnGeocodeSearched_Lcom_amap_api_services_geocoder_GeocodeResult_I(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
			{
				var __this = global::Java.Lang.Object.GetObject<IOnGeocodeSearchListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				var p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Geocoder.GeocodeResult>(native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnGeocodeSearched(p0, p1);
			}

			IntPtr id_onGeocodeSearched_Lcom_amap_api_services_geocoder_GeocodeResult_I;

			public unsafe void OnGeocodeSearched(global::Com.Amap.Api.Services.Geocoder.GeocodeResult p0, int p1)
			{
				// The method ID is looked up against this instance's class on first use and cached
				// per instance.
				if (id_onGeocodeSearched_Lcom_amap_api_services_geocoder_GeocodeResult_I == IntPtr.Zero)
					id_onGeocodeSearched_Lcom_amap_api_services_geocoder_GeocodeResult_I = JNIEnv.GetMethodID(class_ref, "onGeocodeSearched", "(Lcom/amap/api/services/geocoder/GeocodeResult;I)V");
				JValue* __args = stackalloc JValue[2];
				__args[0] = new JValue(p0 == null ? IntPtr.Zero : p0.Handle);
				__args[1] = new JValue(p1);
				// Calls the method on the Java object, passing the status integer unchanged.
				JNIEnv.CallVoidMethod(Handle, id_onGeocodeSearched_Lcom_amap_api_services_geocoder_GeocodeResult_I, __args);
			}

			static Delegate cb_onRegeocodeSearched_Lcom_amap_api_services_geocoder_RegeocodeResult_I;

			/// <summary>
			/// Same lazy, cached delegate creation as the geocode handler getter.
			/// </summary>
			static Delegate GetOnRegeocodeSearched_Lcom_amap_api_services_geocoder_RegeocodeResult_IHandler()
			{
				if (cb_onRegeocodeSearched_Lcom_amap_api_services_geocoder_RegeocodeResult_I == null)
					cb_onRegeocodeSearched_Lcom_amap_api_services_geocoder_RegeocodeResult_I = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, int>)n_OnRegeocodeSearched_Lcom_amap_api_services_geocoder_RegeocodeResult_I);
				return cb_onRegeocodeSearched_Lcom_amap_api_services_geocoder_RegeocodeResult_I;
			}

			/// <summary>
			/// Mirrors the geocode entry point, converting the argument to a RegeocodeResult.
			/// </summary>
			static void n_OnRegeocodeSearched_Lcom_amap_api_services_geocoder_RegeocodeResult_I(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
			{
				var __this = global::Java.Lang.Object.GetObject<IOnGeocodeSearchListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				var p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Geocoder.RegeocodeResult>(native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnRegeocodeSearched(p0, p1);
			}

			IntPtr id_onRegeocodeSearched_Lcom_amap_api_services_geocoder_RegeocodeResult_I;

			public unsafe void OnRegeocodeSearched(global::Com.Amap.Api.Services.Geocoder.RegeocodeResult p0, int p1)
			{
				// Looked up once per instance, as in OnGeocodeSearched.
				if (id_onRegeocodeSearched_Lcom_amap_api_services_geocoder_RegeocodeResult_I == IntPtr.Zero)
					id_onRegeocodeSearched_Lcom_amap_api_services_geocoder_RegeocodeResult_I = JNIEnv.GetMethodID(class_ref, "onRegeocodeSearched", "(Lcom/amap/api/services/geocoder/RegeocodeResult;I)V");
				JValue* __args = stackalloc JValue[2];
				__args[0] = new JValue(p0 == null ? IntPtr.Zero : p0.Handle);
				__args[1] = new JValue(p1);
				JNIEnv.CallVoidMethod(Handle, id_onRegeocodeSearched_Lcom_amap_api_services_geocoder_RegeocodeResult_I, __args);
			}
		}

		/// <summary>
		/// Carries the callback's two arguments unchanged to managed handlers.
		/// </summary>
		public class GeocodeSearchedEventArgs : EventArgs
		{
			global::Com.Amap.Api.Services.Geocoder.GeocodeResult p0;
			int p1;

			public GeocodeSearchedEventArgs(global::Com.Amap.Api.Services.Geocoder.GeocodeResult p0, int p1)
			{
				this.p0 = p0;
				this.p1 = p1;
			}

			public global::Com.Amap.Api.Services.Geocoder.GeocodeResult P0
			{
				get { return p0; }
			}

			public int P1
			{
				get { return p1; }
			}
		}

		/// <summary>
		/// Counterpart of GeocodeSearchedEventArgs for the regeocode callback.
		/// </summary>
		public class RegeocodeSearchedEventArgs : EventArgs
		{
			global::Com.Amap.Api.Services.Geocoder.RegeocodeResult p0;
			int p1;

			public RegeocodeSearchedEventArgs(global::Com.Amap.Api.Services.Geocoder.RegeocodeResult p0, int p1)
			{
				this.p0 = p0;
				this.p1 = p1;
			}

			public global::Com.Amap.Api.Services.Geocoder.RegeocodeResult P0
			{
				get { return p0; }
			}

			public int P1
			{
				get { return p1; }
			}
		}

		/// <summary>
		/// A managed object with a registered Java class name, so Java code can hold and call it as
		/// the listener.
		/// </summary>
		[Register("mono/com/amap/api/services/geocoder/GeocodeSearch_OnGeocodeSearchListenerImplementor")]
		internal sealed class IOnGeocodeSearchListenerImplementor : global::Java.Lang.Object, IOnGeocodeSearchListener
		{
			object sender;

			public EventHandler<GeocodeSearchedEventArgs> OnGeocodeSearchedHandler;
			public EventHandler<RegeocodeSearchedEventArgs> OnRegeocodeSearchedHandler;

			/// <summary>
			/// Creates the Java instance through its no-argument constructor, adopts the local
			/// reference, then completes construction before storing sender.
			/// </summary>
			public IOnGeocodeSearchListenerImplementor(object sender)
				: base(JNIEnv.StartCreateInstance("mono/com/amap/api/services/geocoder/GeocodeSearch_OnGeocodeSearchListenerImplementor", "()V"), JniHandleOwnership.TransferLocalRef)
			{
				JNIEnv.FinishCreateInstance(Handle, "()V");
				this.sender = sender;
			}

			public void OnGeocodeSearched(global::Com.Amap.Api.Services.Geocoder.GeocodeResult p0, int p1)
			{
				// Copying the field first keeps a concurrent unsubscribe from leaving it null
				// between the check and the call.
				var __h = OnGeocodeSearchedHandler;
				if (__h != null)
					__h(sender, new GeocodeSearchedEventArgs(p0, p1));
			}

			public void OnRegeocodeSearched(global::Com.Amap.Api.Services.Geocoder.RegeocodeResult p0, int p1)
			{
				// Same copy-then-invoke pattern as OnGeocodeSearched.
				var __h = OnRegeocodeSearchedHandler;
				if (__h != null)
					__h(sender, new RegeocodeSearchedEventArgs(p0, p1));
			}

			/// <summary>
			/// Used by the remove accessors to decide when the Java listener can be cleared.
			/// </summary>
			internal static bool __IsEmpty(IOnGeocodeSearchListenerImplementor value)
			{
				return value.OnGeocodeSearchedHandler == null && value.OnRegeocodeSearchedHandler == null;
			}
		}
	}
}
