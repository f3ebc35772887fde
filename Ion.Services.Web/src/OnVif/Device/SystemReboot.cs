/*
 * Requires the unrecoverable access level. Whatever the mapped system request returns, it answers
 * with a reply whose Message is the fixed text Rebooting.
 */
using System;
using System.Xml.Serialization;
using Ion.Services.Web.Core;

namespace Ion.Services.Web.OnVif.Device
{
    /// <summary>
    /// Reboots the device through the system service of the ION API (action=reboot).
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/system.ion", "action=reboot", true)]
    public class SystemReboot : OnVifBase
    {
        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.unrecoverable; }
        }

        public override string SerializeFromActionRequest(string ionApiPayload, HttpRequestArgs args)
        {
            // The reply is serialized through OnVifService.Serialize, and the ionApiPayload reply
            // is left unread.
            return OnVifService.Serialize(new SystemRebootResponse { Message = "Rebooting" });
        }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
    public class SystemRebootResponse
    {
        public string Message { get; set; }
    }
}
