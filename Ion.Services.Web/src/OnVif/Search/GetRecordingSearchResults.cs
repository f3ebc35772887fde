using System;
using System.Xml.Serialization;
using System.Xml;
using Ion.Services.Web.Core;
using Ion.Services.Web.OnVif.Common;
using Ion.Soap.Common;
using System.Collections.Generic;
using Ion.Framework.Logging;
using System.Threading;

namespace Ion.Services.Web.OnVif.Search
{
	///<remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/search/wsdl")]
	[XmlRootAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", IsNullable=false)]
	[IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&params=system.datetime", false)]
	public class GetRecordingSearchResults : OnVifBase, System.Xml.Serialization.IXmlSerializable
	{
		public override string SerializeFromGetRequest(HttpRequestArgs args)
		{
			ILogger logger = Framework.Logging.IonLogger.GetInstance();
			logger.Log(TraceModule.TRACE_IONVIF, TraceLevel.TRACE_INFO, "GetRecordingSearchResults...");
            
			if (String.IsNullOrEmpty(this.searchTokenField))
				throw new Soap.Common.SoapException(
					"GetRecordingSearchResults",
                    Soap.Common.SoapErrorCode.Sender,
					Soap.Common.SoapErrorSubCode.InvalidArgVal,
					Soap.Common.SoapErrorSubSubCode.InvalidToken,
					Soap.Common.SoapFaultDetail.InvalidToken);

			//verify that the search session is alive
			m_SearchSession = OnVifHelper.GetRecordingInstance().GetSearchSession(this.searchTokenField);
			if (m_SearchSession == null)
				throw new Soap.Common.SoapException(
					"GetRecordingSearchResults",
                    Soap.Common.SoapErrorCode.Sender,
					Soap.Common.SoapErrorSubCode.InvalidArgVal,
					Soap.Common.SoapErrorSubSubCode.InvalidToken,
					Soap.Common.SoapFaultDetail.InvalidToken);
			
			if (DateTime.UtcNow > m_SearchSession.Timeout)
			{
				OnVifHelper.GetRecordingInstance().RemoveSearchSession(m_SearchSession.Token);

				throw new Soap.Common.SoapException(
					"GetRecordingSearchResults",
                    Soap.Common.SoapErrorCode.Sender,
					Soap.Common.SoapErrorSubCode.InvalidArgVal,
					Soap.Common.SoapErrorSubSubCode.InvalidToken,
					Soap.Common.SoapFaultDetail.InvalidToken);
			}

			GetRecordingSearchResultsResponse response = new GetRecordingSearchResultsResponse();
			response.ResultList = new FindRecordingResultList();

			if(!this.minResultsFieldSpecified)
				this.minResultsField = 0;

			if (!this.maxResultsFieldSpecified)
				this.maxResultsField = Int32.MaxValue;

			TimeSpan waitTimeout = new TimeSpan(0, 0, 0);
			//The Mimimum parameter must not be considered. The server should stay busy and return as soon as possible the maximum requested.
			if (!string.IsNullOrEmpty(waitTimeField))
			{
				//the format is xs:duration
				waitTimeout = XmlConvert.ToTimeSpan(waitTimeField);

				//deduce 1s time before the method time out. Fault message must be returned within a speific response timeout the honor this time.
				waitTimeout = waitTimeout.Subtract(new TimeSpan(0, 0, 0, 1, 0));
			}

			List<RecordingInformation> informations = new List<RecordingInformation>();

			DateTime currentTime = DateTime.UtcNow;

			SearchState state = SearchState.Unknown;
			do
			{
				state = OnVifHelper.GetRecordingInstance().GetNextRecordingInformation(m_SearchSession.Token, maxResultsField, informations);

				//Increment the timeout at every call since you may query this endpoint repeatedly if the first invocation haven't reach 
				//the enough required amount of event to fill the minResultField or simply are not able to retrieve all events within a 
				//response time which may be quite short.
				m_SearchSession.Timeout = m_SearchSession.Timeout.Add(m_SearchSession.KeepAlive);
				logger.Log(TraceModule.TRACE_IONVIF, TraceLevel.TRACE_INFO, string.Format("GetRecordingSearchResults - Retrieve {0} elements on a max: {1} and state is {2}. Timeout is {3} sec. and current duration is: {4}",
					informations.Count, maxResultsField, state, waitTimeout.TotalSeconds, DateTime.UtcNow.Subtract(currentTime)));
				
				if (state == SearchState.Completed || state == SearchState.Unknown)
					break;
				
				if (DateTime.UtcNow.Subtract(currentTime) >= waitTimeout)
					break;

				if (informations.Count >= maxResultsField || informations.Count >= m_SearchSession.MaxMatches)
					break;

				Thread.Sleep(500);
				
			} while (true);
			
			logger.Log(TraceModule.TRACE_IONVIF, TraceLevel.TRACE_INFO, string.Format("GetRecordingSearchResults completed - Retrieve {0} elements on a max: {1} and state is {2}",
				informations.Count, maxResultsField, state));
			
			response.ResultList.RecordingInformation = informations.ToArray();
			response.ResultList.SearchState = state;

			return OnVifService.Serialize(response);
		}

		#region Generated Code

		private string searchTokenField;

		private int minResultsField;

		private bool minResultsFieldSpecified;

		private int maxResultsField;

		private bool maxResultsFieldSpecified;

		private string waitTimeField;

		private SearchSession m_SearchSession;
		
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
        
        ///<remarks/>
		public int MinResults
		{
			get
			{
				return this.minResultsField;
			}
			set
			{
				this.minResultsField = value;
			}
		}
        
        ///<remarks/>
		[XmlIgnoreAttribute()]
		public bool MinResultsSpecified
		{
			get
			{
				return this.minResultsFieldSpecified;
			}
			set
			{
				this.minResultsFieldSpecified = value;
			}
		}
        
        ///<remarks/>
		public int MaxResults
		{
			get
			{
				return this.maxResultsField;
			}
			set
			{
				this.maxResultsField = value;
			}
		}
        
        ///<remarks/>
		[XmlIgnoreAttribute()]
		public bool MaxResultsSpecified
		{
			get
			{
				return this.maxResultsFieldSpecified;
			}
			set
			{
				this.maxResultsFieldSpecified = value;
			}
		}
        
        ///<remarks/>
		[XmlElementAttribute(DataType="duration")]
		public string WaitTime
		{
			get
			{
				return this.waitTimeField;
			}
			set
			{
				this.waitTimeField = value;
			}
		}

		public System.Xml.Schema.XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			while (reader.Read())
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					if (reader.LocalName == "SearchToken")
						this.searchTokenField = reader.ReadString();
					else if (reader.LocalName == "MinResults")
					{
						this.minResultsField = Convert.ToInt32(reader.ReadString());
						this.minResultsFieldSpecified = true;
					}
					else if (reader.LocalName == "MaxResults")
					{
						this.maxResultsField = Convert.ToInt32(reader.ReadString());
						this.maxResultsFieldSpecified = true;
					}
					else if (reader.LocalName == "WaitTime")
						this.waitTimeField = reader.ReadString();
				}
			}
		}

		public void WriteXml(XmlWriter writer)
		{
			throw new NotSupportedException();
		}

		#endregion Generated Code
	}

    ///<remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/search/wsdl")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", IsNullable=false)]
	public class GetRecordingSearchResultsResponse
	{
		private FindRecordingResultList resultListField;
		
		///<remarks/>
		public FindRecordingResultList ResultList
		{
			get
			{
				return this.resultListField;
			}
			set
			{
				this.resultListField = value;
			}
		}
	}
}
