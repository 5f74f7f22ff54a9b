/*
 * Lets a .NET event handler act as the Java progress listener. Constructing
 * IZipCompressProgressListenerImplementor creates its Java object; when Java calls
 * OnFinishProgress, the long it passes is wrapped in ZipCompressProgressEventArgs and raised on
 * Handler with the stored sender. __IsEmpty reports when no handler remains.
 */
using System;
using System.Runtime.CompilerServices;
using Java.Interop;
using Android.Runtime;

namespace Com.Autonavi.Amap.Mapcore {
	public partial class AeUtil {

		[Register ("mono/com/autonavi/amap/mapcore/AeUtil_ZipCompressProgressListenerImplementor")]
		internal sealed class IZipCompressProgressListenerImplementor : Java.Lang.Object, IZipCompressProgressListener {
			object sender;

			public IZipCompressProgressListenerImplementor (object sender)
				: base (
					JNIEnv.StartCreateInstance ("mono/com/autonavi/amap/mapcore/AeUtil_ZipCompressProgressListenerImplementor", "()V"),
					JniHandleOwnership.TransferLocalRef)
			{
				JNIEnv.FinishCreateInstance (((Java.Lang.Object) this).Handle, "()V");
				this.sender = sender;
			}

			public EventHandler<Com.Autonavi.Amap.Mapcore.AeUtil.ZipCompressProgressEventArgs> Handler;

			public void OnFinishProgress (long p0)
			{
				// Copying Handler to a local first means the null check and the call use the same
				// delegate even if Handler changes in between.
				EventHandler<Com.Autonavi.Amap.Mapcore.AeUtil.ZipCompressProgressEventArgs> __h = Handler;
				if (__h != null)
					__h (sender, new Com.Autonavi.Amap.Mapcore.AeUtil.ZipCompressProgressEventArgs (p0));
			}

			internal static bool __IsEmpty (IZipCompressProgressListenerImplementor value)
			{
				return value.Handler == null;
			}
		}

		// event args
		public class ZipCompressProgressEventArgs : EventArgs
		{
			public ZipCompressProgressEventArgs (long p0 ) : base ()
			{
				this.p0 = p0;
			}

			long p0;
			public long P0 {
				get { return p0; }
			}
		}
	}
}
