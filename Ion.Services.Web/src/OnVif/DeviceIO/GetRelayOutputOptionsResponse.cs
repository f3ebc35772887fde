/*
 * Reply shape for relay-output options. Each array item is written as its own RelayOutputOptions
 * element under the root with no wrapper, and a null array writes none.
 */
using System;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.DeviceIO
{
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/deviceIO/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsNullable = false)]
    public class GetRelayOutputOptionsResponse
    {
        [XmlElement("RelayOutputOptions")]
        public RelayOutputOptions[] RelayOutputOptions { get; set; }
    }
}
