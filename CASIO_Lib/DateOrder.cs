namespace CASIO_Lib
{
    /// <summary>
    /// Order of the date on the watch display. The pages index their label lists by the value:
    /// a watch showing the year uses YMD to DMY (0 to 3), the others MonthDay and DayMonth (0, 1).
    /// </summary>
    public enum DateOrder
    {
        MonthDay = 0,
        DayMonth = 1,
        YMD = 0,
        YDM = 1,
        MDY = 2,
        DMY = 3,
    }
}
