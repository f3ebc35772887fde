#region Using Directives

using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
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

#endregion

namespace Ion.Services.Web.OnVif.Media
{
    [GeneratedCode("xsd", "4.0.30319.17929")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/media/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/media/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&params=system.datetime", false)]
    public class GetProfiles : OnVifBase
    {
        private DateTime baseTime = DateTime.Now;

        private static Object s_LockObject = new object();

        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.readmedia; }
        }

        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            lock (s_LockObject)
            {
                ServiceManager serviceManager = ServiceManager.GetInstance();

                GetProfilesResponse response = new GetProfilesResponse();
                int boardId = this.Context.ListenerBindingInfo.BoardId;

                List<Profile> list = new List<Profile>();
                List<Profile> profiles = OnVifHelper.GetMediaInstance().GetProfileList(boardId);
                // As in Media2's GetProfiles: the association is refreshed, and every profile is listed.
                OnVifHelper.GetMediaInstance().UpdateProfilesFromMediaAssociation();

                foreach (Profile profile in profiles)
                {
                    {
                        if (profile.VideoSourceConfiguration != null)
                        {
                            OnVifHelper.GetMediaInstance().UpdateVideoSourceConfiguration2(profile.VideoSourceConfiguration.token);

                            if (profile.VideoEncoderConfiguration != null)
                            {
                                OnVifHelper.GetMediaInstance().UpdateVideoEncoderConfiguration2(profile.VideoEncoderConfiguration.token);
                            }

                            if (profile.VideoSourceConfiguration.Bounds != null)
                            {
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

                                list.Add(profile);
                            }
                        }
                        else
                        {
                            list.Add(profile);
                        }
                    }
                }

                response.Profiles = list.ToArray();
                this.baseTime = DateTime.Now;
                return OnVifService.Serialize(response);
            }
        }
    }

    [GeneratedCode("xsd", "4.0.30319.17929")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/media/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/media/wsdl", IsNullable = false)]
    public class GetProfilesResponse : IXmlSerializable
    {
        private Ion.Services.Web.OnVif.Common.Profile[] profilesField;


        [XmlElement("Profiles")]
        public Ion.Services.Web.OnVif.Common.Profile[] Profiles
        {
            get { return this.profilesField; }
            set { this.profilesField = value; }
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
            writer.WriteStartElement("GetProfilesResponse", "http://www.onvif.org/ver10/media/wsdl");
            writer.WriteAttributeString("xmlns", Ion.Framework.CommonNamespaces.OnVifSchemaNamespacePrefix, null, Ion.Framework.CommonNamespaces.OnVifSchemaNamespace);
            writer.WriteAttributeString("xmlns", Ion.Framework.CommonNamespaces.OnVifDeviceNamespacePrefix, null, Ion.Framework.CommonNamespaces.OnVifDeviceNamespace);
            writer.WriteAttributeString("xmlns", Ion.Framework.CommonNamespaces.RuleEngineNamespacePrefix, null, Ion.Framework.CommonNamespaces.RuleEngineNamespace);
            writer.WriteAttributeString("xmlns", Ion.Framework.CommonNamespaces.AnalyticsNamespacePrefix, null, Ion.Framework.CommonNamespaces.AnalyticsNamespace);
            writer.WriteAttributeString("xmlns", Ion.Framework.CommonNamespaces.AnalyticsEngineNamespacePrefix, null, Ion.Framework.CommonNamespaces.AnalyticsEngineNamespace);
            foreach (Profile profile in this.Profiles)
            {
                writer.WriteStartElement("Profiles");
                profile.WriteXml(writer);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
    }
}
