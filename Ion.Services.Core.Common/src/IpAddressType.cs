/*
 * IP address assignment modes with explicit values 0, 1 and 2.
 */
namespace Ion.Services.Core.Common
{
    public enum IpAddressType
    {
        dynamic = 0,
        staticip = 1,
        apipa = 2
    }
}
