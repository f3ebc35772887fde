/*
 * Connects the reader and writer for the GetVideoEncoderConfigurationOptionsResponse element, in
 * the ONVIF media WSDL namespace, to XmlSerializer.
 * GetVideoEncoderConfigurationOptionsResponseSerializer passes serialization to Write16_Item and
 * deserialization to Read16_Item. XmlSerializerContract offers the same serializer looked up by
 * type or by key, and it supports only this one type.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetVideoEncoderConfigurationOptionsResponse {
    /// <summary>
    /// Provides new reader and writer instances that the serializer below casts back to their
    /// concrete types.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        protected override System.Xml.Serialization.XmlSerializationReader  CreateReader() {
            return new XmlSerializationReaderGetVideoEncoderConfigurationOptionsResponse();
        }
        protected override System.Xml.Serialization.XmlSerializationWriter  CreateWriter() {
            return new XmlSerializationWriterGetVideoEncoderConfigurationOptionsResponse();
        }
    }

    /// <summary>
    /// Reports whether the reader is at a GetVideoEncoderConfigurationOptionsResponse start element
    /// in the media WSDL namespace.
    /// </summary>
    public sealed class GetVideoEncoderConfigurationOptionsResponseSerializer : XmlSerializer1 {
        public override bool CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("GetVideoEncoderConfigurationOptionsResponse", "http://www.onvif.org/ver10/media/wsdl");
        }

        /// <summary>
        /// The writer is expected to come from CreateWriter, and the cast throws for any other
        /// writer type. Reading works the same way through CreateReader and Read16_Item.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetVideoEncoderConfigurationOptionsResponse)writer).Write16_Item(objectToSerialize);
        }

        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetVideoEncoderConfigurationOptionsResponse)reader).Read16_Item();
        }
    }

    /// <summary>
    /// Exposes prebuilt reader, writer and serializer lookups for the options response type. The
    /// tables are keyed by a string combining the type's full name, the media WSDL namespace and
    /// flag fields.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods;
        
        private System.Collections.Hashtable writeMethods;
        
        private System.Collections.Hashtable typedSerializers;
        
        /// <summary>
        /// A new reader or writer is returned on every access, so separate callers never share one.
        /// </summary>
        public override global::System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetVideoEncoderConfigurationOptionsResponse();
            }
        }
        
        public override global::System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetVideoEncoderConfigurationOptionsResponse();
            }
        }
        
        /// <summary>
        /// The table is built on first access and cached. The inner null check keeps a table
        /// already stored by another access.
        /// </summary>
        public override global::System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Media.GetVideoEncoderConfigurationOptionsResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Read16_Item";
                    if ((this.readMethods == null)) {
                        this.readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }
        
        public override global::System.Collections.Hashtable WriteMethods {
            get {
                if ((this.writeMethods == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Media.GetVideoEncoderConfigurationOptionsResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Write16_Item";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }
        
        /// <summary>
        /// The serializer instance created here is cached and shared by every later caller.
        /// </summary>
        public override global::System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp.Add(@"Ion.Services.Web.OnVif.Media.GetVideoEncoderConfigurationOptionsResponse:http://www.onvif.org/ver10/media/wsdl::False:", new GetVideoEncoderConfigurationOptionsResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Only the exact GetVideoEncoderConfigurationOptionsResponse type is supported; subclasses
        /// and other types return false.
        /// </summary>
        public override bool CanSerialize(global::System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media.GetVideoEncoderConfigurationOptionsResponse))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a fresh serializer for the supported type and null for every other type.
        /// </summary>
        public override global::System.Xml.Serialization.XmlSerializer GetSerializer(global::System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media.GetVideoEncoderConfigurationOptionsResponse))) {
                return new GetVideoEncoderConfigurationOptionsResponseSerializer();
            }
            return null;
        }
    }
}
