/*
 * Holds when and how a preset tour runs: the recurring count, the recurring duration, the
 * direction and an extension.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PTZPresetTourStartingCondition
    {
        /// <summary>
        /// RecurringTime and Direction are value members, so each has a Specified flag.
        /// XmlSerializer writes them only when the flag is true and sets the flag when it reads the
        /// element.
        /// </summary>
        public int RecurringTime { get; set; }

        [XmlIgnore]
        public bool RecurringTimeSpecified { get; set; }

        public string RecurringDuration { get; set; }

        public PTZPresetTourDirection Direction { get; set; }

        [XmlIgnore]
        public bool DirectionSpecified { get; set; }

        public PTZPresetTourStartingConditionExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PTZPresetTourStartingConditionExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
