namespace CASIO_Lib
{
    /// <summary>What the stopwatch target compares with.</summary>
    public enum STWTargetLastTimeSetType
    {
        None,
        TargetTime,
        FastestLap,
        LastLap,
    }
}
