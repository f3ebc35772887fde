namespace Ion.Services.Web.OnVif.Media2
{
    using Ion.Framework.Core;
    using Ion.Services.Core.Common;
    using Ion.Services.Media.Common;
    using Ion.Services.Web.Core;
    using Ion.Services.Web.OnVif.Media2.Common;
    using System;
    using System.Collections.Generic;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Xml;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using Ion.Services.Web.OnVif.Common;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver20/media/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", IsNullable=false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=text&internal=true")]
    public class CreateProfile : 
      OnVifBase,
      IXmlSerializable
    {

        private string nameField;
        
        private Ion.Services.Web.OnVif.Media2.Common.ConfigurationRef[] configurationField;

        public override OnVifAccess GetAccessLevel => OnVifAccess.actuate;

        #region GET handling

        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            // build response
            CreateProfileResponse data = new CreateProfileResponse();

            // create media profile
            var mp = OnVifHelper.GetMediaInstance().CreateMediaProfile(this.nameField, this.configurationField, this.Context.ListenerBindingInfo.BoardId);

            data.Token = mp.token;

            OnVifHelper.GetMediaInstance().SendMediaProfileChangedEvent(mp.token);

            return base.SerializeXmlResponse(data, 8 * 1024);
        }

        #endregion
        

        /// <remarks/>
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Configuration")]
        public Ion.Services.Web.OnVif.Media2.Common.ConfigurationRef[] Configuration {
            get {
                return this.configurationField;
            }
            set {
                this.configurationField = value;
            }
        }
        public System.Xml.Schema.XmlSchema GetSchema() {
            throw new System.NotImplementedException();
        }
        
        public void ReadXml(System.Xml.XmlReader reader) {
            List<Common.ConfigurationRef> configRefList = new List<Common.ConfigurationRef>();

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.LocalName == "Name")
                    {
                        this.nameField = reader.ReadString();
                    }
                    else if (reader.LocalName == "Configuration")
                    {
                        Common.ConfigurationRef configRef = new Common.ConfigurationRef();
                        configRef.ReadXml(reader);

                        configRefList.Add(configRef);
                    }
                }
            }

            this.configurationField = configRefList.ToArray();
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            // the method is to serialize XML response in case of HTTP GET method.
            throw new NotImplementedException();
        }
    }
}
