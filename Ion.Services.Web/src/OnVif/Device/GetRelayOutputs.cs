/*
 * Serves GetRelayOutputs by copying the relay outputs the IO helper instance holds into a response
 * array and serializing it; the HTTP arguments are not read.
 */
using System;
using System.Xml.Serialization;
using Ion.Services.Web.Core;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Device
{
    /// <summary>
    /// Lists the relay outputs the OnVif service holds.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true", false)]
    public class GetRelayOutputs : OnVifBase
    {
        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.readmedia; }
        }

        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            // ToArray takes a snapshot, so the response lists the outputs present at this call; an
            // empty collection gives a response with no RelayOutputs elements.
            return OnVifService.Serialize(new GetRelayOutputsResponse { RelayOutputs = OnVifHelper.GetIoInstance().GetRelayOutputs.ToArray() });
        }
    }
}
