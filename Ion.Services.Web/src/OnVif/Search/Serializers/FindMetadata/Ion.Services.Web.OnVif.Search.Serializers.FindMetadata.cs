/*
 * Supplies the XmlSerializerImplementation for the FindMetadata request, the object through which
 * XmlSerializer finds prebuilt reader, writer and serializer code for that one type. Its three
 * lookup tables all use the same key string for FindMetadata. Two of them map that key to a method
 * name, and the third maps it to a FindMetadataSerializer instance. Each table is built lazily on
 * first access.
 */
namespace Ion.Services.Web.OnVif.Search.Serializers.FindMetadata {
    using System.Xml.Serialization;
    
    
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        /// <summary>
        /// The three table fields start null and are each filled once, by their property's getter.
        /// </summary>
        private System.Collections.Hashtable readMethods = null;
        
        private System.Collections.Hashtable writeMethods = null;
        
        private System.Collections.Hashtable typedSerializers = null;
        
        /// <summary>
        /// Each access returns a new reader instance, so no reader state is shared between calls.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderFindMetadata();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterFindMetadata();
            }
        }
        
        public override System.Collections.Hashtable ReadMethods {
            get {
                // The table is built in a local and stored only if the field is still null, so
                // later reads return that same instance.
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Search.FindMetadata:http://www.onvif.org/ver10/search/wsdl::False:"] = "Read7_FindMetadata";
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
                    _tmp["Ion.Services.Web.OnVif.Search.FindMetadata:http://www.onvif.org/ver10/search/wsdl::False:"] = "Write7_FindMetadata";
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
                    // This table holds a serializer instance created once, while GetSerializer
                    // below creates a fresh one on each call.
                    _tmp.Add("Ion.Services.Web.OnVif.Search.FindMetadata:http://www.onvif.org/ver10/search/wsdl::False:", new FindMetadataSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// The comparison is by exact Type, so a type derived from FindMetadata returns false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(global::Ion.Services.Web.OnVif.Search.FindMetadata))) {
                return true;
            }
            return false;
        }
        
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(global::Ion.Services.Web.OnVif.Search.FindMetadata))) {
                return new FindMetadataSerializer();
            }
            // For any other type this returns null instead of throwing.
            return null;
        }
    }
}
