namespace CASIO_Lib
{
    /// <summary>State of the phone's Bluetooth adapter.</summary>
    public enum BLEManagerState
    {
        POWERED_ON,
        POWERED_OFF,
        UNAUTHORIZED,
    }
}
