// Stand-in for the app's AndroidManifest.xml (not in the sources): the values Android reads from it,
// and the queue of activities the app asked Android to start (StartActivity), for the host to run.
using System.Collections.Concurrent;
using Android.Content;

namespace AndroidHost
{
	public static class Manifest
	{
		/// <summary>The package, as named by MainActivity's [Activity(Name = "com.dordario.edificeconnected.MainActivity")].</summary>
		public static string PackageName { get; set; } = "com.dordario.edificeconnected";

		public static string Label { get; set; } = "EDIFICE";

		public static string VersionName { get; set; } = "1.0";

		public static int VersionCode { get; set; } = 1;

		/// <summary>The intents passed to StartActivity, oldest first; the host takes them from here.</summary>
		public static ConcurrentQueue<Intent> StartedActivities { get; } = new ConcurrentQueue<Intent>();
	}
}
