namespace Ion.Services.Web.OnVif.Search {
    using Ion.Services.Web.Core;
    using DateTime = System.DateTime;
    using Ion.Services.Web.OnVif.Common;
    using Ion.Soap.Common;
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/search/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", IsNullable=false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&params=system.datetime", false)]
    public class GetMetadataSearchResults : OnVifBase, System.Xml.Serialization.IXmlSerializable {
        
        private string searchTokenField;
        
        private int minResultsField;
        
        private bool minResultsFieldSpecified;
        
        private int maxResultsField;
        
        private bool maxResultsFieldSpecified;
        
        private string waitTimeField;

        private SearchSession m_SearchSession;


        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            // SearchToken must be specified
            if(string.IsNullOrEmpty(this.searchTokenField))
            {
                throw new SoapException("GetMetadataSearchResults",
                                      SoapErrorCode.Sender,
                                      SoapErrorSubCode.InvalidArgVal,
                                      SoapErrorSubSubCode.NoEntity,
                                      SoapFaultDetail.InvalidToken);
            }

            // Token must be valid
            m_SearchSession = OnVifHelper.GetRecordingInstance().GetSearchSession(this.searchTokenField);
            if(m_SearchSession == null)
            {
                throw new SoapException("GetMetadataSearchResults",
                                      SoapErrorCode.Sender,
                                      SoapErrorSubCode.InvalidArgVal,
                                      SoapErrorSubSubCode.NoEntity,
                                      SoapFaultDetail.InvalidToken);
            }

            // Check timeout
            if(DateTime.UtcNow > m_SearchSession.Timeout)
            {
                // Remove session
                OnVifHelper.GetRecordingInstance().RemoveSearchSession(m_SearchSession.Token);

                // Throw invalid token
                throw new SoapException("GetMetadataSearchResults",
                                      SoapErrorCode.Sender,
                                      SoapErrorSubCode.InvalidArgVal,
                                      SoapErrorSubSubCode.NoEntity,
                                      SoapFaultDetail.InvalidToken);
            }

            // Compile response
            GetMetadataSearchResultsResponse response = new GetMetadataSearchResultsResponse();
            response.ResultList = new FindMetadataResultList();

            // Corner cases
            if (MinResultsSpecified == false)
                minResultsField = 0;

            if (MaxResultsSpecified == false)
                maxResultsField = Int32.MaxValue;

            // Compute WaitTime offset
            TimeSpan waitTime = new TimeSpan(0, 0, 0);
            if (string.IsNullOrEmpty(this.waitTimeField) == false)
            {
                waitTime = XmlConvert.ToTimeSpan(this.waitTimeField);
                waitTime = waitTime.Subtract(new TimeSpan(0, 0, 0, 1, 0));
            }

            // Compute the number of metadata to populate
            List<FindMetadataResult> resultList = new List<FindMetadataResult>();
            DateTime waitTimeStart = DateTime.UtcNow;
            SearchState retState = SearchState.Unknown;

            while(true)
            {
                // Get search state
                retState = OnVifHelper.GetRecordingInstance().GetNextMetadata(m_SearchSession.Token, MaxResults, resultList);

                // Adjust the search timeout
                m_SearchSession.Timeout = m_SearchSession.Timeout.Add(m_SearchSession.KeepAlive);

                // Break if search completed or unknown
                if((retState == SearchState.Completed) || (retState == SearchState.Unknown))
                    break;

                // Break if waitTime exceeded
                if(retState == SearchState.Searching)
                {
                    if(DateTime.UtcNow.Subtract(waitTimeStart) >= waitTime)
                        break;
                }

                Thread.Sleep(500);
            }

            response.ResultList.Result = resultList.ToArray();
            response.ResultList.SearchState = retState;

            return OnVifService.Serialize(response);
        }


        public string SearchToken {
            get { return this.searchTokenField; }
            set { this.searchTokenField = value; }
        }

        /// <remarks/>
        public int MinResults {
            get { return this.minResultsField; }
            set { this.minResultsField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MinResultsSpecified {
            get { return this.minResultsFieldSpecified; }
            set { this.minResultsFieldSpecified = value; }
        }

        /// <remarks/>
        public int MaxResults {
            get { return this.maxResultsField; }
            set { this.maxResultsField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxResultsSpecified {
            get { return this.maxResultsFieldSpecified; }
            set { this.maxResultsFieldSpecified = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="duration")]
        public string WaitTime {
            get { return this.waitTimeField; }
            set { this.waitTimeField = value; }
        }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            throw new System.NotImplementedException();
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            while(reader.Read())
            {
                if(reader.NodeType == XmlNodeType.Element)
                {
                    if(reader.LocalName == "SearchToken")
                        this.searchTokenField = reader.ReadString();
                    else if(reader.LocalName == "MinResults")
                    {
                        this.minResultsField = Convert.ToInt32(reader.ReadString());
                        this.minResultsFieldSpecified = true;
                    }
                    else if(reader.LocalName == "MinResultsSpecified")
                        this.minResultsFieldSpecified = Convert.ToBoolean(reader.ReadString());
                    else if(reader.LocalName == "MaxResults")
                    {
                        this.maxResultsField = Convert.ToInt32(reader.ReadString());
                        this.maxResultsFieldSpecified = true;
                    }
                    else if(reader.LocalName == "MaxResultsSpecified")
                        this.maxResultsFieldSpecified = Convert.ToBoolean(reader.ReadString());
                    else if(reader.LocalName == "WaitTime")
                        this.waitTimeField = reader.ReadString();
                }
            }
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            throw new System.NotImplementedException();
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/search/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", IsNullable=false)]
    public class GetMetadataSearchResultsResponse {
        
        private FindMetadataResultList resultListField;
        
        /// <remarks/>
        public FindMetadataResultList ResultList {
            get {
                return this.resultListField;
            }
            set {
                this.resultListField = value;
            }
        }
    }
}
