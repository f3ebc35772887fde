/*
 * NTP server source: set manually or taken from DHCP.
 */
namespace Ion.Services.Core;

public enum NtpServerMode
{
    manual,
    fromdhcp
}
