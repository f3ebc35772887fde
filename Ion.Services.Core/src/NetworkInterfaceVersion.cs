/*
 * IP version choice: IPv4 only, IPv6 only, or both.
 */
namespace Ion.Services.Core;

public enum NetworkInterfaceVersion
{
    v4,
    v6,
    dual
}
