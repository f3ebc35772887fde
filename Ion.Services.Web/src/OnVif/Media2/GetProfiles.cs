namespace Ion.Services.Web.OnVif.Media2
{
    using System.Collections.Generic;
    using DateTime = System.DateTime;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Xml;
    using System.Xml.Serialization;
    using Ion.Services.Web.OnVif.Media2.Common;
    using Ion.Services.Web.OnVif.Common;
    using Ion.Soap.Common;
    using System;
    using Ion.Services.Web.Core;
    using System.Security.Cryptography;
    using Ion.Framework.Core;
    using Ion.Framework.Service;
    using Ion.Services.Web.OnVif.Media2.Common.Serializers.GetProfilesResponse;
    using System.Xml.Schema;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver20/media/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", IsNullable=false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&params=system.datetime&format=noformat")]
    public class GetProfiles : OnVifBase, IXmlSerializable
    {
        private static readonly object s_LockObject = new object();

        private string tokenField;

        private string[] typeField;

        public override OnVifAccess GetAccessLevel => OnVifAccess.readmedia;

        #region GET handling

        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            bool bTypeAll = false;

            // check if all profile types should be returned.
            if (this.typeList != null && this.typeList.Contains("All"))
            {
                bTypeAll = true;
            }

            // serialize data

            lock (s_LockObject)
            {
                IServiceManager sm = ServiceManager.GetInstance();

                // build response
                GetProfilesResponse data = new GetProfilesResponse();

                int boardId = this.Context.ListenerBindingInfo.BoardId;

                List<MediaProfile> profileList = new List<MediaProfile>();

                List<MediaProfile> profiles = OnVifHelper.GetMediaInstance().GetMediaProfileList(boardId);

                //If the profile is associated to a source or encoder/decoder then update the video profile
                OnVifHelper.GetMediaInstance().UpdateMediaProfilesFromMediaAssociation();

                //Iterate through the list of created media profiles
                foreach (MediaProfile mp in profiles)
                {
                    //If token field is specified then only want the profile matching that token
                    if (this.tokenField == null || string.Compare(mp.token, this.tokenField, false) == 0)
                    {
                        if (mp.Configurations.VideoSource != null)
                        {
                            if (mp.Configurations.VideoEncoder != null)
                            {
                                string[] splittedEncoder = mp.Configurations.VideoEncoder.token.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);

                                string sEncoderEnabled = splittedEncoder[0] + "." + splittedEncoder[1] + ".enabled";

                                var encPropDesc = sm.GetPropertyDescription(sEncoderEnabled);
                                //Do not send profiles for disabled streams
                                if (encPropDesc == null || !Convert.ToBoolean(encPropDesc.Value))
                                {
                                    continue;
                                }
                            }
                        }

                        if (mp.Configurations.VideoSource != null && mp.Configurations.VideoEncoder != null)
                        {
                            OnVifHelper.GetMediaInstance().UpdateVideoSourceConfiguration2(mp.Configurations.VideoSource.token);
                        }

                        if (mp.Configurations.VideoEncoder != null)
                        {
                            OnVifHelper.GetMediaInstance().UpdateVideoEncoder2Configuration(mp.Configurations.VideoEncoder.token);
                        }

                        if (mp.Configurations.AudioSource != null && mp.Configurations.AudioEncoder != null)
                        {
                            OnVifHelper.GetMediaInstance().UpdateAudioSourceConfiguration2(mp.Configurations.AudioSource.token);
                            OnVifHelper.GetMediaInstance().UpdateAudioEncoder2Configuration(mp.Configurations.AudioEncoder.token);
                        }

                        if (mp.Configurations.AudioOutput != null && mp.Configurations.AudioDecoder != null)
                        {
                            OnVifHelper.GetMediaInstance().UpdateAudioOutputConfiguration(mp.Configurations.AudioOutput.token);
                            OnVifHelper.GetMediaInstance().UpdateAudioDecoderConfiguration(mp.Configurations.AudioDecoder.token);
                        }

                        if (mp.Configurations.PTZ != null)
                        {
                            OnVifHelper.GetPtzInstance().UpdatePtzConfiguration(mp.Configurations.PTZ.token);
                        }

                        // create a new profile instance having the same information as the given profile
                        MediaProfile profile = new MediaProfile();
                        profile.Configurations = new ConfigurationSet();

                        profile.token = mp.token;
                        profile.@fixed = mp.@fixed;
                        profile.fixedSpecified = true;
                        profile.Name = mp.Name;
                        profile.BoardId = mp.BoardId;

                        profileList.Add(profile);

                        if (bTypeAll || typeList.Contains("Analytics"))
                        {
                            profile.Configurations.Analytics = mp.Configurations.Analytics;
                        }

                        if (bTypeAll || typeList.Contains("AudioDecoder"))
                        {
                            profile.Configurations.AudioDecoder = mp.Configurations.AudioDecoder;
                        }

                        if (bTypeAll || typeList.Contains("AudioEncoder"))
                        {
                            profile.Configurations.AudioEncoder = mp.Configurations.AudioEncoder;
                        }

                        if (bTypeAll || typeList.Contains("AudioOutput"))
                        {
                            profile.Configurations.AudioOutput = mp.Configurations.AudioOutput;
                        }

                        if (bTypeAll || typeList.Contains("AudioSource"))
                        {
                            profile.Configurations.AudioSource = mp.Configurations.AudioSource;
                        }

                        if (bTypeAll || typeList.Contains("Metadata"))
                        {
                            profile.Configurations.Metadata = mp.Configurations.Metadata;
                        }

                        if (bTypeAll || typeList.Contains("PTZ"))
                        {
                            profile.Configurations.PTZ = mp.Configurations.PTZ;
                        }

                        if (bTypeAll || typeList.Contains("VideoEncoder"))
                        {
                            profile.Configurations.VideoEncoder = mp.Configurations.VideoEncoder;
                        }

                        if (bTypeAll || typeList.Contains("VideoSource"))
                        {
                            profile.Configurations.VideoSource = mp.Configurations.VideoSource;
                        }
                    }
                }

                if (!string.IsNullOrEmpty(this.tokenField) && profileList.Count == 0)
                {
                    // no profile found for the given token.
                    throw new SoapException("GetProfiles", SoapErrorCode.Sender, SoapErrorSubCode.Action, SoapErrorSubSubCode.NoProfile, SoapFaultDetail.NoProfile);
                }

                data.Profiles = profileList.ToArray();

                baseTime = DateTime.Now;

                return OnVifService.Serialize(data);
            }
        }

        #endregion

        /// <remarks/>
        public string Token {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElement("Type")]
        public string[] Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        private List<string> typeList = new List<string>();
        private DateTime baseTime = DateTime.Now;

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            throw new NotImplementedException();
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.LocalName == "Token")
                    {
                        this.tokenField = reader.ReadString();
                    }
                    else if (reader.LocalName == "Type")
                    {
                        String str = reader.ReadString();

                        this.typeList.Add(str);
                    }
                }
            }
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            // the method is to serialize XML response in case of HTTP GET method.
            throw new NotImplementedException();
        }

        #endregion
    }
}
