using Android.Content;
using CASIO_Lib.Native;
using LocationService = Android.Locations.LocationManager;

namespace CASIO_Lib.Droid
{
    /// <summary>
    /// The library's location side on Android: the location service is on while a provider (GPS or
    /// network) is enabled, followed through Android's PROVIDERS_CHANGED broadcast.
    /// </summary>
    public class AndroidLocationManager : NativeLocationManager
    {
        private readonly LocationService mService;

        public AndroidLocationManager(Context aContext)
        {
            mService = (LocationService)aContext.GetSystemService(Context.LocationService);
            aContext.RegisterReceiver(new ProvidersReceiver(this), new IntentFilter(LocationService.ProvidersChangedAction));
            Report();
        }

        private void Report()
        {
            ReportState(mService.IsProviderEnabled(LocationService.GpsProvider) || mService.IsProviderEnabled(LocationService.NetworkProvider));
        }

        private sealed class ProvidersReceiver : BroadcastReceiver
        {
            private readonly AndroidLocationManager mOwner;

            public ProvidersReceiver(AndroidLocationManager aOwner)
            {
                mOwner = aOwner;
            }

            public override void OnReceive(Context context, Intent intent)
            {
                mOwner.Report();
            }
        }
    }
}
