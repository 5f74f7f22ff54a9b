using System;
using CASIO_Lib;

namespace CASIO_Lib.Native
{
    /// <summary>The library asks whether to write air data to the watch.</summary>
    public class OnAirDataUpdateAskedEventArgs : EventArgs
    {
        public IWatch Watch { get; }

        public AirData AirData { get; }

        public OnAirDataUpdateAskedEventArgs(IWatch aWatch, AirData aAirData)
        {
            Watch = aWatch;
            AirData = aAirData;
        }
    }
}
