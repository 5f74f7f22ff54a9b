namespace CASIO_Lib
{
    /// <summary>
    /// The hands and digital parts of a watch face, the keys of the app's watch views. A view
    /// names the parts it has; a part it does not have is left alone.
    /// </summary>
    public enum HandType
    {
        None,
        Hour12,
        Minute,
        Second,
        Function,
        Hour12Home,
        MinHome,
        NormalFunc,
        SecondHand,
        FunctionHand,
        HomeTimeHour,
        HomeTimeHour12,
        HomeTimeHour24,
        HomeTimeMinute,
        HomeTimeSecond,
        WorldTimeHour,
        WorldTimeHour12,
        WorldTimeMinute,
        WorldTimeSecond,
        WorldTimeAP,
        Date,
        DateWheel,
        Calendar,
        AmPm,
        Hour,
        Hour24,
        Hour12World,
        HomeTimeDigit12,
        HomeTimeDigit24,
        WorldMinute,
        MinWorld,
        Minute1,
        HomeSecond,
        SecHand,
        Second1,
        // Hands named by the hand-adjustment pages only.
        HourN,
        MinN,
        STONE,
        SHORT,
        LONG,
        TRIP,
        FirstPersonalIndicator1_2hands,
        FirstPersonalIndicator2,
        SubDialHand,
        SubSecondHand,
        HandSubSec,
        HandMeasure,
        HandProcess,
    }
}
