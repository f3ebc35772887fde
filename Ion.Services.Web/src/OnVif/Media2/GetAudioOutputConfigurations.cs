namespace Ion.Services.Web.OnVif.Media2 {
    using System;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using Ion.Framework.Helpers;
    using Ion.Services.Web.Core;
    using Ion.Services.Web.OnVif.Common;
    using Ion.Services.Web.OnVif.Media2.Common;
    using Ion.Soap.Common;


    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver20/media/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", IsNullable=false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true")]
    public class GetAudioOutputConfigurations : OnVifBase, System.Xml.Serialization.IXmlSerializable {
        
        private string configurationTokenField;
        
        private string profileTokenField;

        public override OnVifAccess GetAccessLevel {

            get {

                return OnVifAccess.readmedia;
            }
        }

        public override Uri GetIonApiRequest(Ion.Services.Web.Core.HttpContext context) {

            if (!String.IsNullOrEmpty(this.configurationTokenField)) {

                if (null == OnVifHelper.GetMediaInstance().GetAudioOutputConfiguration(this.configurationTokenField)) {

                    throw new SoapException("GetAudioOutputConfigurations", SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgs, SoapErrorSubSubCode.NoConfig, SoapFaultDetail.NoConfig);
                }
            }
            else if (!String.IsNullOrEmpty(this.profileTokenField)) {

                if (null == OnVifHelper.GetMediaInstance().GetMediaProfile(this.profileTokenField)) {

                    throw new SoapException("GetAudioOutputConfigurations", SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgs, SoapErrorSubSubCode.NoConfig, SoapFaultDetail.NoConfig);
                }
            }

            UriBuilder builder = new UriBuilder(base.GetIonApiRequest(context));

            return builder.Uri;
        }

        public override string SerializeFromGetRequest(HttpRequestArgs args) {

            IOnVifServiceMedia onvifService = (IOnVifServiceMedia)OnVifHelper.GetInstance();
            GetAudioOutputConfigurationsResponse response = new GetAudioOutputConfigurationsResponse();
            var configurations = new List<AudioOutputConfiguration>();
            
            if (!String.IsNullOrEmpty(this.configurationTokenField)) {
                
                // Update the configuration token to allow on the fly change with standard ION API selector
                onvifService.UpdateAudioOutputConfiguration(this.configurationTokenField);
                configurations.Add(onvifService.GetAudioOutputConfiguration(this.configurationTokenField));
            }
            else if (!String.IsNullOrEmpty(this.profileTokenField)) {

                MediaProfile profile = onvifService.GetMediaProfile(this.profileTokenField);
                
                if (null != profile && null != profile.Configurations && null != profile.Configurations.AudioOutput) {
                    
                    // Update the configuration token to allow on the fly change with standard ION API selector
                    var configurationToken = profile.Configurations.AudioOutput.token;
                    onvifService.UpdateAudioOutputConfiguration(configurationToken);
                    configurations.Add(onvifService.GetAudioOutputConfiguration(configurationToken));
                }
                else {

                    // Update to all audio outputs
                    onvifService.GetAudioOutputConfigurations.ForEach(x => { onvifService.UpdateAudioOutputConfiguration(x.token); });
                    configurations.AddRange(onvifService.GetAudioOutputConfigurations);
                }
            }
            else {

                //Update to all audio outputs
                onvifService.GetAudioOutputConfigurations.ForEach(x => { onvifService.UpdateAudioOutputConfiguration(x.token); });
                configurations.AddRange(onvifService.GetAudioOutputConfigurations);
            }

            response.Configurations = configurations.ToArray();

            return OnVifService.Serialize(response);
        }
        
        /// <remarks/>
        public string ConfigurationToken {
            get {
                return this.configurationTokenField;
            }
            set {
                this.configurationTokenField = value;
            }
        }
        
        /// <remarks/>
        public string ProfileToken {
            get {
                return this.profileTokenField;
            }
            set {
                this.profileTokenField = value;
            }
        }

        public System.Xml.Schema.XmlSchema GetSchema() {

            throw new NotImplementedException();
        }

        public void ReadXml(System.Xml.XmlReader reader) {

            while (reader.Read()) {

                switch (reader.NodeType) {

                case System.Xml.XmlNodeType.Element: {
                    
                        switch (reader.LocalName) {

                        case "ConfigurationToken":
                            this.configurationTokenField = reader.ReadString();
                            break;
                        case "ProfileToken":
                            this.profileTokenField = reader.ReadString();
                            break;
                        }

                        break;
                    }
                }
            }
        }


        public void WriteXml(System.Xml.XmlWriter writer) {

            throw new NotImplementedException();
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver20/media/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", IsNullable=false)]
    public class GetAudioOutputConfigurationsResponse : System.Xml.Serialization.IXmlSerializable {
        
        private AudioOutputConfiguration[] configurationsField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElement("Configurations")]
        public AudioOutputConfiguration[] Configurations {
            get {
                return this.configurationsField;
            }
            set {
                this.configurationsField = value;
            }
        }

        public System.Xml.Schema.XmlSchema GetSchema() {

            throw new NotImplementedException();
        }

        public void ReadXml(System.Xml.XmlReader reader) {

            throw new NotImplementedException();
        }

        public void WriteXml(System.Xml.XmlWriter writer) {

            writer.WriteStartElement("GetAudioOutputConfigurationsResponse", "http://www.onvif.org/ver20/media/wsdl");

            foreach (var configuration in this.configurationsField) {
                
                writer.WriteStartElement("Configurations", "http://www.onvif.org/ver20/media/wsdl");
                configuration.WriteXml(writer);
                writer.WriteEndElement();
            }
            
            writer.WriteEndElement();
        }
    }
}
