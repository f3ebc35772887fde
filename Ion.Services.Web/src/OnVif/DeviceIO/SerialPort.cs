/*
 * Describes a serial port for XmlSerializer by its token attribute.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.DeviceIO
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/deviceIO/wsdl")]
    public class SerialPort
    {
        /// <summary>
        /// Child elements with no mapped member are collected here, so they are kept rather than
        /// dropped.
        /// </summary>
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAttribute]
        public string token { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
