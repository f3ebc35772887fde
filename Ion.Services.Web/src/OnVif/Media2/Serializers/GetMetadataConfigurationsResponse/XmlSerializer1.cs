/*
 * Connects the GetMetadataConfigurationsResponse type to the
 * XmlSerializationReaderGetMetadataConfigurationsResponse and
 * XmlSerializationWriterGetMetadataConfigurationsResponse classes so that XmlSerializer can use
 * them. XmlSerializer1 creates those reader and writer instances.
 * GetMetadataConfigurationsResponseSerializer forwards Serialize and Deserialize to their
 * Write84_Item and Read84_Item methods. XmlSerializerContract exposes the same pairing through
 * tables keyed by a single type-and-namespace string, laid out like the
 * GetAudioSourceConfigurationsResponse contract.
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

namespace Ion.Services.Web.OnVif.Media2.Serializers.GetMetadataConfigurationsResponse {
    public abstract class XmlSerializer1: System.Xml.Serialization.XmlSerializer {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetMetadataConfigurationsResponse();
        }
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetMetadataConfigurationsResponse();
        }
    }

    public sealed class GetMetadataConfigurationsResponseSerializer: XmlSerializer1 {

        /// <summary>
        /// Only a start element named GetMetadataConfigurationsResponse in the media namespace is
        /// accepted. IsStartElement skips whitespace and similar nodes before checking.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"GetMetadataConfigurationsResponse", @"http://www.onvif.org/ver20/media/wsdl");
        }

        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetMetadataConfigurationsResponse)writer).Write84_Item(objectToSerialize);
        }

        /// <summary>
        /// Casts the reader created by CreateReader; any other reader type throws
        /// InvalidCastException.
        /// </summary>
        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetMetadataConfigurationsResponse)reader).Read84_Item();
        }
    }

    public class XmlSerializerContract: global::System.Xml.Serialization.XmlSerializerImplementation {
        public override global::System.Xml.Serialization.XmlSerializationReader Reader { get { return new XmlSerializationReaderGetMetadataConfigurationsResponse(); } }
        public override global::System.Xml.Serialization.XmlSerializationWriter Writer { get { return new XmlSerializationWriterGetMetadataConfigurationsResponse(); } }
        
        private System.Collections.Hashtable readMethods = null;
        /// <summary>
        /// The table is filled on first access and kept in readMethods. Its single entry maps the
        /// type-and-namespace key to the name of the read method.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                if (readMethods == null) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Media2.GetMetadataConfigurationsResponse:http://www.onvif.org/ver20/media/wsdl::False:"] = @"Read84_Item";
                    if (readMethods == null) readMethods = _tmp;
                }
                return readMethods;
            }
        }
        
        private System.Collections.Hashtable writeMethods = null;
        /// <summary>
        /// Pairs the same key with the write method name, so ReadMethods and WriteMethods must use
        /// identical keys.
        /// </summary>
        public override System.Collections.Hashtable WriteMethods {
            get {
                if (writeMethods == null) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Media2.GetMetadataConfigurationsResponse:http://www.onvif.org/ver20/media/wsdl::False:"] = @"Write84_Item";
                    if (writeMethods == null) writeMethods = _tmp;
                }
                return writeMethods;
            }
        }
        
        private System.Collections.Hashtable typedSerializers = null;
        
        /// <summary>
        /// Holds one serializer instance under the same key, created on first access and reused
        /// afterwards.
        /// </summary>
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if (typedSerializers == null) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp.Add(@"Ion.Services.Web.OnVif.Media2.GetMetadataConfigurationsResponse:http://www.onvif.org/ver20/media/wsdl::False:", new Ion.Services.Web.OnVif.Media2.Serializers.GetMetadataConfigurationsResponse.GetMetadataConfigurationsResponseSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }
                return typedSerializers;
            }
        }
        
        /// <summary>
        /// Only the exact GetMetadataConfigurationsResponse type is supported; a derived type
        /// returns false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if (type == typeof(global::Ion.Services.Web.OnVif.Media2.GetMetadataConfigurationsResponse)) return true;
            return false;
        }
        
        /// <summary>
        /// Returns null for any type CanSerialize rejects, and otherwise a new serializer on each
        /// call.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if (type == typeof(global::Ion.Services.Web.OnVif.Media2.GetMetadataConfigurationsResponse)) return new GetMetadataConfigurationsResponseSerializer();
            return null;
        }
    }
}
