/*
 * Sets up the video output manager configuration tied to
 * VideoOutputManagerServiceConfiguration.xml and guards one key, EnableH264Dma, with a default of
 * false.
 */
using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.Media.Data
{
    [XmlDataProvider("VideoOutputManagerServiceConfiguration.xml", "configuration.xsd")]
    public sealed class VideoOutputManagerServiceConfiguration : Configuration
    {
        public VideoOutputManagerServiceConfiguration(ConfigurationCreateInfo info) : base(info)
        {
            GenericConfigurationGuard<bool>("EnableH264Dma", false);
        }
    }
}
