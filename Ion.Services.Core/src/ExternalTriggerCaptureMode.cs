/*
 * Two capture modes for external triggers: synchronized (zero) or individual.
 */
namespace Ion.Services.Core
{
    public enum ExternalTriggerCaptureMode
    {
        Synchronized = 0,
        Individual = 1,
    }
}
