using System.Collections.Generic;
using System.Text.Json.Serialization;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Properties.System;

public sealed class SystemHealthV1Property
    : BaseProperty<SystemHealthV1Desired, SystemHealthV1Reported>
{
    public override string PropertyName { get; } = "system.health.v1";
    public override string PropertySectionName { get; } = "SystemHealthV1";
}

public sealed class SystemHealthV1Desired
    : BaseDesiredProperty<SystemHealthV1Desired>
{
    /// <summary>
    /// JsonInclude lets System.Text.Json fill the internal setter from incoming JSON; without it a
    /// desired frequency sent by the service would be skipped.
    /// </summary>
    [JsonInclude]
    public override int Frequency { get; internal set; } = 900;
}

public sealed class SystemHealthV1Reported
    : BaseReportedProperty<SystemHealthV1Reported>
{
    /// <summary>
    /// Matches the desired default: 900 seconds, or 15 minutes.
    /// </summary>
    public override int Frequency { get; set; } = 900;

    /// <summary>
    /// List of messages for unhealthy conditions.
    /// 
    /// Note that most healthy conditions should be an empty list of messages.  However,
    /// for some devices there is an explicit notion of a healthy condition that can be reported
    /// by adding an IContextMessage with an "Info." qualifier.
    /// </summary>
    public List<IContextMessage> Messages { get; private set; } = new();
}
