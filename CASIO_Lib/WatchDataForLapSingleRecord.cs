namespace CASIO_Lib
{
    /// <summary>A stopwatch log in the format of <see cref="WatchDataForSplit"/>.</summary>
    public class WatchDataForLapSingleRecord : WatchDataForSplit
    {
        public WatchDataForLapSingleRecord(byte[] aValue) : base(aValue)
        {
        }
    }
}
