/*
 * Wraps focus status for XML exchange. Attributes not declared here go to AnyAttr, and unknown
 * children of the Extension element go to its Any array.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ImagingStatus20
    {
        /// <summary>
        /// The property name becomes the element name, so this is read and written as
        /// FocusStatus20.
        /// </summary>
        public FocusStatus20 FocusStatus20 { get; set; }

        public ImagingStatus20Extension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ImagingStatus20Extension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
