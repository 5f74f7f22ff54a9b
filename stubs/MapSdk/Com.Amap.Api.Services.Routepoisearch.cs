// Stand-in for the map SDK binding types that 003 names but does not hold (Com.Amap.Api.Services.Routepoisearch): plain peers;
// no Java VM runs in this host, so nothing behind them is called.
using System;
using Android.Runtime;

namespace Com.Amap.Api.Services.Routepoisearch
{
	public class RoutePOISearch : Java.Lang.Object
	{
		protected RoutePOISearch(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public interface IOnRoutePOISearchListener : IJavaObject
		{
		}
	}

	public class RoutePOISearchQuery : Java.Lang.Object
	{
		protected RoutePOISearchQuery(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}

	public class RoutePOISearchResult : Java.Lang.Object
	{
		protected RoutePOISearchResult(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}
}
