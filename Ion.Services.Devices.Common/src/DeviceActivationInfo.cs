/*
 * Plain data record pairing a device's string cloud id and int id with its active flag and HTTP
 * and HTTPS ports.
 */
namespace Ion.Services.Devices.Common
{
#region Using Directives

using Ion.BranoZo.Client;

#endregion Using Directives

public class DeviceActivationInfo
{
#region Public Fields

    public string CloudDeviceId;
    public int DeviceId;
    public bool IsActive;
    public int HttpPort;
    public int HttpsPort;

#endregion Public Fields
}
}
