/*
 * Links the GetAudioDecoderConfigurationsResponse type to the XmlSerializer machinery. The typed
 * serializer checks the root element name, then casts the base reader or writer to its own
 * specific type and calls Read75_Item or Write75_Item. The contract class builds its method and
 * serializer tables on first access, keyed by the type name and the media WSDL namespace. It
 * answers only for that exact type, so any other type gets false or null.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetAudioDecoderConfigurationsResponse {
    
    
    /// <summary>
    /// Each call to Serialize or Deserialize depends on the cast to the specific writer or reader
    /// type. Passing any other reader or writer throws InvalidCastException.
    /// </summary>
    public sealed class GetAudioDecoderConfigurationsResponseSerializer : XmlSerializer1 {
        
        /// <summary>
        /// Returns true only when the reader is positioned on a
        /// GetAudioDecoderConfigurationsResponse start element in the media WSDL namespace.
        /// </summary>
        public override bool CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("GetAudioDecoderConfigurationsResponse", "http://www.onvif.org/ver10/media/wsdl");
        }
        
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetAudioDecoderConfigurationsResponse)(writer)).Write75_Item(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetAudioDecoderConfigurationsResponse)(reader)).Read75_Item();
        }
    }
    
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods;
        
        private System.Collections.Hashtable writeMethods;
        
        private System.Collections.Hashtable typedSerializers;
        
        /// <summary>
        /// Reader and Writer create a new instance on every access.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetAudioDecoderConfigurationsResponse();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetAudioDecoderConfigurationsResponse();
            }
        }
        
        /// <summary>
        /// The table is built once. The inner null check keeps an already stored table if one was
        /// assigned while this one was being built.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Media.GetAudioDecoderConfigurationsResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = "Read75_Item";
                    if ((readMethods == null)) {
                        readMethods = _tmp;
                    }
                }
                return readMethods;
            }
        }
        
        public override System.Collections.Hashtable WriteMethods {
            get {
                if ((writeMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Media.GetAudioDecoderConfigurationsResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = "Write75_Item";
                    if ((writeMethods == null)) {
                        writeMethods = _tmp;
                    }
                }
                return writeMethods;
            }
        }
        
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((typedSerializers == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp.Add("Ion.Services.Web.OnVif.Media.GetAudioDecoderConfigurationsResponse:http://www.onvif.org/ver10/media/wsdl::False:", new GetAudioDecoderConfigurationsResponseSerializer());
                    if ((typedSerializers == null)) {
                        typedSerializers = _tmp;
                    }
                }
                return typedSerializers;
            }
        }
        
        /// <summary>
        /// Exact type match only; a derived type returns false.
        /// </summary>
        public override bool CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media.GetAudioDecoderConfigurationsResponse))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a new serializer for the response type and null for anything else.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media.GetAudioDecoderConfigurationsResponse))) {
                return new GetAudioDecoderConfigurationsResponseSerializer();
            }
            return null;
        }
    }
}
