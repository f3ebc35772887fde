/*
 * Declares Sony camera sensor types for the media video input service and an on-screen text line
 * type. Most settings are auto-properties whose Property attribute ties them to a "#." component
 * attribute of VideoInputManagerService, sets read and write access levels, and may bound the
 * value by MinValue and MaxValue or name a sibling property that lists the allowed values. The
 * four classes that derive directly from VideoSensorCommon each fill a static list of accepted PTZ
 * command types in their static constructor. The MA133 inherits all of this from the MA132.
 * VideoSensorText carries a text line's enabled flag, horizontal offset and string.
 */
using System;
using System.Collections.Generic;

using Ion.Framework;
using Ion.Framework.Service;
using Ion.Services.Media.Common;
using Ion.Services.Media.Data;

namespace Ion.Services.Media.Video
{
    /// <summary>
    /// Shared base for the FCB-MA132 and FCB-MA133 sensors. Settings come from the attributed
    /// properties, and PTZ support from the static command list set below.
    /// </summary>
    public class VideoSensorSonyFcbMa132 : VideoSensorCommon
    {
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
            get { return null; }
        }

        // Mirror
        //
        [Property(HttpServiceName = "media", ServiceName = "VideoInputManagerService",
            ReadAccess = 4,
            WriteAccess = 4,
            ComponentAttributeName = "#.mirror",
            PossibleValues = "MirrorValues",
            IsPossibleValuesDynamic = true,
            IsCodeDefined = true)]
        public string Mirror
        {
            // The attribute names MirrorValues by string in PossibleValues, so the allowed values
            // come from that property, and renaming either one means changing the other.
            get;
            set;
        }

        /// <summary>
        /// A get-only auto-property, so by the language rules only a constructor of this class can
        /// assign it.
        /// </summary>
        public string MirrorValues
        {
            get;
        }

        // BootZoomLevel
        //
        [Property(HttpServiceName = "media", ServiceName = "VideoInputManagerService",
            ReadAccess = 4,
            WriteAccess = 4,
            ComponentAttributeName = "#.initialzoomlevel",
            MinValue = 0,
            MaxValue = 100,
            IsCodeDefined = true)]
        public virtual int BootZoomLevel
        {
            // Bound to #.initialzoomlevel, kept in the range 0 to 100 by the attribute, and
            // virtual so a derived sensor may supply its own accessors.
            get;
            set;
        }

        // ZoomLevel
        //
        [Property(HttpServiceName = "media", ServiceName = "VideoInputManagerService",
            ReadAccess = 4,
            WriteAccess = 4,
            ComponentAttributeName = "#.currentzoomlevel",
            MinValue = 0,
            MaxValue = 100,
            IsCodeDefined = true)]
        public override int ZoomLevel
        {
            // Uses the same 0 to 100 range as BootZoomLevel but maps to #.currentzoomlevel, the
            // zoom in use rather than the zoom at boot.
            get
            {
                return 0;
            }

            set
            {
            }
        }
        
        // Sensor type specific setting

        // White Balance
        //
        [Property(HttpServiceName = "media", ServiceName = "VideoInputManagerService",
            ReadAccess = 4,
            WriteAccess = 4,
            ComponentAttributeName = "#.whitebalance",
            PossibleValues = "WhiteBalancePossibleValues",
            IsPossibleValuesDynamic = true,
            IsCodeDefined = true)]
        public virtual string WhiteBalance
        {
            // Allowed values come from WhiteBalancePossibleValues, which the attribute names by
            // string.
            get;
            set;
        }
        public virtual string WhiteBalancePossibleValues
        {
            get;
        }

        // Exposure
        //
        [Property(HttpServiceName = "media", ServiceName = "VideoInputManagerService",
            ReadAccess = 4,
            WriteAccess = 4,
            ComponentAttributeName = "#.shutterspeed",
	        PossibleValues = "ShutterSpeedPossibleValues",
	        IsPossibleValuesDynamic = true,
            IsCodeDefined = true)]
        public override string ShutterSpeed
        {
            // Overrides the base shutter speed so this sensor can attach its own attribute,
            // mapping to #.shutterspeed with values listed by ShutterSpeedPossibleValues.
            get;
            set;
        }
        public override string ShutterSpeedPossibleValues
        {
            get;
        }

        // Gain
        //
        [Property(HttpServiceName = "media", ServiceName = "VideoInputManagerService",
            ReadAccess = 4,
            WriteAccess = 4,
            ComponentAttributeName = "#.gainlevel",
            MinValue = 0,
            MaxValue = 65535,
            IsCodeDefined = true)]
        public virtual int GainLevel
        {
            // The range 0 to 65535 is the span of an unsigned 16-bit number, 2^16 − 1 at the top.
            get;
            set;
        }

        // AutomaticExposure
        //
        [Property(HttpServiceName = "media", ServiceName = "VideoInputManagerService",
            ReadAccess = 4,
            WriteAccess = 4,
            ComponentAttributeName = "#.automaticexposure",
            PossibleValues = "AutomaticExposurePossibleValues",
            IsPossibleValuesDynamic = true,
            IsCodeDefined = true)]
        public override ExposureMode AutomaticExposure
        {
            // Typed as the ExposureMode enum, while the allowed values come from
            // AutomaticExposurePossibleValues, a string property.
            get;
            set;
        }

        public virtual string AutomaticExposurePossibleValues
        {
            get;
        }

        // ImageStabilization
        [Property(HttpServiceName = "media", ServiceName = "VideoInputManagerService",
            ReadAccess = 4,
            WriteAccess = 4,
            ComponentAttributeName = "#.imagestabilization",
            IsCodeDefined = true)]
        public virtual bool ImageStabilization
        { get; set; }


        #region Protected Methods

        /// <summary>
        /// The dictionary is passed by ref, so an override may swap in a new dictionary for the
        /// caller, not only add entries to the existing one.
        /// </summary>
        public override void GetConfigFromDestination( ref Dictionary<MediaProviderRpcSensorConfig, object> valuesList)
        {
        
        }

        /// <summary>
        /// Receives a PropertyNameList, which lets an override act only on the named settings.
        /// </summary>
        public override void SetConfigToDestination(PropertyNameList propNameList)
        {
            
        }

        public override void Reset()
        {
            
        }

        /// <summary>
        /// Takes its targets as a dictionary keyed by VideoSensorCommand, with the relative flag
        /// passed alongside.
        /// </summary>
        public override void  GotoPosition(bool relative, Dictionary<VideoSensorCommand, int> Values)
 	    {
	    }	
        public override VideoSensorAvailableZoomModes AvailableZoomModes
        {
            get
            {
                return null;
            }
        }
        /// <summary>
        /// Always true, so this sensor is offered for PTZ control whatever its zoom modes.
        /// </summary>
        public override bool UseForPtz
        {
            get
            {
                return true;
            }
        }
        #endregion

        #region Private methods

        private void GetSensorValue()
        {
            
        }

        private void UpdateSensorValues()
        {
          
        }


        /// <summary>
        /// Static, so every MA132 and MA133 instance shares this one list; readonly stops the field
        /// from being reassigned after the static constructor but does not stop changes to the
        /// list's contents.
        /// </summary>
        protected static readonly List<PtzCommandType> m_SupportedPtzCommands;

        /// <summary>
        /// Runs once per application domain, before the first access to the type's static members
        /// or the first instance, which guarantees the list is set before any lookup.
        /// </summary>
        static VideoSensorSonyFcbMa132()
        {            
            // Reset is the only PTZ command listed for this sensor. A derived type that sets no
            // list of its own keeps this one.
            m_SupportedPtzCommands = new List<PtzCommandType>()
            {
                PtzCommandType.Reset,
            };
        }

        #endregion
    }

    /// <summary>
    /// Adds nothing of its own and takes every setting, range and PTZ command from the MA132.
    /// </summary>
    public class VideoSensorSonyFcbMa133 : VideoSensorSonyFcbMa132
    {
        /// <summary>
        /// A static constructor is not inherited, and any access to m_SupportedPtzCommands through
        /// this type reads the MA132 field, so the MA132 constructor fills it.
        /// </summary>
        static VideoSensorSonyFcbMa133()
        {
        }

    }

    /// <summary>
    /// Declares no Property-attributed settings of its own and overrides only the format values,
    /// the configuration methods and Reset.
    /// </summary>
    public class VideoSensorSonyImx274 : VideoSensorCommon
    {
        public override string SensorFormatPossibleValues
        {
            get { return null; }
        }

        /// <summary>
        /// Static, so it works on the VideoSensorConfiguration passed in and needs no sensor
        /// instance.
        /// </summary>
        public static void UpdateDefaultConfiguration(VideoSensorConfiguration vsConfiguration)
        {
          
        }

        #region Protected Methods

        public override void GetConfigFromDestination( ref Dictionary<MediaProviderRpcSensorConfig, object> valuesList)
        {
          
        }

        public override void SetConfigToDestination(PropertyNameList propNameList)
        {
            
        }
         
        public override void Reset()
        {
           
        }
        #endregion

        /// <summary>
        /// Declared in this class, so this list is separate from the MA132's and from the other
        /// sensors' lists.
        /// </summary>
        protected static readonly List<PtzCommandType> m_SupportedPtzCommands;

        static VideoSensorSonyImx274()
        {
            // The list is empty, so this sensor accepts no PTZ commands.
            m_SupportedPtzCommands = new List<PtzCommandType>()
            {
            };
        }
    }

    public class VideoSensorSonyImx298 : VideoSensorCommon
    {
        public override ImagingFeatures SupportedImagingFeatures
        {
            get
            {
                return null;
            }
        }
        public override string SensorFormatPossibleValues
        {
            get { return null; }
        }

        // MaxAnalogGain
        //
        [Property(HttpServiceName = "media", ServiceName = "VideoInputManagerService",
            ReadAccess = 4,
            WriteAccess = 4,
            ComponentAttributeName = "#.maxanaloggain",
            MinValue = 1024,
            MaxValue = 8192,
            IsCodeDefined = true)]
        public virtual int MaxAnalogGain
        {
            // The attribute bounds the value to 1024 through 8192, so the largest value is eight
            // times the smallest.
            get;
            set;
        }

        // BlackLevel
        //
        [Property(HttpServiceName = "media", ServiceName = "VideoInputManagerService",
            ReadAccess = 4,
            WriteAccess = 4,
            ComponentAttributeName = "#.blacklevel",
            MinValue = 200,
            MaxValue = 600,
            IsCodeDefined = true)]
        public virtual int BlackLevel
        {
            // Bounded by the attribute to 200 through 600, mapped to #.blacklevel.
            get;
            set;
        }

        /// <summary>
        /// Static like the IMX274 version, so it needs only the configuration object passed in.
        /// </summary>
        public static void UpdateDefaultConfiguration(VideoSensorConfiguration vsConfiguration)
        {
            
        }

        #region Protected Methods

        public override void GetConfigFromDestination( ref Dictionary<MediaProviderRpcSensorConfig, object> valuesList)
        {
            
        }

        public override void SetConfigToDestination(PropertyNameList propNameList)
        {
            
        }

        public override void Reset()
        {
           
        }
        #endregion

        /// <summary>
        /// A separate static list for this sensor, filled once by the static constructor below.
        /// </summary>
        protected static readonly List<PtzCommandType> m_SupportedPtzCommands;

        static VideoSensorSonyImx298()
        {
            // The list is empty, so this sensor accepts no PTZ commands.
            m_SupportedPtzCommands = new List<PtzCommandType>()
            {
            };
        }
    }

    /// <summary>
    /// One on-screen text line of a video input, identified by VideoInputId and LineId. It also
    /// implements ITemporaryText, so it can be moved with MoveStart and MoveStop.
    /// </summary>
    public class VideoSensorText : DataObject, IVideoSensorText, ITemporaryText
    {
        #region Constructors
        /// <summary>
        /// Takes a concrete VideoSensorTextBase, while the Base property exposes it only through
        /// the IVideoSensorTextBase interface.
        /// </summary>
        public VideoSensorText( VideoSensorTextBase videoSensorTextBase, IVideoSensor videoSensor )
        {
            
        }
        #endregion

        public IVideoSensorTextBase Base
        {
            get;
        }

        /// <summary>
        /// Get-only, so together with LineId it is fixed once the object is constructed.
        /// </summary>
        public int VideoInputId
        {
            get;
        }

        public int LineId
        {
            get;
        }

        public string InstanceName
        {
            get;
        }

        /// <summary>
        /// Get-only like InstanceName, so it can be assigned only in the constructor.
        /// </summary>
        public string FullName
        {
            get;
        }

        public override string ToString()
        {
            return null;
        }

        //
        [Property(HttpServiceName = "media", ServiceName = "VideoInputManagerService",
            ReadAccess = 1,
            WriteAccess = 4,
            ComponentAttributeName = "#.enabled",
            IsCodeDefined = true)]
        public override bool Enabled
        {
            // Read access is 1 and write access is 4, unlike the sensor settings above, which use
            // 4 for both.
            get;
            set;
        }

        //
        [Property(HttpServiceName = "media", ServiceName = "VideoInputManagerService",
            ReadAccess = 1,
            WriteAccess = 4,
            ComponentAttributeName = "#.horizontaloffset",
            MinValue = 0,
            MaxValue= 31,
            IsCodeDefined = true)]
        public int HorizontalOffset
        {
            // The attribute limits the offset to 0 through 31, which gives 32 positions.
            get;
            set;
        }

        //
        [Property(HttpServiceName = "media", ServiceName = "VideoInputManagerService",
            ReadAccess = 1,
            WriteAccess = 4,
            ComponentAttributeName = "#.string",
            MaxSize = 20,
            IsCodeDefined = true)]
        public string String
        {
            // MaxSize 20 sets the size limit on the text, mapped to #.string.
            get;
            set;
        }

        /// <summary>
        /// Always true, so every text line needs a position.
        /// </summary>
        public bool PositionRequired
        {
            get { return true; }
        }

        /// <summary>
        /// Not an override, since DataObject is the base here, and it takes the same
        /// PropertyNameList as the sensor methods.
        /// </summary>
        public void SetConfigToDestination(PropertyNameList propNameList)
        {
            
        }

        #region Private Methods
        /// <summary>
        /// Matches the (context, TimerEventArgs) signature of an Ion.Framework.TimerManager
        /// callback.
        /// </summary>
        private void TimerExpiredCb(object context, Ion.Framework.TimerManager.TimerEventArgs args)
        {
         
        }
        #endregion

        #region ITemporaryText Interface
        public void MoveStart()
        {
            
        }

        public void MoveStop()
        {
            
        }
        #endregion
    }
    /// <summary>
    /// Has no access modifier, so it is internal and can be used only within this assembly.
    /// </summary>
    class VideoSensorSonyImx386 : VideoSensorCommon
    {
        /// <summary>
        /// Like the MA132, it overrides both the imaging features and the imaging move options.
        /// </summary>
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
            get { return null; }
        }

        /// <summary>
        /// Reported in °C, with a getter only. ReadOnly marks it as not writable through the
        /// service, even though it carries WriteAccess 4.
        /// </summary>
        [Property(HttpServiceName = "media", ServiceName = "VideoInputManagerService",
            ReadAccess = 4,
            WriteAccess = 4,
            ComponentAttributeName = "#.temperature",
            ReadOnly = true,
            MeasuringUnit = "°C",
            IsCodeDefined = true)]
        public virtual double Temperature
        {
            get;
        }

        /// <summary>
        /// Static, like the matching IMX274 and IMX298 methods, so it changes only the
        /// configuration object passed in.
        /// </summary>
        public static void UpdateDefaultConfiguration(VideoSensorConfiguration vsConfiguration)
        {
            
        }

        #region Protected Methods

        /// <summary>
        /// Same ref parameter as the other sensors, so an override can replace the caller's
        /// dictionary.
        /// </summary>
        public override void GetConfigFromDestination( ref Dictionary<MediaProviderRpcSensorConfig, object> valuesList)
        {
            
        }

        public override void SetConfigToDestination(PropertyNameList propNameList)
        {
            
        }

        public override void Reset()
        {
        }
        #endregion

        #region Private methods

        private void GetSensorValue()
        {
            
        }

        private void UpdateSensorValues()
        {
           
        }


        /// <summary>
        /// This class's own static PTZ list, separate from the other sensors' lists and filled by
        /// the static constructor below.
        /// </summary>
        protected static readonly List<PtzCommandType> m_SupportedPtzCommands;

        static VideoSensorSonyImx386()
        {            
            // The list is empty, so this sensor accepts no PTZ commands.
            m_SupportedPtzCommands = new List<PtzCommandType>()
            {
            };
        }

        #endregion
    }

}
