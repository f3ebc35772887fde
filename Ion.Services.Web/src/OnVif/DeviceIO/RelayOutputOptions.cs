/*
 * Option shapes for a relay output identified by the token attribute. Mode repeats once per
 * supported mode with no wrapper, DelayTimes is kept as plain text, and Extension carries any
 * extra elements.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.DeviceIO
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/deviceIO/wsdl")]
    public class RelayOutputOptions
    {
        [XmlElement("Mode")]
        public RelayMode[] Mode { get; set; }

        public string DelayTimes { get; set; }

        /// <summary>
        /// Discrete is written only when DiscreteSpecified is true, so a false value alone is
        /// dropped.
        /// </summary>
        public bool Discrete { get; set; }

        [XmlIgnore]
        public bool DiscreteSpecified { get; set; }

        public RelayOutputOptionsExtension Extension { get; set; }

        [XmlAttribute]
        public string token { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/deviceIO/wsdl")]
    public class RelayOutputOptionsExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
