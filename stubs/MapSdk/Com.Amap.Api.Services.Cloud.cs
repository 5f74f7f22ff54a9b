// Stand-in for the map SDK binding types that 003 names but does not hold (Com.Amap.Api.Services.Cloud): plain peers;
// no Java VM runs in this host, so nothing behind them is called.
using System;
using Android.OS;
using Android.Runtime;

namespace Com.Amap.Api.Services.Cloud
{
	public class CloudItem : Java.Lang.Object, IParcelable
	{
		protected CloudItem(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public virtual int DescribeContents() => throw Com.Amap.Api.NoJavaVm.Call("CloudItem.describeContents");

		public virtual void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags) => throw Com.Amap.Api.NoJavaVm.Call("CloudItem.writeToParcel");
	}

	public class CloudSearch : Java.Lang.Object
	{
		protected CloudSearch(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public interface IOnCloudSearchListener : IJavaObject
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
