namespace Ion.Services.Media
{
    /// <summary>
    /// Bounds of an IP port number.
    /// </summary>
    public enum IPPort
    {
        IP_PORT_MIN = 1,
        IP_PORT_MAX = 65535
    }
}
