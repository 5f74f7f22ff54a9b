// Stand-in for the map SDK binding types that 003 names but does not hold (Com.Amap.Api.Maps.Model.Animation): plain peers;
// no Java VM runs in this host, so nothing behind them is called.
using System;
using Android.Runtime;

namespace Com.Amap.Api.Maps.Model.Animation
{
	public class Animation : Java.Lang.Object
	{
		protected Animation(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public interface IAnimationListener : IJavaObject
		{
		}
	}
}
