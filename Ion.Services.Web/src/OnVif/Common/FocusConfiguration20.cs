/*
 * Holds focus settings whose three floats are optional: each is written only while its Specified
 * flag is true. So setting DefaultSpeed alone, without DefaultSpeedSpecified, emits nothing for
 * it. AutoFocusMode has no flag and is always written. Unmapped child content goes through the
 * Extension object's Any array rather than onto this class, while unmapped attributes stay in
 * AnyAttr.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class FocusConfiguration20
    {
        public AutoFocusMode AutoFocusMode { get; set; }

        public float DefaultSpeed { get; set; }

        [XmlIgnore]
        public bool DefaultSpeedSpecified { get; set; }

        public float NearLimit { get; set; }

        [XmlIgnore]
        public bool NearLimitSpecified { get; set; }

        public float FarLimit { get; set; }

        [XmlIgnore]
        public bool FarLimitSpecified { get; set; }

        public FocusConfiguration20Extension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class FocusConfiguration20Extension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
