/*
 * Builds the video text configuration from its XML data and, only when the root node has child
 * elements, passes StringColor to the guard with the default "lightongray".
 */
using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.Media.Data
{
    [XmlDataProvider("VideoTextConfiguration.xml", "configuration.xsd")]
    public class VideoTextConfiguration : Configuration
    {
        public VideoTextConfiguration(ConfigurationCreateInfo info) : base(info)
        {
            if (info.RootNode.HasElements)
            {
                GenericConfigurationGuard<string>("StringColor", "lightongray");
            }
        }
    }
}
