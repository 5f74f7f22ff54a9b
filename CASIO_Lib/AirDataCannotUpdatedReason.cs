namespace CASIO_Lib
{
    /// <summary>Why air data could not be updated.</summary>
    public enum AirDataCannotUpdatedReason
    {
        CannotCheckForUpdate,
        NotEnoughBatteryLevel,
        NotEnoughTempOrBatteryLevel,
    }
}
