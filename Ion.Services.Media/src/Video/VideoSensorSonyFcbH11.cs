/*
 * Exposes one camera sensor's settings as attribute-tagged properties, checks their ranges and
 * allowed values, and hands them to a VideoSensorBase that holds them and exchanges data with the
 * device. Readings that the device can change on its own (zoom, digital zoom, focus, iris,
 * shutter, gain, brightness) are re-read from the device on property reads once they are older
 * than three seconds, and at once after a movement stops or a preset is applied. PTZ calls build
 * one command dictionary through ProcessZoom, ProcessFocus and ProcessIris and send it in a single
 * SendCommandsToDestination call. Presets are captured into m_Presets and replayed as command
 * batches. GotoPreset runs them on a worker thread that keeps only the newest pending request.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.Services.Core;
using Ion.Services.Media.Common;

namespace Ion.Services.Media.Video
{
    /// <summary>
    /// Implements both sensor interfaces against the same m_base, so the plain-property path and
    /// the command path share one set of cached values.
    /// </summary>
    public class VideoSensorSonyFcbH11 : DataObject, IVideoSensor, ICommonVideoSensor
    {
        #region Members
        /// <summary>
        /// Holds every configured and cached value that the properties read and write, and performs
        /// all device I/O for this class.
        /// </summary>
        private VideoSensorBase m_base;
        /// <summary>
        /// Preset store keyed by preset number. It is built from this object's Id, and int.MaxValue
        /// is used as the home position.
        /// </summary>
        protected VideoSensorPresetsSonyFcb m_Presets;

        //Preset change
        private Thread m_GotoPresetThread = null;
        /// <summary>
        /// Guards m_GotoPresetThread and m_PresetToApply together, so that the worker's exit check
        /// and a new request cannot interleave.
        /// </summary>
        private object m_GotoPresetThreadLock = new object();
        /// <summary>
        /// -1 means that no preset is pending. The worker takes the value and resets it to -1, so
        /// only the latest request made while a preset is being applied survives.
        /// </summary>
        private int m_PresetToApply = -1;

        //Shutter Dictionary
        private readonly Dictionary<string, int> m_ShutterSpeedLut60 = new Dictionary<string, int>()
                {
                    {"1/10000", 21},
                    {"1/6000", 20},
                    {"1/4000", 19},
                    {"1/3000", 18},
                    {"1/2000", 17},
                    {"1/1500", 16},
                    {"1/1000", 15},
                    {"1/725", 14},
                    {"1/500", 13},
                    {"1/350", 12},
                    {"1/250", 11},
                    {"1/180", 10},
                    {"1/125", 9},
                    {"1/100", 8},
                    {"1/90", 7},
                    {"1/60", 6},
                    {"1/30", 5},
                    {"1/15", 4},
                    {"1/8", 3},
                    {"1/4", 2},
                    {"1/2", 1}
                };

        /// <summary>
        /// Used for every format that GetShutterSpeedDic does not send to the 60 table. Both tables
        /// use codes 1 to 21 with different labels, so one device code reads back as a different
        /// label depending on SensorFormat.
        /// </summary>
        private readonly Dictionary<string, int> m_ShutterSpeedLut50 = new Dictionary<string, int>()
                {
                    {"1/10000", 21},
                    {"1/6000", 20},
                    {"1/3500", 19},
                    {"1/2500", 18},
                    {"1/1750", 17},
                    {"1/1250", 16},
                    {"1/1000", 15},
                    {"1/600", 14},
                    {"1/425", 13},
                    {"1/300", 12},
                    {"1/215", 11},
                    {"1/150", 10},
                    {"1/120", 9},
                    {"1/100", 8},
                    {"1/75", 7},
                    {"1/50", 6},
                    {"1/25", 5},
                    {"1/12", 4},
                    {"1/6", 3},
                    {"1/3", 2},
                    {"1/2", 1}
                };

        /// <summary>
        /// Commands that SupportPtzCommand reports. PtzCommandValid further limits FOCUS_PRECISE,
        /// SET_FOCUS_POINT and IRIS_PRECISE according to the focus and exposure modes.
        /// </summary>
        private readonly List<PtzCommandType> m_SupportedPtzCommands = new List<PtzCommandType> {
            PtzCommandType.ZOOM, 
            PtzCommandType.FOCUS_PRECISE,
            PtzCommandType.IRIS_PRECISE,
             
            PtzCommandType.DEC_ZOOM_FIXED,
            PtzCommandType.DEC_ZOOM_VARIABLE,         
          
            PtzCommandType.FOCUS,
            PtzCommandType.FOCUS_ONESHOT,
           
            PtzCommandType.INC_FOCUS_FIXED,
            PtzCommandType.SET_FOCUS_POINT,
            
            PtzCommandType.DEC_FOCUS_FIXED,
            PtzCommandType.DEC_FOCUS_VARIABLE,

            PtzCommandType.INC_IRIS_FIXED,

            PtzCommandType.DEC_IRIS_FIXED,
            PtzCommandType.INC_ZOOM_FIXED
        };

        /// <summary>
        /// Time of the last device read. MinValue makes the first GetSensorValue call always
        /// refresh.
        /// </summary>
        private DateTime m_VolatileValueTs = DateTime.MinValue;
        /// <summary>
        /// Three seconds. Cached readings younger than this are returned without asking the device.
        /// </summary>
        private readonly TimeSpan VOLATILE_DATE_TTL = new TimeSpan(0, 0, 3);
        #endregion

        /// <summary>
        /// The base Id becomes "&lt;referenced video input&gt;.sensor", and the board id and data
        /// configuration also come from the referenced input.
        /// </summary>
        public VideoSensorSonyFcbH11(VideoSensorBase videoSensorBase)
            : base(string.Format("{0}.sensor", videoSensorBase.ReferencedVideoInput().ToString()), videoSensorBase.ReferencedVideoInput().BoardId, videoSensorBase.DataConfiguration, true)
        {
            m_base = videoSensorBase;
            // Created after the base constructor has run, because the preset store is keyed by
            // this.Id.
            m_Presets = new VideoSensorPresetsSonyFcb(this.Id);
        }

        #region IVideoSensor Members
        public IVideoSensorBase Base
        {
            get { return m_base; }
        }

        public int VideoInputUniqueId
        {
            get { return m_base.VideoInputUniqueId; }
        }


        /// <summary>
        /// The "#" in the attribute names is a placeholder that the framework resolves. Each tagged
        /// property here becomes a configuration attribute of this sensor.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.sensortype")]
        public VideoSensorType SensorType
        {
            get { return m_base.SensorType; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.sensorformat", PossibleValues = "SensorFormatPossibleValues",
            IsPossibleValuesDynamic = true)]
        public virtual string SensorFormat
        {
            get { return m_base.SensorFormat; }
            set
            {
                // Checks the value against the comma-separated list from
                // SensorFormatPossibleValues. Changing the format also switches the shutter table
                // that ShutterSpeed uses.
                if (!AttributeValidation.CheckStringPossibleValue(value.ToString(), this.SensorFormatPossibleValues))
                {
                    throw new InvalidRangeException();
                }

                m_base.SensorFormat = value;
            }
        }

        public virtual string SensorFormatPossibleValues
        {
            // "720p" selects the 60 shutter table and "720p50" the 50 table in GetShutterSpeedDic.
            // Any other value is rejected by the setter.
            get { return "720p,720p50"; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.initialzoomlevel", MinValue = 0, MaxValue = 100)]
        public virtual int BootZoomLevel
        {
            get { return m_base.BootZoomLevel; }
            set
            {
                // The inclusive range is 0 to 100, matching the attribute's MinValue and MaxValue.
                if (value < 0 || value > 100)
                {
                    throw new InvalidRangeException();
                }

                m_base.BootZoomLevel = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.currentzoomlevel", MinValue = 0, MaxValue = 100)]
        public virtual int ZoomLevel
        {
            // May query the device first (see GetSensorValue), so a read can block on hardware
            // I/O, then returns the value cached in m_base.
            get { GetSensorValue(); return m_base.ZoomLevel; }
            set
            {
                if (value < 0 || value > 100)
                {
                    throw new InvalidRangeException();
                }

                // Only this validated value reaches m_base. The device receives it when
                // "ZoomLevel" is in a list passed to SetConfigToDestination.
                m_base.ZoomLevel = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.initialfocuslevel", MinValue = 0, MaxValue = 100)]
        public virtual int BootFocusLevel
        {
            get { return m_base.BootFocusLevel; }
            set
            {
                if (value < 0 || value > 100)
                {
                    throw new InvalidRangeException();
                }

                m_base.BootFocusLevel = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.currentfocuslevel", MinValue = 0, MaxValue = 100)]
        public virtual int FocusLevel
        {
            // Same refresh-then-read pattern as ZoomLevel. A value set less than three seconds ago
            // is returned as set, and an older one is replaced by the device reading.
            get { GetSensorValue(); return m_base.FocusLevel; }
            set
            {
                if (value < 0 || value > 100)
                {
                    throw new InvalidRangeException();
                }

                m_base.FocusLevel = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.initialirislevel", MinValue = 0, MaxValue = 17)]
        public virtual int BootIrisLevel
        {
            get { return m_base.BootIrisLevel; }
            set
            {
                // Iris levels are 0 to 17 inclusive, a narrower range than zoom and focus.
                if (value < 0 || value > 17)
                {
                    throw new InvalidRangeException();
                }

                m_base.BootIrisLevel = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.currentirislevel", MinValue = 0, MaxValue = 17)]
        public virtual int IrisLevel
        {
            get { GetSensorValue(); return m_base.IrisLevel; }
            set
            {
                if (value < 0 || value > 17)
                {
                    throw new InvalidRangeException();
                }

                m_base.IrisLevel = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.shutterspeed",
            PossibleValues = "ShutterSpeedPossibleValues",
            IsPossibleValuesDynamic = true)]
        public virtual string ShutterSpeed
        {
            get
            {
                // Refreshes m_base.ShutterSpeed before the device code is mapped back to a label.
                GetSensorValue();

                // The table is chosen from the current format, so the same code gives different
                // labels: code 13 is "1/500" under "720p" and "1/425" under "720p50".
                Dictionary<string, int> dic = GetShutterSpeedDic(SensorFormat);

                int currentVal = m_base.ShutterSpeed;
                string retString = string.Empty;
                // Reverse lookup by value. The codes within each table are unique, so at most one
                // key matches. A code missing from the table returns an empty string.
                foreach (string key in dic.Keys)
                {
                    if (dic[key] == currentVal)
                    {
                        retString = key;
                    }
                }

                return retString;
            }
            set
            {
                // The label must exist in the current format's table. For example, "1/500" is
                // accepted under "720p" but throws under "720p50", where code 13 is labelled
                // "1/425".
                Dictionary<string, int> dic = GetShutterSpeedDic(SensorFormat);

                if (!dic.ContainsKey(value))
                {
                    throw new InvalidRangeException();
                }
                else
                {
                    // Stores the numeric device code, not the label. The getter maps it back.
                    m_base.ShutterSpeed = dic[value];
                }
            }
        }

        public virtual string ShutterSpeedPossibleValues
        {
            get
            {
                // Joins the current table's keys with commas in the dictionary's enumeration
                // order, giving the list that the attribute framework offers as valid values.
                StringBuilder retStr = new StringBuilder();
                Dictionary<string, int> dic = GetShutterSpeedDic(SensorFormat);

                foreach (string key in dic.Keys)
                {
                    if (retStr.Length != 0)
                    {
                        retStr.Append(',');
                    }

                    retStr.Append(key);
                }

                return retStr.ToString();
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.gainlevel", MinValue = 0, MaxValue = 7)]
        public virtual int GainLevel
        {
            // Gain is refreshed like the other volatile readings and is limited to 0 to 7.
            get { GetSensorValue(); return m_base.GainLevel; }
            set
            {
                if (value < 0 || value > 7)
                {
                    throw new InvalidRangeException();
                }

                m_base.GainLevel = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.brightlevel", MinValue = 0, MaxValue = 23)]
        public virtual int BrightLevel
        {
            // Brightness is refreshed like the other volatile readings and is limited to 0 to 23.
            get { GetSensorValue(); return m_base.BrightLevel; }
            set
            {
                if (value < 0 || value > 23)
                {
                    throw new InvalidRangeException();
                }

                m_base.BrightLevel = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.autoicr")]
        public virtual bool AutoICR
        {
            // Plain pass-through with no device refresh, unlike the level properties.
            get { return m_base.AutoICR; }
            set
            {
                m_base.AutoICR = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.icr")]
        public virtual bool ICR
        {
            get { return m_base.ICR; }
            set
            {
                m_base.ICR = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.autoicrthreshold", MinValue = 0, MaxValue = 100)]
        public virtual int AutoICRThresholdLevel
        {
            get { return m_base.AutoICRThresholdLevel; }
            set
            {
                m_base.AutoICRThresholdLevel = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.autofocus")]
        public virtual bool AutoFocus
        {
            // Read by PtzCommandValid, Focus, ProcessFocus and preset capture. Focus and
            // ProcessFocus set it to false when the user drives focus manually.
            get { return m_base.AutoFocus; }
            set
            {
                m_base.AutoFocus = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.whitebalance",
            PossibleValues = "WhiteBalancePossibleValues",
            IsPossibleValuesDynamic = true)]
        public virtual string WhiteBalance
        {
            get { return m_base.WhiteBalance; }
            set
            {
                // The value must be one of "auto", "indoor" or "outdoor", as listed by
                // WhiteBalancePossibleValues.
                if (!AttributeValidation.CheckStringPossibleValue(value.ToString(), this.WhiteBalancePossibleValues))
                {
                    throw new InvalidRangeException();
                }

                m_base.WhiteBalance = value;
            }
        }

        public virtual string WhiteBalancePossibleValues
        {
            get { return "auto,indoor,outdoor"; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.automaticexposure",
            PossibleValues = "AutomaticExposurePossibleValues",
            IsPossibleValuesDynamic = true)]
        public virtual string AutomaticExposure
        {
            get { return m_base.AutomaticExposure; }
            set
            {
                // The value must be one of the modes in AutomaticExposurePossibleValues.
                // SetConfigToDestination, CurrentAutoIris, PtzCommandValid and ProcessIris all
                // branch on the converted mode.
                if (!AttributeValidation.CheckStringPossibleValue(value.ToString(), this.AutomaticExposurePossibleValues))
                {
                    throw new InvalidRangeException();
                }

                m_base.AutomaticExposure = value;
            }
        }

        public virtual string AutomaticExposurePossibleValues
        {
            get { return "auto,shutter,iris,manual,bright"; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.useforptzcommands")]
        public virtual bool UseForPtzCommands
        {
            get { return m_base.UseForPtzCommands; }
            set
            {
                m_base.UseForPtzCommands = value;
            }
        }

        public virtual bool UseForPtz
        {
            // Alias used by the interface, returning the same flag as UseForPtzCommands.
            get { return this.UseForPtzCommands; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.usetransparentserialport")]
        public virtual bool UseTransparentSerialPort
        {
            get { return m_base.UseTransparentSerialPort; }
            set
            {
                m_base.UseTransparentSerialPort = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.transparentserialportinstance")]
        public virtual string TransparentSerialPortInstance
        {
            // Read-only here; the instance name comes from m_base.
            get { return m_base.TransparentSerialPortInstance; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.digitalzoomenable")]
        public virtual bool DigitalZoomEnable
        {
            get { return m_base.DigitalZoomEnable; }
            set
            {
                m_base.DigitalZoomEnable = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.initialdigitalzoomlevel", MinValue = 0, MaxValue = 100)]
        public virtual int BootDigitalZoomLevel
        {
            get { return m_base.BootDigitalZoomLevel; }
            set
            {
                if (value < 0 || value > 100)
                {
                    throw new InvalidRangeException();
                }

                m_base.BootDigitalZoomLevel = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.currentdigitalzoomlevel", MinValue = 0, MaxValue = 100)]
        public virtual int DigitalZoomLevel
        {
            // Refreshed like ZoomLevel. SetConfigToDestination decides whether digital or optical
            // zoom is sent, based on ZoomLevel reaching 100.
            get { GetSensorValue(); return m_base.DigitalZoomLevel; }
            set
            {
                if (value < 0 || value > 100)
                {
                    throw new InvalidRangeException();
                }

                m_base.DigitalZoomLevel = value;
            }
        }
        #endregion

        #region Object methods & properties
        /// <summary>
        /// Differs from the Id given to the base constructor: it uses VideoInputId, a "videoinput_"
        /// prefix and lower case.
        /// </summary>
        public override string ToString()
        {
            return string.Format("videoinput_{0}.sensor",
                    m_base.ReferencedVideoInput().VideoInputId).ToLower();
        }

        /// <summary>
        /// The Precise values come straight from m_base without a device refresh. InternalSetPreset
        /// stores them as the preset's zoom, focus and iris.
        /// </summary>
        public int PreciseZoom
        {
            get { return m_base.PreciseZoom; }
        }

        public int PreciseFocus
        {
            get { return m_base.PreciseFocus; }
        }

        public int PreciseIris
        {
            get { return m_base.PreciseIris; }
        }

        public bool CurrentAutoFocus
        {
            get { return this.AutoFocus; }
        }

        /// <summary>
        /// True unless the exposure mode is IRIS or MANUAL, the two modes where the iris is set by
        /// hand. For example, "shutter" and "bright" both report auto iris.
        /// </summary>
        public bool CurrentAutoIris
        {
            get
            {
                bool retValue = false;

                MediaProviderRpcSensorAutomaticExposureMode mode = VideoSensorBase.ConvertAutomaticExposure(this.AutomaticExposure);

                if ((mode != MediaProviderRpcSensorAutomaticExposureMode.IRIS) &&
                    (mode != MediaProviderRpcSensorAutomaticExposureMode.MANUAL))
                {
                    retValue = true;
                }

                return retValue;
            }
        }
        #endregion

        /// <summary>
        /// Passing null builds the full seven-key request. A caller-supplied dictionary is used as
        /// given, so its keys decide what is queried. ref lets the caller receive the dictionary
        /// created here.
        /// </summary>
        public virtual void GetConfigFromDestination(ref Dictionary<MediaProviderRpcSensorConfig, object> valuesList)
        {
            try
            {
                if (valuesList == null)
                {
                    // Each key starts as null, and m_base.GetStatusFromDestination is expected to
                    // fill in the device values. UpdateSensorValues depends on all seven keys
                    // being present.
                    valuesList = new Dictionary<MediaProviderRpcSensorConfig, Object>();

                    valuesList.Add(MediaProviderRpcSensorConfig.ZOOM_LEVEL,null);
                    valuesList.Add(MediaProviderRpcSensorConfig.DIGITAL_ZOOM_LEVEL,null);
                    valuesList.Add(MediaProviderRpcSensorConfig.FOCUS_LEVEL,null);
                    valuesList.Add(MediaProviderRpcSensorConfig.IRIS_LEVEL,null);
                    valuesList.Add(MediaProviderRpcSensorConfig.SHUTTER_SPEED,null);
                    valuesList.Add(MediaProviderRpcSensorConfig.GAIN_LEVEL,null);
                    valuesList.Add(MediaProviderRpcSensorConfig.BRIGTH,null);
                }

                m_base.GetStatusFromDestination(valuesList);
            }
            catch (Exception)
            {
                // Rethrows with the original stack trace, so device read failures reach
                // UpdateSensorValues and its callers.
                throw;
            }
        }

        /// <summary>
        /// Reconciles the requested property names with the current zoom and exposure modes, sends
        /// the result through m_base, and refreshes cached readings when exposure or focus mode was
        /// part of the request.
        /// </summary>
        public void SetConfigToDestination(PropertyNameList propNameList)
        {
            bool UpdateSensorConfig = false;

            // A null list means pushing the whole configuration, as Reset does. DigitalZoomLevel
            // is included only when digital zoom is enabled.
            if (propNameList == null)
            {
                propNameList = new PropertyNameList();
                propNameList.AddPropertyName("SensorFormat");
                propNameList.AddPropertyName("AutoICR");
                propNameList.AddPropertyName("ICR");
                propNameList.AddPropertyName("AutoICRThreshold");
                propNameList.AddPropertyName("WhiteBalance");
                propNameList.AddPropertyName("AutomaticExposure");
                propNameList.AddPropertyName("AutoFocus");
                propNameList.AddPropertyName("UseTransparentSerialPort");
                propNameList.AddPropertyName("DigitalZoomEnable");

                propNameList.AddPropertyName("ZoomLevel");
                if (DigitalZoomEnable)
                {
                    propNameList.AddPropertyName("DigitalZoomLevel");
                }
            }

            // With digital zoom on, optical and digital zoom are not sent together. The ZoomLevel
            // read below can itself refresh from the device if the cache is older than three
            // seconds.
            if (DigitalZoomEnable)
            {
                if (propNameList["ZoomLevel"] != null || propNameList["DigitalZoomLevel"] != null)
                {
                    // Optical zoom below 100 drops a requested DigitalZoomLevel. For example,
                    // ZoomLevel 60 with {ZoomLevel, DigitalZoomLevel} sends only {ZoomLevel}.
                    if (ZoomLevel < 100 && propNameList["DigitalZoomLevel"] != null)
                    {
                        PropertyNameList tempProp = new PropertyNameList();
                        // Copies every name except DigitalZoomLevel into a new list, leaving the
                        // caller's list unchanged.
                        foreach (string propName in propNameList.PropertyNames)
                        {
                            if (string.Compare(propName, "DigitalZoomLevel") != 0)
                            {
                                tempProp.AddPropertyName(propName);
                            }
                        }

                        propNameList = tempProp;
                    }
                    else //zoom == 100
                        if (ZoomLevel == 100 && propNameList["DigitalZoomLevel"] == null)
                        {
                            PropertyNameList tempProp = new PropertyNameList();
                            foreach (string propName in propNameList.PropertyNames)
                            {
                                if (string.Compare(propName, "ZoomLevel") != 0)
                                {
                                    tempProp.AddPropertyName(propName);
                                }
                            }

                            tempProp.AddPropertyName("DigitalZoomLevel");
                            propNameList = tempProp;
                        }
                }
            }

            // A mode change also sends the values that the new mode uses: SHUTTER adds
            // ShutterSpeed, IRIS adds IrisLevel, MANUAL adds all three manual values, and BRIGHT
            // adds BrightLevel. The null checks avoid adding a name twice.
            if (propNameList["AutomaticExposure"] != null)
            {
                // Exposure and focus mode changes alter device-controlled readings, so a refresh
                // is scheduled after the send.
                UpdateSensorConfig = true;

                MediaProviderRpcSensorAutomaticExposureMode mode = VideoSensorBase.ConvertAutomaticExposure(this.AutomaticExposure);
                switch (mode)
                {
                    case MediaProviderRpcSensorAutomaticExposureMode.SHUTTER:
                        if (null == propNameList["ShutterSpeed"])
                        {
                            propNameList.AddPropertyName("ShutterSpeed");
                        }

                        break;
                    case MediaProviderRpcSensorAutomaticExposureMode.IRIS:
                        if (null == propNameList["IrisLevel"])
                        {
                            propNameList.AddPropertyName("IrisLevel");
                        }

                        break;
                    case MediaProviderRpcSensorAutomaticExposureMode.MANUAL:
                        {
                            if (null == propNameList["ShutterSpeed"])
                            {
                                propNameList.AddPropertyName("ShutterSpeed");
                            }

                            if (null == propNameList["IrisLevel"])
                            {
                                propNameList.AddPropertyName("IrisLevel");
                            }

                            if (null == propNameList["GainLevel"])
                            {
                                propNameList.AddPropertyName("GainLevel");
                            }
                        }
                        break;
                    case MediaProviderRpcSensorAutomaticExposureMode.BRIGHT:
                        {
                            if (null == propNameList["BrightLevel"])
                            {
                                propNameList.AddPropertyName("BrightLevel");
                            }
                        }
                        break;

                    // Automatic mode needs no extra values, so only the mode itself is sent.
                    default:
                        break;
                }
            }

            if (propNameList["AutoFocus"] != null)
            {
                UpdateSensorConfig = true;
            }

            // On the null-list path, or when a name was added above, this is a different list
            // object from the caller's.
            m_base.SetConfigToDestination(propNameList);

            if (UpdateSensorConfig)
            {
               // GetSensorValue refreshes only if the cache is older than three seconds, so a
               // recent refresh can leave readings from before the change.
               GetSensorValue();
            }
        }

        #region PTZ Methods

        /// <summary>
        /// Membership in m_SupportedPtzCommands only, with no regard to the current modes.
        /// </summary>
        public bool SupportPtzCommand(PtzCommandType Command)
        {
            bool retValue = false;
            if (m_SupportedPtzCommands.Contains(Command))
            {
                retValue = true;
            }

            return retValue;
        }

        /// <summary>
        /// A command is valid only if it is supported and the modes allow it. The precise and point
        /// focus commands need autofocus off, and IRIS_PRECISE needs MANUAL or IRIS exposure. Every
        /// other supported command is always valid.
        /// </summary>
        public bool PtzCommandValid(PtzCommandType Command)
        {
            bool retValue = false;

            if (SupportPtzCommand(Command))
            {
                if (Command == PtzCommandType.FOCUS_PRECISE)
                {
                    if (!AutoFocus) retValue = true;
                }
                else
                    if (Command == PtzCommandType.SET_FOCUS_POINT)
                    {
                        if (!AutoFocus) retValue = true;
                    }
                    else
                        if (Command == PtzCommandType.IRIS_PRECISE)
                        {
                            MediaProviderRpcSensorAutomaticExposureMode mode = VideoSensorBase.ConvertAutomaticExposure(this.AutomaticExposure);

                            if (mode == MediaProviderRpcSensorAutomaticExposureMode.MANUAL ||
                                mode == MediaProviderRpcSensorAutomaticExposureMode.IRIS)
                            {
                                retValue = true;
                            }
                        }
                        else { retValue = true; }
            }

            return retValue;
        }

        /// <summary>
        /// Fixed-speed zoom: 1 drives one way, uint.MaxValue (all bits set, -1 as unsigned) the
        /// other way, and 0 stops. The decrement commands and any unlisted value stop.
        /// </summary>
        public void Zoom(PtzZoomCommand Command)
        {
            uint zoomCmd = 0;

            switch (Command)
            {
                case PtzZoomCommand.STOP:
                case PtzZoomCommand.ZOOM_IN_DECREMENT:
                case PtzZoomCommand.ZOOM_OUT_DECREMENT:
                    zoomCmd = 0u;
                    break;

                case PtzZoomCommand.ZOOM_IN_INCREMENT:
                    zoomCmd = 1u;
                    break;

                case PtzZoomCommand.ZOOM_OUT_INCREMENT:
                    zoomCmd = uint.MaxValue;
                    break;
            }

            // Sent under the key "Zoom", unlike the "Zoom_W_Speed" key used by the variable-speed
            // overload.
            m_base.SendCommandsToDestination(
                new Dictionary<string, object>
                {
                    {"Zoom", zoomCmd}
                });

            // After a stop, UpdateSensorValues reads the device immediately, bypassing the
            // three-second cache, so ZoomLevel reflects where the lens came to rest.
            if (zoomCmd == 0u)
            {
                UpdateSensorValues();
            }
        }

        /// <summary>
        /// Variable-speed zoom. ProcessZoom turns the speed into a signed step code. A zero speed
        /// or a stop-type command is followed by an immediate refresh.
        /// </summary>
        public void Zoom(PtzZoomCommand Command, int Speed)
        {
            Dictionary<string, object> Cmds = new Dictionary<string, object>();

            ProcessZoom(Command, Speed, ref Cmds);
            m_base.SendCommandsToDestination(Cmds);

            if (Speed == 0 || Command == PtzZoomCommand.ZOOM_IN_DECREMENT || Command == PtzZoomCommand.ZOOM_OUT_DECREMENT || Command == PtzZoomCommand.STOP)
            {
                UpdateSensorValues();
            }
        }

        public void Focus(PtzFocusCommand Command)
        {
            uint focusCmd = 0;

            Dictionary<string, object> Cmds = new Dictionary<string, object>();
            // Manual focus movement switches autofocus off, both in the cached property and as an
            // "AutoFocus" command in the same batch ahead of "Focus".
            if (AutoFocus)
            {
                AutoFocus = false;
                Cmds.Add("AutoFocus", AutoFocus);
            }

            switch (Command)
            {
                case PtzFocusCommand.STOP:
                case PtzFocusCommand.FOCUS_NEAR_DECREMENT:
                case PtzFocusCommand.FOCUS_FAR_DECREMENT:
                    focusCmd = 0u;
                    break;

                // FAR maps to 1 and NEAR to uint.MaxValue, mirroring the zoom direction codes.
                // STOP and the decrement commands give 0.
                case PtzFocusCommand.FOCUS_FAR_INCREMENT:
                    focusCmd = 1u;
                    break;

                case PtzFocusCommand.FOCUS_NEAR_INCREMENT:
                    focusCmd = uint.MaxValue;
                    break;
            }

            Cmds.Add("Focus", focusCmd);
            m_base.SendCommandsToDestination(Cmds);

            // Only a stop refreshes, so readings taken while focus is still moving are left to the
            // normal cache expiry.
            if (focusCmd == 0u)
            {
                UpdateSensorValues();
            }
        }

        /// <summary>
        /// Same refresh rule as variable zoom. Autofocus is turned off inside ProcessFocus only
        /// when Speed is non-zero.
        /// </summary>
        public void Focus(PtzFocusCommand Command, int Speed)
        {
            Dictionary<string, object>  Cmds = new Dictionary<string, object>();

            ProcessFocus(Command, Speed, ref Cmds);
            m_base.SendCommandsToDestination(Cmds);

            if (Speed == 0 ||
                Command == PtzFocusCommand.STOP ||
                Command == PtzFocusCommand.FOCUS_FAR_DECREMENT ||
                Command == PtzFocusCommand.FOCUS_NEAR_DECREMENT)
            {
                UpdateSensorValues();
            }
        }

        /// <summary>
        /// ProcessIris may also change the exposure mode so that the iris can move. The *_INCREMENT
        /// and STOP commands send 0 (stop) and trigger an immediate refresh. The fixed open and
        /// close steps do not.
        /// </summary>
        public void Iris(PtzIrisCommand Command)
        {
            Dictionary<string, object>  Cmds = new Dictionary<string, object>();

            ProcessIris(Command, ref Cmds);
            m_base.SendCommandsToDestination(Cmds);

            switch (Command)
            {
                case PtzIrisCommand.IRIS_CLOSE_INCREMENT:
                case PtzIrisCommand.STOP:
                case PtzIrisCommand.IRIS_OPEN_INCREMENT:
                    UpdateSensorValues();
                    break;
            }
        }

        /// <summary>
        /// Builds one batch from all three axes, so zoom, focus, iris and any mode switches reach
        /// the device together in a single call.
        /// </summary>
        public void Move(PtzZoomCommand ZoomCommand, int ZoomSpeed, PtzFocusCommand FocusCommand, int FocusSpeed, PtzIrisCommand IrisCommand)
        {
            Dictionary<string, object>  Cmds = new Dictionary<string, object>();

            ProcessZoom(ZoomCommand, ZoomSpeed, ref Cmds);
            ProcessFocus(FocusCommand, FocusSpeed, ref Cmds);
            ProcessIris(IrisCommand, ref Cmds);
            m_base.SendCommandsToDestination(Cmds);

            // Both speeds at zero means nothing is moving, so the device is read at once whatever
            // the iris command.
            if (ZoomSpeed == 0 && FocusSpeed == 0)
            {
                UpdateSensorValues();
            }
            else
            {
                // Otherwise the device is read only when every axis has a stop-type command: zoom
                // and focus STOP or decrement, and an iris increment or STOP, which ProcessIris
                // maps to 0.
                if ((ZoomCommand == PtzZoomCommand.STOP ||
                    ZoomCommand == PtzZoomCommand.ZOOM_IN_DECREMENT ||
                    ZoomCommand == PtzZoomCommand.ZOOM_OUT_DECREMENT) &&
                    (FocusCommand == PtzFocusCommand.STOP ||
                    FocusCommand == PtzFocusCommand.FOCUS_NEAR_DECREMENT ||
                    FocusCommand == PtzFocusCommand.FOCUS_FAR_DECREMENT) &&
                    (IrisCommand == PtzIrisCommand.IRIS_CLOSE_INCREMENT ||
                    IrisCommand == PtzIrisCommand.STOP ||
                    IrisCommand == PtzIrisCommand.IRIS_OPEN_INCREMENT))
                {
                    UpdateSensorValues();
                }
            }           
        }

        /// <summary>
        /// Sends a one-shot focus trigger with a null value. Nothing is refreshed afterwards.
        /// </summary>
        public void TriggerFocus()
        {
            m_base.SendCommandsToDestination(
                new Dictionary<string, object>
                {
                    {"TriggerFocus", null}
                });
        }
        #endregion

        #region ICommonVideoSensor
        /// <summary>
        /// Allow the caller to enable or disable AutoFocus in one step
        /// </summary>
        public void SetAutoFocus(bool On)
        {
            // Does nothing if the mode already matches. Otherwise it goes through
            // SetConfigToDestination, which also schedules a refresh because AutoFocus is in the
            // list.
            if (AutoFocus != On)
            {
                AutoFocus = On;
                PropertyNameList PropNameList = new PropertyNameList();
                PropNameList.AddPropertyName("AutoFocus");

                this.SetConfigToDestination(PropNameList);
            }
        }

        /// <summary>
        /// Allow the caller to enable or disable AutoIris in one step
        /// </summary>
        public void SetAutoIris(bool On)
        {
            PropertyNameList PropNameList = new PropertyNameList();

            // The target mode is chosen so that iris control matches On. Turning it on from IRIS
            // or MANUAL selects "auto". Turning it off moves SHUTTER to "iris" and any other
            // non-manual mode to "manual".
            MediaProviderRpcSensorAutomaticExposureMode mode = VideoSensorBase.ConvertAutomaticExposure(this.AutomaticExposure);

            // In IRIS or MANUAL mode the iris is already manual, so only turning auto iris on...
            if (mode == MediaProviderRpcSensorAutomaticExposureMode.IRIS ||
                mode == MediaProviderRpcSensorAutomaticExposureMode.MANUAL)
            {
                if (On)
                {
                    AutomaticExposure = "auto";
                    PropNameList.AddPropertyName("AutomaticExposure");
                }
            }
            else if (!On)
            {
                if (mode == MediaProviderRpcSensorAutomaticExposureMode.SHUTTER)
                {
                    AutomaticExposure = "iris";
                }
                else
                {
                    AutomaticExposure = "manual";
                }

                PropNameList.AddPropertyName("AutomaticExposure");
            }

            if (PropNameList.Count > 0)
            {
                // Calls m_base directly rather than this class's SetConfigToDestination, so the
                // mode-dependent values are not added and no refresh follows.
                m_base.SetConfigToDestination(PropNameList);
            }
        }

        /// <summary>
        /// Request the senor to move to a specific preset
        /// Multithread operation are handled.
        /// </summary>
        public void GotoPreset(int Preset)
        {
            // This null check is under the lock. The worker sets m_GotoPresetThread to null only
            // under the lock, after seeing no pending preset.
            lock (m_GotoPresetThreadLock)
            {
            // No worker running: record the preset and start a new worker. A worker already
            // running picks up the new value in the else branch.
            if (m_GotoPresetThread == null)
            {
                lock (m_GotoPresetThreadLock)
                {
                    m_PresetToApply = Preset;

                    // The worker applies presets until none is pending. For example, requests 3, 5
                    // and 7 arriving while 3 is being applied result in 3 and then 7; 5 is
                    // overwritten before the worker reads it.
                    m_GotoPresetThread = new Thread(new ThreadStart(() =>
                    {
                        while (true)
                        {
                            int presetToApply = -1;

                            lock (m_GotoPresetThreadLock)
                            {
                                // Takes the pending preset and clears it in one locked step, so a
                                // request that arrives during InternalGotoPreset is seen by the
                                // check below.
                                presetToApply = m_PresetToApply;
                                m_PresetToApply = -1;
                            }

                            // Runs outside the lock, so callers can queue a new preset while the
                            // device is moving.
                            InternalGotoPreset(presetToApply);
                            UpdateSensorValues();
                            
                            lock (m_GotoPresetThreadLock)
                            {
                                // The exit decision and the clearing of m_GotoPresetThread happen
                                // under the same lock as the caller's null check. A caller then
                                // either sees the worker still active and sets the pending value,
                                // or sees null and starts a new worker.
                                if (m_PresetToApply == -1)
                                {
                                    m_GotoPresetThread = null;
                                    break;
                                }
                            }                               
                        }

                        return;

                    }));
                }

                // Start is called while the lock is held. The worker's first pass reads the preset
                // stored just above.
                m_GotoPresetThread.Start();
            }
            else
            {
                lock (m_GotoPresetThreadLock)
                {
                    // Overwrites any pending preset that has not yet been taken. The running
                    // worker loops again because m_PresetToApply is no longer -1.
                    m_PresetToApply = Preset;
                }
            }
            }
        }


        /// <summary>
        /// Captures the current lens and exposure state into the given preset slot (see
        /// InternalSetPreset).
        /// </summary>
        public void SetPreset(int Preset)
        {
            this.InternalSetPreset(Preset);
        }

        public void ClearPreset(int Preset)
        {
            VideoSensorPresetSonyFcb preset = null;

            // Unknown presets are ignored. A known one stays stored but inactive, so
            // InternalGotoPreset skips it until SetPreset activates it again.
            if (m_Presets.TryGetPresetConfiguration(Preset, out preset))
            {
                if (preset.Active)
                {
                    preset.Active = false;
                    preset.Save();
                }
            }
        }

        public void GotoHome()
        {
            // Home is the preset stored under int.MaxValue. It is applied on the caller's thread,
            // not through the GotoPreset worker.
            this.InternalGotoPreset(int.MaxValue);
            UpdateSensorValues();
        }

        public void SetHome()
        {
            this.InternalSetPreset(int.MaxValue);
        }
        public void ClearHome()
        {
            // Sends a clear command to the device only. The int.MaxValue entry in m_Presets is
            // left as it is.
            this.m_base.SendCommandsToDestination(
                new Dictionary<string, object>
                {
                    {"ClearHome", (uint)0}
                });
        }


        /// <summary>
        /// Reset the camera to default state
        /// </summary>
        public void Reset()
        {
            PropertyNameList propList = new PropertyNameList();
            propList.AddPropertyName("Reset");

            // Sends the "Reset" command first, then the full configuration (null list), so the
            // stored settings are re-applied after the reset.
            SetConfigToDestination(propList);
            SetConfigToDestination(null);
        }

        public bool SupportPtzPrivacy()
        {
            // Privacy zones, pan/tilt and text overlays are reported as unsupported, with zero
            // counts, and their setters do nothing.
            return false;
        }

        public void SetPrivacyZone(int Zone, Dictionary<string, object> Commands) { }
        public int PrivacyZoneCount()
        {
            return 0;
        }


        public void SetPanTilt(int Pan, int Tilt) { }

        public bool SupportText()
        {
            return false;
        }

        public int TextLineCount()
        {
            return 0;
        }

        public void SetSensorText(int Line, Dictionary<string, object> Commands) { }

        public void GotoPosition(bool relative, Dictionary<VideoSensorCommand, int> Values)
        {
            // Delegated entirely to m_base.
            m_base.GotoPosition(relative, Values);
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Helper method to get the different dictionary.
        /// </summary>
        private Dictionary<string, int> GetShutterSpeedDic(string Format)
        {
            // The comparison ignores case. "720p" or "1080p30" selects the 60 table; any other
            // format, including null and "720p50", selects the 50 table.
            Dictionary<string, int> retValue = m_ShutterSpeedLut60;

            if (string.Compare(Format, "720p", true) == 0 ||
                string.Compare(Format, "1080p30", true) == 0)
            {
                retValue = m_ShutterSpeedLut60;
            }
            else
            {
                retValue = m_ShutterSpeedLut50;
            }

            return retValue;
        }

        /// <summary>
        /// Update the sensor state manipulating zoom or inis.
        /// </summary>
        private void GetSensorValue()
        {
            // Refreshes only when the cache is strictly older than three seconds. For example,
            // with a refresh at time t, a read at t+2s uses the cache and a read at t+4s queries
            // the device.
            lock (this)
            {
                if (DateTime.Now - m_VolatileValueTs > VOLATILE_DATE_TTL)
                {
                    UpdateSensorValues();
                }
            }
        }

        /// <summary>
        /// Worker method. We want to avoid multithreading HW access when updating values.
        /// </summary>
        private void UpdateSensorValues()
        {
            Dictionary<MediaProviderRpcSensorConfig, object> valuesList = null;
            // The device read and the timestamp update happen under the same lock as
            // GetSensorValue, so concurrent readers don't trigger overlapping reads.
            lock (this)
            {
                // Starting from null requests all seven readings (see GetConfigFromDestination).
                GetConfigFromDestination(ref valuesList);
                m_VolatileValueTs = DateTime.Now;
            }

            // Convert.ToInt32 turns a null entry into 0, so a reading the device did not fill in
            // is stored as 0.
            m_base.ZoomLevel = Convert.ToInt32(valuesList[MediaProviderRpcSensorConfig.ZOOM_LEVEL]);
            m_base.DigitalZoomLevel = Convert.ToInt32(valuesList[MediaProviderRpcSensorConfig.DIGITAL_ZOOM_LEVEL]);
            m_base.FocusLevel = Convert.ToInt32(valuesList[MediaProviderRpcSensorConfig.FOCUS_LEVEL]);
            m_base.IrisLevel = Convert.ToInt32(valuesList[MediaProviderRpcSensorConfig.IRIS_LEVEL]);
            m_base.ShutterSpeed = Convert.ToInt32(valuesList[MediaProviderRpcSensorConfig.SHUTTER_SPEED]);
            m_base.GainLevel = Convert.ToInt32(valuesList[MediaProviderRpcSensorConfig.GAIN_LEVEL]);
            m_base.BrightLevel = Convert.ToInt32(valuesList[MediaProviderRpcSensorConfig.BRIGTH]);
        }


        private void InternalGotoPreset(int PresetId)
        {
            VideoSensorPresetSonyFcb presetInfo = null;
            // Unknown or inactive presets are ignored without sending anything.
            if (m_Presets.TryGetPresetConfiguration(PresetId, out presetInfo))
            {
                if (presetInfo.Active)
                {
                    Dictionary<string, object> Commands = new Dictionary<string, object>();

                    // Updates the cached focus and exposure modes first, so later reads and
                    // PtzCommandValid reflect the preset even before the device confirms it.
                    this.AutoFocus = presetInfo.AutoFocus;

                    // Goes through the validated setter, which throws if the converted mode string
                    // is not one of AutomaticExposurePossibleValues.
                    this.AutomaticExposure = VideoSensorBase.ConvertBackAutomaticExposure((MediaProviderRpcSensorAutomaticExposureMode)presetInfo.AutomaticExposure);
                    Commands.Add("GotoZoom", (UInt32)presetInfo.ZoomLevel);
                    Commands.Add("AutoFocus", presetInfo.AutoFocus);

                    // A focus position is sent only for manual focus. With autofocus the device
                    // sets focus itself.
                    if (!presetInfo.AutoFocus)
                    {
                        Commands.Add("GotoFocus", presetInfo.FocusLevel);
                    }

                    Commands.Add("AutomaticExposure", (UInt32)presetInfo.AutomaticExposure);
                    // Sends only the values that the stored mode uses, mirroring what
                    // InternalSetPreset captured. Automatic mode adds nothing more.
                    switch ((MediaProviderRpcSensorAutomaticExposureMode)presetInfo.AutomaticExposure)
                    {
                        case MediaProviderRpcSensorAutomaticExposureMode.BRIGHT:
                            Commands.Add("BrightLevel", (UInt32)presetInfo.BrightLevel);
                            break;

                        case MediaProviderRpcSensorAutomaticExposureMode.IRIS:
                            Commands.Add("Iris", (UInt32)presetInfo.IrisLevel);
                            break;

                        case MediaProviderRpcSensorAutomaticExposureMode.SHUTTER:
                            Commands.Add("ShutterSpeed", (UInt32)presetInfo.ShutterSpeed);
                            break;

                        case MediaProviderRpcSensorAutomaticExposureMode.MANUAL:
                            Commands.Add("GainLevel", (UInt32)presetInfo.GainLevel);
                            Commands.Add("Iris", (UInt32)presetInfo.IrisLevel);
                            Commands.Add("ShutterSpeed", (UInt32)presetInfo.ShutterSpeed);
                            break;
                    }

                    m_base.SendCommandsToDestination(Commands);
                }
            }
        }

        private void InternalSetPreset(int PresetId)
        {
            try
            {
                VideoSensorPresetSonyFcb preset = null;
                // Creates the slot on first use, so SetPreset and SetHome work for any number,
                // including int.MaxValue.
                if (!m_Presets.TryGetPresetConfiguration(PresetId, out preset))
                {
                    preset = m_Presets.CreatePreset(PresetId);
                }

                preset.Active = true;

                // Zoom, focus and iris come from the Precise values in m_base. Brightness and gain
                // come from this class's properties, which may refresh from the device first.
                preset.ZoomLevel = m_base.PreciseZoom;

                preset.AutoFocus = this.AutoFocus;

                // Focus is captured only for manual focus. Fields not used by the current modes
                // keep whatever the preset held before.
                if (!this.AutoFocus)
                {
                    preset.FocusLevel = m_base.PreciseFocus;
                }

                MediaProviderRpcSensorAutomaticExposureMode aem = VideoSensorBase.ConvertAutomaticExposure(AutomaticExposure);
                preset.AutomaticExposure = (int)aem;

                // Captures only the values the current exposure mode uses, so InternalGotoPreset
                // later sends back the same set.
                switch (aem)
                {
                    case MediaProviderRpcSensorAutomaticExposureMode.BRIGHT:
                        {
                            preset.BrightLevel = this.BrightLevel;
                        }
                        break;

                    case MediaProviderRpcSensorAutomaticExposureMode.IRIS:
                        {
                            preset.IrisLevel = m_base.PreciseIris;
                        }
                        break;

                    case MediaProviderRpcSensorAutomaticExposureMode.SHUTTER:
                        {
                            preset.ShutterSpeed = m_base.ShutterSpeed;
                        }
                        break;

                    case MediaProviderRpcSensorAutomaticExposureMode.MANUAL:
                        {
                            preset.GainLevel = this.GainLevel;
                            preset.IrisLevel = m_base.PreciseIris;
                            preset.ShutterSpeed = m_base.ShutterSpeed;
                        }
                        break;
                }

                preset.Save();
            }
            catch (Exception ex)
            {
                // Failures are written to the console and not rethrown, so SetPreset and SetHome
                // return normally even if nothing was saved.
                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Maps speed to a step code with (|Speed|*8+92)/100. Speeds 1, 50 and 100 give 1, 4 and 8,
        /// so codes 1 to 8 cover 1 to 100. Zoom out negates the code before the cast to uint.
        /// </summary>
        private void ProcessZoom(PtzZoomCommand Command, int Speed, ref Dictionary<string, object> Cmds)
        {
            uint zoomCmd = 0;
            if (Speed == 0)
            {
                zoomCmd = 0u;
            }
            else
            {
                switch (Command)
                {
                    case PtzZoomCommand.STOP:
                    case PtzZoomCommand.ZOOM_IN_DECREMENT:
                    case PtzZoomCommand.ZOOM_OUT_DECREMENT:
                        zoomCmd = 0u;
                        break;

                    case PtzZoomCommand.ZOOM_IN_INCREMENT:
                        // Integer division rounds down: Speed 30 gives (240+92)/100 = 3. The sign
                        // of Speed is dropped, so the command alone sets the direction.
                        int ZoomInSpeed = (Math.Abs(Speed) * 8 + 92) / 100;
                        zoomCmd = (uint)ZoomInSpeed;
                        break;

                    case PtzZoomCommand.ZOOM_OUT_INCREMENT:
                        // In the default unchecked context, -8 cast to uint becomes 4294967288,
                        // which is how direction is encoded in the unsigned value.
                        int ZoomOutSpeed = -((Math.Abs(Speed) * 8 + 92) / 100);
                        zoomCmd = (uint)ZoomOutSpeed;
                        break;
                }
            }

            // Dictionary.Add throws if the key exists, so each batch can hold one zoom entry. Move
            // relies on calling this once.
            Cmds.Add("Zoom_W_Speed", zoomCmd); 
        }

        /// <summary>
        /// Uses the same speed formula as ProcessZoom: FAR gives a positive code and NEAR a negated
        /// one.
        /// </summary>
        private void ProcessFocus(PtzFocusCommand Command, int Speed, ref Dictionary<string, object>  Cmds)
        {
            uint focusCmd = 0;

            if (Speed == 0)
            {
                focusCmd = 0u;
            }
            else
            {
                 // Any non-zero speed turns autofocus off, even with a STOP command. Speed 0
                 // leaves the autofocus mode as it is.
                 if (AutoFocus)
                {
                    AutoFocus = false;
                    Cmds.Add("AutoFocus", AutoFocus);
                }

                switch (Command)
                {
                    case PtzFocusCommand.STOP:
                    case PtzFocusCommand.FOCUS_NEAR_DECREMENT:
                    case PtzFocusCommand.FOCUS_FAR_DECREMENT:
                        focusCmd = 0u;
                        break;

                    case PtzFocusCommand.FOCUS_FAR_INCREMENT:
                        int FocusInSpeed = (Math.Abs(Speed) * 8 + 92) / 100;
                        focusCmd = (uint)FocusInSpeed;
                        break;

                    case PtzFocusCommand.FOCUS_NEAR_INCREMENT:
                        int FocusOutSpeed = -((Math.Abs(Speed) * 8 + 92) / 100);
                        focusCmd = (uint)FocusOutSpeed;
                        break;
                }
            }


            // Always added, as 0 when stopping, so the device receives an explicit focus stop.
            Cmds.Add("Focus_W_Speed", focusCmd);
        }

        private void ProcessIris(PtzIrisCommand Command, ref Dictionary<string, object>  Cmds)
        {
            uint irisCmd = 0;

            // Before any iris command, including STOP, the exposure mode is moved to one where the
            // iris is set by hand: SHUTTER becomes "iris", and auto or bright becomes "manual".
            MediaProviderRpcSensorAutomaticExposureMode mode = VideoSensorBase.ConvertAutomaticExposure(AutomaticExposure);
            if (mode != MediaProviderRpcSensorAutomaticExposureMode.IRIS &&
                mode != MediaProviderRpcSensorAutomaticExposureMode.MANUAL)
            {
                if (mode == MediaProviderRpcSensorAutomaticExposureMode.SHUTTER)
                {
                    AutomaticExposure = "iris";
                }
                else
                {
                    AutomaticExposure = "manual";
                }

                // The mode is sent as its string name here, whereas InternalGotoPreset sends it as
                // a numeric mode.
                Cmds.Add("AutomaticExposure", AutomaticExposure);
            }

            // Only the fixed steps move: OPEN gives 1 and CLOSE gives uint.MaxValue. STOP and the
            // increment commands send 0.
            switch (Command)
            {
                case PtzIrisCommand.IRIS_CLOSE_INCREMENT:
                case PtzIrisCommand.STOP:
                case PtzIrisCommand.IRIS_OPEN_INCREMENT:
                    irisCmd = 0u;
                    break;

                case PtzIrisCommand.IRIS_OPEN_FIXED:
                    irisCmd = 1u;
                    break;

                case PtzIrisCommand.IRIS_CLOSE_FIXED:
                    irisCmd = uint.MaxValue;
                    break;
            }

            Cmds.Add("Iris", irisCmd);
        }
        #endregion
    }
}
