/*
 * Sets up the video input manager configuration tied to VideoInputManagerServiceConfiguration.xml
 * and guards its keys with defaults. ResolutionThrottling is handled only when it is absent, and
 * then only for the one board family tested. There it is guarded with true unless the OEM id is
 * the excluded one, in which case it gets false. On other board families an absent key stays
 * absent here.
 */
using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.Media.Data
{
    [XmlDataProvider("VideoInputManagerServiceConfiguration.xml", "configuration.xsd")]
    public sealed class VideoInputManagerServiceConfiguration : Configuration
    {
        public VideoInputManagerServiceConfiguration(ConfigurationCreateInfo info) : base (info)
        {
            GenericConfigurationGuard<bool>("UseOnlyOneInput", false);
            GenericConfigurationGuard<bool>("HdmiSpecialMode", false);

            // When the resolution throttling config item does not exist, apply default behavior.
            // The default was changed to DISABLED in 15.2 for all platforms but DM500.
            if (base["ResolutionThrottling"] == null)
            {
                BoardInfoBoardFamily boardFamily = BoardInfoWrapper.GetBoardFamily(BoardInfoBoard.Local);
                BoardInfoOemId localOemId = BoardInfoWrapper.GetOemId();
                if (boardFamily == BoardInfoBoardFamily.DM500)
                {
                    // Example: on the tested family, the excluded OEM id gives false and any other
                    // OEM id gives true.
                    bool defaultValue = localOemId != BoardInfoOemId.DW_Plus_HDMI;
                    GenericConfigurationGuard<bool>("ResolutionThrottling", defaultValue);
                }
            }

            GenericConfigurationGuard<bool>("DisableVideoWatchdog", false);
            GenericConfigurationGuard<string>("VideoInputMode", VideoInputModeEnum.Normal.ToString());
            GenericConfigurationGuard<bool>("DelayedLockProcessing", false);
        }
    }
}
