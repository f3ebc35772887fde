namespace Ion.Services.Ports.Common
{
    /// <summary>
    /// Controller operating modes that can be passed to ICanBus.SetMode.
    /// </summary>
    public enum CanBusMode
    {
        Normal,
        Sleep,
        Loopback,
        ListenOnly,
        Configuration,

        // Other spellings callers use for the members above.
        NORMAL = Normal,
        SLEEP = Sleep,
        LOOPBACK = Loopback,
        LISTENONLY = ListenOnly,
        CONFIGURATION = Configuration,
    }
}
