// Stand-in for Xamarin.Essentials.AppInfo (Xamarin.Essentials 1.8.1), which needs a phone.
namespace Xamarin.Essentials
{
    public static class AppInfo
    {
        public static string Name
        {
            get { return HostPlatform.AppName; }
        }

        public static string VersionString
        {
            get { return HostPlatform.AppVersion; }
        }
    }
}
