/*
 * Sets up the snapshot recorder input configuration tied to
 * SnapshotRecorderInputConfiguration.xml. Only when the root node has child elements does it guard
 * burst mode as disabled, with a burst time of 2000 ms.
 */
using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.Media.Data
{
    [XmlDataProvider("SnapshotRecorderInputConfiguration.xml", "configuration.xsd")]
    public class SnapshotRecorderInputConfiguration : Configuration
    {
        public SnapshotRecorderInputConfiguration(ConfigurationCreateInfo info)
            : base(info)
        {
            if (info.RootNode.HasElements)
            {
                GenericConfigurationGuard<bool>("BurstModeEnabled", false);
                GenericConfigurationGuard<int>("BurstModeTimeMs", 2000);
            }
        }
    }
}
