/*
 * Holds three strings, each empty by default: an error level, its details and a configuration
 * template id.
 */
namespace Ion.Cloud.Client.Messages.Alerts
{
    public class DeviceConfigurationTemplatesAlert
    {
        public string ErrorLevel { get; set; }= "";
        public string ErrorDetails { get; set; }= "";
        public string ConfigurationTemplateId { get; set; }= "";
    }
}
