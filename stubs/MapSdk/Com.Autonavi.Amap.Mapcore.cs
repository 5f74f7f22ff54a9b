// Stand-in for the map SDK binding types that 003 names but does not hold (Com.Autonavi.Amap.Mapcore): plain peers;
// no Java VM runs in this host, so nothing behind them is called.
using System;
using Android.Runtime;
using Com.Autonavi.AE.Gmap;

namespace Com.Autonavi.Amap.Mapcore
{
	public abstract class AbstractCameraUpdateMessage : Java.Lang.Object
	{
		protected AbstractCameraUpdateMessage(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public abstract void RunCameraUpdate(GLMapState p0);

		public abstract void MergeCameraUpdateDelegate(AbstractCameraUpdateMessage p0);
	}

	public class Inner_3dMap_location : Java.Lang.Object
	{
		protected Inner_3dMap_location(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}

	public class Inner_3dMap_locationOption : Java.Lang.Object
	{
		protected Inner_3dMap_locationOption(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}
}
