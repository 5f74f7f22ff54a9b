/*
 * Holds the watch's five alarms and converts them to and from the 20-byte block the watch uses,
 * each alarm taking four bytes at offset (number − 1) × 4. GetAlarmInfo and SetAlarmInfo read and
 * replace entries in place, and ToBytes writes them back in the same order.
 */
namespace CASIO_Lib
{
    /// <summary>
    /// The watch's alarms, numbered 1 to 5. Bytes: four per alarm, in order: condition, hour,
    /// minute, signal (0 or 1).
    /// </summary>
    public class WatchSettingForALMData : IWatchSetting
    {
        private const int ALARM_COUNT = 5;

        private const int BYTES_PER_ALARM = 4;

        private readonly AlarmInfo[] mAlarms = new AlarmInfo[ALARM_COUNT];

        public WatchConstants.GattTarget Target => WatchConstants.GattTarget.ALARM;

        public int Index => -1;

        public WatchSettingForALMData()
        {
            for (int i = 0; i < ALARM_COUNT; i++)
            {
                mAlarms[i] = new AlarmInfo();
            }
        }

        /// <summary>
        /// Needs at least 20 bytes; a shorter array throws IndexOutOfRangeException. Any nonzero
        /// signal byte reads as on.
        /// </summary>
        public WatchSettingForALMData(byte[] aValue)
        {
            for (int i = 0; i < ALARM_COUNT; i++)
            {
                int at = i * BYTES_PER_ALARM;
                mAlarms[i] = new AlarmInfo
                {
                    AlarmCondition = (AlarmCondition)aValue[at],
                    Hour = aValue[at + 1],
                    Minute = aValue[at + 2],
                    Signal = aValue[at + 3] != 0,
                };
            }
        }

        /// <summary>The alarm numbered aNo (1 to 5); changes to it change this data.</summary>
        public AlarmInfo GetAlarmInfo(uint aNo)
        {
            // The number is unsigned, so 0 wraps to a huge index and, like 6, throws
            // IndexOutOfRangeException.
            return mAlarms[aNo - 1];
        }

        public void SetAlarmInfo(uint aNo, AlarmInfo aAlarmInfo)
        {
            // Replaces the stored object, so an AlarmInfo fetched earlier no longer changes this
            // data.
            mAlarms[aNo - 1] = aAlarmInfo;
        }

        public byte[] ToBytes()
        {
            byte[] value = new byte[ALARM_COUNT * BYTES_PER_ALARM];
            for (int i = 0; i < ALARM_COUNT; i++)
            {
                int at = i * BYTES_PER_ALARM;
                value[at] = (byte)mAlarms[i].AlarmCondition;
                value[at + 1] = (byte)mAlarms[i].Hour;
                value[at + 2] = (byte)mAlarms[i].Minute;
                value[at + 3] = (byte)(mAlarms[i].Signal ? 1 : 0);
            }
            return value;
        }
    }
}
