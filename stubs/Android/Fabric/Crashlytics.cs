// Stand-in for the Fabric and Crashlytics bindings: keys set are kept; no crash reports are sent.
using System.Collections.Generic;
using Android.Content;

namespace IO.Fabric.Sdk.Android
{
	public abstract class Kit : Java.Lang.Object
	{
	}
}

namespace Fabric
{
	public static class Fabric
	{
		public static IReadOnlyList<IO.Fabric.Sdk.Android.Kit> Kits { get; private set; } = new IO.Fabric.Sdk.Android.Kit[0];

		/// <summary>
		/// Only stores the kits, unlike Fabric, which starts each kit it is given.
		/// </summary>
		public static void With(Context context, params IO.Fabric.Sdk.Android.Kit[] kits)
		{
			Kits = kits;
		}
	}
}

namespace Crashlytics
{
	public class Crashlytics : IO.Fabric.Sdk.Android.Kit
	{
		public static readonly Dictionary<string, bool> Keys = new Dictionary<string, bool>();

		public Crashlytics()
		{
		}

		public static bool HandlesManagedExceptions { get; private set; }

		public static void HandleManagedExceptions(bool callJavaDefaultUncaughtExceptionHandler = true)
		{
			HandlesManagedExceptions = true;
		}

		public static void SetBool(string key, bool value)
		{
			lock (Keys)
			{
				Keys[key] = value;
			}
		}
	}
}
