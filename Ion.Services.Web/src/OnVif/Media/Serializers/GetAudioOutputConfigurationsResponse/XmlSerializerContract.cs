/*
 * Makes the GetAudioOutputConfigurationsResponse serializer available to XmlSerializer by exposing
 * a reader, a writer, method-name tables and a typed serializer. All the tables share one type
 * key. Only the exact GetAudioOutputConfigurationsResponse type is accepted, and every other type
 * gets false or null.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetAudioOutputConfigurationsResponse {
    using Ion.Services.Web.OnVif.Common;
    using System.Xml.Serialization;
    using Ion.Services.Web.OnVif.Media;
    
    
    public class XmlSerializerContract : XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods;
        
        private System.Collections.Hashtable writeMethods;
        
        private System.Collections.Hashtable typedSerializers;
        
        /// <summary>
        /// Each access builds a new reader and writer, so no state carries over between uses.
        /// </summary>
        public override XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetAudioOutputConfigurationsResponse();
            }
        }
        
        public override XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetAudioOutputConfigurationsResponse();
            }
        }
        
        public override System.Collections.Hashtable ReadMethods {
            get {
                // The table is built on first access and then cached. The inner null check keeps
                // any table that was already stored.
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // The key maps to the entry method names Read75_Item and Write75_Item, and the
                    // same key indexes the typed serializer.
                    _tmp["Ion.Services.Web.OnVif.Media.GetAudioOutputConfigurationsResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = "Read75_Item";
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
                    _tmp["Ion.Services.Web.OnVif.Media.GetAudioOutputConfigurationsResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = "Write75_Item";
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
                    // The table is new when this runs, so Add cannot hit a duplicate key.
                    _tmp.Add("Ion.Services.Web.OnVif.Media.GetAudioOutputConfigurationsResponse:http://www.onvif.org/ver10/media/wsdl::False:", new GetAudioOutputConfigurationsResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Only an exact type match returns true; a derived type does not.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(GetAudioOutputConfigurationsResponse))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// A new serializer is returned for the one supported type, and null for any other type.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(GetAudioOutputConfigurationsResponse))) {
                return new GetAudioOutputConfigurationsResponseSerializer();
            }
            return null;
        }
    }
}
