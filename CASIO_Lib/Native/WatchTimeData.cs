using System;

namespace CASIO_Lib.Native
{
    /// <summary>
    /// The watch's time state (the CHECK_TIME characteristic). Bytes: [0..7] UTC time in ms since
    /// 1970 (little endian), [8..9] offset of the home time from UTC in minutes.
    /// </summary>
    public static class WatchTimeData
    {
        public static byte[] ToBytes(DateTimeOffset aTime)
        {
            byte[] value = new byte[10];
            BitConverter.GetBytes(aTime.ToUnixTimeMilliseconds()).CopyTo(value, 0);
            BitConverter.GetBytes((short)aTime.Offset.TotalMinutes).CopyTo(value, 8);
            return value;
        }

        public static DateTimeOffset FromBytes(byte[] aValue)
        {
            var offset = TimeSpan.FromMinutes(BitConverter.ToInt16(aValue, 8));
            return DateTimeOffset.FromUnixTimeMilliseconds(BitConverter.ToInt64(aValue, 0)).ToOffset(offset);
        }
    }
}
