// Stand-in for the map SDK binding types that 003 names but does not hold (Com.Dordario.Casiomap): plain peers;
// no Java VM runs in this host, so nothing behind them is called.
using System;
using Android.Runtime;

namespace Com.Dordario.Casiomap
{
	public class CityInfo : Java.Lang.Object
	{
		protected CityInfo(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public class LatLng : Java.Lang.Object
		{
			protected LatLng(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
			{
			}
		}
	}

	public class MapModel : Java.Lang.Object
	{
		protected MapModel(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}
}
