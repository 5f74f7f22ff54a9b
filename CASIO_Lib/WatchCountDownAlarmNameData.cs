/*
 * Encodes and decodes one countdown alarm's name as the watch stores it: a number byte followed by
 * the name in UTF-8. The value is kept under the CountDownAlarmNameData target, at the index equal
 * to the number.
 */
using System;
using System.Text;

namespace CASIO_Lib
{
    /// <summary>
    /// The name of one countdown alarm, kept at the index of its number. Bytes: [0] number, then
    /// the name in UTF-8.
    /// </summary>
    public class WatchCountDownAlarmNameData : IWatchSetting
    {
        public int CountDownAlarmNo { get; }

        public string CountDownAlarmName { get; set; }

        public WatchConstants.GattTarget Target => WatchConstants.GattTarget.CountDownAlarmNameData;

        public int Index => CountDownAlarmNo;

        public WatchCountDownAlarmNameData(int aCountDownAlarmNo)
        {
            CountDownAlarmNo = aCountDownAlarmNo;
            CountDownAlarmName = string.Empty;
        }

        public WatchCountDownAlarmNameData(byte[] aValue)
        {
            CountDownAlarmNo = aValue[0];
            // Everything after the first byte is the name, so a one-byte value gives an empty
            // name.
            CountDownAlarmName = Encoding.UTF8.GetString(aValue, 1, aValue.Length - 1);
        }

        public byte[] ToBytes()
        {
            byte[] name = Encoding.UTF8.GetBytes(CountDownAlarmName ?? string.Empty);
            byte[] value = new byte[name.Length + 1];
            // The number is cut to one byte, so 256 would be written as 0. For example, number 3
            // with name "Run" gives four bytes: 3 followed by the three letters.
            value[0] = (byte)CountDownAlarmNo;
            name.CopyTo(value, 1);
            return value;
        }
    }
}
