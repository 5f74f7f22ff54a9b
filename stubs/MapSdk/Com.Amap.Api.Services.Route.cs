// Stand-in for the map SDK binding types that 003 names but does not hold (Com.Amap.Api.Services.Route): plain peers;
// no Java VM runs in this host, so nothing behind them is called.
using System;
using Android.Runtime;

namespace Com.Amap.Api.Services.Route
{
	public class BusRouteResult : Java.Lang.Object
	{
		protected BusRouteResult(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}

	/// <summary>
	/// Empty here, unlike the SDK's result, which holds the found paths.
	/// </summary>
	public class DriveRouteResult : Java.Lang.Object
	{
		protected DriveRouteResult(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}

	public class RideRouteResult : Java.Lang.Object
	{
		protected RideRouteResult(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}

	/// <summary>
	/// No members here, unlike the map SDK's RouteSearch, which is made from a Context and has the
	/// route calculation and listener methods.
	/// </summary>
	public class RouteSearch : Java.Lang.Object
	{
		protected RouteSearch(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public class BusRouteQuery : Java.Lang.Object
		{
			protected BusRouteQuery(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
			{
			}
		}

		public class DriveRouteQuery : Java.Lang.Object
		{
			protected DriveRouteQuery(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
			{
			}
		}

		public interface IOnRouteSearchListener : IJavaObject
		{
		}

		public interface IOnTruckRouteSearchListener : IJavaObject
		{
		}

		public class RideRouteQuery : Java.Lang.Object
		{
			protected RideRouteQuery(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
			{
			}
		}

		public class TruckRouteQuery : Java.Lang.Object
		{
			protected TruckRouteQuery(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
			{
			}
		}

		public class WalkRouteQuery : Java.Lang.Object
		{
			protected WalkRouteQuery(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
			{
			}
		}
	}

	public class TruckRouteRestult : Java.Lang.Object
	{
		protected TruckRouteRestult(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}

	public class WalkRouteResult : Java.Lang.Object
	{
		protected WalkRouteResult(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}
}
