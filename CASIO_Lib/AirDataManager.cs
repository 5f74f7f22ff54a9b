using CASIO_Lib.Internal;

namespace CASIO_Lib
{
    /// <summary>Which air data (ROM, time zones, display items) may be updated and written, per model.</summary>
    public class AirDataManager
    {
        private static AirDataManager sInstance;

        public static AirDataManager Instance => sInstance ?? (sInstance = new AirDataManager());

        private AirDataManager()
        {
        }

        public void SetEnabledUpdateAndWrite(AirData aAirData, WatchConstants.WatchModel aWatchModel, bool aEnabled)
        {
            LibraryPreferences.Set("airdata." + aWatchModel + "." + aAirData, aEnabled);
        }
    }
}
