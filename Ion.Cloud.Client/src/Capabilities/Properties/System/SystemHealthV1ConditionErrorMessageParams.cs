/*
 * Parameter type for error condition messages, adding nothing to EmptyMessageParameters.
 */
namespace Ion.Cloud.Client.Capabilities.Properties.System;

public class SystemHealthV1ConditionErrorMessageParams : EmptyMessageParameters
{
}
