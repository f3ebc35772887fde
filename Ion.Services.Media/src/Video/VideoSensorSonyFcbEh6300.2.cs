/*
 * Describes one camera sensor to the media service and drives its lens. Most members are
 * properties. Their PropertyAttribute metadata gives each one a "#."-prefixed attribute name, read
 * and write access levels, and either numeric bounds or the name of a companion property that
 * lists the allowed values. Every attribute routes to the "media" HTTP service and
 * VideoInputManagerService. Lens motion runs one way: Zoom, Focus, Iris and Move create a fresh
 * dictionary, ProcessZoom, ProcessFocus and ProcessIris each add at most one entry keyed by a
 * MediaProviderRpcSensorConfig description, and the inherited SetMultipleValues receives the whole
 * batch. Single switches such as auto focus, auto iris, home and reset skip the batch and write
 * one key through SetSensorValue.
 */
using System;
using System.Collections.Generic;
using Ion.Framework;
using Ion.Services.Media.Common;

// Access Media
using mic = Ion.Services.Media.Common;

namespace Ion.Services.Media.Video
{
        /// <summary>
        /// Derives from VideoSensorCommon and adds the IVideoSensorDayNight members.
        /// SetSensorValue, SetMultipleValues, ControlDirection and the ON and OFF values used below
        /// are not declared in this class, so they come from the base classes.
        /// </summary>
        public class VideoSensorSonyFcbEh6300 : VideoSensorCommon, mic.IVideoSensorDayNight
        {
                #region Base class implementation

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

                /// <summary>
                /// The allowed mirror values are not listed in the attribute. PossibleValues holds
                /// the name of the MirrorValues property, and IsPossibleValuesDynamic is set. Iris,
                /// shutter speed, gain, gain limit, brightness, white balance, exposure and wide
                /// dynamic range below repeat this name-by-string pattern.
                /// </summary>
                [PropertyAttribute
                 (
                        ComponentAttributeName = "#.mirror",
                        PossibleValues = "MirrorValues",
                        IsPossibleValuesDynamic = true,
                        ReadAccess = AccessLevel.all,
                        WriteAccess = AccessLevel.all,
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService",
                        IsCodeDefined = true
                 )]
                public string Mirror
                {
                        get
                        {
                                return null;
                        }
                        set
                        {
                        }
                }

                /// <summary>
                /// Holds the list that Mirror's attribute refers to by the plain string
                /// "MirrorValues". Renaming this property without changing that string breaks the
                /// link, because nothing checks the name when the code is built.
                /// </summary>
                public string MirrorValues
                {
                        get
                        {
                                return null;
                        }
                }

                /// <summary>
                /// Initial zoom under "#.initialzoomlevel", paired with ZoomLevel under
                /// "#.currentzoomlevel". Both declare MinValue 0 and MaxValue 100, so a value of 50
                /// is inside the declared bounds and 120 is outside them.
                /// </summary>
                [PropertyAttribute
                 (
                        ComponentAttributeName = "#.initialzoomlevel",
                        MinValue = 0,
                        MaxValue = 100,
                        ReadAccess = AccessLevel.all,
                        WriteAccess = AccessLevel.all,
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService",
                        IsCodeDefined = true
                 )]
                public virtual int BootZoomLevel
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
                /// Boolean companion to BootZoomLevel under "#.bootlastzoomlevel". Unlike the level
                /// properties, it declares no bounds and no possible-values list, and it overrides
                /// a base member where BootZoomLevel is declared virtual.
                /// </summary>
                [PropertyAttribute
                 (
                        ComponentAttributeName = "#.bootlastzoomlevel",
                        ReadAccess = AccessLevel.all,
                        WriteAccess = AccessLevel.all,
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService",
                        IsCodeDefined = true
                 )]
                public override bool BootLastZoomLevel
                {
                        get
                        {
                                return true;
                        }
                        set
                        {
                        }
                }

                /// <summary>
                /// Overrides the base ZoomLevel. The boot zoom, focus, iris, gain and brightness
                /// properties in this class are instead declared virtual. Its 0 to 100 bounds match
                /// BootZoomLevel, so the initial and current values share one scale.
                /// </summary>
                [PropertyAttribute
                 (
                        ComponentAttributeName = "#.currentzoomlevel",
                        MinValue = 0,
                        MaxValue = 100,
                        ReadAccess = AccessLevel.all,
                        WriteAccess = AccessLevel.all,
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService",
                        IsCodeDefined = true
                 )]
                public override int ZoomLevel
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
                /// Initial focus level under "#.initialfocuslevel", declared in the range 0 to 100.
                /// It is the boot counterpart of FocusLevel.
                /// </summary>
                [PropertyAttribute
                 (
                        ComponentAttributeName = "#.initialfocuslevel",
                        MinValue = 0,
                        MaxValue = 100,
                        ReadAccess = AccessLevel.all,
                        WriteAccess = AccessLevel.all,
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService",
                        IsCodeDefined = true
                 )]
                public virtual int BootFocusLevel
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
                /// Current focus level with the same 0 to 100 bounds. Stepped focus motion does not
                /// use this property: it goes through Focus or Move, then ProcessFocus and
                /// SetMultipleValues.
                /// </summary>
                [PropertyAttribute
                 (
                        ComponentAttributeName = "#.currentfocuslevel",
                        MinValue = 0,
                        MaxValue = 100,
                        ReadAccess = AccessLevel.all,
                        WriteAccess = AccessLevel.all,
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService",
                        IsCodeDefined = true
                 )]
                public virtual int FocusLevel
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
                /// Iris levels use a list instead of numeric bounds. Both this property and
                /// IrisLevel name IrisLevelPossibleValues, so a single list governs the initial and
                /// the current iris value.
                /// </summary>
                [PropertyAttribute
                 (
                        ComponentAttributeName = "#.initialirislevel",
                        PossibleValues = "IrisLevelPossibleValues",
                        IsPossibleValuesDynamic = true,
                        ReadAccess = AccessLevel.all,
                        WriteAccess = AccessLevel.all,
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService",
                        IsCodeDefined = true
                 )]
                public virtual int BootIrisLevel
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
                /// Shared by BootIrisLevel and IrisLevel through the "IrisLevelPossibleValues"
                /// string in their attributes. A change to its contents affects both settings at
                /// once.
                /// </summary>
                public virtual string IrisLevelPossibleValues
                {
                        get
                        {
                                return null;
                        }
                }

                [PropertyAttribute
                 (
                        ComponentAttributeName = "#.currentirislevel",
                        PossibleValues = "IrisLevelPossibleValues",
                        IsPossibleValuesDynamic = true,
                        ReadAccess = AccessLevel.all,
                        WriteAccess = AccessLevel.all,
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService",
                        IsCodeDefined = true
                 )]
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
                /// Shutter speed is a string choice drawn from ShutterSpeedPossibleValues.
                /// GetShutterSpeedDic further down takes a format string and returns a
                /// string-to-int dictionary.
                /// </summary>
                [PropertyAttribute
                (
                        ComponentAttributeName = "#.shutterspeed",
                        PossibleValues = "ShutterSpeedPossibleValues",
                        IsPossibleValuesDynamic = true,
                        ReadAccess = AccessLevel.all,
                        WriteAccess = AccessLevel.all,
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService",
                        IsCodeDefined = true
                )]
                public override string ShutterSpeed
                {
                        get
                        {
                                return null;
                        }
                        set
                        {

                        }
                }

                /// <summary>
                /// Overrides the base list property that ShutterSpeed's attribute names by string.
                /// </summary>
                public override string ShutterSpeedPossibleValues
                {
                        get
                        {
                                return null;
                        }
                }

                /// <summary>
                /// Gain level is an int. Its attribute points to the GainPossibleValues list
                /// instead of declaring MinValue and MaxValue, unlike the zoom and focus levels.
                /// </summary>
                [PropertyAttribute
                 (
                        ComponentAttributeName = "#.gainlevel",
                        PossibleValues = "GainPossibleValues",
                        IsPossibleValuesDynamic = true,
                        ReadAccess = AccessLevel.all,
                        WriteAccess = AccessLevel.all,
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService",
                        IsCodeDefined = true
                 )]
                public virtual int GainLevel
                {
                        get
                        {
                                return 0;
                        }
                        set
                        {
                        }
                }

                public virtual string GainPossibleValues
                {
                        get
                        {
                                return null;
                        }
                }

                /// <summary>
                /// Gain limit has its own list, GainLimitPossibleValues, separate from the one for
                /// the gain level. The two settings can therefore offer different choices.
                /// </summary>
                [PropertyAttribute
                 (
                        ComponentAttributeName = "#.gainlimit",
                        PossibleValues = "GainLimitPossibleValues",
                        IsPossibleValuesDynamic = true,
                        ReadAccess = AccessLevel.all,
                        WriteAccess = AccessLevel.all,
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService",
                        IsCodeDefined = true
                 )]
                public virtual int GainLimit
                {
                        get
                        {
                                return 0;
                        }
                        set
                        {
                        }
                }

                public virtual string GainLimitPossibleValues
                {
                        get
                        {
                                return null;
                        }
                }

                /// <summary>
                /// Brightness follows the same int-with-list pattern as GainLevel, using
                /// BrightLevelPossibleValues under "#.brightlevel".
                /// </summary>
                [PropertyAttribute
                 (
                        ComponentAttributeName = "#.brightlevel",
                        PossibleValues = "BrightLevelPossibleValues",
                        IsPossibleValuesDynamic = true,
                        ReadAccess = AccessLevel.all,
                        WriteAccess = AccessLevel.all,
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService",
                        IsCodeDefined = true
                 )]
                public virtual int BrightLevel
                {
                        get
                        {
                                return 0;
                        }
                        set
                        {
                        }
                }

                public virtual string BrightLevelPossibleValues
                {
                        get
                        {
                                return null;
                        }
                }

                /// <summary>
                /// First of three related overrides, together with ICR under "#.icr" and
                /// AutoICRThresholdLevel under "#.autoicrthreshold". Only the threshold declares
                /// numeric bounds.
                /// </summary>
                [PropertyAttribute
                 (
                        ComponentAttributeName = "#.autoicr",
                        ReadAccess = AccessLevel.all,
                        WriteAccess = AccessLevel.all,
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService",
                        IsCodeDefined = true
                 )]
                public override bool AutoICR
                {
                        get
                        {
                                return true;
                        }
                        set
                        {
                        }
                }

                [PropertyAttribute
                 (
                        ComponentAttributeName = "#.icr",
                        ReadAccess = AccessLevel.all,
                        WriteAccess = AccessLevel.all,
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService",
                        IsCodeDefined = true
                 )]
                public override bool ICR
                {
                        get
                        {
                                return true;
                        }
                        set
                        {
                        }
                }

                /// <summary>
                /// Threshold declared in the range 0 to 100 in its attribute, the same scale as the
                /// zoom and focus levels.
                /// </summary>
                [PropertyAttribute
                 (
                        ComponentAttributeName = "#.autoicrthreshold",
                        MinValue = 0,
                        MaxValue = 100,
                        ReadAccess = AccessLevel.all,
                        WriteAccess = AccessLevel.all,
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService",
                        IsCodeDefined = true
                 )]
                public override int AutoICRThresholdLevel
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
                /// Configured auto-focus flag under "#.autofocus". A separate read-only override,
                /// CurrentAutoFocus, appears further down. SetAutoFocus writes the AutoFocus sensor
                /// key directly rather than going through this property.
                /// </summary>
                [PropertyAttribute
                 (
                        ComponentAttributeName = "#.autofocus",
                        ReadAccess = AccessLevel.all,
                        WriteAccess = AccessLevel.all,
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService",
                        IsCodeDefined = true
                 )]
                public virtual bool AutoFocus
                {
                        get
                        {
                                return true;
                        }
                        set
                        {
                        }
                }

                /// <summary>
                /// White balance is a string chosen from WhiteBalancePossibleValues.
                /// TriggerWhiteBalance, further down, acts on the
                /// MediaProviderRpcSensorConfig.WhiteBalance key rather than on this property.
                /// </summary>
                [PropertyAttribute
                 (
                        ComponentAttributeName = "#.whitebalance",
                        PossibleValues = "WhiteBalancePossibleValues",
                        IsPossibleValuesDynamic = true,
                        ReadAccess = AccessLevel.all,
                        WriteAccess = AccessLevel.all,
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService",
                        IsCodeDefined = true
                 )]
                public virtual string WhiteBalance
                {
                        get
                        {
                                return null;
                        }
                        set
                        {
                        }
                }

                public virtual string WhiteBalancePossibleValues
                {
                        get
                        {
                                return null;
                        }
                }

                /// <summary>
                /// Typed as ExposureMode rather than string. Its allowed values still come from the
                /// string property AutomaticExposurePossibleValues, named in the attribute.
                /// </summary>
                [PropertyAttribute
                 (
                        ComponentAttributeName = "#.automaticexposure",
                        PossibleValues = "AutomaticExposurePossibleValues",
                        IsPossibleValuesDynamic = true,
                        ReadAccess = AccessLevel.all,
                        WriteAccess = AccessLevel.all,
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService",
                        IsCodeDefined = true
                 )]
                public override ExposureMode AutomaticExposure
                {
                        get
                        {
                                return null;
                        }
                        set
                        {
                        }
                }

                /// <summary>
                /// Target of the "AutomaticExposurePossibleValues" string in AutomaticExposure's
                /// attribute. It is declared virtual here, not as an override.
                /// </summary>
                public virtual string AutomaticExposurePossibleValues
                {
                        get
                        {
                                return null;
                        }
                }

                /// <summary>
                /// Read-only override that returns true. Unlike the settings around it, it carries
                /// no PropertyAttribute.
                /// </summary>
                public override bool UseForPtz
                {
                        get
                        {
                                return true;
                        }
                }

                /// <summary>
                /// Wide dynamic range is a string chosen from WideDynamicRangePossibleValues under
                /// "#.widedynamicrange".
                /// </summary>
                [PropertyAttribute
                 (
                        ComponentAttributeName = "#.widedynamicrange",
                        PossibleValues = "WideDynamicRangePossibleValues",
                        IsPossibleValuesDynamic = true,
                        ReadAccess = AccessLevel.all,
                        WriteAccess = AccessLevel.all,
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService",
                        IsCodeDefined = true
                 )]
                public virtual string WideDynamicRange
                {
                        get
                        {
                                return null;
                        }
                        set
                        {
                        }
                }

                public virtual string WideDynamicRangePossibleValues
                {
                        get
                        {
                                return null;
                        }
                }

                /// <summary>
                /// The only property in this class whose attribute sets ExportOrder, here 10. No
                /// other attribute here sets it.
                /// </summary>
                [PropertyAttribute
                 (
                        ComponentAttributeName = "#.usetransparentserialport",
                        ReadAccess = AccessLevel.all,
                        WriteAccess = AccessLevel.all,
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService",
                        IsCodeDefined = true,
                        ExportOrder = 10
                 )]
                public virtual bool UseTransparentSerialPort
                {
                        get
                        {
                                return true;
                        }
                        set
                        {
                        }
                }

                /// <summary>
                /// Read-only string under "#.transparentserialportinstance", next to the
                /// UseTransparentSerialPort flag.
                /// </summary>
                [PropertyAttribute
                 (
                        ComponentAttributeName = "#.transparentserialportinstance",
                        ReadAccess = AccessLevel.all,
                        WriteAccess = AccessLevel.all,
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService",
                        IsCodeDefined = true
                 )]
                public virtual string TransparentSerialPortInstance
                {
                        get
                        {
                                return null;
                        }
                }

                /// <summary>
                /// Enables digital zoom under "#.digitalzoomenable". BootDigitalZoomLevel and
                /// DigitalZoomLevel below hold the initial and current levels, each declared 0 to
                /// 100.
                /// </summary>
                [PropertyAttribute
                 (
                        ComponentAttributeName = "#.digitalzoomenable",
                        ReadAccess = AccessLevel.all,
                        WriteAccess = AccessLevel.all,
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService",
                        IsCodeDefined = true
                 )]
                public override bool DigitalZoomEnable
                {
                        get
                        {
                                return true;
                        }
                        set
                        {
                        }
                }

                /// <summary>
                /// Initial digital zoom under "#.initialdigitalzoomlevel", on the same 0 to 100
                /// scale as the optical BootZoomLevel.
                /// </summary>
                [PropertyAttribute
                 (
                        ComponentAttributeName = "#.initialdigitalzoomlevel",
                        MinValue = 0,
                        MaxValue = 100,
                        ReadAccess = AccessLevel.all,
                        WriteAccess = AccessLevel.all,
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService",
                        IsCodeDefined = true
                 )]
                public virtual int BootDigitalZoomLevel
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
                /// Current digital zoom under "#.currentdigitalzoomlevel". It is separate from
                /// ZoomLevel, so the optical and digital levels are read and set independently.
                /// </summary>
                [PropertyAttribute
                 (
                        ComponentAttributeName = "#.currentdigitalzoomlevel",
                        MinValue = 0,
                        MaxValue = 100,
                        ReadAccess = AccessLevel.all,
                        WriteAccess = AccessLevel.all,
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService",
                        IsCodeDefined = true
                 )]
                public virtual int DigitalZoomLevel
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
                /// Reports a double with MeasuringUnit "°C" in its metadata and has only a getter.
                /// HasTemperature, further down, is a protected virtual flag that a derived class
                /// can override.
                /// </summary>
                [PropertyAttribute
                 (
                        ComponentAttributeName = "#.temperature",
                        MeasuringUnit = "°C",
                        ReadAccess = AccessLevel.all,
                        WriteAccess = AccessLevel.all,
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService",
                        IsCodeDefined = true
                 )]
                public virtual double Temperature
                {
                        get
                        {
                                return 0;
                        }
                }

                /// <summary>
                /// Color gain has the narrowest declared range here, 0 to 14. A value of 15 is
                /// outside it even though it would be valid for the 0 to 100 levels.
                /// </summary>
                [PropertyAttribute
                 (
                        ComponentAttributeName = "#.colorgain",
                        MinValue = 0,
                        MaxValue = 14,
                        ReadAccess = AccessLevel.all,
                        WriteAccess = AccessLevel.all,
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService",
                        IsCodeDefined = true
                 )]
                public virtual int ColorGain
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
                /// Backlight compensation is a plain boolean under "#.backlightcompensation", with
                /// no bounds or list.
                /// </summary>
                [PropertyAttribute
                 (
                        ComponentAttributeName = "#.backlightcompensation",
                        ReadAccess = AccessLevel.all,
                        WriteAccess = AccessLevel.all,
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService",
                        IsCodeDefined = true
                 )]
                public virtual bool BacklightCompensation
                {
                        get
                        {
                                return true;
                        }
                        set
                        {
                        }
                }

                /// <summary>
                /// Protected, so derived sensor classes can call it. UpdateVersion, further down,
                /// separately receives a ROM version as an int argument.
                /// </summary>
                protected int GetRomVersion()
                {
                        return 0;
                }

                public override void Initialize()
                {

                }

                /// <summary>
                /// Read-only counterpart of the AutoFocus setting. It is an override with no
                /// attribute metadata, as is CurrentAutoIris below.
                /// </summary>
                public override bool CurrentAutoFocus
                {
                        get
                        {
                                return true;
                        }
                }

                public override bool CurrentAutoIris
                {
                        get
                        {
                                return true;
                        }
                }

                public override void GetConfigFromDestination(ref Dictionary<MediaProviderRpcSensorConfig, object> valuesList)
                {
                }

                public override void SetConfigToDestination(PropertyNameList propNameList)
                {
                }

                /// <summary>
                /// The one-argument overload fixes the speed at 5. For ZoomIn, ProcessZoom gets
                /// Speed 5; if ControlDirection hands back ZoomIn, the batch holds one entry
                /// mapping ZoomIn's description to 5.
                /// </summary>
                public override void Zoom(PtzZoomCommand Command)
                {
                        // A new dictionary on each call means no entries carry over between
                        // commands, so the Add inside ProcessZoom cannot meet a key from an
                        // earlier call.
                        Dictionary<string, object> Cmds = new Dictionary<string, object>();
                        this.ProcessZoom(Command, 5, ref Cmds);
                        // Sent as a batch even when it holds a single entry. If the command
                        // matched no case, the dictionary stays empty and SetMultipleValues
                        // receives an empty batch.
                        this.SetMultipleValues(Cmds);
                }

                /// <summary>
                /// The caller's speed is passed on unchanged. Nothing here clamps it, so any Int32,
                /// including 0 or a negative value, becomes the entry value for the speed-carrying
                /// commands.
                /// </summary>
                public override void Zoom(PtzZoomCommand Command, Int32 Speed)
                {
                        Dictionary<string, object> Cmds = new Dictionary<string, object>();
                        this.ProcessZoom(Command, Speed, ref Cmds);
                        this.SetMultipleValues(Cmds);
                }

                /// <summary>
                /// Uses the same default speed of 5 as the one-argument Zoom, so Focus(FocusNear)
                /// behaves like Focus(FocusNear, 5).
                /// </summary>
                public override void Focus(PtzFocusCommand Command)
                {
                        Dictionary<string, object> Cmds = new Dictionary<string, object>();
                        this.ProcessFocus(Command, 5, ref Cmds);
                        this.SetMultipleValues(Cmds);
                }

                public override void Focus(PtzFocusCommand Command, Int32 Speed)
                {
                        Dictionary<string, object> Cmds = new Dictionary<string, object>();
                        this.ProcessFocus(Command, Speed, ref Cmds);
                        this.SetMultipleValues(Cmds);
                }

                /// <summary>
                /// Iris takes no speed. ProcessIris writes 0 as the value for every iris command it
                /// recognises.
                /// </summary>
                public override void Iris(PtzIrisCommand Command)
                {
                        Dictionary<string, object> Cmds = new Dictionary<string, object>();
                        this.ProcessIris(Command, ref Cmds);
                        this.SetMultipleValues(Cmds);
                }

                /// <summary>
                /// Collects zoom, focus and iris commands in one dictionary, so all three reach
                /// SetMultipleValues in a single call rather than three.
                /// </summary>
                public override void Move(PtzZoomCommand ZoomCommand,
                                    Int32 ZoomSpeed, 
                                    PtzFocusCommand FocusCommand, 
                                    Int32 FocusSpeed,
                                    PtzIrisCommand IrisCommand)
                {
                        Dictionary<string, object> Cmds = new Dictionary<string, object>();

                        // Each helper adds at most one entry. Dictionary.Add throws
                        // ArgumentException on a repeated key, so this only works while the zoom,
                        // focus and iris descriptions are distinct strings.
                        this.ProcessZoom(ZoomCommand, ZoomSpeed, ref Cmds);
                        this.ProcessFocus(FocusCommand, FocusSpeed, ref Cmds);
                        this.ProcessIris(IrisCommand, ref Cmds);

                        // A command that matches no case adds nothing. A Move where only the focus
                        // command matches sends a one-entry batch, and one where none match sends
                        // an empty batch.
                        SetMultipleValues(Cmds);
                }

                /// <summary>
                /// Writes true to the AutoFocus key. SetAutoFocus writes the inherited ON or OFF
                /// values to that same key instead of a bool.
                /// </summary>
                public override void TriggerFocus()
        {            
            SetSensorValue(MediaProviderRpcSensorConfig.AutoFocus, true);
                }

                /// <summary>
                /// Writes true to the WhiteBalance key through SetSensorValue, bypassing the batch
                /// path used for lens motion.
                /// </summary>
                public override void TriggerWhiteBalance()
                {
                		SetSensorValue(MediaProviderRpcSensorConfig.WhiteBalance, true);
                }

                /// <summary>
                /// Maps the flag to the inherited ON or OFF value rather than sending the bool
                /// itself. Each branch issues exactly one SetSensorValue call.
                /// </summary>
                public override void SetAutoFocus(bool On)
        {
            if (On)
                        {
				SetSensorValue(MediaProviderRpcSensorConfig.AutoFocus, ON);
                        }
                        else
                        {
                	SetSensorValue(MediaProviderRpcSensorConfig.AutoFocus, OFF);		
                        }
                }

                /// <summary>
                /// Auto iris is switched through the IrisExposureMode key, not an iris motion key,
                /// using the same ON/OFF mapping as SetAutoFocus.
                /// </summary>
                public override void SetAutoIris(bool On)
                {
                	if (On)
                	{
                		SetSensorValue(MediaProviderRpcSensorConfig.IrisExposureMode, ON);
                	}
                	else
                	{
                		SetSensorValue(MediaProviderRpcSensorConfig.IrisExposureMode, OFF);
                	}
                }

                /// <summary>
                /// Passes the preset number unchanged to InternalGotoPreset. No range check is made
                /// here, so 0 or a negative number is forwarded as given.
                /// </summary>
                public override void GotoPreset(int Preset)
                {
                        InternalGotoPreset(Preset);
                }

                private void GotoPresetThread()
                {
                }

                /// <summary>
                /// Passes the preset number unchanged to InternalSetPreset, mirroring GotoPreset.
                /// </summary>
                public override void SetPreset(int Preset)
                {
                        InternalSetPreset(Preset);
                }

                public override void ClearPreset(int Preset)
                {
                }

                /// <summary>
                /// Sends true on the GotoHome key through SetSensorValue rather than adding to a
                /// motion batch.
                /// </summary>
                public override void GotoHome()
                {
                        SetSensorValue(MediaProviderRpcSensorConfig.GotoHome, true);
                }

                public override void SetHome()
                {
                }

                public override void ClearHome()
                {
                }

                /// <summary>
                /// Sends true on the Reset key through SetSensorValue, the same single-key path as
                /// GotoHome.
                /// </summary>
                public override void Reset()
                {
                        SetSensorValue(MediaProviderRpcSensorConfig.Reset, true);
                }

                public override bool SupportPtzPrivacy()
                {
                        return true;
                }

                public override void SetPrivacyZone(Int32 Zone, Dictionary<string, object> Commands)
                {
                }

                public override int PrivacyZoneCount()
                {
                        return 0;
                }

                public override void SetPanTilt(Int32 Pan, Int32 Tilt)
                {
                }

                public override bool SupportText()
                {
                        return true;
                }

                public override Int32 TextLineCount()
                {
                        return 0;
                }

                public override void SetSensorText(Int32 Line, Dictionary<string, object> Commands)
                {
                }

                public override void GotoPosition(bool relative, Dictionary<VideoSensorCommand, Int32> Values)
                {
                }

                #endregion

                #region Interface implementation

                /// <summary>
                /// <see cref="IVideoSensorDayNight"/>
                /// </summary>
                public void SetDayNightMode(VideoSensorDayNightMode mode)
                {
                }

                /// <summary>
                /// <see cref="IVideoSensorDayNight"/>
                /// </summary>
                public VideoSensorDayNightMode GetDayNightMode()
                {
                        return null;
                }

                #endregion

                #region Laser support

                public override VideoSensorAvailableZoomModes AvailableZoomModes
                {
                        get
                        {
                                return null;
                        }
                }

                public override VideoSensorAvailableFocusModes AvailableFocusModes
                {
                        get
                        {
                                return null;
                        }
                }

                public override void SetLastZoomPosition()
                {
                }

                #endregion

                #region private Methods

                public override void UpdateVersion(int romVersion)
                {
                }

                /// <summary>
                /// Protected virtual flag that returns true. A derived sensor can override it to
                /// change the answer.
                /// </summary>
                protected virtual bool HasTemperature
                {
                        get
                        {
                                return true;
                        }
                }

                protected virtual Dictionary<string, int> GetShutterSpeedDic(string Format)
                {
                        return null;
                }

                private void GetSensorValue()
                {
                }

                private void UpdateSensorValues()
                {
                }

                private void InternalGotoPreset(int PresetId)
                {
                }

                private void InternalSetPreset(int PresetId)
                {
                }

                /// <summary>
                /// Turns one zoom command into at most one dictionary entry. The key is the
                /// Description() text of the matching MediaProviderRpcSensorConfig member, and the
                /// value is the speed, except for ZoomStop. The dictionary is passed by ref, but
                /// the method only adds to it and never replaces it, so the caller's instance
                /// collects the entry.
                /// </summary>
                private void ProcessZoom(PtzZoomCommand Command,
                                            Int32 Speed,
                                            ref Dictionary<string, object> Cmd)
                {
                        // The switch acts on whatever ControlDirection returns, cast back to
                        // PtzZoomCommand, not on the caller's original value. The returned command
                        // decides which key is written.
                        Command = (PtzZoomCommand)ControlDirection(Command);
                        switch (Command)
                        {
                                case PtzZoomCommand.ZoomIn:
                                        Cmd.Add(MediaProviderRpcSensorConfig.ZoomIn.Description(), Speed);
                                        break;

                                case PtzZoomCommand.ZoomOut:
                                        Cmd.Add(MediaProviderRpcSensorConfig.ZoomOut.Description(), Speed);
                                        break;

                                // Stop ignores the speed: Zoom(ZoomStop, 7) still writes 0 under
                                // the ZoomStop description.
                                case PtzZoomCommand.ZoomStop:
                                        Cmd.Add(MediaProviderRpcSensorConfig.ZoomStop.Description(), 0);
                                        break;

                                // Home and the position, limit and direct commands also use Speed
                                // as the entry value. The number sent for them is whatever speed
                                // the caller supplied, which is 5 from the one-argument Zoom.
                                case PtzZoomCommand.ZoomHome:
                                        Cmd.Add(MediaProviderRpcSensorConfig.ZoomHome.Description(), Speed);
                                        break;

                                case PtzZoomCommand.ZoomRelativePosition:
                                        Cmd.Add(MediaProviderRpcSensorConfig.ZoomRelativePosition.Description(), Speed);
                                        break;

                                case PtzZoomCommand.ZoomAbsolutePosition:
                                        Cmd.Add(MediaProviderRpcSensorConfig.ZoomAbsolutePosition.Description(), Speed);
                                        break;

                                case PtzZoomCommand.ZoomNearLimitOn:
                                        Cmd.Add(MediaProviderRpcSensorConfig.ZoomNearLimitOn.Description(), Speed);
                                        break;

                                case PtzZoomCommand.ZoomNearLimitOff:
                                        Cmd.Add(MediaProviderRpcSensorConfig.ZoomNearLimitOff.Description(), Speed);
                                        break;

                                case PtzZoomCommand.ZoomDirect:
                                        Cmd.Add(MediaProviderRpcSensorConfig.ZoomDirect.Description(), Speed);
                                        break;
                        }
                }

                /// <summary>
                /// Focus counterpart of ProcessZoom, with ten recognised commands. Each writes the
                /// matching MediaProviderRpcSensorConfig description as key and Speed as value,
                /// except FocusStop. Commands outside these cases leave the dictionary untouched.
                /// </summary>
                private void ProcessFocus(PtzFocusCommand Command,
                                            Int32 Speed,
                                            ref Dictionary<string, object> Cmd)
                {
                        // As in ProcessZoom, the value returned by ControlDirection, not the
                        // caller's command, selects the case.
                        Command = (PtzFocusCommand)ControlDirection(Command);

                        switch (Command)
                        {
                                case PtzFocusCommand.FocusNear:
                                        Cmd.Add(MediaProviderRpcSensorConfig.FocusNear.Description(), Speed);
                                        break;

                                case PtzFocusCommand.FocusFar:
                                        Cmd.Add(MediaProviderRpcSensorConfig.FocusFar.Description(), Speed);
                                        break;

                                // FocusAuto is also sent as a batch entry carrying the speed,
                                // separate from the AutoFocus key that SetAutoFocus and
                                // TriggerFocus write.
                                case PtzFocusCommand.FocusAuto:
                                        Cmd.Add(MediaProviderRpcSensorConfig.FocusAuto.Description(), Speed);
                                        break;

                                // Like ZoomStop, FocusStop always carries 0, whatever speed the
                                // caller passed.
                                case PtzFocusCommand.FocusStop:
                                        Cmd.Add(MediaProviderRpcSensorConfig.FocusStop.Description(), 0);
                                        break;

                                case PtzFocusCommand.FocusIncrease:
                                        Cmd.Add(MediaProviderRpcSensorConfig.FocusIncrease.Description(), Speed);
                                        break;

                                case PtzFocusCommand.FocusDecrease:
                                        Cmd.Add(MediaProviderRpcSensorConfig.FocusDecrease.Description(), Speed);
                                        break;

                                case PtzFocusCommand.FocusRelativePosition:
                                        Cmd.Add(MediaProviderRpcSensorConfig.FocusRelativePosition.Description(), Speed);
                                        break;

                                case PtzFocusCommand.FocusAbsolutePosition:
                                        Cmd.Add(MediaProviderRpcSensorConfig.FocusAbsolutePosition.Description(), Speed);
                                        break;

                                case PtzFocusCommand.FocusDirect:
                                        Cmd.Add(MediaProviderRpcSensorConfig.FocusDirect.Description(), Speed);
                                        break;

                                // FocusFarThenNear is a single command with a single entry; any
                                // sequencing behind it is not done here.
                                case PtzFocusCommand.FocusFarThenNear:
                                        Cmd.Add(MediaProviderRpcSensorConfig.FocusFarThenNear.Description(), Speed);
                                        break;
                        }
                }

                /// <summary>
                /// Follows the same pattern as ProcessZoom and ProcessFocus. With no speed
                /// parameter, every iris entry, including open and close, carries 0.
                /// </summary>
                private void ProcessIris(PtzIrisCommand Command, ref Dictionary<string, object> cmd)
                {
                        // The command returned by ControlDirection, cast back to PtzIrisCommand,
                        // picks the key, just as in the zoom and focus helpers.
                        Command = (PtzIrisCommand)ControlDirection(Command);

                        switch (Command)
                        {
                                // Open and close differ only in their key; both values are 0, so
                                // the key alone conveys the direction.
                                case PtzIrisCommand.IrisOpen:
                                        cmd.Add(MediaProviderRpcSensorConfig.IrisOpen.Description(), 0);
                                        break;

                                case PtzIrisCommand.IrisClose:
                                        cmd.Add(MediaProviderRpcSensorConfig.IrisClose.Description(), 0);
                                        break;

                                case PtzIrisCommand.IrisStop:
                                        cmd.Add(MediaProviderRpcSensorConfig.IrisStop.Description(), 0);
                                        break;

                                case PtzIrisCommand.IrisRelativePosition:
                                        cmd.Add(MediaProviderRpcSensorConfig.IrisRelativePosition.Description(), 0);
                                        break;

                                case PtzIrisCommand.IrisAbsolutePosition:
                                        cmd.Add(MediaProviderRpcSensorConfig.IrisAbsolutePosition.Description(), 0);
                                        break;

                                case PtzIrisCommand.IrisDirect:
                                        cmd.Add(MediaProviderRpcSensorConfig.IrisDirect.Description(), 0);
                                        break;
                        }
                }

                #endregion
        }
}
