/*
 * Two capture modes; Synchronized is 0, so it is the default.
 */
namespace Ion.Services.Core.Common
{
    public enum ExternalTriggerCaptureMode
    {
        Synchronized,
        Individual
    }
}
