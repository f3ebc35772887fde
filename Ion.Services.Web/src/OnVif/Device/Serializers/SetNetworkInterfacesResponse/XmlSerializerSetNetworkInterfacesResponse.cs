/*
 * Connects the SetNetworkInterfacesResponse reader and writer to the XmlSerializer framework.
 * XmlSerializer1 supplies new reader and writer instances. SetNetworkInterfacesResponseSerializer
 * casts them back to call the single entry method on each, so it depends on receiving the
 * instances its base created. XmlSerializerContract exposes the same pieces through
 * XmlSerializerImplementation, with lookup tables keyed by one type-and-namespace string and a
 * serializer for SetNetworkInterfacesResponse and no other type.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
 
namespace Ion.Services.Web.OnVif.Device.Serializers.SetNetworkInterfacesResponse {
    
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderSetNetworkInterfacesResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterSetNetworkInterfacesResponse();
        }
    }
    
    public sealed class SetNetworkInterfacesResponseSerializer : XmlSerializer1 {
        /// <summary>
        /// Only the root element's name and namespace are checked, so an element that passes here
        /// can still fail later in Deserialize.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"SetNetworkInterfacesResponse", @"http://www.onvif.org/ver10/device/wsdl");
        }
        
        /// <summary>
        /// The cast requires the writer made by CreateWriter; any other XmlSerializationWriter
        /// throws InvalidCastException.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterSetNetworkInterfacesResponse)writer).Write3_SetNetworkInterfacesResponse(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderSetNetworkInterfacesResponse)reader).Read3_SetNetworkInterfacesResponse();
        }
    };
    
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        private Hashtable readMethods = null;
        private Hashtable writeMethods = null;
        private Hashtable typedSerializers = null;
        
        /// <summary>
        /// Each access creates a new reader, so no parsing state is shared between uses.
        /// </summary>
        public override XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderSetNetworkInterfacesResponse();
            }
        }
        
        public override XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterSetNetworkInterfacesResponse();
            }
        }
        
        /// <summary>
        /// The table is filled in a local variable and then stored, so the field goes from null
        /// straight to a complete table. Its one value is a method name and must match the reader's
        /// public entry method.
        /// </summary>
        public override Hashtable ReadMethods {
            get {
                if (readMethods == null) {
                    Hashtable _tmp = new Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Device.SetNetworkInterfacesResponse:http://www.onvif.org/ver10/device/wsdl::False:"] = @"Read3_SetNetworkInterfacesResponse";
                    if (readMethods == null) readMethods = _tmp;
                }
                return readMethods;
            }
        }
        
        public override Hashtable WriteMethods {
            get {
                if (writeMethods == null) {
                    Hashtable _tmp = new Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Device.SetNetworkInterfacesResponse:http://www.onvif.org/ver10/device/wsdl::False:"] = @"Write3_SetNetworkInterfacesResponse";
                    if (writeMethods == null) writeMethods = _tmp;
                }
                return writeMethods;
            }
        }
        
        /// <summary>
        /// Unlike the two method tables, this table holds a serializer instance that is created
        /// once and reused on every later access.
        /// </summary>
        public override Hashtable TypedSerializers {
            get {
                if (typedSerializers == null) {
                    Hashtable _tmp = new Hashtable();
                    _tmp.Add(@"Ion.Services.Web.OnVif.Device.SetNetworkInterfacesResponse:http://www.onvif.org/ver10/device/wsdl::False:", new SetNetworkInterfacesResponseSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }
                return typedSerializers;
            }
        }
        
        public override System.Boolean CanSerialize(System.Type type) {
            if (type == typeof(global::Ion.Services.Web.OnVif.Device.SetNetworkInterfacesResponse)) return true;
            return false;
        }
        
        /// <summary>
        /// Returns a new serializer for the exact type on each call and null for any other type,
        /// including subclasses, in line with CanSerialize.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if (type == typeof(global::Ion.Services.Web.OnVif.Device.SetNetworkInterfacesResponse)) return new SetNetworkInterfacesResponseSerializer();
            return null;
        }
    }
}
