using System;
using System.Xml.Serialization;
using Ion.Services.Media.Common;
using Ion.Services.Media;
using Ion.Services.Core.Common;
using Ion.Services.Core;
using Ion.Framework;
using Ion.Soap.Common;
using Ion.Services.Web.OnVif.Media2.Common;
using Ion.Services.Web.OnVif.Common;
using System.Xml.Linq;
using Ion.Services.Web.Core;
using Ion.Framework.Data;

namespace Ion.Services.Web.OnVif.Recording
{
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/recording/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [IonApiMappingRequest("/services/configuration.ion", "action=setparams&format=text", false)]
    public class SetRecordingJobConfiguration : OnVifBase
    {

        private string jobTokenField;

        private RecordingJobConfiguration jobConfigurationField;

        public override string TranslateRequest()
        {
            this.m_MustSave = false;
            OnVifHelper.GetRecordingInstance().UpdateRecordingJobConfiguration(this.jobTokenField);
            RecordingJobConfiguration originalJobConfiguration = OnVifHelper.GetRecordingInstance().GetRecordingJobConfiguration(this.jobTokenField);
            if (originalJobConfiguration == null)
            {
                throw new SoapException(SoapErrorCode.Receiver, SoapErrorSubCode.Action,
                    SoapErrorSubSubCode.NoRecordingJob, SoapFaultDetail.NoRecordingJob);
            }
            if (this.jobConfigurationField.Source != null)
            {
                for (int i = 0; i < this.jobConfigurationField.Source.Length; i++)
                {
                    if (this.jobConfigurationField.Source[i].SourceToken.Type != originalJobConfiguration.Source[i].SourceToken.Type)
                    {
                        throw new SoapException(SoapErrorCode.Receiver, SoapErrorSubCode.Action,
                            SoapErrorSubSubCode.BadConfiguration, SoapFaultDetail.BadConfiguration);
                    }
                    if (this.jobConfigurationField.Source[i].SourceToken.Token != originalJobConfiguration.Source[i].SourceToken.Token)
                    {
                        throw new SoapException(SoapErrorCode.Receiver, SoapErrorSubCode.Action,
                            SoapErrorSubSubCode.BadConfiguration, SoapFaultDetail.BadConfiguration);
                    }

                    if (this.jobConfigurationField.Source[i].Tracks != null)
                    {
                        for (int j = 0; j < this.jobConfigurationField.Source[i].Tracks.Length; j++)
                        {
                            if (this.jobConfigurationField.Source[i].Tracks[j].Destination != originalJobConfiguration.Source[i].Tracks[j].Destination)
                            {
                                throw new SoapException(SoapErrorCode.Receiver, SoapErrorSubCode.Action,
                                    SoapErrorSubSubCode.BadConfiguration, SoapFaultDetail.BadConfiguration);
                            }
                        }
                    }
                }
            }
            if (this.jobConfigurationField.Priority != originalJobConfiguration.Priority)
            {
                originalJobConfiguration.Priority = this.jobConfigurationField.Priority;
            }
            if (this.jobConfigurationField.Mode != originalJobConfiguration.Mode)
            {
                OnVifHelper.GetRecordingInstance().StartStopRecording(jobTokenField, jobConfigurationField.Mode, Context.Request.Headers["remote_addr"]);
            }
            return GenerateSetParamsPayload(string.Empty); 
        }

        public override string SerializeFromActionRequest(string ionApiPayload, HttpRequestArgs args)
        {
            
            OnVifHelper.GetRecordingInstance().UpdateRecordingJobConfiguration(jobTokenField);

            SetRecordingJobConfigurationResponse response = new SetRecordingJobConfigurationResponse();
            response.JobConfiguration = OnVifHelper.GetRecordingInstance().GetRecordingJobConfiguration(jobTokenField);

            var doc = XDocument.Parse(new GetRecordingJobConfiguration() { JobToken=jobTokenField }.SerializeFromGetRequest(null));
            var configuration = doc.Element(XName.Get("GetRecordingJobConfigurationResponse", "http://www.onvif.org/ver10/recording/wsdl")).Element(XName.Get("JobConfiguration", "http://www.onvif.org/ver10/recording/wsdl"));

            XNamespace tt = CommonNamespaces.OnVifSchemaNamespace;
            XElement element = new XElement(tt + "RecordingJobConfiguration", new XAttribute(XNamespace.Xmlns + CommonNamespaces.OnVifSchemaNamespacePrefix, tt),
                configuration.Elements());
            OnVifHelper.GetRecordingInstance().SendRecordingJobConfigurationChangedEvent(jobTokenField, element.ToString());

            return  OnVifService.Serialize(response);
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

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/recording/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", IsNullable=false)]
    public class SetRecordingJobConfigurationResponse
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
