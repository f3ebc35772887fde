/*
 * Supplies default configuration values for this sensor type. Its handler behaviour is inherited
 * from VideoSensorHitachiDisc233, and only a static defaults method is added.
 */
using System.Transactions;
using System.Runtime.CompilerServices;
using Ion.Framework;
using Ion.Framework.PersistentConfigurationFramework;
using Ion.Framework.Service;
using Ion.Framework.ServiceIntegration;
using Ion.Services.Media.Common;
using Ion.Services.Media.Data;

namespace Ion.Services.Media.Video
{
    public class VideoSensorHitachiDisc210 : VideoSensorHitachiDisc233
    {

        /// <summary>
        /// Writes fixed defaults into the given configuration: all three standard resolution limits
        /// are 0, on-chip zoom capability is on, and optical zoom capability is off for neutral,
        /// min and max.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UpdateDefaultConfiguration(VideoSensorConfiguration vsConfiguration)
        {
            // ZOOM OPERATING RES
            vsConfiguration[MediaProviderRpcSensorConfig.StandardResolutionNeutral].Value = 0;  //  supports 2D1 and 4CIF mode
            vsConfiguration[MediaProviderRpcSensorConfig.StandardResolutionMax].Value = 0;
            vsConfiguration[MediaProviderRpcSensorConfig.StandardResolutionMin].Value = 0;

            // ZOOM MODE
            vsConfiguration[MediaProviderRpcSensorConfig.OnChipZoomCapabilityNeutral].Value = true;
            vsConfiguration[MediaProviderRpcSensorConfig.OnChipZoomCapabilityMin].Value = true;
            vsConfiguration[MediaProviderRpcSensorConfig.OnChipZoomCapabilityMax].Value = true;

            vsConfiguration[MediaProviderRpcSensorConfig.OpticalZoomCapabilityNeutral].Value = false;
            vsConfiguration[MediaProviderRpcSensorConfig.OpticalZoomCapabilityMin].Value = false;
            vsConfiguration[MediaProviderRpcSensorConfig.OpticalZoomCapabilityMax].Value = false;

            vsConfiguration[MediaProviderRpcSensorConfig.OpticalZoomOperatingResolutionNeutral].Value = true;
            vsConfiguration[MediaProviderRpcSensorConfig.OpticalZoomOperatingResolutionMin].Value = true;
            // Optical zoom operating resolution is on for neutral and min but off for max.
            vsConfiguration[MediaProviderRpcSensorConfig.OpticalZoomOperatingResolutionMax].Value = false;

            // The Power3V_Air entry is set to false.
            vsConfiguration[MediaProviderRpcSensorConfig.Power3V_Air].Value = false;
        }
    }
}
