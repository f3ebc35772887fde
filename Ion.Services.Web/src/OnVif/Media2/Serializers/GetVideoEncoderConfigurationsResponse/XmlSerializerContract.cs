/*
 * Maps the GetVideoEncoderConfigurationsResponse type to its reader, writer and typed serializer
 * through the XmlSerializerImplementation members. The three Hashtables share one key string for
 * that type. They map it to the read method name, the write method name and a serializer instance.
 * Each table is built on first access and reused afterwards, while Reader, Writer and
 * GetSerializer return new instances on every call. CanSerialize and GetSerializer recognise only
 * that one type.
 */
namespace Ion.Services.Web.OnVif.Media2.Serializers.GetVideoEncoderConfigurationsResponse {
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods = null;
        
        private System.Collections.Hashtable writeMethods = null;
        
        private System.Collections.Hashtable typedSerializers = null;
        
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetVideoEncoderConfigurationsResponse();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetVideoEncoderConfigurationsResponse();
            }
        }
        
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Media2.GetVideoEncoderConfigurationsResponse:http://www.onvif.org/ver20/media/wsdl::False:"] = @"Read84_Item";
                    // The second null check keeps a table already stored by an earlier call
                    // instead of overwriting it. No lock is taken around the build.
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
                    _tmp[@"Ion.Services.Web.OnVif.Media2.GetVideoEncoderConfigurationsResponse:http://www.onvif.org/ver20/media/wsdl::False:"] = @"Write84_Item";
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
                    // This table holds one shared serializer instance, while GetSerializer below
                    // creates a new one on each call.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Media2.GetVideoEncoderConfigurationsResponse:http://www.onvif.org/ver20/media/wsdl::False:", new GetVideoEncoderConfigurationsResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        public override bool CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media2.GetVideoEncoderConfigurationsResponse))) {
                return true;
            }
            return false;
        }
        
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media2.GetVideoEncoderConfigurationsResponse))) {
                return new GetVideoEncoderConfigurationsResponseSerializer();
            }
            // Any other type yields null, in line with CanSerialize returning false for it.
            return null;
        }
    }
}
