/*
 * Carries the new state of the phone's location service to event handlers. It is fixed in the
 * constructor.
 */
using System;
using CASIO_Lib;

namespace CASIO_Lib.Native
{
    /// <summary>The phone's location service changed state.</summary>
    public class LocationManagerStateUpdateEventArgs : EventArgs
    {
        public LocationManagerState LocationManagerState { get; }

        public LocationManagerStateUpdateEventArgs(LocationManagerState aLocationManagerState)
        {
            LocationManagerState = aLocationManagerState;
        }
    }
}
