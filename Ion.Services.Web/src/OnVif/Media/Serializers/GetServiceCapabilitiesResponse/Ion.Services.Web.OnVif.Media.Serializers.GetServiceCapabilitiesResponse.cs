/*
 * Registers the GetServiceCapabilitiesResponse serializer with XmlSerializer through lookup
 * tables. Reader and Writer return new instances on each access. The three tables map a key, built
 * from the type name and the media namespace, to the read and write entry-point names and to a
 * GetServiceCapabilitiesResponseSerializer. CanSerialize and GetSerializer answer only for that
 * single type.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetServiceCapabilitiesResponse {
    
    
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods;
        
        private System.Collections.Hashtable writeMethods;
        
        private System.Collections.Hashtable typedSerializers;
        
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetServiceCapabilitiesResponse();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetServiceCapabilitiesResponse();
            }
        }
        
        public override System.Collections.Hashtable ReadMethods {
            get {
                // The table is built in a local variable and stored only while the field is still
                // null, so every later call returns the table stored first.
                if ((readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Media.GetServiceCapabilitiesResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = "Read6_GetServiceCapabilitiesResponse";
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
                    _tmp["Ion.Services.Web.OnVif.Media.GetServiceCapabilitiesResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = "Write6_GetServiceCapabilitiesResponse";
                    if ((writeMethods == null)) {
                        writeMethods = _tmp;
                    }
                }
                return writeMethods;
            }
        }
        
        /// <summary>
        /// The typed serializer is created once, together with its table, and the same instance is
        /// returned to every caller that looks it up.
        /// </summary>
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((typedSerializers == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp.Add("Ion.Services.Web.OnVif.Media.GetServiceCapabilitiesResponse:http://www.onvif.org/ver10/media/wsdl::False:", new GetServiceCapabilitiesResponseSerializer());
                    if ((typedSerializers == null)) {
                        typedSerializers = _tmp;
                    }
                }
                return typedSerializers;
            }
        }
        
        /// <summary>
        /// Only the exact type matches; derived types return false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media.GetServiceCapabilitiesResponse))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a new serializer on each call for the supported type, and null for any other
        /// type.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media.GetServiceCapabilitiesResponse))) {
                return new GetServiceCapabilitiesResponseSerializer();
            }
            return null;
        }
    }
}
