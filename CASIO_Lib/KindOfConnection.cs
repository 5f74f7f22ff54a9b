/*
 * Lists why a watch link was made: standby, pairing, part-time, setting-mode, always, confirmed,
 * or demo.
 */
namespace CASIO_Lib.Native
{
    /// <summary>Why a watch connected.</summary>
    public enum KindOfConnection
    {
        STANDBY,
        FIRSTPAIRING,
        ADDITIONALPAIRING,
        PARTTIME_POLLING,
        PARTTIME_AIRDATA,
        PARTTIME_ASTFIND,
        SETTINGMODE_POLLING,
        SETTINGMODE_AIRDATA,
        SETTINGMODE_ASTFIND,
        ALWAYS_AIRDATA,
        CONFIRMED,
        CONFIRMED_POLLING,
        CONFIRMED_AIRDATA,
        Demo,
    }
}
