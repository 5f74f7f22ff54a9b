using System;

namespace CASIO_Lib
{
    /// <summary>
    /// Angles of the hands of an analog watch, clockwise from 12 o'clock in degrees, for a time
    /// of day.
    /// </summary>
    public class HandAngles
    {
        /// <summary>Which time the hands show.</summary>
        public enum HWType
        {
            HomeTime,
            WorldTime,
        }

        /// <summary>Hour hand going round once in 12 hours.</summary>
        public double Hour12Angle { get; private set; }

        /// <summary>Hour hand going round once in 24 hours.</summary>
        public double Hour24Angle { get; private set; }

        public double MinuteAngle { get; private set; }

        public double SecondAngle { get; private set; }

        /// <summary>The reference position of the hands of aType: every hand at 12 o'clock.</summary>
        public HandAngles(HWType aType)
        {
            CalcAngles(0, 0, 0);
        }

        /// <summary>The hands showing the time of day of aDateTime.</summary>
        public HandAngles(DateTime aDateTime)
        {
            CalcAngles(aDateTime.Hour, aDateTime.Minute, aDateTime.Second);
        }

        protected void CalcAngles(int aHour, int aMinute, int aSecond)
        {
            double seconds = ((aHour * 60.0) + aMinute) * 60.0 + aSecond;
            Hour12Angle = (seconds % (12 * 3600)) * 360.0 / (12 * 3600);
            Hour24Angle = (seconds % (24 * 3600)) * 360.0 / (24 * 3600);
            MinuteAngle = (seconds % 3600) * 360.0 / 3600;
            SecondAngle = aSecond * 6.0;
        }
    }
}
