/*
 * Sets up the video input hardware control configuration tied to
 * VideoInputHwCtrlConfiguration.xml, with no constructor logic of its own.
 */
using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.Media.Data
{
    [XmlDataProvider("VideoInputHwCtrlConfiguration.xml", "configuration.xsd")]
    public class VideoInputHwCtrlConfiguration : Configuration
    {
        public VideoInputHwCtrlConfiguration(ConfigurationCreateInfo info)
            : base(info)
        {
        }
    }
}
