/*
 * Turns the relay-output configuration call into a set-params payload for the configuration
 * service. TranslateRequest checks the token and settings, then writes three key=value lines keyed
 * by the token. SerializeFromActionRequest is handed the reply payload but does not read it.
 * Instead it refreshes the relay through the IO instance, raises its trigger event and resets the
 * GetRelayOutputs entry through ResetCachedOnVifResponse, then returns an empty
 * SetRelayOutputSettingsResponse.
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
    /// Sets the mode, idle state and pulse duration of a relay output, like its DeviceIO sibling.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "action=setparams&format=text", true)]
    public class SetRelayOutputSettings : OnVifBase
    {
        public string RelayOutputToken { get; set; }

        public RelayOutputSettings Properties { get; set; }

        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.writesystem; }
        }

        public override string TranslateRequest()
        {
            // A token counts as valid only when a {token}.relaymode property is described. An
            // unknown token and a missing Properties block both give the same RelayToken fault,
            // and nothing is written.
            if (string.IsNullOrEmpty(RelayOutputToken) || Properties == null || ServiceManager.GetInstance().GetPropertyDescription(RelayOutputToken + ".relaymode") == null)
            {
                throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgs, SoapErrorSubSubCode.RelayToken, SoapFaultDetail.RelayToken);
            }
            StringBuilder parameters = new StringBuilder();
            // Mode is written as its enum name lowercased, while IdleState below keeps its
            // formatted text and DelayTime passes through GetNumberOfSeconds. Each line ends in
            // Environment.NewLine, so the payload holds one parameter per line.
            parameters.Append(RelayOutputToken + ".relaymode=" + Convert.ToString(Properties.Mode).ToLower() + Environment.NewLine);
            parameters.Append(string.Format("{0}.defaultstate={1}{2}", RelayOutputToken, Properties.IdleState, Environment.NewLine));
            parameters.Append(string.Format("{0}.pulseduration={1}{2}", RelayOutputToken, GetNumberOfSeconds(Properties.DelayTime), Environment.NewLine));
            // This flag is set only after validation passes, so a rejected token leaves it
            // untouched.
            m_MustSave = true;
            return GenerateSetParamsPayload(parameters.ToString());
        }

        public override string SerializeFromActionRequest(string ionApiPayload, HttpRequestArgs args)
        {
            OnVifHelper.GetIoInstance().UpdateRelayOutput2(RelayOutputToken);
            OnVifHelper.GetIoInstance().SendOutputRelayTriggerEvent(RelayOutputToken);
            OnVifHelper.GetInstance().ResetCachedOnVifResponse(OnVifCommands.GetRelayOutputs);
            return SerializeXmlResponse(new SetRelayOutputSettingsResponse());
        }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
    public class SetRelayOutputSettingsResponse
    {
    }
}
