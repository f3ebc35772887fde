/*
 * Registers GetRecordingsResponse in the recording WSDL namespace with the XmlSerializer
 * framework, using lazily built lookup tables keyed by type name and namespace, a new reader and
 * writer on each access, and an exact-type check that hands out GetRecordingsResponseSerializer.
 */
namespace Ion.Services.Web.OnVif.Recording.Serializers.GetRecordingsResponse {
    
    
    
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        /// <summary>
        /// The three caches start null and are each built on first access by their getter.
        /// </summary>
        private System.Collections.Hashtable readMethods = null;
        
        private System.Collections.Hashtable writeMethods = null;
        
        private System.Collections.Hashtable typedSerializers = null;
        
        /// <summary>
        /// Each access constructs a new reader, so callers never share one.
        /// </summary>
        public override global::System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetRecordingsResponse();
            }
        }
        
        public override global::System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetRecordingsResponse();
            }
        }
        
        public override global::System.Collections.Hashtable ReadMethods {
            get {
                // The table is filled in a local and stored only if the field is still null; its
                // value names Read10_GetRecordingsResponse, which must match the reader's entry
                // method.
                if ((this.readMethods == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Recording.GetRecordingsResponse:http://www.onvif.org/ver10/re" +
                        "cording/wsdl::False:"] = "Read10_GetRecordingsResponse";
                    if ((this.readMethods == null)) {
                        this.readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }
        
        public override global::System.Collections.Hashtable WriteMethods {
            get {
                // Same pattern; the value must match Write10_GetRecordingsResponse on the writer.
                if ((this.writeMethods == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Recording.GetRecordingsResponse:http://www.onvif.org/ver10/re" +
                        "cording/wsdl::False:"] = "Write10_GetRecordingsResponse";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }
        
        public override global::System.Collections.Hashtable TypedSerializers {
            get {
                // Holds one serializer instance for the key, reused by every lookup through this
                // table, unlike GetSerializer.
                if ((this.typedSerializers == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp.Add("Ion.Services.Web.OnVif.Recording.GetRecordingsResponse:http://www.onvif.org/ver10/re" +
                            "cording/wsdl::False:", new GetRecordingsResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// A subclass of GetRecordingsResponse is rejected because the comparison is exact.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(global::Ion.Services.Web.OnVif.Recording.GetRecordingsResponse))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Creates a new serializer on each call and returns null, not an exception, for any other
        /// type.
        /// </summary>
        public override global::System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(global::Ion.Services.Web.OnVif.Recording.GetRecordingsResponse))) {
                return new GetRecordingsResponseSerializer();
            }
            return null;
        }
    }
}
