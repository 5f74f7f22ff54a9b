namespace CASIO_Lib
{
    /// <summary>Whether the schedule timer notifies.</summary>
    public enum SKDTMRNotification
    {
        DISABLED,
        ENABLED,
    }
}
