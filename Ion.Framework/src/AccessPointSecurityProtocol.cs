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
        WPA2_TLS,
        // Members other parts name.
        WPA_WPA2_PSK = 8,
        // Other spellings of the members above, used by other parts (same values).
        None = Open,
        WPA2_Enterprise = WPA2_EAP,
        WPA_Enterprise = WPA_EAP,
        ACCESSPOINT_SECURITY_UNKNOWN = Open,
        WPA = WPA_PSK,
        WPA2 = WPA2_PSK,
        WPA2_Personal = WPA2_PSK,
        WPA_Personal = WPA_PSK,
    }
}
