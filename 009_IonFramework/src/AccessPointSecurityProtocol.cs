namespace Ion.Framework
{
    /// <summary>
    /// Values run in order from Open at 0 to WPA2_TLS at 7.
    /// </summary>
    public enum AccessPointSecurityProtocol
    {
        Open = 0,
        WEP,
        WPA_PSK,
        WPA2_PSK,
        WPA_EAP,
        WPA2_EAP,
        WPA_TLS,
        WPA2_TLS
    }
}
