/*
 * One display output entry, kept in SystemDisplayV1Reported.Displays with its connection flag.
 */
namespace Ion.Cloud.Client.Capabilities.Properties.System;

public sealed class SystemDisplayV1Display
{
    public bool Connected { get; set; }
    public string DisplayOutputId { get; set; } = "";
}
