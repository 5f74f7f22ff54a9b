namespace CASIO_Lib
{
    /// <summary>A stopwatch log in the format of <see cref="WatchDataForSplit"/>.</summary>
    public class WatchDataForSplitSingleRecord : WatchDataForSplit
    {
        public WatchDataForSplitSingleRecord(byte[] aValue) : base(aValue)
        {
        }
    }
}
