// Stand-in for Mono.Android's Android.Provider: the phone's settings (animations at normal speed,
// location on at high accuracy, airplane mode off), the app may draw overlays; CalendarContract (its
// calendars and instances, answered by the phone's calendar, AndroidHost.PhoneCalendar) and MediaStore names.
using System.Collections.Generic;
using Android.Content;

namespace Android.Provider
{
	public sealed class Settings : Java.Lang.Object
	{
		public const string ActionApplicationDetailsSettings = "android.settings.APPLICATION_DETAILS_SETTINGS";
		public const string ActionBluetoothSettings = "android.settings.BLUETOOTH_SETTINGS";
		public const string ActionLocationSourceSettings = "android.settings.LOCATION_SOURCE_SETTINGS";
		public const string ActionManageOverlayPermission = "android.settings.action.MANAGE_OVERLAY_PERMISSION";

		/// <summary>
		/// Fixed true; Android answers whether the user has granted the overlay permission.
		/// </summary>
		public static bool CanDrawOverlays(Context context) => true;

		/// <summary>
		/// The Get methods ignore the resolver and read these static tables, under a lock so their
		/// entries can be changed; Android asks the settings provider through the resolver.
		/// </summary>
		private static string Lookup(Dictionary<string, string> table, string name)
		{
			lock (table)
			{
				return table.TryGetValue(name, out var value) ? value : null;
			}
		}

		public sealed class Global : Java.Lang.Object
		{
			public const string AnimatorDurationScale = "animator_duration_scale";

			public static readonly Dictionary<string, string> Values = new Dictionary<string, string> { { AnimatorDurationScale, "1.0" } };

			public static float GetFloat(ContentResolver cr, string name, float def)
			{
				return float.TryParse(Lookup(Values, name), global::System.Globalization.NumberStyles.Float, global::System.Globalization.CultureInfo.InvariantCulture, out var value) ? value : def;
			}
		}

		public sealed class Secure : Java.Lang.Object
		{
			public const string LocationMode = "location_mode";

			public static readonly Dictionary<string, string> Values = new Dictionary<string, string> { { LocationMode, "3" } };

			public static int GetInt(ContentResolver cr, string name, int def) => int.TryParse(Lookup(Values, name), out var value) ? value : def;
		}

		public sealed class System : Java.Lang.Object
		{
			public const string AirplaneModeOn = "airplane_mode_on";

			public static readonly Dictionary<string, string> Values = new Dictionary<string, string> { { AirplaneModeOn, "0" } };

			public static int GetInt(ContentResolver cr, string name, int def) => int.TryParse(Lookup(Values, name), out var value) ? value : def;
		}
	}

	public sealed class CalendarContract : Java.Lang.Object
	{
		public const string Authority = "com.android.calendar";

		public sealed class Calendars : Java.Lang.Object
		{
			public static Android.Net.Uri ContentUri { get; } = Android.Net.Uri.Parse("content://" + Authority + "/calendars");

			public static class InterfaceConsts
			{
				public const string Id = "_id";
				public const string AccountName = "account_name";
			}
		}

		public sealed class Instances : Java.Lang.Object
		{
			public const string Begin = "begin";
			public const string End = "end";

			public static Android.Net.Uri ContentUri { get; } = Android.Net.Uri.Parse("content://" + Authority + "/instances/when");

			/// <summary>The instances of events that overlap begin..end (ms since 1970).</summary>
			public static Android.Database.ICursor Query(ContentResolver cr, string[] projection, long begin, long end)
			{
				return cr.Query(Android.Net.Uri.Parse(ContentUri + "/" + begin + "/" + end), projection, null, null, null);
			}

			public static class InterfaceConsts
			{
				public const string CalendarId = "calendar_id";
				public const string Title = "title";
			}
		}
	}

	public sealed class MediaStore : Java.Lang.Object
	{
		public sealed class Audio : Java.Lang.Object
		{
			public sealed class Media : Java.Lang.Object
			{
				public static Android.Net.Uri ExternalContentUri { get; } = Android.Net.Uri.Parse("content://media/external/audio/media");
			}
		}
	}
}
