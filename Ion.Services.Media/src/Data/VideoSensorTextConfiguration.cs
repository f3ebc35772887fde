/*
 * Builds the sensor text configuration from its XML data through the base constructor only, since
 * its root-element check has no body.
 */
using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.Media.Data
{
    [XmlDataProvider("VideoSensorTextConfiguration.xml", "configuration.xsd")]
    public class VideoSensorTextConfiguration : Configuration
    {
        public VideoSensorTextConfiguration(ConfigurationCreateInfo info) : base(info)
        {
            if (!info.RootNode.HasElements){}
        }
    }
}
