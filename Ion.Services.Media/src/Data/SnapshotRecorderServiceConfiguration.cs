/*
 * Sets up the snapshot recorder service configuration tied to
 * SnapshotRecorderServiceConfiguration.xml; the constructor adds nothing beyond the base class.
 */
using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.Media.Data
{
    [XmlDataProvider("SnapshotRecorderServiceConfiguration.xml", "configuration.xsd")]
    public class SnapshotRecorderServiceConfiguration : Configuration
    {
        public SnapshotRecorderServiceConfiguration(ConfigurationCreateInfo info)
            : base(info)
        {

        }
    }
}
