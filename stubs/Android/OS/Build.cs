// Stand-in for Mono.Android's Android.OS.Build and Environment: the phone (Android 10, API 29) and its
// storage, under the app data folder.
using System;
using System.Collections.Generic;
using System.IO;

namespace Android.OS
{
	public enum BuildVersionCodes
	{
		M = 23,
		N = 24,
		O = 26,
		P = 28,
		Q = 29
	}

	public class Build : Java.Lang.Object
	{
		public static string Manufacturer => "Google";

		public static string Model => "Pixel 3";

		public static string Display => "QQ3A.200805.001";

		public static IList<string> SupportedAbis { get; } = new[] { "x86_64" };

		public class VERSION : Java.Lang.Object
		{
			public static BuildVersionCodes SdkInt => BuildVersionCodes.Q;

			public static string Release => "10";
		}
	}

	public class Environment : Java.Lang.Object
	{
		public static string DirectoryDownloads => "Download";

		private static string DataFolder => System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

		/// <summary>The phone's data partition: the folder holding the app data folder.</summary>
		public static Java.IO.File DataDirectory => new Java.IO.File(Path.GetDirectoryName(Path.GetFullPath(DataFolder).TrimEnd(Path.DirectorySeparatorChar)) ?? DataFolder);

		/// <summary>Shared storage, kept as "sdcard" in the app data folder.</summary>
		public static Java.IO.File GetExternalStoragePublicDirectory(string type)
		{
			string path = Path.Combine(DataFolder, "sdcard", type);
			Directory.CreateDirectory(path);
			return new Java.IO.File(path);
		}
	}

	public class StatFs : Java.Lang.Object
	{
		private readonly DriveInfo mDrive;

		public StatFs(string path)
		{
			// On Linux a DriveInfo of any path answers for the file system holding it.
			mDrive = new DriveInfo(path);
		}

		public virtual long BlockSizeLong => 4096;

		public virtual long BlockCountLong => mDrive.TotalSize / BlockSizeLong;

		public virtual long AvailableBlocksLong => mDrive.AvailableFreeSpace / BlockSizeLong;
	}
}
