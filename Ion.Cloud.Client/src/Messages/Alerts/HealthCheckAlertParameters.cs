/*
 * Parameters for a health check alert, carrying only an error level that is empty by default.
 */
namespace Ion.Cloud.Client.Messages.Alerts
{
    public class HealthCheckAlertParameters
    {
        public string ErrorLevel { get; set; } = "";
    }
}
