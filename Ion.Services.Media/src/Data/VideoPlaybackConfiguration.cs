/*
 * Sets up the playback configuration tied to VideoPlaybackServiceConfiguration.xml; the
 * constructor adds nothing beyond the base class.
 */
using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.Media.Data
{
    [XmlDataProvider("VideoPlaybackServiceConfiguration.xml", "configuration.xsd")]
    public class VideoPlaybackConfiguration : Configuration
    {
        public VideoPlaybackConfiguration(ConfigurationCreateInfo info)
            : base(info)
        {

        }
    }
}
