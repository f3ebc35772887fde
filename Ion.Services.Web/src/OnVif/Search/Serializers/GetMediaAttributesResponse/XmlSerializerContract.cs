namespace Ion.Services.Web.OnVif.Search.Serializers.GetMediaAttributesResponse {
    using System;
    using System.Xml;
    using System.Xml.Serialization;
    using System.Collections;

    /// <summary>
    /// Provides Xml serialization support for the type <see cref="Ion.Services.Web.OnVif.Search.GetMediaAttributesResponse" />.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        /// <summary>
        /// These three tables are built lazily on first access and all use the same key string.
        /// </summary>
        private System.Collections.Hashtable readMethods;
        
        private System.Collections.Hashtable writeMethods;
        
        private System.Collections.Hashtable typedSerializers;
        
        /// <summary>
        /// Gets a reader that can deserialize an object.
        /// </summary>
        public override XmlSerializationReader Reader {
            // A new reader on every access. Callers do not get a shared instance.
            get {
                return new XmlSerializationReaderGetMediaAttributesResponse();
            }
        }
        
        /// <summary>
        /// Gets a writer than can serialize an object.
        /// </summary>
        public override XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetMediaAttributesResponse();
            }
        }
        
        /// <summary>
        /// Gets a hashtable of all of the deserialization methods supported by the serializer.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // The key joins the full type name, the root namespace and flags ("::False:").
                    // It must match the lookup key exactly, so renaming the type or namespace
                    // means updating all three tables. The value is the reader method name.
                    _tmp[@"Ion.Services.Web.OnVif.Search.GetMediaAttributesResponse:http://www.onvif.org/ver10/search/wsdl::False:"] = @"Read13_GetMediaAttributesResponse";
                    // Stores the table only if none was stored meanwhile. A concurrent caller may
                    // build a duplicate, which is then discarded.
                    if ((readMethods == null)) {
                        readMethods = _tmp;
                    }
                }
                return readMethods;
            }
        }
        
        /// <summary>
        /// Gets a hashtable of all of the serialization methods supported by the serializer.
        /// </summary>
        public override System.Collections.Hashtable WriteMethods {
            get {
                if ((writeMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // The value is the matching writer method name, under the same key as in
                    // ReadMethods.
                    _tmp[@"Ion.Services.Web.OnVif.Search.GetMediaAttributesResponse:http://www.onvif.org/ver10/search/wsdl::False:"] = @"Write13_GetMediaAttributesResponse";
                    if ((writeMethods == null)) {
                        writeMethods = _tmp;
                    }
                }
                return writeMethods;
            }
        }
        
        /// <summary>
        /// Gets a hashtable of the top-level serializers supported by the serializer.
        /// </summary>
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((typedSerializers == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // Add would throw on a duplicate key. There is a single entry here.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Search.GetMediaAttributesResponse:http://www.onvif.org/ver10/search/wsdl::False:", new GetMediaAttributesResponseSerializer());
                    if ((typedSerializers == null)) {
                        typedSerializers = _tmp;
                    }
                }
                return typedSerializers;
            }
        }
        
        /// <summary>
        /// Determines if the specifc type instance can be serialized by the XmlSerializer.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            // Exact type match only, so a subclass returns false.
            if ((type == typeof(Ion.Services.Web.OnVif.Search.GetMediaAttributesResponse))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Gets the Xml serializer for a type.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Search.GetMediaAttributesResponse))) {
                return new Ion.Services.Web.OnVif.Search.Serializers.GetMediaAttributesResponse.GetMediaAttributesResponseSerializer();
            }
            // Null tells the caller this contract has no serializer for that type.
            return null;
        }
    }
}
