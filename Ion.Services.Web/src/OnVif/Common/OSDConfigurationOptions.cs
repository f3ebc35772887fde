/*
 * Lists what an OSD may be configured with: the count limits, the allowed types and positions, and
 * the text and image options. Type and PositionOption entries repeat directly under the element
 * with no wrapper.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class OSDConfigurationOptions
    {
        public MaximumNumberOfOSDs MaximumNumberOfOSDs { get; set; }

        [XmlElement("Type")]
        public OSDType[] Type { get; set; }

        /// <summary>
        /// Positions are kept as plain strings and are not checked against any set of values here.
        /// </summary>
        [XmlElement("PositionOption")]
        public string[] PositionOption { get; set; }

        public OSDTextOptions TextOption { get; set; }

        public OSDImgOptions ImageOption { get; set; }

        public OSDConfigurationOptionsExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class OSDConfigurationOptionsExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
