/*
 * Connects the GetAudioSourceConfigurationsResponse type to its reader and writer classes so that
 * XmlSerializer can use them. XmlSerializer1 supplies fresh reader and writer instances. The
 * sealed GetAudioSourceConfigurationsResponseSerializer routes Serialize and Deserialize to
 * Write84_Item and Read84_Item. XmlSerializerContract describes the same pairing through lookup
 * tables keyed by one type-and-namespace string, and the method names in those tables must match
 * the reader and writer exactly.
 */
using System;
using System.Collections;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Ion.Services.Media.Common;
using Ion.Services.Ports.Common;
using Ion.Services.Web.OnVif.Common;
using Ion.Services.Web.OnVif.Media2;

namespace Ion.Services.Web.OnVif.Media2.Serializers.GetAudioSourceConfigurationsResponse {
    public abstract class XmlSerializer1: System.Xml.Serialization.XmlSerializer {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetAudioSourceConfigurationsResponse();
        }
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetAudioSourceConfigurationsResponse();
        }
    }

    public sealed class GetAudioSourceConfigurationsResponseSerializer: XmlSerializer1 {

        /// <summary>
        /// Accepts a reader only when its next start element has the
        /// GetAudioSourceConfigurationsResponse name in the media namespace. IsStartElement moves
        /// past whitespace and other non-content nodes before testing.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"GetAudioSourceConfigurationsResponse", @"http://www.onvif.org/ver20/media/wsdl");
        }

        /// <summary>
        /// The cast requires the writer returned by CreateWriter; any other writer type throws
        /// InvalidCastException.
        /// </summary>
        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetAudioSourceConfigurationsResponse)writer).Write84_Item(objectToSerialize);
        }

        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetAudioSourceConfigurationsResponse)reader).Read84_Item();
        }
    }

    public class XmlSerializerContract: global::System.Xml.Serialization.XmlSerializerImplementation {
        /// <summary>
        /// Each get of Reader or Writer returns a new instance, not a shared one.
        /// </summary>
        public override global::System.Xml.Serialization.XmlSerializationReader Reader { get { return new XmlSerializationReaderGetAudioSourceConfigurationsResponse(); } }
        public override global::System.Xml.Serialization.XmlSerializationWriter Writer { get { return new XmlSerializationWriterGetAudioSourceConfigurationsResponse(); } }
        
        private System.Collections.Hashtable readMethods = null;
        /// <summary>
        /// The table is built on first access and then cached. Its key pairs the response type name
        /// with the media namespace, and the value names the reader method that handles it.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                if (readMethods == null) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Media2.GetAudioSourceConfigurationsResponse:http://www.onvif.org/ver20/media/wsdl::False:"] = @"Read84_Item";
                    if (readMethods == null) readMethods = _tmp;
                }
                return readMethods;
            }
        }
        
        private System.Collections.Hashtable writeMethods = null;
        /// <summary>
        /// Uses the same key as ReadMethods, mapped to the matching writer method name.
        /// </summary>
        public override System.Collections.Hashtable WriteMethods {
            get {
                if (writeMethods == null) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Media2.GetAudioSourceConfigurationsResponse:http://www.onvif.org/ver20/media/wsdl::False:"] = @"Write84_Item";
                    if (writeMethods == null) writeMethods = _tmp;
                }
                return writeMethods;
            }
        }
        
        private System.Collections.Hashtable typedSerializers = null;
        
        /// <summary>
        /// Maps the same key to a serializer instance, which is created once and reused for later
        /// lookups.
        /// </summary>
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if (typedSerializers == null) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp.Add(@"Ion.Services.Web.OnVif.Media2.GetAudioSourceConfigurationsResponse:http://www.onvif.org/ver20/media/wsdl::False:", new Ion.Services.Web.OnVif.Media2.Serializers.GetAudioSourceConfigurationsResponse.GetAudioSourceConfigurationsResponseSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }
                return typedSerializers;
            }
        }
        
        public override System.Boolean CanSerialize(System.Type type) {
            if (type == typeof(global::Ion.Services.Web.OnVif.Media2.GetAudioSourceConfigurationsResponse)) return true;
            return false;
        }
        
        /// <summary>
        /// Returns a new serializer for the one supported type and null for every other type, in
        /// line with CanSerialize.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if (type == typeof(global::Ion.Services.Web.OnVif.Media2.GetAudioSourceConfigurationsResponse)) return new GetAudioSourceConfigurationsResponseSerializer();
            return null;
        }
    }
}
