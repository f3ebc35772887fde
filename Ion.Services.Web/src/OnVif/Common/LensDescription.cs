/*
 * Describes a lens by its offset, its projection samples and XFactor, plus unknown content in Any
 * and AnyAttr. Projection entries repeat directly under the element with no wrapper.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class LensDescription
    {
        public LensOffset Offset { get; set; }

        [XmlElement("Projection")]
        public LensProjection[] Projection { get; set; }

        public float XFactor { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        /// <summary>
        /// FocalLength is an attribute and is written only while FocalLengthSpecified is true;
        /// XFactor has no such flag and is always written.
        /// </summary>
        [XmlAttribute]
        public float FocalLength { get; set; }

        [XmlIgnore]
        public bool FocalLengthSpecified { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
