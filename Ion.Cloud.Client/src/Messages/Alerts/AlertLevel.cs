/*
 * Alert severities in rising order, which alert constructors rely on when clamping levels.
 */
namespace Ion.Cloud.Client.Messages.Alerts
{
    public enum AlertLevel
    {
        Info,
        Warning,
        Error,
        Critical
    }
}
