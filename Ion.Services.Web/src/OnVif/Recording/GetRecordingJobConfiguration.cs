using System;
using System.Xml.Serialization;
using Ion.Services.Core.Common;
using Ion.Services.Core;
using Ion.Services.Media.Common;
using Ion.Services.Media;
using Ion.Framework;
using System.Xml.Schema;
using System.Xml;
using Ion.Soap.Common;
using Ion.Services.Web.OnVif.Common;
using Ion.Services.Web.Core;

namespace Ion.Services.Web.OnVif.Recording
{
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/recording/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true", false)]
    public class GetRecordingJobConfiguration : OnVifBase, IXmlSerializable
    {

        private string jobTokenField;

        public override OnVifAccess GetAccessLevel
        {
            get
            {
                return OnVifAccess.readmedia;
            }
        }


        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            GetRecordingJobConfigurationResponse response = new GetRecordingJobConfigurationResponse();

            OnVifHelper.GetRecordingInstance().UpdateRecordingJobConfiguration(this.jobTokenField);
            response.JobConfiguration = OnVifHelper.GetRecordingInstance().GetRecordingJobConfiguration(this.jobTokenField);
            if (response.JobConfiguration == null)
            {
                throw new SoapException(SoapErrorCode.Receiver, SoapErrorSubCode.Action,
                    SoapErrorSubSubCode.NoConfig,
                    SoapFaultDetail.NoConfig);
            }                       

            return OnVifService.Serialize(response); 
        }

        public string JobToken
        {
            get
            {
                return this.jobTokenField;
            }
            set
            {
                this.jobTokenField = value;
            }
        }

        public XmlSchema GetSchema()
        {
            throw new NotImplementedException();
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "JobToken") this.jobTokenField = reader.ReadString();
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            throw new NotImplementedException();
        }
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/recording/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.onvif.org/ver10/recording/wsdl", IsNullable = false)]
    public class GetRecordingJobConfigurationResponse
    {

        private RecordingJobConfiguration jobConfigurationField;

        public RecordingJobConfiguration JobConfiguration
        {
            get
            {
                return this.jobConfigurationField;
            }
            set
            {
                this.jobConfigurationField = value;
            }
        }
    }
}
