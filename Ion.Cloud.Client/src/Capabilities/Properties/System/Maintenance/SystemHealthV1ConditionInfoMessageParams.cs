namespace Ion.Cloud.Client.Capabilities.Properties.System.Maintenance;

/// <summary>
/// SystemHealthV1ConditionInfoMessageParams class.
/// </summary>
public class SystemHealthV1ConditionInfoMessageParams : EmptyMessageParameters
{
}
