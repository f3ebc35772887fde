/*
 * Holds an OSD color and an optional Transparent attribute, which is written only while
 * TransparentSpecified is true.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class OSDColor
    {
        public Color Color { get; set; }

        [XmlAttribute]
        public int Transparent { get; set; }

        [XmlIgnore]
        public bool TransparentSpecified { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
