/*
 * A reported template entry: an id and an etag, both empty by default.
 */
namespace Ion.Cloud.Client.Capabilities.Properties.Device
{
    public sealed class DeviceConfigurationTemplatesV1ReportedItem
    {
        public string Id { get; set; } = "";

        public string Etag { get; set; } = "";
    }
}
