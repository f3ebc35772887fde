using Zenlerex.Framework;
using Zenlerex.Framework.Core;
using Zenlerex.Framework.Service;
using Zenlerex.Services.Web.Core;
using Zenlerex.Services.Web.OnVif.Common;
using Zenlerex.Soap.Common;
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Zenlerex.Services.Web.OnVif.Device
{
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
	public class GetDynamicDNSResponse
	{

		private DynamicDNSInformation dynamicDNSInformationField;

		/// <remarks/>
		public DynamicDNSInformation DynamicDNSInformation
		{
			get
			{
				return this.dynamicDNSInformationField;
			}
			set
			{
				this.dynamicDNSInformationField = value;
			}
		}
	}

}
