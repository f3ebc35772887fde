/*
 * Display manager configuration for DisplayManagerConfiguration.xml; the constructor only passes
 * the creation info to the base class.
 */
using Ion.Framework.Service;
using Ion.Framework;

namespace Ion.Services.Media.Data
{
    [XmlDataProvider("DisplayManagerConfiguration.xml", "configuration.xsd")]
    public class DisplayManagerConfiguration : Configuration
    {
        public DisplayManagerConfiguration(ConfigurationCreateInfo info)
            : base(info)
        {
        }
    }
}
