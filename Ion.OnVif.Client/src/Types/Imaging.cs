/*
 * XmlSerializer request and response messages for the imaging service, in the same
 * request/response pairs as the device messages. Each message names its target video source by
 * token. SetImagingSettings sends an ImagingSettings20 back to the device; GetImagingSettings and
 * GetOptions read the current values and the allowed options for that source.
 */
using System.Xml.Serialization;

namespace Ion.OnVif.Client.Imaging
{
    // Messages of the imaging service (timg, version 2.0).

    [XmlRoot(Namespace = Namespaces.wsdl_Imaging20)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Imaging20)]
    public class GetOptions
    {
        public string VideoSourceToken { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Imaging20)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Imaging20)]
    public class GetOptionsResponse
    {
        public ImagingOptions20 ImagingOptions { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Imaging20)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Imaging20)]
    public class GetImagingSettings
    {
        public string VideoSourceToken { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Imaging20)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Imaging20)]
    public class GetImagingSettingsResponse
    {
        public ImagingSettings20 ImagingSettings { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Imaging20)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Imaging20)]
    public class SetImagingSettings
    {
        public string VideoSourceToken { get; set; }
        public ImagingSettings20 ImagingSettings { get; set; }
        /// <summary>
        /// As a bool it is always serialized, so an unset value sends false.
        /// </summary>
        public bool ForcePersistence { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Imaging20)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Imaging20)]
    public class SetImagingSettingsResponse
    {
    }
}
