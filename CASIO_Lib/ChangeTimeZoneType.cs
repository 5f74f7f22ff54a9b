namespace CASIO_Lib
{
    /// <summary>What changed in the phone's time zone.</summary>
    public enum ChangeTimeZoneType
    {
        ChangeCity,
        ChangeDST,
        OffsetUTCTime,
    }
}
