namespace Ion.Services.Web.OnVif.Search {
    using Ion.Framework;
    using Ion.Framework.Helpers;
    using Ion.Services.Web.Core;
    using Ion.Services.Web.OnVif.Common;
    using Ion.Soap.Common;
    using System;
    using System.Xml;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/search/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", IsNullable=false)]
    [IonApiMappingRequest("/services/configuration.ion", "action=setparams&format=text", false)]
    public class EndSearch : OnVifBase, System.Xml.Serialization.IXmlSerializable {
        
        private string searchTokenField;

        private SearchSession m_SearchSession;


        public override string TranslateRequest()
        {
            // SearchToken must be specified
            if(string.IsNullOrEmpty(this.searchTokenField))
            {
                throw new SoapException("EndSearch",
                                        SoapErrorCode.Sender,
                                        SoapErrorSubCode.InvalidArgVal,
                                        SoapErrorSubSubCode.NoEntity,
                                        SoapFaultDetail.InvalidToken);
            }

            // Token must be valid
            m_SearchSession = OnVifHelper.GetRecordingInstance().GetSearchSession(this.searchTokenField);
            if(m_SearchSession == null)
            {
                throw new SoapException("EndSearch",
                                        SoapErrorCode.Sender,
                                        SoapErrorSubCode.InvalidArgVal,
                                        SoapErrorSubSubCode.NoEntity,
                                        SoapFaultDetail.InvalidToken);
            }

            m_MustSave = false;
            return GenerateSetParamsPayload(string.Empty);
        }


        public override string SerializeFromActionRequest(string ionApiPayload, HttpRequestArgs args)
        {
            // Remove search session
            OnVifHelper.GetRecordingInstance().RemoveSearchSession(this.searchTokenField);

            return OnVifService.Serialize(new EndSearchResponse() { Endpoint = m_SearchSession.LastSearchDateTime });
        }

        public string SearchToken {
            get { return this.searchTokenField; }
            set { this.searchTokenField = value; }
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
                }
            }
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            throw new System.NotImplementedException();
        }
    }
}
