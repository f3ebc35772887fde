namespace Ion.Services.Web.OnVif.Media2
{
    using System;
    using System.Xml;
    using System.Xml.Serialization;
    using Ion.Services.Web.Core;
    using Ion.Services.Web.OnVif.Media2.Common;
    using Ion.Services.Media.Common;
    using Ion.Framework.Core;
    using Ion.Framework.Logging;
    using Ion.Services.Web.OnVif;
    using Ion.Services.Core.Common;
    using Ion.Soap.Common;

    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.0.30319.18020")]
    [System.ComponentModel.DesignerCategory("code")]
    [XmlType(AnonymousType=true, Namespace="http://www.onvif.org/ver20/media/wsdl")]
    [XmlRoot("SetSynchronizationPoint", Namespace="http://www.onvif.org/ver20/media/wsdl", IsNullable=false)]
    [IonApiMappingRequest("/services/media.ion", "action=requestiframe&source={0}&format=text", true)]
    public class SetSynchronizationPoint : OnVifBase, IXmlSerializable
    {
        private string profileTokenField;

        public override Uri GetIonApiRequest(HttpContext context)
        {
            UriBuilder uri = new UriBuilder(base.GetIonApiRequest(context));
            IonApiMappingRequestAttribute[] att = GetType().GetCustomAttributes(typeof(IonApiMappingRequestAttribute), true) as IonApiMappingRequestAttribute[];
            if (att != null && att.Length > 0)
            {
                MediaProfile profile = OnVifHelper.GetMediaInstance().GetMediaProfile(this.profileTokenField);
                if (profile != null && profile.Configurations.VideoEncoder != null)
                {
                    uri.Query = String.Format(att[0].Query, profile.Configurations.VideoEncoder.token);
                }
            }

            return uri.Uri;
        }


        public override string TranslateRequest()
        {
            m_MustSave = false;
            return GenerateSetParamsPayload(String.Empty);
        }

        public override string SerializeFromActionRequest(string ionApiPayload, HttpRequestArgs args)
        {
            SetSynchronizationPointResponse response = new SetSynchronizationPointResponse();
            return SerializeXmlResponse(response, 1 << 13);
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
                if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "ProfileToken")
                {
                    ProfileToken = reader.ReadString();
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
    [System.ComponentModel.DesignerCategory("code")]
    [XmlType(AnonymousType=true, Namespace="http://www.onvif.org/ver20/media/wsdl")]
    [XmlRoot("SetSynchronizationPointResponse", Namespace="http://www.onvif.org/ver20/media/wsdl", IsNullable=false)]
    public class SetSynchronizationPointResponse : IXmlSerializable
    {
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
            writer.WriteStartElement("SetSynchronizationPointResponse", OnVifService.MEDIANAMESPACE2);
            writer.WriteEndElement();
        }
    }
}
