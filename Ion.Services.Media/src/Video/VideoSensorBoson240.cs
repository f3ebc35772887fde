/*
 * Drives a thermal camera whose adjustable settings here are a boot zoom level, the current zoom
 * level and a colour palette name, each stored in the shared VideoSensorBase held in m_base.
 * Reading ZoomLevel first calls GetSensorValue. UpdateSensorValues fetches the zoom entry through
 * GetConfigFromDestination and writes it into m_base.ZoomLevel. Device writes go through
 * SetConfigToDestination, and position requests are cut down to their zoom value before reaching
 * m_base.GotoPosition.
 */
using Ion.Services.Core.Common;
using System;
using System.Collections.Generic;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Services.Media.Common;
using Ion.Services.Media.Data;

namespace Ion.Services.Media.Video
{
    /// <summary>
    /// Thermal camera driver that exposes zoom and colour palettes; Boson640 and Boson640Plus reuse
    /// it unchanged.
    /// </summary>
    public class VideoSensorBoson240 : VideoSensorCommon
    {
        /// <summary>
        /// Zoom is the only PTZ command in this list, matching GotoPosition below, which forwards
        /// only zoom.
        /// </summary>
        protected static readonly List<PtzCommandType> m_SupportedPtzCommands = new List<PtzCommandType>
        {
            PtzCommandType.Zoom,
        };

        public VideoSensorBoson240(VideoSensorBase videoSensorBase) : base(videoSensorBase, m_SupportedPtzCommands.AsReadOnly())
        {
            // Marked as thermal, and all three settings are registered unconditionally, with no
            // NoSensorControl check.
            m_CameraImageType = CameraImageType.Thermal;
            AddPropertyRegInfo("BootZoomLevel");
            AddPropertyRegInfo("ZoomLevel");
            AddPropertyRegInfo("ColorLut");
        }

        public override ImagingFeatures SupportedImagingFeatures
        {
            get
            {
                return (
                  ImagingFeatures.AutoSleepEnable |
                  ImagingFeatures.ColorLut |
                  ImagingFeatures.FrameAverager |
                  ImagingFeatures.VerticalSharpnessEnable | ImagingFeatures.SensorEnable);
            }
        }

        public override ImagingMoveOptions SupportedImagingMoveOptions
        {
            get
            {
                // GotoPosition passes the relative flag through unchanged.
                return ImagingMoveOptions.Relative | ImagingMoveOptions.Continuous;
            }
        }

        public override double SourceFrameRate
        {
            get
            {
                // Fixed at 60, matching the single p60 format listed below.
                return 60;
            }
        }

        public override string SensorFormatPossibleValues
        {
            get
            {
                return "640x512p60";
            }
        }

        [Property(ComponentAttributeName = COMPPRESUFFIX + ".initialzoomlevel",
            MinValue = 0,
            MaxValue = 100,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.Poweruser,
            HttpServiceName = HTTPPRESUFFIX,
            ServiceName = nameof(VideoInputManagerService))]
        public virtual int BootZoomLevel
        {
            get
            {
                return m_base.BootZoomLevel;
            }
            set
            {
                // The explicit range check matches the 0-100 attribute limits.
                if ((value < 0) || (value > 100))
                {
                    throw new InvalidRangeException();
                }
                m_base.BootZoomLevel = value;
            }
        }
        [Property(ComponentAttributeName = COMPPRESUFFIX + ".currentzoomlevel",
            MinValue = 0,
            MaxValue = 100,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.Poweruser,
            HttpServiceName = HTTPPRESUFFIX,
            ServiceName = nameof(VideoInputManagerService))]
        public override int ZoomLevel
        {
            get
            {
                try
                {
                    // Refreshes the zoom from the device; on failure the cached value is returned.
                    GetSensorValue();

                }
                catch (Exception ex)
                {
                    // Failures are written to the console, not to IonLogger, and the getter still
                    // returns the cached value.
                    Console.WriteLine($"Get ZoomLevel ex {ex.ToString()}");
                }
                return m_base.ZoomLevel;
            }
            set
            {
                // Same 0 to 100 check as BootZoomLevel: for example, 101 or -1 throws before
                // m_base is touched.
                if ((value < 0) || (value > 100))
                {
                    throw new InvalidRangeException();
                }
                m_base.ZoomLevel = value;
            }
        }

        [Property(ComponentAttributeName = COMPPRESUFFIX + ".colorlut",
            PossibleValues = nameof(ColorLutPossibleValues),
            IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.Poweruser,
            HttpServiceName = HTTPPRESUFFIX,
            ServiceName = nameof(VideoInputManagerService))]
        public string ColorLut
        {
            get
            {
                return m_base.ColorLut;
            }
            set
            {
                // Only the listed palette names are accepted.
                if (!AttributeValidation.CheckStringPossibleValue(value, ColorLutPossibleValues))
                {
                    throw new InvalidRangeException();
                }
                m_base.ColorLut = value;
            }
        }

        public string ColorLutPossibleValues
        {
            get
            {
                // Ten palette names. The setter checks against this same string, so a name added
                // here becomes accepted.
                return "whitehot,blackhot,rainbow,rainbowhc,ironbow,lava,arctic,globow,gradefire,hottest";
            }
        }

        public override bool UseForPtz
        {
            get { return true; }
        }

        /// <summary>
        /// Seeds defaults for a configuration: the only listed format, the first palette, averaging
        /// off and zoom 0. It is static, so it needs no driver instance.
        /// </summary>
        public static void UpdateDefaultConfiguration(VideoSensorConfiguration vsConfiguration)
        {
            vsConfiguration["SensorFormat"] = "640x512p60";
            vsConfiguration["ColorLut"] = "whitehot";
            vsConfiguration["FrameAverager"] = false;
            vsConfiguration["ZoomLevel"] = 0;
        }

        public override void GetConfigFromDestination(ref Dictionary<MediaProviderRpcSensorConfig, object> valuesList)
        {
            try
            {
                // With no request given, polls only the zoom level.
                if (valuesList == null)
                {
                    valuesList = new Dictionary<MediaProviderRpcSensorConfig, object>();
                    valuesList.Add(MediaProviderRpcSensorConfig.ZOOM_LEVEL, null);
                }
                m_base.GetStatusFromDestination(valuesList);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public override void SetConfigToDestination(PropertyNameList propNameList = null)
        {
            if (propNameList == null)
            {
                // NOTE: This order mattas, ColorLut should be set before ZoomLevel
                propNameList = new PropertyNameList();
                propNameList.AddPropertyName("ColorLut");
                propNameList.AddPropertyName("ZoomLevel");
            }
            m_base.SetConfigToDestination(propNameList);
        }

        public override void Reset()
        {
            PropertyNameList propNameList = new PropertyNameList();
            propNameList.AddPropertyName("Reset");
            // Sends only the Reset name, then the default ColorLut-then-ZoomLevel list. Neither
            // call is preceded by an emulator check in this driver.
            SetConfigToDestination(propNameList);
            SetConfigToDestination();
        }

        /// <summary>
        /// Forwards only the zoom value of the requested position to the sensor
        /// </summary>
        public override void GotoPosition(
            bool relative,
            Dictionary<VideoSensorCommand, int> Values)
        {
            // Every command other than zoom is dropped, and a request with no zoom sends nothing
            // to the device.
            Dictionary<VideoSensorCommand, int> values = new Dictionary<VideoSensorCommand, int>();
            int zoomVal;
            if (Values.TryGetValue(VideoSensorCommand.Zoom, out zoomVal))
            {
                values.Add(VideoSensorCommand.Zoom, zoomVal);
                // The base call receives a fresh one-entry dictionary, so the caller's Values is
                // not modified.
                m_base.GotoPosition(relative, values);
            }
        }

        public override VideoSensorAvailableZoomModes AvailableZoomModes
        {
            get { return VideoSensorAvailableZoomModes.Optical; }
        }

        /// <summary>
        /// General method to get all the values we need from the sensor via RPC, defined in the base class
        /// </summary>
        protected override void UpdateSensorValues()
        {
            // Null makes GetConfigFromDestination build the default request, which holds only the
            // zoom entry. This driver has no emulator check on this path, so the device is always
            // queried.
            Dictionary<MediaProviderRpcSensorConfig, object> values = null;
            lock (this)
            {
                GetConfigFromDestination(ref values);
                // Timestamps the volatile-value read, taken while the lock is held.
                m_VolatileValueTs = DateTime.Now;
            }
            // Throws if the device reply holds no zoom entry; the ZoomLevel getter catches this.
            m_base.ZoomLevel = Convert.ToInt32(values[MediaProviderRpcSensorConfig.ZOOM_LEVEL]);
        }
    }
}
