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
    [IonApiMappingRequest("/services/configuration.ion", "action=setparams&format=text", false)]
    public class SetRecordingJobMode : OnVifBase, IXmlSerializable
    {

        private string jobTokenField;

        private string modeField;

        public override string TranslateRequest()
        {
            this.m_MustSave = false;
            OnVifHelper.GetRecordingInstance().UpdateRecordingJobConfiguration(jobTokenField);
            var originalConfiguration = OnVifHelper.GetRecordingInstance().GetRecordingJobConfiguration(jobTokenField);
            if (originalConfiguration == null)
            {
                throw new SoapException(SoapErrorCode.Receiver, SoapErrorSubCode.Action,
                    SoapErrorSubSubCode.NoRecordingJob, SoapFaultDetail.NoRecordingJob);
            }
            OnVifHelper.GetRecordingInstance().StartStopRecording(jobTokenField, this.modeField, Context.Request.Headers["remote_addr"]);
            return GenerateSetParamsPayload(string.Empty);
        }

        public override string SerializeFromActionRequest(string ionApiPayload, HttpRequestArgs args)
        {
            OnVifHelper.GetRecordingInstance().UpdateRecordingJobConfiguration(jobTokenField);
            SetRecordingJobModeResponse response = new SetRecordingJobModeResponse();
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

        public string Mode
        {
            get
            {
                return this.modeField;
            }
            set
            {
                this.modeField = value;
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
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.LocalName == "JobToken") this.jobTokenField = reader.ReadString();
                    else if (reader.LocalName == "Mode") this.modeField = reader.ReadString();
                }
            }
        }

        public void WriteXml(System.Xml.XmlWriter writer)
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
    public class SetRecordingJobModeResponse : IXmlSerializable
    {

        public XmlSchema GetSchema()
        {
            throw new NotImplementedException();
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            throw new NotImplementedException();
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteStartElement("SetRecordingJobModeResponse", "http://www.onvif.org/ver10/recording/wsdl");
            writer.WriteEndElement();
        }
    }
}
