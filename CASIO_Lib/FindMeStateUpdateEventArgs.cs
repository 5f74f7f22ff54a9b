using System;
using CASIO_Lib;

namespace CASIO_Lib.Native
{
    /// <summary>The watch asks the phone to ring, or to stop.</summary>
    public class FindMeStateUpdateEventArgs : EventArgs
    {
        public bool Start { get; }

        public bool InternalTrigger { get; }

        public FindMeStateUpdateEventArgs(bool aStart, bool aInternalTrigger)
        {
            Start = aStart;
            InternalTrigger = aInternalTrigger;
        }
    }
}
