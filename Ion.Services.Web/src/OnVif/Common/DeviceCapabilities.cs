/*
 * Device service capabilities: the service address plus network, system, I/O and security groups,
 * and an extension that holds only unmatched elements.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class DeviceCapabilities
    {
        public string XAddr { get; set; }

        public NetworkCapabilities Network { get; set; }

        /// <summary>
        /// Inside this class the property named System hides the System namespace, so code here
        /// would need global::System to reach it.
        /// </summary>
        public SystemCapabilities System { get; set; }

        public IOCapabilities IO { get; set; }

        public SecurityCapabilities Security { get; set; }

        public DeviceCapabilitiesExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class DeviceCapabilitiesExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
