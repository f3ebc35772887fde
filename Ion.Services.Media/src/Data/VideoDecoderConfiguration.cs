/*
 * Sets up the video decoder configuration tied to VideoDecoderConfiguration.xml. When the root
 * node has child elements it guards Starve as background, LowLatency as false and Decoder as H264;
 * an empty root skips all three.
 */
using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.Media.Data
{
    [XmlDataProvider("VideoDecoderConfiguration.xml", "configuration.xsd")]
    public class VideoDecoderConfiguration : Configuration
    {
        public VideoDecoderConfiguration(ConfigurationCreateInfo info)
            : base(info)
        {
            if (info.RootNode.HasElements)
            {
                GenericConfigurationGuard<string>("Starve", "background");
                GenericConfigurationGuard<bool>("LowLatency", false);
                GenericConfigurationGuard<string>("Decoder", "H264");
            }
        }
    }
}
