/*
 * Sets up the PTZ custom command configuration tied to VideoPtzCustomCommandConfiguration.xml; the
 * constructor only passes its create info to the base class.
 */
using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.Media.Data
{
    [XmlDataProvider("VideoPtzCustomCommandConfiguration.xml", "configuration.xsd")]
    public class VideoPtzCustomCommandConfiguration : Configuration
    {
        public VideoPtzCustomCommandConfiguration(ConfigurationCreateInfo info)
            : base(info)
        {

        }
    }
}
