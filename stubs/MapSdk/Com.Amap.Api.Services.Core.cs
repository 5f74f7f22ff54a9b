// Stand-in for the map SDK binding types that 003 names but does not hold (Com.Amap.Api.Services.Core): plain peers;
// no Java VM runs in this host, so nothing behind them is called.
using System;
using Android.Runtime;

namespace Com.Amap.Api.Services.Core
{
	public class LatLonPoint : Java.Lang.Object
	{
		protected LatLonPoint(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}

	public class LatLonSharePoint : Java.Lang.Object
	{
		protected LatLonSharePoint(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}

	public class PoiItem : Java.Lang.Object
	{
		protected PoiItem(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}

	public class SuggestionCity : Java.Lang.Object
	{
		protected SuggestionCity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}
}
