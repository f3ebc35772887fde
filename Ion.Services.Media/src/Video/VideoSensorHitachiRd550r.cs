using Ion.Services.Core.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Services.Media.Common;
using Ion.Services.Media.Data;

namespace Ion.Services.Media.Video
{
    ///////////////////////////////////////////////////////////////////////////
    // Class Name       : VideoSensorHitachiRd550r
    // Description      : Represent VideoSensorHitachiRd550r video source component
    //                  : Hence, this component operational functionality
    //                  : varies depending on the camera.
    //                  : These methods are (but not limited to)
    //                  : Calling the "set" method of the configuration
    //                  : or the specific camera SDK method.
    ///////////////////////////////////////////////////////////////////////////
    public class VideoSensorHitachiRd550r : VideoSensorCommon
    {
        #region Member Variables
        #endregion

        /// <summary>
        /// The constructor registers each adjustable property by name, so a property left out of
        /// this list is not exposed even though its accessor exists. The base receives the static
        /// PTZ command list wrapped read-only, and nothing in this class adds to it.
        /// </summary>
        public VideoSensorHitachiRd550r(VideoSensorBase videoSensorBase)
            : base(videoSensorBase, m_SupportedPtzCommands.AsReadOnly())
        {
            // ADJUSTMENT variables
            AddPropertyRegInfo("Mirror");
            AddPropertyRegInfo("ShutterSpeed");
            AddPropertyRegInfo("AutomaticExposure");          
            AddPropertyRegInfo("BootDigitalZoomLevel");
            AddPropertyRegInfo("DigitalZoomLevel");
            AddPropertyRegInfo("Defog");
            AddPropertyRegInfo("WhiteBalance");
            AddPropertyRegInfo("WbRGain");
            AddPropertyRegInfo("WbBGain");

            AddPropertyRegInfo("Brightness");
            AddPropertyRegInfo("Sharpness");
            AddPropertyRegInfo("Saturation");
            AddPropertyRegInfo("LensType");
            AddPropertyRegInfo("AgcLimit");
           
        }

        #region "Private and Protected Variables"

        #region Shutter Speed Lookup Tables
        /// <summary>
        /// This table serves the 30/60 frame-rate formats. Keys are the exposure fractions shown to
        /// users and values are the camera's shutter indexes, 0 (slowest) to 12 (fastest).
        /// </summary>
        protected static readonly Dictionary<string, int> s_ShutterSpeedLutN = new Dictionary<string, int>
        {
            {"1/30000", 12},
            {"1/10000", 11},
            {"1/7000", 10},
            {"1/5000", 9},
            {"1/2500", 8},
            {"1/1600", 7},
            {"1/1000", 6},
            {"1/700",  5},
            {"1/500",  4},
            {"1/250",  3},
            {"1/120", 2},
            {"1/60", 1},
            {"1/30", 0},

        };

        /// <summary>
        /// This table serves the 25/50 frame-rate formats. Indexes 3 to 12 match the other table,
        /// and only 0 to 2 differ, so index 2 reads "1/120" in one table and "1/100" in this one.
        /// </summary>
        protected static readonly Dictionary<string, int> s_ShutterSpeedLutP = new Dictionary<string, int>
        {
            {"1/30000", 12},
            {"1/10000", 11},
            {"1/7000", 10},
            {"1/5000", 9},
            {"1/2500", 8},
            {"1/1600", 7},
            {"1/1000", 6},
            {"1/700",  5},
            {"1/500",  4},
            {"1/250",  3},
            {"1/100", 2},
            {"1/50", 1},
            {"1/25", 0},

        };
       
        

        #endregion

        protected static readonly List<PtzCommandType> m_SupportedPtzCommands = new List<PtzCommandType>();

        #endregion

        #region "Class Property Overrides"

        /////////////////////////////////////////////////////////////////////////////
        // Property Name      : SupportedImagingFeatures
        // Description        : Gets imaging features that are supported by device
        // Inputs Parameters  : None.
        // Return             : Supported imaging features
        //////////////////////////////////////////////////////////////////////////////
        public override ImagingFeatures SupportedImagingFeatures
        {
            get
            {

                // This flag set is fixed for the model and is not read from the device.
                return ((ImagingFeatures.SHUTTER_SPEED | ImagingFeatures.BACKLIGHT_COMP  | ImagingFeatures.WIDE_DYNAMIC_RANGE
                    | ImagingFeatures.DIGITAL_ZOOM | ImagingFeatures.DEFOG | ImagingFeatures.DIGITAL_IMAGE_STABILIZATION
                    | ImagingFeatures.WHITE_BALANCE | ImagingFeatures.OPTICAL_FOCUS
                    | ImagingFeatures.COLOR_SATURATION | ImagingFeatures.SHARPNESS | ImagingFeatures.OPTICAL_ZOOM));

            }
        }


        /////////////////////////////////////////////////////////////////////////////
        // Property Name      : SupportedImagingMoveOptions
        // Description        : Gets imaging move options that are
        //                    : supported by device(bit high)
        // Inputs Parameters  : None.
        // Return             : Returns imaging move options
        //////////////////////////////////////////////////////////////////////////////
        public override ImagingMoveOptions SupportedImagingMoveOptions
        {
            get
            {
                return (ImagingMoveOptions.ZOOM_CONTINUOUS_MOVE | ImagingMoveOptions.FOCUS_CONTINUOUS_MOVE);
            }
        }

        /////////////////////////////////////////////////////////////////////////////
        // Property Name      : SensorFormatPossibleValues
        // Description        : Gets All possible sensor format values of sensor format
        // Inputs Parameters  : None
        // Return             : String containing possible values
        //////////////////////////////////////////////////////////////////////////////
        public override string SensorFormatPossibleValues
        {
            get
            {
                // Both 1080p and 720p variants are listed because the camera can come back from a
                // reboot in a format other than the one first set. A setter that checks against
                // this list would otherwise reject the format the camera reports.
                return String.Format("{0},{1},{2},{3},{4},{5},{6},{7}",
                    SensorFormats.Format1080p30,
                    SensorFormats.Format1080p25,
                    SensorFormats.Format1080p,
                    SensorFormats.Format1080p50,
                    SensorFormats.Format720p30,
                    SensorFormats.Format720p25,
                    SensorFormats.Format720p,
                    SensorFormats.Format720p50);//adding these as the sensor format is initially 720p and after reboot it reverts to something else
            }
        }
        /////////////////////////////////////////////////////////////////////////////
        // Property Name      : Mirror
        // Description        : Defines status of the property
        // Inputs Parameters  : None
        // Return             : mirror property status value
        //////////////////////////////////////////////////////////////////////////////
        [PropertyAttribute(ComponentAttributeName = "#.mirror",
            PossibleValues = "MirrorValues",
            IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.Poweruser,
            WriteAccess = IonRole.Poweruser,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService")]
        public string Mirror
        {
            get
            {
                return m_base.Mirror;
            }
            set
            {
                // The value is lowercased before validation and before storage, so the mirror
                // values must be lowercase strings. A null value throws NullReferenceException
                // here rather than InvalidRangeException.
                string mirrorValue = value.ToLower();
                if (!AttributeValidation.CheckStringPossibleValue(mirrorValue, MirrorValues))
                {
                    throw new InvalidRangeException();
                }
                m_base.Mirror = mirrorValue;
            }
        }


        /////////////////////////////////////////////////////////////////////////////
        // Property Name      : MirrorValues
        // Description        : Defines possible values of the property
        // Inputs Parameters  : None
        // Return             : Possible values of mirror property are returned here
        //////////////////////////////////////////////////////////////////////////////
        public string MirrorValues
        {
            get
            {
                return VideoSensorMirrorValues.MirrorNone + ","
                    + VideoSensorMirrorValues.MirrorVertical + ","
                    + VideoSensorMirrorValues.MirrorHorizontal + ","
                    + VideoSensorMirrorValues.MirrorBoth;

            }
        }

        /////////////////////////////////////////////////////////////////////////////
        // Property Name      : ShutterSpeed
        // Description        : Represents the property ShutterSpeed
        // Inputs Parameters  : None
        // Return             : Value of shutter speed present. It is restricted only to
        //                    : possible settings of shutterspeed
        //////////////////////////////////////////////////////////////////////////////
        [PropertyAttribute(ComponentAttributeName = "#.shutterspeed",
            PossibleValues = "ShutterSpeedPossibleValues",
            IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.Poweruser,
            WriteAccess = IonRole.Poweruser,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService")]
        public override string ShutterSpeed
        {
            get
            {
                // The sensor values are refreshed first because the camera's format, and with it
                // the choice of table, may have changed since the last read.
                GetSensorValue();//need this to reload the ShutterSpeedLut incase currently the sensor format is wrong

                Dictionary<string, int> ShutterSpeedLut = GetShutterSpeedDic(SensorFormat);

                int CurrentShutterSpeed = m_base.ShutterSpeed;
                string res = string.Empty;
                // The index is looked up in reverse. If the stored index matches no entry in the
                // current table, the result is an empty string. If several keys shared an index,
                // the last one in the loop would win.
                foreach (string key in ShutterSpeedLut.Keys)
                {
                    if (ShutterSpeedLut[key] == CurrentShutterSpeed)
                    {
                        res = key;
                    }
                }
                return res;

            }
            set
            {
                // The check uses the table for the format stored now. Setting the format later can
                // leave the stored index meaning a different fraction, for example index 2 reads
                // "1/120" on a 30 Hz format and "1/100" on a 25 Hz format.
                Dictionary<string, int> ShutterSpeedLut = GetShutterSpeedDic(SensorFormat);
                if (!ShutterSpeedLut.ContainsKey(value))
                {
                    throw new InvalidRangeException();
                }
                else
                {


                    m_base.ShutterSpeed = ShutterSpeedLut[value];
                }
            }
        }

        /////////////////////////////////////////////////////////////////////////////
        // Property Name      : ShutterSpeedPossibleValues
        // Description        : Defines possible values of the property
        // Inputs Parameters  : None
        // Return             : Possible values of ShutterSpeed property are returned here
        //////////////////////////////////////////////////////////////////////////////
        public override string ShutterSpeedPossibleValues
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                // The list follows the table for the current format, so the same request can be
                // valid on one format and rejected on another.
                foreach (string key in GetShutterSpeedDic(SensorFormat).Keys)
                {
                    if (sb.Length != 0)
                    {
                        sb.Append(',');
                    }
                    sb.Append(key);
                }
                return sb.ToString();
            }
        }

        /////////////////////////////////////////////////////////////////////////////
        // Property Name      : AutomaticExposure
        // Description        : Automatic exposure mode of the device
        // Inputs Parameters  : None
        // Return             : ExposureMode and sets the mode in device based on value ,
        //                    :         auto , set auto iris          
        //                    :		manual , set manual iris          
        //////////////////////////////////////////////////////////////////////////////
        [PropertyAttribute(ComponentAttributeName = "#.automaticexposure",
            PossibleValues = "AutomaticExposurePossibleValues",
            IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.Poweruser,
            WriteAccess = IonRole.Poweruser,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService")]
        public override ExposureMode AutomaticExposure
        {
            get
            {
                return m_base.AutomaticExposure;
            }
            set
            {
                // No range check is made here. AutomaticExposurePossibleValues lists only AUTO and
                // MANUAL, but any ExposureMode value passes through.
                m_base.AutomaticExposure = value;
            }
        }

        /////////////////////////////////////////////////////////////////////////////
        // Property Name      : AutomaticExposurePossibleValues
        // Description        : Defines possible values for Automatic exposure mode of the device
        // Inputs Parameters  : None
        // Return             : auto , set auto iris 
        //                    :		manual , set manual iris          
        //////////////////////////////////////////////////////////////////////////////
        public virtual string AutomaticExposurePossibleValues
        {
            get
            {
                return String.Format("{0},{1}",
                      ExposureMode.auto,
                      ExposureMode.manual);
            }
        }

        /////////////////////////////////////////////////////////////////////////////
        // Property Name      : BootDigitalZoomLevel
        // Description        : Represents BootDigitalZoomLevel property
        // Inputs Parameters  : None
        // Return             : Set and Get function to BootDigitalZoomLevel value from the device
        //////////////////////////////////////////////////////////////////////////////
        [PropertyAttribute(ComponentAttributeName = "#.initialdigitalzoomlevel",
            MinValue = 0,
            MaxValue = 100,
           ReadAccess = IonRole.Poweruser,
            WriteAccess = IonRole.Poweruser,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService")]
        public virtual int BootDigitalZoomLevel
        {
            get
            {

                return m_base.BootDigitalZoomLevel;
            }
            set
            {
                // The 0..100 bounds duplicate MinValue and MaxValue in the attribute above, so the
                // two must be changed together.
                if (value < 0 || value > 100)
                {
                    throw new InvalidRangeException();
                }

                m_base.BootDigitalZoomLevel = value;

            }
        }

        /////////////////////////////////////////////////////////////////////////////
        // Property Name      : DigitalZoomLevel
        // Description        : Represents DigitalZoomLevel property
        // Inputs Parameters  : None
        // Return             : Set and Get function to DigitalZoomLevel value from the device
        //////////////////////////////////////////////////////////////////////////////
        [PropertyAttribute(ComponentAttributeName = "#.currentdigitalzoomlevel",
            MinValue = 0,
            MaxValue = 100,
            ReadAccess = IonRole.Poweruser,
            WriteAccess = IonRole.Poweruser,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService")]
        public virtual int DigitalZoomLevel
        {
            get
            {
                // The setting is refreshed from the camera before it is read, because digital zoom
                // can change on the device side.
                GetSensorValue();
                return m_base.DigitalZoomLevel;
            }
            set
            {
                if (value < 0 || value > 100)
                {
                    throw new InvalidRangeException();
                }

                m_base.DigitalZoomLevel = value;
            }
        }

        /////////////////////////////////////////////////////////////////////////////
        // Property Name      : Defog
        // Description        : Defines status of the Defog property
        // Inputs Parameters  : None
        // Return             : Defog property status value
        //////////////////////////////////////////////////////////////////////////////
        [PropertyAttribute(ComponentAttributeName = "#.defog", PossibleValues = "DefogLevelPossibleValues", IsPossibleValuesDynamic = true,
               ReadAccess = IonRole.Poweruser,
               WriteAccess = IonRole.Poweruser,
               HttpServiceName = "media",
               ServiceName = "VideoInputManagerService")]
        public virtual string Defog
        {
            get
            {
                return m_base.Defog;
            }
            set
            {
                // Unlike Mirror, the value is not lowercased, so the comparison depends on the
                // casing that CheckStringPossibleValue uses.
                if (!AttributeValidation.CheckStringPossibleValue(value.ToString(), DefogLevelPossibleValues))
                {
                    throw new InvalidRangeException();
                }
                m_base.Defog = value;
            }
        }
        /////////////////////////////////////////////////////////////////////////////
        // Property Name     : DefogLevelPossibleValues
        // Description        : Defines possible values of the property
        // Inputs Parameters  : None
        // Return             : Possible values of Defog property are returned here
        //                    : off,auto,low,mid,high
        //////////////////////////////////////////////////////////////////////////////
        public virtual string DefogLevelPossibleValues
        {
            get
            {
                return VideoSensorDefogLevelLutValues.Off + ","
                    + VideoSensorDefogLevelLutValues.Auto + ","
                    + VideoSensorDefogLevelLutValues.Low + ","
                    + VideoSensorDefogLevelLutValues.Mid + ","
                    + VideoSensorDefogLevelLutValues.High;
            }
        }

        /////////////////////////////////////////////////////////////////////////////
        // Property Name      : WhiteBalance
        // Description        : Defines status of the WhiteBalance property
        // Inputs Parameters  : None
        // Return             : WhiteBalance property status value
        //////////////////////////////////////////////////////////////////////////////
        [PropertyAttribute(ComponentAttributeName = "#.whitebalance",
            PossibleValues = "WhiteBalancePossibleValues",
            IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.Poweruser,
            WriteAccess = IonRole.Poweruser,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService")]
        public virtual string WhiteBalance
        {
            get
            {
                return m_base.WhiteBalance;
            }
            set
            {
                if (!AttributeValidation.CheckStringPossibleValue(value.ToString(), WhiteBalancePossibleValues))
                {
                    throw new InvalidRangeException();
                }
                m_base.WhiteBalance = value;
            }
        }

        /////////////////////////////////////////////////////////////////////////////
        // Property Name     : WhiteBalancePossibleValues
        // Description        : Defines possible values of the property
        // Inputs Parameters  : None
        // Return             : Possible values of WhiteBalance property are returned here
        //                    : auto,atw,trigger,manual
        //////////////////////////////////////////////////////////////////////////////
        public virtual string WhiteBalancePossibleValues
        {
            get
            {
                return VideoSensorWhiteBalanceValues.Auto + ","
                    + VideoSensorWhiteBalanceValues.Atw + ","
                    + VideoSensorWhiteBalanceValues.Trigger + ","
                      + VideoSensorWhiteBalanceValues.Manual;


            }
        }


        /////////////////////////////////////////////////////////////////////////////
        // Property Name      : WbRGain
        // Description        : Represents WbRGain property
        // Inputs Parameters  : None
        // Return             : Set and Get function to WbRGain value from the device
        //////////////////////////////////////////////////////////////////////////////
        [PropertyAttribute(ComponentAttributeName = "#.wbrgain",
             MinValue = 0,
             MaxValue = 20,
             ReadAccess = IonRole.Poweruser,
             WriteAccess = IonRole.Poweruser,
             HttpServiceName = "media",
             ServiceName = "VideoInputManagerService")]
        public virtual int WbRGain
        {
            get
            {
                return m_base.WbRGain;
            }
            set
            {
                // The same 0..20 bounds are repeated for both gains and for brightness, sharpness
                // and saturation, and each one must match its attribute's MinValue and MaxValue.
                if (value < 0 || value > 20)
                {
                    throw new InvalidRangeException();
                }

                m_base.WbRGain = value;
            }
        }



        /////////////////////////////////////////////////////////////////////////////
        // Property Name      : WbBGain
        // Description        : Represents WbBGain property
        // Inputs Parameters  : None
        // Return             : Set and Get function to BGainLevel value from the device
        //////////////////////////////////////////////////////////////////////////////
        [PropertyAttribute(ComponentAttributeName = "#.wbbgain",
           MinValue = 0,
           MaxValue = 20,
           ReadAccess = IonRole.Poweruser,
           WriteAccess = IonRole.Poweruser,
           HttpServiceName = "media",
           ServiceName = "VideoInputManagerService")]
        public virtual int WbBGain
        {
            get
            {
                return m_base.WbBGain;
            }
            set
            {
                if (value < 0 || value > 20)
                {
                    throw new InvalidRangeException();
                }

                m_base.WbBGain = value;
            }
        }

        /////////////////////////////////////////////////////////////////////////////
        // Property Name      : Brightness
        // Description        : Represents Brightness property
        // Inputs Parameters  : None
        // Return             : Set and Get function to Brightness value from the device
        //////////////////////////////////////////////////////////////////////////////
        [PropertyAttribute(ComponentAttributeName = "#.brightness",
          MinValue = 0,
          MaxValue = 20,
          ReadAccess = IonRole.Poweruser,
          WriteAccess = IonRole.Poweruser,
          HttpServiceName = "media",
          ServiceName = "VideoInputManagerService")]
        public virtual int Brightness
        {
            get
            {
                return m_base.Brightness;
            }
            set
            {
                if (value < 0 || value > 20)
                {
                    throw new InvalidRangeException();
                }

                m_base.Brightness = value;
            }
        }

        /////////////////////////////////////////////////////////////////////////////
        // Property Name      : Sharpness
        // Description        : Represents Sharpness property
        // Inputs Parameters  : None
        // Return             : Set and Get function to Sharpness value from the device
        //////////////////////////////////////////////////////////////////////////////
        [PropertyAttribute(ComponentAttributeName = "#.sharpness",
          MinValue = 0,
          MaxValue = 20,
          ReadAccess = IonRole.Poweruser,
          WriteAccess = IonRole.Poweruser,
          HttpServiceName = "media",
          ServiceName = "VideoInputManagerService")]
        public virtual int Sharpness
        {
            get
            {
                return m_base.Sharpness;
            }
            set
            {
                if (value < 0 || value > 20)
                {
                    throw new InvalidRangeException();
                }

                m_base.Sharpness = value;
            }
        }

        /////////////////////////////////////////////////////////////////////////////
        // Property Name      : Saturation
        // Description        : Represents Saturation property
        // Inputs Parameters  : None
        // Return             : Set and Get function to Saturation value from the device
        //////////////////////////////////////////////////////////////////////////////
        [PropertyAttribute(ComponentAttributeName = "#.saturation",
          MinValue = 0,
          MaxValue = 20,
          ReadAccess = IonRole.Poweruser,
          WriteAccess = IonRole.Poweruser,
          HttpServiceName = "media",
          ServiceName = "VideoInputManagerService")]
        public virtual int Saturation
        {
            get
            {
                return m_base.Saturation;
            }
            set
            {
                if (value < 0 || value > 20)
                {
                    throw new InvalidRangeException();
                }

                m_base.Saturation = value;
            }
        }

        /////////////////////////////////////////////////////////////////////////////
        // Property Name      : LensType
        // Description        : Represents LensType property
        // Inputs Parameters  : None
        // Return             : Set and Get function to LensType value from the device
        //////////////////////////////////////////////////////////////////////////////
        [PropertyAttribute(ComponentAttributeName = "#.lenstype", 
            PossibleValues = "LensTypePossibleValues",
            IsPossibleValuesDynamic = true, 
            ReadAccess = IonRole.Poweruser,
            WriteAccess = IonRole.Poweruser,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService")]
        public virtual string LensType
        {
            get
            {
                return m_base.LensType;
            }
            set
            {
                if (!AttributeValidation.CheckStringPossibleValue(value, LensTypePossibleValues))
                {
                    throw new InvalidRangeException();
                }

                m_base.LensType = value;
            }
        }


        /////////////////////////////////////////////////////////////////////////////
        // Property Name      : LensTypePossibleValues
        // Description        : Represents LensTypePossibleValues Values
        // Inputs Parameters  : None
        // Return             : Possible values of LensType property are returned here
        //                    : Manual,AutoDc
        //////////////////////////////////////////////////////////////////////////////
        public virtual string LensTypePossibleValues
        {
            get
            {
                return VideoSensorLensTypeValues.Manual + ","
                    + VideoSensorLensTypeValues.AutoDc;

            }
        }

        /////////////////////////////////////////////////////////////////////////////
        // Property Name      : AgcLimit
        // Description        : Represents AgcLimit property
        // Inputs Parameters  : None
        // Return             : Set and Get function to AgcLimit value from the device
        //////////////////////////////////////////////////////////////////////////////
        [PropertyAttribute(ComponentAttributeName = "#.agclimit",
          MinValue = 0,
          MaxValue = 18,
          ReadAccess = IonRole.Poweruser,
          WriteAccess = IonRole.Poweruser,
          HttpServiceName = "media",
          ServiceName = "VideoInputManagerService")]
        public virtual int AgcLimit
        {
            get
            {
                return m_base.AgcLimit;
            }
            set
            {
                // The upper bound of 18 must match MaxValue in the attribute above.
                if (value < 0 || value > 18)
                {
                    throw new InvalidRangeException();
                }

                m_base.AgcLimit = value;
            }
        }

        #endregion



        #region Methods and Event Handlers

        /// <summary>
        /// These are the factory defaults written into the configuration store. ShutterSpeed is
        /// stored as a raw index, not a fraction: 3 means "1/250" in both tables. Defog is stored
        /// under the key "Defog_1" rather than "Defog".
        /// </summary>
        public static void UpdateDefaultConfiguration(VideoSensorConfiguration vsConfiguration)
        {
            vsConfiguration["Mirror"] = VideoSensorMirrorValues.MirrorNone;
            vsConfiguration["SensorFormat"] = SensorFormats.Format1080p;
            vsConfiguration["ZoomLevel"] = 100;
            vsConfiguration["DigitalZoomEnable"] = true;
            vsConfiguration["DigitalZoomLevel"] = 0;
            // AutomaticExposure is stored as the string "auto" rather than as an ExposureMode
            // value.
            vsConfiguration["AutomaticExposure"] = "auto";
            vsConfiguration["ShutterSpeed"] = 3;
            vsConfiguration["Defog_1"] = VideoSensorDefogLevelLutValues.Off;
            vsConfiguration["WhiteBalance"] = VideoSensorWhiteBalanceValues.Auto;
            vsConfiguration["WbRGain"] = 10;
            vsConfiguration["WbBGain"] = 10;
            vsConfiguration["Brightness"] = 10;
            vsConfiguration["Sharpness"] = 10;
            vsConfiguration["Saturation"] = 10;
            vsConfiguration["LensType"] = VideoSensorLensTypeValues.Manual;
            vsConfiguration["AgcLimit"] = 5;
        }



        /////////////////////////////////////////////////////////////////////////////
        // Method Name      : GetConfigFromDestination
        // Description      :	Gets channel attributes from destination Device
        // Inputs Param     : valuesList - values to be read, created when null
        // Returns          : None
        //////////////////////////////////////////////////////////////////////////////
        public override void GetConfigFromDestination(ref Dictionary<MediaProviderRpcSensorConfig, object> valuesList)
        {
            try
            {
                // The default request is built only when the caller passes null. The shutter speed
                // is asked for only in manual exposure, because in auto mode the camera chooses
                // it. A list supplied by the caller is used as given.
                if (valuesList == null)
                {
                    valuesList = new Dictionary<MediaProviderRpcSensorConfig, object>();
                    if (AutomaticExposure == ExposureMode.manual)
                    {
                        valuesList.Add(MediaProviderRpcSensorConfig.SHUTTER_SPEED, null);
                    }
                }

                // The results are written into valuesList, which UpdateSensorValues reads after
                // this call returns.
                m_base.GetStatusFromDestination(valuesList);
            }
            catch (Exception)
            {
                throw;
            }
        }



        /////////////////////////////////////////////////////////////////////////////
        // Method Name      : SetConfigToDestination
        // Description      :	Sets channel attributes to destination device
        // Inputs Param     : propNameList - Property names of video source.
        // Outputs          : Sets channel attributes for destination device
        //////////////////////////////////////////////////////////////////////////////
        public override void SetConfigToDestination(PropertyNameList propNameList)
        {
            // The default list leaves out ShutterSpeed. It is added below only when needed, so
            // that a shutter value is not sent while exposure is automatic.
            bool UpdateSensorValuesOnExit = false;
            if (propNameList == null)
            {
                propNameList = new PropertyNameList();
                propNameList.AddPropertyName("Mirror");
                propNameList.AddPropertyName("SensorFormat");
                propNameList.AddPropertyName("AutomaticExposure");
                propNameList.AddPropertyName("DigitalZoomLevel");
                propNameList.AddPropertyName("Defog");
                propNameList.AddPropertyName("WhiteBalance");
                propNameList.AddPropertyName("WbRGain");
                propNameList.AddPropertyName("WbBGain");

                propNameList.AddPropertyName("Brightness");
                propNameList.AddPropertyName("Sharpness");
                propNameList.AddPropertyName("Saturation");
                propNameList.AddPropertyName("LensType");
                propNameList.AddPropertyName("AgcLimit");


            }



            if (propNameList["AutomaticExposure"] != null)
            {
                UpdateSensorValuesOnExit = true;

                // The state stored on this object now decides the branch. Under MANUAL the shutter
                // speed goes out with the exposure setting, so the camera does not keep a stale
                // speed.
                ExposureMode CurrentAEState = AutomaticExposure;//make changes depending on the current ae state not the state that is about to be set
                switch (CurrentAEState)
                {
                    case ExposureMode.auto:

                        break;
                    case ExposureMode.manual:
                        if (propNameList["ShutterSpeed"] == null)
                        {
                            propNameList.AddPropertyName("ShutterSpeed");
                        }
                        break;
                }
            }

            if (propNameList["WhiteBalance"] != null)
            {

                // Both gains are sent only under manual white balance, because the other modes
                // ignore them. A caller's list that already names them is not duplicated.
                if (string.Compare(WhiteBalance, VideoSensorWhiteBalanceValues.Manual) == 0)
                {
                    #region ManualWB

                    if (propNameList["WbRGain"] == null)
                    {
                        propNameList.AddPropertyName("WbRGain");
                    }

                    if (propNameList["WbBGain"] == null)
                    {
                        propNameList.AddPropertyName("WbBGain");
                    }
                    #endregion

                }
            }





            //send settings down to the camera
            m_base.SetConfigToDestination(propNameList);

            //update the sensor based settings to get latest sensor format if need be
            if (UpdateSensorValuesOnExit)
            {
                // A change of exposure can alter the sensor format the camera reports, so the
                // values are read back after sending.
                GetSensorValue();
            }

        }


        /////////////////////////////////////////////////////////////////////////////
        // Method Name      : Reset
        // Description      :	Resets channel to default values
        // Inputs Param     : None
        // Returns          : None
        //////////////////////////////////////////////////////////////////////////////
        public override void Reset()
        {
        }

        public override void TriggerWhiteBalance()
        {
             // A single key with the value 0 is sent, and the value is not used as a level.
             m_base.SendCommandsToDestination(new Dictionary<string, object>() { { OnvifPtzCommands.TriggerWhiteBalance, 0 } }); //amf(onvif) sends just one key value pair, second sets level in code		            
        }

        /// <summary>
        /// This method returns one of the LUT maps based on the current sensor format.
        /// </summary>
        /// <param name="Format"></param>
        /// <returns></returns>
        private Dictionary<string, int> GetShutterSpeedDic(string Format)
        {
            // The 30 Hz table is used for the 30 Hz formats and for the unsuffixed Format720p and
            // Format1080p. Every other string, including null or an unknown one, selects the 25 Hz
            // table.
            Dictionary<string, int> ShutterSpeedLut = s_ShutterSpeedLutN; //set something as a default
            if (string.Compare(Format, SensorFormats.Format720p, true) == 0
                || string.Compare(Format, SensorFormats.Format720p30, true) == 0
                || string.Compare(Format, SensorFormats.Format1080p30, true) == 0
                || string.Compare(Format, SensorFormats.Format1080p, true) == 0)
            {
                ShutterSpeedLut = s_ShutterSpeedLutN;

            }
            else
            {
                ShutterSpeedLut = s_ShutterSpeedLutP;
            }
            return ShutterSpeedLut;
        }

        #region Internal Functions

        /////////////////////////////////////////////////////////////////////////////
        // Method Name      : UpdateSensorValues
        // Description      :	Used to update config status from destination
        // Inputs Param     : None
        // Returns          : None
        //////////////////////////////////////////////////////////////////////////////
        protected override void UpdateSensorValues()
        {
            Dictionary<MediaProviderRpcSensorConfig, object> valuesList = null;
            // The read and the timestamp are taken under the lock so that concurrent refreshes
            // don't interleave. DateTime.Now is local time.
            lock (this)
            {
                GetConfigFromDestination(ref valuesList);

                m_VolatileValueTs = DateTime.Now;
            }

            // valuesList is not null at this point, because GetConfigFromDestination creates it.
            // SHUTTER_SPEED is present only under manual exposure. Convert.ToInt32 maps a null
            // reply to 0, which is the slowest shutter.
            if (valuesList.ContainsKey(MediaProviderRpcSensorConfig.SHUTTER_SPEED))
            {

                m_base.ShutterSpeed = Convert.ToInt32(valuesList[MediaProviderRpcSensorConfig.SHUTTER_SPEED]);

            }
        }




        #endregion

        #endregion

        /////////////////////////////////////////////////////////////////////////////
        // Method Name      : ProcessZoom
        // Description      :	Placeholder for PTZ zoom functionality, does nothing
        // Inputs Param     : command  - Ptz zoom command
        //                  : Speed  - Ptz amf0 command speed
        //                  : Cmds - refernce to map of commands based on type
        //                  :        that needs to be sent provided to other zoom commands
        //                  :        are also handled here.
        // Returns          : None
        //////////////////////////////////////////////////////////////////////////////
        private void ProcessZoom(PtzZoomCommand Command, int Speed, ref Dictionary<string, object> Cmds)
        {

        }

        /////////////////////////////////////////////////////////////////////////////
        // Method Name      : ProcessFocus
        // Description      :	Placeholder for PTZ focus functionality, does nothing
        // Inputs Param     : command  - Ptz focus command
        //                  : Speed  - Ptz amf0 command speed
        //                  : Cmds - refernce to map of commands based on type
        //                  :        that needs to be sent provided to other focus commands
        //                  :        are also handled here.
        // Returns          : None
        //////////////////////////////////////////////////////////////////////////////
        private void ProcessFocus(PtzFocusCommand Command, int Speed, ref Dictionary<string, object> Cmds)
        {

        }
    }
}
