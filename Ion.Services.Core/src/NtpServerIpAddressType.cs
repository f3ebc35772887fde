/*
 * Whether an NTP server is given as an IP address or a hostname.
 */
namespace Ion.Services.Core;

public enum NtpServerIpAddressType
{
    ipaddress,
    hostname
}
