/*
 * Flags which kinds of content a metadata stream can carry. The three booleans are always written,
 * with no Specified flags, so an unset flag is written as false.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class MetadataAttributes
    {
        public bool CanContainPTZ { get; set; }

        public bool CanContainAnalytics { get; set; }

        public bool CanContainNotifications { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        /// <summary>
        /// A string array on an attribute is written as one space-separated value and split on
        /// whitespace when read, so entries must not contain spaces.
        /// </summary>
        [XmlAttribute]
        public string[] PtzSpaces { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
