/*
 * Holds the serial port settings a device can offer: lists of baud rates, parity modes, character
 * lengths and stop bits. XmlSerializer reads and writes it through its attributes.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.DeviceIO
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/deviceIO/wsdl")]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class SerialPortConfigurationOptions
    {
        /// <summary>
        /// Each list is written as one element whose entries are all named "Items".
        /// </summary>
        [XmlArray("BaudRateList")]
        [XmlArrayItem("Items", Namespace = "http://www.onvif.org/ver10/schema")]
        public int[] BaudRateList { get; set; }

        [XmlArray("ParityBitList")]
        [XmlArrayItem("Items")]
        public ParityBit[] ParityBitList { get; set; }

        [XmlArray("CharacterLengthList")]
        [XmlArrayItem("Items", Namespace = "http://www.onvif.org/ver10/schema")]
        public int[] CharacterLengthList { get; set; }

        /// <summary>
        /// Float lets fractional stop bit counts such as 1.5 be carried.
        /// </summary>
        [XmlArray("StopBitList")]
        [XmlArrayItem("Items", Namespace = "http://www.onvif.org/ver10/schema")]
        public float[] StopBitList { get; set; }

        /// <summary>
        /// Collects child elements with no matching property when reading.
        /// </summary>
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAttribute]
        public string token { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
