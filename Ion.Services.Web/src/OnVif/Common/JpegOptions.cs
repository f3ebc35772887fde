/*
 * Holds the JPEG encoder choices a device offers: available resolutions plus frame rate and
 * encoding interval ranges, with no GOV length or profile list.
 * VideoEncoderConfigurationOptions.JPEG holds it, and JpegOptions2 adds a bitrate range for
 * VideoEncoderOptionsExtension.JPEG.
 */
namespace Ion.Services.Web.OnVif.Common
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Xml.Serialization;

    /// <summary>
    /// Needed so a JpegOptions2 stored in a JpegOptions property serializes with an xsi:type
    /// marker.
    /// </summary>
    [XmlInclude(typeof(JpegOptions2)), GeneratedCode("xsd", "4.0.30319.17929"), Serializable, XmlType(Namespace="http://www.onvif.org/ver10/schema"), DesignerCategory("code")]
    public class JpegOptions
    {
        private VideoResolution[] resolutionsAvailableField;
        private IntRange frameRateRangeField;
        private IntRange encodingIntervalRangeField;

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
        /// A null range is left out of the output, so setting it is optional.
        /// </summary>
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
    }
}
