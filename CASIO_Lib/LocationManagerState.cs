namespace CASIO_Lib
{
    /// <summary>State of the phone's location service.</summary>
    public enum LocationManagerState
    {
        ON,
        OFF,
    }
}
