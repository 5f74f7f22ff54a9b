/*
 * Carries three things to handlers once an air-data write ends: the watch, the kind of air data,
 * and whether the write succeeded. The values are fixed at construction.
 */
using System;
using CASIO_Lib;

namespace CASIO_Lib.Native
{
    /// <summary>An air-data write ended.</summary>
    public class OnAirDataUpdateCompletedEventArgs : EventArgs
    {
        public IWatch Watch { get; }

        public AirData AirData { get; }

        public bool Success { get; }

        public OnAirDataUpdateCompletedEventArgs(IWatch aWatch, AirData aAirData, bool aSuccess)
        {
            Watch = aWatch;
            AirData = aAirData;
            Success = aSuccess;
        }
    }
}
