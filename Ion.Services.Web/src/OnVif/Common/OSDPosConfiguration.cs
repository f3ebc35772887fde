/*
 * Holds where an on-screen-display item sits, as a Type string and a Vector position, plus
 * extension and catch-all members that keep unrecognised XML content.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class OSDPosConfiguration
    {
        /// <summary>
        /// Type is free text here, and nothing checks its value on read or write.
        /// </summary>
        public string Type { get; set; }

        public Vector Pos { get; set; }

        public OSDPosConfigurationExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class OSDPosConfigurationExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
