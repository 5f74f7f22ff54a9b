/*
 * Carries three things to handlers: the watch, whether the time write is starting or has ended,
 * and its result. All three are fixed at construction and are read-only after.
 */
using System;
using CASIO_Lib;

namespace CASIO_Lib.Native
{
    /// <summary>Start or end of a time write to the watch.</summary>
    public class OnCurrentTimeStateUpdatedEventArgs : EventArgs
    {
        public IWatch Watch { get; }

        public bool Start { get; }

        public CurrentTimeStateUpdatedResult Result { get; }

        public OnCurrentTimeStateUpdatedEventArgs(IWatch aWatch, bool aStart, CurrentTimeStateUpdatedResult aResult)
        {
            Watch = aWatch;
            Start = aStart;
            Result = aResult;
        }
    }
}
