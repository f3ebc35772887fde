/*
 * Lists deviceIO capability counts as int attributes under the type name Capabilities. With no
 * Specified flags, every count is written on output, 0 included. Unknown child elements and
 * attributes are kept in Any and AnyAttr.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.DeviceIO
{
    [Serializable]
    [XmlType(TypeName = "Capabilities", Namespace = "http://www.onvif.org/ver10/deviceIO/wsdl")]
    public class Capabilities1
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAttribute]
        public int VideoSources { get; set; }

        [XmlAttribute]
        public int VideoOutputs { get; set; }

        [XmlAttribute]
        public int AudioSources { get; set; }

        [XmlAttribute]
        public int AudioOutputs { get; set; }

        [XmlAttribute]
        public int RelayOutputs { get; set; }

        [XmlAttribute]
        public int SerialPorts { get; set; }

        [XmlAttribute]
        public int DigitalInputs { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
