namespace CASIO_Lib
{
    /// <summary>A stopwatch log in the format of <see cref="WatchDataForSplit"/>.</summary>
    public class WatchDataForLapMultiRecord : WatchDataForSplit
    {
        public WatchDataForLapMultiRecord(byte[] aValue) : base(aValue)
        {
        }
    }
}
