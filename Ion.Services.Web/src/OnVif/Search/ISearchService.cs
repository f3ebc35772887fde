using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Web.Core;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Soap.Common;
using Ion.Services.Web.OnVif.Common;
using Ion.Services.Web.OnVif.Event;
using Ion.Services.Media.Common;
using Ion.Framework.Logging;

namespace Ion.Services.Web.OnVif.Search
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = CommonNamespaces.OnVifSearchNamespace)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = CommonNamespaces.OnVifSearchNamespace, IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&params=system.datetime", false)]
    public class GetRecordingSummary : OnVifBase, IXmlSerializable
    {
        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.readmedia; }
        }

        public override string SerializeFromGetRequest(Ion.Services.Web.Core.HttpRequestArgs args)
        {
            GetRecordingSummaryResponse resp = new GetRecordingSummaryResponse();
            resp.Summary = new RecordingSummary();

            EventVideoTimeRange start = null, end = null;
            List<string> recordingSources = null;
            var servicesMgr = ServiceManager.GetInstance();
            int boardId = ((Ion.Services.Core.ListenerBindingInfo)AltetixCallContext.GetInstance()["tid"])?.BoardId ?? 0;
            if (boardId > 0)
            {
                recordingSources = servicesMgr.GetPropertyInstanceNamesByBoard(boardId, "videoinput_", true, true);
            }
            else
            {
                recordingSources = servicesMgr.GetPropertyInstanceNames("videoinput_", true, true);
            }            
            string serialNumber = Convert.ToString(servicesMgr.GetPropertyDescription("system.serialnum").Value).ToLower();
            resp.Summary.DataFrom = DateTime.MaxValue;
            resp.Summary.DataUntil = DateTime.MinValue;
            int nbRecordings = 0;
            recordingSources.ForEach((src) =>
                {
                    string recordingToken = src + ":" + serialNumber;
                    int nbSegments = 0;
                    OnVifHelper.GetRecordingInstance().GetRecordingTimeRange(recordingToken, out start, out end, out nbSegments);
                    nbRecordings += nbSegments;
                    if (start != null && end != null)
                    {
                        if (start.StartEventResult.Time < resp.Summary.DataFrom)
                        {
                            resp.Summary.DataFrom = start.StartEventResult.Time;
                        }
                        if (end.EndEventResult.Time > resp.Summary.DataUntil)
                        {
                            resp.Summary.DataUntil = end.EndEventResult.Time;
                        }
                    }
                });
            if (resp.Summary.DataFrom == DateTime.MaxValue)
            {
                resp.Summary.DataFrom = DateTime.UtcNow;
                resp.Summary.DataUntil = DateTime.UtcNow;
            }
            resp.Summary.NumberRecordings = nbRecordings;

            return SerializeXmlResponse(resp, 1024);
        }

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
        }

        public void WriteXml(XmlWriter writer)
        {
        }

        #endregion
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = CommonNamespaces.OnVifSearchNamespace)]
    [System.Xml.Serialization.XmlRootAttribute("GetRecordingSummaryResponse", Namespace = CommonNamespaces.OnVifSearchNamespace, IsNullable = false)]
    public class GetRecordingSummaryResponse : IXmlSerializable
    {

        private RecordingSummary summaryField;

        public RecordingSummary Summary
        {
            get
            {
                return this.summaryField;
            }
            set
            {
                this.summaryField = value;
            }
        }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(CommonNamespaces.OnVifSearchNamespacePrefix, "GetRecordingSummaryResponse", CommonNamespaces.OnVifSearchNamespace);
            writer.WriteStartElement(CommonNamespaces.OnVifSearchNamespacePrefix, "Summary", CommonNamespaces.OnVifSearchNamespace);
            ((IXmlSerializable)summaryField).WriteXml(writer);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = CommonNamespaces.OnVifSearchNamespace)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = CommonNamespaces.OnVifSearchNamespace, IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&params=system.datetime", false)]
    public class GetRecordingInformation : OnVifBase, IXmlSerializable
    {
        private string recordingTokenField;

        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.readmedia; }
        }

        public override string SerializeFromGetRequest(Ion.Services.Web.Core.HttpRequestArgs args)
        {
            GetRecordingInformationResponse resp = new GetRecordingInformationResponse();            

            // Make sure we are up to date
            OnVifHelper.GetRecordingInstance().UpdateRecordingConfiguration(this.recordingTokenField);

            if (string.IsNullOrEmpty(this.recordingTokenField))
            {
                var recordingTokens = OnVifHelper.GetRecordingInstance().GetRecordingTokens;
                if (recordingTokens.Count > 0)
                {
                    this.recordingTokenField = recordingTokens[0];
                }
            }

            var config = OnVifHelper.GetRecordingInstance().GetRecordingConfiguration(this.recordingTokenField);
            if (config == null)
            {
                throw new SoapException("GetRecordingInformation", Ion.Soap.Common.SoapErrorCode.Sender,
                                        Ion.Soap.Common.SoapErrorSubCode.InvalidArgVal, Ion.Soap.Common.SoapErrorSubSubCode.Unknown,
                                        Ion.Soap.Common.SoapFaultDetail.InvalidToken);
            }

            resp.RecordingInformation = new RecordingInformation()
            {
                RecordingToken = this.recordingTokenField,
                Content = config.Content,
                Source = config.Source
            };

            string[] tokenParts = this.recordingTokenField.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
            RecordMode recordMode;
            if (Enum.TryParse<RecordMode>(Convert.ToString(ServiceManager.GetInstance().GetPropertyDescription(tokenParts[0] + ":" + tokenParts[1] + ".recording.recordingmode").Value), out recordMode)
                && recordMode != default(RecordMode))
            {
                resp.RecordingInformation.RecordingStatus = RecordingStatus.Recording;
            }
            else
            {
                resp.RecordingInformation.RecordingStatus = RecordingStatus.Stopped;
            }

            EventVideoTimeRange start = null, end = null;
            int nbSegments = 0;
            OnVifHelper.GetRecordingInstance().GetRecordingTimeRange(this.recordingTokenField, out start, out end, out nbSegments);
            if (start == null || end == null)
            {
                resp.RecordingInformation.EarliestRecordingSpecified = false;
                resp.RecordingInformation.LatestRecordingSpecified = false;
                resp.RecordingInformation.Track = Array.Empty<TrackInformation>();
                return OnVifService.Serialize(resp);
            }

            resp.RecordingInformation.EarliestRecording = start.StartEventResult.Time;
            resp.RecordingInformation.LatestRecording = end.EndEventResult.Time;
            resp.RecordingInformation.EarliestRecordingSpecified = true;
            resp.RecordingInformation.LatestRecordingSpecified = true;

            bool hasAudio = start.AudioTrackAttribute != null;
            resp.RecordingInformation.Track = new TrackInformation[hasAudio ? 2 : 1];
            resp.RecordingInformation.Track[0] = new TrackInformation()
            {
                DataFrom = resp.RecordingInformation.EarliestRecording,
                DataTo = resp.RecordingInformation.LatestRecording,
                TrackToken = start.VideoTrackAttribute.TrackInformation.TrackToken,
                TrackType = start.VideoTrackAttribute.TrackInformation.TrackType,
                Description = start.VideoTrackAttribute.TrackInformation.Description
            };
            if (hasAudio)
            {
                resp.RecordingInformation.Track[1] = new TrackInformation()
                {
                    DataFrom = resp.RecordingInformation.EarliestRecording,
                    DataTo = resp.RecordingInformation.LatestRecording,
                    TrackToken = start.AudioTrackAttribute.TrackInformation.TrackToken,
                    TrackType = start.AudioTrackAttribute.TrackInformation.TrackType,
                    Description = start.AudioTrackAttribute.TrackInformation.Description
                };
            }

            return OnVifService.Serialize(resp);
        }

        public string RecordingToken
        {
            get { return this.recordingTokenField; }
            set { this.recordingTokenField = value; }
        }

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.LocalName == "RecordingToken")
                    {
                        this.recordingTokenField = reader.ReadString();
                    }
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
        }

        #endregion
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = CommonNamespaces.OnVifSearchNamespace)]
    [System.Xml.Serialization.XmlRootAttribute("GetRecordingInformationResponse", Namespace = CommonNamespaces.OnVifSearchNamespace, IsNullable = false)]
    public class GetRecordingInformationResponse
    {
        private RecordingInformation recordingInformationField;
        public RecordingInformation RecordingInformation
        {
            get
            {
                return this.recordingInformationField;
            }
            set
            {
                this.recordingInformationField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = CommonNamespaces.OnVifSearchNamespace)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = CommonNamespaces.OnVifSearchNamespace, IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&params=system.datetime", false)]
    public class GetMediaAttributes : OnVifBase, IXmlSerializable
    {
        private string[] recordingTokensField;

        private DateTime timeField;

        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.readmedia; }
        }

        public override string SerializeFromGetRequest(Ion.Services.Web.Core.HttpRequestArgs args)
        {
            GetMediaAttributesResponse resp = new GetMediaAttributesResponse();

            ILogger logger = IonLogger.GetInstance();
            logger.Log(TraceModule.SOAPUPNP, TraceLevel.Verbose, "GetMediaAttributes...");
            List<MediaAttributes> mediaAttr = new List<MediaAttributes>();

            List<string> recToken = null;

            OnVifHelper.GetRecordingInstance().UpdateRecordingConfiguration(null);

            if (this.recordingTokensField == null || this.recordingTokensField.Length == 0)
            {
                recToken = OnVifHelper.GetRecordingInstance().GetArchivedRecordingTokens;
            }
            else
            {
                recToken = new List<string>(this.recordingTokensField);
            }

            foreach (var token in recToken)
            {
                logger.Log(TraceModule.SOAPUPNP, TraceLevel.Verbose, "Try to get media attributes for recording token: " + token);
                mediaAttr.AddRange(OnVifHelper.GetRecordingInstance().GetMediaAttributes(token, this.timeField));
            }

            logger.Log(TraceModule.SOAPUPNP, TraceLevel.Verbose, String.Format("Total of {0} media attributes for for time: {1}", mediaAttr.Count, this.timeField));
            resp.MediaAttributes = mediaAttr.ToArray();
            logger.Log(TraceModule.SOAPUPNP, TraceLevel.Verbose, "... GetMediaAttributes");
            return OnVifService.Serialize(resp);
        }

        [System.Xml.Serialization.XmlElementAttribute("RecordingTokens")]
        public string[] RecordingTokens
        {
            get { return this.recordingTokensField; }
            set { this.recordingTokensField = value; }
        }



        public System.DateTime Time
        {
            get { return this.timeField; }
            set { this.timeField = value; }
        }

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.LocalName == "RecordingTokens")
                    {
                        this.recordingTokensField = (this.recordingTokensField ?? new string[0]).Concat(reader.ReadString().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)).ToArray();
                    }
                    else if (reader.LocalName == "Time")
                    {
                        DateTime.TryParse(reader.ReadString(), out timeField);
                    }
                }
            }

        }

        public void WriteXml(XmlWriter writer)
        {
        }

        #endregion
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = CommonNamespaces.OnVifSearchNamespace)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = CommonNamespaces.OnVifSearchNamespace, IsNullable = false)]
    public class GetMediaAttributesResponse
    {

        private MediaAttributes[] mediaAttributesField;

        [System.Xml.Serialization.XmlElementAttribute("MediaAttributes")]
        public MediaAttributes[] MediaAttributes
        {
            get { return this.mediaAttributesField; }
            set { this.mediaAttributesField = value; }
        }

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/search/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.onvif.org/ver10/search/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "action=setparams&format=text", false)]
    public class FindRecordings : OnVifBase
    {
        private Ion.Services.Web.OnVif.Common.SearchScope scopeField;

        private int maxMatchesField;

        private bool maxMatchesFieldSpecified;

        private string keepAliveTimeField;

        public override string TranslateRequest()
        {
            this.m_MustSave = false;
            return GenerateSetParamsPayload(string.Empty);
        }

        public override string SerializeFromActionRequest(string ionApiPayload, HttpRequestArgs args)
        {
            FindRecordingsResponse resp = new FindRecordingsResponse();
            var session = OnVifHelper.GetRecordingInstance().CreateSearchSession(this.scopeField, maxMatchesFieldSpecified ? this.maxMatchesField : int.MaxValue, keepAliveTimeField, SearchSessionType.Recording);
            if (session == null)
            {
                // Exceeded maximum number of supported concurrent searchsessions.
                throw new SoapException("FindRecordings", Ion.Soap.Common.SoapErrorCode.Receiver,
                                        Ion.Soap.Common.SoapErrorSubCode.ActionNotSupported, Ion.Soap.Common.SoapErrorSubSubCode.ActionNotSupported,
                                        Ion.Soap.Common.SoapFaultDetail.ResourceProblem);
            }

            resp.SearchToken = session.Token;
            return SerializeXmlResponse(resp, 1024);
        }

        public Ion.Services.Web.OnVif.Common.SearchScope Scope
        {
            get
            {
                return scopeField;
            }
            set
            {
                scopeField = value;
            }
        }
        
        public int MaxMatches
        {
            get
            {
                return maxMatchesField;
            }
            set
            {
                maxMatchesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxMatchesSpecified
        {
            get
            {
                return maxMatchesFieldSpecified;
            }
            set
            {
                maxMatchesFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="duration")]
        public string KeepAliveTime
        {
            get
            {
                return this.keepAliveTimeField;
            }
            set
            {
                this.keepAliveTimeField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/search/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.onvif.org/ver10/search/wsdl", IsNullable = false)]
    public class FindRecordingsResponse : IXmlSerializable
    {
        private string searchTokenField;

        public string SearchToken
        {
            get
            {
                return this.searchTokenField;
            }
            set
            {
                this.searchTokenField = value;
            }
        }
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("FindRecordingsResponse", "http://www.onvif.org/ver10/search/wsdl");
            writer.WriteElementString("SearchToken", searchTokenField);
            writer.WriteEndElement();
        }
    }

    
    
}
