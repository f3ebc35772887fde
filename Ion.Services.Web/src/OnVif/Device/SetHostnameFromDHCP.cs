/*
 * Message shapes for the device call that chooses whether the hostname comes from DHCP. Neither
 * class derives from OnVifBase or holds logic: the request carries FromDHCP and the reply carries
 * RebootNeeded, each as an element in the device namespace.
 */
using System;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Device
{
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
    public class SetHostnameFromDHCP
    {
        public bool FromDHCP { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
    public class SetHostnameFromDHCPResponse
    {
        public bool RebootNeeded { get; set; }
    }
}
