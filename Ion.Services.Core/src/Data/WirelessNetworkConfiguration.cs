/*
 * Declares the wireless network settings, bound to their XML file and schema, with a constructor
 * that only calls the base. Unlike the other settings types it is not sealed, so it can be
 * subclassed.
 */
using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.Core.Data
{
    /// <summary>
    /// Controls the wireless networks.
    /// </summary>
    [XmlDataProvider("WirelessNetwork.xml", "configuration.xsd")]
    public class WirelessNetworkConfiguration : Framework.Service.Configuration
    {
        public WirelessNetworkConfiguration(ConfigurationCreateInfo info)
            : base(info)
        {
        }
    }
}
