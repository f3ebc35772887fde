/*
 * Supplies defaults for the body camera service's settings by handing each key and its default to
 * GenericConfigurationGuard from the constructor. Most defaults are constants; only
 * AutoShutdownEnabled depends on hardware, so the board type and OEM id are read from
 * BoardInfoWrapper just before it. Next to keys it shares with the 2025 variant, it adds a
 * wearer-id reset on charging, a silent flag, low-battery thresholds and timings, mobile playback
 * and download controls, and shutdown after external power is lost.
 */
using Ion.Framework;
using Ion.Framework.Service;
using Ion.Services.Cloud.Common;
using System.Linq;

namespace Ion.Services.Core.Data
{
   [XmlDataProvider("BodyCamServiceConfiguration.xml", "configuration.xsd")]
    public sealed class BodyCamServiceConfiguration : Configuration
    {
        public BodyCamServiceConfiguration(ConfigurationCreateInfo info)
            : base(info)
        {
            // Special configuration values
            GenericConfigurationGuard<bool>("InitialConfigComplete", false);
            GenericConfigurationGuard<bool>("WearerIdRequired", false);
            GenericConfigurationGuard<bool>("WearerIdResetWhenCharging", false);
            GenericConfigurationGuard<string>("CurrentWearerId", string.Empty);

            GenericConfigurationGuard<string>("CurrentWearerLanguage", "en");

            GenericConfigurationGuard<bool>("Silent", false);

            // Display language
            GenericConfigurationGuard<string>("DefaultDisplayLanguage", "en");

            // Low Battery Warning configuration values
            GenericConfigurationGuard<int>("OffloadMinLevel", 20);
            GenericConfigurationGuard<int>("HysteresisLevel", 20);
            GenericConfigurationGuard<int>("TricklingTime", 300);
            GenericConfigurationGuard<int>("ChargeTime", 1800);

            // Playback configuration values
            GenericConfigurationGuard<bool>("OffloadPresent", true);
            GenericConfigurationGuard<bool>("AllowRtspStream", false);

            // Mobile Playback and Download configuration
            GenericConfigurationGuard<bool>("AllowPlaybackAndDownload", false);
            // Mobile access defaults to playback and download being disallowed, with no separate
            // block on playback over wireless.
            GenericConfigurationGuard<bool>("PreventPlaybackOverWireless", false);

            // Privacy configuration values
            GenericConfigurationGuard<bool>("AllowPrivacyMode", true);


            // Shut down configuration values

            // Shut Down from Button Check
            GenericConfigurationGuard<bool>("DisableShutdown", false);

            // Access point configuration
            GenericConfigurationGuard<bool>("AutoAccessPoint", false);

            BoardInfoBoard boardid = BoardInfoWrapper.BoardId;
            BoardInfoBoardType bt = BoardInfoWrapper.GetBoardType(boardid);
            BoardInfoOemId oemid = BoardInfoWrapper.GetOemId();

            // Evaluates to true only for a BOARD_TYPE_BODYCAM board whose OEM id equals the one
            // named here; any other board type or OEM id gets false as the default.
            bool isAutoShutdownEnabled = ((bt == Ion.Framework.BoardInfoBoardType.BOARD_TYPE_BODYCAM) &&
                                          (oemid == Ion.Framework.BoardInfoOemId.OEM_VEIL));
            GenericConfigurationGuard<bool>("AutoShutdownEnabled", isAutoShutdownEnabled);
            GenericConfigurationGuard<int>("AutoShutdownTime", 120);

            //Add configraiton for  night recording without buffering
            GenericConfigurationGuard<bool>("RecordOnBoot", false);
            GenericConfigurationGuard<bool>("AlwaysRecord", false);
            
            // Shut down when unit is disconnected from external power
            GenericConfigurationGuard<bool>("PowerOffShutdownEnabled", false);

            GenericConfigurationGuard<bool>("AllowRecordWhenDocked", false);

            // Paired with PowerOffShutdownEnabled above, which defaults to off.
            GenericConfigurationGuard<int>("PowerOffShutdownTime", 5);
        }
    }
}
