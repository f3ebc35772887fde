/*
 * Lowercase string constants naming network connection types, including unknown.
 */
namespace Ion.Cloud.Client.Capabilities.Properties.System;

public sealed class SystemNetworkConnTypeV1
{
    public const string Unknown = "unknown";

    public const string Ethernet = "ethernet";

    public const string Wifi = "wifi";

    public const string Cellular = "cellular";
}
