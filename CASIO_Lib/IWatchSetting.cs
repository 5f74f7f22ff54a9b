namespace CASIO_Lib
{
    /// <summary>
    /// Settings data that a watch keeps in one characteristic: where it is kept and the bytes
    /// written there. The bytes decode again with the type's (byte[]) constructor.
    /// </summary>
    public interface IWatchSetting
    {
        WatchConstants.GattTarget Target { get; }

        /// <summary>The index of the characteristic, or -1 when the target has only one.</summary>
        int Index { get; }

        byte[] ToBytes();
    }
}
