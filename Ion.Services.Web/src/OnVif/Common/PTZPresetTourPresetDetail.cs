/*
 * Holds one tour spot target in Item, as one of four element choices.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PTZPresetTourPresetDetail
    {
        /// <summary>
        /// The element name decides Item's type, so &lt;Home&gt;true&lt;/Home&gt; sets Item to a
        /// boolean true. When writing, Item's runtime type picks the element name.
        /// </summary>
        [XmlElement("PresetToken", typeof(string))]
        [XmlElement("Home", typeof(bool))]
        [XmlElement("PTZPosition", typeof(PTZVector))]
        [XmlElement("TypeExtension", typeof(PTZPresetTourTypeExtension))]
        public object Item { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
