/*
 * Carries the Bluetooth adapter's new state, fixed at construction, as event data for handlers of
 * an adapter-state change.
 */
using System;
using CASIO_Lib;

namespace CASIO_Lib.Native
{
    /// <summary>The phone's Bluetooth adapter changed state.</summary>
    public class BLEManagerStateUpdateEventArgs : EventArgs
    {
        public BLEManagerState BLEManagerState { get; }

        public BLEManagerStateUpdateEventArgs(BLEManagerState aBLEManagerState)
        {
            BLEManagerState = aBLEManagerState;
        }
    }
}
