using System;

namespace Ion.Services.Web.OnVif.DeviceIO
{
	using System;
	using System.Text;
	using System.Xml.Serialization;

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/deviceIO/wsdl")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsNullable=false)]
	public class GetAudioOutputConfigurationOptionsResponse {
    
		private Ion.Services.Web.OnVif.Common.AudioOutputConfigurationOptions audioOutputOptionsField;
    
		private System.Xml.XmlElement[] anyField;
    
		public Ion.Services.Web.OnVif.Common.AudioOutputConfigurationOptions AudioOutputOptions {
			get {
				return this.audioOutputOptionsField;
			}
			set {
				this.audioOutputOptionsField = value;
			}
		}
    
		[System.Xml.Serialization.XmlAnyElementAttribute()]
		public System.Xml.XmlElement[] Any {
			get {
				return this.anyField;
			}
			set {
				this.anyField = value;
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/deviceIO/wsdl")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsNullable=false)]
	[IonApiMappingRequest("/services/configuration.ion", "action=setparams&format=text", true)]
	public class SetRelayOutputSettings : OnVifBase
	{
		private Ion.Services.Web.OnVif.Common.RelayOutput relayOutputField;

		public Ion.Services.Web.OnVif.Common.RelayOutput RelayOutput {
			get {
				return this.relayOutputField;
			}
			set {
				this.relayOutputField = value;
			}
		}

		public override string TranslateRequest()
		{
			if (Ion.Framework.Core.ServiceManager.GetInstance().GetPropertyDescription(relayOutputField.token + ".relaymode") == null)
			{
				throw new Soap.Common.SoapException(Soap.Common.SoapErrorCode.Sender, Soap.Common.SoapErrorSubCode.InvalidArgs, Soap.Common.SoapErrorSubSubCode.RelayToken, Soap.Common.SoapFaultDetail.RelayToken);
			}

			StringBuilder parameters = new StringBuilder();

			parameters.Append(relayOutputField.token + ".relaymode=" + Convert.ToString(relayOutputField.Properties.Mode).ToLower() + Environment.NewLine);
			parameters.Append(string.Format("{0}.defaultstate={1}{2}", relayOutputField.token, relayOutputField.Properties.IdleState, Environment.NewLine));

			int seconds = GetNumberOfSeconds(relayOutputField.Properties.DelayTime);

			parameters.Append(string.Format("{0}.pulseduration={1}{2}", relayOutputField.token, seconds, Environment.NewLine));

			m_MustSave = true;
			return GenerateSetParamsPayload(parameters.ToString());
		}

		public override string SerializeFromActionRequest(string ionApiPayload, Core.HttpRequestArgs args)
		{
			if (!OnVifHelper.GetInstance().ValidateRequestArgs(args))
			{
				throw new Soap.Common.SoapException(Soap.Common.SoapErrorCode.Sender, Soap.Common.SoapErrorSubCode.InvalidArgs, Soap.Common.SoapErrorSubSubCode.SettingsInvalid, Soap.Common.SoapFaultDetail.ConfigModify);
			}

			OnVifHelper.GetIoInstance().UpdateRelayOutput2(relayOutputField.token);
			OnVifHelper.GetIoInstance().SendOutputRelayTriggerEvent(relayOutputField.token);
			return SerializeXmlResponse(new SetRelayOutputSettingsResponse(), 1024);
		}
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/deviceIO/wsdl")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsNullable=false)]
	public class SetRelayOutputSettingsResponse : System.Xml.Serialization.IXmlSerializable
	{
		public System.Xml.Schema.XmlSchema GetSchema()
		{
			throw new NotImplementedException();
		}

		public void ReadXml(System.Xml.XmlReader reader)
		{
			throw new NotImplementedException();
		}

		public void WriteXml(System.Xml.XmlWriter writer)
		{
			writer.WriteStartElement("SetRelayOutputSettingsResponse", "http://www.onvif.org/ver10/deviceIO/wsdl");
			writer.WriteEndElement();
		}
	}
}
