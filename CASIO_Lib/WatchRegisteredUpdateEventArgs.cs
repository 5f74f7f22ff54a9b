using System;
using CASIO_Lib;

namespace CASIO_Lib.Native
{
    /// <summary>The list of registered watches changed.</summary>
    public class WatchRegisteredUpdateEventArgs : EventArgs
    {
        public WatchRegisteredUpdateEventArgs()
        {
        }
    }
}
