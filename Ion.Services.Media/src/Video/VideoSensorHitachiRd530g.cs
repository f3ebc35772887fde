/*
 * Exposes a sensor's imaging settings as validated properties stored on the shared m_base object:
 * mirror, exposure mode, shutter speed, brightness, sharpness, contrast, lens type, AGC limit and
 * gain. Shutter speed is handled as string labels mapped to integer codes through one of two
 * lookup tables, chosen by the current SensorFormat. When m_base.NoSensorControl is set, no sensor
 * properties are registered, the feature and move flags report None, and the default send list is
 * empty. Sending AutomaticExposure pulls in the properties that exposure mode depends on and is
 * followed by a GetSensorValue call. UpdateSensorValues copies a fetched shutter code back into
 * m_base.
 */
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Services.Ports.Common;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Ion.Services.Media.Common;
using Ion.Services.Media.Data;
using Ion.Common;
using Ion.Services.Core.Common;


namespace Ion.Services.Media.Video
{
    public class VideoSensorHitachiRd530g : VideoSensorCommon
    {
        #region Private Members

        /// <summary>
        /// Dictionary for ShutterSpeed 
        /// </summary>
        protected static readonly Dictionary<string, int> s_ShutterSpeedLut25 = new Dictionary<string, int>
        {
            { "1/50000", 17 },
            { "1/30000", 16 },
            { "1/20000", 15 },
            { "1/10000", 14 },
            { "1/7000", 13 },
            { "1/5000", 12 },
            { "1/4000", 11 },
            { "1/3000", 10 },
            { "1/2000", 9 },
            { "1/1500", 8 },
            { "1/1000", 7 },
            { "1/750", 6 },
            { "1/500", 5 },
            { "1/250", 4 },
            { "1/100", 3 },
            { "1/50", 2 },
            { "1/25", 1 },
            { "1/120", 0 }
        };

        /// <summary>
        /// Used for every format other than 720p25 and 1080p25. Labels from "1/50000" down to
        /// "1/250" carry the same codes 17 to 4 as in the other table, but the low codes differ.
        /// For example, code 3 is "1/100" in s_ShutterSpeedLut25 and "1/120" here, and code 0 is
        /// swapped the other way.
        /// </summary>
        protected static readonly Dictionary<string, int> s_ShutterSpeedLut15 = new Dictionary<string, int>
        {
            { "1/50000", 17 },
            { "1/30000", 16 },
            { "1/20000", 15 },
            { "1/10000", 14 },
            { "1/7000", 13 },
            { "1/5000", 12 },
            { "1/4000", 11 },
            { "1/3000", 10 },
            { "1/2000", 9 },
            { "1/1500", 8 },
            { "1/1000", 7 },
            { "1/750", 6 },
            { "1/500", 5 },
            { "1/250", 4 },
            { "1/120", 3 },
            { "1/30", 2 },
            { "1/15", 1 },
            { "1/100", 0 }
        };

        // Supported PTZ commands for the PTZ driver 
        protected static readonly List<PtzCommandType> m_SupportedPtzCommands = new List<PtzCommandType>();
        #endregion

        #region Constructor
        /// <summary>
        /// CONSTRUCTOR
        /// </summary>
        /// <param name="videoSensorBase"></param>
        public VideoSensorHitachiRd530g(VideoSensorBase videoSensorBase)
            : base(videoSensorBase, m_SupportedPtzCommands.AsReadOnly())
        {
            // Registered unconditionally. The other nine properties are registered only if
            // NoSensorControl is false when the object is constructed, so changing the flag later
            // does not change this registration.
            AddPropertyRegInfo("NoSensorControl");
            if (!m_base.NoSensorControl)
            {
                AddPropertyRegInfo("Mirror");
                AddPropertyRegInfo("AutomaticExposure");
                AddPropertyRegInfo("ShutterSpeed");
                AddPropertyRegInfo("Brightness");
                AddPropertyRegInfo("Sharpness");
                AddPropertyRegInfo("Contrast");
                AddPropertyRegInfo("LensType");
                AddPropertyRegInfo("AgcLimit");
                AddPropertyRegInfo("GainLevel");
            }
        }
        #endregion

        #region Attributes
        /// <summary>
        /// Evaluated on every read, so unlike the constructor's registration it follows the current
        /// NoSensorControl value.
        /// </summary>
        public override ImagingFeatures SupportedImagingFeatures
        {
            get
            {
                if (!m_base.NoSensorControl)
                {
                    return ImagingFeatures.Zoom |
                       ImagingFeatures.ZoomSpace |
                       ImagingFeatures.ZoomSpeedSpace |
                       ImagingFeatures.PlatformPan |
                       ImagingFeatures.PlatformPanSpeedSpace |
                       ImagingFeatures.PlatformTilt |
                       ImagingFeatures.PlatformTiltSpeedSpace |
                       ImagingFeatures.AutoWhiteBalance |
                       ImagingFeatures.AutomaticExposure |
                       ImagingFeatures.Brightness |
                       ImagingFeatures.Sharpness |
                       ImagingFeatures.ContrastCompensation |
                       ImagingFeatures.ColorGain;
                }

                return ImagingFeatures.None;
            }
        }

        /// <summary>
        /// Same live NoSensorControl check as SupportedImagingFeatures. It returns None when
        /// control is disabled.
        /// </summary>
        public override ImagingMoveOptions SupportedImagingMoveOptions
        {
            get
            {
                if (!m_base.NoSensorControl)
                {
                    return ImagingMoveOptions.Continuous |
                        ImagingMoveOptions.PanTiltSpace |
                        ImagingMoveOptions.PanTiltSpeedSpace |
                        ImagingMoveOptions.ZoomSpace |
                        ImagingMoveOptions.ZoomSpeedSpace;
                }
                return ImagingMoveOptions.None;
            }
        }

        /// <summary>
        /// These are the two formats GetShutterSpeedDic recognizes by name, along with "720p25".
        /// </summary>
        public override string SensorFormatPossibleValues
        {
            get
            {
                return string.Format("{0},{1}", "1080p25", "1080p15");
            }
        }

        [Property(ComponentAttributeName = "#.mirror", PossibleValues = "MirrorValues", IsPossibleValuesDynamic = true, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public string Mirror
        {
            get
            {
                return m_base.Mirror;
            }
            set
            {
                // The value is lowercased before both the check and the store. For example,
                // "Vertical" is validated as "vertical" and saved that way. A null value throws
                // NullReferenceException from ToLower before any validation.
                string Mode = value.ToLower();
                if (!Ion.Framework.Helpers.AttributeValidation.CheckStringPossibleValue(Mode, this.MirrorValues))
                {
                    throw new InvalidRangeException();
                }
                m_base.Mirror = Mode;
            }
        }

        /// <summary>
        /// The source named by the Mirror attribute's PossibleValues, and the list the setter
        /// checks against.
        /// </summary>
        public string MirrorValues
        {
            get
            {
                return "none,vertical,horizontal,both";
            }
        }

        /// <summary>
        /// getter/setter for the "AutomaticExposure" attribute
        /// </summary>
        [Property(ComponentAttributeName = "#.automaticexposure", PossibleValues = "AutomaticExposurePossibleValues", IsPossibleValuesDynamic = true, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public override ExposureMode AutomaticExposure
        {
            get
            {
                return m_base.AutomaticExposure;
            }
            set
            {
                m_base.AutomaticExposure = value;
            }
        }

        /// <summary>
        /// Formatting the enum members yields their names, giving "auto,manual,shutter,gain".
        /// </summary>
        public virtual string AutomaticExposurePossibleValues
        {
            get
            {
                return string.Format("{0},{1},{2},{3}",
                                        ExposureMode.auto,
                                        ExposureMode.manual,
                                        ExposureMode.shutter,
                                        ExposureMode.gain);
            }
        }

        /// <summary>
        /// getter/setter for the "ShutterSpeed" attribute
        /// </summary>
        [Property(ComponentAttributeName = "#.shutterspeed", PossibleValues = "ShutterSpeedPossibleValues", IsPossibleValuesDynamic = true, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public override string ShutterSpeed
        {
            get
            {
                //Note
                //Do not initiate a get operation from the sensor here. Get operations are handled in a
                //separate thread and the values will be updated whenever a response is ready.
                GetSensorValue();
                // The table is chosen from the format at the time of the read. The same stored
                // code can therefore produce different labels after a format change.
                Dictionary<string, int> sDic = GetShutterSpeedDic(this.SensorFormat);
                int shutterVal = m_base.ShutterSpeed;
                string sKey = string.Empty;

                // Reverse lookup with no early exit. Codes are unique within each table, so at
                // most one key matches. A code missing from the table returns an empty string.
                // Example: code 2 reads as "1/50" under 1080p25 and as "1/30" under 1080p15.
                foreach (string key in sDic.Keys)
                {
                    if (sDic[key] == shutterVal)
                    {
                        sKey = key;
                    }
                }

                return sKey;
            }
            set
            {
                // Only labels in the current format's table are accepted. For example, "1/25" is
                // valid under 1080p25 but throws InvalidRangeException under 1080p15. The
                // dictionary uses the default comparer, so keys must match exactly. A null value
                // makes ContainsKey throw ArgumentNullException.
                Dictionary<string, int> sDic = GetShutterSpeedDic(this.SensorFormat);
                if (!sDic.ContainsKey(value))
                {
                    throw new InvalidRangeException();
                }

                // m_base stores the integer code, not the label, so the getter must translate it
                // back with the same format's table.
                m_base.ShutterSpeed = sDic[value];
            }
        }

        /// <summary>
        /// Reader for the "ShutterSpeed" possible values
        /// </summary>
        public override string ShutterSpeedPossibleValues
        {
            // Unlike the Disc233 version, this list depends on the current SensorFormat, so it
            // changes when the format changes.
            get
            {
                StringBuilder sb = new StringBuilder();

                foreach (string Name in this.GetShutterSpeedDic(this.SensorFormat).Keys)
                {
                    if (sb.Length != 0)
                    {
                        sb.Append(',');
                    }
                    sb.Append(Name);
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// This method sets/gets the Brightness value of the sensor
        /// </summary>
        [Property(ComponentAttributeName = "#.brightness", MinValue = 0, MaxValue = 127, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public virtual int Brightness
        {
            get
            {
                return m_base.Brightness;
            }
            set
            {
                // Inclusive range 0 to 127, matching the attribute's MinValue and MaxValue.
                // Sharpness and Contrast apply the same bounds.
                if (value < 0 || value > 127)
                {
                    throw new InvalidRangeException();
                }

                m_base.Brightness = value;
            }
        }

        /// <summary>
        /// This method sets/gets the Sharpness value of the sensor
        /// </summary>
        [Property(ComponentAttributeName = "#.sharpness", MinValue = 0, MaxValue = 127, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public virtual int Sharpness
        {
            get
            {
                return m_base.Sharpness;
            }
            set
            {
                if (value < 0 || value > 127)
                {
                    throw new InvalidRangeException();
                }

                m_base.Sharpness = value;
            }
        }

        /// <summary>
        /// This method sets/gets the Contrast value of the sensor
        /// </summary>
        [Property(ComponentAttributeName = "#.contrast", MinValue = 0, MaxValue = 127, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public virtual int Contrast
        {
            get
            {
                return m_base.Contrast;
            }
            set
            {
                if (value < 0 || value > 127)
                {
                    throw new InvalidRangeException();
                }

                m_base.Contrast = value;
            }
        }

        [Property(ComponentAttributeName = "#.lenstype", PossibleValues = "LensTypePossibleValues", IsPossibleValuesDynamic = true, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public virtual string LensType
        {
            get
            {
                return m_base.LensType;
            }
            set
            {
                // The value is checked as given, without the lowercasing Mirror applies.
                if (!Ion.Framework.Helpers.AttributeValidation.CheckStringPossibleValue(value, this.LensTypePossibleValues))
                {
                    throw new InvalidRangeException();
                }

                m_base.LensType = value;
            }
        }

        public virtual string LensTypePossibleValues
        {
            get
            {
                return "manual,autodc";
            }
        }

        [Property(ComponentAttributeName = "#.agclimit", MinValue = 0, MaxValue = 18, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public virtual int AgcLimit
        {
            get
            {
                return m_base.AgcLimit;
            }
            set
            {
                // Inclusive range 0 to 18, matching the attribute bounds. GainLevel uses the same
                // range.
                if (value < 0 || value > 18)
                {
                    throw new InvalidRangeException();
                }

                m_base.AgcLimit = value;
            }
        }

        [Property(ComponentAttributeName = "#.gainlevel", MinValue = 0, MaxValue = 18, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public virtual int GainLevel
        {
            get
            {
                return m_base.GainLevel;
            }
            set
            {
                if (value < 0 || value > 18)
                {
                    throw new InvalidRangeException();
                }
                m_base.GainLevel = value;
            }
        }

        #endregion

        /// <summary>
        /// This method updates the Default values of video sensor configuration
        /// </summary>
        /// <param name="vsConfiguration"></param>
        public static void UpdateDefaultConfiguration(VideoSensorConfiguration vsConfiguration)
        {
            // Video Sensor
            vsConfiguration["Mirror"] = "none";
            // This is the value of the "SensorFormat" key.
            vsConfiguration["SensorFormat"] = "1080p";
            vsConfiguration["AutomaticExposure"] = "auto";
            // Stored as an integer code, not a label. Code 3 reads back as "1/100" under
            // s_ShutterSpeedLut25 and "1/120" under s_ShutterSpeedLut15.
            vsConfiguration["ShutterSpeed"] = 3;
            // 64 lies inside the 0 to 127 range that the Brightness, Sharpness and Contrast
            // setters enforce.
            vsConfiguration["Brightness"] = 64;
            vsConfiguration["Sharpness"] = 64;
            vsConfiguration["Contrast"] = 64;
            vsConfiguration["LensType"] = "manual";
            // 5 lies inside the 0 to 18 range enforced for AgcLimit and GainLevel.
            vsConfiguration["AgcLimit"] = 5;
            vsConfiguration["GainLevel"] = 5;
        }

        /// <summary>
        /// This method gets the configuration from destination
        /// </summary>
        /// <param name="valuesList"></param>
        public override void GetConfigFromDestination(ref Dictionary<MediaProviderRpcSensorConfig, object> valuesList)
        {
            try
            {
                // The parameter is passed by ref so a dictionary created here reaches the caller,
                // and UpdateSensorValues depends on that. With a null start, SHUTTER_SPEED is
                // requested only in gain mode; otherwise an empty dictionary is passed to m_base.
                if (valuesList == null)
                {
                    valuesList = new Dictionary<MediaProviderRpcSensorConfig, object>();
                    if (AutomaticExposure == ExposureMode.gain)
                    {
                        valuesList.Add(MediaProviderRpcSensorConfig.SHUTTER_SPEED, null);
                    }
                }

                m_base.GetStatusFromDestination(valuesList);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// This method sets the values to destination sensor/device
        /// </summary>
        /// <param name="propNameList"></param>
        public override void SetConfigToDestination(PropertyNameList propNameList)
        {
            bool needProcessShutterSpeed = false;
            // The default list leaves out ShutterSpeed. The exposure-mode switch below adds it
            // when the mode needs it.
            if (propNameList == null)
            {
                propNameList = new PropertyNameList();
                if (!NoSensorControl)
                {
                    propNameList.AddPropertyName("Mirror");
                    propNameList.AddPropertyName("SensorFormat");
                    propNameList.AddPropertyName("AutomaticExposure");
                    propNameList.AddPropertyName("Brightness");
                    propNameList.AddPropertyName("Sharpness");
                    propNameList.AddPropertyName("Contrast");
                    propNameList.AddPropertyName("LensType");
                    propNameList.AddPropertyName("AgcLimit");
                    propNameList.AddPropertyName("GainLevel");
                }
            }

            //make sure the required sendable config for writing AutomaticExposure  
            if (propNameList["AutomaticExposure"] != null)
            {
                needProcessShutterSpeed = true;
                // The enum cast is numeric, so it depends on ExposureMode and
                // MediaProviderRpcSensorAutomaticExposureMode sharing underlying values.
                MediaProviderRpcSensorAutomaticExposureMode ae = (MediaProviderRpcSensorAutomaticExposureMode)AutomaticExposure;
                // Adds only the entries the list does not already hold, so existing entries are
                // not duplicated. Manual adds ShutterSpeed and GainLevel, gain adds GainLevel,
                // shutter adds ShutterSpeed and AgcLimit, and auto or any other value adds
                // AgcLimit.
                switch (ae)
                {
                    case MediaProviderRpcSensorAutomaticExposureMode.MANUAL:
                        {
                            if (propNameList["ShutterSpeed"] == null)
                            {
                                propNameList.AddPropertyName("ShutterSpeed");
                            }
                            if (propNameList["GainLevel"] == null)
                            {
                                propNameList.AddPropertyName("GainLevel");
                            }
                        }
                        break;
                    case MediaProviderRpcSensorAutomaticExposureMode.GAIN:
                        {
                            if (propNameList["GainLevel"] == null)
                            {
                                propNameList.AddPropertyName("GainLevel");
                            }
                        }
                        break;
                    case MediaProviderRpcSensorAutomaticExposureMode.SHUTTER:
                        {
                            if (propNameList["ShutterSpeed"] == null)
                            {
                                propNameList.AddPropertyName("ShutterSpeed");
                            }
                            if (propNameList["AgcLimit"] == null)
                            {
                                propNameList.AddPropertyName("AgcLimit");
                            }
                        }
                        break;
                    // Any mode value not listed above falls into this branch together with AUTO.
                    case MediaProviderRpcSensorAutomaticExposureMode.AUTO:
                    default:
                        {
                            if (propNameList["AgcLimit"] == null)
                            {
                                propNameList.AddPropertyName("AgcLimit");
                            }
                        }
                        break;
                }
            }

            // Sends the completed list to m_base first. GetSensorValue runs only afterwards, so
            // any values it fetches come after the exposure write.
            m_base.SetConfigToDestination(propNameList);
            if (needProcessShutterSpeed)
            {
                GetSensorValue();
            }
        }

        /// <summary>
        /// Does nothing for this sensor.
        /// </summary>
        public override void Reset()
        {

        }

        /// <summary>
        /// Sends one command keyed "TriggerWhiteBalance" with value 0 through m_base.
        /// </summary>
        public override void TriggerWhiteBalance()
        {
            Dictionary<string, object> cmdsList = new Dictionary<string, object>();
            cmdsList.Add("TriggerWhiteBalance", 0);
            m_base.SendCommandsToDestination(cmdsList);
        }
        #region Private Methods
        /// <summary>
        /// Compares case-insensitively, so "1080P25" selects s_ShutterSpeedLut25. Every other value
        /// goes to s_ShutterSpeedLut15, including "1080p30" and null, since a null string never
        /// compares equal here. The initial assignment is always overwritten by one of the two
        /// branches.
        /// </summary>
        private Dictionary<string, int> GetShutterSpeedDic(string Format)
        {
            Dictionary<string, int> sDic = s_ShutterSpeedLut25;
            if (String.Compare(Format, "720p25", true) == 0 || String.Compare(Format, "1080p25", true) == 0)
            {
                sDic = s_ShutterSpeedLut25;
            }
            else
            {
                sDic = s_ShutterSpeedLut15;
            }

            return sDic;
        }

        /// <summary>
        /// This method updates the cached values of the current sensor/device
        /// </summary>
        protected override void UpdateSensorValues()
        {
            // Starting at null makes GetConfigFromDestination build its own request dictionary and
            // hand it back by ref.
            Dictionary<MediaProviderRpcSensorConfig, object> otherValuesList = null;

            // The fetch and the timestamp update happen together under the object's lock.
            lock (this)
            {
                GetConfigFromDestination(ref otherValuesList);
                //Record the last modification time
                m_VolatileValueTs = DateTime.Now;
            }

            // The cache is updated only when the returned dictionary has a SHUTTER_SPEED entry.
            // With a null start, that entry is requested only in gain mode.
            if (otherValuesList.ContainsKey(MediaProviderRpcSensorConfig.SHUTTER_SPEED))
            {
                // If the entry is still null, Convert.ToInt32 returns 0, and 0 is stored as the
                // code.
                m_base.ShutterSpeed = Convert.ToInt32(otherValuesList[MediaProviderRpcSensorConfig.SHUTTER_SPEED]);
            }
        }

        private void ProcessZoom(PtzZoomCommand Command, int Speed, ref Dictionary<string, object> Cmds)
        {

        }

        private void ProcessFocus(PtzFocusCommand Command, int Speed, ref Dictionary<string, object> Cmds)
        {

        }
        #endregion
    }
}
