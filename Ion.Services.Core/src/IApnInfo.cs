/*
 * Read-only APN settings; Mnc is a string, unlike the int Mcc, so its leading zeros are kept.
 */
namespace Ion.Services.Core
{
    public interface IApnInfo
    {
        string Name { get; }
        string Apn { get; }
        string Proxy { get; }
        ushort Port { get; }
        string Username { get; }
        string Password { get; }
        int Mcc { get; }
        string Mnc { get; }
    }
}
