/*
 * Sets up the body camera service's settings, bound to its XML file and the shared schema, by
 * passing each key and its default to GenericConfigurationGuard in the constructor. The board id,
 * board type and OEM id are read first from BoardInfoWrapper because one default,
 * AutoShutdownEnabled, depends on the hardware; every other default is a constant. Keys are
 * grouped by feature: wearer identity and covert mode, playback and streaming, display language,
 * privacy, shutdown, access point, recording at boot, output levels for the OLED, LEDs, haptic and
 * speaker, and the Garsavik metadata strings.
 */
using Ion.Framework;
using Ion.Framework.Service;
using Ion.Services.Cloud.Common;
using System.Transactions;

namespace Ion.Services.Core.Data
{
   [XmlDataProvider("BodyCam2025ServiceConfiguration.xml", "configuration.xsd")]
    public sealed class BodyCam2025ServiceConfiguration : Configuration
    {
        public BodyCam2025ServiceConfiguration(ConfigurationCreateInfo info)
            : base(info)
        {
            BoardInfoBoard boardid = BoardInfoWrapper.BoardId;
            BoardInfoBoardType bt = BoardInfoWrapper.GetBoardType(boardid);
            BoardInfoOemId oemid = BoardInfoWrapper.GetOemId();

            // Special configuration values
            GenericConfigurationGuard<bool>("InitialConfigComplete", false);
            GenericConfigurationGuard<bool>("WearerIdRequired", false);
            GenericConfigurationGuard<string>("CurrentWearerId", string.Empty);
            GenericConfigurationGuard<string>("CurrentWearerLanguage", "en");
            GenericConfigurationGuard<bool>("Covert", false);


            // Playback configuration values
            GenericConfigurationGuard<bool>("OffloadPresent", true);
            GenericConfigurationGuard<bool>("AllowRtspStream", false);

            // Display language
            GenericConfigurationGuard<string>("DefaultDisplayLanguage", "en");

            // Privacy configuration values
            GenericConfigurationGuard<bool>("AllowPrivacyMode", true);

            // Shut down configuration values

            // Shut Down from Button Check
            GenericConfigurationGuard<bool>("DisableShutdown", false);

            // Access point configuration
            GenericConfigurationGuard<bool>("AutoAccessPoint", false);

            // True only when the board type is BOARD_TYPE_BODYCAM and the OEM id equals the one
            // named here; a body-cam board with any other OEM id, or any other board type, gets
            // false.
            bool isAutoShutdownEnabled = ((bt == Ion.Framework.BoardInfoBoardType.BOARD_TYPE_BODYCAM) && (oemid == Ion.Framework.BoardInfoOemId.OEM_VEIL));
            GenericConfigurationGuard<bool>("AutoShutdownEnabled", isAutoShutdownEnabled);
            GenericConfigurationGuard<int>("AutoShutdownTime", 120);

            //Add configraiton for  night recording without buffering
            GenericConfigurationGuard<bool>("RecordOnBoot", false);
            GenericConfigurationGuard<bool>("AlwaysRecord", false);

            // Add configurations for OLED, LED, Haptic and Speaker
            GenericConfigurationGuard<int>("OledContrastLevel", 3);
            GenericConfigurationGuard<int>("LedIntensityLevelTop", 1);
            GenericConfigurationGuard<int>("LedIntensityLevelFront", 1);
            GenericConfigurationGuard<int>("HapticIntensityLevel", 1);
            GenericConfigurationGuard<int>("SpeakerVolumeLevel", 1);

            //GARSAVIK Metadata configs
            GenericConfigurationGuard<string>("GarsavikFields", "Agency:;Unit:;Shift:;Area:;Vehicle ID:");
            GenericConfigurationGuard<string>("GarsavikLogin", ";;;;1970-01-01 00:00:00Z");
            GenericConfigurationGuard<bool>("AllowRecordWhenDocked", false);
        }
    }
}
