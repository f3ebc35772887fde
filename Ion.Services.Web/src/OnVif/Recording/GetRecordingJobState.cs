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
    public class GetRecordingJobState : OnVifBase, IXmlSerializable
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
            GetRecordingJobStateResponse response = new GetRecordingJobStateResponse();
            OnVifHelper.GetRecordingInstance().UpdateRecordingJobConfiguration(this.jobTokenField);

            var configuration = OnVifHelper.GetRecordingInstance().GetRecordingJobConfiguration(this.jobTokenField);
            if (configuration == null)
            {
                throw new SoapException(SoapErrorCode.Receiver, SoapErrorSubCode.Action,
                    SoapErrorSubSubCode.NoConfig,
                    SoapFaultDetail.NoConfig);
            }
            response.State = OnVifHelper.GetRecordingInstance().GetRecordingJobStateInformation(this.jobTokenField);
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

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            throw new NotImplementedException();
        }
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/recording/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.onvif.org/ver10/recording/wsdl", IsNullable = false)]
    public class GetRecordingJobStateResponse : IXmlSerializable
    {

        private RecordingJobStateInformation stateField;

        public RecordingJobStateInformation State
        {
            get
            {
                return this.stateField;
            }
            set
            {
                this.stateField = value;
            }
        }

        public XmlSchema GetSchema()
        {
            throw new NotImplementedException();
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteStartElement("GetRecordingJobStateResponse", "http://www.onvif.org/ver10/recording/wsdl");
            writer.WriteStartElement("tt", "State", CommonNamespaces.OnVifRecordingNamespace);

            writer.WriteElementString("tt", "RecordingToken", CommonNamespaces.OnVifSchemaNamespace, this.stateField.RecordingToken);
            writer.WriteElementString("tt", "State", CommonNamespaces.OnVifSchemaNamespace, this.stateField.State);

            writer.WriteStartElement("tt", "Sources", CommonNamespaces.OnVifSchemaNamespace);
            if (this.stateField.Sources != null)
            {
                foreach (var source in this.stateField.Sources)
                {
                    source.WriteXml(writer);
                }
            }
            writer.WriteEndElement();

            writer.WriteEndElement();
            writer.WriteEndElement();
        }

    }
}
