/*
 * Describes the white balance choices a device offers: the allowed modes and the ranges for the
 * two gains, plus an extension type for unnamed child elements.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class WhiteBalanceOptions20
    {
        /// <summary>
        /// Each allowed mode is its own repeated Mode element, with no wrapping element.
        /// </summary>
        [XmlElement("Mode")]
        public WhiteBalanceMode[] Mode { get; set; }

        public FloatRange YrGain { get; set; }

        public FloatRange YbGain { get; set; }

        public WhiteBalanceOptions20Extension Extension { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class WhiteBalanceOptions20Extension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
