/*
 * Exposes one video input's settings and status as attributed properties for a media service,
 * reading and writing nearly every value through the videoInputBase object and its channel
 * attributes. Many properties name a parameterless bool method in IsAttributeActiveProperty, and
 * most of their accessors call that method and throw InvalidAttributeException when it returns
 * false. Most of those methods test the colorimetry or standard held in
 * digitalInputFormatAttribute, so changing DigitalInputFormat changes which other properties can
 * be used. ConvertDigitalInputFormat turns a "WIDTHxHEIGHT:RATE" string into the device format
 * structure, and ValidateProperties uses it to fill in a default format and refresh the dynamic
 * possible-value lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Collections;
using System.Text.RegularExpressions;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Service;
using Ion.Framework.Security;
using Ion.Framework.Helpers;
using Ion.Framework.Interface;
using Ion.Framework.Dochub;
using Ion.Framework.PlatformUtilities;
using Ion.Framework.USP;
using Ion.Framework.USP.Admin;
using Ion.Framework.USP.Configuration;
using Ion.Services.Core;
using Ion.Services.Core.Data;
using Ion.Services.Core.Interface;
using Ion.Services.Ports.Common;
using Ion.Services.Media.Recorder;
using Ion.Services.Media.Data;
using Ion.Services.Media;
using Ion.Services.Media.Common;
using Ion.Services.Media.Audio;
using Ion.Framework.Calibration;
using System.Diagnostics;
using Ion.OnVif;
using MediaProvider;
using Ion.Framework.Media;
using Ion.Framework.Sensors;
using Ion.Services.Core.Managers;
using Ion.Framework.Input;
using AsfFileParser;
using Ion.Framework.Core.Settings;

namespace Ion.Services.Media.Video
{
    /// <summary>
    /// Video input class
    /// </summary>
    public partial class VideoInput : DataObject, IVideoInput, ITemporaryText, IManagedVideoAttribute
    {
        /// <summary>
        /// Identity information of video input
        /// </summary>
        internal class IdentityInfo
        {
        }

        /// <summary>
        /// Video input base object which is creation types
        /// </summary>
        private VideoInputBase videoInputBase;
        /// <summary>
        /// Current lock state.
        /// </summary>
        private InputLockState currentInputLockState = Ion.Services.Media.InputLockState.Unknown;

        //dynamic values
        private ExportableString mediaAssociationPossibleValue;
        /// <summary>
        /// Filled by ValidateProperties with the keys of the global input settings'
        /// HDSensorValueList, joined with commas. The HdSensor attribute takes its offered list
        /// from HdSensorValues, not from this field.
        /// </summary>
        private ExportableString hdSensorPossibleValues;
        /// <summary>
        /// Backs HueRange, which the Hue attribute names as its dynamic possible-value source.
        /// HueRange dereferences this field, so it must be assigned before HueRange is read.
        /// </summary>
        private ExportableString hueRange;

        //possible value
        private const string digitalInputFormatPossibleValuesString = "720x480:59.94,720x576:50,1280x720:25,1280x720:30,1280x720:50,1280x720:59.94,1280x720:60,1280x720:23.976,1280x720:24,1280x960:25,1280x960:30,1280x1024:30,1280x1024:50,1280x1024:60,1280x1024:25,1920x1080:24,1920x1080:25,1920x1080:30,1920x1080:50,1920x1080:59.94,1920x1080:60,1920x1080:23.976,640x480:59.94,800x600:60,1024x768:60,1024x768:30,1600x1200:25,1600x1200:30,320x240:59.94,384x288:50,768x576:50,1280x960:59.94,1280x960:60,1024x768:50,1280x1024:23.976,1280x1024:24,1280x960:50,1345x1024:50,1365x1024:50,1440x900:60,1600x900:59.94,1600x900:60,1680x1050:59.94,1680x1050:60,1920x1200:59.94,1920x1200:60,1600x1200:59.94,1600x1200:60,1920x1080:29.97,1920x1080:47.95,2048x2048:23.976,1920x1080:22.58,2048x2048:23.974,1920x1080:22.582,3840x2160:23.976,3840x2160:24,3840x2160:25,3840x2160:29.97,3840x2160:30,7680x4320:23.976,7680x4320:24,7680x4320:25,7680x4320:29.97,7680x4320:30";
        /// <summary>
        /// Formats accepted while rennedorReducedMode is set. IsRennedorReducedModeFormat converts
        /// each entry with ConvertDigitalInputFormat and compares it with the current format.
        /// ValidateProperties falls back to the entry at index 0, so the order of the list decides
        /// the default.
        /// </summary>
        private static List<string> m_RennedorReducedModeInputFormats = new List<string> { "1920x1080:29.97", "1920x1080:47.95", "2048x2048:23.976" };
        /// <summary>
        /// Returned unchanged by MotionEncoderValues. The MotionEncoder setter parses incoming text
        /// with Enum.Parse against the MotionEncoder enum, which throws ArgumentException for a
        /// name that enum does not define.
        /// </summary>
        private const string motionEncoderPossibleValuesString = "Uninitialized,Avid,Motion Picture,SMPTE-RP";
        /// <summary>
        /// Served by WidescreenConversionValues. The WidescreenConversion setter parses against the
        /// local WidescreenConversion enum and then casts by underlying number into the provider's
        /// conversion type.
        /// </summary>
        private const string widescreenConversionPossibleValuesString = "Letterboxing,Anamorphic,Side-Cropped,Center-Cropped,Center-Cropped With Center Marker";
        /// <summary>
        /// Served by SecondEncoderSelectValues. The SecondEncoderSelect setter rejects a choice
        /// that another digital input already holds before it parses the name.
        /// </summary>
        private const string secondEncoderSelectPossibleValuesString = "Native 1,Native 2,Downsampled";

        /// <summary>
        /// Offered when the product model name contains "7k". Any other model gets the shorter
        /// list, which lacks Rennedor.
        /// </summary>
        private string hdSensorPossibleValues7k = "Cirrus,Sirius,Rennedor";
        /// <summary>
        /// Fallback list for HdSensorValues, used when productInfo is null, when the model name is
        /// null, or when the model name lacks "7k".
        /// </summary>
        private string hdSensorPossibleValuesStd = "Cirrus,Sirius";
        /// <summary>
        /// Backs DeinterlacingValues. The Deinterlacing setter parses with Enum.Parse against
        /// MediaProviderRpcTvDeInterlaceMode, and that overload is case-sensitive, so the text must
        /// match member names exactly.
        /// </summary>
        private string deinterlacingPossibleValues = "Off,On,Forced";
        /// <summary>
        /// Built once per instance from the ToString names of four InputSelectValue members, joined
        /// with commas. The InputSelect setter parses against IanaInputSelectValue instead, so a
        /// value from this list is accepted only if the same name exists in that enum.
        /// </summary>
        private string sourceInputPossibleValues = Ion.Framework.Input.InputSelectValue.AnalogInput.ToString() + "," + Ion.Framework.Input.InputSelectValue.DigitalInput.ToString() + "," + Ion.Framework.Input.InputSelectValue.BringupIp.ToString() + "," + Ion.Framework.Input.InputSelectValue.BringupJpeg.ToString();
        /// <summary>
        /// The Standard getter maps the Ntsc enum value to this text and any other value to PAL.
        /// The setter stores Ntsc only on an exact, case-sensitive match with this text, and every
        /// other string, including "ntsc" or an empty string, is stored as Pal.
        /// </summary>
        private string NTSC = "NTSC";
        private string PAL = "PAL";

        /// <summary>
        /// Read only by HdSensorValues, which checks it and its ModelName for null before use.
        /// </summary>
        private ProductInfo productInfo;

        /// <summary>
        /// Creation Mode
        /// </summary>
        IanaInputSelectValue? creationInputSelect = null;

        /// <summary>
        /// color space used to create this input in 420 or 422.
        /// </summary>
        private int? colorSpace = null;


        /// <summary>
        /// Whether only one input is used on the port.
        /// </summary>
        private bool useOnlyOneInput;

        /// <summary>
        /// Specifies whether a position is required for this input.
        /// </summary>
        private bool positionRequired;


        /// <summary>
        /// Flag to pass RENNEDOR Reduced mode to the VideoInput class
        /// </summary>
        private bool rennedorReducedMode = false;

        /// <summary>
        /// Sensor type this input was created with, exposed as BootDetectedSensor and set to
        /// WidescreenCamera by default. It selects the sensor passed to ConvertDigitalInputFormat,
        /// which only affects the 29.97 rate, and DigitalInputFormatAvailable checks it for
        /// FalconCamera.
        /// </summary>
        private VideoSensorType detectedSensor = VideoSensorType.WidescreenCamera;

        #region public properties

        /// <summary>
        /// Base object in this format <IVideoInputBase>
        /// </summary>
        public IVideoInputBase Base
        {
            get
            {
                // Returns the same instance that every accessor in this class reads through, typed
                // as the interface. ValidateMediaAssociation compares other inputs' Base names
                // with this one.
                return this.videoInputBase;
            }
        }

        #region VideoInput Parameters

        /// <summary>
        /// Video Input Id Property
        /// </summary>
        [PropertyAttribute(ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin,
                        IsCodeDefined = true,
                        ComponentAttributeName = "#.id",
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService",
                        IsPublic = false, IsExportable = false)]
        public string VideoInputId { get; }

        /// <summary>
        /// Physical input to use for this video input
        /// </summary>
        public int BoardInput { get; }

        /// <summary>
        /// Video input name
        /// </summary>
        [PropertyAttribute(ReadAccess = AccessLevel.Viewer, WriteAccess = AccessLevel.Admin,
                        IsCodeDefined = true,
                        ComponentAttributeName = "#.name",
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService",
                        IsPublic = false, IsExportable = false)]
        public string Name { get; }

        /// <summary>
        /// The attribute sets a length range of 0 to 32, but the auto-property itself stores any
        /// string. The limit is enforced only by whatever reads PropertyAttribute.
        /// </summary>
        [PropertyAttribute(ReadAccess = AccessLevel.Viewer, WriteAccess = AccessLevel.Admin,
                        IsCodeDefined = true, MaxSize = 32, MinSize = 0,
                        ComponentAttributeName = "#.customname",
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService",
                        IsPublic = false, IsExportable = false)]
        public string CustomName { get; set; }

        /// <summary>
        /// Overrides the base flag with an auto-property, so a change is only stored in this object
        /// and the setter writes nothing to videoInputBase.
        /// </summary>
        [PropertyAttribute(ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin,
                        IsCodeDefined = true,                        
                        ComponentAttributeName = "#.enabled",
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService")]
        public override bool Enabled
        {
            get;
            set;
        }

        /// <summary>
        ///  Association of this channel
        /// </summary>
        [PropertyAttribute(ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin,
                        IsCodeDefined = true, IsPossibleValuesDynamic = true, PossibleValues = "MediaAssociationPossibleValues",
                        ComponentAttributeName = "#.mediaassociation",
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService")]
        public string MediaAssociation { get; set; }

        /// <summary>
        /// Possible MediaAssociation values for XSD and Http Handler.
        /// </summary>
        private string MediaAssociationPossibleValues
        {
            get
            {
                // Returns the comma-joined id list that UpdateMediaAssociation and
                // ValidateProperties build. The field has no initializer, so reading this before
                // either has run, or before it is assigned some other way, throws
                // NullReferenceException.
                return mediaAssociationPossibleValue.Value;
            }
        }

        /// <summary>
        /// Codecs property consisting, of a string of comma separated list of codec names.
        /// NOTE - this is volatile. For example, when making a web request it must be requested first.
        /// </summary>
        [PropertyAttribute(ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin,
                        IsCodeDefined = true, IsPublic = false, IsExportable = false,
                        ComponentAttributeName = "#.codecs",
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService")]
        public string Codecs { get; }

        /// <summary>
        /// This property returns total MJPEG stream/channel support for a given video input.
        /// The typical MJPEG stream count is either 1 or 2.
        /// </summary>
        [PropertyAttribute(ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin,
                        IsCodeDefined = true, IsPublic = false, IsExportable = false,
                        ComponentAttributeName = "#.mjpegcount",
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService")]
        public int MjpegCount { get; }

        /// <summary>
        /// This property returns total H264 stream/channel support for a given video input.
        /// The typical H264 stream count is 32.
        /// </summary>

        [PropertyAttribute(ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin,
                        IsCodeDefined = true, IsPublic = false, IsExportable = false,
                        ComponentAttributeName = "#.h264count",
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService")]
        public int H264Count { get; }


        /// <summary>
        /// This property returns total Mpeg4 stream/channel support for a given video input.
        /// The typical Mpeg4 stream count is 32.
        /// </summary>
        [PropertyAttribute(ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin,
                        IsCodeDefined = true, IsPublic = false, IsExportable = false,
                        ComponentAttributeName = "#.mpeg4count",
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService")]
        public int Mpeg4Count { get; }


        /// <summary>
        /// This property returns total H265 stream/channel support for a given video input.
        /// </summary>
        [PropertyAttribute(ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin,
                        IsCodeDefined = true, IsPublic = false, IsExportable = false,
                        ComponentAttributeName = "#.h265count",
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService")]
        public int H265Count { get; }

         /// <summary>
        /// This property returns total MJPEG stream/channel connected by clients for a given video input.
        /// </summary>
        [PropertyAttribute(ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin,
                        IsCodeDefined = true, IsPublic = false, IsExportable = false,
                        ComponentAttributeName = "#.mjpegconnectiontype",
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService")]
        public string MjpegConnectionType { get; }

        /// <summary>
        /// This property returns total H264 stream/channel connected by clients for a given video input.
        /// </summary>
        [PropertyAttribute(ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin,
                        IsCodeDefined = true, IsPublic = false, IsExportable = false,
                        ComponentAttributeName = "#.h264connectiontype",
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService")]
        public string H264ConnectionType { get; }

        /// <summary>
        /// This property returns total H265 stream/channel connected by clients for a given video input.
        /// </summary>
        [PropertyAttribute(ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin,
                        IsCodeDefined = true, IsPublic = false, IsExportable = false,
                        ComponentAttributeName = "#.h265connectiontype",
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService")]
        public string H265ConnectionType { get; }

        /// <summary>
        /// Used by HttpHandler to determine what parameter should be active
        /// </summary>
        /// <returns></returns>
        public bool BCSControlAvailable()
        {
            // Brightness, contrast and saturation are active only for RGB colorimetry and only
            // when the device reports brightness as supported. The contrast and saturation support
            // flags are never checked, so the brightness flag gates all three.
            return (digitalInputFormatAttribute.Value.Colorimetry == MediaProviderRpcDigitalInputColorimetry.RGB) &&
                   this.videoInputBase.Bcs.Brightness.Value.Supported;
        }

        /// <summary>
        /// Brightness level
        /// </summary>
        [PropertyAttribute(ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin,
                        IsCodeDefined = true,
                        MinValue = 0, MaxValue = 100,
                        ComponentAttributeName="#.brightness",                        
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "BCSControlAvailable")]
        public int Brightness
        {
            get
            {
                // Converts the stored device value with XConversion.ConvertSigned. The getter
                // passes 100 and 255 in the reverse order from the setter, so one maps into the
                // 0..100 range declared by the attribute and the other maps back. There is no
                // availability check, so this reads even when BCSControlAvailable is false.
                return (int)XConversion.ConvertSigned(this.videoInputBase.Bcs.Brightness.Value.Value, 100, 0, 255);
            }
            set
            {
                // Writes the converted value straight to the device attribute. Nothing here
                // rejects input outside the 0..100 range declared by the attribute.
                this.videoInputBase.Bcs.Brightness.Value.Value = XConversion.ConvertSigned(value, 255, 0, 100);
            }
        }

        /// <summary>
        /// contrast level
        /// </summary>
        [PropertyAttribute(ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin,
                        IsCodeDefined = true,
                        MinValue = 0, MaxValue = 100,
                        ComponentAttributeName = "#.contrast",                        
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService",
                        IsAttributeActiveProperty = "BCSControlAvailable")]
        public int Contrast
        {
            get
            {
                // Uses the same conversion pair as Brightness and is likewise not gated by
                // BCSControlAvailable inside the accessor.
                return (int)XConversion.ConvertSigned(this.videoInputBase.Bcs.Contrast.Value.Value, 100, 0, 255);
            }
            set
            {
                // Narrows the converted result to a byte before storing it in the contrast
                // attribute.
                this.videoInputBase.Bcs.Contrast.Value.Value = (byte)XConversion.ConvertSigned(value, 255, 0, 100);
            }
        }
        /// <summary>
        /// Saturation level
        /// </summary>
        [PropertyAttribute(ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin,
                        IsCodeDefined = true,
                        MinValue = 0, MaxValue = 100,
                        ComponentAttributeName = "#.saturation",                        
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService",
                        IsAttributeActiveProperty = "BCSControlAvailable")]
        public int Saturation
        {
            get
            {
                // Same scaling as Brightness and Contrast, applied to the saturation channel
                // attribute.
                return (int)XConversion.ConvertSigned(this.videoInputBase.Bcs.Saturation.Value.Value, 100, 0, 255);
            }
            set
            {
                // The byte cast runs in the default unchecked context, so a converted value above
                // 255 would wrap rather than throw.
                this.videoInputBase.Bcs.Saturation.Value.Value = (byte)XConversion.ConvertSigned(value, 255, 0, 100);
            }
        }

        /// <summary>
        /// Hue level
        /// </summary>
        [PropertyAttribute(ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin,
                        IsCodeDefined = true, IsPossibleValuesDynamic = true, PossibleValues = "HueRange",
                        IsAttributeActiveProperty = "AnalogControlAvailable",
                        ComponentAttributeName = "#.hue",                        
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService")]
        public int Hue
        {
            get
            {
                // Hue goes through HueConversion, which also receives videoInputBase. This is
                // unlike the fixed 0..100 scaling used for brightness, contrast and saturation.
                if (AnalogControlAvailable())
                {
                    return HueConversion.ConvertSlider(this.videoInputBase.Bcs.Hue.Value.Value, videoInputBase);
                }
                else
                {
                    throw new Ion.Framework.Exceptions.InvalidAttributeException("Property is not supported.");
                }
            }
            set
            {
                if (AnalogControlAvailable())
                {
                    // The inverse conversion of the getter, again given videoInputBase so it can
                    // use the device's own hue settings.
                    this.videoInputBase.Bcs.Hue.Value.Value = HueConversion.ConvertValue(value, videoInputBase);
                }
                else
                {
                    throw new Ion.Framework.Exceptions.InvalidAttributeException("Property is not supported.");
                }
            }
        }
        public string HueRange
        {
            get
            {
                // Dynamic possible-value source named by the Hue attribute. It returns whatever
                // text was last put into hueRange.
                return hueRange.Value;
            }
        }
        /// <summary>
        /// Property to know whether attribute should be available or not.
        /// Used by Http Handler.
        /// </summary>
        /// <returns></returns>
        public bool AnalogControlAvailable()
        {
            // Counterpart of BCSControlAvailable: it needs YCbCr colorimetry plus hardware hue
            // support. It gates Hue, Standard and Deinterlacing, so switching DigitalInputFormat
            // between RGB and YCbCr decides which of the two control groups is usable.
            return (digitalInputFormatAttribute.Value.Colorimetry == MediaProviderRpcDigitalInputColorimetry.YCbCr) &&
                   this.videoInputBase.Bcs.Hue.Value.Supported;
        }

        /// <summary>
        /// Analog signal standard.  Valid values: "NTSC", "PAL".
        /// </summary>
        [PropertyAttribute(ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin,
                        IsCodeDefined = true, PossibleValues = "NTSC,PAL",
                        IsAttributeActiveProperty = "AnalogControlAvailable",
                        ComponentAttributeName = "#.standard",                        
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService")]
        public string Standard
        {
            get
            {
                if (AnalogControlAvailable())
                {
                    // Reads the older TV standard attribute and turns the enum into the NTSC or
                    // PAL text fields.
                    return (this.videoInputBase.AdvAnalog.StandardOld.Value.Value == MediaProviderRpcTvStandardOld.Ntsc) ? this.NTSC : this.PAL;
                }
                else
                {
                    throw new Ion.Framework.Exceptions.InvalidAttributeException("Property is not supported.");
                }
            }

            set
            {
                if (AnalogControlAvailable())
                {
                    // A value that is not exactly the NTSC text falls through to Pal, so bad input
                    // is stored as PAL rather than rejected.
                    this.videoInputBase.AdvAnalog.StandardOld.Value.Value = (value == this.NTSC) ? MediaProviderRpcTvStandardOld.Ntsc :
                        MediaProviderRpcTvStandardOld.Pal;
                }
                else
                {
                    throw new Ion.Framework.Exceptions.InvalidAttributeException("Property is not supported.");
                }
            }
        }

        /// <summary>
        /// Analog deinterlacing mode.
        /// </summary>
        [PropertyAttribute(ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin,
                        IsCodeDefined = true, IsPossibleValuesDynamic = true, PossibleValues = "DeinterlacingValues",
                        IsAttributeActiveProperty = "AnalogControlAvailable",
                        ComponentAttributeName = "#.deinterlacing",                        
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService")]
        public string Deinterlacing
        {
            get
            {
                if (AnalogControlAvailable())
                {
                    // Returns the enum member name of the deinterlace mode, which is the form the
                    // setter's Enum.Parse expects back.
                    return this.videoInputBase.AdvAnalog.DeInterlace.Value.Mode.ToString();
                }
                else
                {
                    throw new Ion.Framework.Exceptions.InvalidAttributeException("Property is not supported.");
                }
            }
            set
            {
                if (AnalogControlAvailable())
                {
                    // Enum.Parse throws ArgumentException for an unknown name and
                    // ArgumentNullException for null. Neither is caught here, so both reach the
                    // caller.
                    this.videoInputBase.AdvAnalog.DeInterlace.Value.Mode = (MediaProviderRpcTvDeInterlaceMode)Enum.Parse(typeof(MediaProviderRpcTvDeInterlaceMode), value);
                }
                else
                {
                    throw new Ion.Framework.Exceptions.InvalidAttributeException("Property is not supported.");
                }
            }
        }

        public string DeinterlacingValues
        {
            get
            {
                // Returns the instance string of allowed deinterlacing names, named by the
                // Deinterlacing attribute as its dynamic possible values.
                return this.deinterlacingPossibleValues;
            }
        }

        /// <summary>
        /// Motion encoder.
        /// </summary>
        [PropertyAttribute(ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin,
                        IsCodeDefined = true, IsPossibleValuesDynamic = true, PossibleValues = "MotionEncoderValues",
                        IsAttributeActiveProperty = "MotionEncoderAvailable",
                        ComponentAttributeName = "#.motionencoder",                        
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService")]
        public string MotionEncoder
        {
            get
            {
                if (MotionEncoderAvailable())
                {
                    // Reads and writes the motionEncoder field rather than a device attribute, so
                    // a change here writes nothing to videoInputBase.
                    return motionEncoder.ToString();
                }
                else
                {
                    throw new Ion.Framework.Exceptions.InvalidAttributeException("Property is not supported.");
                }
            }
            set
            {
                if (MotionEncoderAvailable())
                {
                    // Parses against the MotionEncoder enum. A name from MotionEncoderValues that
                    // the enum does not define makes Enum.Parse throw ArgumentException.
                    motionEncoder = (MotionEncoder)Enum.Parse(typeof(MotionEncoder), value);
                }
                else
                {
                    throw new Ion.Framework.Exceptions.InvalidAttributeException("Property is not supported.");
                }
            }
        }

        /// <summary>
        /// This flag need to be set only to 3324 & to 25 & 30 fps.
        /// </summary>
        /// <returns></returns>
        public bool MotionEncoderAvailable()
        {
            // Returns true for exactly five standards. Traced through ConvertDigitalInputFormat,
            // these are the ones it assigns to formats whose height text is "720" at rates 24, 25,
            // 30, 50 and 60. For example, "1280x720:25" gives SmpteRp211Hd24Sf, so MotionEncoder
            // becomes usable after that format is set.
            if (digitalInputFormatAttribute.Value.Standard == MediaProviderRpcDigitalInputStandard.SmpteRp168Hd25Level5 ||
                digitalInputFormatAttribute.Value.Standard == MediaProviderRpcDigitalInputStandard.SmpteRp168Hd30Level5 ||
                digitalInputFormatAttribute.Value.Standard == MediaProviderRpcDigitalInputStandard.SmpteRp211Hd23 ||
                digitalInputFormatAttribute.Value.Standard == MediaProviderRpcDigitalInputStandard.SmpteRp211Hd24Sf ||
                digitalInputFormatAttribute.Value.Standard == MediaProviderRpcDigitalInputStandard.SmpteRp211Hd24)
            {
                return true;
            }
            return false;
        }

        public string MotionEncoderValues
        {
            get
            {
                // Constant list offered as the MotionEncoder attribute's dynamic possible values.
                return motionEncoderPossibleValuesString;
            }
        }

        /// <summary>
        /// widescreen conversion.
        /// </summary>
        [PropertyAttribute(ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin,
                        IsCodeDefined = true, IsPossibleValuesDynamic = true, PossibleValues = "WidescreenConversionValues",
                        IsAttributeActiveProperty = "WidescreenConversionAvailable",
                        ComponentAttributeName = "#.widescreenconversion",                        
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService")]
        public string WidescreenConversion
        {
            get
            {
                if (WidescreenConversionAvailable())
                {
                    // Casts the provider value to the local WidescreenConversion enum by
                    // underlying number and returns that enum's name.
                    return ((WidescreenConversion)videoInputBase.WideScreen.ConversionType.Value).ToString();
                }
                else
                {
                    throw new Ion.Framework.Exceptions.InvalidAttributeException("Property is not supported.");
                }
            }
            set
            {
                //MODS for xsd paramater validation in case of settings request. Actual restrictions are present in http handler validateparameter function.
                if (string.IsNullOrEmpty(value))
                    return;
                // A null or empty value has already returned without effect. When conversion is
                // unavailable this setter only logs a warning, while the other gated setters in
                // this class throw InvalidAttributeException.
                if (WidescreenConversionAvailable())
                {
                    // Parses the name against the local enum and then casts it by number into
                    // MediaProviderRpcWideScreenConversionType. The two enums must keep matching
                    // numeric values for a name to reach the intended provider value.
                    videoInputBase.WideScreen.ConversionType.Value = (MediaProviderRpcWideScreenConversionType)Enum.Parse(typeof(WidescreenConversion), value);
                }
                else
                {
                    SystemLog.Warning("Error: wide screen conversion is not available");
                }
            }
        }

        public bool WidescreenConversionAvailable()
        {
            // Limited to two 59.94 interlaced standards. Neither of them is among the standards
            // that ConvertDigitalInputFormat assigns.
            return (digitalInputFormatAttribute.Value.Standard == MediaProviderRpcDigitalInputStandard.SmpteRp274Hd5994i4365ANaHd30666 ||
                    digitalInputFormatAttribute.Value.Standard == MediaProviderRpcDigitalInputStandard.SmpteRp274Hd5994i2997);
        }

        public string WidescreenConversionValues
        {
            get
            {
                // Constant list offered as the WidescreenConversion attribute's dynamic possible
                // values.
                return widescreenConversionPossibleValuesString;
            }
        }

        /// <summary>
        /// Used to specify the secnod encoder usage. Only applicable for Avalon
        /// </summary>
        [PropertyAttribute(ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin,
                        IsCodeDefined = true, IsPossibleValuesDynamic = true, PossibleValues = "SecondEncoderSelectValues",
                        IsAttributeActiveProperty = "SecondEncoderSelectAvailable",
                        ComponentAttributeName = "#.secondencoderselect",                        
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService")]
        public string SecondEncoderSelect
        {
            get
            {
                if (SecondEncoderSelectAvailable())
                {
                    // Casts the base encoding's SecondInput to the local SecondEncoderSelect enum
                    // and returns its name.
                    return ((SecondEncoderSelect)this.videoInputBase.Encoding.SecondInput).ToString();
                }
                else
                {
                    throw new Ion.Framework.Exceptions.InvalidAttributeException("Property is not supported.");
                }
            }
            set
            {
                if (SecondEncoderSelectAvailable())
                {
                    // Keeps each second-encoder choice on at most one digital input. Before this
                    // input changes, every other input the manager returns for DigitalInput is
                    // compared by its current SecondEncoderSelect text.
                    foreach (IVideoInput input in Managers.FindManager<VideoInputManager>().GetInputs(Ion.Framework.Input.InputSelectValue.DigitalInput))
                    {
                        // ReferenceEquals skips this instance, so setting the value this input
                        // already holds is allowed.
                        if (!ReferenceEquals(input, this) && input.SecondEncoderSelect == value)
                        {
                            throw new Ion.Framework.Exceptions.InvalidAttributeException("The requested second encoder selection is being used by another input.");
                        }
                    }

                    // Parsed only after the scan succeeds, so a rejected request leaves
                    // SecondInput unchanged.
                    this.videoInputBase.Encoding.SecondInput = (SecondEncoderSelect)Enum.Parse(typeof(SecondEncoderSelect), value);
                }          
                else
                {
                    throw new Ion.Framework.Exceptions.InvalidAttributeException("Property is not supported.");
                }
            }
        }

        public bool SecondEncoderSelectAvailable()
        {
            // Needs YCbCr colorimetry and a non-null second-input encoder stack attribute, so
            // inputs without that attribute never offer this property.
            return (digitalInputFormatAttribute.Value.Colorimetry == MediaProviderRpcDigitalInputColorimetry.YCbCr && secondInputEncoderStackAttribute != null);
        }

        public string SecondEncoderSelectValues
        {
            get
            {
                // Constant list offered as the SecondEncoderSelect attribute's dynamic possible
                // values.
                return secondEncoderSelectPossibleValuesString;
            }
        }

    
        /// <summary>
        /// digital input type.
        /// </summary>
        [PropertyAttribute(ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin,
                        IsCodeDefined = true, IsPossibleValuesDynamic = true, PossibleValues = "DigitalInputFormatValues",
                        IsAttributeActiveProperty = "DigitalInputFormatAvailable",
                        ComponentAttributeName = "#.digitalinputformat",                        
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService")]
        public string DigitalInputFormat
        {
            get
            {
                if (DigitalInputFormatAvailable())
                {
                    // Builds "Size:Frequency" from the enum names in the stored format. The result
                    // is made of enum names, not the WIDTHxHEIGHT:RATE text that the setter and
                    // DigitalInputFormatValues use.
                    return digitalInputFormatAttribute.Value.Size.ToString() + ":" + digitalInputFormatAttribute.Value.Frequency;
                }
                else
                {
                    throw new Ion.Framework.Exceptions.InvalidAttributeException("Property is not supported.");
                }
            }
            set
            {
                if (DigitalInputFormatAvailable())
                {
                    // The text "Off" is handled before any parsing. Each field is set to its Auto,
                    // Unknown or None member on the existing Value instead of converting a string.
                    if (value == "Off")
                    {
                        // Fields are assigned one by one on the current structure here. The other
                        // branch replaces Value with a newly built structure.
                        this.digitalInputFormatAttribute.Value.Size = MediaProviderRpcDigitalInputSize.Auto;
                        this.digitalInputFormatAttribute.Value.Standard = MediaProviderRpcDigitalInputStandard.Unknown;
                        this.digitalInputFormatAttribute.Value.Format = MediaProviderRpcDigitalInputFormat.Unknown;
                        this.digitalInputFormatAttribute.Value.Frequency = MediaProviderRpcDigitalInputFrequency.Auto;
                        this.digitalInputFormatAttribute.Value.Colorimetry = MediaProviderRpcDigitalInputColorimetry.Auto;
                        this.digitalInputFormatAttribute.Value.Sampling = MediaProviderRpcDigitalInputSampling.Auto;
                        this.digitalInputFormatAttribute.Value.Quantization = MediaProviderRpcDigitalInputQuantization.Auto;
                        this.digitalInputFormatAttribute.Value.Optimize = MediaProviderRpcDigitalInputOptimize.None;
                    }
                    else
                    {
                        // A sensor object is created from detectedSensor on every call; the
                        // conversion only reads it for the 29.97 rate. The converted structure
                        // replaces the whole Value, so fields the conversion leaves at defaults
                        // overwrite whatever was stored before.
                        digitalInputFormatAttribute.Value = VideoInput.ConvertDigitalInputFormat(value, VideoSensorFactory.CreateSensor(detectedSensor, null, false));
                    }
                }
                else
                {
                    throw new Ion.Framework.Exceptions.InvalidAttributeException("Property is not supported.");
                }
            }
        }

        /// <summary>
        /// Only FalconCamera is checked; any other sensor type returns true whatever the motor or
        /// vibrate state is. The same result gates both getter and setter of DigitalInputFormat, so
        /// while the block applies the current format cannot even be read.
        /// </summary>
        public bool DigitalInputFormatAvailable()
        {
            // When motor is MOV and MODE is Vibrate, you can not change size and resolution
            if ((this.detectedSensor == VideoSensorType.FalconCamera) && (this.videoInputBase.GentecParams.MotorState.Value == MediaProviderRpcGentecParamsMotorState.Mov) && (this.videoInputBase.Motion.ControlVibrateState.Value == MediaProviderRpcMotionControlVibrateState.Vibrate))
            {
                return false;
            }
            else
            {
                return true;
            }
        }


        public string DigitalInputFormatValues
        {
            get
            {
                // List offered to clients. Each entry is a WIDTHxHEIGHT:RATE text that
                // ConvertDigitalInputFormat splits on 'x' and ':'.
                return digitalInputFormatPossibleValuesString;
            }
        }



        public string WhiteBalanceConfig
        {
            get
            {
                // Lists every name of the provider's white balance method-type enum, the same set
                // the WhiteBalance setter's Enum.Parse accepts.
                return string.Join(",", Enum.GetNames(typeof(MediaProviderRpcWhiteBalanceAttributeMethodType)));
            }
        }

        /// <summary>
        /// input select.
        /// </summary>
        [PropertyAttribute(ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin,
                        IsCodeDefined = true, IsPossibleValuesDynamic = true, PossibleValues = "InputSelectValues"
                        , PublicValueDynamic = "InputSelectAvailable", IsRebootRequired = true,
                        ComponentAttributeName = "#.inputselect",                        
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService")]
        public string InputSelect
        {
            get
            {
                if (this.InputSelectAvailable())
                {
                    // Reads the creation-time input selection from the inner Base.Creation object
                    // and returns it as an IanaInputSelectValue name.
                    return ((IanaInputSelectValue)this.videoInputBase.Base.Creation.InputSelect.Value).ToString();

                }
                else
                {
                    throw new Ion.Framework.Exceptions.InvalidAttributeException("Property is not supported.");
                }
            }

            set
            {
                if (this.InputSelectAvailable())
                {
                    // Writes into the creation selection. The attribute marks this property
                    // IsRebootRequired. value.ToString() on a null string throws
                    // NullReferenceException before Enum.Parse runs.
                    this.videoInputBase.Base.Creation.InputSelect.Value = (IanaInputSelectValue)Enum.Parse(typeof(IanaInputSelectValue),
                                                                            value.ToString());

                }
                else
                {
                    throw new Ion.Framework.Exceptions.InvalidAttributeException("Property is not supported.");
                }
            }
        }

        public bool InputSelectAvailable()
        {
            // Looks up the manager's sensor detector for this BoardInput with FirstOrDefault. With
            // no match the result is false, so InputSelect throws for inputs that have no
            // detector.
            var det = Managers.FindManager<VideoInputManager>()
                .SensorDetectors.FirstOrDefault(s => s.BoardInput == this.BoardInput);
            if (det != null)
            {
                // With a detector present, availability depends only on whether
                // videoInputBase.Creation is null.
                return this.videoInputBase.Creation == null;
            }

            return false;
        }

        public string InputSelectValues
        {
            get
            {
                // Names offered for InputSelect. They come from InputSelectValue, while the setter
                // parses against IanaInputSelectValue.
                return this.sourceInputPossibleValues;
            }
        }

        /// <summary>
        /// Forced sensor name - Cirrus or Sirius
        /// </summary>
        [PropertyAttribute(ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin
                          , IsCodeDefined = true, IsPossibleValuesDynamic = true, ExportOrder = 1, PossibleValues = "HdSensorValues"
                          , IsAttributeActiveProperty = "HdSensorAvailable", IsRebootRequired = true,
                        ComponentAttributeName = "#.hdsensor",                        
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService")]
        public string HdSensor
        {
            get
            {
                if (HdSensorAvailable())
                {
                    // Casts the camera init override select to VideoSensorType by number and
                    // returns that type's name.
                    return ((VideoSensorType)videoInputBase.CamInit.CwOrNominalOverrideSelect.Value).ToString();
                }
                else
                {
                    throw new Ion.Framework.Exceptions.InvalidAttributeException("Property is not supported.");
                }
            }
            set
            {
                //MODS for xsd paramater validation in case of settings request. Actual restrictions are present in http handler validateparameter function.
                if (string.IsNullOrEmpty(value))
                    return;
                // As in WidescreenConversion, an empty value returns early. Unlike there, an
                // unavailable state throws, though HdSensorAvailable returns true in every case.
                if (HdSensorAvailable())
                {
                    // Parses the name against VideoSensorType and casts by number into the
                    // provider's override-select type. The names offered to clients come from
                    // HdSensorValues.
                    this.videoInputBase.CamInit.CwOrNominalOverrideSelect.Value = (MediaProviderRpcCamInitCwOrNominalOverrideSelect)Enum.Parse(typeof(VideoSensorType), value);
                }
                else
                {
                    throw new Ion.Framework.Exceptions.InvalidAttributeException("Property is not supported.");
                }
            }
        }

        public bool HdSensorAvailable()
        {
            // Always true, so the HdSensor accessors never throw because of availability.
            return true;
        }

        public string HdSensorValues
        {
            get
            {
                // Uses a case-sensitive ordinal Contains on ModelName.ToString(). Example: a model
                // name containing "7K" does not match and gets the shorter list.
                if (this.productInfo != null && this.productInfo.ModelName != null && this.productInfo.ModelName.ToString().Contains("7k"))
                {
                    return hdSensorPossibleValues7k;
                }
                else
                {
                    return hdSensorPossibleValuesStd;
                }
            }
        }

        /// <summary>
        /// Camera horizontal position.
        /// </summary>
        [PropertyAttribute(ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin,
                        IsCodeDefined = true,
                        MinValue = 0, MaxValue = 20,
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService",
                        ComponentAttributeName = "#.horizontaloffset",
                        IsAttributeActiveProperty = "OffsetAvailable")]
        public int HorizontalOffset
        {
            get
            {
                if (OffsetAvailable())
                {
                    // Availability is checked on every access because it depends on the current
                    // format and on keystone support.
                    return (int)this.videoInputBase.Keystone.HorizontalOffset.Value.Value;
                }
                else
                {
                    throw new Ion.Framework.Exceptions.InvalidAttributeException("Property is not supported.");
                }
            }
            set
            {
                if (OffsetAvailable())
                {
                    // Narrowed to byte without a range check. The attribute declares 0..20, and in
                    // the default unchecked context values above 255 wrap.
                    this.videoInputBase.Keystone.HorizontalOffset.Value.Value = (byte)value;
                }
                else
                {
                    throw new Ion.Framework.Exceptions.InvalidAttributeException("Property is not supported.");
                }
            }
        }

        /// <summary>
        /// Used by Avalon to determin if the offset control is available
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public bool OffsetAvailable()
        {
            // Offsets are available for YCbCr formats or for the two de-squeeze standards. In
            // every case the keystone horizontal offset must also be supported, and the vertical
            // offset accessors use this same check.
            return (((digitalInputFormatAttribute.Value.Colorimetry == MediaProviderRpcDigitalInputColorimetry.YCbCr) ||
                    (digitalInputFormatAttribute.Value.Standard == MediaProviderRpcDigitalInputStandard.S548ArriIsoDequeeze) ||
                    (digitalInputFormatAttribute.Value.Standard == MediaProviderRpcDigitalInputStandard.S352Sqdequeeze))
                    && this.videoInputBase.Keystone.HorizontalOffset.Value.Supported);
        }
        /// <summary>
        /// Camera vertical position.
        /// </summary>
        [PropertyAttribute(ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin,
                        IsCodeDefined = true,
                        MinValue = 0, MaxValue = 20,
                        ComponentAttributeName = "#.verticaloffset",                        
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService",
                        IsAttributeActiveProperty = "OffsetAvailable")]
        public int VerticalOffset
        {
            get
            {
                if (OffsetAvailable())
                {
                    // Gated by the horizontal support flag through OffsetAvailable; the vertical
                    // attribute's own Supported flag is not checked.
                    return (int)this.videoInputBase.Keystone.VerticalOffset.Value.Value;
                }
                else
                {
                    throw new Ion.Framework.Exceptions.InvalidAttributeException("Property is not supported.");
                }
            }
            set
            {
                if (OffsetAvailable())
                {
                    // Same unchecked byte narrowing as HorizontalOffset, against the same declared
                    // 0..20 range.
                    this.videoInputBase.Keystone.VerticalOffset.Value.Value = (byte)value;
                }
                else
                {
                    throw new Ion.Framework.Exceptions.InvalidAttributeException("Property is not supported.");
                }
            }
        }

        /// <summary>
        /// Spin direction of 10x zoom camera. (defines where the sensor view goes, when you spin)
        /// </summary>
        public string North
        {
            get
            {
                // Has no availability gate and no PropertyAttribute. The getter returns the enum
                // name, which round-trips through the setter's Enum.Parse.
                return ((MediaProviderRpcPositionCorrectionNorthAngle)(this.videoInputBase.Ptz.North.Value.Value)).ToString();
            }
            set
            {
                // Enum.Parse throws ArgumentException for a name not defined in
                // MediaProviderRpcPositionCorrectionNorthAngle.
                this.videoInputBase.Ptz.North.Value.Value = (MediaProviderRpcPositionCorrectionNorthAngle)Enum.Parse(typeof(MediaProviderRpcPositionCorrectionNorthAngle), value);
            }
        }

        /// <summary>
        /// North posistion.
        /// </summary>
        public string NorthPossibleValues
        {
            get
            {
                // Every name of the north-angle enum, joined with commas, so it matches what the
                // North setter accepts.
                return string.Join(",", Enum.GetNames(typeof(MediaProviderRpcPositionCorrectionNorthAngle)));
            }
        }

        /// <summary>
        /// Noise reduction mode.
        /// </summary>
        [PropertyAttribute(ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin,
                        IsCodeDefined = true, IsPossibleValuesDynamic = true, PossibleValues = "NoiseReductionValues",
                        IsAttributeActiveProperty = "NoiseReductionAvailable",
                        ComponentAttributeName = "#.noisereduction",                        
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService")]
        public string NoiseReduction
        {
            get
            {
                if (NoiseReductionAvailable())
                {
                    // Casts the provider's denoise select to the local NoiseReductionSelect enum
                    // by number and returns its name.
                    return ((NoiseReductionSelect)videoInputBase.Denoise.Select.Value).ToString();
                }
                else
                {
                    throw new Ion.Framework.Exceptions.InvalidAttributeException("Property is not supported.");
                }
            }
            set
            {
                if (NoiseReductionAvailable())
                {
                    // Parses against the local NoiseReductionSelect enum and casts by number into
                    // the provider's denoise select. A null value throws NullReferenceException at
                    // ToString before Enum.Parse runs.
                    videoInputBase.Denoise.Select.Value = (MediaProviderRpcDenoiseSelect)Enum.Parse(typeof(NoiseReductionSelect), value.ToString());
                }
                else
                {
                    throw new Ion.Framework.Exceptions.InvalidAttributeException("Property is not supported.");
                }
            }
        }

        public bool AdvanceInputParamtersAvailable()
        {
            // Returns false for the four listed standards and true for all others, including the
            // Unknown standard left by the "Off" reset in DigitalInputFormat.
            if (digitalInputFormatAttribute.Value.Standard == MediaProviderRpcDigitalInputStandard.S548ArriWideSqueeze ||
                 digitalInputFormatAttribute.Value.Standard == MediaProviderRpcDigitalInputStandard.S548ArriIsoDequeeze ||
                 digitalInputFormatAttribute.Value.Standard == MediaProviderRpcDigitalInputStandard.SdAnamorphic ||
                 digitalInputFormatAttribute.Value.Standard == MediaProviderRpcDigitalInputStandard.S480DvShd)
            {
                return false;              
            }
            else
            {
                return true;              
            }
        }

        public bool NoiseReductionAvailable()
        {
            // NoiseReduction uses the advanced-parameter rule. NoiseReductionStrength, EdgeEnhance
            // and EdgeEnhanceStrength name the same method in their attributes, but their
            // accessors do not call it.
            return this.AdvanceInputParamtersAvailable();
     
        }
        public string NoiseReductionValues
        {
            get
            {
                // Takes the allowed names from the device's choice attribute, so the list comes
                // from the channel attribute rather than from a constant string.
                return ((ChannelChoiceAttribute)videoInputBase.Denoise.Select).PossibleValues;
            }
        }


        /// <summary>
        /// Noise reduction strength.
        /// </summary>
        [PropertyAttribute(ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin,
                        IsCodeDefined = true,
                        MinValue = 0, MaxValue = 168,
                        ComponentAttributeName = "#.noisereductionstrength",                        
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService",
                        IsAttributeActiveProperty = "AdvanceInputParamtersAvailable")]
        public int NoiseReductionStrength
        {
            get
            {
                // Reads the denoise level without an availability check, whatever the current
                // standard is.
                return (int)videoInputBase.Denoise.Level.Value.Value;
            }
            set
            {
                // Narrowed to ushort without a range check. The attribute declares 0..168.
                videoInputBase.Denoise.Level.Value.Value = (ushort)value;
            }
        }

        /// <summary>
        /// Edge enhance flag.
        /// </summary>
        [PropertyAttribute(ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin,
                        IsCodeDefined = true,
                        ComponentAttributeName = "#.edgeenhance",
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService",
                        IsAttributeActiveProperty = "AdvanceInputParamtersAvailable")]
        public bool EdgeEnhance
        {
            get
            {
                // Any non-zero byte reads as enabled; the setter stores exactly 1 or 0.
                return this.videoInputBase.EdgeEnhance.IsEnabled.Value.Value == 0 ? false : true;
            }
            set
            {
                this.videoInputBase.EdgeEnhance.IsEnabled.Value.Value = (value ? (byte)1 : (byte)0);
            }
        }

        /// <summary>
        /// Edge enhance amount.
        /// </summary>
        [PropertyAttribute(ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin,
                        IsCodeDefined = true,
                        MinValue = 0, MaxValue = 31,
                        ComponentAttributeName = "#.edgeenhancestrength",                        
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService",
                        IsAttributeActiveProperty = "AdvanceInputParamtersAvailable")]
        public int EdgeEnhanceStrength
        {
            get
            {
                // Reads the edge-enhance amount directly, with no availability gate.
                return (int)this.videoInputBase.EdgeEnhance.Amount.Value.Value;
            }
            set
            {
                // Unchecked byte cast. The attribute allows 0..31, and larger ints wrap modulo
                // 256.
                this.videoInputBase.EdgeEnhance.Amount.Value.Value = (byte)value;
            }
        }


        /// <summary>
        /// loopback Enable
        /// </summary>
        [PropertyAttribute(ReadAccess = AccessLevel.Admin,
                        IsCodeDefined = true,
                        ComponentAttributeName = "#.loopbackenable",                        
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService",
                        IsAttributeActiveProperty = "LoopbackEnableAvailable")]
        public bool LoopbackEnable
        {
            get
            {
                // Reads through a BooleanAttribute cast of the channel attribute. The setter
                // writes Value on the uncast reference.
                return ((BooleanAttribute)videoInputBase.Loopback.Enable).Value;
            }
            set
            {
                videoInputBase.Loopback.Enable.Value = value;
            }
        }

        public bool LoopbackEnableAvailable()
        {
            // Availability follows the hardware's Supported flag on the loopback enable attribute.
            return videoInputBase.Loopback.Enable.Supported;
        }
        /// <summary>
        /// Analog connector type.
        /// </summary>
        [PropertyAttribute(ReadAccess = AccessLevel.Admin,
                        IsCodeDefined = true, IsPossibleValuesDynamic = true, PossibleValues = "AnalogConnectorValues",
                        IsAttributeActiveProperty = "AnalogConnectorAvailable",
                        ComponentAttributeName = "#.analogconnector",                        
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService")]
        public string AnalogConnector
        {
            get
            {
                if (AnalogConnectorAvailable())
                {
                    // Casts the connector select to the local AnalogConnectorSelect enum by number
                    // and returns its name.
                    return ((AnalogConnectorSelect)videoInputBase.AdvAnalog.ConnectorSelect.Value).ToString();
                }
                else
                {
                    throw new Ion.Framework.Exceptions.InvalidAttributeException("Property is not supported.");
                }
            }
            set
            {
                if (AnalogConnectorAvailable())
                {
                    // Parses against the local enum and casts by number into the provider's
                    // connector type, so both enums must keep the same numeric values.
                    videoInputBase.AdvAnalog.ConnectorSelect.Value = (MediaProviderRpcTvAnalogConnectorSelect)Enum.Parse(typeof(AnalogConnectorSelect), value);
                }
                else
                {
                    throw new Ion.Framework.Exceptions.InvalidAttributeException("Property is not supported.");
                }
            }
        }

        /// <summary>
        /// Used by Http Handler
        /// </summary>
        /// <returns></returns>
        public bool AnalogConnectorAvailable()
        {
            // Same YCbCr test as AnalogControlAvailable, but without the hue-support check.
            return (digitalInputFormatAttribute.Value.Colorimetry == MediaProviderRpcDigitalInputColorimetry.YCbCr);
        }

        public string AnalogConnectorValues
        {
            get
            {
                // Allowed connector names come from the device's choice attribute.
                return ((ChannelChoiceAttribute)videoInputBase.AdvAnalog.ConnectorSelect).PossibleValues;
            }
        }

        /// <summary>
        /// Input lock state.
        /// </summary>
        [PropertyAttribute(ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin,
                        IsCodeDefined = true, IsExportable = false,
                        ComponentAttributeName = "#.inputlockstate",                        
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService")]
        public string InputLockState
        {
            get
            {
                // Returns the name of currentInputLockState, which starts as Unknown.
                return currentInputLockState.ToString();
            }
        }

        /// <summary>
        /// Frame rate in FPS.
        /// </summary>
        [PropertyAttribute(ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin,
                        IsCodeDefined = true, IsExportable = false,
                        ComponentAttributeName = "#.sourceframerate",                        
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService")]
        public double SourceFrameRate
        {
            get
            {
                // Reads FramesPerSecond from the mode info as an unsigned integer and widens it to
                // double, so the result is always a whole number.
                return ((UInt32Attribute)digitalInputFormatModeInfo.Value.FramesPerSecond).Value;
            }
        }

        /// <summary>
        /// Reads the lock state change count which indicates how many times the input has switched between a valid input state and unlocked
        /// state.
        /// </summary>
        [PropertyAttribute(ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin,
                        IsCodeDefined = true, IsPublic = false, IsExportable = false,
                        ComponentAttributeName = "#.inputlockstatechangecount",                        
                        IsAttributeActiveProperty = "InputLockStateChangeCountAvailable",
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService")]
        public string InputLockStateChangeCount
        {
            get
            {
                // Converts the device's change count to text; the attribute marks it non-public
                // and non-exportable.
                return videoInputBase.Base.Status.InputLockStateChangeCount.Value.ToString();
            }
        }

        public bool InputLockStateChangeCountAvailable()
        {
            // Gate for InputLockStateChangeCount, taken from the status attribute's Supported
            // flag.
            return videoInputBase.Base.Status.InputLockStateChangeCount.Supported;
        }
        /// <summary>
        /// Format auto detect.
        /// </summary>
        [PropertyAttribute(ReadAccess = AccessLevel.Admin,
                        IsCodeDefined = true, IsExportable = false,
                        ComponentAttributeName = "#.formatautodetect",                        
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService")]
        public bool FormatAutoDetect
        {
            get
            {
                // Reads AutoStandard from the stored format through a BooleanAttribute cast. The
                // property has no setter, so it only reports the state.
                return ((BooleanAttribute)digitalInputFormatAttribute.Value.AutoStandard).Value;
            }
        }

        /// <summary>
        /// Dtermines if motion control is available for input
        /// </summary>
        [PropertyAttribute(ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin,
                        IsCodeDefined = true, IsPublic = false, IsExportable = false,
                        ComponentAttributeName = "#.motionsupported",                        
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService")]
        public bool MotionSupported
        {
            get
            {
                // Reads the Motion flag from the stored format structure.
                return digitalInputFormatAttribute.Value.Motion;
            }
        }

        /// <summary>
        /// ROI count - number of ROIs supported by an input.
        /// </summary>
        [PropertyAttribute(ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin,
                        IsCodeDefined = true, IsPublic = false, IsExportable = false,
                        ComponentAttributeName = "#.roicount",                        
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService")]
        public int RoiCount
        {
            get
            {
                // Number of ROIs from the current mode info, narrowed to int.
                return (int)digitalInputFormatModeInfo.Value.NumberOfRois;
            }
        }

        /// <summary>
        /// Camera target luminance.
        /// </summary>
        [PropertyAttribute(ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin,
                        IsCodeDefined = true,
                        MinValue = 0, MaxValue = 255,
                        ComponentAttributeName = "#.targetluminance",                        
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "TargetLuminanceAvailable")]
        public int TargetLuminance
        {
            get
            {
                if (TargetLuminanceAvailable())
                {
                    // Gated on YCbCr colorimetry only, like AnalogConnector, even though the value
                    // sits under the denoise attribute group.
                    return (int)videoInputBase.Denoise.TargetLuminance.Value.Value;
                }
                else
                {
                    throw new Ion.Framework.Exceptions.InvalidAttributeException("Property is not supported.");
                }
            }
            set
            {
                if (TargetLuminanceAvailable())
                {
                    // Byte cast. The attribute range 0..255 matches the byte range exactly.
                    videoInputBase.Denoise.TargetLuminance.Value.Value = (byte)value;
                }
                else
                {
                    throw new Ion.Framework.Exceptions.InvalidAttributeException("Property is not supported.");
                }
            }
        }

        public bool TargetLuminanceAvailable()
        {
            // Same YCbCr-only rule as AnalogConnectorAvailable.
            return (digitalInputFormatAttribute.Value.Colorimetry == MediaProviderRpcDigitalInputColorimetry.YCbCr);
        }

        /// <summary>
        /// Capture Counter
        /// </summary>

        [PropertyAttribute(ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin,
                        IsCodeDefined = true,
                        IsPublic = false,
                        ComponentAttributeName = "#.capturecount",                        
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "CaptureStatsAvailable")]
        public uint CaptureCount
        {
            get
            {
                // Each capture counter is a separate GetInputStat call, so four reads make four
                // status requests to videoInputBase.
                return GetInputStat(MediaProviderRpcInputStatus.MediaProviderRpcInputStatusCaptureCount);
            }
        }

        /// <summary>
        /// Capture failure counter
        /// </summary>
        [PropertyAttribute(ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin,
                        IsCodeDefined = true,
                        IsPublic = false,
                        ComponentAttributeName = "#.capturefailurecount",                        
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "CaptureStatsAvailable")]
        public uint CaptureFailureCount
        {
            get
            {
                return GetInputStat(MediaProviderRpcInputStatus.MediaProviderRpcInputStatusCaptureFailureCount);
            }
        }

        /// <summary>
        /// Capture overflow counter
        /// </summary>
        [PropertyAttribute(ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin,
                        IsCodeDefined = true,
                        IsPublic = false,
                        ComponentAttributeName = "#.captureoverflowcount",                        
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "CaptureStatsAvailable")]
        public uint CaptureOverflowCount
        {
            get
            {
                return GetInputStat(MediaProviderRpcInputStatus.MediaProviderRpcInputStatusCaptureOverflowCount);
            }
        }

        /// <summary>
        /// Capture input drop counter
        /// </summary>
        [PropertyAttribute(ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin,
                        IsCodeDefined = true,
                        IsPublic = false,
                        ComponentAttributeName = "#.captureinputdropcount",                        
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "CaptureStatsAvailable")]
        public uint CaptureInputDropCount
        {
            get
            {
                return GetInputStat(MediaProviderRpcInputStatus.MediaProviderRpcInputStatusCaptureInputDropCount);
            }
        }

        /// <summary>
        /// Used to get input statistics from driver
        /// </summary>
        /// <param name="toGet"></param>
        /// <returns></returns>
        private uint GetInputStat(MediaProviderRpcInputStatus toGet)
        {
            // Requests a single status entry. The dictionary is seeded with the wanted key and a
            // placeholder, and videoInputBase.GetStatus fills in the values.
            Dictionary<MediaProviderRpcInputStatus, object> statusList = new Dictionary<MediaProviderRpcInputStatus, object>();
            statusList.Add(toGet, 0);
            this.videoInputBase.GetStatus(statusList);

            // If the key is gone after the call, 0 is returned. The unboxing cast works only when
            // GetStatus stored a uint, while the seeded 0 is a boxed int. CaptureStatsAvailable,
            // named as the gate in each counter's attribute, checks exactly that.
            if (statusList.ContainsKey(toGet))
            {
                return (uint)statusList[toGet];
            }
            return 0;
        }

        /// <summary>
        /// Determins if we support capture stats
        /// </summary>
        /// <returns></returns>
        public bool CaptureStatsAvailable()
        {
            // Requests all four counters in one call and answers true only if every returned value
            // is exactly a uint. Example: if GetStatus leaves the overflow entry as the boxed int
            // placeholder, that value fails the type test and all four counters are reported
            // unavailable.
            Dictionary<MediaProviderRpcInputStatus, object> statusList = new Dictionary<MediaProviderRpcInputStatus, object>();
            statusList.Add(MediaProviderRpcInputStatus.MediaProviderRpcInputStatusCaptureCount, 0);
            statusList.Add(MediaProviderRpcInputStatus.MediaProviderRpcInputStatusCaptureFailureCount, 0);
            statusList.Add(MediaProviderRpcInputStatus.MediaProviderRpcInputStatusCaptureOverflowCount, 0);
            statusList.Add(MediaProviderRpcInputStatus.MediaProviderRpcInputStatusCaptureInputDropCount, 0);
            videoInputBase.GetStatus(statusList);
            foreach (var status in statusList.Values)
            {
                // Compares exact runtime types, so a value of another numeric type such as int or
                // ulong fails the test.
                if (!status.GetType().Equals(typeof(uint)))
                {
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Is it alive ?
        /// </summary>
        [PropertyAttribute(ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin,
                        IsPublic = false, IsCodeDefined = true,
                        ComponentAttributeName = "#.isalive",                        
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService")]
        public bool IsAlive { get; }

        /// <summary>
        /// Is it IsCalibrated ?
        /// </summary>
        [PropertyAttribute(ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin,
                        IsCodeDefined = true, IsPublic = true,
                        ComponentAttributeName = "#.iscalibrated",                        
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService")]
        public bool IsCalibrated { get; }

        /// <summary>
        /// Returns whether Input supports calibartion or not
        /// </summary>
        [PropertyAttribute(ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin,
                        IsCodeDefined = true, IsPublic = true,
                        ComponentAttributeName = "#.calibrationsupported",                        
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService")]
        public bool CalibrationSupported { get; }

        /// <summary>
        /// White balance method.
        /// </summary>
        [PropertyAttribute(ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin,
                        IsCodeDefined = true, IsPossibleValuesDynamic = true, PossibleValues = "WhiteBalanceConfig",
                        IsAttributeActiveProperty = "WhiteBalanceAvailable",
                        ComponentAttributeName = "#.whitebalanceatomas4k",                        
                        HttpServiceName = "media",
                        ServiceName = "VideoInputManagerService")]
        public string WhiteBalance
        {
            get
            {
                // Reports "Off" when there is no white balance object or when its Mode is anything
                // but 0. Only Mode 0 exposes the method type name.
                if (videoInputBase.WhiteBalance == null || ((ChannelChoiceWhiteBalanceAttribute)videoInputBase.WhiteBalance.Mode).Value != 0)
                {
                    return "Off";
                }
                return videoInputBase.WhiteBalance.Method.Value.MethodType.ToString();
            }
            set
            {
                // Does nothing when there is no white balance object. Only the method type changes
                // and Mode is left as it is, so the getter can still return "Off" after a write.
                if (videoInputBase.WhiteBalance != null)
                    videoInputBase.WhiteBalance.Method.Value.MethodType = (MediaProviderRpcWhiteBalanceAttributeMethodType)
                        Enum.Parse(typeof(MediaProviderRpcWhiteBalanceAttributeMethodType), value);
            }
        }

        public bool WhiteBalanceAvailable()
        {
            // WhiteBalance is active exactly when the base has a white balance object.
            return (videoInputBase.WhiteBalance != null);
        }
        /// <summary>
        /// used to determine if we are using motion sensor or the motion detection in camera
        /// </summary>
        [PropertyAttribute(ReadAccess = AccessLevel.Admin, WriteAccess = AccessLevel.Admin,
                        IsCodeDefined = true,
                        HttpServiceName = "media",
                        ComponentAttributeName = "#.usesensormotiondetection",                        
                        ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "UseSensorMotionDetectionAvailable")]
        public bool UseSensorMotionDetection
        {
            get
            {
                if (UseSensorMotionDetectionAvailable())
                {
                    // Maps the requested state to a bool; only Enable reads as true.
                    return (sensorMotionDetectionRequestAttribute.Value.RequestedState == MediaProviderRpcSensorMotionDetectionRequestRequestedState.Enable);
                }
                else
                {
                    throw new Ion.Framework.Exceptions.InvalidAttributeException("Property is not supported.");
                }
            }
            set
            {
                if (UseSensorMotionDetectionAvailable())
                {
                    // true requests Enable and false requests Disable.
                    sensorMotionDetectionRequestAttribute.Value.RequestedState =
                            value == true ?
                            MediaProviderRpcSensorMotionDetectionRequestRequestedState.Enable
                            : MediaProviderRpcSensorMotionDetectionRequestRequestedState.Disable;
                }
                else
                {
                    throw new Ion.Framework.Exceptions.InvalidAttributeException("Property is not supported.");
                }
            }
        }

        /// <summary>
        /// Determins if we support sensot driven motion detection
        /// </summary>
        /// <returns></returns>
        public bool UseSensorMotionDetectionAvailable()
        {
            // Always false, so both UseSensorMotionDetection accessors throw
            // InvalidAttributeException and never reach sensorMotionDetectionRequestAttribute.
            return false;
        }

        #endregion

        // manage dynamic possible values
        
        /// <summary>
        /// Updates dynamic attributes of media association.
        /// </summary>
        public void UpdateMediaAssociation()
        {
            (this.mediaAssociationPossibleValue as ExportableString).Value = string.Join(",", (from inputs in Managers.FindManager<VideoInputManager>().VideoInputs
                                                                                               where !(inputs as VideoInput).positionRequired
                                                                                              select inputs.VideoInputId).ToArray()); 
           
            // The statement above rebuilds the possible-values list as the comma-joined ids of
            // every manager input whose positionRequired is false. An input that needs a position
            // is never offered as an association target. The as-cast assumes every manager input
            // is a VideoInput.
            Debug.Print("position required is off hence just using the input id");
        }

        #region RemoteCpu

        public BoardInfoBoardCpuInfo RemoteCpu
        {
            get
            {
                // Delegates to the manager on every read, so the value is the manager's remote CPU
                // info and not tied to this input.
                return Managers.FindManager<VideoInputManager>().GetRemoteCpuInfo();
            }
        }

        public uint JpegStreamId
        {
            // Indexes ScalerFront with the JpegVideo0 identifier converted to uint and returns its
            // BaseOut value as the stream id.
            get { return (uint)videoInputBase.ScalerFront[(uint)MediaProviderRpcScalerFrontId.JpegVideo0].BaseOut.Value; }
        }
        public uint GetJpegMaxFrameSize
        {
            // Maximum JPEG frame size reported by the encoder attribute, narrowed to uint.
            get { return (uint)videoInputBase.JpegEncoder.MaxFrameSize.Value.Value; }
        }

        /// inputselect
        public string CreationInputSelect
        {
            get
            {
                // Returns null until the setter has run, because the nullable field starts empty.
                if (creationInputSelect != null)
                {
                    return this.creationInputSelect.ToString();
                }
                else
                {
                    return null;
                }
            }
            set
            {
                // Parses the same text twice, once into the cached field and once into the base's
                // creation selection, so both always receive the same value. An unknown name
                // throws before either write.
                this.creationInputSelect = (IanaInputSelectValue)
                        Enum.Parse(IanaInputSelectValue.BringupIp.GetType(), value);
                this.videoInputBase.Base.Creation.InputSelect.Value = (IanaInputSelectValue)
                        Enum.Parse(IanaInputSelectValue.BringupIp.GetType(), value);
            }
        }

  
        /// <summary>
        /// Color space used to create this input.
        /// </summary>
        public int ColorSpace
        {
            get
            {
                // Returns 0 when no valid color space has been set.
                if (null != colorSpace)
                {
                    return (int)colorSpace;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                // Only 420 and 422 are stored. Any other value is logged and ignored, leaving the
                // previous value, or 0 on read if none was set.
                if ((value == 420) || (value == 422))
                {
                    this.colorSpace = value;
                }
                else
                {
                    SystemLog.Warning("Wrong colorspaced passed..");
                }
            }
        }

        /// <summary>
        /// returns the attribute for UseOnlyOneInput.
        /// </summary>
        public bool UseOnlyOneInput
        {
            get
            {
                return this.useOnlyOneInput;
            }
            set
            {
                // Both branches store the value. A missing videoInputBase only adds a warning, so
                // the flag can be set before the base exists.
                if (this.videoInputBase != null)
                {
                    this.useOnlyOneInput = value;
                }
                else
                {
                    SystemLog.Warning("SetOnlyOneInput is called before VideoInputBase is is created..");
                    this.useOnlyOneInput = value;
                }
            }
        }

        /// <summary>
        /// Position require or not to this input
        /// </summary>
        public bool PositionRequired
        {
            get
            {
                // Read-only here. It drives ValidateSource and excludes this input from the media
                // association lists when it is false.
                return this.positionRequired;
            }
        }

        /// <summary>
        /// Return rennedor reduced mode is enable or not.
        /// </summary>
        public bool RennedorReducedMode
        {
            get
            {
                // Read-only here. When it is true, ValidateProperties forces the format into
                // m_RennedorReducedModeInputFormats.
                return this.rennedorReducedMode;
            }
        }

        /// <summary>
        /// Derected sensor type which is used to create this input.
        /// </summary>
        public VideoSensorType BootDetectedSensor
        {
            get
            {
                // The sensor type given at creation, which also drives format conversion and the
                // FalconCamera format lock.
                return this.detectedSensor;
            }
        }
        #endregion

        #endregion //public properties

        /// <summary>
        /// Called by the service after device is powered on at startup.
        /// </summary>
        private void InitialSetupCompleted()
        {

            // Without a white balance object there is nothing to hook. Otherwise the Enabled
            // attribute's reader becomes GetVendorProperty, with its tag set to "Enabled".
            if (videoInputBase.WhiteBalance != null)
            {
                SystemLog.Verbose("VideoInput: Adding property Enabled to WhiteBalance");
                videoInputBase.WhiteBalance.Enabled.Reader = GetVendorProperty;
                videoInputBase.WhiteBalance.Enabled.Tag = "Enabled";
            }
            
        }

               
        #region Cache Mechanism
        /// <summary>
        /// Validate VideoInput object to check the mediaAssociation.
        /// </summary>
        /// <returns></returns>
        public bool ValidateSource()
        {
            // Four cases: association empty and position required gives a warning and false; empty
            // and not required gives true; set and not required clears the association and gives
            // true; set and required gives true with no check of the value.
            if (string.IsNullOrEmpty(this.MediaAssociation))
            {
                if (true == this.positionRequired)
                {
                    SystemLog.Warning("The Video Input Object requires a media association reference");
                    return (false);
                }

            }
            else if (false == this.positionRequired)
            {
                // clear the mediaassocaition as this object does not require the same, but ideally confing will not provide this..
                this.MediaAssociation = String.Empty;
            }
            return true;
        }
        #endregion

        #region Values between System & Device

        /// <param name="propNameList"></param>
        public virtual void GetConfigFromDestination(PropertyNameList propNameList)
        {
            //nothing todo here..
        }

        /// <summary>
        /// Passes the caller's dictionary straight to videoInputBase.GetStatus, which fills it in
        /// place.
        /// </summary>
        public void GetStatusFromDestination(ref Dictionary<MediaProviderRpcInputStatus, object> ValuesList)
        {
            this.videoInputBase.GetStatus(ValuesList);
        }
        /// <summary>
        /// Convert digital format string to the underlying type
        /// </summary>
        /// <param name="inFormat"></param>
        /// <returns></returns>
        internal static MediaProviderRpcDigitalInputFormat ConvertDigitalInputFormat(string inFormat, IVideoSensor sensor)
        {
            // Starts from a new structure and sets every field except Size to Unknown, Auto or
            // None, so a height or rate with no matching case still returns a consistent result.
            MediaProviderRpcDigitalInputFormat outFormat = new MediaProviderRpcDigitalInputFormat();

            outFormat.Standard = MediaProviderRpcDigitalInputStandard.Unknown;
            outFormat.Format = MediaProviderRpcDigitalInputFormat.Unknown;
            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Auto;
            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.Auto;
            outFormat.Sampling = MediaProviderRpcDigitalInputSampling.Auto;
            outFormat.Quantization = MediaProviderRpcDigitalInputQuantization.Auto;
            outFormat.Optimize = MediaProviderRpcDigitalInputOptimize.None;

            // Splits on both 'x' and ':', so "1280x720:50" becomes ["1280", "720", "50"]: index 0
            // picks the size, index 1 the height group and index 2 the rate. Text without both
            // separators throws IndexOutOfRangeException at the index reads below.
            string[] splitString = inFormat.Split(new char[] { 'x', ':' });
            // The first switch keys on the width text and sets only Size. Widths without a case,
            // such as "1280" or "1920", get HdSmpte1280x720.
            switch (splitString[0])
            {
                case "2048":
                {
                    outFormat.Size = MediaProviderRpcDigitalInputSize.HdSmptePsf2048x1536;
                    break;
                }
                case "7680":
                {
                    outFormat.Size = MediaProviderRpcDigitalInputSize.Hd7680x4320x60;
                    break;
                }
                case "720":
                {
                    outFormat.Size = MediaProviderRpcDigitalInputSize.Sd720x480;
                    break;
                }
                case "3840":
                {
                    outFormat.Size = MediaProviderRpcDigitalInputSize.Hd3480x2160x60;
                    break;
                }
                default:
                {
                    outFormat.Size = MediaProviderRpcDigitalInputSize.HdSmpte1280x720;
                    break;
                }
            }
            // The second switch keys on the text between 'x' and ':' and, within it, on the rate
            // text. A known height with an unknown rate leaves the defaults from the top.
            switch (splitString[1])
            {
                case "320":
                {
                    // "320x240:59.94" lands here and becomes a progressive YCbCr VGA standard with
                    // Delta5vBlank frequency.
                    switch (splitString[2])
                    {
                        case "59.94":
                        {
                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.Vga320x240x5994;
                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Progressive;
                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Delta5vBlank;
                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                            break;
                        }
                        default:
                        {
                            break;
                        }
                    }
                    break;
                }
                case "384":
                {
                    // Only the rate "50" is handled for this height, giving the progressive
                    // Vga384x288x50 standard.
                    switch (splitString[2])
                    {
                        case "50":
                        {
                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.Vga384x288x50;
                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Progressive;
                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Delta5vBlank;
                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                            break;
                        }
                        default:
                        {
                            break;
                        }
                    }
                    break;
                }
                case "480":
                {
                    switch (splitString[2])
                    {
                        case "59.94":
                        {
                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.Vga640x480x5994;
                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Progressive;
                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Delta5vBlank;
                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                            break;
                        }
                        default:
                        {
                            break;
                        }
                    }
                    break;
                }
                case "576":
                {
                    switch (splitString[2])
                    {
                        case "50":
                        {
                            // The only case in this height group, and it is interlaced with I50tri
                            // frequency. Example: "720x576:50" gets Size Sd720x480 from the first
                            // switch and the S576i standard here.
                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.S576i;
                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Interlaced;
                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.I50tri;
                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                            break;
                        }
                        default:
                        {
                            break;
                        }
                    }
                    break;
                }
                // Height "720" covers the 1280x720 family. Example: "1280x720:50" gets Size
                // HdSmpte1280x720 by default, then SmpteRp168Hd25Level5 progressive with Smpte296m
                // frequency.
                case "720":
                {
                    switch (splitString[2])
                    {
                        case "23.976":
                        {
                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.SmpteRp211Hd2398;
                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Progressive;
                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Smpte296m;
                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                            break;
                        }
                        case "24":
                        {
                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.SmpteRp211Hd23;
                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Progressive;
                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Smpte296m;
                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                            break;
                        }
                        case "25":
                        {
                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.SmpteRp211Hd24Sf;
                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Progressive;
                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Smpte296m;
                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                            break;
                        }
                        case "30":
                        {
                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.SmpteRp211Hd24;
                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Progressive;
                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Smpte296m;
                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                            break;
                        }
                        case "50":
                        {
                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.SmpteRp168Hd25Level5;
                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Progressive;
                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Smpte296m;
                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                            break;
                        }
                        case "59.94":
                        {
                            // The only interlaced case in this group: 59.94 maps to an interlaced
                            // standard while the other rates are progressive.
                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.SmpteRp168Hd5994x5Bi;
                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Interlaced;
                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Smpte296m;
                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                            break;
                        }
                        case "60":
                        {
                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.SmpteRp168Hd30Level5;
                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Progressive;
                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Smpte296m;
                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                            break;
                        }
                        default:
                        {
                            break;
                        }
                    }
                    break;
                }
                case "768":
                {
                    switch (splitString[2])
                    {
                        case "50":
                        {
                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.Xga768x576x50;
                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Progressive;
                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Delta5vBlank;
                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                            break;
                        }
                        default:
                        {
                            break;
                        }
                    }
                    break;
                }
                case "800":
                {
                    switch (splitString[2])
                    {
                        case "60":
                        {
                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.Svga800x600x60;
                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Progressive;
                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Delta5vBlank;
                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                            break;
                        }
                        default:
                        {
                            break;
                        }
                    }
                    break;
                }
                // Height "1024" is matched for 1280x1024 formats. The 30 rate uses Smpte296m
                // frequency, while 60 and 50 use Delta5vBlank with XGA standards.
                case "1024":
                {
                    switch (splitString[2])
                    {
                        case "30":
                        {
                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.SmpteRp211Hd12;
                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Progressive;
                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Smpte296m;
                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                            break;
                        }
                        case "60":
                        {
                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.Xga1024x768x60;
                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Progressive;
                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Delta5vBlank;
                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                            break;
                        }
                        case "50":
                        {
                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.Xga1024x768x50;
                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Progressive;
                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Delta5vBlank;
                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                            break;
                        }
                        default:
                        {
                            break;
                        }
                    }
                    break;
                }
                // A height text of "1280" is handled here with Smpte274m for the low rates and
                // Delta5vBlank for 50, 59.94 and 60.
                case "1280":
                {
                    switch (splitString[2])
                    {
                        case "23.976":
                        {
                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.SmpteRp274Hd2398;
                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Progressive;
                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Smpte274m;
                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                            break;
                        }
                        case "24":
                        {
                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.SmpteRp274Hd24Sf;
                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Progressive;
                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Smpte274m;
                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                            break;
                        }
                        case "25":
                        {
                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.SmpteRp274Hd2398PsFSf;
                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Progressive;
                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Smpte274m;
                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                            break;
                        }
                        case "30":
                        {
                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.SmpteRp274Hd2997;
                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Progressive;
                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Smpte274m;
                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                            break;
                        }
                        case "50":
                        {
                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.Hd50720p;
                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Progressive;
                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Delta5vBlank;
                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                            break;
                        }
                        case "59.94":
                        {
                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.Hd5994720p;
                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Progressive;
                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Delta5vBlank;
                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                            break;
                        }
                        case "60":
                        {
                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.Hd60720p;
                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Progressive;
                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Delta5vBlank;
                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                            break;
                        }
                        default:
                        {
                            break;
                        }
                    }
                    break;
                }
                case "1600":
                {
                    // The "1600" group covers rates 25, 30 and 60, each progressive with
                    // Delta5vBlank frequency.
                    switch (splitString[2])
                    {
                        case "25":
                        {
                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.Uxga1600x1200x25;
                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Progressive;
                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Delta5vBlank;
                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                            break;
                        }
                        case "30":
                        {
                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.Uxga1600x1200x30;
                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Progressive;
                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Delta5vBlank;
                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                            break;
                        }
                        case "60":
                        {
                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.Uxga1600x1200x60;
                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Progressive;
                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Delta5vBlank;
                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                            break;
                        }
                        default:
                        {
                            break;
                        }
                    }
                    break;
                }
                // The "1920" group maps each rate to a progressive Smpte274m standard, except
                // 29.97, which depends on the sensor.
                case "1920":
                {
                    switch (splitString[2])
                    {
                        case "23.976":
                        {
                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.SmpteRp274Hd2398PsF;
                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Progressive;
                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Smpte274m;
                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                            break;
                        }
                        case "24":
                        {
                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.SmpteRp274Hd24;
                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Progressive;
                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Smpte274m;
                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                            break;
                        }
                        case "25":
                        {
                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.SmpteRp274Hd25;
                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Progressive;
                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Smpte274m;
                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                            break;
                        }
                        case "30":
                        {
                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.SmpteRp274Hd30;
                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Progressive;
                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Smpte274m;
                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                            break;
                        }
                        case "50":
                        {
                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.SmpteRp274Hd50Level;
                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Progressive;
                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Smpte274m;
                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                            break;
                        }
                        case "59.94":
                        {
                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.SmpteRp274Hd5994x2;
                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Progressive;
                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Smpte274m;
                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                            break;
                        }
                        case "60":
                        {
                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.SmpteRp274Hd30x2;
                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Progressive;
                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Smpte274m;
                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                            break;
                        }

                        // The only place the sensor argument is read. Each named sensor branch
                        // also overrides Size to HdSmpte1280x720, replacing what the first switch
                        // chose.
                        case "29.97":
                        {
                            switch (sensor.VideoSensorType)
                            {
                                case VideoSensorType.MercuryCamera:
                                {
                                    outFormat.Standard = MediaProviderRpcDigitalInputStandard.SmpteRp274Hd30;
                                    outFormat.Format = MediaProviderRpcDigitalInputFormat.Progressive;
                                    outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Smpte274m;
                                    outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                                    outFormat.Size = MediaProviderRpcDigitalInputSize.HdSmpte1280x720;
                                    break;
                                }
                                case VideoSensorType.TitanCamera:
                                {
                                    outFormat.Standard = MediaProviderRpcDigitalInputStandard.SmpteRp274Hd5994x5Bi;
                                    outFormat.Format = MediaProviderRpcDigitalInputFormat.Interlaced;
                                    outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Smpte274m;
                                    outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                                    outFormat.Size = MediaProviderRpcDigitalInputSize.HdSmpte1280x720;
                                    break;
                                }
                                case VideoSensorType.ShadowCamera:
                                {
                                    outFormat.Standard = MediaProviderRpcDigitalInputStandard.SmpteRp274Hd5994x5Bi;
                                    outFormat.Format = MediaProviderRpcDigitalInputFormat.Interlaced;
                                    outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Smpte274m;
                                    outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                                    outFormat.Size = MediaProviderRpcDigitalInputSize.HdSmpte1280x720;
                                    break;
                                }
                                case VideoSensorType.FalconCamera:
                                {
                                    outFormat.Standard = MediaProviderRpcDigitalInputStandard.SmpteRp274Hd2997;
                                    outFormat.Format = MediaProviderRpcDigitalInputFormat.Interlaced;
                                    outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Smpte274m;
                                    outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                                    outFormat.Size = MediaProviderRpcDigitalInputSize.HdSmpte1280x720;
                                    break;
                                }
                                default:
                                {
                                    // Other sensors choose by the Size the first switch set:
                                    // Sd1280x960 gives the interlaced S548Hd2997x5Bi standard, and
                                    // any other size gives progressive SmpteRp274Hd2997.
                                    switch (outFormat.Size)
                                    {
                                        case MediaProviderRpcDigitalInputSize.HdSmpte1280x720:
                                        {
                                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.SmpteRp274Hd2997;
                                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Progressive;
                                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Smpte274m;
                                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                                            break;
                                        }
                                        case MediaProviderRpcDigitalInputSize.Sd1280x960:
                                        {
                                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.S548Hd2997x5Bi;
                                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Interlaced;
                                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Smpte274m;
                                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                                            break;
                                        }
                                        default:
                                        {
                                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.SmpteRp274Hd2997;
                                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Progressive;
                                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Smpte274m;
                                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                                            break;
                                        }
                                    }
                                    break;
                                }
                            }
                            if (sensor.VideoSensorType == VideoSensorType.MercuryCamera)
                            {
                                outFormat.Standard = MediaProviderRpcDigitalInputStandard.SmpteRp274Hd30;
                                outFormat.Format = MediaProviderRpcDigitalInputFormat.Progressive;
                                outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Smpte274m;
                                outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                                outFormat.Size = MediaProviderRpcDigitalInputSize.HdSmpte1280x720;
                            }
                            break;
                        }
                        default:
                        {
                            break;
                        }
                    }
                    break;
                }
                // Example: "2048x2048:23.974" gets Size HdSmptePsf2048x1536 from the first switch
                // and the SmpteRp274Hd2397 standard here.
                case "2048":
                {
                    switch (splitString[2])
                    {
                        case "23.976":
                        {
                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.SmpteRp274Hd2398;
                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Progressive;
                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Smpte274m;
                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                            break;
                        }
                        case "23.974":
                        {
                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.SmpteRp274Hd2397;
                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Progressive;
                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Smpte274m;
                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                            break;
                        }
                        default:
                        {
                            break;
                        }
                    }
                    break;
                }
                // The "3840" group maps five rates to progressive UHDTV 2160 standards with
                // Smpte274m frequency.
                case "3840":
                {
                    switch (splitString[2])
                    {
                        case "23.976":
                        {
                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.Uhdtv2160P2398;
                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Progressive;
                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Smpte274m;
                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                            break;
                        }
                        case "24":
                        {
                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.Uhdtv2160P24;
                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Progressive;
                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Smpte274m;
                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                            break;
                        }
                        case "25":
                        {
                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.Uhdtv2160P25;
                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Progressive;
                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Smpte274m;
                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                            break;
                        }
                        case "29.97":
                        {
                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.Uhdtv2160P2997;
                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Progressive;
                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Smpte274m;
                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                            break;
                        }
                        case "30":
                        {
                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.Uhdtv2160P30;
                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Progressive;
                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Smpte274m;
                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                            break;
                        }
                        default:
                        {
                            break;
                        }
                    }
                    break;
                }
                // The "7680" group mirrors the 3840 group with the 4320 standards.
                case "7680":
                {
                    switch (splitString[2])
                    {
                        case "23.976":
                        {
                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.Uhdtv4320P2398;
                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Progressive;
                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Smpte274m;
                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                            break;
                        }
                        case "24":
                        {
                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.Uhdtv4320P24;
                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Progressive;
                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Smpte274m;
                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                            break;
                        }
                        case "25":
                        {
                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.Uhdtv4320P25;
                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Progressive;
                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Smpte274m;
                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                            break;
                        }
                        case "29.97":
                        {
                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.Uhdtv4320P2997;
                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Progressive;
                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Smpte274m;
                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                            break;
                        }
                        case "30":
                        {
                            outFormat.Standard = MediaProviderRpcDigitalInputStandard.Uhdtv4320P30;
                            outFormat.Format = MediaProviderRpcDigitalInputFormat.Progressive;
                            outFormat.Frequency = MediaProviderRpcDigitalInputFrequency.Smpte274m;
                            outFormat.Colorimetry = MediaProviderRpcDigitalInputColorimetry.YCbCr;
                            break;
                        }
                        default:
                        {
                            break;
                        }
                    }
                    break;
                }
                // A height text with no case logs an error and keeps the defaults from the top,
                // plus the Size chosen by the first switch.
                default:
                {
                    SystemLog.ErrorFormat("MediaProviderInputLockStateUnlocked");
                    break;
                }
            }

            // Never returns null; callers compare its fields or store it as the new format.
            return outFormat;
        }


        /// <summary>
        /// Writes the given properties to the video input base.
        /// </summary>
        /// <param name="propNameList"></param>
        public void SetConfigToDestination(PropertyNameList propNameList)
        {
            // An input that implements IConfigurableInput receives the whole list in one call and
            // the reflection path is skipped.
            if (videoInputBase is IConfigurableInput)
            {
                videoInputBase.SetPropertyList(propNameList);
                return;
            }

            foreach (PropertyName p in propNameList)
            {
                var baseType = this.videoInputBase.GetType();

                // Looks up a public instance property on the runtime type by exact name. Names
                // without a match are skipped without any log.
                System.Reflection.PropertyInfo pi = baseType.GetProperty(p.Name);
                if (pi != null)
                {
                    // PropertyInfo.SetValue throws ArgumentException when the value cannot be
                    // assigned to the property type, and that ends the loop for the remaining
                    // names.
                    pi.SetValue(this.videoInputBase, p.Value, null);
                }
            }
        }
        #endregion

        #region Private functions

        public override string ToString()
        {
            // Shows only the media association, so two inputs with the same association produce
            // the same text.
            return "Media Association: " + this.MediaAssociation;
        }

        /// <summary>
        /// this will validate if any mediaVideoInput is already associated with any exsiting video input
        /// </summary>
        /// <param name="mediaAssocList"></param>
        /// <returns></returns>
        private bool ValidateMediaAssociation(IEnumerable<string> mediaAssocList)
        {
            // A null list counts as valid.
            if (null != mediaAssocList)
            {
                foreach (string mediaAssoc in mediaAssocList)
                {
                    // Each association id is looked up as an input. The check fails when the id
                    // resolves to an input whose base name differs from this input's, and ids that
                    // resolve to nothing are ignored.
                    var vipuAssc = Managers.FindManager<VideoInputManager>().GetInput(mediaAssoc);
                    if ((null != vipuAssc) && (!vipuAssc.Base.VideoInputBaseGeninfo.Name.Equals(this.videoInputBase.VideoInputBaseGeninfo.Name)))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns whether the current digital input format matches one of the reduced mode formats.
        /// </summary>
        private bool IsRennedorReducedModeFormat()
        {
            // Takes one snapshot of the current format so every comparison in the loop uses the
            // same value.
            var current = digitalInputFormatAttribute.Value;
            // The sensor is built from detectedSensor so the allowed formats convert exactly as
            // the DigitalInputFormat setter would convert them.
            var sensor = VideoSensorFactory.CreateSensor(detectedSensor, null, false);
            foreach (string format in m_RennedorReducedModeInputFormats)
            {
                var allowed = VideoInput.ConvertDigitalInputFormat(format, sensor);
                // Compares Size, Standard, Format, Frequency and Colorimetry. Sampling,
                // Quantization and Optimize are not compared, so they may differ and still match.
                if (allowed.Size == current.Size && allowed.Standard == current.Standard &&
                    allowed.Format == current.Format && allowed.Frequency == current.Frequency &&
                    allowed.Colorimetry == current.Colorimetry)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Validates the input format of the video input and refreshes the dynamic possible values.
        /// </summary>
        /// <param name="videoInputObjects"></param>
        public void ValidateProperties(IVideoInputObjects videoInputObjects)
        {
            try
            {                
                // Reading DigitalInputFormat throws InvalidAttributeException when
                // DigitalInputFormatAvailable is false. That jumps to the catch and skips both
                // possible-value refreshes below. The setter runs only when the value read is
                // null, so an existing format is kept as it is.
                if (null == DigitalInputFormat)
                    DigitalInputFormat = "1280x720:30";
                // After the null check, reduced mode replaces any format not on the allowed list
                // with its first entry through the normal setter, which can also throw and jump to
                // the catch.
                if (rennedorReducedMode)
                {
                    if (!IsRennedorReducedModeFormat())
                        DigitalInputFormat = m_RennedorReducedModeInputFormats[0];
                }
                // Marks that the format steps finished before the possible-value refresh starts.
                SystemLog.Debug("VideoInputConfiguration: 0");
                //handling the condition for possiblevalues in case of settings request.
                hdSensorPossibleValues.Value = string.Join(",", (GlobalInputSettingsManager.GetInputSettingsManagerManager().globalInputSettingsInfo.HDSensorValueList.Select(v => v.Key.ToString()).ToArray()));

                // Both lists above are rebuilt here: the sensor list from the global input
                // settings keys and the association list from manager inputs that do not require a
                // position, the same query as UpdateMediaAssociation.
                mediaAssociationPossibleValue.Value = string.Join(",", ((from inputs in Managers.FindManager<VideoInputManager>().VideoInputs
                                                                    let v = inputs as VideoInput
                                                                   where !v.positionRequired
                                                                   select inputs.VideoInputId).ToArray())); 

            }
            catch (Exception ex)
            {
                // Every failure in the block, including a blocked format read, is logged and
                // swallowed, so callers cannot tell whether the refresh happened.
                SystemLog.ErrorFormat("Error in validateporperties. {0}", ex);
            }
        }
        #endregion
    }
}
