using System;

namespace CASIO_Lib.Native
{
    /// <summary>
    /// One part of a kind's air data as written to the watch (AIR_DATA, (int)AirData). Bytes:
    /// [0..3] the data's version, [4..7] its whole length, [8..11] where the part starts in it
    /// (little endian), then the part's bytes.
    /// </summary>
    public static class AirDataPart
    {
        public const int HEADER = 12;

        public static byte[] ToBytes(int aVersion, byte[] aData, int aOffset, int aCount)
        {
            byte[] value = new byte[HEADER + aCount];
            BitConverter.GetBytes(aVersion).CopyTo(value, 0);
            BitConverter.GetBytes(aData.Length).CopyTo(value, 4);
            BitConverter.GetBytes(aOffset).CopyTo(value, 8);
            Array.Copy(aData, aOffset, value, HEADER, aCount);
            return value;
        }
    }
}
