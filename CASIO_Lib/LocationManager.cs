using System;
using CASIO_Lib.Native;

namespace CASIO_Lib
{
    /// <summary>
    /// The phone's location service, which Android (before 12) needs on for a Bluetooth LE scan.
    /// No platform here reports it off, so it stays on.
    /// </summary>
    public class LocationManager
    {
        private static LocationManager sInstance;

        public event EventHandler<LocationManagerStateUpdateEventArgs> OnLocationManagerStateUpdated;

        public static LocationManager Instance => sInstance ?? (sInstance = new LocationManager());

        private LocationManager()
        {
        }

        public LocationManagerState LocationManagerState => LocationManagerState.ON;

        public bool IsNeedLocationEnabledForScan => true;
    }
}
