/*
 * Describes what a device allows when preset tours are defined: whether auto start is possible,
 * the starting-condition choices and the tour spot choices. The types nest from the tour options
 * to the starting-condition options and the spot options, and the spot options hold the preset
 * detail options. Each level carries its own extension or catch-all members for XML this model
 * does not map.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PTZPresetTourOptions
    {
        public bool AutoStart { get; set; }

        public PTZPresetTourStartingConditionOptions StartingCondition { get; set; }

        public PTZPresetTourSpotOptions TourSpot { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PTZPresetTourStartingConditionOptions
    {
        /// <summary>
        /// RecurringTime uses IntRange and RecurringDuration uses DurationRange, the range forms of
        /// the single values held in PTZPresetTourStartingCondition.
        /// </summary>
        public IntRange RecurringTime { get; set; }

        public DurationRange RecurringDuration { get; set; }

        /// <summary>
        /// Each allowed direction appears as its own repeated Direction element.
        /// </summary>
        [XmlElement("Direction")]
        public PTZPresetTourDirection[] Direction { get; set; }

        public PTZPresetTourStartingConditionOptionsExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PTZPresetTourStartingConditionOptionsExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PTZPresetTourSpotOptions
    {
        public PTZPresetTourPresetDetailOptions PresetDetail { get; set; }

        public DurationRange StayTime { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PTZPresetTourPresetDetailOptions
    {
        /// <summary>
        /// The allowed preset tokens appear as repeated PresetToken elements, and a null array
        /// writes none.
        /// </summary>
        [XmlElement("PresetToken")]
        public string[] PresetToken { get; set; }

        /// <summary>
        /// Home is written only when HomeSpecified is true, and on read XmlSerializer sets
        /// HomeSpecified once a Home element is found.
        /// </summary>
        public bool Home { get; set; }

        [XmlIgnore]
        public bool HomeSpecified { get; set; }

        public Space2DDescription PanTiltPositionSpace { get; set; }

        public Space1DDescription ZoomPositionSpace { get; set; }

        public PTZPresetTourPresetDetailOptionsExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PTZPresetTourPresetDetailOptionsExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
