/*
 * Holds the newer white balance setting: a mode, optional Cr and Cb gains, and an extension type
 * for unnamed child elements.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class WhiteBalance20
    {
        public WhiteBalanceMode Mode { get; set; }

        /// <summary>
        /// CrGain is written only when CrGainSpecified is true, and reading sets that flag when the
        /// element exists. CbGain works the same way with CbGainSpecified.
        /// </summary>
        public float CrGain { get; set; }

        [XmlIgnore]
        public bool CrGainSpecified { get; set; }

        public float CbGain { get; set; }

        [XmlIgnore]
        public bool CbGainSpecified { get; set; }

        public WhiteBalance20Extension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class WhiteBalance20Extension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
