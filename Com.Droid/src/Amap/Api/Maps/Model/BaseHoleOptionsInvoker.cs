/*
 * Concrete internal subclass of the abstract BaseHoleOptions that wraps an existing Java
 * reference, giving abstract instances a type that can actually be constructed; beyond that it
 * adds only its own peer table.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Amap.Api.Maps.Model
{
	[global::Android.Runtime.Register ("com/amap/api/maps/model/BaseHoleOptions", DoNotGenerateAcw=true)]
	internal partial class BaseHoleOptionsInvoker : BaseHoleOptions {
		public BaseHoleOptionsInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		internal static new readonly JniPeerMembers _members = new JniPeerMembers ("com/amap/api/maps/model/BaseHoleOptions", typeof (BaseHoleOptionsInvoker));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}
	}
}
