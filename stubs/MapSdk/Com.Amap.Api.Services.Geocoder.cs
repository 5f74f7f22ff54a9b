// Stand-in for the map SDK binding types that 003 names but does not hold (Com.Amap.Api.Services.Geocoder): plain peers;
// no Java VM runs in this host, so nothing behind them is called.
using System;
using Android.Runtime;

namespace Com.Amap.Api.Services.Geocoder
{
	public class GeocodeAddress : Java.Lang.Object
	{
		protected GeocodeAddress(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}

	public class GeocodeQuery : Java.Lang.Object
	{
		protected GeocodeQuery(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}

	public class GeocodeResult : Java.Lang.Object
	{
		protected GeocodeResult(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}

	public class RegeocodeAddress : Java.Lang.Object
	{
		protected RegeocodeAddress(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}

	public class RegeocodeQuery : Java.Lang.Object
	{
		protected RegeocodeQuery(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}

	public class RegeocodeResult : Java.Lang.Object
	{
		protected RegeocodeResult(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}
}
