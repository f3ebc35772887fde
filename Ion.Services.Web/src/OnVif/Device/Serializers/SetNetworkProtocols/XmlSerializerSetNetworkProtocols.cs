/*
 * Connects the SetNetworkProtocols reader and writer to the XmlSerializer framework.
 * XmlSerializer1 creates new reader and writer instances. SetNetworkProtocolsSerializer casts them
 * back to call Read7_SetNetworkProtocols or Write7_SetNetworkProtocols, so it depends on receiving
 * the instances its base created. XmlSerializerContract offers the same pieces through
 * XmlSerializerImplementation, with lookup tables under one key built from the type's full name
 * and the device namespace.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
 
namespace Ion.Services.Web.OnVif.Device.Serializers.SetNetworkProtocols {
    
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderSetNetworkProtocols();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterSetNetworkProtocols();
        }
    }
    
    public sealed class SetNetworkProtocolsSerializer : XmlSerializer1 {
        /// <summary>
        /// Accepts a reader positioned on, or moved by content skipping to, a SetNetworkProtocols
        /// start element in the device namespace; the element's content is not checked until
        /// Deserialize runs.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"SetNetworkProtocols", @"http://www.onvif.org/ver10/device/wsdl");
        }
        
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterSetNetworkProtocols)writer).Write7_SetNetworkProtocols(objectToSerialize);
        }
        
        /// <summary>
        /// The cast requires the reader made by CreateReader; any other XmlSerializationReader
        /// throws InvalidCastException.
        /// </summary>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderSetNetworkProtocols)reader).Read7_SetNetworkProtocols();
        }
    };
    
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        private Hashtable readMethods = null;
        private Hashtable writeMethods = null;
        private Hashtable typedSerializers = null;
        
        /// <summary>
        /// Each access creates a new reader, so no parsing state carries over between uses.
        /// </summary>
        public override XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderSetNetworkProtocols();
            }
        }
        
        public override XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterSetNetworkProtocols();
            }
        }
        
        /// <summary>
        /// The table is filled in a local variable and then stored, so the field goes from null
        /// straight to a complete table. Its value is a method name and must match the reader's
        /// public entry method.
        /// </summary>
        public override Hashtable ReadMethods {
            get {
                if (readMethods == null) {
                    Hashtable _tmp = new Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Device.SetNetworkProtocols:http://www.onvif.org/ver10/device/wsdl::False:"] = @"Read7_SetNetworkProtocols";
                    if (readMethods == null) readMethods = _tmp;
                }
                return readMethods;
            }
        }
        
        public override Hashtable WriteMethods {
            get {
                if (writeMethods == null) {
                    Hashtable _tmp = new Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Device.SetNetworkProtocols:http://www.onvif.org/ver10/device/wsdl::False:"] = @"Write7_SetNetworkProtocols";
                    if (writeMethods == null) writeMethods = _tmp;
                }
                return writeMethods;
            }
        }
        
        public override Hashtable TypedSerializers {
            get {
                if (typedSerializers == null) {
                    Hashtable _tmp = new Hashtable();
                    // The serializer instance stored here is created once and shared by every
                    // later access to the table.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Device.SetNetworkProtocols:http://www.onvif.org/ver10/device/wsdl::False:", new SetNetworkProtocolsSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }
                return typedSerializers;
            }
        }
        
        public override System.Boolean CanSerialize(System.Type type) {
            if (type == typeof(global::Ion.Services.Web.OnVif.Device.SetNetworkProtocols)) return true;
            return false;
        }
        
        /// <summary>
        /// Returns a new serializer for the exact SetNetworkProtocols type only; any other type,
        /// including subclasses, gets null, in line with CanSerialize.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if (type == typeof(global::Ion.Services.Web.OnVif.Device.SetNetworkProtocols)) return new SetNetworkProtocolsSerializer();
            return null;
        }
    }
}
