// Stand-in for the map SDK binding types that 003 names but does not hold (Com.Amap.Api.Maps.Model): plain peers;
// no Java VM runs in this host, so nothing behind them is called.
using System;
using Android.Runtime;

namespace Com.Amap.Api.Maps.Model
{
	public abstract class BaseOptions : Java.Lang.Object
	{
		protected BaseOptions(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}

	public abstract class BaseOverlay : Java.Lang.Object
	{
		protected BaseOverlay(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}

	public class BitmapDescriptor : Java.Lang.Object
	{
		protected BitmapDescriptor(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}

	public class CircleOptions : Java.Lang.Object
	{
		protected CircleOptions(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}

	/// <summary>
	/// Only a protected handle constructor and no members, unlike the map SDK's LatLng, which is
	/// built from a latitude and longitude and exposes both.
	/// </summary>
	public class LatLng : Java.Lang.Object
	{
		protected LatLng(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}

	public class MarkerOptionsCreator : Java.Lang.Object
	{
		protected MarkerOptionsCreator(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}

	public class PolygonOptions : Java.Lang.Object
	{
		protected PolygonOptions(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}

	public class PolylineOptions : Java.Lang.Object
	{
		protected PolylineOptions(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}

	public class Tile : Java.Lang.Object
	{
		protected Tile(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}
}
