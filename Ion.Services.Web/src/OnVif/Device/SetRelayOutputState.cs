/*
 * Sends a single {token}.onvifstate line to the configuration service. TranslateRequest refuses
 * tokens that have no such property. SerializeFromActionRequest only raises the relay trigger
 * event for the token before returning an empty SetRelayOutputStateResponse.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using Ion.Framework.Core;
using Ion.Services.Web.Core;
using Ion.Services.Web.OnVif.Common;
using Ion.Soap.Common;

namespace Ion.Services.Web.OnVif.Device
{
    /// <summary>
    /// Activates or releases a relay output through its ONVIF state ({token}.onvifstate of the IO manager).
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "action=setparams&format=text", true)]
    public class SetRelayOutputState : OnVifBase
    {
        public string RelayOutputToken { get; set; }

        public RelayLogicalState LogicalState { get; set; }

        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.actuate; }
        }

        public override string TranslateRequest()
        {
            // Unlike the settings call, this check faults with the InvalidArgVal subcode. An empty
            // token fails before the property lookup because || short-circuits.
            if (string.IsNullOrEmpty(RelayOutputToken) || ServiceManager.GetInstance().GetPropertyDescription(RelayOutputToken + ".onvifstate") == null)
            {
                throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.RelayToken, SoapFaultDetail.RelayToken);
            }
            StringBuilder builder = new StringBuilder();
            // LogicalState is written as its enum text without lowercasing, and m_MustSave is not
            // set in this class.
            builder.AppendFormat("{0}.onvifstate={1}{2}", RelayOutputToken, LogicalState, Environment.NewLine);
            return GenerateSetParamsPayload(builder.ToString());
        }

        public override string SerializeFromActionRequest(string ionApiPayload, HttpRequestArgs args)
        {
            // The token comes from the request object, and the ionApiPayload reply is not read.
            OnVifHelper.GetIoInstance().SendOutputRelayTriggerEvent(RelayOutputToken);
            return SerializeXmlResponse(new SetRelayOutputStateResponse());
        }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
    public class SetRelayOutputStateResponse
    {
    }
}
