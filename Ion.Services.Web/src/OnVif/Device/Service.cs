/*
 * One entry of a device service listing: namespace, address and version. Capabilities is held as a
 * raw XML element, and unknown elements and attributes are kept in Any and AnyAttr.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Device
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    public class Service
    {
        public string Namespace { get; set; }

        public string XAddr { get; set; }

        public XmlElement Capabilities { get; set; }

        public OnvifVersion Version { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
