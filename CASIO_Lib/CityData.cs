/*
 * Builds, once, a fixed table of cities keyed by number, each bound to a system time zone looked
 * up by its id, and hands out only copies. Callers can change a copy's summer-time setting while
 * the table's own cities keep Auto. The table order is the order of the constructor's Add calls,
 * which also sets the fallback order for the phone's home city: exact zone id first, then a real
 * city with the same current offset, then the UTC entry at index 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CASIO_Lib
{
    /// <summary>The city table: home and world cities the watch and the app can show.</summary>
    public class CityData
    {
        /// <summary>
        /// Null until the first read of Instance, then the one table for the rest of the process.
        /// </summary>
        private static CityData sInstance;

        private readonly List<City> mCities = new List<City>();

        public static CityData Instance
        {
            get { return sInstance ?? (sInstance = new CityData()); }
        }

        /// <summary>Every city of the table, by number; each a copy.</summary>
        public List<City> WTAppCityList
        {
            // Each city is cloned, so changing DstSetting on a returned city never reaches the
            // table; the list is in insertion order, which is ascending by number.
            get { return mCities.Select(c => c.Clone).ToList(); }
        }

        /// <summary>The city of the phone's time zone, or the UTC city when none is in the table.</summary>
        public City HTCity
        {
            get
            {
                TimeZoneInfo local = TimeZoneInfo.Local;
                // Offsets are compared in minutes at the current moment, with the table city's
                // Auto setting applied: a phone at UTC+09:00 under a zone id not in the table gets
                // the first General city whose offset is now 540. The UTC entry is Virtual, so it
                // only comes back through the last fallback.
                City city = mCities.FirstOrDefault(c => c.TimeZoneId == local.Id)
                    ?? mCities.FirstOrDefault(c => c.CityType == CityConstants.CityType.General
                        && c.CityTimeInfo.TimeZone == (int)local.GetUtcOffset(DateTime.UtcNow).TotalMinutes)
                    ?? mCities[0];
                return city.Clone;
            }
        }

        private CityData()
        {
            // Must stay first: HTCity falls back to index 0, and a non-empty table keeps
            // mCities[0] from throwing.
            Add(0, "UTC", "", "Etc/UTC", 0, 0, CityConstants.CityType.Virtual);
            Add(1, "Pago Pago", "American Samoa", "Pacific/Pago_Pago", -14.28, -170.70);
            Add(2, "Honolulu", "United States", "Pacific/Honolulu", 21.31, -157.86);
            Add(3, "Anchorage", "United States", "America/Anchorage", 61.22, -149.90);
            Add(4, "Los Angeles", "United States", "America/Los_Angeles", 34.05, -118.24);
            Add(5, "Denver", "United States", "America/Denver", 39.74, -104.99);
            Add(6, "Chicago", "United States", "America/Chicago", 41.88, -87.63);
            Add(7, "Halifax", "Canada", "America/Halifax", 44.65, -63.58);
            Add(8, "St. John's", "Canada", "America/St_Johns", 47.56, -52.71);
            Add(9, "Rio de Janeiro", "Brazil", "America/Sao_Paulo", -22.91, -43.17);
            Add(10, "Praia", "Cape Verde", "Atlantic/Cape_Verde", 14.93, -23.51);
            Add(11, "London", "United Kingdom", "Europe/London", 51.51, -0.13);
            Add(12, "Paris", "France", "Europe/Paris", 48.86, 2.35);
            Add(13, "Athens", "Greece", "Europe/Athens", 37.98, 23.73);
            Add(14, "Cairo", "Egypt", "Africa/Cairo", 30.04, 31.24);
            Add(15, "Moscow", "Russia", "Europe/Moscow", 55.76, 37.62);
            Add(16, "Dubai", "United Arab Emirates", "Asia/Dubai", 25.20, 55.27);
            Add(17, "Tehran", "Iran", "Asia/Tehran", 35.69, 51.39);
            Add(18, "Kabul", "Afghanistan", "Asia/Kabul", 34.56, 69.21);
            Add(19, "Karachi", "Pakistan", "Asia/Karachi", 24.86, 67.01);
            Add(20, "Delhi", "India", "Asia/Kolkata", 28.61, 77.21);
            Add(21, "Kathmandu", "Nepal", "Asia/Kathmandu", 27.72, 85.32);
            Add(22, "Dhaka", "Bangladesh", "Asia/Dhaka", 23.81, 90.41);
            Add(23, "Yangon", "Myanmar", "Asia/Yangon", 16.87, 96.20);
            Add(24, "Bangkok", "Thailand", "Asia/Bangkok", 13.76, 100.50);
            Add(25, "Hong Kong", "China", "Asia/Hong_Kong", 22.32, 114.17);
            Add(26, "Beijing", "China", "Asia/Shanghai", 39.90, 116.40);
            Add(27, "Adelaide", "Australia", "Australia/Adelaide", -34.93, 138.60);
            Add(28, "Sydney", "Australia", "Australia/Sydney", -33.87, 151.21);
            Add(29, "Noumea", "New Caledonia", "Pacific/Noumea", -22.27, 166.46);
            Add(30, "Wellington", "New Zealand", "Pacific/Auckland", -41.29, 174.78);
            // Numbers need not follow on from each other; GetCity searches by number, not by
            // position.
            Add(202, "New York", "United States", "America/New_York", 40.71, -74.01);
            Add(281, "Tokyo", "Japan", "Asia/Tokyo", 35.68, 139.69);
        }

        /// <summary>A copy of the city numbered aCityNo, or null when there is none.</summary>
        public City GetCity(uint aCityNo)
        {
            return mCities.FirstOrDefault(c => c.CityNo == aCityNo)?.Clone;
        }

        private void Add(uint aCityNo, string aCityName, string aCountryName, string aTimeZoneId,
            double aLatitude, double aLongitude, CityConstants.CityType aType = CityConstants.CityType.General)
        {
            // FindSystemTimeZoneById throws for an id the platform does not know, so one such
            // entry makes the first read of Instance fail.
            mCities.Add(new City(aCityNo, aCityName, aCountryName, TimeZoneInfo.FindSystemTimeZoneById(aTimeZoneId),
                aLatitude, aLongitude, aType));
        }
    }
}
