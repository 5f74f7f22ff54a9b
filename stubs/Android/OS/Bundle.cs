// Stand-in for Mono.Android's Android.OS.Bundle, IParcelable and Parcel.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Android.OS
{
	public sealed class Bundle : Java.Lang.Object
	{
		private readonly Dictionary<string, object> mValues = new Dictionary<string, object>();

		public Bundle()
		{
		}

		public ICollection<string> KeySet() => mValues.Keys;

		public bool ContainsKey(string key) => mValues.ContainsKey(key);

		public void PutString(string key, string value) => mValues[key] = value;

		public string GetString(string key) => Get(key) as string;

		public void PutInt(string key, int value) => mValues[key] = value;

		public int GetInt(string key, int defaultValue) => Get(key) is int value ? value : defaultValue;

		internal void Put(string key, object value) => mValues[key] = value;

		public object Get(string key) => mValues.TryGetValue(key, out var value) ? value : null;
	}

	public enum ParcelableWriteFlags
	{
		None = 0,
		ReturnValue = 1
	}

	public interface IParcelable : IJavaObject
	{
		int DescribeContents();

		void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags);
	}

	public interface IParcelableCreator : IJavaObject
	{
		Java.Lang.Object CreateFromParcel(Parcel source);

		Java.Lang.Object[] NewArray(int size);
	}

	public interface IBinder : IJavaObject
	{
	}

	/// <summary>
	/// Parcel has no members here, unlike Android's, which reads and writes values.
	/// </summary>
	public sealed class Parcel : Java.Lang.Object
	{
	}
}
