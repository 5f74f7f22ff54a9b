using System;
using System.Collections.Generic;

namespace CASIO_Lib.Native
{
    /// <summary>
    /// What a watch keeps: the last bytes written per (GattTarget, index), first the library's
    /// own encodings of default settings. The demo watch and the simulated watch keep one each.
    /// The time state (CHECK_TIME) is the watch's running clock: a write sets it, a read tells it.
    /// </summary>
    public class WatchMemory
    {
        private const int COUNTDOWN_ALARM_COUNT = 5;

        private const WatchConstants.GattTarget CHECK_TIME = WatchConstants.GattTarget.GATT_CLIENT_EVENT_CONFIG;

        private readonly Dictionary<(WatchConstants.GattTarget, int), byte[]> mValues = new Dictionary<(WatchConstants.GattTarget, int), byte[]>();

        private TimeSpan mClockShift;

        private TimeSpan mClockOffset = DateTimeOffset.Now.Offset;

        public WatchMemory()
        {
            Store(new WatchSettingForBasicData());
            Store(new WatchSettingForALMData());
            Store(new WatchSettingForTMRData());
            // The stopwatch is in one of its modes from the start: target time.
            Store(new WatchSettingForSTWTargetLastTimeData { STWTargetLastTimeSetType = STWTargetLastTimeSetType.TargetTime });
            for (int no = 1; no <= COUNTDOWN_ALARM_COUNT; no++)
            {
                Store(new WatchSettingForCountDownAlarmData(no));
                Store(new WatchCountDownAlarmNameData(no));
            }
            City home = CityData.Instance.HTCity;
            Write(WatchConstants.GattTarget.WT, -1, new WatchCityData { HTCityNo = home.CityNo, WTCityNo = home.CityNo }.ToBytes());
            Write(CHECK_TIME, -1, WatchTimeData.ToBytes(DateTimeOffset.Now));
            Write(WatchConstants.GattTarget.SCHEDULE_TIMER, -1, new byte[0]);
            // The hands' home-position steps: nothing to move yet.
            Store(new WatchSettingForHandSet(new Dictionary<HandType, int>()));
            Write(NativeBLEManager.WATCH_DATA, (int)WatchData.StopWatch, new WatchDataForSplit(new List<WatchDataForSplit.Record>()).ToBytes());
            Write(NativeBLEManager.BATTERY, -1, new[] { (byte)WatchConstants.BatteryLevel.Full });
        }

        /// <summary>Every (target, index) the watch has a value for.</summary>
        public IEnumerable<(WatchConstants.GattTarget Target, int Index)> Keys => mValues.Keys;

        /// <summary>The stored bytes, or null.</summary>
        public byte[] Read(WatchConstants.GattTarget aTarget, int aIndex)
        {
            lock (mValues)
            {
                if (aTarget == CHECK_TIME)
                {
                    return WatchTimeData.ToBytes(DateTimeOffset.UtcNow.Add(mClockShift).ToOffset(mClockOffset));
                }
                return mValues.TryGetValue((aTarget, aIndex), out var value) ? (byte[])value.Clone() : null;
            }
        }

        public void Write(WatchConstants.GattTarget aTarget, int aIndex, byte[] aValue)
        {
            lock (mValues)
            {
                if (aTarget == CHECK_TIME)
                {
                    DateTimeOffset time = WatchTimeData.FromBytes(aValue);
                    mClockShift = time - DateTimeOffset.UtcNow;
                    mClockOffset = time.Offset;
                }
                mValues[(aTarget, aIndex)] = (byte[])aValue.Clone();
            }
        }

        /// <summary>Moves the watch's clock (as its buttons do).</summary>
        public void ShiftClock(TimeSpan aShift)
        {
            lock (mValues)
            {
                mClockShift += aShift;
            }
        }

        private void Store(IWatchSetting aSetting)
        {
            Write(aSetting.Target, aSetting.Index, aSetting.ToBytes());
        }
    }
}
