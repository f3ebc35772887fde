/*
 * Adds a maximum analog gain and a black level to a fixed-format sensor without PTZ support,
 * storing both in the shared m_base after framework validation. UpdateDefaultConfiguration seeds
 * both values, and SetConfigToDestination pushes format, gain and black level when no list is
 * given. Reset sends the reset command, then replays that default list and each privacy mask's
 * configuration.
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
    public class VideoSensorSonyImx298 : VideoSensorCommon
    {
        /// <summary>
        /// The list is empty, so this sensor accepts no PTZ commands.
        /// </summary>
        protected static readonly List<PtzCommandType> m_SupportedPtzCommands =
            new List<PtzCommandType>()
            {
            };

        public VideoSensorSonyImx298(VideoSensorBase videoSensorBase)
                : base(videoSensorBase, m_SupportedPtzCommands)
        {
            AddPropertyRegInfo("MaxAnalogGain");
            AddPropertyRegInfo("BlackLevel");
        }

        /// <summary>
        /// Retrieves the supported imaging features (property inclusion: OSD, Notification, Persistence)
        /// </summary>
        public override ImagingFeatures SupportedImagingFeatures
        {
            get
            {
                // Obstruction simulation is the only imaging feature advertised.
                return ImagingFeatures.ObstructionSimulation;
            }
        }

        /// <summary>
        /// SensorFormatPossibleValues
        /// </summary>
        public override string SensorFormatPossibleValues
        {
            get
            {
                return string.Format("{0},{1},{2}", "3040x2528", "2096x1744", "960x720");
            }
        }

        [Ion.Framework.Property(
            ComponentAttributeName = "#.maxanaloggain",
            MinValue = 1024, 
            MaxValue = 8192,

            ReadAccess = IonRole.User,
            WriteAccess = IonRole.Superuser,
            HttpServiceName = "media",        // restrict availability of HTTP property returns on these services
            ServiceName = "VideoInputManagerService"
        )]
        public virtual int MaxAnalogGain
        {
            get
            {
                return m_base.MaxAnalogGain;
            }
            set
            {
                // Validate runs before the store, so a value the framework rejects never reaches
                // m_base; the declared bounds are 1024 to 8192.
                Ion.Framework.Helpers.AttributeValidation.Validate(this, ComponentName + ".maxanaloggain", value);
                m_base.MaxAnalogGain = value;
            }
        }


        [Ion.Framework.Property(
            ComponentAttributeName = "#.blacklevel",
            MinValue = 200,
            MaxValue = 600,

            ReadAccess = IonRole.User,
            WriteAccess = IonRole.Superuser,
            HttpServiceName = "media",        // restrict availability of HTTP property returns on these services
            ServiceName = "VideoInputManagerService"
        )]
        public virtual int BlackLevel
        {
            get
            {
                return m_base.BlackLevel;
            }
            set
            {
                // Same pattern as MaxAnalogGain, with declared bounds of 200 to 600.
                Ion.Framework.Helpers.AttributeValidation.Validate(this, ComponentName + ".blacklevel", value);
                m_base.BlackLevel = value;
            }
        }

        /// <summary>
        /// Both defaults lie inside the declared bounds, 1769 within 1024..8192 and 300 within
        /// 200..600, so they would also pass the setters' validation.
        /// </summary>
        public static void UpdateDefaultConfiguration(VideoSensorConfiguration vsConfiguration)
        {
            vsConfiguration["MaxAnalogGain"] = 1769;
            vsConfiguration["BlackLevel"] = 300;   
        }

        public override void GetConfigFromDestination(
            ref Dictionary<MediaProviderRpcSensorConfig, object> valuesList)
        {
            try
            {
                // A null valuesList goes to m_base unchanged, because no default request is built
                // here.
                m_base.GetStatusFromDestination(valuesList);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public override void SetConfigToDestination(PropertyNameList propNameList)
        {
            // Null selects all three settings this sensor owns; a list from the caller is sent
            // unchanged.
            if (propNameList == null)
            {
                propNameList = new PropertyNameList();
                propNameList.AddPropertyName("SensorFormat");
                propNameList.AddPropertyName("MaxAnalogGain");
                propNameList.AddPropertyName("BlackLevel");
            }

            m_base.SetConfigToDestination(propNameList);
        }

        public override void Reset()
        {
            Framework.PropertyNameList propNameList = new Framework.PropertyNameList();
            propNameList.AddPropertyName("Reset");

            // This call sends only Reset; the following call, with null, resends SensorFormat,
            // MaxAnalogGain and BlackLevel.
            SetConfigToDestination(propNameList);
            SetConfigToDestination(null);

            // Also keep me in sync
            foreach (IVideoPtzPrivacy vpp in m_base.ReferencedVideoInput().Base.VideoPtzPrivacyList)
            {
                vpp.SetConfigToDestination(null);
            }
        }
    }
}
