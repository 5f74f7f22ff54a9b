using System;
using CASIO_Lib.Native;

namespace CASIO_Lib
{
    /// <summary>
    /// The phone's location service, which Android (before 12) needs on for a Bluetooth LE scan, as
    /// the platform (NativeLocationManager) reports it; on while no platform is attached.
    /// </summary>
    public class LocationManager
    {
        private static LocationManager sInstance;

        public event EventHandler<LocationManagerStateUpdateEventArgs> OnLocationManagerStateUpdated;

        public static LocationManager Instance => sInstance ?? (sInstance = new LocationManager());

        private LocationManager()
        {
        }

        public LocationManagerState LocationManagerState { get; private set; } = LocationManagerState.ON;

        public bool IsNeedLocationEnabledForScan => true;

        internal void StateChanged(LocationManagerState aState)
        {
            if (aState != LocationManagerState)
            {
                LocationManagerState = aState;
                OnLocationManagerStateUpdated?.Invoke(this, new LocationManagerStateUpdateEventArgs(aState));
            }
        }
    }
}
