using Realms;

namespace CASIO_Lib.Internal
{
    /// <summary>A registered watch as the library keeps it in the app's Realm.</summary>
    public class WatchRealmObject : RealmObject
    {
        [PrimaryKey]
        public string Identifier { get; set; }

        public string NickName { get; set; }

        public int WatchModel { get; set; }

        public long HTCityNo { get; set; }

        public int HTDstSetting { get; set; }

        public long WTCityNo { get; set; }

        public int WTDstSetting { get; set; }

        /// <summary>UTC ticks of the last connection.</summary>
        public long LastUpdatedTicks { get; set; }

        public bool IsLastConnected { get; set; }

        /// <summary>World city history, latest first: "cityNo:favorite" joined by ';'.</summary>
        public string WTCityHistories { get; set; }
    }
}
