/*
 * XML shapes of the device IO GetDigitalInputs request and its response. The request has no
 * members, so it serializes as an empty element.
 */
using System.Xml.Serialization;

namespace Ion.OnVif.Client.DeviceIO
{
    // Messages of the device IO service (tmd).

    [XmlRoot(Namespace = Namespaces.wsdl_DeviceIO)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_DeviceIO)]
    public class GetDigitalInputs
    {
    }

    [XmlRoot(Namespace = Namespaces.wsdl_DeviceIO)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_DeviceIO)]
    public class GetDigitalInputsResponse
    {
        /// <summary>
        /// Repeated DigitalInputs elements sit directly under the response with no wrapping
        /// element, and each one becomes one array entry.
        /// </summary>
        [XmlElement("DigitalInputs")]
        public DigitalInput[] DigitalInputs { get; set; }
    }
}
