using System;
using CASIO_Lib;

namespace CASIO_Lib.Native
{
    /// <summary>A bulk transfer from the watch started.</summary>
    public class OnWatchDataTransmitStartedEventArgs : EventArgs
    {
        public OnWatchDataTransmitStartedEventArgs()
        {
        }
    }
}
