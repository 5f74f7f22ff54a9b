/*
 * Presents a stored registry record as an IWatch. Each property reads the record anew on every
 * access, turning its stored numbers into a model, cities and a UTC time. Delete hands the watch
 * to BLEManager to remove. Cities are looked up in CityData by number. World-city history is
 * parsed from a ';'-separated string. WatchDisplayData holds one title and contents line of a data
 * page.
 */
using System;
using System.Collections.Generic;
using CASIO_Lib.Internal;
using CASIO_Lib.Native;

namespace CASIO_Lib
{
    /// <summary>A watch paired with the phone before, as kept in the registry.</summary>
    public class RegisteredWatch : IWatch
    {
        internal RegisteredWatch(WatchRealmObject aRecord)
        {
            Record = aRecord;
        }

        internal WatchRealmObject Record { get; }

        public string Identifier => Record.Identifier;

        public string NickName => Record.NickName;

        /// <summary>
        /// Gives the enum member's name, so a stored 3 gives "QXR500". A stored number with no
        /// member gives its digits instead.
        /// </summary>
        public string ModelName => WatchModel.ToString();

        public WatchConstants.WatchModel WatchModel => (WatchConstants.WatchModel)Record.WatchModel;

        public City HTCity => MakeCity((uint)Record.HTCityNo, (CityConstants.DstSetting)Record.HTDstSetting);

        public City WTCity => MakeCity((uint)Record.WTCityNo, (CityConstants.DstSetting)Record.WTDstSetting);

        public CityTimeInfo HTCityTimeInfo => HTCity.CityTimeInfo;

        /// <summary>The last connection, in UTC.</summary>
        public DateTime LastUpdatedTime => new DateTime(Record.LastUpdatedTicks, DateTimeKind.Utc);

        /// <summary>What the library knows of the watch, as title and contents.</summary>
        public List<WatchDisplayData> DisplayDataList => new List<WatchDisplayData>
        {
            new WatchDisplayData("Identifier", Identifier),
            new WatchDisplayData("Model", ModelName),
            new WatchDisplayData("Name", NickName),
            new WatchDisplayData("Home city", HTCity.CityName),
            new WatchDisplayData("World city", WTCity.CityName),
            new WatchDisplayData("Last connected (UTC)", LastUpdatedTime.ToString("yyyy/MM/dd HH:mm:ss")),
        };

        /// <summary>No battery log is read from the watch yet: none.</summary>
        public uint[] BatteryLogHistories => new uint[0];

        /// <summary>
        /// Always 0, in line with the empty history above.
        /// </summary>
        public uint BatteryLogLatest => 0;

        /// <summary>Unpairs the watch: removes it from the registry.</summary>
        public void Delete()
        {
            BLEManager.Instance.DeleteRegisteredWatch(this);
        }

        internal List<WTCityHistory> GetWTCityHistories()
        {
            var list = new List<WTCityHistory>();
            // Each entry is "number:flag", and only the flag "1" counts as true. For example
            // "12:1;34:0" gives (12, true) then (34, false). A null or empty string gives an empty
            // list.
            foreach (string item in (Record.WTCityHistories ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = item.Split(':');
                list.Add(new WTCityHistory(uint.Parse(parts[0]), parts[1] == "1"));
            }
            return list;
        }

        private static City MakeCity(uint aCityNo, CityConstants.DstSetting aDstSetting)
        {
            // A city number that CityData does not know falls back to the home city. The record's
            // DST setting is then set on whichever object was returned.
            City city = CityData.Instance.GetCity(aCityNo) ?? CityData.Instance.HTCity;
            city.DstSetting = aDstSetting;
            return city;
        }
    }

    /// <summary>One line of a watch's data page.</summary>
    public class WatchDisplayData
    {
        public WatchDisplayData(string aTitle, string aContents)
        {
            Title = aTitle;
            Contents = aContents;
        }

        public string Title { get; }

        public string Contents { get; }
    }
}
