namespace Ion.Services.Web.OnVif.Recording {
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/recording/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", IsNullable=false)]
    public class GetRecordingConfigurationResponse {
        public Common.RecordingConfiguration RecordingConfiguration{
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/recording/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", IsNullable=false)]
    public class CreateTrack {
        public string RecordingToken{
            get;
            set;
        }

        public Common.TrackConfiguration TrackConfiguration{
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/recording/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", IsNullable=false)]
    public class CreateTrackResponse {
        public string TrackToken{
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/recording/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", IsNullable=false)]
    public class DeleteTrack {
        public string RecordingToken{
            get;
            set;
        }

        public string TrackToken{
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/recording/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", IsNullable=false)]
    public class DeleteTrackResponse {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/recording/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", IsNullable=false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true", false)]
    public class GetTrackConfiguration : OnVifBase, System.Xml.Serialization.IXmlSerializable {
        public string RecordingToken {
            get;
            set;
        }

        public string TrackToken {
            get;
            set;
        }

        public override OnVifAccess GetAccessLevel {
            get {
                return OnVifAccess.readmedia;
            }
        }

        public override string SerializeFromGetRequest(Ion.Services.Web.Core.HttpRequestArgs args)
        {
            var serviceManager = Ion.Framework.Core.ServiceManager.GetInstance();
            var result = new GetTrackConfigurationResponse();
            result.TrackConfiguration = new Common.TrackConfiguration();

            var recordingTokenParts = this.RecordingToken.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);

            if (recordingTokenParts.Length < 2)
            {
                throw new Ion.Soap.Common.SoapException(Ion.Soap.Common.SoapErrorCode.Sender, Ion.Soap.Common.SoapErrorSubCode.InvalidArgs, Ion.Soap.Common.SoapErrorSubSubCode.NoRecording, Ion.Soap.Common.SoapFaultDetail.NoRecording);
            }

            var recEncoderProfileProperty = serviceManager.GetPropertyDescription(recordingTokenParts[0] + ":" + recordingTokenParts[1] + ".recording.encoderrecorded");

            if (recEncoderProfileProperty == null)
            {
                throw new Ion.Soap.Common.SoapException(Ion.Soap.Common.SoapErrorCode.Sender, Ion.Soap.Common.SoapErrorSubCode.InvalidArgs, Ion.Soap.Common.SoapErrorSubSubCode.NoConfig, Ion.Soap.Common.SoapFaultDetail.NoConfig);
            }

            var mediaProfileToken = recordingTokenParts[0] + ":" + recordingTokenParts[1] + "." + Convert.ToString(recEncoderProfileProperty.Value);

            var profile = OnVifHelper.GetMediaInstance().GetFixedMediaProfile(mediaProfileToken);

            if (profile != null)
            {
                if (profile.Configurations.VideoEncoder.token == this.TrackToken)
                {
                    result.TrackConfiguration.Description = "Encoder: " + profile.Configurations.VideoEncoder.token;
                    result.TrackConfiguration.TrackType = Common.TrackType.Video;
                }
                else if (profile.Configurations.AudioEncoder.token == this.TrackToken)
                {
                    result.TrackConfiguration.Description = "Encoder: " + profile.Configurations.AudioEncoder.token;
                    result.TrackConfiguration.TrackType = Common.TrackType.Audio;
                }
                else
                {
                    throw new Ion.Soap.Common.SoapException(Ion.Soap.Common.SoapErrorCode.Sender, Ion.Soap.Common.SoapErrorSubCode.InvalidArgs, Ion.Soap.Common.SoapErrorSubSubCode.NoTrack, Ion.Soap.Common.SoapFaultDetail.NoTrack);
                }
            }

            return OnVifService.Serialize(result);
        }

        public System.Xml.Schema.XmlSchema GetSchema() {
            throw new System.NotImplementedException();
        }
        
        public void ReadXml(System.Xml.XmlReader reader) {
            while (reader.Read()) {
                if (reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (reader.LocalName == "RecordingToken") {
                        this.RecordingToken = reader.ReadString();
                    }
                    else if (reader.LocalName == "TrackToken") {
                        this.TrackToken = reader.ReadString();
                    }
                }
            }
        }

        public void WriteXml(System.Xml.XmlWriter writer) {
            throw new System.NotImplementedException();
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/recording/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", IsNullable=false)]
    public class GetTrackConfigurationResponse {
        public Common.TrackConfiguration TrackConfiguration{
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/recording/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", IsNullable=false)]
    [IonApiMappingRequest("/services/configuration.ion", "action=setparams&format=text", true)]
    public class SetTrackConfiguration : OnVifBase {
        public string RecordingToken {
            get;
            set;
        }

        public string TrackToken {
            get;
            set;
        }

        public Common.TrackConfiguration TrackConfiguration{
            get;
            set;
        }

        public override string TranslateRequest()
        {
            var paramList = new System.Text.StringBuilder();
            m_MustSave = true;

            if (OnVifHelper.GetRecordingInstance().GetRecordingConfiguration(this.RecordingToken) == null)
            {
                throw new Ion.Soap.Common.SoapException(Ion.Soap.Common.SoapErrorCode.Sender, Ion.Soap.Common.SoapErrorSubCode.InvalidArgs, Ion.Soap.Common.SoapErrorSubSubCode.NoRecording, Ion.Soap.Common.SoapFaultDetail.NoRecording);
            }

            var trackConfiguration = OnVifHelper.GetRecordingInstance().GetTrackConfiguration(this.RecordingToken, this.TrackToken);

            if (trackConfiguration == null)
            {
                throw new Ion.Soap.Common.SoapException(Ion.Soap.Common.SoapErrorCode.Sender, Ion.Soap.Common.SoapErrorSubCode.InvalidArgs, Ion.Soap.Common.SoapErrorSubSubCode.NoTrack, Ion.Soap.Common.SoapFaultDetail.NoTrack);
            }

            if (string.IsNullOrEmpty(this.TrackConfiguration.Description))
            {
                throw new Ion.Soap.Common.SoapException(Ion.Soap.Common.SoapErrorCode.Sender, Ion.Soap.Common.SoapErrorSubCode.InvalidArgs, Ion.Soap.Common.SoapErrorSubSubCode.BadConfiguration, Ion.Soap.Common.SoapFaultDetail.BadConfiguration);
            }

            if (trackConfiguration.TrackType != this.TrackConfiguration.TrackType)
            {
                throw new Ion.Soap.Common.SoapException(Ion.Soap.Common.SoapErrorCode.Sender, Ion.Soap.Common.SoapErrorSubCode.InvalidArgs, Ion.Soap.Common.SoapErrorSubSubCode.BadConfiguration, Ion.Soap.Common.SoapFaultDetail.BadConfiguration);
            }

            trackConfiguration.Description = this.TrackConfiguration.Description;

            return GenerateSetParamsPayload(paramList.ToString());
        }

        public override string SerializeFromActionRequest(string ionApiPayload, Ion.Services.Web.Core.HttpRequestArgs args)
        {
            if (OnVifHelper.GetInstance().ValidateRequestArgs(args) == false)
            {
                throw new Ion.Soap.Common.SoapException(Ion.Soap.Common.SoapErrorCode.Sender, Ion.Soap.Common.SoapErrorSubCode.InvalidArgs, Ion.Soap.Common.SoapErrorSubSubCode.NoRecordingJob, Ion.Soap.Common.SoapFaultDetail.NoRecordingJob);
            }

            OnVifHelper.GetRecordingInstance().UpdateTrackConfiguration(this.RecordingToken);

            var getTrackConfigurationResponse = new GetTrackConfiguration() { RecordingToken = this.RecordingToken, TrackToken = this.TrackToken };

            var eventPayloadConfig = System.Xml.Linq.XDocument.Parse(getTrackConfigurationResponse.SerializeFromGetRequest(null)).Element(System.Xml.Linq.XName.Get("GetTrackConfigurationResponse", @"http://www.onvif.org/ver10/recording/wsdl")).Element(System.Xml.Linq.XName.Get("TrackConfiguration", @"http://www.onvif.org/ver10/recording/wsdl"));

            var NS = (System.Xml.Linq.XNamespace)(string)Ion.Framework.CommonNamespaces.OnVifSchemaNamespace;

            var eventPayload = new System.Xml.Linq.XElement(NS + "TrackConfiguration",
                                                            new System.Xml.Linq.XAttribute(System.Xml.Linq.XNamespace.Xmlns + Ion.Framework.CommonNamespaces.OnVifSchemaNamespacePrefix, NS),
                                                            eventPayloadConfig.Elements());


            OnVifHelper.GetRecordingInstance().SendRecordingTrackConfigurationChangedEvent(this.RecordingToken, this.TrackToken, eventPayload.ToString());

            var result = new SetTrackConfigurationResponse();
            return OnVifService.Serialize(result);
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/recording/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", IsNullable=false)]
    public class SetTrackConfigurationResponse : System.Xml.Serialization.IXmlSerializable {
        public System.Xml.Schema.XmlSchema GetSchema() {
            throw new System.NotImplementedException();
        }
        
        public void ReadXml(System.Xml.XmlReader reader) {
            throw new System.NotImplementedException();
        }

        public void WriteXml(System.Xml.XmlWriter writer) {
            writer.WriteStartElement("SetTrackConfigurationResponse", @"http://www.onvif.org/ver10/recording/wsdl");
            writer.WriteEndElement();
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/recording/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", IsNullable=false)]
    [IonApiMappingRequest("/services/configuration.ion", "action=setparams&format=text", false)]
    public class CreateRecordingJob : OnVifBase
    {
        public Common.RecordingJobConfiguration JobConfiguration { get; set; }

        private string m_JobToken;

        public override string TranslateRequest()
        {
            m_MustSave = false;
            OnVifHelper.GetRecordingInstance().UpdateRecordingJobConfiguration(null);

            if (OnVifHelper.GetRecordingInstance().GetRecordingConfiguration(this.JobConfiguration.RecordingToken) == null)
            {
                throw new Ion.Soap.Common.SoapException(Ion.Soap.Common.SoapErrorCode.Sender, Ion.Soap.Common.SoapErrorSubCode.InvalidArgs, Ion.Soap.Common.SoapErrorSubSubCode.NoRecording, Ion.Soap.Common.SoapFaultDetail.NoRecording);
            }

            var recordingTokenParts = this.JobConfiguration.RecordingToken.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);

            if (recordingTokenParts.Length < 2)
            {
                throw new Ion.Soap.Common.SoapException(Ion.Soap.Common.SoapErrorCode.Sender, Ion.Soap.Common.SoapErrorSubCode.InvalidArgs, Ion.Soap.Common.SoapErrorSubSubCode.BadConfiguration, Ion.Soap.Common.SoapFaultDetail.BadConfiguration);
            }

            m_JobToken = recordingTokenParts[0] + ":" + recordingTokenParts[1];

            if (OnVifHelper.GetRecordingInstance().GetRecordingJobConfiguration(m_JobToken) != null)
            {
                throw new Ion.Soap.Common.SoapException(Ion.Soap.Common.SoapErrorCode.Sender, Ion.Soap.Common.SoapErrorSubCode.InvalidArgs, Ion.Soap.Common.SoapErrorSubSubCode.MaxRecordingJobs, Ion.Soap.Common.SoapFaultDetail.MaxRecordingJobs);
            }

            if (this.JobConfiguration.Source == null)
            {
                throw new Ion.Soap.Common.SoapException(Ion.Soap.Common.SoapErrorCode.Sender, Ion.Soap.Common.SoapErrorSubCode.InvalidArgs, Ion.Soap.Common.SoapErrorSubSubCode.BadConfiguration, Ion.Soap.Common.SoapFaultDetail.BadConfiguration);
            }

            if (this.JobConfiguration.Source.Length != 1)
            {
                throw new Ion.Soap.Common.SoapException(Ion.Soap.Common.SoapErrorCode.Sender, Ion.Soap.Common.SoapErrorSubCode.InvalidArgs, Ion.Soap.Common.SoapErrorSubSubCode.BadConfiguration, Ion.Soap.Common.SoapFaultDetail.BadConfiguration);
            }

            var profile = OnVifHelper.GetMediaInstance().GetMediaProfile(this.JobConfiguration.Source[0].SourceToken?.Token);

            if (profile == null || profile.Configurations == null || profile.Configurations.VideoEncoder == null)
            {
                throw new Ion.Soap.Common.SoapException(Ion.Soap.Common.SoapErrorCode.Sender, Ion.Soap.Common.SoapErrorSubCode.InvalidArgs, Ion.Soap.Common.SoapErrorSubSubCode.BadConfiguration, Ion.Soap.Common.SoapFaultDetail.BadConfiguration);
            }

            OnVifHelper.GetRecordingInstance().StartStopRecording(m_JobToken, this.JobConfiguration.Mode, this.Context.Request.Headers["remote_addr"]);

            return GenerateSetParamsPayload(string.Empty);
        }

        public override string SerializeFromActionRequest(string ionApiPayload, Ion.Services.Web.Core.HttpRequestArgs args)
        {
            OnVifHelper.GetRecordingInstance().UpdateRecordingJobConfiguration(null);
            var jobConfiguration = OnVifHelper.GetRecordingInstance().GetRecordingJobConfiguration(m_JobToken);

            if (jobConfiguration == null)
            {
                throw new Ion.Soap.Common.SoapException(Ion.Soap.Common.SoapErrorCode.Sender, Ion.Soap.Common.SoapErrorSubCode.InvalidArgs, Ion.Soap.Common.SoapErrorSubSubCode.BadConfiguration, Ion.Soap.Common.SoapFaultDetail.BadConfiguration);
            }

            var result = new CreateRecordingJobResponse();
            result.JobToken = m_JobToken;
            result.JobConfiguration = jobConfiguration;


            OnVifHelper.GetRecordingInstance().SendRecordingJobStateChangedEvent(m_JobToken, jobConfiguration.Mode);

            return OnVifService.Serialize(result);
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/recording/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", IsNullable=false)]
    public class CreateRecordingJobResponse {
        public string JobToken{
            get;
            set;
        }
        
        public Common.RecordingJobConfiguration JobConfiguration {
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/recording/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", IsNullable=false)]
    [IonApiMappingRequest("/services/configuration.ion", "action=setparams&format=text", true)]
    public class DeleteRecordingJob : OnVifBase, System.Xml.Serialization.IXmlSerializable {

        private GetRecordingJobState state = new GetRecordingJobState();

        public string JobToken {
            get;
            set;
        }

        public override string TranslateRequest()
        {
            var paramList = new System.Text.StringBuilder();
            m_MustSave = true;

            if (OnVifHelper.GetRecordingInstance().GetRecordingJobConfiguration(this.JobToken) == null)
            {
                throw new Ion.Soap.Common.SoapException(Ion.Soap.Common.SoapErrorCode.Sender, Ion.Soap.Common.SoapErrorSubCode.InvalidArgs, Ion.Soap.Common.SoapErrorSubSubCode.NoRecordingJob, Ion.Soap.Common.SoapFaultDetail.NoRecordingJob);
            }

            state.JobToken = this.JobToken;

            paramList.Append(this.JobToken + ".recording.recordmode=NotRecorded" + System.Environment.NewLine);

            return GenerateSetParamsPayload(paramList.ToString());
        }

        public override string SerializeFromActionRequest(string ionApiPayload, Ion.Services.Web.Core.HttpRequestArgs args)
        {
            if (OnVifHelper.GetInstance().ValidateRequestArgs(args) == false)
            {
                throw new Ion.Soap.Common.SoapException(Ion.Soap.Common.SoapErrorCode.Sender, Ion.Soap.Common.SoapErrorSubCode.InvalidArgs, Ion.Soap.Common.SoapErrorSubSubCode.NoRecordingJob, Ion.Soap.Common.SoapFaultDetail.NoRecordingJob);
            }

            OnVifHelper.GetRecordingInstance().RemoveRecordingJobConfiguration(this.JobToken);

            var result = new DeleteRecordingJobResponse();
            return OnVifService.Serialize(result);
        }

        public System.Xml.Schema.XmlSchema GetSchema() {
            throw new System.NotImplementedException();
        }
        
        public void ReadXml(System.Xml.XmlReader reader) {
            while (reader.Read()) {
                if (reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (reader.LocalName == "JobToken") {
                        this.JobToken = reader.ReadString();
                    }
                }
            }
        }

        public void WriteXml(System.Xml.XmlWriter writer) {
            throw new System.NotImplementedException();
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/recording/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", IsNullable=false)]
    public class DeleteRecordingJobResponse : System.Xml.Serialization.IXmlSerializable {
        public System.Xml.Schema.XmlSchema GetSchema() {
            throw new System.NotImplementedException();
        }
        
        public void ReadXml(System.Xml.XmlReader reader) {
            throw new System.NotImplementedException();
        }

        public void WriteXml(System.Xml.XmlWriter writer) {
            writer.WriteStartElement("DeleteRecordingJobResponse", @"http://www.onvif.org/ver10/recording/wsdl");
            writer.WriteEndElement();
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/recording/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", IsNullable=false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&params=system.datetime", false)]
    public class GetRecordingJobs : OnVifBase, System.Xml.Serialization.IXmlSerializable {

        public override OnVifAccess GetAccessLevel {
            get {
                return OnVifAccess.readmedia;
            }
        }

        public override string SerializeFromGetRequest(Ion.Services.Web.Core.HttpRequestArgs args)
        {
            var result = new GetRecordingJobsResponse();

            OnVifHelper.GetRecordingInstance().UpdateRecordingJobConfiguration(null);

            List<string> videoIn = null;
            var serviceManager = Ion.Framework.Core.ServiceManager.GetInstance();
            var boardId = 0;

            object ctx = Ion.Framework.Core.AltetixCallContext.GetInstance()["tid"];
            var tID = (Ion.Services.Core.ListenerBindingInfo)ctx;
            if (tID != null)
            {
                boardId = tID.BoardId;
            }

            if (boardId > 0)
            {
                videoIn = serviceManager.GetPropertyInstanceNamesByBoard(boardId, "videoinput_", true, true, false);
            }
            else
            {
                videoIn = serviceManager.GetPropertyInstanceNames("videoinput_", true, true);
            }

            var recJobs = new List<Common.GetRecordingJobsResponseItem>();

            videoIn.ForEach(delegate (string x)
            {
                var recJob = OnVifHelper.GetRecordingInstance().GetRecordingJobConfiguration(x);

                if (recJob != null)
                {
                    var item = new Common.GetRecordingJobsResponseItem();
                    item.JobToken = x;
                    item.JobConfiguration = recJob;
                    recJobs.Add(item);
                }
            });

            result.JobItem = recJobs.ToArray();

            return OnVifService.Serialize(result, 1024);
        }

        public System.Xml.Schema.XmlSchema GetSchema() {
            throw new System.NotImplementedException();
        }

        public void ReadXml(System.Xml.XmlReader reader) {
        }

        public void WriteXml(System.Xml.XmlWriter writer) {
            throw new System.NotImplementedException();
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/recording/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", IsNullable=false)]
    public class GetRecordingJobsResponse {
        [System.Xml.Serialization.XmlElementAttribute("JobItem")]
        public Common.GetRecordingJobsResponseItem[] JobItem{
            get;
            set;
        }
    }
}
