namespace Ion.Services.Web.OnVif.Media.Serializers.SetAudioDecoderConfiguration {
    using System;
    using System.Collections;
    using System.Xml;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods;
        
        private System.Collections.Hashtable writeMethods;
        
        private System.Collections.Hashtable typedSerializers;
        
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderSetAudioDecoderConfiguration();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterSetAudioDecoderConfiguration();
            }
        }
        
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Media.SetAudioDecoderConfiguration:http://www.onvif.org/ver10/media/wsdl::False:"] = "Read76_SetAudioDecoderConfiguration";
                    if ((this.readMethods == null)) {
                        this.readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }
        
        public override System.Collections.Hashtable WriteMethods {
            get {
                if ((this.writeMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Media.SetAudioDecoderConfiguration:http://www.onvif.org/ver10/media/wsdl::False:"] = "Write76_SetAudioDecoderConfiguration";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }
        
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp.Add("Ion.Services.Web.OnVif.Media.SetAudioDecoderConfiguration:http://www.onvif.org/ver10/media/wsdl::False:", new Ion.Services.Web.OnVif.Media.Serializers.SetAudioDecoderConfiguration.SetAudioDecoderConfigurationSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media.SetAudioDecoderConfiguration))) {
                return true;
            }
            return false;
        }
        
        public override System.Xml.Serialization.XmlSerializer GetSerializer(Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media.SetAudioDecoderConfiguration))) {
                return new Ion.Services.Web.OnVif.Media.Serializers.SetAudioDecoderConfiguration.SetAudioDecoderConfigurationSerializer();
            }
            return null;
        }
    }
}
