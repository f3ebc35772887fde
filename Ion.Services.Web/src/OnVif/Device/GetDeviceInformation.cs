/*
 * Answers the ONVIF GetDeviceInformation request by reading five system properties from the
 * service manager and serializing them as a GetDeviceInformationResponse in the device WSDL
 * namespace. The request type declares the access level it needs and builds the response itself,
 * while the response type only holds the data.
 */
using System;
using System.Xml.Serialization;
using Ion.Framework.Core;
using Ion.Services.Web.Core;

namespace Ion.Services.Web.OnVif.Device
{
    /// <summary>
    /// Returns the manufacturer, model, firmware version, serial number and hardware id the system service holds.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&params=system.company,system.model,system.firmwareversion,system.serialnum,system.deviceid&format=noformat", false)]
    public class GetDeviceInformation : OnVifBase
    {
        /// <summary>
        /// Reports readsystem as the access level this request needs.
        /// </summary>
        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.readsystem; }
        }

        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            IServiceManager sm = ServiceManager.GetInstance();
            GetDeviceInformationResponse response = new GetDeviceInformationResponse();
            // Because of the null-conditional lookup, a missing property does not throw;
            // Convert.ToString is handed null instead, and the field gets whatever it makes of
            // that.
            response.Manufacturer = Convert.ToString(sm.GetPropertyDescription("system.company")?.Value);
            response.Model = Convert.ToString(sm.GetPropertyDescription("system.model")?.Value);
            response.FirmwareVersion = Convert.ToString(sm.GetPropertyDescription("system.firmwareversion")?.Value);
            response.SerialNumber = Convert.ToString(sm.GetPropertyDescription("system.serialnum")?.Value);
            response.HardwareId = Convert.ToString(sm.GetPropertyDescription("system.deviceid")?.Value);
            // The filled response goes through OnVifService.Serialize, and its string is returned
            // as is.
            return OnVifService.Serialize(response);
        }
    }

    /// <summary>
    /// Plain holder for the five device strings; a null field writes no element.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
    public class GetDeviceInformationResponse
    {
        public string Manufacturer { get; set; }

        public string Model { get; set; }

        public string FirmwareVersion { get; set; }

        public string SerialNumber { get; set; }

        public string HardwareId { get; set; }
    }
}
