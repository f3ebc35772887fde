/*
 * Sets up the simple recorder configuration tied to SimpleRecorderConfiguration.xml; the
 * constructor only forwards its create info to the base class.
 */
using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.Media.Data
{
    [XmlDataProvider("SimpleRecorderConfiguration.xml", "configuration.xsd")]
    public class SimpleRecorderConfiguration : Configuration
    {
        public SimpleRecorderConfiguration(ConfigurationCreateInfo info)
            : base(info)
        {

        }
    }
}
