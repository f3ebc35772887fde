#region Using Directives

using System;
using System.CodeDom.Compiler;
using System.ComponentModel;

using Ion.Services.Web.Core;
using Ion.Services.Cloud.Common;
using System.Xml.Serialization;
using Ion.Services.Core.Common;
using System.Xml.Schema;
using System.Xml;
using Ion.Framework.Core;
using Ion.Framework.Service;
using System.Xml.Serialization;
using Ion.Framework;
using Ion.OnVif;
using Ion.Services.Core;
using Ion.Services.Core.Common;
using Ion.Services.Media.Common;
using Ion.Services.Ports.Common;
using Ion.Services.Web;
using Ion.Services.Web.Core;
using Ion.Services.Web.OnVif.Common;
using Ion.Soap.Common;

#endregion

namespace Ion.Services.Web.OnVif.Media
{
    [GeneratedCode("xsd", "4.0.30319.17929")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/media/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/media/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&params=system.datetime", false)]
    public class GetProfile : OnVifBase, IXmlSerializable
    {
        private string profileTokenField;

        private static Object s_LockObject = new object();

        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.readmedia; }
        }

        public override Uri GetIonApiRequest(Ion.Services.Web.Core.HttpContext context)
        {
            UriBuilder builder = new UriBuilder(base.GetIonApiRequest(context));
            return builder.Uri;
        }

        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            lock (s_LockObject)
            {
                Ion.Services.Web.OnVif.Common.Profile profile;
                GetProfileResponse response = new GetProfileResponse();

                profile = OnVifHelper.GetMediaInstance().GetProfile(this.ProfileToken);
                if (profile == null)
                {
                    throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.NoToken, SoapFaultDetail.NoProfile);
                }
                else
                {
                    if (OnVifHelper.GetMediaInstance().UpdateProfilesFromMediaAssociation())
                    {
                        if ((profile.VideoSourceConfiguration != null) && (profile.VideoEncoderConfiguration != null))
                        {
                            OnVifHelper.GetMediaInstance().UpdateVideoSourceConfiguration2(profile.VideoSourceConfiguration.token);
                        }
                        if (profile.VideoEncoderConfiguration != null)
                        {
                            OnVifHelper.GetMediaInstance().UpdateVideoEncoderConfiguration2(profile.VideoEncoderConfiguration.token);
                        }
                        if ((profile.AudioSourceConfiguration != null) && (profile.AudioEncoderConfiguration != null))
                        {
                            OnVifHelper.GetMediaInstance().UpdateAudioSourceConfiguration2(profile.AudioSourceConfiguration.token);
                            OnVifHelper.GetMediaInstance().UpdateAudioEncoderConfiguration2(profile.AudioEncoderConfiguration.token);
                        }
                        if ((profile.Extension != null) && (profile.Extension.AudioOutputConfiguration != null) && (profile.Extension.AudioDecoderConfiguration != null))
                        {
                            OnVifHelper.GetMediaInstance().UpdateAudioOutputConfiguration(profile.Extension.AudioOutputConfiguration.token);
                            OnVifHelper.GetMediaInstance().UpdateAudioDecoderConfiguration(profile.Extension.AudioDecoderConfiguration.token);
                        }
                        if (profile.PTZConfiguration != null)
                        {
                            OnVifHelper.GetPtzInstance().UpdatePtzConfiguration(profile.PTZConfiguration.token);
                        }
                    }

                    response.Profile = profile;
                }
                return OnVifService.Serialize(response);
            }
        }

        public string ProfileToken
        {
            get
            {
                return this.profileTokenField;
            }
            set
            {
                this.profileTokenField = value;
            }
        }
        
        public XmlSchema GetSchema()
        {
            throw new NotImplementedException();
        }

        public void ReadXml(XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "ProfileToken")
                {
                    this.profileTokenField = reader.ReadString();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            throw new NotImplementedException();
        }
    }
    
    [GeneratedCode("xsd", "4.0.30319.17929")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/media/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/media/wsdl", IsNullable = false)]
    public class GetProfileResponse : IXmlSerializable
    {
        private Ion.Services.Web.OnVif.Common.Profile profileField;

        public Ion.Services.Web.OnVif.Common.Profile Profile
        {
            get
            {
                return this.profileField;
            }
            set
            {
                this.profileField = value;
            }
        }

        public XmlSchema GetSchema()
        {
            throw new NotImplementedException();
        }

        public void ReadXml(XmlReader reader)
        {
            throw new NotImplementedException();
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("GetProfileResponse", Ion.Framework.CommonNamespaces.OnVifMediaNamespace);
            writer.WriteAttributeString("xmlns", Ion.Framework.CommonNamespaces.OnVifSchemaNamespacePrefix, null, Ion.Framework.CommonNamespaces.OnVifSchemaNamespace);
            writer.WriteAttributeString("xmlns", Ion.Framework.CommonNamespaces.OnVifDeviceNamespacePrefix, null, Ion.Framework.CommonNamespaces.OnVifDeviceNamespace);
            writer.WriteAttributeString("xmlns", Ion.Framework.CommonNamespaces.RuleEngineNamespacePrefix, null, Ion.Framework.CommonNamespaces.RuleEngineNamespace);
            writer.WriteAttributeString("xmlns", Ion.Framework.CommonNamespaces.AnalyticsNamespacePrefix, null, Ion.Framework.CommonNamespaces.AnalyticsNamespace);
            writer.WriteAttributeString("xmlns", Ion.Framework.CommonNamespaces.AnalyticsEngineNamespacePrefix, null, Ion.Framework.CommonNamespaces.AnalyticsEngineNamespace);

            writer.WriteStartElement("Profile");
            this.profileField.WriteXml(writer);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
    }

}
