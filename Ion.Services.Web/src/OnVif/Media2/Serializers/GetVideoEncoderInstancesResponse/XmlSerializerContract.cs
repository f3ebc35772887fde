/*
 * Maps the GetVideoEncoderInstancesResponse type to its serialization pieces, so the XmlSerializer
 * infrastructure can use this code. Its tables are keyed by a string that combines the type name
 * and namespace, and they route that key to a read method name, a write method name and a typed
 * serializer. Each table is built on first access and cached in a field. Only the response type
 * itself is served; for any other type, CanSerialize gives false and GetSerializer gives null.
 */
namespace Ion.Services.Web.OnVif.Media2.Serializers.GetVideoEncoderInstancesResponse {
    using System.Xml.Serialization;
    using System.Collections;
    using System.Xml;
    using System;
    
    
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods;
        
        private System.Collections.Hashtable writeMethods;
        
        private System.Collections.Hashtable typedSerializers;
        
        /// <summary>
        /// Each get creates a new reader, so no reading state is shared between callers.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetVideoEncoderInstancesResponse();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetVideoEncoderInstancesResponse();
            }
        }
        
        /// <summary>
        /// The framework finds Read5_Item by the name stored here, so renaming that method requires
        /// changing this string.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable methods = new System.Collections.Hashtable();
                    methods["Ion.Services.Web.OnVif.Media2.GetVideoEncoderInstancesResponse:http://www.onvif.org/ver20/media/wsdl::False:"] = "Read5_Item";
                    // The second null test keeps whichever table was stored first if another
                    // caller filled the field in the meantime; both tables would hold the same
                    // single entry.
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
                    // The value names Write5_Item on the writer, and it must stay in step with
                    // that method's name.
                    methods["Ion.Services.Web.OnVif.Media2.GetVideoEncoderInstancesResponse:http://www.onvif.org/ver20/media/wsdl::False:"] = "Write5_Item";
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
                    // The key matches the one used in ReadMethods and WriteMethods, so all three
                    // tables resolve the same type entry.
                    serializers.Add("Ion.Services.Web.OnVif.Media2.GetVideoEncoderInstancesResponse:http://www.onvif.org/ver20/media/wsdl::False:", new GetVideoEncoderInstancesResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = serializers;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// The comparison is exact, so a class derived from the response type is reported as not
        /// serializable.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(global::Ion.Services.Web.OnVif.Media2.GetVideoEncoderInstancesResponse))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// A new serializer is returned on every call, while TypedSerializers hands out one cached
        /// instance.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(global::Ion.Services.Web.OnVif.Media2.GetVideoEncoderInstancesResponse))) {
                return new GetVideoEncoderInstancesResponseSerializer();
            }
            return null;
        }
    }
}
