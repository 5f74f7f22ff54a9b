namespace CASIO_Lib
{
    /// <summary>State of an alarm.</summary>
    public enum AlarmCondition
    {
        OFF,
        Once,
        Daily,
    }
}
