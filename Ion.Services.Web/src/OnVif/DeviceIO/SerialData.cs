using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.DeviceIO
{
    /// <summary>
    /// Data sent to or received from a serial port: either raw bytes or a string.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/deviceIO/wsdl")]
    public class SerialData
    {
        [XmlElement("Binary", typeof(byte[]), DataType = "base64Binary")]
        [XmlElement("String", typeof(string))]
        public object Item { get; set; }
    }
}
