using System;

namespace Ion.Services.Web.OnVif.DeviceIO
{
	using System;
	using System.Xml.Serialization;
	using System.Collections.Generic;
	using System.Linq;

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/deviceIO/wsdl")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsNullable=false)]
	[IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&params=inputpin_*:*.*&format=noformat")]
	public class GetDigitalInputs : OnVifBase, System.Xml.Serialization.IXmlSerializable
	{
		public override OnVifAccess GetAccessLevel
		{
			get
			{
				return OnVifAccess.readsystem;
			}
		}

		public override string SerializeFromGetRequest(Core.HttpRequestArgs args)
		{
            GetDigitalInputsResponse getDigitalInputsResponse = new GetDigitalInputsResponse();

			foreach (var httpComponent in args.HttpComponentList)
			{
				OnVifHelper.GetIoInstance().UpdateDigitalInput(httpComponent.FullName, args);
			}
            getDigitalInputsResponse.DigitalInputs = new List<Ion.Services.Web.OnVif.Common.DigitalInput>(OnVifHelper.GetIoInstance().GetDigitalInputs).ToArray();
			OnVifHelper.GetInstance().SetCachedOnVifResponse(OnVifCommands.GetDigitalInputs, OnVifService.Serialize(getDigitalInputsResponse));
			return OnVifHelper.GetInstance().GetCachedOnVifResponse(OnVifCommands.GetDigitalInputs);
		}

		public System.Xml.Schema.XmlSchema GetSchema()
		{
			throw new NotImplementedException();
		}

		public void ReadXml(System.Xml.XmlReader reader)
		{
		}

		public void WriteXml(System.Xml.XmlWriter writer)
		{
			throw new NotImplementedException();
		}
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/deviceIO/wsdl")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsNullable=false)]
	public class GetDigitalInputsResponse
	{
		private Ion.Services.Web.OnVif.Common.DigitalInput[] digitalInputsField;

		[System.Xml.Serialization.XmlElementAttribute("DigitalInputs")]
		public Ion.Services.Web.OnVif.Common.DigitalInput[] DigitalInputs {
			get {
				return this.digitalInputsField;
			}
			set {
				this.digitalInputsField = value;
			}
		}
	}
}
