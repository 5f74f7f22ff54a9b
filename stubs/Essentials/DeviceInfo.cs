// Stand-in for Xamarin.Essentials.DeviceInfo (Xamarin.Essentials 1.8.1), which needs a phone.
namespace Xamarin.Essentials
{
    public static class DeviceInfo
    {
        public static string Model
        {
            get { return HostPlatform.DeviceModel; }
        }

        public static string VersionString
        {
            get { return HostPlatform.OSVersion; }
        }
    }
}
