/*
 * Binds SNMP agent settings to SnmpAgentConfiguration.xml; the constructor only passes its create
 * info to Configuration.
 */
using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.Core.Data
{
    [XmlDataProvider("SnmpAgentConfiguration.xml", "configuration.xsd")]
    public sealed class SnmpAgentServiceConfiguration : Configuration
    {
        public SnmpAgentServiceConfiguration(ConfigurationCreateInfo info)
            : base(info)
        {
        }
    }
}
