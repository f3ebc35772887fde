using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Services.Media.Data;
using Ion.Services.Media.VideoInput;
using System;
using System.Collections.Generic;

namespace Ion.Services.Media.Video
{
    /// <summary>
    /// Derived MediaService video source wrapper for an imx415 sensor interface.
    /// </summary>
    /// <param name="videoSensorBase">Object to construct this sensor interface instance.</param>
    internal class VideoSensorSonyImx415 : VideoSensorCommon
    {
        private bool m_HasTemperature = false;
        private Framework.Helpers.LinuxThermalZone m_ThermalZone;

        /// <summary>
        /// No PTZ Commands are supported by this imx415 sensor.
        /// </summary>
        protected static readonly List<Framework.PtzCommandType> m_SupportedPtzCommands = new List<Framework.PtzCommandType>();

        public VideoSensorSonyImx415(VideoSensorBase videoSensorBase)
            : base(videoSensorBase, m_SupportedPtzCommands)
        {
            if (Framework.BoardInfoWrapper.GetBoardType(videoSensorBase.ReferencedVideoInput().BoardId) == Framework.BoardInfoBoardType.Intisar_CVT)
            {
                m_ThermalZone = Ion.Framework.Helpers.LinuxThermalZone.FindZone("camera-usr");
                if (m_ThermalZone != null)
                    m_HasTemperature = true;
            }

            if (m_HasTemperature) AddPropertyRegInfo("Temperature");
        }

        #region IONAPI Exposed Properties

        public override Framework.ImagingFeatures SupportedImagingFeatures
        {
            get
            {
                return Framework.ImagingFeatures.None;
            }
        }

        public override Framework.ImagingMoveOptions SupportedImagingMoveOptions
        {
            get
            {
                return Framework.ImagingMoveOptions.None;
            }
        }

        public override string SensorFormatPossibleValues
        {
            get
            {
                return String.Format("{0},{1},{2}", "720p30", "1080p30", "3840x2160p30");
            }
        }
        #endregion

        public static void UpdateDefaultConfiguration(VideoSensorConfiguration vsConfiguration)
        {

        }

        /// <summary>
        /// Get configuration values of video sensor from media provider destination layer (i.e.: uboot partition).
        /// </summary>
        /// <param name="valuesList">List of property values. If empty, get all config values</param>
        public override void GetConfigFromDestination(ref Dictionary<MediaProviderRpcSensorConfig, object> valuesList)
        {
            try
            {
                bool needsTemperature = false;

                // Initialize the results
                if (valuesList == null)
                {
                    valuesList = new Dictionary<MediaProviderRpcSensorConfig, object>();

                    if (m_HasTemperature)
                        valuesList.Add(MediaProviderRpcSensorConfig.TEMPERATURE, null);
                }

                // Remember that we requested temperature
                if (valuesList.ContainsKey(MediaProviderRpcSensorConfig.TEMPERATURE))
                {
                    needsTemperature = true;
                    valuesList.Remove(MediaProviderRpcSensorConfig.TEMPERATURE);
                }

                // Do the base request
                m_base.GetStatusFromDestination(valuesList);

                // If temperature was requested, then fill it in here.
                if (needsTemperature)
                    valuesList.Add(MediaProviderRpcSensorConfig.TEMPERATURE, (int)(m_ThermalZone.Temperature * 100.0));
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Set configuration values to video sensor source in media provider destination layer (i.e.: uboot). Set values that are not null or empty
        /// </summary>
        /// <param name="propNameList">PropertyNameList holding the properties to be updated. Default values if not specified.</param>
        public override void SetConfigToDestination(Framework.PropertyNameList propNameList)
        {
            m_base.SetConfigToDestination(propNameList);
        }

        /// <summary>
        /// Services Reset API for the video sensor - NOT IMPLEMENTED.
        /// </summary>
        public override void Reset()
        {
        }

        /// <summary>
        /// Update the local sensor page with latest sensor values
        /// </summary>
        protected override void UpdateSensorValues()
        {
            if (Framework.Core.ConfigurationSettings.GetInstance().IsEmulator)
                return;

            if (!IsAlive)
                return;

            try
            {
                Dictionary<MediaProviderRpcSensorConfig, object> results = null;

                // Do the query within a lock. This is to prevent Set requests from
                // being inserted between a return and Update request.
                lock (this)
                {
                    GetConfigFromDestination(ref results);
                    m_VolatileValueTs = DateTime.UtcNow;
                }

                // Update the temperature
                if (m_HasTemperature)
                    m_base.Temperature = Convert.ToInt32(results[MediaProviderRpcSensorConfig.TEMPERATURE]) / 100.0;
            }
            catch (Exception e)
            {
                Framework.Logging.IonLogger.GetInstance().Log(TraceModule.MEDIAPR, TraceLevel.TRACE_STDERROR, "UpdateSensorValues: {0}", e.ToString());
            }
        }
    }
}
