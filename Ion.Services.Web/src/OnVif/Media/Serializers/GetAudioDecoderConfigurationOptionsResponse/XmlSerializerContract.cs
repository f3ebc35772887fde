/*
 * Supplies XmlSerializer with a prebuilt serializer for the media
 * GetAudioDecoderConfigurationOptionsResponse type. Three lookup tables share one key (type name,
 * namespace and flags) and map it to a read method name, a write method name and a serializer
 * instance. Each table is built on its first access and then reused. Only that exact type is
 * recognised by CanSerialize and GetSerializer.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetAudioDecoderConfigurationOptionsResponse {
    using System;
    
    
    /// <remarks/>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        /// <summary>
        /// These three tables stay null until their getters first run and then hold one entry each.
        /// </summary>
        private global::System.Collections.Hashtable readMethods;
        
        private global::System.Collections.Hashtable writeMethods;
        
        private global::System.Collections.Hashtable typedSerializers;
        
        /// <summary>
        /// Each access returns a new reader, so no parse state is shared between calls.
        /// </summary>
        public override global::System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetAudioDecoderConfigurationOptionsResponse();
            }
        }
        
        public override global::System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetAudioDecoderConfigurationOptionsResponse();
            }
        }
        
        public override global::System.Collections.Hashtable ReadMethods {
            get {
                // The table is filled in a local and stored only if the field is still null, so
                // the field never points at a half-filled table.
                if ((this.readMethods == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    // This key must match the ones in WriteMethods and TypedSerializers, and the
                    // value must name a method on the reader class.
                    _tmp["Ion.Services.Web.OnVif.Media.GetAudioDecoderConfigurationOptionsResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = "Read8_Item";
                    if ((readMethods == null)) {
                        readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }
        
        public override global::System.Collections.Hashtable WriteMethods {
            get {
                if ((this.writeMethods == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Media.GetAudioDecoderConfigurationOptionsResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = "Write8_Item";
                    if ((writeMethods == null)) {
                        writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }
        
        public override global::System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    // Add is used here rather than the indexer, which is fine because the new
                    // table is empty.
                    _tmp.Add("Ion.Services.Web.OnVif.Media.GetAudioDecoderConfigurationOptionsResponse:http://www.onvif.org/ver10/media/wsdl::False:", new GetAudioDecoderConfigurationOptionsResponseSerializer());
                    if ((typedSerializers == null)) {
                        typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        public override global::System.Boolean CanSerialize(global::System.Type type) {
            // The check is an exact Type match, so a subclass of the response type returns false.
            if ((type == typeof(Ion.Services.Web.OnVif.Media.GetAudioDecoderConfigurationOptionsResponse))) {
                return true;
            }
            return false;
        }
        
        public override global::System.Xml.Serialization.XmlSerializer GetSerializer(global::System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media.GetAudioDecoderConfigurationOptionsResponse))) {
                return new GetAudioDecoderConfigurationOptionsResponseSerializer();
            }
            // Any other type gets null instead of a serializer.
            return null;
        }
    }
}
