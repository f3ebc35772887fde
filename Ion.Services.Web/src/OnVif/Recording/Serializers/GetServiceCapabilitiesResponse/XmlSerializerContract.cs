/*
 * Tells XmlSerializer which reader, writer and serializer handle GetServiceCapabilitiesResponse.
 * Each table maps one key, built from the type name, namespace and a nullability flag, to a method
 * name or a serializer instance. CanSerialize and GetSerializer accept only that exact type.
 * Reader and Writer return a new instance on every get.
 */
namespace Ion.Services.Web.OnVif.Recording.Serializers.GetServiceCapabilitiesResponse {
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
        /// <summary>
        /// These three tables start out null and are each filled the first time their property is
        /// read.
        /// </summary>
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
                // The table is built in a local variable and stored only if the field is still
                // null, so a table already stored is kept, and later reads return it.
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // This key has to match the keys in WriteMethods and TypedSerializers, because
                    // the same type mapping is looked up in each table.
                    _tmp["Ion.Services.Web.OnVif.Recording.GetServiceCapabilitiesResponse:http://www.onvif.org/ver10/" +
                        "recording/wsdl::False:"] = "Read4_GetServiceCapabilitiesResponse";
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
                    _tmp["Ion.Services.Web.OnVif.Recording.GetServiceCapabilitiesResponse:http://www.onvif.org/ver10/" +
                        "recording/wsdl::False:"] = "Write4_GetServiceCapabilitiesResponse";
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
                    // Unlike the indexer used above, Add throws if the key is already present;
                    // with a single key in a new table, that cannot happen.
                    _tmp.Add("Ion.Services.Web.OnVif.Recording.GetServiceCapabilitiesResponse:http://www.onvif.org/ver1" +
                            "0/recording/wsdl::False:", new GetServiceCapabilitiesResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        public override bool CanSerialize(System.Type type) {
            // The comparison is an exact type match, so a subclass of the response type returns
            // false.
            if ((type == typeof(Ion.Services.Web.OnVif.Recording.GetServiceCapabilitiesResponse))) {
                return true;
            }
            return false;
        }
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Recording.GetServiceCapabilitiesResponse))) {
                return new GetServiceCapabilitiesResponseSerializer();
            }
            // Unsupported types get null instead of an exception.
            return null;
        }
    }
}

#pragma warning restore 1591
