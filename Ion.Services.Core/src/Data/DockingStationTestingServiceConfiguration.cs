/*
 * Binds the docking station test service's configuration to its XML file and the shared schema;
 * the constructor only runs the base Configuration setup.
 */
using Ion.Framework;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Core.Common;
using System.Transactions;

namespace Ion.Services.Core.Data
{
    [XmlDataProvider("DockingStationTestingServiceConfiguration.xml", "configuration.xsd")]
    public sealed class DockingStationTestingServiceConfiguration : Configuration
    {
        public DockingStationTestingServiceConfiguration(ConfigurationCreateInfo info)
            : base(info)
        {
        }
    }
}
