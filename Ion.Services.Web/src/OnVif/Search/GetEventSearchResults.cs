namespace Ion.Services.Web.OnVif.Search
{
    using System.CodeDom.Compiler;
    using TraceLevel = Ion.Framework.Logging.TraceLevel;
    using DateTime = System.DateTime;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Xml;
    using System.Xml.Schema;
    using Ion.Framework.Logging;
    using Ion.Framework;
	using Ion.Soap.Common;
	using Ion.Services;
	using System.Threading;
	using Ion.Services.Web.Core;
	using Ion.Services.Web.OnVif.Common;

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/search/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", IsNullable=false)]
	[IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&params=system.datetime", false)]
    public class GetEventSearchResults : OnVifBase, IXmlSerializable {
        private string searchTokenField;
        private int minResultsField;
        private bool minResultsFieldSpecified;
        private int maxResultsField;
        private bool maxResultsFieldSpecified;
        private string waitTimeField;
		private SearchSession m_SearchSession;

        public override String SerializeFromGetRequest(HttpRequestArgs args)
        {
			ILogger logger = IonLogger.GetInstance ();

			logger.Log (TraceModule.MODULEID_WEBSERVER_ONVIF, TraceLevel.TRACE_5, "GetEventSearchResults...");

			if (String.IsNullOrEmpty (searchTokenField)) {
				throw new Ion.Soap.Common.SoapException ("GetEventSearchResults",
					SoapErrorCode.Receiver, 
					SoapErrorSubCode.Unknown, 
					SoapErrorSubSubCode.SettingsInvalid, 
					SoapFaultDetail.InvalidToken);
			}

			m_SearchSession = OnVifHelper.GetRecordingInstance ().GetSearchSession (searchTokenField);

            if (m_SearchSession == null) {
				throw new Ion.Soap.Common.SoapException ("GetEventSearchResults",
					SoapErrorCode.Receiver, 
					SoapErrorSubCode.Unknown, 
					SoapErrorSubSubCode.SettingsInvalid, 
					SoapFaultDetail.InvalidToken);
			}

			if (DateTime.UtcNow > m_SearchSession.Timeout) {
				OnVifHelper.GetRecordingInstance ().RemoveSearchSession (m_SearchSession.Token);
				throw new Ion.Soap.Common.SoapException ("GetEventSearchResults",
					SoapErrorCode.Receiver, 
					SoapErrorSubCode.Unknown, 
					SoapErrorSubSubCode.SettingsInvalid, 
					SoapFaultDetail.InvalidToken);
			}
			
			GetEventSearchResultsResponse response = new GetEventSearchResultsResponse();
			response.ResultList = new FindEventResultList ();

			if (!this.MinResultsSpecified) {
				this.MinResults = 0;
			}

			if (!this.MaxResultsSpecified) {
				this.MaxResults = Int32.MaxValue;
			} 

			TimeSpan t = new TimeSpan (0, 0, 0);

			if (!String.IsNullOrEmpty (waitTimeField)) {
				t = XmlConvert.ToTimeSpan (waitTimeField);
				t = t.Subtract (new TimeSpan (0, 0, 0, 1));
			}

			DateTime start = DateTime.UtcNow;

			List<FindEventResult> resultList = new List<FindEventResult> ();
			SearchState stateList = SearchState.Unknown;

			while(true) {
				stateList = OnVifHelper.GetRecordingInstance ().GetNextEvent (m_SearchSession.Token, MaxResults, resultList);

				logger.Log (TraceModule.MODULEID_WEBSERVER_ONVIF, TraceLevel.TRACE_5, 
							String.Format("GetEventSearchResults - Retrieving {0} elements on a max: {1} and state is {2}. Timeout is {3} sec. and current duration is: {4}",
								resultList.Count, 
								MaxResults,
								stateList,
								t.TotalSeconds,
								DateTime.UtcNow.Subtract(start)
								)
							);

				((SearchEventSession) m_SearchSession).SearchHistory.Add (((SearchEventSession) m_SearchSession).Clone () as SearchEventSession);

				if (stateList == SearchState.Completed ||
					stateList == SearchState.Unknown) {
					break;
				}

				if(DateTime.UtcNow.Subtract(start) >= t ||
					resultList.Count >= MaxResults ||
					resultList.Count >= m_SearchSession.MaxMatches) {
					break;
				}

				Thread.Sleep (500);
			}

			if (BoardInfoWrapper.GetBoardType(BoardInfoBoard.Local) != BoardInfoBoardType.CM40) {
				if (m_HttpContext.Request.Uri.Host == "127.0.0.1" || 
					String.Compare(m_HttpContext.Request.Uri.Host, "localhost", true) == 0) {
					if (resultList.Count > 0) {
						string token = resultList [0].RecordingToken.Substring(0, resultList [0].RecordingToken.LastIndexOf(":"));

						foreach (FindEventResult f in resultList) {
							f.RecordingToken = token;
						}
					}
				}
			}

			if (resultList.Count == 0) {
				logger.Log (TraceModule.MODULEID_WEBSERVER_ONVIF, TraceLevel.TRACE_5, 
					String.Format ("GetEventSearchResults completed with no results."));
			}


			response.ResultList.Result = resultList.ToArray();
			response.ResultList.SearchState = stateList;

			if (stateList != SearchState.Completed &&
				stateList != SearchState.Unknown) {
				m_SearchSession.Timeout = m_SearchSession.Timeout.Add (m_SearchSession.KeepAlive);
			}

			logger.Log (TraceModule.MODULEID_WEBSERVER_ONVIF, TraceLevel.TRACE_5, 
				String.Format("GetEventSearchResults completed - Retrieve {0} elements on a max: {1} and state is {2}",
					resultList.Count, 
					MaxResults,
					stateList
				)
			);

			return OnVifService.Serialize (response);
        }

        /// <remarks/>
        public string SearchToken {
            get {
                return this.searchTokenField;
            }
            set {
                this.searchTokenField = value;
            }
        }

        /// <remarks/>
        public int MinResults {
            get {
                return this.minResultsField;
            }
            set {
                this.minResultsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MinResultsSpecified {
            get {
                return this.minResultsFieldSpecified;
            }
            set {
                this.minResultsFieldSpecified = value;
            }
        }

        /// <remarks/>
        public int MaxResults {
            get {
                return this.maxResultsField;
            }
            set {
                this.maxResultsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxResultsSpecified {
            get {
                return this.maxResultsFieldSpecified;
            }
            set {
                this.maxResultsFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="duration")]
        public string WaitTime {
            get {
                return this.waitTimeField;
            }
            set {
                this.waitTimeField = value;
            }
        }

		public XmlSchema GetSchema()
		{
			throw new NotSupportedException();
		}

		
		public void ReadXml(XmlReader reader)
		{
			while (reader.Read())
			{
				if (reader.NodeType != XmlNodeType.Element)
				{
					continue;
				}

				if (reader.LocalName == "SearchToken")
				{
					this.searchTokenField = reader.ReadString();
				}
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
				{
					this.waitTimeField = reader.ReadString();
				}
			}
		}


		public void WriteXml(XmlWriter writer)
		{
			throw new NotSupportedException();
		}
    }
}
