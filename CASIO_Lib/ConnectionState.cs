namespace CASIO_Lib.Native
{
    /// <summary>State of the link to a watch.</summary>
    public enum ConnectionState
    {
        DISCONNECTED,
        CONNECTING,
        CONNECTED,
        NotActive,
    }
}
