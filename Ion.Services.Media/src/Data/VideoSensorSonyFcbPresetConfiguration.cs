/*
 * Builds this preset configuration from its XML data through the base constructor alone, since the
 * empty-root check beside it has no body.
 */
using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.Media.Data
{
    [XmlDataProvider("VideoSensorSonyFcbPresetConfiguration.xml", "configuration.xsd")]
    public class VideoSensorSonyFcbPresetConfiguration : Configuration
    {
        public VideoSensorSonyFcbPresetConfiguration(ConfigurationCreateInfo info) : base(info)
        {
            if (!info.RootNode.HasElements){}
        }
    }
}
