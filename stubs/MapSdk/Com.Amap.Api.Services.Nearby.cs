// Stand-in for the map SDK binding types that 003 names but does not hold (Com.Amap.Api.Services.Nearby): plain peers;
// no Java VM runs in this host, so nothing behind them is called.
using System;
using Android.Runtime;

namespace Com.Amap.Api.Services.Nearby
{
	public interface IUploadInfoCallback : IJavaObject
	{
	}

	public class NearbySearch : Java.Lang.Object
	{
		protected NearbySearch(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public interface INearbyListener : IJavaObject
		{
		}

		public class NearbyQuery : Java.Lang.Object
		{
			protected NearbyQuery(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
			{
			}
		}
	}

	public class NearbySearchResult : Java.Lang.Object
	{
		protected NearbySearchResult(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}

	public class UploadInfo : Java.Lang.Object
	{
		protected UploadInfo(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}
}
