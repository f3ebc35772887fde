/*
 * A plain data item in the desired template list: an id, an etag and a URI, each empty by default.
 */
namespace Ion.Cloud.Client.Capabilities.Properties.Device
{
    public sealed class DeviceConfigurationTemplatesV1DesiredItem
    {
        public string Id { get; set; } = "";

        public string Etag { get; set; } = "";

        public string Uri { get; set; } = "";
    }
}
