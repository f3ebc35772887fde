/*
 * XML shape of the PTZ service capabilities, written under the type name Capabilities. EFlip and
 * Reverse are attributes, and each is written only when its Specified flag is true.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Ptz
{
    [Serializable]
    [XmlType(TypeName = "Capabilities", Namespace = "http://www.onvif.org/ver20/ptz/wsdl")]
    public class Capabilities1
    {
        /// <summary>
        /// Holds child elements that match no member, so they are kept through a read and a write.
        /// </summary>
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAttribute]
        public bool EFlip { get; set; }

        [XmlIgnore]
        public bool EFlipSpecified { get; set; }

        [XmlAttribute]
        public bool Reverse { get; set; }

        [XmlIgnore]
        public bool ReverseSpecified { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
