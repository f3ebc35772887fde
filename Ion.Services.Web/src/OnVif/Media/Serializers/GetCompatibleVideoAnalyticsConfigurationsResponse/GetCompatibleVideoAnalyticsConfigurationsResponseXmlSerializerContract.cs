/*
 * Connects the GetCompatibleVideoAnalyticsConfigurationsResponse type to its XML reader and writer
 * classes so XmlSerializer can handle it. XmlSerializer1 creates the reader and writer; the sealed
 * serializer checks the root element and routes Serialize and Deserialize to the Write75_Item and
 * Read75_Item entry points. XmlSerializerContract exposes the same pairing through lookup tables
 * keyed by a type-and-namespace string, each built on first access.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetCompatibleVideoAnalyticsConfigurationsResponse {
    
    
    /// <summary>
    /// Each call creates a new reader or writer, so no per-instance state in them carries from one
    /// serialization to the next.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetCompatibleVideoAnalyticsConfigurationsResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetCompatibleVideoAnalyticsConfigurationsResponse();
        }
    }
    
    public sealed class GetCompatibleVideoAnalyticsConfigurationsResponseSerializer : XmlSerializer1 {
        
        /// <summary>
        /// True only when the reader is on, or after skipping non-content nodes reaches, a start
        /// element with exactly this local name in the media WSDL namespace; any other root gives
        /// false.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("GetCompatibleVideoAnalyticsConfigurationsResponse", "http://www.onvif.org/ver10/media/wsdl");
        }
        
        /// <summary>
        /// The cast relies on the writer coming from CreateWriter; a writer of another type throws
        /// InvalidCastException.
        /// </summary>
        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetCompatibleVideoAnalyticsConfigurationsResponse)(writer)).Write75_Item(objectToSerialize);
        }
        
        /// <summary>
        /// Same as Serialize: the reader must be the one CreateReader makes.
        /// </summary>
        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetCompatibleVideoAnalyticsConfigurationsResponse)(reader)).Read75_Item();
        }
    }
    
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        /// <summary>
        /// All three tables stay null until their property is first read.
        /// </summary>
        private System.Collections.Hashtable readMethods = null;
        
        private System.Collections.Hashtable writeMethods = null;
        
        private System.Collections.Hashtable typedSerializers = null;
        
        /// <summary>
        /// Returns a new reader on every get, like Writer below.
        /// </summary>
        public override global::System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetCompatibleVideoAnalyticsConfigurationsResponse();
            }
        }
        
        public override global::System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetCompatibleVideoAnalyticsConfigurationsResponse();
            }
        }
        
        /// <summary>
        /// Maps the response's key string to the name of its read entry point, Read75_Item.
        /// </summary>
        public override global::System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Media.GetCompatibleVideoAnalyticsConfigurationsResponse:http://www.onvif.org/ver10/" +
                        "media/wsdl::False:"] = "Read75_Item";
                    // The table is built into a local and stored only if the field is still null,
                    // so a table already stored by an earlier call is kept.
                    if ((this.readMethods == null)) {
                        this.readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }
        
        /// <summary>
        /// Same lazy pattern as ReadMethods, mapping the same key to Write75_Item.
        /// </summary>
        public override global::System.Collections.Hashtable WriteMethods {
            get {
                if ((this.writeMethods == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Media.GetCompatibleVideoAnalyticsConfigurationsResponse:http://www.onvif.org/ver10/" +
                        "media/wsdl::False:"] = "Write75_Item";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }
        
        /// <summary>
        /// Unlike GetSerializer, this table holds one serializer instance that every later lookup
        /// returns.
        /// </summary>
        public override global::System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp.Add("Ion.Services.Web.OnVif.Media.GetCompatibleVideoAnalyticsConfigurationsResponse:http://www.onvif.org/ver10/" +
                            "media/wsdl::False:", new Ion.Services.Web.OnVif.Media.Serializers.GetCompatibleVideoAnalyticsConfigurationsResponse.GetCompatibleVideoAnalyticsConfigurationsResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Exact type match only: a subclass of the response gives false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media.GetCompatibleVideoAnalyticsConfigurationsResponse))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a new serializer per call for the exact response type and null for any other
        /// type, subclasses included.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media.GetCompatibleVideoAnalyticsConfigurationsResponse))) {
                return new Ion.Services.Web.OnVif.Media.Serializers.GetCompatibleVideoAnalyticsConfigurationsResponse.GetCompatibleVideoAnalyticsConfigurationsResponseSerializer();
            }
            return null;
        }
    }
}
