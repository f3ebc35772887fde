/*
 * Describes a rectangle by four float attributes, each one optional through its Specified flag. A
 * new instance has every flag false and so serializes with no attributes.
 */
using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class Rectangle
    {
        /// <summary>
        /// The lowercase property names become the attribute names as written.
        /// </summary>
        [XmlAttribute]
        public float bottom { get; set; }

        /// <summary>
        /// When false, bottom is not written even if it holds a value, and reading sets it when the
        /// attribute is present.
        /// </summary>
        [XmlIgnore]
        public bool bottomSpecified { get; set; }

        [XmlAttribute]
        public float top { get; set; }

        [XmlIgnore]
        public bool topSpecified { get; set; }

        [XmlAttribute]
        public float right { get; set; }

        [XmlIgnore]
        public bool rightSpecified { get; set; }

        [XmlAttribute]
        public float left { get; set; }

        [XmlIgnore]
        public bool leftSpecified { get; set; }
    }
}
