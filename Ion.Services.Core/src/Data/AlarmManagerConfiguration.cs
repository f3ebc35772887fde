/*
 * Declares a configuration bound to its own XML file and the shared schema; it adds no defaults or
 * logic beyond the base Configuration.
 */
using Ion.Framework;
using Ion.Framework.Service;
using Ion.Services.Core.Common;
using System.Transactions;

namespace Ion.Services.Core.Data
{
    [XmlDataProvider("AlarmManagerServiceConfiguration.xml", "configuration.xsd")]
    public sealed class AlarmManagerConfiguration : Configuration
    {
        public AlarmManagerConfiguration(ConfigurationCreateInfo info)
            : base(info)
        {
        }
    }
}
