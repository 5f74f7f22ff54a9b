// Stand-in for Android's android.app.ContextImpl: the one context of the app's process behind every
// ContextWrapper. The app's data folder is Environment.SpecialFolder.Personal, as on Xamarin.Android.
using System;
using System.Collections.Generic;
using System.IO;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;

namespace Android.App
{
	internal sealed class ContextImpl : Context
	{
		public static readonly ContextImpl Process = new ContextImpl();

		private readonly Dictionary<string, Java.Lang.Object> mServices = new Dictionary<string, Java.Lang.Object>();
		private readonly List<(BroadcastReceiver receiver, IntentFilter filter)> mReceivers = new List<(BroadcastReceiver, IntentFilter)>();
		private readonly List<Intent> mStickyBroadcasts = new List<Intent>();
		private readonly Resources mResources = new Resources();
		private readonly AssetManager mAssets = new AssetManager();
		private readonly ContentResolver mContentResolver = new ProcessContentResolver();
		private readonly PackageManager mPackageManager = new ProcessPackageManager();

		private ContextImpl()
		{
			// The phone's battery state is a sticky broadcast: a full battery.
			var battery = new Intent(Intent.ActionBatteryChanged);
			battery.PutExtra("level", 100);
			battery.PutExtra("scale", 100);
			mStickyBroadcasts.Add(battery);
		}

		private static string DataFolder => System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

		public override Java.IO.File FilesDir => MakeDir(DataFolder);

		public override Java.IO.File GetDir(string name, FileCreationMode mode) => MakeDir(Path.Combine(DataFolder, "app_" + name));

		private static Java.IO.File MakeDir(string path)
		{
			Directory.CreateDirectory(path);
			return new Java.IO.File(path);
		}

		public override Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
		{
			lock (mReceivers)
			{
				if (receiver != null)
				{
					mReceivers.Add((receiver, filter));
				}
				// The matching sticky intent is only returned and never passed to the receiver's
				// OnReceive, while Android also delivers it to the newly registered receiver.
				return mStickyBroadcasts.Find(sticky => filter.HasAction(sticky.Action));
			}
		}

		public override void UnregisterReceiver(BroadcastReceiver receiver)
		{
			lock (mReceivers)
			{
				if (mReceivers.RemoveAll(r => r.receiver == receiver) == 0)
				{
					throw new Java.Lang.IllegalArgumentException("Receiver not registered: " + receiver);
				}
			}
		}

		/// <summary>Delivers the intent to the receivers registered for its action, on the main thread.</summary>
		public override void SendBroadcast(Intent intent)
		{
			List<BroadcastReceiver> targets = new List<BroadcastReceiver>();
			lock (mReceivers)
			{
				foreach (var (receiver, filter) in mReceivers)
				{
					if (filter.HasAction(intent.Action))
					{
						targets.Add(receiver);
					}
				}
			}
			foreach (var receiver in targets)
			{
				AndroidHost.MainQueue.Post(() => receiver.OnReceive(Application.Context ?? this, intent));
			}
		}

		public override Java.Lang.Object GetSystemService(string name)
		{
			lock (mServices)
			{
				if (!mServices.TryGetValue(name, out var service))
				{
					service = CreateSystemService(name);
					if (service != null)
					{
						mServices[name] = service;
					}
				}
				return service;
			}
		}

		private static Java.Lang.Object CreateSystemService(string name)
		{
			switch (name)
			{
				case ActivityService: return new ActivityManager();
				case AlarmService: return new AlarmManager();
				case ConnectivityService: return new Android.Net.ConnectivityManager();
				case LocationService: return new Android.Locations.LocationManager();
				case PowerService: return new Android.OS.PowerManager();
				case WindowService: return new Android.Views.WindowManagerImpl();
				default: return AndroidHost.SystemServices.Create(name);
			}
		}

		/// <summary>
		/// A runtime permission is granted once the user allowed it (Activity.PerformRequestPermissionsResult).
		/// Android keeps the grants on the phone's data partition, so they last across restarts.
		/// </summary>
		public override Permission CheckSelfPermission(string permission)
		{
			// Every permission missing from the grants file is denied here, install-time ones such
			// as Internet included, which Android grants to any app that declares them.
			return File.Exists(GrantsFile) && Array.IndexOf(File.ReadAllLines(GrantsFile), permission) >= 0 ? Permission.Granted : Permission.Denied;
		}

		internal void Grant(string permission)
		{
			if (CheckSelfPermission(permission) != Permission.Granted)
			{
				File.AppendAllLines(GrantsFile, new[] { permission });
			}
		}

		private static string GrantsFile => Path.Combine(Android.OS.Environment.DataDirectory.Path, "runtime-permissions");

		public override void StartActivity(Intent intent)
		{
			AndroidHost.Manifest.StartedActivities.Enqueue(intent);
		}

		public override ApplicationInfo ApplicationInfo => new ApplicationInfo(AndroidHost.Manifest.PackageName, AndroidHost.Manifest.Label);

		public override AssetManager Assets => mAssets;

		public override ContentResolver ContentResolver => mContentResolver;

		public override Context ApplicationContext => Application.Context;

		public override PackageManager PackageManager => mPackageManager;

		public override Resources Resources => mResources;

		public override string PackageName => AndroidHost.Manifest.PackageName;

		private sealed class ProcessContentResolver : ContentResolver
		{
		}

		private sealed class ProcessPackageManager : PackageManager
		{
			private static readonly HashSet<string> mFeatures = new HashSet<string>
			{
				FeatureBluetooth, FeatureBluetoothLe, FeatureLocation, FeatureLocationGps, FeatureLocationNetwork
			};

			public override PackageInfo GetPackageInfo(string packageName, [Android.Runtime.GeneratedEnum] PackageInfoFlags flags)
			{
				if (packageName != AndroidHost.Manifest.PackageName)
				{
					throw new NameNotFoundException(packageName);
				}
				return new PackageInfo(packageName, AndroidHost.Manifest.VersionName, AndroidHost.Manifest.VersionCode);
			}

			/// <summary>
			/// Answers from the fixed list above, not from the phone, so every feature in it is
			/// present here while Android's answer depends on the device.
			/// </summary>
			public override bool HasSystemFeature(string featureName) => mFeatures.Contains(featureName);
		}
	}
}
