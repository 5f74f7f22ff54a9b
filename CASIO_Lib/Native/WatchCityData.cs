using System;

namespace CASIO_Lib.Native
{
    /// <summary>
    /// Home and world city of the watch (the WT characteristic). Bytes: [0..1] home city number,
    /// [2] its DST setting, [3..4] world city number, [5] its DST setting.
    /// </summary>
    public class WatchCityData
    {
        public uint HTCityNo { get; set; }

        public CityConstants.DstSetting HTDstSetting { get; set; }

        public uint WTCityNo { get; set; }

        public CityConstants.DstSetting WTDstSetting { get; set; }

        public WatchCityData()
        {
        }

        public WatchCityData(byte[] aValue)
        {
            HTCityNo = BitConverter.ToUInt16(aValue, 0);
            HTDstSetting = (CityConstants.DstSetting)aValue[2];
            WTCityNo = BitConverter.ToUInt16(aValue, 3);
            WTDstSetting = (CityConstants.DstSetting)aValue[5];
        }

        public byte[] ToBytes()
        {
            byte[] value = new byte[6];
            BitConverter.GetBytes((ushort)HTCityNo).CopyTo(value, 0);
            value[2] = (byte)HTDstSetting;
            BitConverter.GetBytes((ushort)WTCityNo).CopyTo(value, 3);
            value[5] = (byte)WTDstSetting;
            return value;
        }
    }
}
