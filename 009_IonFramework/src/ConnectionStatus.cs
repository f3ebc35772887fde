namespace Ion.Framework
{
    public enum ConnectionStatus
    {
        Unknown = 0,
        NotStarted,
        Starting,
        Connected,
        ConnectionError,
        ServerError,
        NotSupported,
        Unauthorized,
        ConnectionClosed,
        ProtocolError,
        InitializationError,
        StreamingError,
        PartialSync
    }
}
