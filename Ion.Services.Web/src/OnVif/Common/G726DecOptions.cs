/*
 * Has the same layout as G711DecOptions: each int list is written as a wrapper element with one
 * Items child per value. For example, Bitrate set to {16, 32} becomes a Bitrate element holding
 * two Items elements.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class G726DecOptions
    {
        [XmlArray("Bitrate")]
        [XmlArrayItem("Items")]
        public int[] Bitrate { get; set; }

        [XmlArray("SampleRateRange")]
        [XmlArrayItem("Items")]
        public int[] SampleRateRange { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
