/*
 * Carries three things to handlers: which watch, which kind of air data could not be written, and
 * the reason given. All three are set once by the constructor and are read-only after.
 */
using System;
using CASIO_Lib;

namespace CASIO_Lib.Native
{
    /// <summary>Air data could not be written.</summary>
    public class OnAirDataCannotUpdatedEventArgs : EventArgs
    {
        public IWatch Watch { get; }

        public AirData AirData { get; }

        public AirDataCannotUpdatedReason Reason { get; }

        public OnAirDataCannotUpdatedEventArgs(IWatch aWatch, AirData aAirData, AirDataCannotUpdatedReason aReason)
        {
            Watch = aWatch;
            AirData = aAirData;
            Reason = aReason;
        }
    }
}
