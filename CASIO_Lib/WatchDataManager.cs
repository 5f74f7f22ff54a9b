using System;
using CASIO_Lib.Native;

namespace CASIO_Lib
{
    /// <summary>Bulk data from the watch (the stopwatch log), on request or when the watch offers it.</summary>
    public class WatchDataManager
    {
        private static WatchDataManager sInstance;

        public event EventHandler<OnWatchDataTransmitStartedEventArgs> OnWatchDataTransmitStarted;

        public event EventHandler<OnWatchDataTransmitCompletedEventArgs> OnWatchDataTransmitCompleted;

        public static WatchDataManager Instance => sInstance ?? (sInstance = new WatchDataManager());

        private WatchDataManager()
        {
        }

        /// <summary>Reads the data from the watch; the option is not used.</summary>
        public void StartWatchDataTransmit(string aIdentifier, WatchData aWatchData, object aOption = null)
        {
            var watch = BLEManager.Instance.FindWatch(aIdentifier);
            OnWatchDataTransmitStarted?.Invoke(this, new OnWatchDataTransmitStartedEventArgs());
            if (watch == null || !watch.Link.Read(aIdentifier, NativeBLEManager.WATCH_DATA, (int)aWatchData))
            {
                Completed(false, null);
            }
        }

        internal void Completed(bool aSuccess, byte[] aValue)
        {
            OnWatchDataTransmitCompleted?.Invoke(this, new OnWatchDataTransmitCompletedEventArgs(aSuccess, aValue));
        }
    }
}
