/*
 * Holds one alarm's hour, minute, repeat condition and signal flag as plain settable values,
 * without range checks.
 */
namespace CASIO_Lib
{
    /// <summary>One alarm of <see cref="WatchSettingForALMData"/>.</summary>
    public class AlarmInfo
    {
        public uint Hour { get; set; }

        public uint Minute { get; set; }

        public AlarmCondition AlarmCondition { get; set; }

        public bool Signal { get; set; }
    }
}
