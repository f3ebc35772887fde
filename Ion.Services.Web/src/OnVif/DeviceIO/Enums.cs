/*
 * Enumerations for serial-port parity and port type in the deviceIO namespace. XmlSerializer
 * writes each member by its name as it stands, for example RS485HalfDuplex.
 */
using System;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.DeviceIO
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/deviceIO/wsdl")]
    public enum ParityBit
    {
        None,
        Even,
        Odd,
        Mark,
        Space,
        Extended
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/deviceIO/wsdl")]
    public enum SerialPortType
    {
        RS232,
        RS422HalfDuplex,
        RS422FullDuplex,
        RS485HalfDuplex,
        RS485FullDuplex,
        Generic
    }
}
