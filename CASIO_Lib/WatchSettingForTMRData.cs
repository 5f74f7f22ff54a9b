/*
 * Converts the timer's hours, minutes and seconds to and from three bytes, one each in that order.
 */
namespace CASIO_Lib
{
    /// <summary>The watch's timer. Bytes: hour, minute, second.</summary>
    public class WatchSettingForTMRData : IWatchSetting
    {
        public uint Hour { get; set; }

        public uint Minute { get; set; }

        public uint Second { get; set; }

        public WatchConstants.GattTarget Target => WatchConstants.GattTarget.TARGET_TIMER_SETTING;

        public int Index => -1;

        public WatchSettingForTMRData()
        {
        }

        public WatchSettingForTMRData(byte[] aValue)
        {
            Hour = aValue[0];
            Minute = aValue[1];
            Second = aValue[2];
        }

        public byte[] ToBytes()
        {
            // Each value keeps only its low byte, so 256 seconds would be written as 0.
            return new byte[] { (byte)Hour, (byte)Minute, (byte)Second };
        }
    }
}
