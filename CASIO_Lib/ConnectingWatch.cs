/*
 * Represents one watch: its identity and connection status, a cached copy of its home and world
 * city data, the bytes of writes not yet collected, and its world-city history. Reads and writes
 * are handed to the NativeBLEManager link with the watch's identifier; when the link returns
 * false, the matching failure event is raised at once with no value. City writes always send a
 * complete WatchCityData, taking the half they do not change from the cache, which only
 * SetCityData replaces. Each history change is saved through BLEManager.Instance.
 */
using System;
using System.Collections.Generic;
using CASIO_Lib.Native;

namespace CASIO_Lib
{
    /// <summary>
    /// A watch the phone talks to: one found by a scan, the one connecting or connected, or the
    /// demo mode's virtual watch. Reads and writes go to the watch; every reply goes to every
    /// subscriber of OnUpdatedResponse / OnWriteResponse, on the main thread.
    /// </summary>
    public class ConnectingWatch : IWatch
    {
        /// <summary>
        /// Cap on history length, kept loosely: each write trims at most one non-favorite entry, so
        /// favorites can push the list past it.
        /// </summary>
        private const int WT_CITY_HISTORY_MAX = 10;

        private readonly NativeBLEManager mLink;
        /// <summary>
        /// One pending value per target: a second write to the same target before TakeWritten
        /// replaces the first bytes.
        /// </summary>
        private readonly Dictionary<WatchConstants.GattTarget, byte[]> mWriting = new Dictionary<WatchConstants.GattTarget, byte[]>();
        private WatchCityData mCityData;
        private List<WTCityHistory> mWTCityHistories = new List<WTCityHistory>();

        public event EventHandler<UpdatedResponseEventArgs> OnUpdatedResponse;

        public event EventHandler<WriteResponseEventArgs> OnWriteResponse;

        internal ConnectingWatch(string aIdentifier, string aNickName, WatchConstants.WatchModel aWatchModel, NativeBLEManager aLink)
        {
            Identifier = aIdentifier;
            NickName = aNickName;
            WatchModel = aWatchModel;
            mLink = aLink;
            City home = CityData.Instance.HTCity;
            // Until the watch's city data is read, both home and world city are the phone's home
            // city.
            mCityData = new WatchCityData { HTCityNo = home.CityNo, WTCityNo = home.CityNo };
        }

        public string Identifier { get; }

        public string ModelName => WatchModel.ToString();

        public string NickName { get; internal set; }

        public WatchConstants.WatchModel WatchModel { get; }

        /// <summary>The battery level read when the watch linked up (Unknown until then).</summary>
        public WatchConstants.BatteryLevel BatteryLevel { get; internal set; } = WatchConstants.BatteryLevel.Unknown;

        public ConnectionState ConnectionState { get; internal set; } = ConnectionState.DISCONNECTED;

        public KindOfConnection KindOfConnection { get; internal set; } = KindOfConnection.STANDBY;

        /// <summary>
        /// MakeCity returns a fresh copy on each read, so setting DstSetting on it does not change
        /// the cache.
        /// </summary>
        public City HTCity => MakeCity(mCityData.HTCityNo, mCityData.HTDstSetting);

        public City WTCity => MakeCity(mCityData.WTCityNo, mCityData.WTDstSetting);

        public CityTimeInfo HTCityTimeInfo => HTCity?.CityTimeInfo;

        public CityTimeInfo WTCityTimeInfo => WTCity?.CityTimeInfo;

        public bool EnabledSwapHTWTCity => true;

        public bool EnabledReadWTCity => true;

        /// <summary>The world cities sent to this watch, latest first.</summary>
        public List<WTCityHistory> WTCityHistories => new List<WTCityHistory>(mWTCityHistories);

        internal NativeBLEManager Link => mLink;

        internal WatchCityData CityValue => mCityData;

        public void ReadCharacteristic(WatchConstants.GattTarget aTarget, int aIndex = -1)
        {
            // A refused read raises a failure update right away, with a null value.
            if (!mLink.Read(Identifier, aTarget, aIndex))
            {
                RaiseUpdated(aTarget, WatchConstants.GattResult.Failure, null);
            }
        }

        public void WriteCharacteristic(IWatchSetting aSetting)
        {
            Write(aSetting.Target, aSetting.Index, aSetting.ToBytes());
        }

        public void ReadWTCity()
        {
            ReadCharacteristic(WatchConstants.GattTarget.WT);
        }

        public void WriteWTCity(uint aCityNo, CityConstants.DstSetting aDstSetting)
        {
            // Only the world half changes; the home city and its setting come from the cache,
            // which this write does not update.
            var data = new WatchCityData { HTCityNo = mCityData.HTCityNo, HTDstSetting = mCityData.HTDstSetting, WTCityNo = aCityNo, WTDstSetting = aDstSetting };
            Write(WatchConstants.GattTarget.WT, -1, data.ToBytes());
        }

        public void WriteHTCity(uint aCityNo, CityConstants.DstSetting aDstSetting)
        {
            var data = new WatchCityData { HTCityNo = aCityNo, HTDstSetting = aDstSetting, WTCityNo = mCityData.WTCityNo, WTDstSetting = mCityData.WTDstSetting };
            Write(WatchConstants.GattTarget.WT, -1, data.ToBytes());
        }

        public void WriteSwapHTWTCity()
        {
            var data = new WatchCityData { HTCityNo = mCityData.WTCityNo, HTDstSetting = mCityData.WTDstSetting, WTCityNo = mCityData.HTCityNo, WTDstSetting = mCityData.HTDstSetting };
            Write(WatchConstants.GattTarget.WT, -1, data.ToBytes());
        }

        public void UpdateWTCityHistoriesOnWrite(uint aCityNo)
        {
            // An existing entry keeps its Favorite flag and moves to the front; a new one starts
            // as non-favorite.
            var history = mWTCityHistories.Find(h => h.CityNo == aCityNo) ?? new WTCityHistory(aCityNo, false);
            mWTCityHistories.Remove(history);
            mWTCityHistories.Insert(0, history);
            // Example: ten entries and a new city make eleven, and the last non-favorite after
            // index 0 is removed, leaving ten; if every other entry is a favorite, nothing is
            // removed.
            int last = mWTCityHistories.FindLastIndex(h => !h.Favorite);
            if (mWTCityHistories.Count > WT_CITY_HISTORY_MAX && last > 0)
            {
                mWTCityHistories.RemoveAt(last);
            }
            BLEManager.Instance.SaveWTCityHistories(this);
        }

        public void UpdateWTCityHistoriesOnFavorite(uint aCityNo, bool aFavorite)
        {
            var history = mWTCityHistories.Find(h => h.CityNo == aCityNo);
            if (history == null)
            {
                // A city not yet in the history is added at the end, not the front, and nothing is
                // trimmed.
                mWTCityHistories.Add(new WTCityHistory(aCityNo, aFavorite));
            }
            else
            {
                history.Favorite = aFavorite;
            }
            BLEManager.Instance.SaveWTCityHistories(this);
        }

        internal void SetWTCityHistories(List<WTCityHistory> aHistories)
        {
            // The list is taken, not copied, so later changes here also change aHistories.
            mWTCityHistories = aHistories;
        }

        internal void Write(WatchConstants.GattTarget aTarget, int aIndex, byte[] aValue)
        {
            // Recorded even when the link refuses the write, so that entry stays until TakeWritten
            // takes it.
            mWriting[aTarget] = aValue;
            if (!mLink.Write(Identifier, aTarget, aIndex, aValue))
            {
                RaiseWritten(aTarget, WatchConstants.GattResult.Failure);
            }
        }

        /// <summary>The bytes last sent to the target, taken once its write is done.</summary>
        internal byte[] TakeWritten(WatchConstants.GattTarget aTarget)
        {
            // Returns null when nothing is pending for the target; the removal means a second call
            // also returns null.
            mWriting.TryGetValue(aTarget, out var value);
            mWriting.Remove(aTarget);
            return value;
        }

        internal void SetCityData(byte[] aValue)
        {
            // Replaces the whole cache; later WriteWTCity, WriteHTCity and WriteSwapHTWTCity build
            // on these values.
            mCityData = new WatchCityData(aValue);
        }

        internal void RaiseUpdated(WatchConstants.GattTarget aTarget, WatchConstants.GattResult aResult, byte[] aValue)
        {
            OnUpdatedResponse?.Invoke(this, new UpdatedResponseEventArgs(aTarget, aResult, aValue));
        }

        internal void RaiseWritten(WatchConstants.GattTarget aTarget, WatchConstants.GattResult aResult)
        {
            OnWriteResponse?.Invoke(this, new WriteResponseEventArgs(aTarget, aResult));
        }

        private static City MakeCity(uint aCityNo, CityConstants.DstSetting aDstSetting)
        {
            // A number the table lacks falls back to the phone's home city, with the watch's
            // summer-time setting still applied.
            City city = CityData.Instance.GetCity(aCityNo) ?? CityData.Instance.HTCity;
            city.DstSetting = aDstSetting;
            return city;
        }
    }

    /// <summary>A world city sent to a watch before.</summary>
    public class WTCityHistory
    {
        public WTCityHistory(uint aCityNo, bool aFavorite)
        {
            CityNo = aCityNo;
            Favorite = aFavorite;
        }

        public uint CityNo { get; }

        public bool Favorite { get; set; }
    }
}
