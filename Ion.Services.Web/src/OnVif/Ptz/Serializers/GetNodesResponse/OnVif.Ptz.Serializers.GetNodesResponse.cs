/*
 * Binds the GetNodesResponse type to its XML reader and writer classes so that an XmlSerializer
 * can read and write it. XmlSerializer1 supplies the factories that create the reader and the
 * writer. GetNodesResponseSerializer checks the root element and dispatches to Read83 and Write83.
 * XmlSerializerContract exposes the same pairing through lookup tables keyed by one string, and it
 * answers only for that one type. Serialize and Deserialize cast the writer and reader they are
 * given, so they depend on getting the objects made by CreateWriter and CreateReader.
 */
namespace Ion.Services.Web.OnVif.Ptz.Serializers.GetNodesResponse {
    /// <remarks/>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {

        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetNodesResponse();
        }

        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetNodesResponse();
        }
    }

    /// <remarks/>
    public sealed class GetNodesResponseSerializer : XmlSerializer1 {

        /// <summary>
        /// Returns true only when the reader is on a GetNodesResponse start element in the PTZ WSDL
        /// namespace. IsStartElement first moves to content, so leading whitespace or comments do
        /// not stop the match.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"GetNodesResponse", @"http://www.onvif.org/ver20/ptz/wsdl");
        }

        /// <summary>
        /// If the writer is not an XmlSerializationWriterGetNodesResponse, the cast throws
        /// InvalidCastException.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetNodesResponse)writer).Write83_GetNodesResponse(objectToSerialize);
        }

        /// <summary>
        /// The result is whatever Read83 returns, handed back as object.
        /// </summary>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetNodesResponse)reader).Read83_GetNodesResponse();
        }
    }

    /// <summary>
    /// Each call to Reader or Writer creates a new instance, while the three tables are built once
    /// and then cached.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        /// <summary>
        /// These three fields stay null until their matching property is first read.
        /// </summary>
        System.Collections.Hashtable readMethods = null;
        
        System.Collections.Hashtable writeMethods = null;

        System.Collections.Hashtable typedSerializers = null;
        
        public override global::System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetNodesResponse();
            }
        }
        
        public override global::System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetNodesResponse();
            }
        }
        
        /// <summary>
        /// Builds the table in a local first and stores it only if the field is still null. Every
        /// later read then returns the same cached instance.
        /// </summary>
        public override global::System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    // The same key string is also used in WriteMethods and TypedSerializers, so
                    // changing it in one table means changing it in all three.
                    _tmp["Ion.Services.Web.OnVif.Ptz.GetNodesResponse:http://www.onvif.org/ver20/ptz/wsdl::False:"] = "Read83_GetNodesResponse";
                    if ((this.readMethods == null)) {
                        readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }
        
        /// <summary>
        /// This maps the shared key to the name of the write method, in the same way as
        /// ReadMethods.
        /// </summary>
        public override global::System.Collections.Hashtable WriteMethods {
            get {
                if ((this.writeMethods == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Ptz.GetNodesResponse:http://www.onvif.org/ver20/ptz/wsdl::False:"] = "Write83_GetNodesResponse";
                    if ((this.writeMethods == null)) {
                        writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }
        
        /// <summary>
        /// Stores one GetNodesResponseSerializer, made on the first read, under the shared key. It
        /// uses Add where the other tables use the indexer.
        /// </summary>
        public override global::System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp.Add("Ion.Services.Web.OnVif.Ptz.GetNodesResponse:http://www.onvif.org/ver20/ptz/wsdl::False:", new GetNodesResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// This is an exact type test, so subclasses of GetNodesResponse get false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Ptz.GetNodesResponse))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a new serializer on each call, and null for any other type, including
        /// subclasses.
        /// </summary>
        public override global::System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Ptz.GetNodesResponse))) {
                return new GetNodesResponseSerializer();
            }
            return null;
        }
    }
}
