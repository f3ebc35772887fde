/*
 * Holds the MPEG-4 encoder choices a device offers as a plain XmlSerializer data shape:
 * resolutions, ranges for GOV length, frame rate and encoding interval, and supported profiles.
 * VideoEncoderConfigurationOptions.MPEG4 holds it, and VideoEncoderOptionsExtension.MPEG4 holds
 * the Mpeg4Options2 subtype with its added bitrate range.
 */
namespace Ion.Services.Web.OnVif.Common
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Xml.Serialization;

    /// <summary>
    /// XmlInclude registers Mpeg4Options2 so the serializer can write it through this base type
    /// with an xsi:type marker.
    /// </summary>
    [XmlInclude(typeof(Mpeg4Options2)), GeneratedCode("xsd", "4.0.30319.17929"), Serializable, XmlType(Namespace="http://www.onvif.org/ver10/schema"), DesignerCategory("code")]
    public class Mpeg4Options
    {
        private VideoResolution[] resolutionsAvailableField;
        private IntRange govLengthRangeField;
        private IntRange frameRateRangeField;
        private IntRange encodingIntervalRangeField;
        private Mpeg4Profile[] mpeg4ProfilesSupportedField;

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

        /// <summary>
        /// With no attribute, the element takes the property name; IntRange carries Min and Max, as
        /// AudioOutputConfigurationOptions.WriteXml writes them.
        /// </summary>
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

        /// <summary>
        /// Elements are written in declaration order, so the profiles follow the ranges, and a
        /// subtype's BitrateRange comes after them.
        /// </summary>
        [XmlElement("Mpeg4ProfilesSupported")]
        public Mpeg4Profile[] Mpeg4ProfilesSupported
        {
            get
            {
                return this.mpeg4ProfilesSupportedField;
            }
            set
            {
                this.mpeg4ProfilesSupportedField = value;
            }
        }
    }
}
