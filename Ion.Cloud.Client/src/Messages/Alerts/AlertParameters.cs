/*
 * Declares a parameter class that has no members of its own.
 */
namespace Ion.Cloud.Client.Messages.Alerts
{
    public class AlertParameters
    {
    }
}
