using System;
using System.Collections.Generic;

namespace CASIO_Lib
{
    /// <summary>
    /// The steps each hand is to move to put it back on its home position.
    /// Bytes: per hand, the hand type (1 byte) and the signed steps (2 bytes, little endian).
    /// </summary>
    public class WatchSettingForHandSet : IWatchSetting
    {
        public Dictionary<HandType, int> Steps { get; }

        public WatchConstants.GattTarget Target => WatchConstants.GattTarget.HAND_SET;

        public int Index => -1;

        public WatchSettingForHandSet(Dictionary<HandType, int> aSteps)
        {
            Steps = aSteps;
        }

        public WatchSettingForHandSet(byte[] aValue)
        {
            Steps = new Dictionary<HandType, int>();
            for (int i = 0; i + 2 < aValue.Length; i += 3)
            {
                Steps[(HandType)aValue[i]] = BitConverter.ToInt16(aValue, i + 1);
            }
        }

        public byte[] ToBytes()
        {
            var value = new List<byte>();
            foreach (var step in Steps)
            {
                value.Add((byte)step.Key);
                value.AddRange(BitConverter.GetBytes((short)step.Value));
            }
            return value.ToArray();
        }
    }
}
