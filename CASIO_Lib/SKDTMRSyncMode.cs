namespace CASIO_Lib
{
    /// <summary>How often the schedule timer is synchronised.</summary>
    public enum SKDTMRSyncMode
    {
        FIVE_MINUTES,
        ONE_HOUR,
        MANUAL,
    }
}
