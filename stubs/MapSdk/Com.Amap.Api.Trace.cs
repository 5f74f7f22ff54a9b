// Stand-in for the map SDK binding types that 003 names but does not hold (Com.Amap.Api.Trace): plain peers;
// no Java VM runs in this host, so nothing behind them is called.
using System;
using Android.Runtime;

namespace Com.Amap.Api.Trace
{
	public class TraceLocation : Java.Lang.Object
	{
		protected TraceLocation(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}
}
