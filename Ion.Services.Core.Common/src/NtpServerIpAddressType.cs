/*
 * NTP server given as address or hostname; ipaddress, value 0, is the default.
 */
namespace Ion.Services.Core.Common
{
    public enum NtpServerIpAddressType
    {
        ipaddress,
        hostname
    }
}
