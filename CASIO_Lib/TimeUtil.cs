using System;
using System.Collections.Generic;
using System.Globalization;

namespace CASIO_Lib
{
    /// <summary>Time checks over stored dates and the watches' time-adjustment history.</summary>
    public static class TimeUtil
    {
        /// <summary>A watch adjusted longer ago than this is no longer adjusting normally.</summary>
        private static readonly TimeSpan NORMAL_ADJUSTMENT_PERIOD = TimeSpan.FromDays(3);

        private static readonly string[] DATE_FORMATS = { "yyyy/MM/dd HH:mm:ss", "yyyy/MM/dd" };

        /// <summary>Whole hours from aDate ("yyyy/MM/dd[ HH:mm:ss]", Gregorian) to aNow.</summary>
        public static int DateDiff(string aDate, DateTime aNow)
        {
            return (int)(aNow - ParseDate(aDate)).TotalHours;
        }

        /// <summary>Whether a week or more has passed from aDate ("yyyy/MM/dd") to aNow.</summary>
        public static bool IsTimeAdjustmentWeekFromNow(string aDate, DateTime aNow)
        {
            return (aNow - ParseDate(aDate)).TotalDays >= 7;
        }

        /// <summary>Whether none of aWatches has ever had its time adjusted.</summary>
        public static bool IsAllRegisteredWatchNoHistories(List<RegisteredWatch> aWatches)
        {
            return aWatches.TrueForAll(w => !HasHistory(w));
        }

        /// <summary>Whether every watch of aWatches with a history was adjusted within the last three days.</summary>
        public static bool IsTimeAdjustmentNormal(DateTime aNow, List<RegisteredWatch> aWatches)
        {
            DateTime now = aNow.ToUniversalTime();
            return aWatches.TrueForAll(w => !HasHistory(w) || now - w.LastUpdatedTime <= NORMAL_ADJUSTMENT_PERIOD);
        }

        private static bool HasHistory(RegisteredWatch aWatch)
        {
            return aWatch.LastUpdatedTime != default(DateTime);
        }

        private static DateTime ParseDate(string aDate)
        {
            return DateTime.ParseExact(aDate, DATE_FORMATS, CultureInfo.InvariantCulture, DateTimeStyles.None);
        }
    }
}
