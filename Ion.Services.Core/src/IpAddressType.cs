/*
 * Address assignment kinds; the @ prefix marks dynamic as an identifier, not the keyword.
 */
namespace Ion.Services.Core;

public enum IpAddressType
{
    @dynamic,
    staticip,
    apipa
}
