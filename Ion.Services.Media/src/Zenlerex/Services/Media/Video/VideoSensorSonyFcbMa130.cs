/*
 * Adds manual focus to the zoom-only sensor of VideoSensorSonyFcbMa132: boot and current focus
 * levels, a focus trigger, and the matching feature and move flags, with auto focus switched off
 * in m_base at construction. A focus level of -1 in m_base acts as a marker. TriggerFocus writes
 * it, persists it and sends the TriggerFocus command, and SetConfigToDestination then leaves
 * FocusLevel out of its default list. This class replaces the parent's SetConfigToDestination and
 * GotoPosition, so the exposure-dependent additions, the sensor sync after a push and zoom
 * positioning are not inherited.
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
    public class VideoSensorSonyFcbMa130 : VideoSensorSonyFcbMa132
    {
        public VideoSensorSonyFcbMa130(VideoSensorBase videoSensorBase)
                : base(videoSensorBase)
        {
            m_base.AutoFocus = false;
            AddPropertyRegInfo("BootFocusLevel");
            AddPropertyRegInfo("FocusLevel");
        }

        /// <summary>
        /// Retrieves the supported imaging features (property inclusion: OSD, Notification, Persistence)
        /// </summary>
        public override ImagingFeatures SupportedImagingFeatures
        {
            get
            {
                // Builds on the parent's flags, so manual exposure, white balance and
                // stabilization stay advertised alongside the focus flags.
                return base.SupportedImagingFeatures |
                    ImagingFeatures.FocusManual |
                    ImagingFeatures.FocusTrigger;
            }
        }

        /// <summary>
        /// Retrieves the supported motoztion including focus (property inclusion: OSD, Notification, Persistence)
        /// </summary>
        public override ImagingMoveOptions SupportedImagingMoveOptions
        {
            get
            {
                return base.SupportedImagingMoveOptions |
                    ImagingMoveOptions.FocusMove;
            }
        }
        [Ion.Framework.Property(
            ComponentAttributeName = "#.initialfocuslevel",
            MinValue = 0,
            MaxValue = 100,

            ReadAccess = IonRole.User,
            WriteAccess = IonRole.Superuser,
            HttpServiceName = "media",        // restrict availability of HTTP property returns on these services
            ServiceName = "VideoInputManagerService"
        )]
        public virtual int BootFocusLevel
        {
            get
            {
                return m_base.BootFocusLevel;
            }

            set
            {
                // Inclusive bounds of 0 to 100; the -1 marker used by TriggerFocus cannot come
                // through this setter and is written to m_base directly.
                if (value < 0 || value > 100)
                {
                    throw new Ion.Framework.InvalidRangeException();
                }

                m_base.BootFocusLevel = value;
            }
        }

        [Ion.Framework.Property(
            ComponentAttributeName = "#.currentfocuslevel",
            MinValue = 0,
            MaxValue = 100,

            ReadAccess = IonRole.User,
            WriteAccess = IonRole.Superuser,
            HttpServiceName = "media",        // restrict availability of HTTP property returns on these services
            ServiceName = "VideoInputManagerService"
        )]
        public virtual int FocusLevel
        {
            get
            {
                return m_base.FocusLevel;
            }

            set
            {
                if (value < 0 || value > 100)
                {
                    throw new Ion.Framework.InvalidRangeException();
                }

                m_base.FocusLevel = value;
            }
        }

        public static void UpdateDefaultConfiguration(VideoSensorConfiguration vsConfiguration)
        {
            // 45 lies inside 0..100, and FocusLevel is the only default set here.
            vsConfiguration["FocusLevel"] = 45;
        }

        /// <summary>
        /// The order matters: both -1 markers are written and FocusLevel is persisted before the
        /// command is sent, so a later default SetConfigToDestination skips pushing a focus level.
        /// </summary>
        public override void TriggerFocus()
        {
            m_base.BootFocusLevel = -1; // enable auto again, or has no effect
            m_base.FocusLevel = -1; // disable my-existing focus setting, or has no effect

            // Persist receives the -1 just written, which is also what the FocusLevel getter now
            // returns.
            Persist(new PropertyNameList("FocusLevel"));

            Dictionary<string, object> commands = new Dictionary<string, object>() {
                {"TriggerFocus", null}
            };

            m_base.SendCommandsToDestination(commands);
        }

        /// <summary>
        /// Builds the same request as the parent: zoom, shutter speed and gain. FOCUS_LEVEL is not
        /// requested, so the inherited UpdateSensorValues copies focus only when the returned
        /// dictionary holds it.
        /// </summary>
        public override void GetConfigFromDestination(
            ref Dictionary<MediaProviderRpcSensorConfig, object> valuesList)
        {
            try
            {
                if (valuesList == null)
                {
                    valuesList = new Dictionary<MediaProviderRpcSensorConfig, object>();
                    valuesList.Add(
                        MediaProviderRpcSensorConfig.ZOOM_LEVEL,
                        null);

                    valuesList.Add(
                        MediaProviderRpcSensorConfig.SHUTTER_SPEED,
                        null);

                    valuesList.Add(
                        MediaProviderRpcSensorConfig.GAIN_LEVEL,
                        null);
                }

                m_base.GetStatusFromDestination(valuesList);
            }
            catch (Exception ex)
            {
                if (ConfigurationSettings.GetInstance().IsEmulator)
                {
                    // ignore
                }
                else
                {
                    throw;
                }
            }
        }

        public override void SetConfigToDestination(Ion.Framework.PropertyNameList propNameList)
        {
            IonLogger.GetInstance().Log(TraceModule.ITRACE_MODULE_MEDIA_SERVICE, TraceLevel.ITRACE_LEVEL_INFO, "SetConfigToDestination");
            // The default list is shorter than the parent's, covering only format, mirror, zoom
            // and focus, with focus dropped while it holds -1. The inherited Reset calls this
            // override, so a reset replays this list.
            if (propNameList == null)
            {
                propNameList = new PropertyNameList();
                propNameList.AddPropertyName("SensorFormat");
                propNameList.AddPropertyName("Mirror");
                propNameList.AddPropertyName("ZoomLevel");
                if (FocusLevel != -1)
                {
                    propNameList.AddPropertyName("FocusLevel");
                }
            }
            // Unlike the parent, no GetSensorValue follows, so m_base is not refreshed after the
            // push.
            m_base.SetConfigToDestination(propNameList);
        }

        /// <summary>
        /// Left empty, so position requests, zoom included, produce no device call for this model.
        /// </summary>
        public override void GotoPosition(bool relative, Dictionary<VideoSensorCommand, int> Values)
        {
        }
    }
}
