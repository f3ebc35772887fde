/*
 * Maps the GetVideoSourceConfigurationOptionsResponse type to its reader, writer and typed
 * serializer for the XmlSerializer infrastructure. Its three tables share one key, made from the
 * type name and namespace, and send it to the read method named Read12_Item and the write method
 * named Write12_Item. Each table is built once on first use and then cached in its field. Requests
 * for any type other than this exact response type are declined.
 */
namespace Ion.Services.Web.OnVif.Media2.Serializers.GetVideoSourceConfigurationOptionsResponse {
    using System.Xml.Serialization;
    using System.Collections;
    using System.Xml;
    using System;
    
    
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods;
        
        private System.Collections.Hashtable writeMethods;
        
        private System.Collections.Hashtable typedSerializers;
        
        /// <summary>
        /// A new reader instance is returned on every access, so each deserialization starts with
        /// its own state.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetVideoSourceConfigurationOptionsResponse();
            }
        }
        
        /// <summary>
        /// The writer is likewise created per access and is not shared between calls.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetVideoSourceConfigurationOptionsResponse();
            }
        }
        
        /// <summary>
        /// The method names in this table are looked up by string, so they must match the method
        /// names on the reader and writer classes exactly.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable methods = new System.Collections.Hashtable();
                    methods["Ion.Services.Web.OnVif.Media2.GetVideoSourceConfigurationOptionsResponse:http://www.onvif.org/ver20/media/wsdl::False:"] = "Read12_Item";
                    // The repeated null check keeps the first stored table if the field was filled
                    // after the outer test; either table holds the same entry.
                    if ((this.readMethods == null)) {
                        this.readMethods = methods;
                    }
                }
                return this.readMethods;
            }
        }
        
        public override System.Collections.Hashtable WriteMethods {
            get {
                if ((this.writeMethods == null)) {
                    System.Collections.Hashtable methods = new System.Collections.Hashtable();
                    methods["Ion.Services.Web.OnVif.Media2.GetVideoSourceConfigurationOptionsResponse:http://www.onvif.org/ver20/media/wsdl::False:"] = "Write12_Item";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = methods;
                    }
                }
                return this.writeMethods;
            }
        }
        
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    System.Collections.Hashtable serializers = new System.Collections.Hashtable();
                    // The serializer is created once, when the table is first built, and that same
                    // instance is handed out on every later lookup through this table.
                    serializers.Add("Ion.Services.Web.OnVif.Media2.GetVideoSourceConfigurationOptionsResponse:http://www.onvif.org/ver20/media/wsdl::False:", new GetVideoSourceConfigurationOptionsResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = serializers;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Only this exact response type returns true; derived classes and every other type are
        /// reported as unsupported.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(global::Ion.Services.Web.OnVif.Media2.GetVideoSourceConfigurationOptionsResponse))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a new serializer on each call for the supported type and null for all others, so
        /// callers must check for null.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(global::Ion.Services.Web.OnVif.Media2.GetVideoSourceConfigurationOptionsResponse))) {
                return new GetVideoSourceConfigurationOptionsResponseSerializer();
            }
            return null;
        }
    }
}
