using Ion.Cloud.Client.Capabilities;

namespace Ion.Cloud.Client.Capabilities.Properties.System;

/// <summary>
/// Full storage error message parameters.
/// </summary>
public class SystemHealthV1StorageFullMessageParams : EmptyMessageParameters
{
}
