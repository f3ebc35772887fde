/*
 * Describes a sensor with one fixed format, no PTZ commands and no extra properties, relaying all
 * configuration work to the shared m_base. Reading and writing configuration pass the caller's
 * arguments through unchanged, including null. Reset follows the same order as the other sensors
 * here: a reset command, then the full configuration, then the privacy masks.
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
    public class VideoSensorSonyImx274 : VideoSensorCommon
    {
        protected static readonly List<PtzCommandType> m_SupportedPtzCommands =
            new List<PtzCommandType>()
            {
            };

        public VideoSensorSonyImx274(VideoSensorBase videoSensorBase)
                : base(videoSensorBase, m_SupportedPtzCommands)
        {
        }

        public override string SensorFormatPossibleValues
        {
            get
            {
                return string.Format("{0}", "3840x2160");
            }
        }

        /// <summary>
        /// Leaves the configuration untouched, because this model adds no defaults.
        /// </summary>
        public static void UpdateDefaultConfiguration(VideoSensorConfiguration vsConfiguration)
        {
        }

        /// <summary>
        /// Unlike the other sensors, a null valuesList is not replaced with a default request; it
        /// goes to m_base as is.
        /// </summary>
        public override void GetConfigFromDestination(
            ref Dictionary<MediaProviderRpcSensorConfig, object> valuesList)
        {
            try
            {
                m_base.GetStatusFromDestination(valuesList);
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

        public override void Reset()
        {
            Framework.PropertyNameList propNameList = new Framework.PropertyNameList();
            propNameList.AddPropertyName("Reset");

            SetConfigToDestination(propNameList);
            // SetConfigToDestination forwards null unchanged, so this call leaves the choice of
            // properties to m_base.
            SetConfigToDestination(null);

            // Also keep me in sync
            foreach (IVideoPtzPrivacy vpp in m_base.ReferencedVideoInput().Base.VideoPtzPrivacyList)
            {
                vpp.SetConfigToDestination(null);
            }
        }
    }
}
