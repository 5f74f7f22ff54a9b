/*
 * Carries two things to handlers: the kind of time-zone change and a city number. Both are fixed
 * at construction and are read-only after.
 */
using System;
using CASIO_Lib;

namespace CASIO_Lib.Native
{
    /// <summary>The phone's time zone changed.</summary>
    public class OnTimeZoneChangedEventArgs : EventArgs
    {
        public ChangeTimeZoneType Type { get; }

        public uint CityNo { get; }

        public OnTimeZoneChangedEventArgs(ChangeTimeZoneType aType, uint aCityNo)
        {
            Type = aType;
            CityNo = aCityNo;
        }
    }
}
