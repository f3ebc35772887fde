using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Schema;
using Ion.Services.Web.Core;
using Ion.Soap.Common;

namespace Ion.Services.Web.OnVif.Device
{
	[IonApiMappingRequest("/services/configuration.ion", "action=setparams&format=text", true)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
	public class SetHostname : OnVifBase, System.Xml.Serialization.IXmlSerializable
    {
		private string nameField;

		public override OnVifAccess GetAccessLevel
		{
			get
			{
				return OnVifAccess.writesystem;
			}
		}
		public override string TranslateRequest()
		{
			StringBuilder builder = new StringBuilder();

			m_MustSave = true;
			if (!String.IsNullOrEmpty(nameField))
			{
				if (!Regex.IsMatch(nameField, @"^(([a-zA-Z0-9]|[a-zA-Z0-9][a-zA-Z0-9\-]*[a-zA-Z0-9])\.)*([A-Za-z0-9]|[A-Za-z0-9][A-Za-z0-9\-]*[A-Za-z0-9])$"))
						throw new SoapException(
							SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.InvalidHostname, SoapFaultDetail.InvalidHostname);

				builder.AppendFormat("{0}={1}{2}", "system.hostname", nameField, Environment.NewLine);
			}

			return GenerateSetParamsPayload(builder.ToString(), true);
		}

		public override string SerializeFromActionRequest(string ionApiPayload, HttpRequestArgs args)
		{
			HttpComponent systemComponent = args.GetHttpComponent("system");
			if (systemComponent != null)
			{
				HttpAttribute hostname = systemComponent.GetAttribute("hostname");
				if (hostname != null && hostname.PropertyDescription != null)
				{
					if (hostname.PropertyDescription.Status != Ion.Framework.AttributeStatus.ok &&
						hostname.PropertyDescription.Status != Ion.Framework.AttributeStatus.unknown &&
						hostname.PropertyDescription.Status != Ion.Framework.AttributeStatus.nochange)
							throw new SoapException(
								SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.InvalidHostname, SoapFaultDetail.InvalidHostname);
				}
			}
			OnVifHelper.GetInstance().ResetCachedOnVifResponse(OnVifCommands.GetHostname);
			return SerializeXmlResponse(new SetHostnameResponse(), 1024);
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
		public string Name
		{
			get
			{
				return this.nameField;
			}
			set
			{
				this.nameField = value;
			}
		}

		public XmlSchema GetSchema()
		{
			throw new NotImplementedException();
		}

		public void ReadXml(XmlReader reader)
		{
			while (reader.Read())
			{
				if (reader.NodeType == XmlNodeType.Element &&
					reader.LocalName == "Name")
					nameField = reader.ReadString();
			}
		}

		public void WriteXml(XmlWriter writer)
		{
			throw new NotImplementedException();
		}
	}
}
