/*
 * Sets up the video privacy configuration tied to VideoPrivacyConfiguration.xml; construction here
 * writes no keys, whether or not the root node has elements.
 */
using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.Media.Data
{
    [XmlDataProvider("VideoPrivacyConfiguration.xml", "configuration.xsd")]
    public class VideoPrivacyConfiguration : Configuration
    {
        public VideoPrivacyConfiguration(ConfigurationCreateInfo info)
            : base(info)
        {
            if (info.RootNode.HasElements)
            {
            }
        }
    }
}
