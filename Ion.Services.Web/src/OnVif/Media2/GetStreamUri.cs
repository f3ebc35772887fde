namespace Ion.Services.Web.OnVif.Media2
{
    using System;
    using System.Reflection;
    using System.Xml;
    using System.Xml.Serialization;
    using Ion.Services.Web.Core;
    using Ion.Services.Web.OnVif.Common;
    using Ion.Services.Web.OnVif.Media2.Common;
    using Ion.Services.Media.Common;
    using Ion.Framework.Core;
    using Ion.Framework.Logging;
    using Ion.Services.Web.OnVif;
    using Ion.Soap.Common;

    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.0.30319.18020")]
    [System.ComponentModel.DesignerCategory("code")]
    [XmlType(AnonymousType=true, Namespace="http://www.onvif.org/ver20/media/wsdl")]
    [XmlRoot("GetStreamUri", Namespace="http://www.onvif.org/ver20/media/wsdl", IsNullable=false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&params=system.datetime", false)]
    public class GetStreamUri : OnVifBase, IXmlSerializable
    {
        private string protocolField;
        private string profileTokenField;

        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.readmedia; }
        }

        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            GetStreamUriResponse response = new GetStreamUriResponse();

            if (String.IsNullOrEmpty(protocolField))
            {
                throw new SoapException(MethodBase.GetCurrentMethod().DeclaringType.Name,
                                        SoapErrorCode.Sender,
                                        SoapErrorSubCode.InvalidArgVal,
                                        SoapErrorSubSubCode.InvalidStreamSetup,
                                        SoapFaultDetail.InvalidStreamSetup);
            }

            MediaProfile profile = OnVifHelper.GetMediaInstance().GetMediaProfile(this.profileTokenField);
            if (profile != null && profile.Configurations != null)
            {
                IServiceManager sm = ServiceManager.GetInstance();
                string ip = Convert.ToString(sm.GetPropertyDescription("system.ipaddressv4").Value);
                Int32 httpPort = Convert.ToInt32(sm.GetPropertyDescription("webserver.port").Value);
                Int32 httpPortSSL = Convert.ToInt32(sm.GetPropertyDescription("webserver.sslport").Value);
                Int32 rtspPort = Convert.ToInt32(sm.GetPropertyDescription("rtspserver.port").Value);
                Int32 rtspSessionTimeout = Convert.ToInt32(sm.GetPropertyDescription("rtspserver.sessiontimeout").Value);

                var prependSecureServer = "http";
                var prependPort = httpPort;
                if (Context.Request.Secure)
                {
                    prependSecureServer = "https";
                    prependPort = httpPortSSL;
                }

                var iService = (IRtspServer) sm.GetService("RtspServerService");
                if (iService != null)
                {
                    string uri = OnVifHelper.GetMediaInstance().GetMediaSessionUri(profile, protocolField).Replace("media.stm", "onvif.stm");
                    if (protocolField == "RtspUnicast" || protocolField == "RtspMulticast" || protocolField == "RTSP")
                    {
                        response.Uri = String.Format("rtsp://{0}:{1}{2}", ip, rtspPort, uri);
                    }
                    else if (protocolField == "RtspOverHttp")
                    {
                        response.Uri = String.Format("{0}://{1}:{2}/services/{3}", prependSecureServer, ip, prependPort, uri);
                    }
               }
                else
                {
                    IonLogger.GetInstance().Log(TraceModule.XML, TraceLevel.error, "OnVifMedia2::GetStreamUri: requesting HTTP could not fetch ressource to generate a uri");
                }
            }
            else
            {
                throw new SoapException(MethodBase.GetCurrentMethod().DeclaringType.Name,
                                        SoapErrorCode.Sender,
                                        SoapErrorSubCode.InvalidArgVal,
                                        SoapErrorSubSubCode.NoProfile,
                                        SoapFaultDetail.NoProfile);
            }

            return this.SerializeXmlResponse(response, 1 << 14); // 16kb
        }

        public string Protocol
        {
            get { return this.protocolField; }
            set { this.protocolField = value; }
        }

        public string ProfileToken
        {
            get { return this.profileTokenField; }
            set { this.profileTokenField = value; }
        }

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
                    if (reader.LocalName == "ProfileToken")
                    {
                        ProfileToken = reader.ReadString();
                    }
                    else if (reader.LocalName == "Protocol")
                    {
                        Protocol = reader.ReadString();
                    }
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            throw new NotSupportedException();
        }
    }

    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.0.30319.18020")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [XmlType(AnonymousType=true, Namespace="http://www.onvif.org/ver20/media/wsdl")]
    [XmlRoot("GetStreamUriResponse", Namespace="http://www.onvif.org/ver20/media/wsdl", IsNullable=false)]
    public class GetStreamUriResponse : IXmlSerializable
    {
        private string uriField;

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            throw new NotSupportedException();
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(nameof(GetStreamUriResponse), OnVifService.MEDIANAMESPACE2);
            writer.WriteElementString(nameof(Uri), uriField);
            writer.WriteEndElement();
        }

        [XmlElement(DataType="anyURI")]
        public string Uri
        {
            get { return this.uriField; }
            set { this.uriField = value; }
        }
    }
}
