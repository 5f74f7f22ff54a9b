namespace CASIO_Lib
{
    /// <summary>Data the library pushes to the watch, and display items.</summary>
    public enum AirData
    {
        WatchRom,
        MapRom,
        SonyFirm,
        CasioFirm,
        TimeZoneRom,
        AltitudeData,
        HPA,
        MMHG,
        INHG,
        COIN,
    }
}
