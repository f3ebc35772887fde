using Ion.Cloud.Client.Capabilities;

namespace Ion.Cloud.Client.Capabilities.Properties.System;

/// <summary>
/// Condition critical message parameters.
/// </summary>
public class SystemHealthV1ConditionCriticalMessageParams : EmptyMessageParameters
{
}
