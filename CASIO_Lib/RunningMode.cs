namespace CASIO_Lib
{
    /// <summary>Whether the library talks to a real watch or to the demo watch.</summary>
    public enum RunningMode
    {
        NORMAL_MODE,
        DEMO_MODE,
    }
}
