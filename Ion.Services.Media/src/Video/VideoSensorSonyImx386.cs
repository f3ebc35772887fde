/*
 * Reports a fixed-format sensor with no imaging features, move options or PTZ commands, optionally
 * extended with a temperature reading. On one board type, the constructor looks up a Linux thermal
 * zone; when a zone is found, temperature is registered as a property and a temperature sensor
 * object is attached. GetConfigFromDestination strips the temperature request before asking m_base
 * and fills the value in from the thermal zone afterwards. UpdateSensorValues then converts that
 * reading back into m_base.Temperature.
 */
using System;
using System.Collections.Generic;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Framework.Helpers;
using Ion.Services.Core;
using Ion.Services.Core.Common;
using Ion.Services.Media.Common;
using Ion.Services.Media.Data;

namespace Ion.Services.Media.Video
{
    /// <summary>
    /// Declared without an access modifier, so the class is internal to its assembly.
    /// </summary>
    class VideoSensorSonyImx386 : VideoSensorCommon
    {
        protected static readonly List<PtzCommandType> m_SupportedPtzCommands =
            new List<PtzCommandType>()
            {
            };

        /// <summary>
        /// Gates the Temperature registration, the default temperature request and the copy into
        /// m_base.
        /// </summary>
        private bool m_HasTemperature;
        /// <summary>
        /// Stays null unless the board matches and FindZone returns a zone.
        /// </summary>
        private LinuxThermalZone m_ThermalZone;

        public VideoSensorSonyImx386(VideoSensorBase videoSensorBase)
                : base(videoSensorBase, m_SupportedPtzCommands)
        {
            if (BoardInfoWrapper.GetBoardType(
                (BoardInfoBoard)videoSensorBase.ReferencedVideoInput().BoardId) ==
                    BoardInfoBoardType.BOARD_INFO_BOARD_TYPE_GV161_8_AV)
            {
                m_ThermalZone = LinuxThermalZone.FindZone("imx386");
                if (m_ThermalZone != null)
                {
                    m_HasTemperature = true;
                    m_VideoTemperatureSensor = new Ion.Services.Media.VideoInput.VideoTemperatureSensor(this);
                }
            }

            // Registration happens after the lookup, so the Temperature property exists only where
            // the zone was found.
            if (m_HasTemperature)
            {
                AddPropertyRegInfo("Temperature");
            }
        }

        /// <summary>
        /// Retrieves the supported imaging features (property inclusion: OSD, Notification, Persistence)
        /// </summary>
        public override ImagingFeatures SupportedImagingFeatures
        {
            get
            {
                return ImagingFeatures.NONE;
            }
        }

        /// <summary>
        /// Retrieves the supported motoztion including zoom (property inclusion: OSD, Notification, Persistence)
        /// </summary>
        public override ImagingMoveOptions SupportedImagingMoveOptions
        {
            get
            {
                return ImagingMoveOptions.NONE;
            }
        }

        /// <summary>
        /// SensorFormatPossibleValues
        /// </summary>
        public override string SensorFormatPossibleValues
        {
            get
            {
                return string.Format("{0}", "2448x3264");
            }
        }

        public static void UpdateDefaultConfiguration(VideoSensorConfiguration vsConfiguration)
        {
        }

        public override void GetConfigFromDestination(
            ref Dictionary<MediaProviderRpcSensorConfig, object> valuesList)
        {
            try
            {
                bool readTemperature = false;

                // With null and no temperature support, the new dictionary is empty and is still
                // passed to m_base.
                if (valuesList == null)
                {
                    valuesList = new Dictionary<MediaProviderRpcSensorConfig, object>();
                    if (m_HasTemperature) 
                    {
                        valuesList.Add (
                            MediaProviderRpcSensorConfig.TEMPERATURE,
                            null);
                    }
                }

                // TEMPERATURE is removed before the m_base call, so the destination is never asked
                // for it. It is re-added afterwards with the thermal zone reading scaled by 100
                // and truncated to an int; for example, 41.275 becomes 4127.
                if (valuesList.ContainsKey(MediaProviderRpcSensorConfig.TEMPERATURE))
                {
                    readTemperature = true;
                    valuesList.Remove(MediaProviderRpcSensorConfig.TEMPERATURE);
                }

                m_base.GetStatusFromDestination(valuesList);
                if (readTemperature)
                {
                    valuesList.Add(
                        MediaProviderRpcSensorConfig.TEMPERATURE,
                        (int)(m_ThermalZone.Temperature * 100));
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public override void SetConfigToDestination(PropertyNameList propNameList)
        {
            m_base.SetConfigToDestination(propNameList);
        }

        /// <summary>
        /// Reset sends nothing for this sensor.
        /// </summary>
        public override void Reset()
        {
        }

        /// <summary>
        /// Skipped in the emulator and once the sensor is no longer alive; any failure while
        /// reading is logged at error level instead of being thrown, so the caller never sees it.
        /// </summary>
        protected override void UpdateSensorValues()
        {
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return;
            }

            // for reset
            if (!this.IsAlive)
            {
                return;
            }

            try
            {
                Dictionary<MediaProviderRpcSensorConfig, object> values = null;

                lock (this)
                {
                    GetConfigFromDestination(ref values);
                    // Records the time of the last read in UTC.
                    m_VolatileValueTs = DateTime.UtcNow;
                }

                if (m_HasTemperature)
                {
                    // Dividing by 100.0 undoes the scaling in GetConfigFromDestination, so 4127
                    // becomes 41.27 and two decimals survive the int round trip.
                    m_base.Temperature = Convert.ToInt32(values[MediaProviderRpcSensorConfig.TEMPERATURE]) / 100.0;
                }

            }
            catch (Exception ex)
            {
                IonLogger.GetInstance().Log(
                    TraceModule.ITRACE_MODULE_MEDIA_SERVICE,
                    TraceLevel.ITRACE_LEVEL_ERROR,
                    "UpdateSensorValues: {0}", ex.ToString());
            }
        }
    }
}
