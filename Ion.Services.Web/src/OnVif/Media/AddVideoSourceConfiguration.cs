using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Ion.Soap.Common;
using Ion.Services.Web.Core;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Media
{
using System.Xml.Serialization;


/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/media/wsdl")]
[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", IsNullable=false)]
[IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=text&internal=true", false)]
    public class AddVideoSourceConfiguration : OnVifBase, IXmlSerializable
    {
        private string profileTokenField;

    private string configurationTokenField;
    
    #region Implementation of Abstract Methods
    //===================================================================
    override public OnVifAccess GetAccessLevel
    {
        get
        {
            return OnVifAccess.actuate;
        }
    }
    //===================================================================
    override public string SerializeFromGetRequest(HttpRequestArgs args)
    {
        AddVideoSourceConfigurationResponse response = new AddVideoSourceConfigurationResponse();

        var profile = OnVifHelper.GetMediaInstance().GetProfile(profileTokenField);
        if (profile == null)
        {
            throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.NoProfile, SoapFaultDetail.NoProfile);
        }

        var config = OnVifHelper.GetMediaInstance().GetVideoSourceConfiguration(configurationTokenField);
        if (config == null)
        {
            throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.NoConfig, SoapFaultDetail.NoConfig);
        }

        if (profile.VideoSourceConfiguration != null)
        {
            profile.VideoSourceConfiguration.UseCount--;
            profile.VideoSourceConfiguration = null;
        }

        profile.VideoSourceConfiguration = config;
        profile.VideoSourceConfiguration.UseCount += 1;
        OnVifHelper.GetMediaInstance().UpdateProfileConfiguration(profile);

        OnVifHelper.GetMediaInstance().SyncMediaProfiles();

        return SerializeXmlResponse(response, 1024);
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

        /// <remarks/>
        public string ConfigurationToken
        {
            get
            {
                return this.configurationTokenField;
            }
            set
            {
                this.configurationTokenField = value;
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
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.LocalName == "ProfileToken")
                    {
                        this.profileTokenField = reader.ReadString();
                    }
                    else if (reader.LocalName == "ConfigurationToken")
                    {
                        this.configurationTokenField = reader.ReadString();
                    }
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
