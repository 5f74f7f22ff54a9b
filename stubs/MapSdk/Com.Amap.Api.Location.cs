// Stand-in for the map SDK binding types that 003 names but does not hold (Com.Amap.Api.Location): plain peers;
// no Java VM runs in this host, so nothing behind them is called.
using System;
using Android.Runtime;

namespace Com.Amap.Api.Location
{
	public class AMapLocation : Java.Lang.Object
	{
		protected AMapLocation(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}
}
