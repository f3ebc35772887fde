/*
 * Describes one stop in a preset tour: the preset detail to move to, the speed of the move and how
 * long to stay.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PTZPresetTourSpot
    {
        public PTZPresetTourPresetDetail PresetDetail { get; set; }

        public PTZSpeed Speed { get; set; }

        /// <summary>
        /// StayTime is kept as the raw XML string, and nothing here parses it.
        /// </summary>
        public string StayTime { get; set; }

        public PTZPresetTourSpotExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PTZPresetTourSpotExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
