/*
 * Reports the current focus state. Position and MoveStatus have no Specified flags, so both are
 * always written, as 0 and IDLE when unset. Error is omitted while null, and unmapped children go
 * through Extension.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class FocusStatus20
    {
        public float Position { get; set; }

        public MoveStatus MoveStatus { get; set; }

        public string Error { get; set; }

        public FocusStatus20Extension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class FocusStatus20Extension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
