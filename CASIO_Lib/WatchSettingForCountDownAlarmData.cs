/*
 * Converts one countdown alarm between properties and a 9-byte block: number, set type, a flag
 * byte with five switches, a two-byte start year and one byte each for month, day, hour and
 * minute. Index returns the alarm number, which is also written in byte 0.
 */
using System;

namespace CASIO_Lib
{
    /// <summary>
    /// One countdown alarm, kept at the index of its number. Bytes: [0] number, [1] set type,
    /// [2] flags (bit0 on, bit1 every day, bit2 every month, bit3 every year, bit4 signal),
    /// [3..4] start year (little endian), [5] month, [6] day, [7] hour, [8] minute.
    /// </summary>
    public class WatchSettingForCountDownAlarmData : IWatchSetting
    {
        private const int LENGTH = 9;

        public int CountDownAlarmNo { get; }

        public CountDownAlarmSetType CountDownAlarmSetType { get; set; }

        public bool IsCountDownAlarmOn { get; set; }

        public bool IsRepeatEveryDay { get; set; }

        public bool IsRepeatEveryMonth { get; set; }

        public bool IsRepeatEveryYear { get; set; }

        public bool IsSetSignal { get; set; }

        public int StartYear { get; set; }

        public int StartMonth { get; set; }

        public int StartDay { get; set; }

        public int StartHour { get; set; }

        public int StartMinute { get; set; }

        public WatchConstants.GattTarget Target => WatchConstants.GattTarget.CountDownAlarmSettingData;

        public int Index => CountDownAlarmNo;

        /// <summary>
        /// A new alarm starts on 1 January 2000 at 00:00 with every switch off, so the date fields
        /// form a real date before any are set.
        /// </summary>
        public WatchSettingForCountDownAlarmData(int aCountDownAlarmNo)
        {
            CountDownAlarmNo = aCountDownAlarmNo;
            StartYear = 2000;
            StartMonth = 1;
            StartDay = 1;
        }

        public WatchSettingForCountDownAlarmData(byte[] aValue)
        {
            // Needs at least 9 bytes; a shorter array throws.
            CountDownAlarmNo = aValue[0];
            CountDownAlarmSetType = (CountDownAlarmSetType)aValue[1];
            IsCountDownAlarmOn = (aValue[2] & 0x01) != 0;
            IsRepeatEveryDay = (aValue[2] & 0x02) != 0;
            IsRepeatEveryMonth = (aValue[2] & 0x04) != 0;
            IsRepeatEveryYear = (aValue[2] & 0x08) != 0;
            IsSetSignal = (aValue[2] & 0x10) != 0;
            StartYear = BitConverter.ToUInt16(aValue, 3);
            StartMonth = aValue[5];
            StartDay = aValue[6];
            StartHour = aValue[7];
            StartMinute = aValue[8];
        }

        public byte[] ToBytes()
        {
            byte[] value = new byte[LENGTH];
            // The number, type and date fields keep only their low byte.
            value[0] = (byte)CountDownAlarmNo;
            value[1] = (byte)CountDownAlarmSetType;
            // For example on, repeating every year and with signal gives 0x01 | 0x08 | 0x10 =
            // 0x19.
            value[2] = (byte)((IsCountDownAlarmOn ? 0x01 : 0) | (IsRepeatEveryDay ? 0x02 : 0)
                | (IsRepeatEveryMonth ? 0x04 : 0) | (IsRepeatEveryYear ? 0x08 : 0) | (IsSetSignal ? 0x10 : 0));
            // The year goes through ushort, so 2024 becomes the bytes 0xE8 0x07 on a little-endian
            // machine.
            BitConverter.GetBytes((ushort)StartYear).CopyTo(value, 3);
            value[5] = (byte)StartMonth;
            value[6] = (byte)StartDay;
            value[7] = (byte)StartHour;
            value[8] = (byte)StartMinute;
            return value;
        }
    }
}
