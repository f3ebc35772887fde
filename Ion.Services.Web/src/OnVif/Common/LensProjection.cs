/*
 * Holds one projection sample. Angle and Radius are always written, and Transmittance only while
 * TransmittanceSpecified is true. Unknown child elements and attributes are kept in Any and
 * AnyAttr.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class LensProjection
    {
        public float Angle { get; set; }

        public float Radius { get; set; }

        public float Transmittance { get; set; }

        [XmlIgnore]
        public bool TransmittanceSpecified { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
