/*
 * Converts the stopwatch target between properties and an 18-byte block: set type, goal beep flag,
 * the target time as an eight-byte integer and the distance as an eight-byte double. ToBytes
 * writes at the same offsets the byte constructor reads.
 */
using System;

namespace CASIO_Lib
{
    /// <summary>
    /// The stopwatch target. Bytes: [0] set type, [1] goal beep (0 or 1), [2..9] target time in
    /// milliseconds, [10..17] distance (a double), both little endian.
    /// </summary>
    public class WatchSettingForSTWTargetLastTimeData : IWatchSetting
    {
        private const int LENGTH = 18;

        public STWTargetLastTimeSetType STWTargetLastTimeSetType { get; set; }

        public long TargetTimeInMills { get; set; }

        public double Distance { get; set; }

        public bool IsEnableBeepForGoal { get; set; }

        public WatchConstants.GattTarget Target => WatchConstants.GattTarget.STWSETTING;

        public int Index => -1;

        public WatchSettingForSTWTargetLastTimeData()
        {
        }

        /// <summary>
        /// Needs at least 18 bytes; any nonzero second byte turns the beep on.
        /// </summary>
        public WatchSettingForSTWTargetLastTimeData(byte[] aValue)
        {
            STWTargetLastTimeSetType = (STWTargetLastTimeSetType)aValue[0];
            IsEnableBeepForGoal = aValue[1] != 0;
            TargetTimeInMills = BitConverter.ToInt64(aValue, 2);
            Distance = BitConverter.ToDouble(aValue, 10);
        }

        public byte[] ToBytes()
        {
            byte[] value = new byte[LENGTH];
            value[0] = (byte)STWTargetLastTimeSetType;
            value[1] = (byte)(IsEnableBeepForGoal ? 1 : 0);
            // A target of 1 minute 30 seconds is 90000 here, written as a full 64-bit value.
            BitConverter.GetBytes(TargetTimeInMills).CopyTo(value, 2);
            BitConverter.GetBytes(Distance).CopyTo(value, 10);
            return value;
        }
    }
}
