/*
 * Display tile configuration for DisplayTileConfiguration.xml; the constructor only passes the
 * creation info to the base class.
 */
using Ion.Framework.Service;
using Ion.Framework;

namespace Ion.Services.Media.Data
{
    [XmlDataProvider("DisplayTileConfiguration.xml", "configuration.xsd")]
    public class DisplayTileConfiguration : Configuration
    {
        public DisplayTileConfiguration(ConfigurationCreateInfo info)
            : base(info)
        {
        }
    }
}
