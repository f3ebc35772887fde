/*
 * A digital input identified by its token attribute, with an optional idle-state attribute.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class DigitalInput
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAttribute]
        public string token { get; set; }

        [XmlAttribute]
        public DigitalIdleState IdleState { get; set; }

        /// <summary>
        /// IdleState is written only when this flag is true, and reading an IdleState attribute
        /// sets it.
        /// </summary>
        [XmlIgnore]
        public bool IdleStateSpecified { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
