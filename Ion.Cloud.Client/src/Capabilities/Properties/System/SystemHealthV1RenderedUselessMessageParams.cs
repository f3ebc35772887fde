using Ion.Cloud.Client.Capabilities;

namespace Ion.Cloud.Client.Capabilities.Properties.System;

/// <summary>
/// Rendered useless message parameters.
/// </summary>
public class SystemHealthV1RenderedUselessMessageParams : EmptyMessageParameters
{
}
