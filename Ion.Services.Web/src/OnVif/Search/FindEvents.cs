using System;
using System.Xml.Serialization;
using Ion.Soap.Common;
using Ion.Services.Web.OnVif.Common;
using Ion.Services.Web.Core;

namespace Ion.Services.Web.OnVif.Search
{
	///<remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/search/wsdl")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", IsNullable=false)]
	[IonApiMappingRequest("/services/configuration.ion", "action=setparams&format=text", false)]
	public class FindEvents : OnVifBase
	{
		public override string TranslateRequest()
		{
			//We won't send anything back to the NAS configuration API since this service doesn't intent to save anything in the system.
			//We need to mock this command in case the ONVIF authentification is valid resulted in returning a valid search token
			//the the client application.
			m_MustSave = false;
			return GenerateSetParamsPayload(string.Empty);
		}

		public override string SerializeFromActionRequest(string ionApiPayload, HttpRequestArgs args)
		{
			FindEventsResponse response = new FindEventsResponse();

			SearchEventSession session = OnVifHelper.GetRecordingInstance().CreateSearchSession(
				scopeField,
				this.maxMatchesFieldSpecified ? this.maxMatchesField : Int32.MaxValue,
				this.keepAliveTimeField,
				SearchSessionType.Event) as SearchEventSession;

			if (session == null)
			{
				throw new Soap.Common.SoapException(
					"FindEvents",
					SoapErrorCode.Receiver,
					SoapErrorSubCode.Action,
					SoapErrorSubSubCode.ResourceUnknownFault,
					SoapFaultDetail.ResourceProblem);
			}

			session.StartPoint = this.startPointField;
			session.EndPoint = DateTime.MaxValue;

			if (this.endPointFieldSpecified)
				session.EndPoint = this.endPointField;

			session.IncludeStartState = this.includeStartStateField;
			session.Filter = searchFilterField;

			response.SearchToken = session.Token;

			return SerializeXmlResponse(response, 1024);
		}

		#region Generated Code

		private System.DateTime startPointField;

		private System.DateTime endPointField;

		private bool endPointFieldSpecified;

		private SearchScope scopeField;

		private EventFilter searchFilterField;

		private bool includeStartStateField;

		private int maxMatchesField;

		private bool maxMatchesFieldSpecified;

		private string keepAliveTimeField;
				
		///<remarks/>
		public System.DateTime StartPoint
		{
			get
			{
				return this.startPointField;
			}
			set
			{
				this.startPointField = value;
			}
		}
        
        ///<remarks/>
		public System.DateTime EndPoint
		{
			get
			{
				return this.endPointField;
			}
			set
			{
				this.endPointField = value;
			}
		}
        
        ///<remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool EndPointSpecified
		{
			get
			{
				return this.endPointFieldSpecified;
			}
			set
			{
				this.endPointFieldSpecified = value;
			}
		}
        
        ///<remarks/>
		public SearchScope Scope
		{
			get
			{
				return this.scopeField;
			}
			set
			{
				this.scopeField = value;
			}
		}
        
        ///<remarks/>
		public EventFilter SearchFilter
		{
			get
			{
				return this.searchFilterField;
			}
			set
			{
				this.searchFilterField = value;
			}
		}
        
        ///<remarks/>
		public bool IncludeStartState
		{
			get
			{
				return this.includeStartStateField;
			}
			set
			{
				this.includeStartStateField = value;
			}
		}
        
        ///<remarks/>
		public int MaxMatches
		{
			get
			{
				return this.maxMatchesField;
			}
			set
			{
				this.maxMatchesField = value;
			}
		}
        
        ///<remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool MaxMatchesSpecified
		{
			get
			{
				return this.maxMatchesFieldSpecified;
			}
			set
			{
				this.maxMatchesFieldSpecified = value;
			}
		}
        
        ///<remarks/>
		[System.Xml.Serialization.XmlElementAttribute(DataType="duration")]
		public string KeepAliveTime
		{
			get
			{
				return this.keepAliveTimeField;
			}
			set
			{
				this.keepAliveTimeField = value;
			}
		}
		#endregion Generated Code
	}

	///<remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/search/wsdl")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", IsNullable=false)]
	public class FindEventsResponse : System.Xml.Serialization.IXmlSerializable
	{
		#region Generated Code

		private string searchTokenField;

		///<remarks/>
		public string SearchToken
		{
			get
			{
				return this.searchTokenField;
			}
			set
			{
				this.searchTokenField = value;
			}
		}
        
		#endregion

		#region IXmlSerializable Members

		public System.Xml.Schema.XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(System.Xml.XmlReader reader)
		{
			throw new NotSupportedException();
		}

		public void WriteXml(System.Xml.XmlWriter writer)
		{
			writer.WriteStartElement("FindEventsResponse", "http://www.onvif.org/ver10/search/wsdl");
			writer.WriteElementString("SearchToken", searchTokenField);

			writer.WriteEndElement();
		}

		#endregion
	}
}
