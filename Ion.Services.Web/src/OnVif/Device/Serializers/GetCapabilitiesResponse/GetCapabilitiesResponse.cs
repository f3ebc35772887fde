/*
 * Connects the GetCapabilitiesResponse reader and writer to the XmlSerializer framework and holds
 * no field-level logic of its own. XmlSerializer1 creates the concrete reader and writer.
 * GetCapabilitiesResponseSerializer casts them back and calls the Read38 and Write38 entry
 * methods. XmlSerializerContract lists those method names and the serializer under one shared key.
 * The type checks compare the exact type, so derived classes are not handled here.
 */
#pragma warning disable 1591

namespace Ion.Services.Web.OnVif.Device.Serializers.GetCapabilitiesResponse {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.Xml;
    
    
    /// <remarks/>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetCapabilitiesResponse();
        }
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetCapabilitiesResponse();
        }
    }
    
    /// <remarks/>
    public sealed class GetCapabilitiesResponseSerializer : XmlSerializer1 {
        
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            // Accepts only a GetCapabilitiesResponse start element in the device namespace;
            // IsStartElement first skips whitespace and comments.
            return xmlReader.IsStartElement("GetCapabilitiesResponse", "http://www.onvif.org/ver10/device/wsdl");
        }
        
        /// <summary>
        /// The writer must be the one from CreateWriter; a writer of any other type makes the cast
        /// throw InvalidCastException.
        /// </summary>
        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetCapabilitiesResponse)writer).Write38_GetCapabilitiesResponse(objectToSerialize);
        }
        
        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            // The reader must likewise come from CreateReader for this cast to succeed.
            return ((XmlSerializationReaderGetCapabilitiesResponse)reader).Read38_GetCapabilitiesResponse();
        }
    }

    /// <remarks/>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        /// <summary>
        /// Cache fields, each set on the first access of its table property and reused after that.
        /// </summary>
        private global::System.Collections.Hashtable readMethods = null;
        private global::System.Collections.Hashtable writeMethods = null;
        private global::System.Collections.Hashtable typedSerializers = null;

        /// <summary>
        /// Each access creates a new reader or writer, so no reader or writer is shared between
        /// calls.
        /// </summary>
        public override global::System.Xml.Serialization.XmlSerializationReader Reader { get { return new XmlSerializationReaderGetCapabilitiesResponse(); } }

        public override global::System.Xml.Serialization.XmlSerializationWriter Writer { get { return new XmlSerializationWriterGetCapabilitiesResponse(); } }

        public override global::System.Collections.Hashtable ReadMethods {
            get {
                if (readMethods == null) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    // The same key string appears in all three tables, so one key finds both the
                    // method names and the serializer for this type.
                    _tmp[@"Ion.Services.Web.OnVif.Device.GetCapabilitiesResponse:http://www.onvif.org/ver10/device/wsdl::False:"] = @"Read38_GetCapabilitiesResponse";
                    // The table is assigned only while the field is still null, so later accesses
                    // keep returning the first stored table.
                    if (readMethods == null) readMethods = _tmp;
                }
                return readMethods;
            }
        }

        public override global::System.Collections.Hashtable WriteMethods {
            get {
                if (writeMethods == null) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Device.GetCapabilitiesResponse:http://www.onvif.org/ver10/device/wsdl::False:"] = @"Write38_GetCapabilitiesResponse";
                    if (writeMethods == null) writeMethods = _tmp;
                }
                return writeMethods;
            }
        }

        public override global::System.Collections.Hashtable TypedSerializers {
            get {
                if (typedSerializers == null) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp.Add(@"Ion.Services.Web.OnVif.Device.GetCapabilitiesResponse:http://www.onvif.org/ver10/device/wsdl::False:", new GetCapabilitiesResponseSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }
                return typedSerializers;
            }
        }

        /// <summary>
        /// Only the exact GetCapabilitiesResponse type returns true; subclasses return false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if (type == typeof(global::Ion.Services.Web.OnVif.Device.GetCapabilitiesResponse)) return true;
            return false;
        }

        public override global::System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            // Returns a new serializer on each call, and null for any other type.
            if (type == typeof(global::Ion.Services.Web.OnVif.Device.GetCapabilitiesResponse)) return new GetCapabilitiesResponseSerializer();
            return null;
        }
    }
}
#pragma warning restore 1591
