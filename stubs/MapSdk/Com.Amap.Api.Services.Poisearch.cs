// Stand-in for the map SDK binding types that 003 names but does not hold (Com.Amap.Api.Services.Poisearch): plain peers;
// no Java VM runs in this host, so nothing behind them is called.
using System;
using Android.Runtime;

namespace Com.Amap.Api.Services.Poisearch
{
	public class PoiSearch : Java.Lang.Object
	{
		protected PoiSearch(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public class Query : Java.Lang.Object
		{
			protected Query(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
			{
			}
		}

		public class SearchBound : Java.Lang.Object
		{
			protected SearchBound(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
			{
			}
		}
	}
}
