/*
 * Carries the result of a write back to listeners, paired with the target it was sent to, both
 * fixed at construction.
 */
using System;

namespace CASIO_Lib
{
    /// <summary>The answer to a write.</summary>
    public class WriteResponseEventArgs : EventArgs
    {
        public WatchConstants.GattTarget Target { get; }

        public WatchConstants.GattResult Result { get; }

        public WriteResponseEventArgs(WatchConstants.GattTarget aTarget, WatchConstants.GattResult aResult)
        {
            Target = aTarget;
            Result = aResult;
        }
    }
}
