using System;
using System.Collections.Generic;
using CASIO_Lib;

namespace CASIO_Lib.Native
{
    /// <summary>The watches a scan has found so far.</summary>
    public class WatchDiscoveredEventArgs : EventArgs
    {
        public List<IWatch> Watches { get; }

        public WatchDiscoveredEventArgs(List<IWatch> aWatches)
        {
            Watches = aWatches;
        }
    }
}
