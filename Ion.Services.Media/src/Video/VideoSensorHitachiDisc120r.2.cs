/*
 * Defines a camera sensor type whose settings are exposed as auto-properties tagged with
 * PropertyAttribute. Each attribute gives a "#."-prefixed component name, read and write access
 * for all users, and binds the setting to the "media" HTTP service and VideoInputManagerService.
 * Several settings name a sibling string property as their source of allowed values, and numeric
 * settings carry MinValue/MaxValue bounds. Capability getters return fixed answers: PTZ use on,
 * absolute zoom, manual focus. Static tables map shutter-speed and exposure strings to integer
 * codes, a static list holds PTZ command types, and two preset collection classes hide their base
 * type's static factory methods.
 */
using System.Collections.Generic;
using System.IO.Ports;

using Ion.Framework;
using Ion.Framework.Services;
using Ion.Framework.Service;
using Ion.Services.Media.Common;

namespace Ion.Services.Media.Video
{
	/// <summary>
	/// Video sensor for the Hitachi DI-SC120r camera module.
	/// </summary>
	public class VideoSensorHitachiDisc120r : VideoSensorCommon
	{
		/// <summary>
		/// PossibleValues names MirrorValues as a string, so renaming that property without
		/// changing this text breaks the link. The setter stores any string it is given, and
		/// nothing in this class checks it against the allowed values.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName = "#.mirror", 
						   PossibleValues = "MirrorValues", 
						   IsPossibleValuesDynamic = true,
						   ReadAccess = Ion.Framework.PropertyReadWriteMask.AllUser,
						   WriteAccess = Ion.Framework.PropertyReadWriteMask.AllUser,
						   HttpServiceName = "media",
						   ServiceName = "VideoInputManagerService",
						   IsCodeDefined = true)]
		public string Mirror
		{
			get;
			set;
		}
		/// <summary>
		/// Being get-only with no initializer, it can be assigned only from a constructor of this
		/// class.
		/// </summary>
		public string MirrorValues
		{
			get;
		}

        /// <summary>
        /// MinValue and MaxValue declare 0 to 100 in the attribute only. The auto setter stores any
        /// int, so assigning 150 directly keeps 150. This "initial" level pairs with ZoomLevel
        /// below, which holds the "current" level.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.initialzoomlevel",
                           MinValue = 0, MaxValue = 100, 
                           ReadAccess = Ion.Framework.PropertyReadWriteMask.AllUser,
                           WriteAccess = Ion.Framework.PropertyReadWriteMask.AllUser,
                           HttpServiceName = "media",
                           ServiceName = "VideoInputManagerService",
                           IsCodeDefined = true)]
        public virtual int BootZoomLevel
        {
            get;
            set;
        }

		/// <summary>
		/// Overrides the base ZoomLevel with its own backing field, so base-class code that reads
		/// ZoomLevel gets this value through virtual dispatch.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName = "#.currentzoomlevel",
						   MinValue = 0, MaxValue = 100, 
						   ReadAccess = Ion.Framework.PropertyReadWriteMask.AllUser,
						   WriteAccess = Ion.Framework.PropertyReadWriteMask.AllUser,
						   HttpServiceName = "media",
						   ServiceName = "VideoInputManagerService",
						   IsCodeDefined = true)]
		public override int ZoomLevel
		{
			get;
			set;
		}

        /// <summary>
        /// Both focus-level attributes below refer to this property by name, so the initial and
        /// current focus levels share one set of allowed values.
        /// </summary>
        public virtual string FocusRange
        {
            get;
        }

        /// <summary>
        /// Unlike the zoom pair, the focus levels declare no MinValue/MaxValue. Their allowed
        /// values come only from FocusRange through the dynamic PossibleValues link.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.initialfocuslevel",
						   PossibleValues = "FocusRange",
						   IsPossibleValuesDynamic = true,
						   ReadAccess = Ion.Framework.PropertyReadWriteMask.AllUser,
						   WriteAccess = Ion.Framework.PropertyReadWriteMask.AllUser,
						   HttpServiceName = "media",
						   ServiceName = "VideoInputManagerService",
						   IsCodeDefined = true)]
        public virtual int BootFocusLevel
        {
            get;
            set;
        }

		[PropertyAttribute(ComponentAttributeName = "#.currentfocuslevel",
						   PossibleValues = "FocusRange",
                           IsPossibleValuesDynamic = true,
						   ReadAccess = Ion.Framework.PropertyReadWriteMask.AllUser,
						   WriteAccess = Ion.Framework.PropertyReadWriteMask.AllUser,
						   HttpServiceName = "media",
						   ServiceName = "VideoInputManagerService",
						   IsCodeDefined = true)]
		public virtual int FocusLevel
		{
			get;
			set;
		}

		/// <summary>
		/// The value is stored in this class's own auto field. Its allowed values come from the
		/// overridden ShutterSpeedPossibleValues, named in the attribute.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName = "#.shutterspeed",
						   PossibleValues = "ShutterSpeedPossibleValues", 
						   IsPossibleValuesDynamic = true,
						   ReadAccess = Ion.Framework.PropertyReadWriteMask.AllUser,
						   WriteAccess = Ion.Framework.PropertyReadWriteMask.AllUser,
						   HttpServiceName = "media",
						   ServiceName = "VideoInputManagerService",
						   IsCodeDefined = true)]
		public override string ShutterSpeed
		{
			get;
			set;
		}
		public override string ShutterSpeedPossibleValues
		{
			get;
		}

        [PropertyAttribute(ComponentAttributeName = "#.exposure",
                           PossibleValues = "ExposurePossibleValues", 
                           IsPossibleValuesDynamic = true,
                           ReadAccess = Ion.Framework.PropertyReadWriteMask.AllUser,
                           WriteAccess = Ion.Framework.PropertyReadWriteMask.AllUser,
                           HttpServiceName = "media",
                           ServiceName = "VideoInputManagerService",
                           IsCodeDefined = true)]
        public virtual string Exposure
        {
            get;
            set;
        }
        public virtual string ExposurePossibleValues
        {
            get;
        }

		/// <summary>
		/// A plain boolean flag, so the attribute carries only naming, access and service data,
		/// with no range or value list.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName = "#.icr", 
						   ReadAccess = Ion.Framework.PropertyReadWriteMask.AllUser,
						   WriteAccess = Ion.Framework.PropertyReadWriteMask.AllUser,
						   HttpServiceName = "media",
						   ServiceName = "VideoInputManagerService",
						   IsCodeDefined = true)]
		public override bool ICR
		{
			get;
			set;
		}

		/// <summary>
		/// A range of -24 to 24 is the only signed range declared here, with 0 in the middle. As
		/// with the other ranges, the setter itself does not enforce it.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName = "#.autoicrthreshold",
						   MinValue = -24, MaxValue = 24, 
						   ReadAccess = Ion.Framework.PropertyReadWriteMask.AllUser,
						   WriteAccess = Ion.Framework.PropertyReadWriteMask.AllUser,
						   HttpServiceName = "media",
						   ServiceName = "VideoInputManagerService",
						   IsCodeDefined = true)]
		public override int AutoICRThresholdLevel
		{
			get;
			set;
		}

        /// <summary>
        /// Assigning this property only stores the flag. It does not call SetAutoFocus or any other
        /// method in this class.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.autofocus", 
                           ReadAccess = Ion.Framework.PropertyReadWriteMask.AllUser,
                           WriteAccess = Ion.Framework.PropertyReadWriteMask.AllUser,
                           HttpServiceName = "media",
                           ServiceName = "VideoInputManagerService",
                           IsCodeDefined = true)]
        public virtual bool AutoFocus
        {
            get;
            set;
        }

        /// <summary>
        /// Allowed values come from WhiteBalancePossibleValues, which follows the same
        /// name-plus-PossibleValues pattern as the exposure settings.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.whitebalance",
						   PossibleValues = "WhiteBalancePossibleValues", 
						   IsPossibleValuesDynamic = true,
						   ReadAccess = Ion.Framework.PropertyReadWriteMask.AllUser,
						   WriteAccess = Ion.Framework.PropertyReadWriteMask.AllUser,
						   HttpServiceName = "media",
						   ServiceName = "VideoInputManagerService",
						   IsCodeDefined = true)]
		public virtual
			string WhiteBalance
		{
			get;
			set;
		}
		public virtual string WhiteBalancePossibleValues
		{
			get;
		}

		/// <summary>
		/// Unlike the other listed settings, this value is an enum, Common.ExposureMode, while its
		/// allowed values are named through a string property.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName = "#.automaticexposure",
						   PossibleValues = "AutomaticExposurePossibleValues", 
						   IsPossibleValuesDynamic = true,
						   ReadAccess = Ion.Framework.PropertyReadWriteMask.AllUser,
						   WriteAccess = Ion.Framework.PropertyReadWriteMask.AllUser,
						   HttpServiceName = "media",
						   ServiceName = "VideoInputManagerService",
						   IsCodeDefined = true)]
		public override Common.ExposureMode AutomaticExposure
		{
			get;
			set;
		}
		public virtual string AutomaticExposurePossibleValues
		{
			get;
		}
        
        /// <summary>
        /// Among the properties here, only this one sets ExportOrder, which is 10.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.usetransparentserialport", 
                           ReadAccess = Ion.Framework.PropertyReadWriteMask.AllUser,
                           WriteAccess = Ion.Framework.PropertyReadWriteMask.AllUser,
                           HttpServiceName = "media",
                           ServiceName = "VideoInputManagerService",
                           IsCodeDefined = true,
                           ExportOrder = 10)]
        public virtual bool UseTransparentSerialPort
        {
			get;
			set;
		}

        [PropertyAttribute(ComponentAttributeName = "#.transparentserialportinstance", 
						   ReadAccess = Ion.Framework.PropertyReadWriteMask.AllUser,
						   WriteAccess = Ion.Framework.PropertyReadWriteMask.AllUser,
						   HttpServiceName = "media",
						   ServiceName = "VideoInputManagerService",
						   IsCodeDefined = true)]
		public virtual string TransparentSerialPortInstance
		{
			get;
		}

		/// <summary>
		/// Nothing in this class links this flag to the digital zoom levels below. Those levels
		/// keep their stored values whether the flag is true or false.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName = "#.digitalzoomenable", 
						   ReadAccess = Ion.Framework.PropertyReadWriteMask.AllUser,
						   WriteAccess = Ion.Framework.PropertyReadWriteMask.AllUser,
						   HttpServiceName = "media",
						   ServiceName = "VideoInputManagerService",
						   IsCodeDefined = true)]
		public override bool DigitalZoomEnable
		{
			get;
			set;
		}

		/// <summary>
		/// Initial digital zoom level, bounded 0 to 100 in the attribute like the optical zoom pair
		/// above.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName = "#.initialdigitalzoomlevel",
                           MinValue = 0, MaxValue = 100, 
						   ReadAccess = Ion.Framework.PropertyReadWriteMask.AllUser,
						   WriteAccess = Ion.Framework.PropertyReadWriteMask.AllUser,
						   HttpServiceName = "media",
						   ServiceName = "VideoInputManagerService",
						   IsCodeDefined = true)]
		public virtual int BootDigitalZoomLevel
		{
			get;
			set;
		}

		[PropertyAttribute(ComponentAttributeName = "#.currentdigitalzoomlevel",
						   MinValue = 0, MaxValue = 100, 
						   ReadAccess = Ion.Framework.PropertyReadWriteMask.AllUser,
						   WriteAccess = Ion.Framework.PropertyReadWriteMask.AllUser,
						   HttpServiceName = "media",
						   ServiceName = "VideoInputManagerService",
						   IsCodeDefined = true)]
		public virtual int DigitalZoomLevel
		{
			get;
			set;
		}

		/// <summary>
		/// The value list property is named DefogLevelPossibleValues, not DefogPossibleValues, so
		/// the PossibleValues string must match that exact name.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName = "#.defog",
						   PossibleValues = "DefogLevelPossibleValues", 
						   IsPossibleValuesDynamic = true,
						   ReadAccess = Ion.Framework.PropertyReadWriteMask.AllUser,
						   WriteAccess = Ion.Framework.PropertyReadWriteMask.AllUser,
						   HttpServiceName = "media",
						   ServiceName = "VideoInputManagerService",
						   IsCodeDefined = true)]
		public virtual
			string Defog
		{
			get;
			set;
		}
        public virtual
            string DefogLevelPossibleValues
        {
            get;
        }

        public static void UpdateDefaultConfiguration(Ion.Services.Media.Data.VideoSensorConfiguration vsConfiguration)
        {
        }

        
#region  Overrides

        /// <summary>
        /// Always returns true for every instance, whatever the configuration properties hold.
        /// </summary>
        public override bool UseForPtz
        {
            get
            {
                return true;
            } // get
        }

        /// <summary>
        /// valuesList is passed by ref, so an implementation could replace the caller's dictionary
        /// instance, not only add entries to it.
        /// </summary>
        public override void GetConfigFromDestination(ref Dictionary<MediaProviderRpcSensorConfig, object> valuesList)
        {
        }
        
        public override void SetConfigToDestination(PropertyNameList propNameList)
        {
        }

		public override void Zoom(PtzZoomCommand Command)
		{
		}
		public override void Zoom(PtzZoomCommand Command, int Speed)
		{
		}

		public override void Focus(PtzFocusCommand Command)
		{
		}	
		public override void Focus(PtzFocusCommand Command, int Speed)
		{
		}

		public override void Move(PtzZoomCommand ZoomCommand, int ZoomSpeed, PtzFocusCommand FocusCommand, int FocusSpeed,
									PtzIrisCommand IrisCommand)
		{
		}

		public override void Iris(PtzIrisCommand Command)
		{
		}
		public override void SetAutoIris(bool On)
		{
		}

        public override void TriggerFocus()
        {
		}
		public override void SetAutoFocus(bool On)
		{
		}

		public override void GotoPreset(int Preset)
		{
		}
		private void GotoPresetThread()
		{
		}
		public override void SetPreset(int Preset)
		{
		}
		public override void ClearPreset(int Preset)
		{
		}

		public override void GotoHome()
		{
		}
		public override void SetHome()
		{
		}
		public override void ClearHome()
		{
		}

		public override void Reset()
		{
		}

		/// <summary>
		/// Reports absolute zoom as the only mode. This fits the 0 to 100 zoom level properties and
		/// the ZoomAbsolute entry in m_SupportedPtzCommands.
		/// </summary>
		public override VideoSensorAvailableZoomModes AvailableZoomModes
		{
			get
			{
				return VideoSensorAvailableZoomModes.Absolute;
			}
		}
        
        /// <summary>
        /// Reports manual focus as the only focus mode, as a constant.
        /// </summary>
        public override VideoSensorAvailableFocusModes AvailableFocusModes
		{
			get
			{
				return VideoSensorAvailableFocusModes.Manual;
			}
		}
        
        public override ImagingFeatures SupportedImagingFeatures
        {
            get
            {
                return null;
            }
        }

        public override ImagingMoveOptions SupportedImagingMoveOptions
        {
            get
            {
                return null;
            }
        }

        public override string SensorFormatPossibleValues
        {
            get
            {
                return null;
            }
        }

        #region private methods

		private void GetSensorValue()
		{
		}

		private void UpdateSensorValues()
		{
		}

        /// <summary>
        /// Static, so one instance serves every sensor object and is built once when the type is
        /// initialized. The collection initializer calls Add, so a repeated key would throw
        /// ArgumentException during type initialization. Lookup is by key, so entry order does not
        /// matter: "10" yields 10 and "33.3" yields 18. A string not listed, such as "60", has no
        /// entry.
        /// </summary>
        private static Dictionary<string, int> s_ShutterSpeedLut = new Dictionary<string, int>
        {
            { "AUTO", 16 },
            { "2.5", 15},
            { "3", 14},
            { "4", 13},
            { "6", 12},
            { "7.5", 11},
            { "10", 10},
            { "12", 9},
            { "15", 8},
            { "20", 7},
            { "33.3", 18},
            { "30", 6},
            { "50", 5},
            { "75", 4},
            { "100", 3},
        };

        /// <summary>
        /// Each code is one step per 10 in the key, starting from "50" with code 1. For example,
        /// "90" gives 1 + (90 - 50) / 10 = 5. Keys must match exactly, so "95" or "90.0" has no
        /// entry.
        /// </summary>
        private static Dictionary<string, int> s_ExposureLut = new Dictionary<string, int>
        {
            { "50", 1 },
            { "60", 2},
            { "70", 3},
            { "80", 4},
            { "90", 5},
            { "100", 6},
            { "110", 7},
            { "120", 8},
            { "130", 9},
            { "140", 10}
        };
        private void InternalGotoPreset(int PresetId)
        {
        }

        private void InternalSetPreset(int PresetId)
        {
        }

        /// <summary>
        /// Cmds is passed by ref, so the method could swap in a new dictionary for the caller
        /// rather than only add commands to the existing one. ProcessFocus and ProcessIris below
        /// use the same pattern.
        /// </summary>
        private void ProcessZoom(PtzZoomCommand Command, int Speed, ref Dictionary<string, object> Cmds)
		{
		}

        private void ProcessFocus(PtzFocusCommand Command, int Speed, ref Dictionary<string, object> Cmds)
        {
        }

        private void ProcessIris(PtzIrisCommand Command, ref Dictionary<string, object> Cmds)
        {
        }
        #endregion // private methods

  
#endregion  Overrides

		/// <summary>
		/// Holds fourteen command types covering relative and absolute zoom, focus direction and
		/// mode, iris, stop, presets and home. It is static and mutable, so a change made through
		/// any instance would be seen by all of them.
		/// </summary>
		private static List<PtzCommandType> m_SupportedPtzCommands = new List<PtzCommandType>
		{
			PtzCommandType.ZoomIn,
			PtzCommandType.ZoomOut,
			PtzCommandType.ZoomInStop,
			PtzCommandType.ZoomOutStop,
			PtzCommandType.ZoomAbsolute,
			PtzCommandType.FocusIn,
			PtzCommandType.FocusOut,
			PtzCommandType.AutoFocus,
			PtzCommandType.ManualFocus,
			PtzCommandType.Iris,
			PtzCommandType.IrisStop,
			PtzCommandType.Stop,
			PtzCommandType.Preset,
			PtzCommandType.Home
		};
    } // DISC120r

    /// <summary>
    /// Static methods cannot be virtual, so "new" hides the base Factory and Create instead of
    /// overriding them. Which method runs is fixed at compile time by the type named in the call,
    /// and a call made through the base type reaches the base version.
    /// </summary>
    public class VideoSensorPresetsHitachi : VideoSensorPresets<VideoSensorPresetHitachi>
    {
        public new static VideoSensorPresetHitachi Factory(Ion.Framework.Service.Configuration cfg)
        {
            return null;
        }
        
        public new static VideoSensorPresetHitachi Create(VideoSensorPresetHitachi Default, int PresetId)
        {
            return null;
        }
    }

    /// <summary>
    /// Follows the same hiding pattern for its own preset type. As a different closed generic base,
    /// it shares no static fields of VideoSensorPresets with the class above.
    /// </summary>
    public class VideoSensorPresetsSonyFcb : VideoSensorPresets<VideoSensorPresetSonyFcb>
    {
        public new static VideoSensorPresetSonyFcb Factory(Ion.Framework.Service.Configuration cfg)
        {
            return null;
        }
        
        public new static VideoSensorPresetSonyFcb Create(VideoSensorPresetSonyFcb Default, int PresetId)
        {
            return null;
        }
    }

} // namespace Ion.Services.Media.Video
