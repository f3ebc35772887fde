namespace Ion.Cloud.Client.Capabilities.Properties.System.SystemNetworkWifiV1;

/// <summary>
/// One Wi-Fi interface as reported to the cloud.
/// </summary>
public class SystemNetworkWifiV1Device
{
    public string Id { get; set; } = string.Empty;

    public bool Enabled { get; set; }

    /// <summary>
    /// One of the SystemNetworkConnStatusV1 values.
    /// </summary>
    public string ConnStatus { get; set; } = SystemNetworkConnStatusV1.Disconnected;

    public string MacAddress { get; set; } = string.Empty;

    /// <summary>
    /// "enabled" or "disabled".
    /// </summary>
    public string Dhcp { get; set; } = string.Empty;

    public string IpAddress { get; set; } = string.Empty;

    public string Subnet { get; set; } = string.Empty;

    public int SignalStrength { get; set; }
}
