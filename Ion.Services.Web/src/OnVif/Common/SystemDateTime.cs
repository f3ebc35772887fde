/*
 * Carries an ONVIF system date and time setting for XmlSerializer: how the time is set, daylight
 * saving, the time zone, and the UTC and local times.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class SystemDateTime
    {
        public SetDateTimeType DateTimeType { get; set; }

        public bool DaylightSavings { get; set; }

        /// <summary>
        /// Fully qualified to name this namespace's ONVIF TimeZone and DateTime types, not
        /// System.TimeZone or System.DateTime.
        /// </summary>
        public Ion.Services.Web.OnVif.Common.TimeZone TimeZone { get; set; }

        public Ion.Services.Web.OnVif.Common.DateTime UTCDateTime { get; set; }

        public Ion.Services.Web.OnVif.Common.DateTime LocalDateTime { get; set; }

        public SystemDateTimeExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class SystemDateTimeExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
