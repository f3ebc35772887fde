/*
 * Connects XmlSerializer to a dedicated reader and writer for the GetOSDOptionsResponse message.
 * An abstract base creates the matching reader and writer, and a sealed subclass recognises the
 * root element and routes Serialize and Deserialize to their entry methods. An
 * XmlSerializerImplementation contract exposes that serializer and lookup tables of method names.
 * These tables share one key string built from the type name, the media namespace and a False
 * flag.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetOSDOptionsResponse {
    /// <summary>
    /// Clase XmlSerializer1
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        /// <summary>
        /// Metodo CreateReader
        /// </summary>
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            // A new reader is created for each call, so no parse state is shared between
            // deserializations.
            return new XmlSerializationReaderGetOSDOptionsResponse();
        }
        
        /// <summary>
        /// Metodo CreateWriter
        /// </summary>
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            // A new writer is created for each call as well.
            return new XmlSerializationWriterGetOSDOptionsResponse();
        }
    }
    
    /// <summary>
    /// Clase GetOSDOptionsResponseSerializer
    /// </summary>
    public sealed class GetOSDOptionsResponseSerializer : XmlSerializer1 {
        /// <summary>
        /// Metodo CanDeserialize
        /// </summary>
        public override bool CanDeserialize(System.Xml.XmlReader xmlReader) {
            // Only a start element named GetOSDOptionsResponse in the media namespace is accepted.
            // Any other root, or a matching name in a different namespace, returns false.
            return xmlReader.IsStartElement("GetOSDOptionsResponse", "http://www.onvif.org/ver10/media/wsdl");
        }
        
        /// <summary>
        /// Metodo Serialize
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetOSDOptionsResponse)(writer)).Write18_GetOSDOptionsResponse(objectToSerialize);
        }
        
        /// <summary>
        /// Metodo Deserialize
        /// </summary>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            // The reader passed in is the one created by CreateReader, which is why the cast to
            // the specific reader type holds.
            return ((XmlSerializationReaderGetOSDOptionsResponse)(reader)).Read18_GetOSDOptionsResponse();
        }
    }
    
    /// <summary>
    /// Clase XmlSerializerContract
    /// </summary>
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
        
        /// <summary>
        /// These tables are built on first access and then cached; each one holds a single entry
        /// for the GetOSDOptionsResponse key.
        /// </summary>
        private System.Collections.Hashtable readMethods;
        
        private System.Collections.Hashtable writeMethods;
        
        private System.Collections.Hashtable typedSerializers;
        
        /// <summary>
        /// Propiedad Reader
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                // Each access returns a fresh reader instance and not a cached one.
                return new XmlSerializationReaderGetOSDOptionsResponse();
            }
        }
        
        /// <summary>
        /// Propiedad Writer
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                // Each access returns a fresh writer instance.
                return new XmlSerializationWriterGetOSDOptionsResponse();
            }
        }
        
        /// <summary>
        /// Propiedad ReadMethods
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                // The table is built in a local variable and assigned only if the field is still
                // null, so any table already stored is kept and is not replaced.
                if ((readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // The entry maps the shared key to the name of the reader's entry method. The
                    // same key is used in WriteMethods and TypedSerializers, so the three tables
                    // line up.
                    _tmp["Ion.Services.Web.OnVif.Media.GetOSDOptionsResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = "Read18_GetOSDOptionsResponse";
                    if ((readMethods == null)) {
                        readMethods = _tmp;
                    }
                }
                return readMethods;
            }
        }
        
        /// <summary>
        /// Propiedad WriteMethods
        /// </summary>
        public override System.Collections.Hashtable WriteMethods {
            get {
                if ((writeMethods == null)) {
                    System.Collections.Hashtable _tmp1 = new System.Collections.Hashtable();
                    // The entry maps the same key to the name of the writer's entry method.
                    _tmp1["Ion.Services.Web.OnVif.Media.GetOSDOptionsResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = "Write18_GetOSDOptionsResponse";
                    if ((writeMethods == null)) {
                        writeMethods = _tmp1;
                    }
                }
                return writeMethods;
            }
        }
        
        /// <summary>
        /// Propiedad TypedSerializers
        /// </summary>
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((typedSerializers == null)) {
                    System.Collections.Hashtable _tmp2 = new System.Collections.Hashtable();
                    // Unlike the other two tables, this one stores a serializer instance, created
                    // once and then reused from the cache.
                    _tmp2.Add("Ion.Services.Web.OnVif.Media.GetOSDOptionsResponse:http://www.onvif.org/ver10/media/wsdl::False:", new GetOSDOptionsResponseSerializer());
                    if ((typedSerializers == null)) {
                        typedSerializers = _tmp2;
                    }
                }
                return typedSerializers;
            }
        }
        
        /// <summary>
        /// Metodo CanSerialize
        /// </summary>
        public override bool CanSerialize(System.Type type) {
            // Only the exact GetOSDOptionsResponse type is supported, and derived types return
            // false.
            if ((type == typeof(Ion.Services.Web.OnVif.Media.GetOSDOptionsResponse))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Metodo GetSerializer
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            // Each call creates a new serializer. A null return tells the caller that this
            // contract has no serializer for any other type.
            if ((type == typeof(Ion.Services.Web.OnVif.Media.GetOSDOptionsResponse))) {
                return new GetOSDOptionsResponseSerializer();
            }
            return null;
        }
    }
}
