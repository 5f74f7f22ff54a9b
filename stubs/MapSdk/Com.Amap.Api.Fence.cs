// Stand-in for the map SDK binding types that 003 names but does not hold (Com.Amap.Api.Fence): plain peers;
// no Java VM runs in this host, so nothing behind them is called.
using System;
using Android.Runtime;

namespace Com.Amap.Api.Fence
{
	public class GeoFence : Java.Lang.Object
	{
		protected GeoFence(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}
}
