namespace Ion.Services.Web.OnVif.Media
{
    using System;
    using TraceLevel = Ion.Framework.Logging.TraceLevel;
    using DateTime = System.DateTime;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Text;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using Ion.Framework.Core;
    using Ion.Framework.Logging;
    using Ion.Services.Core.Common;
    using Ion.Services.Media;
    using Ion.Services.Media.Common;
    using Ion.Services.Ports;
    using Ion.Services.Ports.Common;
    using Ion.Services.Web.Core;
    using Ion.Services.Web.OnVif.Common;
    using Ion.Soap.Common;

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/media/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/media/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&params=system.datetime&format=noformat", false)]
    public class GetStreamUri : OnVifBase, IXmlSerializable
    {
        /// <remarks/>
        private StreamSetup streamSetupField;

        /// <remarks/>
        private string profileTokenField;

        public override OnVifAccess GetAccessLevel => OnVifAccess.readmedia;
        
        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            IServiceManager serviceManager = ServiceManager.GetInstance();

            GetStreamUriResponse response = new GetStreamUriResponse();

            // check for wrong parameters
            if(this.streamSetupField?.Transport == null)
            {
                throw new SoapException(SoapErrorCode.Sender,
                                SoapErrorSubCode.InvalidArgVal,
                                SoapErrorSubSubCode.InvalidStreamSetup,
                                SoapFaultDetail.InvalidStreamSetup);
            }

            // check profile token
            Profile profile = OnVifHelper.GetMediaInstance().GetProfile(this.profileTokenField);
            if (profile == null)
            {
                throw new SoapException(SoapErrorCode.Sender,
                                        SoapErrorSubCode.InvalidArgVal,
                                        SoapErrorSubSubCode.NoProfile,
                                        SoapFaultDetail.NoProfile);
            }

            // if the request configuration isn't fully active, throw exception
            if (profile.VideoSourceConfiguration != null
                && profile.VideoEncoderConfiguration != null)
            {
                bool videoChannelEnable = Convert.ToBoolean(serviceManager
                    .GetPropertyDescription(profile.VideoSourceConfiguration.token + ".enabled")?.Value);
                if (!videoChannelEnable)
                {
                    throw new SoapException(SoapErrorCode.Sender,
                                            SoapErrorSubCode.InvalidArgVal,
                                            SoapErrorSubSubCode.NoProfile,
                                            SoapFaultDetail.NoProfile);
                }
            }

            Ion.Framework.Service.PropertyDescription ipLink = serviceManager.GetPropertyDescription("system.ipaddressv4");
            string strIpAddress = ipLink?.Value as string;

            ushort webPort = Convert.ToUInt16(serviceManager.GetPropertyDescription("webserver.port")?.Value);
            ushort webSecPort = Convert.ToUInt16(serviceManager.GetPropertyDescription("webserver.sslport")?.Value);
            ushort rtspPort = Convert.ToUInt16(serviceManager.GetPropertyDescription("rtspserver.port")?.Value);
            int rtspStreamingTimeout = (int)serviceManager.GetPropertyDescription("rtspserver.sessiontimeout")?.Value;

            string strRtspProto = this.Context.Request.Secure ? "https" : "http";
            ushort rtspProtoPort = this.Context.Request.Secure ? webSecPort : webPort;

            response.MediaUri = new MediaUri()
            {
                InvalidAfterConnect = false,
                InvalidAfterReboot = false,
                Timeout = $"PT{rtspStreamingTimeout}S"
            };

            if (ServiceManager.GetInstance().GetService("RtspServerService") is IRtspServer)
            {
                string mediaPath = OnVifHelper.GetMediaInstance().GetMediaSessionUri(profile, this.streamSetupField.Transport.Protocol);
                mediaPath = mediaPath.Replace("media.stm", "onvif.stm");

                if (this.streamSetupField.Transport.Protocol == TransportProtocol.RTSP
                    || this.streamSetupField.Transport.Protocol == TransportProtocol.UDP
                    || this.streamSetupField.Transport.Protocol == TransportProtocol.Unknown)
                {
                    response.MediaUri.Uri = $"rtsp://{strIpAddress}:{rtspPort}{mediaPath}";
                }
                else if (this.streamSetupField.Transport.Protocol == TransportProtocol.HTTP)
                {
                    response.MediaUri.Uri = $"{strRtspProto}://{strIpAddress}:{rtspProtoPort}/services/{mediaPath}";
                }
            }
            else
            {
                IonLogger.GetInstance().Log(TraceModule.HTTPSERVICE,
                    TraceLevel.Error,
                    $"OnVifMedia::GetStreamUri: requesting HTTP could not fetch ressource to generate a uri");
            }

            return this.SerializeXmlResponse(response, 16384);
        }

        /// <remarks/>
        public StreamSetup StreamSetup
        {
            get { return this.streamSetupField; }
            set { this.streamSetupField = value; }
        }

        /// <remarks/>
        public string ProfileToken
        {
            get { return this.profileTokenField; }
            set { this.profileTokenField = value; }
        }

        /// <remarks/>
        public XmlSchema GetSchema()
        {
            throw new System.NotSupportedException();
        }

        public void ReadXml(XmlReader reader)
        {
            while (reader.Read())
            {
                if ((reader.NodeType == XmlNodeType.Element))
                {
                    if (reader.LocalName == "ProfileToken")
                    {
                        this.ProfileToken = reader.ReadString();
                    }
                    else if (reader.LocalName == "StreamSetup")
                    {
                        this.streamSetupField = new StreamSetup();
                        this.streamSetupField.ReadXml(reader.ReadSubtree());
                    }
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            throw new System.NotSupportedException();
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/media/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/media/wsdl", IsNullable = false)]
    public class GetStreamUriResponse : IXmlSerializable
    {
        /// <remarks/>
        private MediaUri mediaUriField;

        /// <remarks/>
        public MediaUri MediaUri
        {
            get { return this.mediaUriField; }
            set { this.mediaUriField = value; }
        }

        /// <remarks/>
        public XmlSchema GetSchema()
        {
            throw new System.NotSupportedException();
        }

        public void ReadXml(XmlReader reader)
        {
            throw new System.NotSupportedException();
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("GetStreamUriResponse", "http://www.onvif.org/ver10/media/wsdl");
            writer.WriteAttributeString("xmlns", "tt", null, "http://www.onvif.org/ver10/schema");
            writer.WriteAttributeString("xmlns", "tds", null, "http://www.onvif.org/ver10/device/wsdl");

            this.mediaUriField.WriteXml(writer);

            writer.WriteEndElement();
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/media/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/media/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "action=setparams&format=text", true)]
    public class StartMulticastStreaming : OnVifBase, IXmlSerializable
    {
        /// <remarks/>
        private string profileTokenField;

        public override OnVifAccess GetAccessLevel => OnVifAccess.actuate;

        public override string TranslateRequest()
        {
            StringBuilder strParams = new StringBuilder();

            Profile profile = OnVifHelper.GetMediaInstance().GetProfile(this.profileTokenField);
            bool bHaveMulticast = false;
            if (profile != null)
            {
                if (profile.VideoEncoderConfiguration != null
                    && profile.VideoEncoderConfiguration.Multicast != null
                    && profile.VideoEncoderConfiguration.Multicast.Address != null)
                {
                    string[] strVideoTokenSplit = profile.VideoEncoderConfiguration.token
                        .Split(new char[] { ':', '.' }, StringSplitOptions.RemoveEmptyEntries);
                    int iStreamIndex = Convert.ToInt32(strVideoTokenSplit[strVideoTokenSplit.Length - 1]
                        .Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries)[1]);

                    if (iStreamIndex > 0)
                    {
                        strParams.AppendFormat("{0}:{1}.p2pconnection_{2}.enabled=true{3}",
                            strVideoTokenSplit[0], strVideoTokenSplit[1], iStreamIndex, Environment.NewLine);
                        bHaveMulticast = true;
                    }
                }

                if (profile.AudioEncoderConfiguration != null
                    && profile.AudioEncoderConfiguration.Multicast != null
                    && profile.AudioEncoderConfiguration.Multicast.Address != null)
                {
                    string[] strAudioTokenSplit = profile.AudioEncoderConfiguration.token
                        .Split(new char[] { ':', '.' }, StringSplitOptions.RemoveEmptyEntries);

                    strParams.AppendFormat("{0}:{1}.p2pconnection_1.enabled=true{2}", strAudioTokenSplit[0], strAudioTokenSplit[1], Environment.NewLine);
                    bHaveMulticast = true;
                }

                if (!bHaveMulticast)
                {
                    throw new SoapException(SoapErrorCode.Receiver,
                                    SoapErrorSubCode.Action,
                                    SoapErrorSubSubCode.IncompleteConfiguration,
                                    SoapFaultDetail.IncompleteConfiguration);
                }
            }
            else
            {
                throw new SoapException(SoapErrorCode.Sender,
                                SoapErrorSubCode.InvalidArgVal,
                                SoapErrorSubSubCode.NoProfile,
                                SoapFaultDetail.NoProfile);
            }

            return base.GenerateSetParamsPayload(strParams.ToString());
        }

        public override string SerializeFromActionRequest(string ionApiPayload, HttpRequestArgs args)
        {
            StartMulticastStreamingResponse response = new StartMulticastStreamingResponse();

            return this.SerializeXmlResponse(response, 8192);
        }

        /// <remarks/>
        public string ProfileToken
        {
            get { return this.profileTokenField; }
            set { this.profileTokenField = value; }
        }

        /// <remarks/>
        public XmlSchema GetSchema()
        {
            throw new System.NotSupportedException();
        }

        public void ReadXml(XmlReader reader)
        {
            while (reader.Read())
            {
                if ((reader.NodeType == XmlNodeType.Element)
                    && reader.LocalName == "ProfileToken")
                {
                    this.ProfileToken = reader.ReadString();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            throw new System.NotSupportedException();
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/media/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/media/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "action=setparams&format=text", true)]
    public class StopMulticastStreaming : OnVifBase, IXmlSerializable
    {
        /// <remarks/>
        private string profileTokenField;

        public override OnVifAccess GetAccessLevel => OnVifAccess.actuate;

        public override string TranslateRequest()
        {
            StringBuilder strParams = new StringBuilder();

            Profile profile = OnVifHelper.GetMediaInstance().GetProfile(this.profileTokenField);
            bool bHaveMulticast = false;
            if (profile != null)
            {
                if (profile.VideoEncoderConfiguration != null
                    && profile.VideoEncoderConfiguration.Multicast != null
                    && profile.VideoEncoderConfiguration.Multicast.Address != null)
                {
                    string[] strVideoTokenSplit = profile.VideoEncoderConfiguration.token
                        .Split(new char[] { ':', '.' }, StringSplitOptions.RemoveEmptyEntries);
                    int iStreamIndex = Convert.ToInt32(strVideoTokenSplit[strVideoTokenSplit.Length - 1]
                        .Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries)[1]);

                    if (iStreamIndex > 0)
                    {
                        strParams.AppendFormat("{0}:{1}.p2pconnection_{2}.enabled=false{3}",
                            strVideoTokenSplit[0], strVideoTokenSplit[1], iStreamIndex, Environment.NewLine);
                        bHaveMulticast = true;
                    }
                }

                if (profile.AudioEncoderConfiguration != null
                    && profile.AudioEncoderConfiguration.Multicast != null
                    && profile.AudioEncoderConfiguration.Multicast.Address != null)
                {
                    string[] strAudioTokenSplit = profile.AudioEncoderConfiguration.token
                        .Split(new char[] { ':', '.' }, StringSplitOptions.RemoveEmptyEntries);

                    strParams.AppendFormat("{0}:{1}.p2pconnection_1.enabled=false{2}", strAudioTokenSplit[0], strAudioTokenSplit[1], Environment.NewLine);
                    bHaveMulticast = true;
                }

                if (!bHaveMulticast)
                {
                    throw new SoapException(SoapErrorCode.Receiver,
                                    SoapErrorSubCode.Action,
                                    SoapErrorSubSubCode.IncompleteConfiguration,
                                    SoapFaultDetail.IncompleteConfiguration);
                }
            }
            else
            {
                throw new SoapException(SoapErrorCode.Sender,
                                SoapErrorSubCode.InvalidArgVal,
                                SoapErrorSubSubCode.NoProfile,
                                SoapFaultDetail.NoProfile);
            }

            return base.GenerateSetParamsPayload(strParams.ToString());
        }

        public override string SerializeFromActionRequest(string ionApiPayload, HttpRequestArgs args)
        {
            StopMulticastStreamingResponse response = new StopMulticastStreamingResponse();

            return this.SerializeXmlResponse(response, 8192);
        }

        /// <remarks/>
        public string ProfileToken
        {
            get { return this.profileTokenField; }
            set { this.profileTokenField = value; }
        }

        /// <remarks/>
        public XmlSchema GetSchema()
        {
            throw new System.NotSupportedException();
        }

        public void ReadXml(XmlReader reader)
        {
            while (reader.Read())
            {
                if ((reader.NodeType == XmlNodeType.Element)
                    && reader.LocalName == "ProfileToken")
                {
                    this.ProfileToken = reader.ReadString();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            throw new System.NotSupportedException();
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/media/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/media/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/media.ion", "action=requestiframe&source={0}&format=text", true)]
    public class SetSynchronizationPoint: OnVifBase, IXmlSerializable
    {
        /// <remarks/>
        private string profileTokenField;

        public override OnVifAccess GetAccessLevel => OnVifAccess.actuate;

        public override Uri GetIonApiRequest(HttpContext context)
        {
            UriBuilder uriBuilder = new UriBuilder(base.GetIonApiRequest(context));

            if (this.GetType().GetCustomAttributes(typeof(IonApiMappingRequestAttribute), true) is IonApiMappingRequestAttribute[] attributes
                && attributes.Length > 0)
            {
                Profile profile = OnVifHelper.GetMediaInstance().GetProfile(this.profileTokenField);
                if (profile?.VideoEncoderConfiguration != null)
                {
                    uriBuilder.Query = String.Format(attributes[0].Query, profile.VideoEncoderConfiguration.token);
                }
            }

            return uriBuilder.Uri;
        }

        public override string TranslateRequest()
        {
            base.m_MustSave = false;
            return base.GenerateSetParamsPayload(String.Empty);
        }

        public override string SerializeFromActionRequest(string ionApiPayload, HttpRequestArgs args)
        {
            SetSynchronizationPointResponse response = new SetSynchronizationPointResponse();
            return this.SerializeXmlResponse(response, 8192);
        }

        /// <remarks/>
        public string ProfileToken
        {
            get { return this.profileTokenField; }
            set { this.profileTokenField = value; }
        }

        /// <remarks/>
        public XmlSchema GetSchema()
        {
            throw new System.NotSupportedException();
        }

        public void ReadXml(XmlReader reader)
        {
            while (reader.Read())
            {
                if ((reader.NodeType == XmlNodeType.Element)
                    && (reader.LocalName == "ProfileToken"))
                {
                    this.profileTokenField = reader.ReadString();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            throw new System.NotSupportedException();
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/media/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/media/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&params=system.ipaddressv4,webserver.port,webserver.sslport,webserver.accepthttpsonly&format=noformat")]
    public class GetSnapshotUri: OnVifBase, IXmlSerializable
    {
        /// <remarks/>
        private string profileTokenField;

        public override OnVifAccess GetAccessLevel => OnVifAccess.readmedia;

        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            var serviceManager = ServiceManager.GetInstance();

            GetSnapshotUriResponse response = new GetSnapshotUriResponse();

            Profile profile = OnVifHelper.GetMediaInstance().GetProfile(this.profileTokenField);
            if( profile == null
                || profile.VideoSourceConfiguration == null
                || profile.VideoEncoderConfiguration == null)
            {
                // don't throw exceptions as it does not seem to be used by Onvif Device Manager
                return this.SerializeXmlResponse(response, 16384);
            }

            Ion.Framework.Service.PropertyDescription ipLink = serviceManager.GetPropertyDescription("system.ipaddressv4");
            string strIpAddress = ipLink?.Value as string;

            ushort webPort = Convert.ToUInt16(serviceManager.GetPropertyDescription("webserver.port")?.Value);
            ushort webSecPort = Convert.ToUInt16(serviceManager.GetPropertyDescription("webserver.sslport")?.Value);

            string strCameraId = profile.VideoEncoderConfiguration.token.Split(new char[] { '.' })[0];
            string strRtspProto = this.Context.Request.Secure ? "https" : "http";
            ushort rtspProtoPort = this.Context.Request.Secure ? webSecPort : webPort;

            response.MediaUri = new MediaUri()
            {
                Uri = $"{strRtspProto}://{strIpAddress}:{rtspProtoPort}/services/media.ion?sel=jpeg&source={strCameraId}",
                Timeout = "PT10S"
            };

            OnVifHelper.GetMediaInstance().UpdateOnVifSnapshotSource(strCameraId, DateTime.UtcNow.AddSeconds(10));

            return this.SerializeXmlResponse(response, 16384);
        }

        /// <remarks/>
        public string ProfileToken
        {
            get { return this.profileTokenField; }
            set { this.profileTokenField = value; }
        }

        /// <remarks/>
        public XmlSchema GetSchema()
        {
            throw new System.NotSupportedException();
        }

        public void ReadXml(XmlReader reader)
        {
            while (reader.Read())
            {
                if ((reader.NodeType == XmlNodeType.Element)
                    && reader.LocalName == "ProfileToken")
                {
                    this.profileTokenField = reader.ReadString();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            throw new System.NotSupportedException();
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/media/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/media/wsdl", IsNullable = false)]
    public class GetSnapshotUriResponse : IXmlSerializable
    {
        /// <remarks/>
        private MediaUri mediaUriField;

        /// <remarks/>
        public MediaUri MediaUri
        {
            get { return this.mediaUriField; }
            set { this.mediaUriField = value; }
        }

        /// <remarks/>
        public XmlSchema GetSchema()
        {
            throw new System.NotSupportedException();
        }

        public void ReadXml(XmlReader reader)
        {
            throw new System.NotSupportedException();
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("GetSnapshotUriResponse", "http://www.onvif.org/ver10/media/wsdl");
            writer.WriteAttributeString("xmlns", "tt", null, "http://www.onvif.org/ver10/schema");
            writer.WriteAttributeString("xmlns", "tds", null, "http://www.onvif.org/ver10/device/wsdl");

            if(this.mediaUriField == null)
            {
                this.mediaUriField = new MediaUri();
                this.mediaUriField.Uri = String.Empty;
            }
            this.mediaUriField.WriteXml(writer);

            writer.WriteEndElement();
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ReceiverConfiguration
    {
        /// <remarks/>
        private ReceiverMode modeField;

        /// <remarks/>
        private string mediaUriField;

        /// <remarks/>
        private StreamSetup streamSetupField;

        /// <remarks/>
        private System.Xml.XmlElement[] anyField;

        /// <remarks/>
        private System.Xml.XmlAttribute[] anyAttrField;

        /// <remarks/>
        public ReceiverMode Mode
        {
            get { return this.modeField; }
            set { this.modeField = value; }
        }

        /// <remarks/>
        [XmlElement(DataType = "anyURI")]
        public string MediaUri
        {
            get { return this.mediaUriField; }
            set { this.mediaUriField = value; }
        }

        /// <remarks/>
        public StreamSetup StreamSetup
        {
            get { return this.streamSetupField; }
            set { this.streamSetupField = value; }
        }
        /// <remarks/>
        [XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] Any
        {
            get { return this.anyField; }
            set { this.anyField = value; }
        }

        /// <remarks/>
        [XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr
        {
            get { return this.anyAttrField; }
            set { this.anyAttrField = value; }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class Receiver
    {
        /// <remarks/>
        private string tokenField;

        /// <remarks/>
        private ReceiverConfiguration configurationField;

        /// <remarks/>
        private System.Xml.XmlElement[] anyField;

        /// <remarks/>
        private System.Xml.XmlAttribute[] anyAttrField;

        /// <remarks/>
        public string Token
        {
            get { return this.tokenField; }
            set { this.tokenField = value; }
        }

        /// <remarks/>
        public ReceiverConfiguration Configuration
        {
            get { return this.configurationField; }
            set { this.configurationField = value; }
        }

        /// <remarks/>
        [XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] Any
        {
            get { return this.anyField; }
            set { this.anyField = value; }
        }

        /// <remarks/>
        [XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr
        {
            get { return this.anyAttrField; }
            set { this.anyAttrField = value; }
        }
    }
}
