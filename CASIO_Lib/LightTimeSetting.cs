namespace CASIO_Lib
{
    /// <summary>How long the light stays on.</summary>
    public enum LightTimeSetting
    {
        Time_1_5sec,
        Time_3sec,
    }
}
