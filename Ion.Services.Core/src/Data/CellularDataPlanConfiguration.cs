/*
 * Guards the data plan's restriction settings with defaults, but only when the loaded root node
 * already has child elements, so an empty plan file receives none of them.
 */
using Ion.Framework;
using Ion.Framework.Service;
using System.Transactions;

namespace Ion.Services.Core.Data
{
    [XmlDataProvider("CellularDataPlanConfiguration.xml", "configuration.xsd")]
    public sealed class CellularDataPlanConfiguration : Configuration
    {
        public CellularDataPlanConfiguration(ConfigurationCreateInfo info)
            : base(info)
        {
            if (info.RootNode.HasElements)
            {
                // Default value for restrictions
                GenericConfigurationGuard<bool>("BlockAudioVideoStreaming", true);
                GenericConfigurationGuard<bool>("BlockRecordedClip", true);
                GenericConfigurationGuard<bool>("BlockSysInfo", true);
                GenericConfigurationGuard<bool>("BlockFirmwareUpdate", true);
                GenericConfigurationGuard<int>("GpsSamplingOverCellular", 300);
                GenericConfigurationGuard<int>("SystemResourceSamplingOverCellular", 900);
            }
        }
    }
}
