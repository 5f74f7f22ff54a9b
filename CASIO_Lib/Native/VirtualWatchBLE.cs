/*
 * Stands in for the Bluetooth link in demo mode. Reads and writes go straight to its own
 * WatchMemory and are reported through ReportRead and ReportWritten inside the same call. Scanning
 * and connecting do nothing, and the adapter always reports powered on.
 */
namespace CASIO_Lib.Native
{
    /// <summary>The link to the demo mode's virtual watch: it lives in the library and answers at once.</summary>
    internal class VirtualWatchBLE : NativeBLEManager
    {
        private readonly WatchMemory mMemory = new WatchMemory();

        public VirtualWatchBLE() : base(false)
        {
        }

        public override BLEManagerState AdapterState => BLEManagerState.POWERED_ON;

        public override void StartScan()
        {
        }

        public override void StopScan()
        {
        }

        public override void Connect(string aIdentifier)
        {
        }

        public override void Disconnect(string aIdentifier)
        {
        }

        public override bool Read(string aIdentifier, WatchConstants.GattTarget aTarget, int aIndex)
        {
            byte[] value = mMemory.Read(aTarget, aIndex);
            // A (target, index) that the memory has no value for is reported as a failed read with
            // a null value, yet the call still returns true.
            ReportRead(aIdentifier, aTarget, aIndex, value != null, value);
            return true;
        }

        public override bool Write(string aIdentifier, WatchConstants.GattTarget aTarget, int aIndex, byte[] aValue)
        {
            mMemory.Write(aTarget, aIndex, aValue);
            // Every write is reported as succeeded, whatever the memory did with the bytes.
            ReportWritten(aIdentifier, aTarget, aIndex, true);
            return true;
        }
    }
}
