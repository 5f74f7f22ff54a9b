/*
 * Carries three things to handlers: the watch, the kind of air data, and the progress of its
 * write. The constructor stores the progress as given and does not check its range.
 */
using System;
using CASIO_Lib;

namespace CASIO_Lib.Native
{
    /// <summary>Progress (0..100) of an air-data write.</summary>
    public class OnAirDataWriteProgressUpdatedEventArgs : EventArgs
    {
        public IWatch Watch { get; }

        public AirData AirData { get; }

        public int Progress { get; }

        public OnAirDataWriteProgressUpdatedEventArgs(IWatch aWatch, AirData aAirData, int aProgress)
        {
            Watch = aWatch;
            AirData = aAirData;
            Progress = aProgress;
        }
    }
}
