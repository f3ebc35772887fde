/*
 * Exposes an XmlSerializer for GetMetadataConfigurationResponse built on
 * XmlSerializationReaderGetMetadataConfigurationResponse and
 * XmlSerializationWriterGetMetadataConfigurationResponse. Deserialize enters through Read75_Item
 * and Serialize through Write75_Item. The contract class publishes those entry names, plus a
 * serializer instance, under one key formed from the type's full name and the media namespace.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetMetadataConfigurationResponse {
    using System;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Each Serialize or Deserialize call on the base class gets a new reader or writer from these
    /// factories.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetMetadataConfigurationResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetMetadataConfigurationResponse();
        }
    }
    
    public sealed class GetMetadataConfigurationResponseSerializer : XmlSerializer1 {
        
        /// <summary>
        /// Accepts input only when the first content element is GetMetadataConfigurationResponse in
        /// the media namespace. Anything else, including the options response, is refused.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("GetMetadataConfigurationResponse", @"http://www.onvif.org/ver10/media/wsdl");
        }
        
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetMetadataConfigurationResponse)(writer)).Write75_Item(objectToSerialize);
        }
        
        /// <summary>
        /// The cast holds because CreateReader supplies this reader type. Any other reader would
        /// throw InvalidCastException.
        /// </summary>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetMetadataConfigurationResponse)(reader)).Read75_Item();
        }
    }

    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods;
        
        private System.Collections.Hashtable writeMethods;

        private System.Collections.Hashtable typedSerializers;

        /// <summary>
        /// A new reader on each access keeps parsing state separate for each caller.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetMetadataConfigurationResponse();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetMetadataConfigurationResponse();
            }
        }
        
        /// <summary>
        /// Filled into a local first and stored only while the field is still null, so the field
        /// only ever holds a complete table.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Media.GetMetadataConfigurationResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Read75_Item";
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
                    // Maps the type key to the name of the writer's entry point.
                    _tmp[@"Ion.Services.Web.OnVif.Media.GetMetadataConfigurationResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Write75_Item";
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
                    // Add would throw on a repeated key. This fresh table holds a single entry.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Media.GetMetadataConfigurationResponse:http://www.onvif.org/ver10/media/wsdl::False:", new GetMetadataConfigurationResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Exact-type match only, so a subclass of GetMetadataConfigurationResponse is not claimed.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(global::Ion.Services.Web.OnVif.Media.GetMetadataConfigurationResponse))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns null for any type that CanSerialize rejects.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(global::Ion.Services.Web.OnVif.Media.GetMetadataConfigurationResponse))) {
                return new GetMetadataConfigurationResponseSerializer();
            }
            return null;
        }
    }
}
