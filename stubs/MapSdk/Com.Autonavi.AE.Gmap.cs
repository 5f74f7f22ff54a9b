// Stand-in for the map SDK binding types that 003 names but does not hold (Com.Autonavi.AE.Gmap): plain peers;
// no Java VM runs in this host, so nothing behind them is called.
using System;
using Android.Runtime;

namespace Com.Autonavi.AE.Gmap
{
	public class GLMapEngine : Java.Lang.Object
	{
		protected GLMapEngine(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public class InitParam : Java.Lang.Object
		{
			protected InitParam(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
			{
			}
		}
	}

	public class GLMapState : Java.Lang.Object
	{
		protected GLMapState(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}
}
