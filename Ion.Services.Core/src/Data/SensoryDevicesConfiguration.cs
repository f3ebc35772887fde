/*
 * Declares the sensory devices settings, bound to their XML file and schema. Its constructor only
 * hands the creation info to the base class.
 */
using Ion.Framework;
using Ion.Framework.Service;
using System.Transactions;

namespace Ion.Services.Core.Data
{
    /// <summary>
    /// Controls Sensory devices. 
    /// </summary>
    [XmlDataProvider("SensoryDevicesConfiguration.xml", "configuration.xsd")]
    public sealed class SensoryDevicesConfiguration : Framework.Service.Configuration
    {
        public SensoryDevicesConfiguration(ConfigurationCreateInfo info)
            : base(info)
        {
        }
    }
}
