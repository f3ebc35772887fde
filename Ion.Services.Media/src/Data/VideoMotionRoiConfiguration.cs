/*
 * Sets up the motion region-of-interest configuration tied to VideoMotionRoiConfiguration.xml. A
 * non-empty root node gets FrameCount 4, AlarmOnDelay 0 and AlarmOffDelay 1000 as guard defaults,
 * and an empty root gets none.
 */
using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.Media.Data
{
    [XmlDataProvider("VideoMotionRoiConfiguration.xml", "configuration.xsd")]
    public class VideoMotionRoiConfiguration : Configuration
    {
        public VideoMotionRoiConfiguration(ConfigurationCreateInfo info)
            : base(info)
        {
            if (info.RootNode.HasElements)
            {
                GenericConfigurationGuard<int>("FrameCount", 4);
                GenericConfigurationGuard<int>("AlarmOnDelay", 0);
                GenericConfigurationGuard<int>("AlarmOffDelay", 1000);
            }
        }
    }
}
