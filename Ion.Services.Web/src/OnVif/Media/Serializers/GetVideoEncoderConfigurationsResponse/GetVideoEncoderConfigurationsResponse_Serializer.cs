/*
 * Connects a reader and writer pair for GetVideoEncoderConfigurationsResponse to XmlSerializer.
 * XmlSerializer1 supplies fresh reader and writer instances, and the sealed serializer routes
 * Serialize and Deserialize to their Read75_Item and Write75_Item methods. XmlSerializerContract
 * exposes the same pair plus lookup tables keyed by one type and namespace string. Both
 * CanSerialize and GetSerializer accept only the exact GetVideoEncoderConfigurationsResponse type.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetVideoEncoderConfigurationsResponse {
    using System;
    using System.Xml.Serialization;
    using System.Collections;
    using System.Xml;
    using System.Xml.Schema;
    using Ion.Services.Web.OnVif.Media;
    
    /// <summary>
    /// Creates a new reader or writer on every call, so no output or input state carries over
    /// between operations.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetVideoEncoderConfigurationsResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetVideoEncoderConfigurationsResponse();
        }
    }

    public sealed class GetVideoEncoderConfigurationsResponseSerializer : XmlSerializer1 {
        
        /// <summary>
        /// Returns true only when, after skipping to content, the reader sits on a start element
        /// with this exact local name and namespace; the content itself is not checked.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"GetVideoEncoderConfigurationsResponse", @"http://www.onvif.org/ver10/media/wsdl");
        }
        
        /// <summary>
        /// The writer here is the one CreateWriter built, which is what makes this cast hold.
        /// </summary>
        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetVideoEncoderConfigurationsResponse)writer).Write75_Item(objectToSerialize);
        }
        
        /// <summary>
        /// The reader here is the one CreateReader built, which is what makes this cast hold.
        /// </summary>
        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetVideoEncoderConfigurationsResponse)reader).Read75_Item();
        }
    }

    /// <summary>
    /// Lets the framework find the read and write methods by name through key strings instead of
    /// constructing the serializer directly.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        /// <summary>
        /// Cached lookup tables, each built lazily by its matching property on first access.
        /// </summary>
        private global::System.Collections.Hashtable readMethods;
        private global::System.Collections.Hashtable writeMethods;
        private global::System.Collections.Hashtable typedSerializers;
        
        public override global::System.Xml.Serialization.XmlSerializationReader Reader { get { return new XmlSerializationReaderGetVideoEncoderConfigurationsResponse(); } }
        
        public override global::System.Xml.Serialization.XmlSerializationWriter Writer { get { return new XmlSerializationWriterGetVideoEncoderConfigurationsResponse(); } }
        
        public override global::System.Collections.Hashtable ReadMethods {
            get {
                // The table is built in a local and stored only if the field is still null, so a
                // table already stored is kept and later calls return that same instance.
                if ((this.readMethods == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    // The key joins the type's full name, the namespace and a False flag with
                    // colons, and the same key is used in WriteMethods and TypedSerializers.
                    _tmp[@"Ion.Services.Web.OnVif.Media.GetVideoEncoderConfigurationsResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Read75_Item";
                    if ((readMethods == null)) readMethods = _tmp;
                }
                return this.readMethods;
            }
        }
        
        public override global::System.Collections.Hashtable WriteMethods {
            get {
                if ((this.writeMethods == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Media.GetVideoEncoderConfigurationsResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Write75_Item";
                    if ((writeMethods == null)) writeMethods = _tmp;
                }
                return this.writeMethods;
            }
        }
        
        /// <summary>
        /// Maps the shared key to a new serializer instance, built once and reused on later reads.
        /// </summary>
        public override global::System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp.Add(@"Ion.Services.Web.OnVif.Media.GetVideoEncoderConfigurationsResponse:http://www.onvif.org/ver10/media/wsdl::False:", new GetVideoEncoderConfigurationsResponseSerializer());
                    if ((typedSerializers == null)) typedSerializers = _tmp;
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Exact type comparison, so a subclass of the response type returns false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(global::Ion.Services.Web.OnVif.Media.GetVideoEncoderConfigurationsResponse))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a new serializer on every call, or null for any other type, including
        /// subclasses.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(global::Ion.Services.Web.OnVif.Media.GetVideoEncoderConfigurationsResponse))) {
                return new GetVideoEncoderConfigurationsResponseSerializer();
            }
            return null;
        }
    }
}
