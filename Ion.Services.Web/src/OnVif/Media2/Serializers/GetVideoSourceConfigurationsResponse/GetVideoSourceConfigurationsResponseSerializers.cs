/*
 * Connects XmlSerializer to the reader and writer pair for GetVideoSourceConfigurationsResponse.
 * XmlSerializer1 creates that pair. The sealed serializer checks the root element name and
 * namespace, then forwards to Read84_Item or Write84_Item. XmlSerializerContract exposes the same
 * pair along with three lookup tables that share one key string for the single supported type, so
 * the key has to stay identical in all three.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;
using Ion.Services.Web.OnVif.Media2;

namespace Ion.Services.Web.OnVif.Media2.Serializers.GetVideoSourceConfigurationsResponse
{
    /// <summary>
    /// A new reader or writer is created on each call, so no parse or write state is shared between
    /// operations.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetVideoSourceConfigurationsResponse();
        }

        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetVideoSourceConfigurationsResponse();
        }
    }
  
    public sealed class GetVideoSourceConfigurationsResponseSerializer : XmlSerializer1 {
      
        /// <summary>
        /// Only the current element's name and namespace are checked. IsStartElement first moves
        /// past whitespace and comments, but nothing below the root is validated here.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"GetVideoSourceConfigurationsResponse", @"http://www.onvif.org/ver20/media/wsdl");
        }
        
        /// <summary>
        /// The writer must be the matching writer class, which CreateWriter supplies. Any other
        /// writer type fails the cast.
        /// </summary>
        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetVideoSourceConfigurationsResponse)writer).Write84_Item(objectToSerialize);
        }

        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetVideoSourceConfigurationsResponse)reader).Read84_Item();
        }
    }

    /// <summary>
    /// Serves only GetVideoSourceConfigurationsResponse. Each table maps the same key string to a
    /// method name or to a serializer instance.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        private System.Collections.Hashtable readMethods;
        private System.Collections.Hashtable writeMethods;
        private System.Collections.Hashtable typedSerializers;

        public override System.Xml.Serialization.XmlSerializationReader Reader { get { return new XmlSerializationReaderGetVideoSourceConfigurationsResponse(); } }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer { get { return new XmlSerializationWriterGetVideoSourceConfigurationsResponse(); } }
        
        /// <summary>
        /// The table is built on first access and then reused.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods { get { 
            if (readMethods == null) {
                System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                _tmp["Ion.Services.Web.OnVif.Media2.GetVideoSourceConfigurationsResponse:http://www.onvif.org/ver20/media/wsdl::False:"] = "Read84_Item";
                // If the field is already set by the time the table is built, the existing table
                // is kept and the new one is dropped.
                if (readMethods == null) readMethods = _tmp;
            }
            return readMethods;
        }}
        
        public override System.Collections.Hashtable WriteMethods { get { 
            if (writeMethods == null) {
                System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                _tmp["Ion.Services.Web.OnVif.Media2.GetVideoSourceConfigurationsResponse:http://www.onvif.org/ver20/media/wsdl::False:"] = "Write84_Item";
                if (writeMethods == null) writeMethods = _tmp;
            }
            return writeMethods;
        }}

        public override System.Collections.Hashtable TypedSerializers { get {
            if (typedSerializers == null) {
                System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                // Add would throw on a duplicate key, but only one key is added to a fresh table.
                _tmp.Add("Ion.Services.Web.OnVif.Media2.GetVideoSourceConfigurationsResponse:http://www.onvif.org/ver20/media/wsdl::False:", new Ion.Services.Web.OnVif.Media2.Serializers.GetVideoSourceConfigurationsResponse.GetVideoSourceConfigurationsResponseSerializer());
                if (typedSerializers == null) typedSerializers = _tmp;
            }
            return typedSerializers;
        }}

        /// <summary>
        /// The type must match exactly, so subclasses of the response type return false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if (type == typeof(Ion.Services.Web.OnVif.Media2.GetVideoSourceConfigurationsResponse)) return true;
            return false;
        }
        
        /// <summary>
        /// Each call returns a new serializer. Any other type gets null, which matches
        /// CanSerialize.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if (type == typeof(Ion.Services.Web.OnVif.Media2.GetVideoSourceConfigurationsResponse)) return new Ion.Services.Web.OnVif.Media2.Serializers.GetVideoSourceConfigurationsResponse.GetVideoSourceConfigurationsResponseSerializer();
            return null;
        }
        
    }
}
