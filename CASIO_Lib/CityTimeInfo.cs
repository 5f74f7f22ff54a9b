using System;

namespace CASIO_Lib
{
    /// <summary>The local time of a city at one moment.</summary>
    public class CityTimeInfo
    {
        public DateTime DateTime { get; }

        /// <summary>Whether summer time is in effect.</summary>
        public bool Dst { get; }

        /// <summary>Offset from UTC in minutes, summer time included.</summary>
        public int TimeZone { get; }

        public CityTimeInfo(DateTime aDateTime, bool aDst, int aTimeZone)
        {
            DateTime = aDateTime;
            Dst = aDst;
            TimeZone = aTimeZone;
        }
    }
}
