/*
 * Connects the PTZ SetConfiguration request to XmlSerializer. XmlSerializer1 supplies the
 * SetConfiguration reader and writer. SetConfigurationSerializer dispatches to their Read75 and
 * Write75 entry methods. XmlSerializerContract maps the SetConfiguration type and its key string
 * to those method names and to the serializer. The layout matches the GotoHomePosition contract,
 * keyed on the SetConfiguration type in the ver20 PTZ namespace.
 */
namespace Ion.Services.Web.OnVif.Ptz.Serializers.SetConfiguration {

    /// <summary>
    /// Every CreateReader or CreateWriter call returns a new instance, so no reader or writer state
    /// carries over between calls.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderSetConfiguration();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterSetConfiguration();
        }
    }
    
    public sealed class SetConfigurationSerializer : XmlSerializer1 {
        
        /// <summary>
        /// Returns true only when the next start element is SetConfiguration in the ver20 PTZ
        /// namespace.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("SetConfiguration", "http://www.onvif.org/ver20/ptz/wsdl");
        }
        
        /// <summary>
        /// The cast throws InvalidCastException unless the writer came from CreateWriter.
        /// </summary>
        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterSetConfiguration)(writer)).Write75_SetConfiguration(objectToSerialize);
        }
        
        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderSetConfiguration)(reader)).Read75_SetConfiguration();
        }
    }
    
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods;
        
        private System.Collections.Hashtable writeMethods;
        
        private System.Collections.Hashtable typedSerializers;
        
        /// <summary>
        /// A new reader on every access, mirroring XmlSerializer1.CreateReader.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderSetConfiguration();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterSetConfiguration();
            }
        }
        
        /// <summary>
        /// Filled lazily into a local first, so the field is either null or complete. The key
        /// matches the ones used in WriteMethods and TypedSerializers.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Ptz.SetConfiguration:http://www.onvif.org/ver20/ptz/wsdl::False:"] = "Read75_SetConfiguration";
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
                    _tmp["Ion.Services.Web.OnVif.Ptz.SetConfiguration:http://www.onvif.org/ver20/ptz/wsdl::False:"] = "Write75_SetConfiguration";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }
        
        /// <summary>
        /// The serializer stored here is reused on later reads of this property, unlike the new
        /// instance GetSerializer returns on each call.
        /// </summary>
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp.Add("Ion.Services.Web.OnVif.Ptz.SetConfiguration:http://www.onvif.org/ver20/ptz/wsdl::False:", new SetConfigurationSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Exact type comparison; subclasses of SetConfiguration are not claimed.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(global::Ion.Services.Web.OnVif.Ptz.SetConfiguration))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Creates a new serializer on each call; any other type returns null.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(global::Ion.Services.Web.OnVif.Ptz.SetConfiguration))) {
                return new SetConfigurationSerializer();
            }
            return null;
        }
    }
}
