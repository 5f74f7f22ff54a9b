// Stand-in for Mono.Android's Android.Resource: the platform's resource ids.
namespace Android
{
	/// <summary>
	/// Holds only the few platform ids listed here; Mono.Android's Android.Resource defines many
	/// more.
	/// </summary>
	public sealed class Resource
	{
		public sealed class Id
		{
			public const int Content = 16908290;
		}

		public sealed class Drawable
		{
			public const int IcDialogAlert = 17301543;
		}

		public sealed class String
		{
			public const int Cancel = 17039360;
			public const int Ok = 17039370;
		}
	}

	public static class Manifest
	{
		public static class Permission
		{
			public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
			public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
			public const string ReadCalendar = "android.permission.READ_CALENDAR";
			public const string WriteCalendar = "android.permission.WRITE_CALENDAR";
			public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
			public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
		}
	}
}
