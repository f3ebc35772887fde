/*
 * Parameter type for the health warning message, inheriting EmptyMessageParameters unchanged.
 */
namespace Ion.Cloud.Client.Capabilities.Properties.System;

public class SystemHealthV1ConditionWarningMessageParams : EmptyMessageParameters
{
}
