/*
 * Converts the watch's basic settings between properties and an 11-byte block: byte 0 packs five
 * switches as bits, bytes 1 to 5 hold one enum each, bytes 6 to 9 hold LightTime and byte 10 holds
 * ConnectionTime. The byte constructor reads that layout and ToBytes rebuilds it, so a block that
 * is read, changed and written keeps the same shape.
 */
using System;

namespace CASIO_Lib
{
    /// <summary>
    /// Basic settings of the watch. Bytes: [0] flags (bit0 24-hour, bit1 auto light, bit2 schedule
    /// timer), [1] date order, [2] week language, [3] light time setting, [4] schedule timer sync
    /// mode, [5] schedule timer notification, [6..9] light time (little endian).
    /// </summary>
    public class WatchSettingForBasicData : IWatchSetting
    {
        private const int LENGTH = 11;

        public bool IsSet24H { get; set; }

        public DateOrder DateOrder { get; set; }

        public WeekLanguage WeekLanguage { get; set; }

        public bool EnabledAutoLight { get; set; }

        public LightTimeSetting LightTimeSetting { get; set; }

        public uint LightTime { get; set; }

        public bool SKDTMR { get; set; }

        public SKDTMRSyncMode SKDTMRSyncMode { get; set; }

        public SKDTMRNotification SKDTMRNotification { get; set; }

        public bool EnabledOperationSound { get; set; }

        public bool EnabledPowerSaving { get; set; }

        /// <summary>Minutes the watch stays connected before it disconnects by itself.</summary>
        public uint ConnectionTime { get; set; }

        public WatchConstants.GattTarget Target => WatchConstants.GattTarget.GATT_TIME_12_24;

        public int Index => -1;

        public WatchSettingForBasicData()
        {
        }

        public WatchSettingForBasicData(byte[] aValue)
        {
            // Bits 3 and 4, beyond those in the summary, carry the operation sound and power
            // saving switches.
            IsSet24H = (aValue[0] & 0x01) != 0;
            EnabledAutoLight = (aValue[0] & 0x02) != 0;
            SKDTMR = (aValue[0] & 0x04) != 0;
            EnabledOperationSound = (aValue[0] & 0x08) != 0;
            EnabledPowerSaving = (aValue[0] & 0x10) != 0;
            DateOrder = (DateOrder)aValue[1];
            WeekLanguage = (WeekLanguage)aValue[2];
            LightTimeSetting = (LightTimeSetting)aValue[3];
            SKDTMRSyncMode = (SKDTMRSyncMode)aValue[4];
            SKDTMRNotification = (SKDTMRNotification)aValue[5];
            LightTime = BitConverter.ToUInt32(aValue, 6);
            // A 10-byte block has no connection time and gives 0; fewer than 10 bytes throw.
            ConnectionTime = aValue.Length > 10 ? aValue[10] : 0u;
        }

        public byte[] ToBytes()
        {
            // Always 11 bytes, even when the block was read from 10.
            byte[] value = new byte[LENGTH];
            // For example 24-hour and schedule timer on, the rest off, give 0x01 | 0x04 = 0x05.
            value[0] = (byte)((IsSet24H ? 0x01 : 0) | (EnabledAutoLight ? 0x02 : 0) | (SKDTMR ? 0x04 : 0) | (EnabledOperationSound ? 0x08 : 0) | (EnabledPowerSaving ? 0x10 : 0));
            value[1] = (byte)DateOrder;
            value[2] = (byte)WeekLanguage;
            value[3] = (byte)LightTimeSetting;
            value[4] = (byte)SKDTMRSyncMode;
            value[5] = (byte)SKDTMRNotification;
            BitConverter.GetBytes(LightTime).CopyTo(value, 6);
            // Only the low byte is kept: a ConnectionTime of 300 is written as 44.
            value[10] = (byte)ConnectionTime;
            return value;
        }
    }
}
