/*
 * XmlSerializer classes for the device management service. The classes with an XmlRoot each stand
 * for one request or response element: an empty class is sent as an empty request, and a response
 * class is read back from the reply. Classes with only an XmlType, such as DateTime and Service,
 * appear only nested inside those messages. Every property is public with get and set, because
 * XmlSerializer needs that to read and write it.
 */
using System.Xml.Serialization;

namespace Ion.OnVif.Client.Device
{
    // Messages of the device management service (tds) and the schema's date and time types.
    // The schema's DateTime stands here rather than in Ion.OnVif.Client, so files that import both
    // System and Ion.OnVif.Client keep System.DateTime.

    [XmlType(Namespace = Namespaces.Schema)]
    public class DateTime
    {
        public Time Time { get; set; }
        public Date Date { get; set; }
    }

    /// <summary>
    /// XmlRoot lets the class be serialized as a top-level element. AnonymousType = true matches an
    /// element whose complex type has no name of its own.
    /// </summary>
    [XmlRoot(Namespace = Namespaces.wsdl_Device)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Device)]
    public class GetSystemDateAndTime
    {
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Device)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Device)]
    public class GetSystemDateAndTimeResponse
    {
        public SystemDateTime SystemDateAndTime { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Device)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Device)]
    public class SetSystemDateAndTime
    {
        public SetDateTimeType DateTimeType { get; set; }
        /// <summary>
        /// A bool has no Specified companion here, so XmlSerializer always writes it, and false is
        /// sent explicitly rather than left out.
        /// </summary>
        public bool DaylightSavings { get; set; }
        /// <summary>
        /// Resolves to the schema DateTime class of this namespace, so it serializes as Time and
        /// Date children rather than as an xs:dateTime string.
        /// </summary>
        public DateTime UTCDateTime { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Device)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Device)]
    public class SetSystemDateAndTimeResponse
    {
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Device)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Device)]
    public class GetDeviceInformation
    {
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Device)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Device)]
    public class GetDeviceInformationResponse
    {
        public string Manufacturer { get; set; }
        public string Model { get; set; }
        public string FirmwareVersion { get; set; }
        public string SerialNumber { get; set; }
        public string HardwareId { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Device)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Device)]
    public class GetCapabilities
    {
        /// <summary>
        /// With XmlElement on an array, each item becomes its own Category element with no wrapping
        /// element, and a null array writes none.
        /// </summary>
        [XmlElement("Category")]
        public CapabilityCategory[] Category { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Device)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Device)]
    public class GetCapabilitiesResponse
    {
        public Capabilities Capabilities { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Device)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Device)]
    public class GetScopes
    {
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Device)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Device)]
    public class GetScopesResponse
    {
        [XmlElement("Scopes")]
        public Scope[] Scopes { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Device)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Device)]
    public class GetServices
    {
        /// <summary>
        /// Always written, so leaving it unset requests false.
        /// </summary>
        public bool IncludeCapability { get; set; }
    }

    /// <summary>
    /// Has no XmlRoot, so it is only read as an item of GetServicesResponse.
    /// </summary>
    [XmlType(Namespace = Namespaces.wsdl_Device)]
    public class Service
    {
        /// <summary>
        /// The anyURI DataType maps the string to xs:anyURI without turning it into a Uri object.
        /// </summary>
        [XmlElement(DataType = "anyURI")]
        public string Namespace { get; set; }
        [XmlElement(DataType = "anyURI")]
        public string XAddr { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Device)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Device)]
    public class GetServicesResponse
    {
        [XmlElement("Service")]
        public Service[] Service { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Device)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Device)]
    public class GetNetworkInterfaces
    {
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Device)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Device)]
    public class GetNetworkInterfacesResponse
    {
        [XmlElement("NetworkInterfaces")]
        public NetworkInterface[] NetworkInterfaces { get; set; }
    }
}
