// Stand-in for Mono.Android's Android.Content.Context: the app's access to the system.
using System;
using Android.Content.PM;
using Android.Content.Res;

namespace Android.Content
{
	/// <summary>
	/// Declares only part of Android's abstract Context, whose many other members are absent here.
	/// </summary>
	public abstract class Context : Java.Lang.Object
	{
		public const string ActivityService = "activity";
		public const string AlarmService = "alarm";
		public const string BluetoothService = "bluetooth";
		public const string ConnectivityService = "connectivity";
		public const string LocationService = "location";
		public const string PowerService = "power";
		public const string WindowService = "window";

		protected Context()
		{
		}

		protected Context(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public abstract Java.IO.File GetDir(string name, FileCreationMode mode);

		public abstract Java.IO.File FilesDir { get; }

		public abstract Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter);

		public abstract void UnregisterReceiver(BroadcastReceiver receiver);

		public abstract Java.Lang.Object GetSystemService(string name);

		public abstract Permission CheckSelfPermission(string permission);

		public abstract void StartActivity(Intent intent);

		public abstract void SendBroadcast(Intent intent);

		public abstract ApplicationInfo ApplicationInfo { get; }

		public abstract AssetManager Assets { get; }

		public abstract ContentResolver ContentResolver { get; }

		public abstract Context ApplicationContext { get; }

		public abstract PackageManager PackageManager { get; }

		public abstract Resources Resources { get; }

		public abstract string PackageName { get; }
	}
}
