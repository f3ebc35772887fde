/*
 * Lists the reverse modes on offer as repeated Mode elements. Extension content goes to a holder
 * whose Any catches arbitrary elements.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ReverseOptions
    {
        /// <summary>
        /// A null array writes no Mode elements. An empty document reads back as null, not as an
        /// empty array.
        /// </summary>
        [XmlElement("Mode")]
        public ReverseMode[] Mode { get; set; }

        public ReverseOptionsExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ReverseOptionsExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
