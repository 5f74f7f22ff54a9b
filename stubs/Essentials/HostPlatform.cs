// Stand-in for what Xamarin.Essentials reads from the phone (the package manager and android.os.Build).
// Not a type of the real Xamarin.Essentials: the host stand-in (stubs/Host) sets these values from
// the Android stand-in's package info and Build values at start.
namespace Xamarin.Essentials
{
    public static class HostPlatform
    {
        /// <summary>The application's label (Android: ApplicationInfo.LoadLabel).</summary>
        public static string AppName { get; set; } = "";

        /// <summary>The package version name (Android: PackageInfo.VersionName).</summary>
        public static string AppVersion { get; set; } = "";

        /// <summary>The device model (Android: Build.Model).</summary>
        public static string DeviceModel { get; set; } = "";

        /// <summary>The OS version (Android: Build.VERSION.Release).</summary>
        public static string OSVersion { get; set; } = "";
    }
}
