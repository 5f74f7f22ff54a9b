namespace CASIO_Lib.Native
{
    /// <summary>Result of a time write to the watch.</summary>
    public enum CurrentTimeStateUpdatedResult
    {
        Success,
        Failure,
    }
}
