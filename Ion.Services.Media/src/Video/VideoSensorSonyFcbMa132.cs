/*
 * Drives a zoom-only camera through the shared VideoSensorBase held in m_base. It validates and
 * stores mirror, zoom, white balance, shutter speed, gain, exposure mode and stabilization
 * settings, and translates shutter speed between text labels and integer steps through
 * m_ShutterSpeedLut. SetConfigToDestination pushes a property list to the device; when the
 * exposure mode is in the list, it adds the matching shutter or gain values and calls
 * GetSensorValue afterwards. GetConfigFromDestination and UpdateSensorValues pull zoom, shutter
 * and gain back into m_base, and the ShutterSpeed and GainLevel getters call GetSensorValue before
 * reading m_base. Reset sends a reset command, replays the full configuration, then replays every
 * privacy mask of the referenced video input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Framework.Helpers;
using Ion.Services.Core;
using Ion.Services.Core.Common;
using Ion.Services.Media.Common;

namespace Ion.Services.Media.Video
{
    public class VideoSensorSonyFcbMa132 : VideoSensorCommon
    {
        /// <summary>
        /// Maps each accepted shutter-speed label to the integer step stored in m_base, with steps
        /// 1 to 38 and no duplicates. The table is both the setter's whitelist and the source of
        /// ShutterSpeedPossibleValues, so adding a label here makes it accepted and advertised at
        /// once. Because every step is unique, the getter's reverse lookup finds at most one label.
        /// </summary>
        protected readonly Dictionary<string, int> m_ShutterSpeedLut = new Dictionary<string, int>() {
            {"1/5000", 1},
            {"1/4000", 2},
            {"1/3000", 3},
            {"1/2500", 4},
            {"1/2000", 5},
            {"1/1500", 6},
            {"1/1250", 7},
            {"1/1000", 8},
            {"1/800", 9},
            {"1/600", 10},
            {"1/500", 11},
            {"1/400", 12},
            {"1/300", 13},
            {"1/250", 14},
            {"1/200", 15},
            {"1/150", 16},
            {"1/120", 17},
            {"1/100", 18},
            {"1/80", 19},
            {"1/60", 20},
            {"1/50", 21},
            {"1/40", 22},
            {"1/30", 23},
            {"1/25", 24},
            {"1/20", 25},
            {"1/15", 26},
            {"1/12", 27},
            {"1/10", 28},
            {"1/8", 29},
            {"1/6", 30},
            {"1/5", 31},
            {"1/4", 32},
            {"1/3", 33},
            {"2/5", 34},
            {"1/2", 35},
            {"5/8", 36},
            {"4/5", 37},
            {"1/1", 38}
        };

        /// <summary>
        /// Zoom is the only PTZ command offered; the constructor passes a read-only view, so the
        /// base cannot alter this static list through it.
        /// </summary>
        protected static readonly List<PtzCommandType> m_SupportedPtzCommands = new List<PtzCommandType>() {
                PtzCommandType.VIDEO_ZOOM
            };

        public VideoSensorSonyFcbMa132(VideoSensorBase videoSensorBase)
                : base(videoSensorBase, m_SupportedPtzCommands.AsReadOnly())
        {
            // Digital zoom is switched off in the shared base for this model before the properties
            // are registered.
            m_base.DigitalZoomEnable = false;

            AddPropertyRegInfo("Mirror");
            AddPropertyRegInfo("BootZoomLevel");
            AddPropertyRegInfo("ZoomLevel");
            AddPropertyRegInfo("WhiteBalance");
            AddPropertyRegInfo("ShutterSpeed");
            AddPropertyRegInfo("GainLevel");
            AddPropertyRegInfo("AutomaticExposure");
            AddPropertyRegInfo("ImageStabilization");
        }

        /// <summary>
        /// Retrieves the supported imaging features (property inclusion: OSD, Notification, Persistence)
        /// </summary>
        public override ImagingFeatures SupportedImagingFeatures
        {
            get
            {
                // Manual exposure, white-balance mode and stabilization only;
                // VideoSensorSonyFcbMa130 extends this set with focus flags.
                return
                    ImagingFeatures.ExposureManual |
                    ImagingFeatures.WhiteBalanceMode |
                    ImagingFeatures.ImageStabilizationTransmission;
            }
        }

        /// <summary>
        /// Retrieves the supported motoztion including zoom (property inclusion: OSD, Notification, Persistence)
        /// </summary>
        public override ImagingMoveOptions SupportedImagingMoveOptions
        {
            get
            {
                return
                    ImagingMoveOptions.ZoomMove |
                    ImagingMoveOptions.ZoomSpeed;
            }
        }

        /// <summary>
        /// SensorFormatPossibleValues
        /// </summary>
        public override string SensorFormatPossibleValues
        {
            get
            {
                // string.Format with no arguments returns the text unchanged, so this is a fixed
                // list for this model.
                return string.Format("720p30,720p25,1080p30,1080p25,1600x1200p30,1600x1200p25,2592x1944,3264x2448,4128x3096");
            }
        }

        [Ion.Framework.Property(
            ComponentAttributeName = "#.mirror",
            PossibleValues = "MirrorValues",
            IsPossibleValuesDynamic = true,

            ReadAccess = IonRole.User,
            WriteAccess = IonRole.Superuser,
            HttpServiceName = "media",        // restrict availability of HTTP property returns on these services
            ServiceName = "VideoInputManagerService"
        )]
        public string Mirror
        {
            get
            {
                return m_base.Mirror;
            }
            set
            {
                // Lower-casing happens before both the check and the store, so "Vertical" is
                // accepted and kept as "vertical"; a null value throws from ToLower.
                string stringValue =
                    value.ToLower();
                if (!AttributeValidation.CheckStringPossibleValue(stringValue, MirrorValues))
                {
                    throw new Ion.Framework.InvalidRangeException();
                }

                m_base.Mirror = stringValue;
            }
        }

        public string MirrorValues
        {
            get
            {
                return "none,vertical,horizontal,both";
            }
        }

        [Ion.Framework.Property(
            ComponentAttributeName = "#.initialzoomlevel",
            MinValue = 0,
            MaxValue = 100,

            ReadAccess = IonRole.User,
            WriteAccess = IonRole.Superuser,
            HttpServiceName = "media",        // restrict availability of HTTP property returns on these services
            ServiceName = "VideoInputManagerService"
        )]
        public virtual int BootZoomLevel
        {
            get
            {
                return m_base.BootZoomLevel;
            }
            set
            {
                // The bounds are inclusive, so 100 is accepted and 101 raises
                // InvalidRangeException.
                if (value < 0 || value > 100)
                {
                    throw new Ion.Framework.InvalidRangeException();
                }

                m_base.BootZoomLevel = value;
            }
        }

        [Ion.Framework.Property(
            ComponentAttributeName = "#.currentzoomlevel",
            MinValue = 0,
            MaxValue = 100,

            ReadAccess = IonRole.User,
            WriteAccess = IonRole.Superuser,
            HttpServiceName = "media",        // restrict availability of HTTP property returns on these services
            ServiceName = "VideoInputManagerService"
        )]
        public override int ZoomLevel
        {
            get
            {
                return m_base.ZoomLevel;
            }

            set
            {
                if (value < 0 || value > 100)
                {
                    throw new Ion.Framework.InvalidRangeException();
                }

                // Only the requested level is stored here; UpdateSensorValues later overwrites
                // m_base.ZoomLevel with the level read back from the device.
                m_base.ZoomLevel = value;
            }
        }

        [Ion.Framework.Property(
            ComponentAttributeName = "#.whitebalance",
            PossibleValues = "WhiteBalancePossibleValues",
            IsPossibleValuesDynamic = true,

            ReadAccess = IonRole.User,
            WriteAccess = IonRole.Superuser,
            HttpServiceName = "media",        // restrict availability of HTTP property returns on these services
            ServiceName = "VideoInputManagerService"
        )]
        public virtual string WhiteBalance
        {
            get
            {
                return m_base.WhiteBalance;
            }
            set
            {

                // Unlike Mirror, the value is not lower-cased for either the check or the store,
                // so its case reaches m_base as given.
                if (!AttributeValidation.CheckStringPossibleValue(value.ToString(), WhiteBalancePossibleValues))
                {
                    throw new Ion.Framework.InvalidRangeException();
                }

                m_base.WhiteBalance = value;
            }
        }

        public virtual string WhiteBalancePossibleValues
        {
            get
            {
                return "auto,lightbulb,outdoorclear,outdoorcloudy,neutralfluo,daylightfluo,bulbfluo";
            }
        }

        [Ion.Framework.Property(
            ComponentAttributeName = "#.shutterspeed",
            PossibleValues = "ShutterSpeedPossibleValues",
            IsPossibleValuesDynamic = true,

            ReadAccess = IonRole.User,
            WriteAccess = IonRole.Superuser,
            HttpServiceName = "media",        // restrict availability of HTTP property returns on these services
            ServiceName = "VideoInputManagerService"
        )]
        public override string ShutterSpeed
        {
            get
            {
                // a workaround but costly
                GetSensorValue();

                // After the refresh, the label whose step equals m_base.ShutterSpeed is returned;
                // for example, step 20 yields "1/60". A step outside 1..38, such as 0, matches no
                // key and yields an empty string.
                int step = m_base.ShutterSpeed;
                string result = string.Empty;
                foreach (string key in m_ShutterSpeedLut.Keys)
                {
                    if (m_ShutterSpeedLut[key] == step)
                    {
                        result = key;
                    }
                }

                return result;
            }

            set
            {
                // The lookup is an exact match on the label text, so "1/60" maps to step 20, while
                // "1/060" or " 1/60" raises InvalidRangeException.
                if (!m_ShutterSpeedLut.ContainsKey(value))
                {
                    throw new Ion.Framework.InvalidRangeException();
                }
                else
                {
                    m_base.ShutterSpeed = m_ShutterSpeedLut[value];
                }
            }
        }

        public override string ShutterSpeedPossibleValues
        {
            get
            {
                // Joins every key of m_ShutterSpeedLut with commas; a separator is added only once
                // the builder is non-empty, so the text has no leading or trailing comma.
                StringBuilder builder = new StringBuilder();
                foreach (string key in m_ShutterSpeedLut.Keys)
                {
                    if (builder.Length > 0)
                    {
                        builder.Append(',');
                    }
                    builder.Append(key);
                }

                return builder.ToString();
            }
        }

        [Ion.Framework.Property(
            ComponentAttributeName = "#.gainlevel",
            MinValue = 0,
            MaxValue = 65535,

            ReadAccess = IonRole.User,
            WriteAccess = IonRole.Superuser,
            HttpServiceName = "media",        // restrict availability of HTTP property returns on these services
            ServiceName = "VideoInputManagerService"
        )]
        public virtual int GainLevel
        {
            get
            {
                // a workaround but costly
                GetSensorValue();

                // The value returned is whatever the refresh left in m_base, not necessarily the
                // last value written through the setter.
                return m_base.GainLevel;
            }
            set
            {
                // Inclusive bounds of 0 to 65535, matching the attribute.
                if (value < 0 || value > 65535)
                {
                    throw new Ion.Framework.InvalidRangeException();
                }

                m_base.GainLevel = value;
            }
        }

        [Ion.Framework.Property(
            ComponentAttributeName = "#.automaticexposure",
            PossibleValues = "AutomaticExposurePossibleValues",
            IsPossibleValuesDynamic = true,

            ReadAccess = IonRole.User,
            WriteAccess = IonRole.Superuser,
            HttpServiceName = "media",        // restrict availability of HTTP property returns on these services
            ServiceName = "VideoInputManagerService"
        )]
        public override ExposureMode AutomaticExposure
        {
            get
            {
                return m_base.AutomaticExposure;
            }
            set
            {
                // The mode is logged but not validated here; the stored mode later decides which
                // dependent properties SetConfigToDestination pushes.
                IonLogger.GetInstance().Log(
                    TraceModule.ITRACE_MODULE_MEDIA_PROVIDER_SAA7165,
                    TraceLevel.ITRACE_LEVEL_DEBUG,
                    "Change AutomaticExposure: {0}",
                    value);

                m_base.AutomaticExposure = value;
            }
        }

        public virtual string AutomaticExposurePossibleValues
        {
            get
            {
                // Enum values format as their member names, giving
                // "auto,manual,PRIORITY_EXPOSURE_TIME,PRIORITY_GAIN".
                return string.Format(
                    "{0},{1},{2},{3}",
                    ExposureMode.auto,
                    ExposureMode.manual,
                    ExposureMode.PRIORITY_EXPOSURE_TIME,
                    ExposureMode.PRIORITY_GAIN);
            }
        }

        [Ion.Framework.Property(
            ComponentAttributeName = "#.imagestabilization",

            ReadAccess = IonRole.User,
            WriteAccess = IonRole.Superuser,
            HttpServiceName = "media",        // restrict availability of HTTP property returns on these services
            ServiceName = "VideoInputManagerService"
        )]
        public virtual bool ImageStabilization
        {
            get
            {
                return m_base.ImageStabilization;
            }
            set
            {
                m_base.ImageStabilization = value;
            }
        }

        /// <summary>
        /// Fills valuesList with device status through m_base.GetStatusFromDestination. When the
        /// caller passes null, it requests zoom, shutter speed and gain, each with a null
        /// placeholder. Because the parameter is ref, the caller receives that new dictionary.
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
                // In the emulator a failed read is swallowed, so the caller gets the dictionary as
                // it stood, possibly still holding nulls; elsewhere the bare throw rethrows with
                // the original stack trace.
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

        /// <summary>
        /// Pushes the named properties to the device, and null means the default set of six. When
        /// AutomaticExposure is in the list, the current exposure mode decides which dependent
        /// values go along. After the push, GetSensorValue runs so that m_base reflects what the
        /// device reports.
        /// </summary>
        public override void SetConfigToDestination(Ion.Framework.PropertyNameList propNameList)
        {
            bool syncSensorRequired = false;
            if (propNameList == null)
            {
                propNameList = new PropertyNameList();
                propNameList.AddPropertyName("SensorFormat");
                propNameList.AddPropertyName("Mirror");
                propNameList.AddPropertyName("WhiteBalance");
                propNameList.AddPropertyName("AutomaticExposure");
                propNameList.AddPropertyName("ZoomLevel");
                propNameList.AddPropertyName("ImageStabilization");
            }
            // The indexer returns null for a name that is not in the list, so it serves as a
            // membership test here and below and keeps names from being added twice.
            if (propNameList["AutomaticExposure"] != null)
            {
				syncSensorRequired = true;
				// Compares against MediaProviderRpcSensorAutomaticExposureMode (same values as the
				// ExposureMode the property has). Any unmatched mode adds nothing.
				switch ((MediaProviderRpcSensorAutomaticExposureMode)AutomaticExposure) 
				{
					// With a null list and mode SHUTTER, the six defaults plus ShutterSpeed are
					// pushed; with MANUAL, both ShutterSpeed and GainLevel are added, for eight
					// names in total.
					case MediaProviderRpcSensorAutomaticExposureMode.SHUTTER:
						if (propNameList["ShutterSpeed"] == null) 
						{
							propNameList.AddPropertyName ("ShutterSpeed");
						}
						break;

					case MediaProviderRpcSensorAutomaticExposureMode.GAIN:
						if (propNameList["GainLevel"] == null) 
						{
							propNameList.AddPropertyName ("GainLevel");
						}
						break;
					
					case MediaProviderRpcSensorAutomaticExposureMode.MANUAL:
						if (propNameList["ShutterSpeed"] == null)
						{
							propNameList.AddPropertyName ("ShutterSpeed");
						}

						if (propNameList["GainLevel"] == null)
						{
							propNameList.AddPropertyName ("GainLevel");
						}
						break;
				}
            }
            m_base.SetConfigToDestination(propNameList);
            // The sync runs only after the push, so it reads back the values the device applied.
            if (syncSensorRequired) {
                GetSensorValue();
            }
        }

        /// <summary>
        /// Sends the lone Reset name first, then the full default configuration so the values held
        /// in m_base are reapplied after the reset, then has each privacy mask of the referenced
        /// video input push its own configuration. SetConfigToDestination is virtual, so a
        /// subclass's default list is the one replayed.
        /// </summary>
        public override void Reset()
        {
            Framework.PropertyNameList propNameList = new Framework.PropertyNameList();
            propNameList.AddPropertyName("Reset");

            SetConfigToDestination(propNameList);
            SetConfigToDestination(null);

            // Also keep me in sync
            foreach (IVideoPtzPrivacy vpp in m_base.ReferencedVideoInput().Base.VideoPtzPrivacyList)
            {
                vpp.SetConfigToDestination(null);
            }
        }

        /// <summary>
        /// Only the zoom entry of Values is forwarded and every other entry is dropped; if there is
        /// no zoom entry, nothing is sent at all.
        /// </summary>
        public override void GotoPosition(bool relative, Dictionary<VideoSensorCommand, int> Values)
        {
            Dictionary<VideoSensorCommand, int> sensorValues =
                new Dictionary<VideoSensorCommand, int>();

            int ptzZoomValue = 0;
            if (Values.TryGetValue(VideoSensorCommand.ZOOM_LEVEL, out ptzZoomValue))
            {
                sensorValues.Add(VideoSensorCommand.ZOOM_LEVEL, ptzZoomValue);
                m_base.GotoPosition(relative, sensorValues);
            }
        }

        public override VideoSensorAvailableZoomModes AvailableZoomModes
        {
            get
            {
                return VideoSensorAvailableZoomModes.ZOOM_DIGITAL;
            }
        }

        public override bool UseForPtz
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Reads zoom, focus, shutter and gain into m_base; the read and the timestamp update
        /// happen under lock(this), while the copies into m_base happen after the lock is released.
        /// </summary>
        protected override void UpdateSensorValues()
        {
            Dictionary<MediaProviderRpcSensorConfig, object> values = null;
            lock (this)
            {
                GetConfigFromDestination(ref values);
                // DateTime.Now records, in local time, when the volatile values were last read.
                m_VolatileValueTs = DateTime.Now;
            }
            // Zoom and gain are read without ContainsKey because the request built for null always
            // contains them; a null value there converts to 0 through Convert.ToInt32.
            m_base.ZoomLevel = Convert.ToInt32(values[MediaProviderRpcSensorConfig.ZOOM_LEVEL]);
            // FOCUS_LEVEL is not in the request this class builds, so it is copied only when the
            // returned dictionary holds it.
            if (values.ContainsKey(MediaProviderRpcSensorConfig.FOCUS_LEVEL))
            {
                m_base.FocusLevel = Convert.ToInt32(values[MediaProviderRpcSensorConfig.FOCUS_LEVEL]);
            }

            if (values.ContainsKey(MediaProviderRpcSensorConfig.SHUTTER_SPEED))
            {
                m_base.ShutterSpeed = Convert.ToInt32(values[MediaProviderRpcSensorConfig.SHUTTER_SPEED]);
            }

            m_base.GainLevel = Convert.ToInt32(values[MediaProviderRpcSensorConfig.GAIN_LEVEL]);
        }
    }
}
