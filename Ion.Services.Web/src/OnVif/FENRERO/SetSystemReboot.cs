using System;
using System.Linq;
using System.Text;
using Ion.Services.Web.Core;
using Ion.Framework.Core;
using Ion.Soap.Common;
using System.Xml.Serialization;
using System.Xml;
using Ion.Services.Web.OnVif.FENRERO.DeviceConnection;

namespace Ion.Services.Web.OnVif.FENRERO
{
	namespace Ion.Services.Web.OnVif.FENRERO.Deadmanswitch
	{
		/// <remarks/>
		[Serializable()]
		[System.ComponentModel.DesignerCategoryAttribute("code")]
		[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
		[System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
		[IonApiMappingRequest( "/services/configuration.ion", "action=setparams&format=text", true )]
		public class SetSystemReboot : OnVifBase, System.Xml.Serialization.IXmlSerializable
		{
			private FutureRebootTime rebootTimeField;

			public override string TranslateRequest()
			{
				var payload = new StringBuilder();

				m_MustSave = true;

				if ( rebootTimeField == null )
				{
					throw new SoapException( SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.ConfigModify, SoapFaultDetail.ConfigModify );
				}

				// -1 = Cancel scheduled reboot
				if ( rebootTimeField.RebootDay < -1 || rebootTimeField.RebootDay > 7 )
				{
					throw new SoapException( SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.ConfigModify, SoapFaultDetail.ConfigModify );
				}

				payload.Append( string.Format( "system.schedulerebootdayoftheweek={0}{1}", rebootTimeField.RebootDay, Environment.NewLine ) );
				payload.Append( string.Format( "system.schedulereboothour={0}{1}", rebootTimeField.RebootHour, Environment.NewLine ) );
				payload.Append( string.Format( "system.schedulerebootminute={0}{1}", rebootTimeField.RebootMinute, Environment.NewLine ) );
				payload.Append( "system.schedulerebootrecuring=" + false.ToString() + Environment.NewLine );

				return GenerateSetParamsPayload( payload.ToString() );
			}

			public override string SerializeFromActionRequest( string ionApiPayload, HttpRequestArgs args )
			{
				if ( !OnVifHelper.GetInstance().ValidateRequestArgs( args ) )
				{
					throw new SoapException( SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.ConfigModify, SoapFaultDetail.ConfigModify );
				}

				var message = @"";

				if ( rebootTimeField.RebootDay == -1 )
				{
					message = @"A scheduled reboot has been cancelled";
				}
				else if ( rebootTimeField.RebootDay > 6 )
				{
					message = string.Format( "A scheduled reboot will occur every day at {0} hour(s) {1} minutes(s)", rebootTimeField.RebootHour, rebootTimeField.RebootMinute );
				}
				else
				{
					// Fetch the day name for the reply
					var dateTimeFormatInfo = new System.Globalization.DateTimeFormatInfo();
					var dayName = dateTimeFormatInfo.GetDayName( (DayOfWeek)rebootTimeField.RebootDay );

					message = string.Format( "A scheduled reboot will occur this next {0} at {1} hour(s) {2} minutes(s)", dayName, rebootTimeField.RebootHour, rebootTimeField.RebootMinute );
				}
				
				return SerializeXmlResponse( new SetSystemRebootResponse { Message = message }, 1024 );
			}

			/// <remarks/>
			public FutureRebootTime RebootTime
			{
				get
				{
					return this.rebootTimeField;
				}
				set
				{
					this.rebootTimeField = value;
				}
			}

			public System.Xml.Schema.XmlSchema GetSchema()
			{
				throw new System.NotImplementedException();
			}

			public void ReadXml( XmlReader reader )
			{
				while ( reader.Read() )
				{
					if ( reader.NodeType == XmlNodeType.Element && reader.LocalName == "RebootTime" )
					{
						RebootTime = new FutureRebootTime();

						this.RebootTime.ReadXml( reader.ReadSubtree() );
					}
				}
			}

			public void WriteXml( System.Xml.XmlWriter writer )
			{
				throw new System.NotImplementedException();
			}
		}

		[Serializable()]
		[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
		[System.ComponentModel.DesignerCategoryAttribute("code")]
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
		[System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
		[IonApiMappingRequest( "/services/configuration.ion", "sel=paramlist&format=noformat&internal=true", false )]
		public class GetSystemReboot : OnVifBase, System.Xml.Serialization.IXmlSerializable
		{
			public override OnVifAccess GetAccessLevel
			{
				get { return OnVifAccess.readmedia; }
			}

			public override string SerializeFromGetRequest( HttpRequestArgs args )
			{
				var reply = new GetSystemRebootResponse();

				var serviceManager = ServiceManager.GetInstance();

				var propertyDescription = ServiceManager.GetInstance().GetPropertyDescription( "system.schedulerebootdayoftheweek" );
				reply.RebootDay = Convert.ToInt32( propertyDescription.Value );

				propertyDescription = ServiceManager.GetInstance().GetPropertyDescription( "system.schedulereboothour" );
				reply.RebootHour = Convert.ToInt32( propertyDescription.Value );

				propertyDescription = ServiceManager.GetInstance().GetPropertyDescription( "system.schedulerebootminute" );
				reply.RebootMinute = Convert.ToInt32( propertyDescription.Value );

				return OnVifService.Serialize( reply );
			}
			public System.Xml.Schema.XmlSchema GetSchema()
			{
				throw new System.NotImplementedException();
			}

			public void ReadXml( XmlReader reader )
			{
			}

			public void WriteXml( System.Xml.XmlWriter writer )
			{
				throw new System.NotImplementedException();
			}
		}

		/// <remarks/>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
		[System.SerializableAttribute()]
		[System.ComponentModel.DesignerCategoryAttribute("code")]
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
		[System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
		public class GetSystemRebootResponse : System.Xml.Serialization.IXmlSerializable
		{
			private int rebootDayField;

			private int rebootHourField;

			private int rebootMinuteField;

			/// <remarks/>
			public int RebootDay
			{
				get
				{
					return this.rebootDayField;
				}
				set
				{
					this.rebootDayField = value;
				}
			}

			/// <remarks/>
			public int RebootHour
			{
				get
				{
					return this.rebootHourField;
				}
				set
				{
					this.rebootHourField = value;
				}
			}

			/// <remarks/>
			public int RebootMinute
			{
				get
				{
					return this.rebootMinuteField;
				}
				set
				{
					this.rebootMinuteField = value;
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
				writer.WriteStartElement( "GetSystemRebootResponse", "http://www.onvif.org/ver10/device/wsdl" );

				writer.WriteElementString( "RebootDay", rebootDayField.ToString() );

				writer.WriteElementString( "RebootHour", rebootHourField.ToString() );

				writer.WriteElementString( "RebootMinute", rebootMinuteField.ToString() );

				writer.WriteEndElement();
			}
		}

	}
}
