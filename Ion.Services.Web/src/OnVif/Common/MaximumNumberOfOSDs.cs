/*
 * Holds limits on OSD counts as integer attributes. Total has no Specified flag, so it is always
 * written, 0 included. Each other count is written only when its Specified flag is true, and that
 * flag is set on read when the attribute is present.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class MaximumNumberOfOSDs
    {
        /// <summary>
        /// Nothing here checks that the per-type counts stay within Total.
        /// </summary>
        [XmlAttribute]
        public int Total { get; set; }

        [XmlAttribute]
        public int Image { get; set; }

        [XmlIgnore]
        public bool ImageSpecified { get; set; }

        [XmlAttribute]
        public int PlainText { get; set; }

        [XmlIgnore]
        public bool PlainTextSpecified { get; set; }

        [XmlAttribute]
        public int Date { get; set; }

        [XmlIgnore]
        public bool DateSpecified { get; set; }

        [XmlAttribute]
        public int Time { get; set; }

        [XmlIgnore]
        public bool TimeSpecified { get; set; }

        [XmlAttribute]
        public int DateAndTime { get; set; }

        [XmlIgnore]
        public bool DateAndTimeSpecified { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
