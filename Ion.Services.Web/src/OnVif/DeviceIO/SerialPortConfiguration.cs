/*
 * Carries a serial port's line settings for XmlSerializer. The four settings are child elements,
 * while token and type are attributes.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.DeviceIO
{
    /// <summary>
    /// When serialized as a document root, the element has no namespace. Its member elements still
    /// use the deviceIO wsdl namespace.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/deviceIO/wsdl")]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class SerialPortConfiguration
    {
        public int BaudRate { get; set; }

        public ParityBit ParityBit { get; set; }

        public int CharacterLength { get; set; }

        public float StopBit { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAttribute]
        public string token { get; set; }

        [XmlAttribute]
        public SerialPortType type { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
