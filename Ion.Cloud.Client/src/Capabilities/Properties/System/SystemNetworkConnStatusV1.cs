/*
 * Lowercase string constants for connection status; the verbatim @ prefix on two of them changes
 * nothing.
 */
namespace Ion.Cloud.Client.Capabilities.Properties.System;

public sealed class SystemNetworkConnStatusV1
{
    public const string Disconnected = "disconnected";

    public const string Connected = "connected";

    public const string Local = @"local";

    public const string Internet = @"internet";
}
