/*
 * Reports the state of a preset tour and the spot it is currently at, using PTZPresetTourSpot for
 * that spot. An extension holds unmapped elements, and AnyAttr keeps unmapped attributes.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PTZPresetTourStatus
    {
        public PTZPresetTourState State { get; set; }

        public PTZPresetTourSpot CurrentTourSpot { get; set; }

        public PTZPresetTourStatusExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PTZPresetTourStatusExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
