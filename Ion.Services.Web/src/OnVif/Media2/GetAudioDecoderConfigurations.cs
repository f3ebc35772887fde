namespace Ion.Services.Web.OnVif.Media2 {
    using System;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using Ion.Common;
    using Ion.Framework.Service;
    using Ion.Services.Web.Core;
    using Ion.Services.Web.OnVif.Media2.Common;
    using Ion.Soap.Common;
    using Ion.Services.Web.OnVif.Common;


    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver20/media/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", IsNullable=false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true")]
    public class GetAudioDecoderConfigurations : OnVifBase, System.Xml.Serialization.IXmlSerializable {
        
        private string configurationTokenField;
        
        private string profileTokenField;

        public override OnVifAccess GetAccessLevel {

            get {

                return OnVifAccess.readmedia;
            }
        }

        public override Uri GetIonApiRequest(Ion.Services.Web.Core.HttpContext context) {

            if (!String.IsNullOrEmpty(this.configurationTokenField)) {

                if (null == OnVifHelper.GetMediaInstance().GetAudioDecoderConfiguration(this.configurationTokenField)) {

                    throw new SoapException("GetAudioDecoderConfigurations", SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgs, SoapErrorSubSubCode.NoConfig, SoapFaultDetail.NoConfig);
                }
            }
            else if (!String.IsNullOrEmpty(this.profileTokenField)) {

                if (null == OnVifHelper.GetMediaInstance().GetMediaProfile(this.profileTokenField)) {

                    throw new SoapException("GetAudioDecoderConfigurations", SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgs, SoapErrorSubSubCode.NoConfig, SoapFaultDetail.NoConfig);
                }
            }

            UriBuilder builder = new UriBuilder(base.GetIonApiRequest(context));

            return builder.Uri;
        }

        public override string SerializeFromGetRequest(HttpRequestArgs args) {

            GetAudioDecoderConfigurationsResponse response = new GetAudioDecoderConfigurationsResponse();
            var configurations = new List<AudioDecoderConfiguration>();
            
            if (!String.IsNullOrEmpty(this.configurationTokenField)) {
                
                // Update the configuration token to allow on the fly change with standard ION API selector
                OnVifHelper.GetMediaInstance().UpdateAudioDecoderConfiguration(this.configurationTokenField);
                configurations.Add(OnVifHelper.GetMediaInstance().GetAudioDecoderConfiguration(this.configurationTokenField));
            }
            else if (!String.IsNullOrEmpty(this.profileTokenField)) {

                var profile = OnVifHelper.GetMediaInstance().GetMediaProfile(this.profileTokenField);

                if (null != profile && null != profile.Configurations && null != profile.Configurations.AudioDecoder) {

                    // Update the configuration token to allow on the fly change with standard ION API selector
                    var configurationToken = profile.Configurations.AudioDecoder.token;
                    OnVifHelper.GetMediaInstance().UpdateAudioDecoderConfiguration(configurationToken);
                    configurations.Add(OnVifHelper.GetMediaInstance().GetAudioDecoderConfiguration(configurationToken));
                }
                else {

                    // Update to all audio decoders
                    OnVifHelper.GetMediaInstance().UpdateAudioDecoderConfiguration(null);
                    configurations.AddRange(OnVifHelper.GetMediaInstance().GetAudioDecoderConfigurations);
                }
            }
            else {

                //Update to all audio decoders
                OnVifHelper.GetMediaInstance().UpdateAudioDecoderConfiguration(null);
                configurations.AddRange(OnVifHelper.GetMediaInstance().GetAudioDecoderConfigurations);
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
    public class GetAudioDecoderConfigurationsResponse : System.Xml.Serialization.IXmlSerializable {
        
        private AudioDecoderConfiguration[] configurationsField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElement("Configurations")]
        public AudioDecoderConfiguration[] Configurations {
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

            writer.WriteStartElement("GetAudioDecoderConfigurationsResponse", "http://www.onvif.org/ver20/media/wsdl");

            foreach (var configuration in this.configurationsField) {
                
                writer.WriteStartElement("Configurations", "http://www.onvif.org/ver20/media/wsdl");
                configuration.WriteXml(writer);
                writer.WriteEndElement();
            }
            
            writer.WriteEndElement();
        }
    }
}
