using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Soap = Ion.Soap.Common;
using Ion.Services.Web.Core;
using Ion.Services.Web.OnVif.Common;
using System.Text;

namespace Ion.Services.Web.OnVif.Media
{
using System.Xml.Serialization;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/media/wsdl")]
[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", IsNullable=false)]
[IonApiMappingRequest("/services/configuration.ion", "action=setparams&format=text", true)]
public class RemoveAudioEncoderConfiguration : OnVifBase, IXmlSerializable
{
    private string profileTokenField;

    
    #region Implementation of Abstract Methods

    //===================================================================
    override public string TranslateRequest()
    {
        var profileStringMapping = new StringBuilder();
        m_MustSave = true;

        var profile = OnVifHelper.GetMediaInstance().GetProfile(profileTokenField);
        if (profile == null)
        {
            throw new Soap.Common.SoapException(Soap.Common.SoapErrorCode.Sender, Soap.Common.SoapErrorSubCode.InvalidArgVal, Soap.Common.SoapErrorSubSubCode.NoProfile, Soap.Common.SoapFaultDetail.NoProfile);
        }

        OnVifHelper.GetMediaInstance().UpdateProfilesFromMediaAssociation();
        
        if ((profile != null) && (profile.AudioEncoderConfiguration != null))
        {
            profile.AudioEncoderConfiguration.UseCount--;
            profile.AudioEncoderConfiguration = null;

            OnVifHelper.GetMediaInstance().UpdateProfileConfiguration(profile);

            //only update the media association if the profile has a video source and encoder configured
            if (profile.@fixed && profile.VideoSourceConfiguration != null && profile.VideoEncoderConfiguration != null)
            {
                OnVifHelper.GetMediaInstance().SyncProfileAudio(profile);
                string mediaAssociation = OnVifHelper.GetMediaInstance().GetMediaAssociationFromProfileConfiguration(profile);
                profileStringMapping.Append(profile.VideoSourceConfiguration.token + ".mediaassociation=" + mediaAssociation + Environment.NewLine);
            }
        }

        return GenerateSetParamsPayload(profileStringMapping.ToString());
    }
    //===================================================================
    override public string SerializeFromActionRequest(string ionApiPayload, HttpRequestArgs args)
    {
        OnVifHelper.GetMediaInstance().UpdateProfilesFromMediaAssociation();
        OnVifHelper.GetMediaInstance().SyncMediaProfiles();

        return SerializeXmlResponse(new RemoveAudioEncoderConfigurationResponse(), 1024);
    }
    #endregion

    /// <remarks/>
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
    

    #region Implementation of IXmlSerializable members
    //===================================================================
    public System.Xml.Schema.XmlSchema GetSchema()
    {
        throw new NotImplementedException();
    }

    //===================================================================
    public void ReadXml(XmlReader reader)
    {
        while (reader.Read())
        {
            if ((reader.NodeType == XmlNodeType.Element) && (reader.LocalName == "ProfileToken"))
            {
                this.profileTokenField = reader.ReadString();                    
            }
        }
    }

    //===================================================================
    public void WriteXml(XmlWriter writer)
    {
        throw new NotImplementedException();
    }
    #endregion        
}
}
