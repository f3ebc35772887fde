/*
 * Lists the choices a video encoder offers for one encoding: quality and bitrate ranges, the
 * available resolutions, and attribute lists of GovLengthRange, frame rates and profiles.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class VideoEncoder2ConfigurationOptions
    {
        public string Encoding { get; set; }

        public FloatRange QualityRange { get; set; }

        /// <summary>
        /// Each resolution is a repeated ResolutionsAvailable element with no wrapper.
        /// </summary>
        [XmlElement("ResolutionsAvailable")]
        public VideoResolution2[] ResolutionsAvailable { get; set; }

        public IntRange BitrateRange { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        /// <summary>
        /// Each of these arrays is written as a single attribute, with its entries separated by
        /// spaces.
        /// </summary>
        [XmlAttribute]
        public int[] GovLengthRange { get; set; }

        [XmlAttribute]
        public float[] FrameRatesSupported { get; set; }

        [XmlAttribute]
        public string[] ProfilesSupported { get; set; }

        /// <summary>
        /// Written only when ConstantBitRateSupportedSpecified is true.
        /// </summary>
        [XmlAttribute]
        public bool ConstantBitRateSupported { get; set; }

        [XmlIgnore]
        public bool ConstantBitRateSupportedSpecified { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
