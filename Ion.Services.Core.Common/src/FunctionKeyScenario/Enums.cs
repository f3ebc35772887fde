/*
 * Function-key trigger options: key matching, when the action runs, and when haptic feedback
 * fires.
 */
namespace Ion.Services.Core.Common.FunctionKeyScenario
{
    public enum FKKeyMatchType
    {
        AnySinglePress,
        ExactPress
    }

    public enum FKTriggerRunMode
    {
        OnRelease,
        Instantaneous
    }

    public enum FKHapticTriggerMode
    {
        None,
        OnReady,
        OnRun
    }
}
