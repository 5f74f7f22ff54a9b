using System;
using CASIO_Lib;

namespace CASIO_Lib.Native
{
    /// <summary>The schedule was written to the watch.</summary>
    public class OnScheduleUpdatedEventArgs : EventArgs
    {
        public bool Success { get; }

        public OnScheduleUpdatedEventArgs(bool aSuccess)
        {
            Success = aSuccess;
        }
    }
}
