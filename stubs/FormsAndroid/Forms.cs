// Stand-in for Xamarin.Forms.Forms of Xamarin.Forms.Platform.Android: Init wires Forms Core to the host.
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
	public static class Forms
	{
		public static Context Context { get; private set; }

		public static bool IsInitialized { get; private set; }

		/// <summary>
		/// The first call sets the platform services, the device info and the system resources
		/// provider; every call makes the given context Forms.Context.
		/// </summary>
		public static void Init(Context activity, Bundle bundle)
		{
			Context = activity;
			if (IsInitialized)
			{
				return;
			}

			Device.PlatformServices = new AndroidPlatformServices();
			Device.Info = new AndroidDeviceInfo(activity);
			DependencyService.Register<ISystemResourcesProvider, ResourcesProvider>();
			IsInitialized = true;
		}
	}
}
