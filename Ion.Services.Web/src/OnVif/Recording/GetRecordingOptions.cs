using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Ion.Services.Core;
using Ion.Services.Core.Common;
using Ion.Services.Media.Common;
using Ion.Services.Media;
using Ion.Framework;
using Ion.Services.Web.Core;
using System.Xml.Schema;
using System.Xml;
using Ion.Soap.Common;
using Ion.Services.Web.OnVif.Media2.Common;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Recording
{
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/recording/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true", false)]
    public class GetRecordingOptions : OnVifBase, IXmlSerializable
    {
        private string recordingTokenField;

        public override OnVifAccess GetAccessLevel
        {
            get
            {
                return OnVifAccess.readmedia;
            }
        }

        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            OnVifHelper.GetRecordingInstance().UpdateRecordingJobConfiguration(null);

            int boardId = Context.ListenerBindingInfo.BoardId;
            GetRecordingOptionsResponse response = new GetRecordingOptionsResponse();
            response.Options = new RecordingOptions();
            response.Options.Job = new JobOptions();
            var mediaProfiles = OnVifHelper.GetMediaInstance().GetMediaProfileList(boardId);
            List<string> sourceTokens = new List<string>();
            int sparejobs = 0;
            var profileList = recordingTokenField.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
            if (profileList.Length > 1)
            {
                var profileName = profileList[0] + ":" + profileList[1];
                mediaProfiles.ForEach(x =>
                {
                    if (x.@fixed && x.Configurations.VideoSource != null && x.Configurations.VideoSource.token == profileName)
                    {
                        if (x.Configurations.VideoEncoder != null)
                        {
                            if (x.Configurations.VideoEncoder.Encoding == "H264" || x.Configurations.VideoEncoder.Encoding == "H265")
                            {
                                sourceTokens.Add(x.token);
                            }
                        }
                    }
                });
                var configuration = OnVifHelper.GetRecordingInstance().GetRecordingJobConfiguration(profileName);
                if (configuration == null) sparejobs++;
            }
            response.Options.Job.CompatibleSources = sourceTokens.ToArray();
            response.Options.Job.Spare = sparejobs;
            response.Options.Job.SpareSpecified = true;
            response.Options.Track = new TrackOptions();
            response.Options.Track.SpareAudio = 0;
            response.Options.Track.SpareAudioSpecified = true;
            response.Options.Track.SpareMetadata = 0;
            response.Options.Track.SpareMetadataSpecified = true;
            response.Options.Track.SpareTotal = sparejobs;
            response.Options.Track.SpareTotalSpecified = true;
            response.Options.Track.SpareVideo =sparejobs;
            response.Options.Track.SpareVideoSpecified = true;
            return OnVifService.Serialize(response); 
        }

        public string RecordingToken
        {
            get
            {
                return this.recordingTokenField;
            }
            set
            {
                this.recordingTokenField = value;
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
                if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "RecordingToken") this.recordingTokenField = reader.ReadString();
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
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/recording/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", IsNullable=false)]
    public class GetRecordingOptionsResponse
    {
        
        private RecordingOptions optionsField;

        public RecordingOptions Options
        {
            get
            {
                return this.optionsField;
            }
            set
            {
                this.optionsField = value;
            }
        }
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/recording/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", IsNullable=false)]
    public class ExportRecordedData
    {
        private System.DateTime startPointField;

        private bool startPointFieldSpecified;

        private System.DateTime endPointField;

        private bool endPointFieldSpecified;

        private SearchScope searchScopeField;

        private string fileFormatField;

        private StorageReferencePath storageDestinationField;

        public System.DateTime StartPoint
        {
            get
            {
                return this.startPointField;
            }
            set
            {
                this.startPointField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StartPointSpecified
        {
            get
            {
                return this.startPointFieldSpecified;
            }
            set
            {
                this.startPointFieldSpecified = value;
            }
        }

        public System.DateTime EndPoint
        {
            get
            {
                return this.endPointField;
            }
            set
            {
                this.endPointField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EndPointSpecified
        {
            get
            {
                return this.endPointFieldSpecified;
            }
            set
            {
                this.endPointFieldSpecified = value;
            }
        }

        public SearchScope SearchScope
        {
            get
            {
                return this.searchScopeField;
            }
            set
            {
                this.searchScopeField = value;
            }
        }

        public string FileFormat
        {
            get
            {
                return this.fileFormatField;
            }
            set
            {
                this.fileFormatField = value;
            }
        }

        public StorageReferencePath StorageDestination
        {
            get
            {
                return this.storageDestinationField;
            }
            set
            {
                this.storageDestinationField = value;
            }
        }
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/recording/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.onvif.org/ver10/recording/wsdl", IsNullable = false)]
    public class ExportRecordedDataResponse
    {
        private string operationTokenField;

        private string[] fileNamesField;

        private System.Xml.XmlElement extensionField;

        public string OperationToken
        {
            get
            {
                return this.operationTokenField;
            }
            set
            {
                this.operationTokenField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("FileNames")]
        public string[] FileNames
        {
            get
            {
                return this.fileNamesField;
            }
            set
            {
                this.fileNamesField = value;
            }
        }

        public System.Xml.XmlElement Extension
        {
            get
            {
                return this.extensionField;
            }
            set
            {
                this.extensionField = value;
            }
        }
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/recording/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", IsNullable=false)]
    public class StopExportRecordedData {
        
        private string operationTokenField;
        
        public string OperationToken {
            get {
                return this.operationTokenField;
            }
            set {
                this.operationTokenField = value;
            }
        }
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/recording/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", IsNullable=false)]
    public class StopExportRecordedDataResponse {
        
        private float progressField;
        
        private ArrayOfFileProgress fileProgressStatusField;
        
        private System.Xml.XmlElement anyField;
        
        public float Progress {
            get {
                return this.progressField;
            }
            set {
                this.progressField = value;
            }
        }
        
        public ArrayOfFileProgress FileProgressStatus {
            get {
                return this.fileProgressStatusField;
            }
            set {
                this.fileProgressStatusField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
    }
    
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/recording/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", IsNullable=false)]
    public class GetExportRecordedDataState {
        
        private string operationTokenField;
        
        public string OperationToken {
            get {
                return this.operationTokenField;
            }
            set {
                this.operationTokenField = value;
            }
        }
    }
    
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/recording/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl", IsNullable=false)]
    public class GetExportRecordedDataStateResponse {
        
        private float progressField;
        
        private ArrayOfFileProgress fileProgressStatusField;
        
        private System.Xml.XmlElement anyField;
        
        public float Progress {
            get {
                return this.progressField;
            }
            set {
                this.progressField = value;
            }
        }
        
        public ArrayOfFileProgress FileProgressStatus {
            get {
                return this.fileProgressStatusField;
            }
            set {
                this.fileProgressStatusField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
    }
}
