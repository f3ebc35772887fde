/*
 * Connects the SetNetworkInterfaces type to XmlSerializer through the
 * XmlSerializationReaderSetNetworkInterfaces and XmlSerializationWriterSetNetworkInterfaces
 * classes. XmlSerializer1 creates those reader and writer instances, and
 * SetNetworkInterfacesSerializer casts them back and calls their Read23 and Write23 top-level
 * methods. XmlSerializerContract exposes the same pairing as lookup tables keyed by the type name
 * and the ONVIF device namespace.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Device.Serializers.SetNetworkInterfaces
{
    /// <summary>
    /// CreateReader and CreateWriter must return these concrete classes, because Serialize and
    /// Deserialize below cast to them.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderSetNetworkInterfaces();
        }
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterSetNetworkInterfaces();
        }
    }

    public sealed class SetNetworkInterfacesSerializer : XmlSerializer1 {

        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            // Accepts input whose current start element is SetNetworkInterfaces in the ONVIF
            // device namespace, without looking at its content.
            return xmlReader.IsStartElement(@"SetNetworkInterfaces", @"http://www.onvif.org/ver10/device/wsdl");
        }

        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterSetNetworkInterfaces)writer).Write23_SetNetworkInterfaces(objectToSerialize);
        }

        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderSetNetworkInterfaces)reader).Read23_SetNetworkInterfaces();
        }
    }

    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        public override System.Xml.Serialization.XmlSerializationReader Reader { get { return new XmlSerializationReaderSetNetworkInterfaces(); } }

        public override System.Xml.Serialization.XmlSerializationWriter Writer { get { return new XmlSerializationWriterSetNetworkInterfaces(); } }

        /// <summary>
        /// Each lazily built table is filled in a temporary first and assigned only if the field is
        /// still null, so a published table is always complete.
        /// </summary>
        Hashtable readMethods = null;

        public override System.Collections.Hashtable ReadMethods {
            get {
                if (readMethods == null) {
                    Hashtable _tmp = new Hashtable();
                    // The value names the read entry point, the same method
                    // SetNetworkInterfacesSerializer calls.
                    _tmp[@"Ion.Services.Web.OnVif.Device.SetNetworkInterfaces:http://www.onvif.org/ver10/device/wsdl::False:"] = @"Read23_SetNetworkInterfaces";
                    if (readMethods == null) readMethods = _tmp;
                }
                return readMethods;
            }
        }

        Hashtable writeMethods = null;

        public override System.Collections.Hashtable WriteMethods {
            get {
                if (writeMethods == null) {
                    Hashtable _tmp = new Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Device.SetNetworkInterfaces:http://www.onvif.org/ver10/device/wsdl::False:"] = @"Write23_SetNetworkInterfaces";
                    if (writeMethods == null) writeMethods = _tmp;
                }
                return writeMethods;
            }
        }

        Hashtable typedSerializers = null;

        public override System.Collections.Hashtable TypedSerializers {
            get {
                if (typedSerializers == null) {
                    Hashtable _tmp = new Hashtable();
                    // Uses the same key as ReadMethods and WriteMethods, pointing at a new
                    // serializer instance.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Device.SetNetworkInterfaces:http://www.onvif.org/ver10/device/wsdl::False:", new SetNetworkInterfacesSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }
                return typedSerializers;
            }
        }

        public override System.Boolean CanSerialize(System.Type type) {
            // Matches the exact type only; derived types report false.
            if (type == typeof(global::Ion.Services.Web.OnVif.Device.SetNetworkInterfaces)) return true; 
            return false;
        }

        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            // Returns a fresh serializer on each call, or null for other types.
            if (type == typeof(global::Ion.Services.Web.OnVif.Device.SetNetworkInterfaces)) return new SetNetworkInterfacesSerializer(); 
            return null; 
        }
    }
}
