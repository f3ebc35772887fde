/*
 * Parameters for a firmware update alert: an error level and a firmware URL, both empty by
 * default.
 */
namespace Ion.Cloud.Client.Messages.Alerts
{
    public class FirmwareUpdateAlertParameters
    {
        public string ErrorLevel { get; set; } = "";
        public string FirmwareUrl { get; set; } = "";
    }
}
