namespace CASIO_Lib
{
    /// <summary>Data the watch sends in bulk.</summary>
    public enum WatchData
    {
        StopWatch,
    }
}
