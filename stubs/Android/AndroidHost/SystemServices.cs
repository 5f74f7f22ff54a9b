// Stand-in for Android's SystemServiceRegistry, for the services another stand-in provides (e.g. the
// Bluetooth stand-in registers "bluetooth"); Context.GetSystemService asks here for names it doesn't hold.
using System;
using System.Collections.Generic;

namespace AndroidHost
{
	public static class SystemServices
	{
		private static readonly Dictionary<string, Func<Java.Lang.Object>> mFactories = new Dictionary<string, Func<Java.Lang.Object>>();

		public static void Register(string name, Func<Java.Lang.Object> factory)
		{
			lock (mFactories)
			{
				mFactories[name] = factory;
			}
		}

		internal static Java.Lang.Object Create(string name)
		{
			lock (mFactories)
			{
				return mFactories.TryGetValue(name, out var factory) ? factory() : null;
			}
		}
	}
}
