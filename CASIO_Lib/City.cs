using System;

namespace CASIO_Lib
{
    /// <summary>A city of the city table, with its time zone and summer-time setting.</summary>
    public class City
    {
        /// <summary>Summer time moves the clock this far when the zone itself has none.</summary>
        private const int DEFAULT_DST_MINUTES = 60;

        private readonly TimeZoneInfo mTimeZoneInfo;

        public uint CityNo { get; }

        public string CityName { get; }

        public string CountryName { get; }

        public double Latitude { get; }

        public double Longitude { get; }

        public CityConstants.CityType CityType { get; }

        /// <summary>The id of the city's time zone.</summary>
        public string TimeZoneId
        {
            get { return mTimeZoneInfo.Id; }
        }

        public CityConstants.DstSetting DstSetting { get; set; }

        /// <summary>Map group: cities with the same standard offset share one.</summary>
        public uint WTGroupNo
        {
            get { return (uint)((mTimeZoneInfo.BaseUtcOffset.TotalMinutes + 12 * 60) / 15); }
        }

        /// <summary>Only real places may have their summer time set.</summary>
        public bool EnabledDstSetting
        {
            get { return CityType == CityConstants.CityType.General; }
        }

        public bool IsVisibleDate
        {
            get { return CityType == CityConstants.CityType.General; }
        }

        /// <summary>The city's time now.</summary>
        public CityTimeInfo CityTimeInfo
        {
            get { return GetCityTimeInfo(DateTime.UtcNow); }
        }

        public DstPeriod DstPeriod
        {
            get { return GetDstPeriod(GetCityTimeInfo(DateTime.UtcNow).DateTime.Year); }
        }

        /// <summary>A copy, whose settings can be changed apart from this city.</summary>
        public City Clone
        {
            get { return new City(CityNo, CityName, CountryName, mTimeZoneInfo, Latitude, Longitude, CityType) { DstSetting = DstSetting }; }
        }

        public City(uint aCityNo, string aCityName, string aCountryName, TimeZoneInfo aTimeZoneInfo,
            double aLatitude, double aLongitude, CityConstants.CityType aCityType)
        {
            CityNo = aCityNo;
            CityName = aCityName;
            CountryName = aCountryName;
            mTimeZoneInfo = aTimeZoneInfo;
            Latitude = aLatitude;
            Longitude = aLongitude;
            CityType = aCityType;
            DstSetting = CityConstants.DstSetting.Auto;
        }

        /// <summary>The city's time at the UTC moment aUtc, by its summer-time setting.</summary>
        public CityTimeInfo GetCityTimeInfo(DateTime aUtc)
        {
            aUtc = DateTime.SpecifyKind(aUtc, DateTimeKind.Utc);
            int baseMinutes = (int)mTimeZoneInfo.BaseUtcOffset.TotalMinutes;
            bool dst;
            int offset;
            switch (DstSetting)
            {
                case CityConstants.DstSetting.On:
                    dst = true;
                    offset = baseMinutes + GetDstMinutes(aUtc);
                    break;
                case CityConstants.DstSetting.Off:
                    dst = false;
                    offset = baseMinutes;
                    break;
                default:
                    dst = mTimeZoneInfo.IsDaylightSavingTime(aUtc);
                    offset = (int)mTimeZoneInfo.GetUtcOffset(aUtc).TotalMinutes;
                    break;
            }
            return new CityTimeInfo(DateTime.SpecifyKind(aUtc.AddMinutes(offset), DateTimeKind.Unspecified), dst, offset);
        }

        /// <summary>When the zone keeps summer time in aYear, by its rules.</summary>
        public DstPeriod GetDstPeriod(int aYear)
        {
            // The year is walked a day at a time from its first midnight (standard time); each
            // change of summer time is then narrowed down to the minute.
            DateTime start = new DateTime(aYear, 1, 1, 0, 0, 0, DateTimeKind.Utc) - mTimeZoneInfo.BaseUtcOffset;
            DateTime end = start.AddYears(1);
            bool firstDst = mTimeZoneInfo.IsDaylightSavingTime(start);
            DateTime? begin = null;
            DateTime? finish = null;
            bool previous = firstDst;
            // A period that ends before it begins (south of the equator) ends in the next year:
            // the walk goes on into that year for its end.
            for (DateTime day = start.AddDays(1); day <= end || (finish < begin && day <= end.AddYears(1)); day = day.AddDays(1))
            {
                bool dst = mTimeZoneInfo.IsDaylightSavingTime(day);
                if (dst != previous)
                {
                    DateTime change = FindChange(day.AddDays(-1), day);
                    DateTime local = TimeZoneInfo.ConvertTimeFromUtc(change, mTimeZoneInfo);
                    if (dst && begin == null)
                    {
                        begin = local;
                    }
                    else if (!dst && (finish == null || finish < begin))
                    {
                        finish = local;
                    }
                    previous = dst;
                }
            }
            if (begin == null && finish == null)
            {
                var type = firstDst ? CityConstants.DstPeriodType.AlwaysDst : CityConstants.DstPeriodType.NoDst;
                return new DstPeriod(type, DateTime.MinValue, DateTime.MinValue);
            }
            return new DstPeriod(CityConstants.DstPeriodType.Period, begin ?? new DateTime(aYear, 1, 1), finish ?? new DateTime(aYear, 12, 31));
        }

        /// <summary>The first minute after aFrom (UTC) whose summer time differs from aFrom's.</summary>
        private DateTime FindChange(DateTime aFrom, DateTime aTo)
        {
            bool before = mTimeZoneInfo.IsDaylightSavingTime(aFrom);
            while ((aTo - aFrom).TotalMinutes > 1)
            {
                DateTime middle = aFrom.AddMinutes(Math.Floor((aTo - aFrom).TotalMinutes / 2));
                if (mTimeZoneInfo.IsDaylightSavingTime(middle) == before)
                {
                    aFrom = middle;
                }
                else
                {
                    aTo = middle;
                }
            }
            return aTo;
        }

        /// <summary>How far summer time moves the clock in the year of aUtc.</summary>
        private int GetDstMinutes(DateTime aUtc)
        {
            foreach (TimeZoneInfo.AdjustmentRule rule in mTimeZoneInfo.GetAdjustmentRules())
            {
                if (rule.DateStart.Year <= aUtc.Year && aUtc.Year <= rule.DateEnd.Year && rule.DaylightDelta != TimeSpan.Zero)
                {
                    return (int)rule.DaylightDelta.TotalMinutes;
                }
            }
            return DEFAULT_DST_MINUTES;
        }
    }
}
