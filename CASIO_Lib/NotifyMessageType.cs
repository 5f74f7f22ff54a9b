namespace CASIO_Lib
{
    /// <summary>How a notification is given.</summary>
    public enum NotifyMessageType
    {
        NT_NORMAL_MODE,
        NT_SOUND_ONLY_MODE,
    }
}
