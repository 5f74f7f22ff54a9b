namespace CASIO_Lib
{
    /// <summary>Constants of cities and their summer time.</summary>
    public static class CityConstants
    {
        /// <summary>How a city keeps summer time this year.</summary>
        public enum DstPeriodType
        {
            NoDst,
            AlwaysDst,
            /// <summary>Summer time from <see cref="DstPeriod.Begin"/> to <see cref="DstPeriod.End"/>.</summary>
            Period,
        }

        /// <summary>A real place, or one that stands only for a time zone.</summary>
        public enum CityType
        {
            General,
            Virtual,
        }

        /// <summary>Summer time of a city: by the rules of its zone, always on, or off.</summary>
        public enum DstSetting
        {
            Auto,
            On,
            Off,
            /// <summary>Just chosen and not yet sent to the watch; keeps summer time by the rules.</summary>
            NEW_APPLY,
        }
    }
}
