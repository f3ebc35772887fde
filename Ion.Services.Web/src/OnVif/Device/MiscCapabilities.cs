/*
 * Misc capability block whose AuxiliaryCommands array is written as one space-separated attribute;
 * attributes the class does not declare are kept in AnyAttr.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Device
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    public class MiscCapabilities
    {
        [XmlAttribute]
        public string[] AuxiliaryCommands { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
