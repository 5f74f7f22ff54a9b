using System;
using System.Collections.Generic;
using System.IO;

namespace CASIO_Lib.Native
{
    /// <summary>
    /// What a watch keeps: the last bytes written per (GattTarget, index), first the library's
    /// own encodings of default settings. The demo watch and the simulated watch keep one each.
    /// The time state (CHECK_TIME) is the watch's running clock: a write sets it, a read tells it.
    /// Air data (AIR_DATA) comes in parts; a kind's data and version change once its last part is in.
    /// </summary>
    public class WatchMemory
    {
        private const int COUNTDOWN_ALARM_COUNT = 5;

        private const WatchConstants.GattTarget CHECK_TIME = WatchConstants.GattTarget.GATT_CLIENT_EVENT_CONFIG;

        private readonly Dictionary<(WatchConstants.GattTarget, int), byte[]> mValues = new Dictionary<(WatchConstants.GattTarget, int), byte[]>();

        private readonly Dictionary<int, MemoryStream> mAirDataParts = new Dictionary<int, MemoryStream>();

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
            // The data it left the factory with: version 0 of each kind.
            var kinds = (AirData[])Enum.GetValues(typeof(AirData));
            mValues[(NativeBLEManager.AIR_DATA, -1)] = new byte[4 * kinds.Length];
            foreach (AirData kind in kinds)
            {
                mValues[(NativeBLEManager.AIR_DATA, (int)kind)] = new byte[0];
            }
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
                if (aTarget == NativeBLEManager.AIR_DATA)
                {
                    WriteAirDataPart(aIndex, aValue);
                    return;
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

        /// <summary>Adds a part (AirDataPart) to the kind's data; the first part starts it anew.</summary>
        private void WriteAirDataPart(int aIndex, byte[] aValue)
        {
            if (BitConverter.ToInt32(aValue, 8) == 0)
            {
                mAirDataParts[aIndex] = new MemoryStream();
            }
            if (!mAirDataParts.TryGetValue(aIndex, out var data))
            {
                return;
            }
            data.Write(aValue, AirDataPart.HEADER, aValue.Length - AirDataPart.HEADER);
            if (data.Length >= BitConverter.ToInt32(aValue, 4))
            {
                mAirDataParts.Remove(aIndex);
                mValues[(NativeBLEManager.AIR_DATA, aIndex)] = data.ToArray();
                Array.Copy(aValue, 0, mValues[(NativeBLEManager.AIR_DATA, -1)], 4 * aIndex, 4);
            }
        }

        private void Store(IWatchSetting aSetting)
        {
            Write(aSetting.Target, aSetting.Index, aSetting.ToBytes());
        }
    }
}
