/*
 * Sets up the video output configuration tied to VideoOutputConfiguration.xml. Only for a root
 * node with child elements does it guard the connector, format, picture adjustment, background,
 * layout and decoder sequence keys with defaults.
 */
using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.Media.Data
{
    [XmlDataProvider("VideoOutputConfiguration.xml", "configuration.xsd")]
    public class VideoOutputConfiguration : Configuration
    {
        public VideoOutputConfiguration(ConfigurationCreateInfo info)
            : base(info)
        {
            if (info.RootNode.HasElements)
            {
                GenericConfigurationGuard<string>("OutputConnector", "BNC");
                GenericConfigurationGuard<string>("OutputFormat", "NTSC");
                GenericConfigurationGuard<string>("OutputHdFormat", "720p");
                GenericConfigurationGuard<int>("Brightness", 50);
                GenericConfigurationGuard<int>("Contrast", 50);
                GenericConfigurationGuard<int>("Saturation", 50);
                GenericConfigurationGuard<int>("Hue", 0);
                GenericConfigurationGuard<string>("BgColor", "lblue");
                GenericConfigurationGuard<bool>("EnableContrastDivider", false);
                GenericConfigurationGuard<string>("Layout", "1x1");
                // DecoderSequence is guarded as one comma-separated string, 1,2,3,4, and is not
                // parsed here; DecoderSequenceDuration is an integer that defaults to 15.
                GenericConfigurationGuard<string>("DecoderSequence", "1,2,3,4");
                GenericConfigurationGuard<int>("DecoderSequenceDuration", 15);
            }
        }
    }
}
