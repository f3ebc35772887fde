/*
 * Builds this preset configuration from its XML data through the base constructor alone; the
 * empty-root check that follows has an empty body and changes nothing.
 */
using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.Media.Data
{
    [XmlDataProvider("VideoSensorHitachiPresetConfiguration.xml", "configuration.xsd")]
    public class VideoSensorHitachiPresetConfiguration : Configuration
    {
        public VideoSensorHitachiPresetConfiguration(ConfigurationCreateInfo info) : base(info)
        {
            if (!info.RootNode.HasElements)
            {
            }
        }
    }
}
