using System;
using Xamarin.Forms;

namespace CASIO_Lib.Native
{
    /// <summary>
    /// The platform's Bluetooth LE side under BLEManager: adapter state, scan, connect, and the
    /// read, write and notify of one characteristic per (GattTarget, index). A platform subclass
    /// attaches itself to BLEManager.Instance when created and reports through the protected
    /// methods, from any thread; the reports reach the library on the main thread.
    /// </summary>
    public abstract class NativeBLEManager
    {
        /// <summary>The watch asks the phone to ring (value [0]: 1 start, 0 stop); notify only.</summary>
        public const WatchConstants.GattTarget FIND_ME = (WatchConstants.GattTarget)100;

        /// <summary>Bulk data of the watch, one characteristic per WatchData (the index).</summary>
        public const WatchConstants.GattTarget WATCH_DATA = (WatchConstants.GattTarget)101;

        /// <summary>The watch's battery level (value [0]: a WatchConstants.BatteryLevel); read only.</summary>
        public const WatchConstants.GattTarget BATTERY = (WatchConstants.GattTarget)102;

        /// <summary>
        /// Air data the watch holds: index -1 reads the version of each AirData (int32 each, in the
        /// enum's order); index (int)AirData takes that kind's data in parts, AirDataPart.
        /// </summary>
        public const WatchConstants.GattTarget AIR_DATA = (WatchConstants.GattTarget)103;

        protected NativeBLEManager() : this(true)
        {
        }

        internal NativeBLEManager(bool aAttach)
        {
            if (aAttach)
            {
                BLEManager.Instance.Attach(this);
            }
        }

        public abstract BLEManagerState AdapterState { get; }

        public abstract void StartScan();

        public abstract void StopScan();

        public abstract void Connect(string aIdentifier);

        public abstract void Disconnect(string aIdentifier);

        public abstract bool Read(string aIdentifier, WatchConstants.GattTarget aTarget, int aIndex);

        public abstract bool Write(string aIdentifier, WatchConstants.GattTarget aTarget, int aIndex, byte[] aValue);

        /// <summary>The UUID of the characteristic that holds (target, index).</summary>
        public static Guid CharacteristicUuid(WatchConstants.GattTarget aTarget, int aIndex)
        {
            return new Guid(((int)aTarget << 16) | (aIndex & 0xFFFF), 0x7a3e, 0x4b1c, 0x9d, 0x52, 0x1f, 0x0c, 0x6e, 0x84, 0xa0, 0x37);
        }

        protected void ReportAdapterState(BLEManagerState aState)
        {
            Device.BeginInvokeOnMainThread(() => BLEManager.Instance.AdapterStateChanged(aState));
        }

        /// <summary>A watch advertises; its name is the model's name.</summary>
        protected void ReportDiscovered(string aIdentifier, string aName)
        {
            Device.BeginInvokeOnMainThread(() => BLEManager.Instance.Discovered(aIdentifier, aName));
        }

        protected void ReportConnected(string aIdentifier)
        {
            Device.BeginInvokeOnMainThread(() => BLEManager.Instance.LinkUp(aIdentifier));
        }

        protected void ReportDisconnected(string aIdentifier)
        {
            Device.BeginInvokeOnMainThread(() => BLEManager.Instance.LinkDown(aIdentifier));
        }

        protected void ReportRead(string aIdentifier, WatchConstants.GattTarget aTarget, int aIndex, bool aSuccess, byte[] aValue)
        {
            Device.BeginInvokeOnMainThread(() => BLEManager.Instance.ReadDone(aIdentifier, aTarget, aIndex, aSuccess, aValue));
        }

        protected void ReportWritten(string aIdentifier, WatchConstants.GattTarget aTarget, int aIndex, bool aSuccess)
        {
            Device.BeginInvokeOnMainThread(() => BLEManager.Instance.WriteDone(aIdentifier, aTarget, aIndex, aSuccess));
        }

        protected void ReportNotified(string aIdentifier, WatchConstants.GattTarget aTarget, int aIndex, byte[] aValue)
        {
            Device.BeginInvokeOnMainThread(() => BLEManager.Instance.Notified(aIdentifier, aTarget, aIndex, aValue));
        }
    }
}
