namespace CASIO_Lib
{
    /// <summary>Kind of a countdown alarm.</summary>
    public enum CountDownAlarmSetType
    {
        OneTimeAlarm,
        DailyAlarm,
        ScheduleAlarm,
    }
}
