// Stand-in for Mono.Android's Android.Content.PM: the package manager, package and application info,
// permissions and the manifest enums.
using System;
using Android.Runtime;

namespace Android.Content.PM
{
	public enum Permission
	{
		Denied = -1,
		Granted = 0
	}

	[Flags]
	public enum PackageInfoFlags
	{
		Activities = 1,
		Permissions = 4096,
		MetaData = 128
	}

	[Flags]
	public enum ConfigChanges
	{
		Orientation = 128,
		ScreenSize = 1024
	}

	public enum LaunchMode
	{
		Multiple = 0,
		SingleTop = 1,
		SingleTask = 2,
		SingleInstance = 3
	}

	public enum ScreenOrientation
	{
		Unspecified = -1,
		Landscape = 0,
		Portrait = 1
	}

	public class ApplicationInfo : Java.Lang.Object
	{
		private readonly string mLabel;

		internal ApplicationInfo(string packageName, string label)
		{
			PackageName = packageName;
			mLabel = label;
		}

		public string PackageName { get; }

		/// <summary>
		/// The package manager is ignored and the fixed label returned, whereas Android loads the
		/// label through it.
		/// </summary>
		public string LoadLabel(PackageManager pm) => mLabel;
	}

	public class PackageInfo : Java.Lang.Object
	{
		internal PackageInfo(string packageName, string versionName, int versionCode)
		{
			PackageName = packageName;
			VersionName = versionName;
			VersionCode = versionCode;
		}

		public string PackageName { get; }

		public string VersionName { get; }

		public int VersionCode { get; }

		/// <summary>
		/// This is just the int code; Android also puts versionCodeMajor in the upper 32 bits.
		/// </summary>
		public long LongVersionCode => VersionCode;
	}

	public abstract class PackageManager : Java.Lang.Object
	{
		public const string FeatureBluetooth = "android.hardware.bluetooth";
		public const string FeatureBluetoothLe = "android.hardware.bluetooth_le";
		public const string FeatureLocation = "android.hardware.location";
		public const string FeatureLocationGps = "android.hardware.location.gps";
		public const string FeatureLocationNetwork = "android.hardware.location.network";

		public abstract PackageInfo GetPackageInfo(string packageName, [GeneratedEnum] PackageInfoFlags flags);

		public abstract bool HasSystemFeature(string featureName);

		public class NameNotFoundException : Android.Util.AndroidException
		{
			public NameNotFoundException(string name) : base(name)
			{
			}
		}
	}
}
