// Stand-in for the Adobe Mobile SDK binding (Com.Adobe.Mobile): the analytics service keeps what it is
// sent (Sent, for the host and tests), logs each hit to logcat, and answers the privacy status it was last set to,
// which it keeps in the app's data folder across starts.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Content;
using Android.Locations;

namespace Com.Adobe.Mobile
{
	public sealed class MobilePrivacyStatus : Java.Lang.Enum
	{
		private MobilePrivacyStatus(string name, int ordinal) : base(name, ordinal)
		{
		}

		public static MobilePrivacyStatus MobilePrivacyStatusOptIn { get; } = new MobilePrivacyStatus("MOBILE_PRIVACY_STATUS_OPT_IN", 0);

		public static MobilePrivacyStatus MobilePrivacyStatusOptOut { get; } = new MobilePrivacyStatus("MOBILE_PRIVACY_STATUS_OPT_OUT", 1);

		public static MobilePrivacyStatus MobilePrivacyStatusUnknown { get; } = new MobilePrivacyStatus("MOBILE_PRIVACY_STATUS_UNKNOWN", 2);
	}

	public class Config : Java.Lang.Object
	{
		private static string PrivacyStatusPath => Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal, System.Environment.SpecialFolderOption.Create), "ADBMobilePrivacyStatus");

		/// <summary>The status last set, kept in the data folder; the SDK's default before the app sets one: opted in.</summary>
		public static MobilePrivacyStatus PrivacyStatus
		{
			get => File.Exists(PrivacyStatusPath) ? new[] { MobilePrivacyStatus.MobilePrivacyStatusOptIn, MobilePrivacyStatus.MobilePrivacyStatusOptOut, MobilePrivacyStatus.MobilePrivacyStatusUnknown }.First(s => s.Name() == File.ReadAllText(PrivacyStatusPath)) : MobilePrivacyStatus.MobilePrivacyStatusOptIn;
			set => File.WriteAllText(PrivacyStatusPath, value.Name());
		}

		public static Context Context { get; private set; }

		public static bool IsCollectingLifecycleData { get; private set; }

		public static void SetContext(Context context)
		{
			Context = context;
		}

		public static void CollectLifecycleData()
		{
			IsCollectingLifecycleData = true;
		}
	}

	/// <summary>One call the analytics service received.</summary>
	public sealed class AnalyticsHit
	{
		internal AnalyticsHit(string kind, string name, Location location, IDictionary<string, Java.Lang.Object> contextData)
		{
			Kind = kind;
			Name = name;
			Location = location;
			ContextData = contextData == null ? new Dictionary<string, string>() : ToStrings(contextData);
		}

		/// <summary>"action", "state" or "location".</summary>
		public string Kind { get; }

		public string Name { get; }

		public Location Location { get; }

		public IReadOnlyDictionary<string, string> ContextData { get; }

		private static Dictionary<string, string> ToStrings(IDictionary<string, Java.Lang.Object> data)
		{
			var copy = new Dictionary<string, string>();
			foreach (var pair in data)
			{
				copy[pair.Key] = pair.Value?.ToString();
			}
			return copy;
		}
	}

	public class Analytics : Java.Lang.Object
	{
		private static readonly List<AnalyticsHit> mSent = new List<AnalyticsHit>();

		/// <summary>What the service was sent while the privacy status was not opted out, oldest first.</summary>
		public static IReadOnlyList<AnalyticsHit> Sent
		{
			get
			{
				lock (mSent)
				{
					return mSent.ToArray();
				}
			}
		}

		public static void TrackAction(string action, IDictionary<string, Java.Lang.Object> contextData) => Record(new AnalyticsHit("action", action, null, contextData));

		public static void TrackState(string state, IDictionary<string, Java.Lang.Object> contextData) => Record(new AnalyticsHit("state", state, null, contextData));

		public static void TrackLocation(Location location, IDictionary<string, Java.Lang.Object> contextData) => Record(new AnalyticsHit("location", null, location, contextData));

		private static void Record(AnalyticsHit hit)
		{
			// An opted-out user's hits are dropped by the SDK.
			if (Config.PrivacyStatus == MobilePrivacyStatus.MobilePrivacyStatusOptOut)
			{
				return;
			}
			Android.Util.Log.Debug("ADBMobile", "Analytics - sent " + hit.Kind + " " + hit.Name + " " + string.Join(" ", hit.ContextData));
			lock (mSent)
			{
				mSent.Add(hit);
			}
		}
	}
}
