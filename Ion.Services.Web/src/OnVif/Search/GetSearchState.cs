namespace Ion.Services.Web.OnVif.Search {
    using Ion.Framework;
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
    public class GetSearchState : OnVifBase, System.Xml.Serialization.IXmlSerializable {

        private string searchTokenField;


        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            // SearchToken must be specified
            if(string.IsNullOrEmpty(this.searchTokenField))
            {
                throw new SoapException("GetSearchState",
                                      SoapErrorCode.Sender,
                                      SoapErrorSubCode.InvalidArgVal,
                                      SoapErrorSubSubCode.NoEntity,
                                      SoapFaultDetail.InvalidToken);
            }

            // Token must be valid
            SearchSession session = OnVifHelper.GetRecordingInstance().GetSearchSession(this.searchTokenField);
            if(session == null)
            {
                throw new SoapException("GetSearchState",
                                      SoapErrorCode.Sender,
                                      SoapErrorSubCode.InvalidArgVal,
                                      SoapErrorSubSubCode.NoEntity,
                                      SoapFaultDetail.InvalidToken);
            }

            GetSearchStateResponse response = new GetSearchStateResponse() { State = session.State };
            return OnVifService.Serialize(response);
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
