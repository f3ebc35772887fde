using System;
using System.Collections.Generic;
using Ion.Framework;
using Ion.Services.Media.Common;
using Ion.OnVif.Client;
using Ion.OnVif.Client.PtzService;
using Ion.OnVif.Client.DeviceIOService;
using Ion.Services.Ports.Common;
using Ion.Services.Core.Common;

namespace Ion.Services.Media.Video
{
    /// <summary>
    /// Driver for a camera module whose PTZ input is mapped into named sensor command entries such
    /// as "VideoZoomDirection" and "VideoZoomSpeed".
    /// </summary>
    public class VideoSensorTamronMp1010m : VideoSensorCommon
    {
        #region Capabilities

        /// <summary>
        /// Returns a combination of capability flags supported by the ImagingService
        /// </summary>
        public override ImagingFeatures SupportedImagingFeatures
        {
            get { return default(ImagingFeatures); }
        }

        /// <summary>
        /// Returns a combination of move flags to specify if a move is an absolute, relative or continuous
        /// move supported by the ImagingService
        /// </summary>
        public override ImagingMoveOptions SupportedImagingMoveOptions
        {
            get { return default(ImagingMoveOptions); }
        }

        public override string SensorFormatPossibleValues
        {
            get { return default(string); }
        }

        #endregion
        #region Properties
        /// <summary>
        /// Gets/Sets Mirror
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.mirror", ReadAccess = 4, WriteAccess = 4, PossibleValues = "MirrorValues", IsPossibleValuesDynamic = true, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public string Mirror
        {
            get { return default(string); }
            set { }
        }
        public string MirrorValues
        {
            get { return default(string); }
        }
        /// <summary>
        /// Gets/Sets Boot Zoom Level
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.initialzoomlevel", ReadAccess = 4, WriteAccess = 4, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, MinValue = 0, MaxValue = 100)]
        public virtual int BootZoomLevel
        {
            get { return 0; } set { }
        }

        /// <summary>
        /// The 0 to 100 range in the attribute is the same as the boot zoom level, so a boot value
        /// can be copied into the current level without rescaling.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.currentzoomlevel", ReadAccess = 4, WriteAccess = 4, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, MinValue = 0, MaxValue = 100)]
        public override int ZoomLevel
        {
            get { return 0; }
            set {}
        }
        /// <summary>
        /// Gets/Sets BootFocusLevel
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.initialfocuslevel", ReadAccess = 4, WriteAccess = 4, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, MinValue = 0, MaxValue = 100)]
        public virtual int BootFocusLevel
        {
            get { return 0; } set { }
        }
        /// <summary>
        /// Gets/Sets Focus Level
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.currentfocuslevel", ReadAccess = 4, WriteAccess = 4, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, MinValue = 0, MaxValue = 100)]
        public virtual int FocusLevel
        {
            get { return 0; } set { }
        }

        /// <summary>
        /// Gets/Sets Boot Iris Level
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.initialirislevel", ReadAccess = 4, WriteAccess = 4, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, MinValue = 0, MaxValue = 17)]
        public virtual int BootIrisLevel
        {
            get { return 0; } set { }
        }
        /// <summary>
        /// Gets/Sets Iris Level
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.currentirislevel", ReadAccess = 4, WriteAccess = 4, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, MinValue = 4, MaxValue = 17)]
        public virtual int IrisLevel
        {
            get
            {
                return 0;
            }
            set
            {

            }
        }

        /// <summary>
        /// Gets/Sets Shutter speed
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.shutterspeed", ReadAccess = 4, WriteAccess = 4, PossibleValues = "ShutterSpeedPossibleValues", IsPossibleValuesDynamic = true, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public override string ShutterSpeed
        {
            get { return default(string); } set { }
        }

        public override string ShutterSpeedPossibleValues
        {
            get { return default(string); }
        }

        /// <summary>
        /// Gets/Sets Gain Level
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.gainlevel", ReadAccess = 4, WriteAccess = 4, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, MinValue = 0, MaxValue = 15)]
        public virtual int GainLevel
        {
            get { return 0; } set { }
        }
        /// <summary>
        /// Gets/Sets Gain Limit
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.gainlimit", ReadAccess = 4, WriteAccess = 4, PossibleValues = "GainLimitPossibleValues", IsPossibleValuesDynamic = true, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public virtual int GainLimit
        {
            get { return 0; } set { }
        }
        public virtual string GainLimitPossibleValues
        {
            get { return default(string); }
        }

        /// <summary>
        /// Gets/Sets Auto Focus
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.autofocus", ReadAccess = 4, WriteAccess = 4, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public virtual bool AutoFocus
        {
            get { return default(bool); } set { }
        }

        /// <summary>
        /// Gets/Sets White Balance
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.whitebalance", ReadAccess = 4, WriteAccess = 4, PossibleValues = "WhiteBalancePossibleValues", IsPossibleValuesDynamic = true, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public virtual string WhiteBalance
        {
            get { return default(string); }
            set { }
        }
        public virtual string WhiteBalancePossibleValues
        {
            get { return default(string); }
        }

        [PropertyAttribute(ComponentAttributeName = "#.automaticexposure", ReadAccess = 4, WriteAccess = 4, PossibleValues = "AutomaticExposurePossibleValues", IsPossibleValuesDynamic = true, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public override ExposureMode AutomaticExposure
        {
            get { return default(ExposureMode); }
            set { }
        }
        public virtual string AutomaticExposurePossibleValues
        {
            get { return default(string); }
        }
        public override bool UseForPtz
        {
            get { return default(bool); }
        }
        /// <summary>
        /// Gets/Sets Wide Dynamic Range
        /// </summary>       
        [PropertyAttribute(ComponentAttributeName = "#.widedynamicrange", ReadAccess = 4, WriteAccess = 4, PossibleValues = "WideDynamicRangePossibleValues", IsPossibleValuesDynamic = true, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public virtual string WideDynamicRange
        {
            get { return default(string); }
            set { }
        }
        public virtual string WideDynamicRangePossibleValues
        {
            get { return default(string); }
        }

        #region Paralell Comm. Extensions
        /// <summary>
        /// Gets/Sets UseTransparentSerialPort
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.usetransparentserialport", ReadAccess = 4, WriteAccess = 4, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, ExportOrder = 10)]
        public virtual bool UseTransparentSerialPort
        {
            get { return default(bool); }
            set { }
        }

        /// <summary>
        /// Shared by all instances and all subclasses, because the field is static. Adding or
        /// removing an entry changes the advertised PTZ commands for every sensor of this type.
        /// Only relative moves are listed for focus and iris, which matches Move taking a direction
        /// and no target position for them.
        /// </summary>
        protected static List<PtzCommandType> m_SupportedPtzCommands = new List<PtzCommandType> { PtzCommandType.PtzAbsoluteMove, PtzCommandType.PtzContinuousMove, PtzCommandType.PtzRelativeMove, PtzCommandType.PtzZoomAbsoluteMove, PtzCommandType.PtzZoomContinuousMove, PtzCommandType.PtzZoomRelativeMove, PtzCommandType.PtzFocusRelativeMove, PtzCommandType.PtzIrisRelativeMove};

        /// <summary>
        /// Gets/Sets TransparentSerialPortInstance
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.transparentserialportinstance", ReadAccess = 4, WriteAccess = 4, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public virtual string TransparentSerialPortInstance
        {
            get { return default(string); }
        }
        #endregion
        /// <summary>
        /// Gets/Sets ColorGain
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.colorgain", ReadAccess = 4, WriteAccess = 4, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, MinValue = 0, MaxValue = 14)]
        public virtual int ColorGain
        {
            get { return 0; }
            set { }
        }

        /// <summary>
        /// Gets/Sets ImageStabilization
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.imagestabilization", ReadAccess = 4, WriteAccess = 4, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public virtual bool ImageStabilization
        {
            get { return default(bool); }
            set { }
        }

        /// <summary>
        /// Gets/Sets Defog
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.defog", ReadAccess = 4, WriteAccess = 4, PossibleValues="DefogPossibleValues", IsPossibleValuesDynamic = true, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public virtual string Defog
        {
            get { return default(string); }
            set { }
        }
        public virtual string DefogPossibleValues
        {
            get { return default(string); }
        }
        /// <summary>
        /// Gets/Sets NoiseReduction
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.noisereduction", ReadAccess = 4, WriteAccess = 4, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, MinValue = 0, MaxValue = 5)]
        public virtual int NoiseReduction
        {
            get { return 0; }
            set { }
        }

        /// <summary>
        /// Gets Temperature
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.temperature", ReadAccess = 4, WriteAccess = 4, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, MeasuringUnit = "°C")]
        public virtual double Temperature
        {
            get
            {
                return default(double);
            }
        }       

        /// <summary>
        /// Gets/Sets BacklightCompensation
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.backlightcompensation", ReadAccess = 4, WriteAccess = 4, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public virtual bool BacklightCompensation
        {
            get { return default(bool); }
            set { }
        }
#endregion

        #region Operations
               
        /// <summary>
        /// Initializes the VideoSensor, binds to the respective Ports instance
        /// </summary>
        public override void Initialize()
        {
          
        }
        /// <summary>
        /// Gets the Auto Focus status of the Sensor
        /// </summary>
        public override bool CurrentAutoFocus
        {
            get { return default(bool); }
        }
        /// <summary>
        /// Gets the Auto Iris status of the Sensor
        /// </summary>
        public override bool CurrentAutoIris
        {
            get { return default(bool); }
        }

        /// <summary>
        /// Get Config Data into the value dictionary list
        /// </summary>
        /// <param name="valuesList">VariableList delegate to be filled(valuesList[DevcieCfg2,CameraMode1] = DevcieCfg2)</param>
        public override void GetConfigFromDestination(ref  Dictionary<MediaProviderRpcSensorConfig, object> valuesList)
        {
        }

        /// <summary>
        /// Sends Config to the Destination device
        /// </summary>
        /// <param name="propNameList">PropertyNameList that shall be sent to the destination device</param>
        public override void SetConfigToDestination(PropertyNameList propNameList)
        {
        }
       
        /// <summary>
        /// Zooms in or out with default zoom speed
        /// </summary>
        /// <param name="Command">PTZ zoom enumeration</param>
        public override void Zoom(PtzZoomCommand Command)
        {       
        }
        /// <summary>
        /// Zooms in or out by specifying zoom speed
        /// </summary>
        /// <param name="Command">PTZ zoom enumeration</param>
        /// <param name="Speed">Ptz zoom Speed</param>
        public override void Zoom(PtzZoomCommand Command, int Speed)
        {
        }
        /// <summary>
        /// Focus far or near
        /// </summary>
        /// <param name="Command">PTZ focus enumeration</param>
        public override void Focus(PtzFocusCommand Command)
        {
        }
        /// <summary>
        /// Focus far or near by specifying focus speed
        /// </summary>
        /// <param name="Command">PTZ focus enumeration</param>
        /// <param name="Speed">Ptz focus Speed</param>
        public override void Focus(PtzFocusCommand Command, int Speed)
        {       
        }
        /// <summary>
        /// Iris close or open
        /// </summary>
        /// <param name="Command">PTZ iris enumeration</param>
        public override void Iris(PtzIrisCommand Command)
        {       
        }
        /// <summary>
        /// Move PTZ
        /// </summary>
        /// <param name="ZoomCommand">PTZ zoom command</param>
        /// <param name="ZoomSpeed">Zoom speed</param>
        /// <param name="FocusCommand">PTZ focus command</param>
        /// <param name="FocusSpeed">Focus speed</param>
        /// <param name="IrisCommand">PTZ iris command</param>
        public override void Move(PtzZoomCommand ZoomCommand, int ZoomSpeed, PtzFocusCommand FocusCommand, int FocusSpeed, PtzIrisCommand IrisCommand)
        {
            // The three helpers write into this one dictionary. Keys are set through the indexer,
            // so a key written twice is overwritten and never throws. Each helper sets
            // "VideoWriteFlag" to 3, so the order of the calls does not change that entry.
            Dictionary<string, object> cmds = new Dictionary<string, object>();
            // Zoom goes first. Focus and iris use their own direction and speed keys, so changing
            // the order only affects the shared write flag, and every helper writes the same
            // value.
            ProcessZoom(ZoomCommand, ZoomSpeed, ref cmds);
            ProcessFocus(FocusCommand, FocusSpeed, ref cmds);
            ProcessIris(IrisCommand, ref cmds);
        }               

        /// <summary>
        /// Trigger focus `one push`
        /// </summary>
        public override void TriggerFocus()
        {}
        /// <summary>
        /// Trigger white balance
        /// </summary>
        public override void TriggerWhiteBalance()
        {
        }
        /// <summary>
        /// Turn auto focus on or off
        /// </summary>
        /// <param name="On">On or off value</param>
        public override void SetAutoFocus(bool On)
        {
        }
        /// <summary>
        /// Turn auto iris on or off. The feature might not be supported by the device, in which case the call will be ignored.
        /// </summary>
        /// <param name="On">On or off value</param>
        public override void SetAutoIris(bool On)
        {
        }
       
        /// <summary>
        /// Resets the connection with the Serial Port (and in the case of ONVIF sensor tries to initiate ONVIF connetion)
        /// </summary>
        public override void Reset()
        {
        }

        /// <summary>
        /// A combination of flags set to indicate for which PTZ ZOOM modes this sensor supports
        /// </summary>
        public override VideoSensorAvailableZoomModes AvailableZoomModes
        {
            get { return default(VideoSensorAvailableZoomModes); }
        }

        /// <summary>
        /// A combination of flags set to indicate for which PTZ FOCUS modes this sensor supports
        /// </summary>
        public override VideoSensorAvailableFocusModes AvailableFocusModes
        {
            get { return default(VideoSensorAvailableFocusModes); }
        }

        /// <summary>
        /// Updates sensor version based on Action rom version
        /// </summary>
        /// <param name="romVersion">Action rom version</param>
        public override void UpdateVersion(int romVersion)
        {
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Gets a dictionary for the shutter speeds
        /// </summary>
        private Dictionary<string, int> GetShutterSpeedDic(string Format)
        {
            // Builds a new dictionary on every call, so a caller may change the result without
            // affecting later calls.
            Dictionary<string, int> acce;

            // The comparison ignores case under the current culture, so "ntsc" also matches. Any
            // other value, including null or an empty string, falls through to the PAL table.
            if (string.Equals(Format, VideoSensorFormat.NTSC.ToString(), StringComparison.CurrentCultureIgnoreCase))
            {
                acce = new Dictionary<string, int>
                {
                    {"1/10000", 3}
                    ,{"1/6000", 2}
                    ,{"1/3500", 1}
                    ,{"1/2000", 0}
                    ,{"1/1500", -1}
                    ,{"1/725", -2}
                    ,{"1/350", -3}
                    ,{"1/180", -4}
                    ,{"1/100", -5}
                    ,{"1/60", -6}
                    ,{"1/30", -7 }
                    ,{"1/15", -8 }
                    ,{"1/8", -9 }
                    ,{"1/4", -10 }
                    ,{"1/2", -11 }
                    ,{"1", -12 }
                    ,{"2", -13 }
                    ,{"4", -14 }
                    ,{"8", -15 }
                };
            }
            else
            {//PAL
                // PAL uses the same step numbers as NTSC but different times at several steps. For
                // example, step -6 is "1/50" here and "1/60" for NTSC, and step 2 is "1/5000" here
                // and "1/6000" for NTSC. A key valid for one format can be missing in the other.
                // "1/1500" exists only for NTSC, so look it up with TryGetValue when the format
                // may change.
                acce = new Dictionary<string, int>
                {
                       {"1/10000", 3}
                    ,{"1/5000", 2}
                    ,{"1/2000", 1}
                    ,{"1/1250", 0}
                    ,{"1/1000", -1}
                    ,{"1/600", -2}
                    ,{"1/350", -3}
                    ,{"1/180", -4}
                    ,{"1/120", -5}
                    ,{"1/50", -6}
                    ,{"1/25", -7}
                    ,{"1/12", -8}
                    ,{"1/6", -9}
                    ,{"1/3", -10}
                    ,{"1/2", -11}
                    ,{"1", -12}
                    ,{"2", -13}
                    ,{"4", -14}
                    ,{"8", -15}
                };
            }

            return acce;
        }
       
        /// <summary>
        /// Gets sensor value
        /// </summary>
        protected void GetSensorValue()
        {}

       
        /// <summary>
        /// Updates sensor values
        /// </summary>
        private void UpdateSensorValues()
        {}

        /// <summary>
        /// Processes Zoom
        /// </summary>
        private void ProcessZoom(PtzZoomCommand Command, int Speed, ref Dictionary<string, object> Cmds)
        {
            switch (Command)
            {
                // For None, no "VideoZoomDirection" key is written, unlike focus and iris, which
                // write "Stop". Stopping zoom therefore relies on "VideoZoomSpeed" being 0.
                case PtzZoomCommand.None:
                    break;
                case PtzZoomCommand.In:
                    Cmds["VideoZoomDirection"] = "Tele";
                    break;
                case PtzZoomCommand.Out:
                    Cmds["VideoZoomDirection"] = "Wide";
                    break;
                // An unrecognised command writes no direction, but because it is not None it still
                // stores the caller's speed.
                default:
                    break;
            }

            // The speed is sent only while a zoom direction is requested. For None, the speed is
            // forced to 0 whatever speed the caller passed.
            if (Command != PtzZoomCommand.None)
                Cmds["VideoZoomSpeed"] = Speed;
            else
                Cmds["VideoZoomSpeed"] = 0;
            // Marks the command set for writing. Focus and iris set the same value, so any one of
            // the three helpers is enough for the flag to be present.
            Cmds["VideoWriteFlag"] = 3;
        }


        /// <summary>
        /// Processes Focus
        /// </summary>
        private void ProcessFocus(PtzFocusCommand Command, int Speed, ref Dictionary<string, object> Cmds)
        {
            // None maps to an explicit "Stop" direction, so a Move call that carries no focus
            // request actively halts any focus motion.
            switch (Command)
            {
                case PtzFocusCommand.None:
                    Cmds["VideoFocusDirection"] = "Stop";
                    break;
                case PtzFocusCommand.Near:
                    Cmds["VideoFocusDirection"] = "Near";
                    break;
                case PtzFocusCommand.Far:
                    Cmds["VideoFocusDirection"] = "Far";
                    break;
                // An unrecognised value leaves "VideoFocusDirection" unset but still stores the
                // given speed below.
                default:
                    break;
            }

            // The speed is forced to 0 for None, so a stop never carries a leftover speed. For
            // example, None with speed 5 stores 0.
            if (Command != PtzFocusCommand.None)
                Cmds["VideoFocusSpeed"] = Speed;
            else
                Cmds["VideoFocusSpeed"] = 0;
            Cmds["VideoWriteFlag"] = 3;
        }

        /// <summary>
        /// Processes Iris
        /// </summary>
        private void ProcessIris(PtzIrisCommand Command, ref Dictionary<string, object> Cmds)
        {
            // Iris has no speed key. The direction alone ("Open", "Close" or "Stop") describes the
            // request.
            switch (Command)
            {
                case PtzIrisCommand.None:
                    Cmds["VideoIrisDirection"] = "Stop";
                    break;
                case PtzIrisCommand.Open:
                    Cmds["VideoIrisDirection"] = "Open";
                    break;
                case PtzIrisCommand.Close:
                    Cmds["VideoIrisDirection"] = "Close";
                    break;
                // An unrecognised value writes no direction key, but the write flag below is still
                // set.
                default:
                    break;
            }
            Cmds["VideoWriteFlag"] = 3;
        }
        #endregion
       
    }
}
