/*
 * Holds the H.264 encoder choices a device offers as a plain XmlSerializer data shape: available
 * resolutions, ranges for GOV length, frame rate and encoding interval, and supported profiles,
 * with no checks in the setters. VideoEncoderConfigurationOptions.H264 holds this type, and
 * VideoEncoderOptionsExtension.H264 holds the H264Options2 subtype, which adds a bitrate range.
 */
namespace Ion.Services.Web.OnVif.Common
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Xml.Serialization;

    /// <summary>
    /// XmlInclude lets XmlSerializer accept an H264Options2 in a property typed H264Options and
    /// write it with an xsi:type marker; without it, such a value throws when serialized.
    /// </summary>
    [XmlInclude(typeof(H264Options2)), GeneratedCode("xsd", "4.0.30319.17929"), Serializable, XmlType(Namespace="http://www.onvif.org/ver10/schema"), DesignerCategory("code")]
    public class H264Options
    {
        private VideoResolution[] resolutionsAvailableField;
        private IntRange govLengthRangeField;
        private IntRange frameRateRangeField;
        private IntRange encodingIntervalRangeField;
        private H264Profile[] h264ProfilesSupportedField;

        /// <summary>
        /// Each array item is written as its own repeated ResolutionsAvailable element with no
        /// wrapping list element, and a null array writes nothing.
        /// </summary>
        [XmlElement("ResolutionsAvailable")]
        public VideoResolution[] ResolutionsAvailable
        {
            get
            {
                return this.resolutionsAvailableField;
            }
            set
            {
                this.resolutionsAvailableField = value;
            }
        }

        public IntRange GovLengthRange
        {
            get
            {
                return this.govLengthRangeField;
            }
            set
            {
                this.govLengthRangeField = value;
            }
        }

        public IntRange FrameRateRange
        {
            get
            {
                return this.frameRateRangeField;
            }
            set
            {
                this.frameRateRangeField = value;
            }
        }

        public IntRange EncodingIntervalRange
        {
            get
            {
                return this.encodingIntervalRangeField;
            }
            set
            {
                this.encodingIntervalRangeField = value;
            }
        }

        [XmlElement("H264ProfilesSupported")]
        public H264Profile[] H264ProfilesSupported
        {
            get
            {
                return this.h264ProfilesSupportedField;
            }
            set
            {
                this.h264ProfilesSupportedField = value;
            }
        }
    }
}
