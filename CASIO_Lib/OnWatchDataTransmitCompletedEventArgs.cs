/*
 * Carries two things to handlers: whether the bulk transfer succeeded, and the bytes received. The
 * array reference is stored as given, not copied.
 */
using System;
using CASIO_Lib;

namespace CASIO_Lib.Native
{
    /// <summary>A bulk transfer from the watch ended.</summary>
    public class OnWatchDataTransmitCompletedEventArgs : EventArgs
    {
        public bool Success { get; }

        public byte[] Value { get; }

        public OnWatchDataTransmitCompletedEventArgs(bool aSuccess, byte[] aValue)
        {
            Success = aSuccess;
            Value = aValue;
        }
    }
}
