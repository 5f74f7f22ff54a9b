// Stand-in for the map SDK binding types that 003 names but does not hold (Com.Amap.Api.Services.Share): plain peers;
// no Java VM runs in this host, so nothing behind them is called.
using System;
using Android.Runtime;

namespace Com.Amap.Api.Services.Share
{
	public class ShareSearch : Java.Lang.Object
	{
		protected ShareSearch(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public interface IOnShareSearchListener : IJavaObject
		{
		}

		public class ShareBusRouteQuery : Java.Lang.Object
		{
			protected ShareBusRouteQuery(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
			{
			}
		}

		public class ShareDrivingRouteQuery : Java.Lang.Object
		{
			protected ShareDrivingRouteQuery(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
			{
			}
		}

		public class ShareNaviQuery : Java.Lang.Object
		{
			protected ShareNaviQuery(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
			{
			}
		}

		public class ShareWalkRouteQuery : Java.Lang.Object
		{
			protected ShareWalkRouteQuery(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
			{
			}
		}
	}
}
