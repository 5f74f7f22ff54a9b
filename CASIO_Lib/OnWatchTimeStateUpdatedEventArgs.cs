/*
 * Carries the watch to handlers along with three flags comparing its time with the phone's. The
 * flags report an overall difference, a difference in base time, and a difference in home city or
 * DST setting. All are fixed at construction.
 */
using System;
using CASIO_Lib;

namespace CASIO_Lib.Native
{
    /// <summary>Whether the watch's time differs from the phone's.</summary>
    public class OnWatchTimeStateUpdatedEventArgs : EventArgs
    {
        public IWatch Watch { get; }

        public bool Different { get; }

        public bool DifferentBaseTime { get; }

        public bool DifferentHTCityOrDST { get; }

        public OnWatchTimeStateUpdatedEventArgs(IWatch aWatch, bool aDifferent, bool aDifferentBaseTime, bool aDifferentHTCityOrDST)
        {
            Watch = aWatch;
            Different = aDifferent;
            DifferentBaseTime = aDifferentBaseTime;
            DifferentHTCityOrDST = aDifferentHTCityOrDST;
        }
    }
}
