using System;

namespace CASIO_Lib
{
    /// <summary>The answer to a read, or a notification from the watch.</summary>
    public class UpdatedResponseEventArgs : EventArgs
    {
        public WatchConstants.GattTarget Target { get; }

        public WatchConstants.GattResult Result { get; }

        public byte[] Value { get; }

        public UpdatedResponseEventArgs(WatchConstants.GattTarget aTarget, WatchConstants.GattResult aResult, byte[] aValue)
        {
            Target = aTarget;
            Result = aResult;
            Value = aValue;
        }
    }
}
