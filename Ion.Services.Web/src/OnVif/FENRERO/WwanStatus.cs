using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.FENRERO
{
	namespace Ion.Services.Web.OnVif.FENRERO.DeviceConnection
	{
		/// <remarks/>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
		[System.SerializableAttribute()]
		[System.ComponentModel.DesignerCategoryAttribute("code")]
		[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://fenrero.com/ver10/deviceconnectionstatus/wsdl")]
		public class WwanStatus : System.Xml.Serialization.IXmlSerializable
		{
			private bool connectedField;

			private SignalStrength signalStrengthField;

			private bool signalStrengthFieldSpecified;

			private MobileNetworkType networkTypeField;

			private bool networkTypeFieldSpecified;

			private string carrierNameField;

			/// <remarks/>
			[System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
			public bool Connected
			{
				get
				{
					return this.connectedField;
				}
				set
				{
					this.connectedField = value;
				}
			}

			/// <remarks/>
			[System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
			public SignalStrength SignalStrength
			{
				get
				{
					return this.signalStrengthField;
				}
				set
				{
					this.signalStrengthField = value;
				}
			}

			/// <remarks/>
			[System.Xml.Serialization.XmlIgnoreAttribute()]
			public bool SignalStrengthSpecified
			{
				get
				{
					return this.signalStrengthFieldSpecified;
				}
				set
				{
					this.signalStrengthFieldSpecified = value;
				}
			}

			/// <remarks/>
			[System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
			public MobileNetworkType NetworkType
			{
				get
				{
					return this.networkTypeField;
				}
				set
				{
					this.networkTypeField = value;
				}
			}

			/// <remarks/>
			[System.Xml.Serialization.XmlIgnoreAttribute()]
			public bool NetworkTypeSpecified
			{
				get
				{
					return this.networkTypeFieldSpecified;
				}
				set
				{
					this.networkTypeFieldSpecified = value;
				}
			}

			/// <remarks/>
			[System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
			public string CarrierName
			{
				get
				{
					return this.carrierNameField;
				}
				set
				{
					this.carrierNameField = value;
				}
			}

			public System.Xml.Schema.XmlSchema GetSchema()
			{
				throw new System.NotImplementedException();
			}

			public void ReadXml(System.Xml.XmlReader reader)
			{
				throw new System.NotImplementedException();
			}

			public void WriteXml(System.Xml.XmlWriter writer)
			{
				writer.WriteStartElement( "Status", "http://fenrero.com/ver10/deviceconnectionstatus/wsdl" );

				writer.WriteElementString( "Connected", this.connectedField ? "true" : "false" );

				if ( this.signalStrengthFieldSpecified )
				{
					writer.WriteElementString( "SignalStrength", this.signalStrengthField.ToString() );
				}
				if ( this.networkTypeFieldSpecified )
				{
					writer.WriteElementString( "NetworkType", this.networkTypeField.ToString() );
				}

				writer.WriteElementString( "CarrierName", this.carrierNameField );

				writer.WriteEndElement();
			}
		}

	}
}
