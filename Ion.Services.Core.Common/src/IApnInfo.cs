/*
 * Read-only APN settings; Mcc is an int while Mnc is a string, as in ICarrierInfo.
 */
namespace Ion.Services.Core.Common
{
    public interface IApnInfo 
    {
        string Name { get; }
        string Apn { get; }
        string Proxy { get; }
        ushort Port { get; }
        string Username { get; }
        string Password {get; }
        int Mcc {get; }
        string Mnc {get; }
    }
}
