/*
 * Desired state of the positioning property; the cloud sets only its reporting frequency, 900
 * seconds by default.
 */
using System.Text.Json.Serialization;

namespace Ion.Cloud.Client.Capabilities.Properties.System;

public sealed class SystemPositioningV1Desired
    : BaseDesiredProperty<SystemPositioningV1Desired>
{
    /// <summary>
    /// JsonInclude lets deserialization set Frequency despite its internal setter.
    /// </summary>
    [JsonInclude]
    public override int Frequency { get; internal set; } = 900;
}
