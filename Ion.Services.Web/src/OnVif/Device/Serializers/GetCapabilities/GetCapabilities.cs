/*
 * Converts a GetCapabilities request, which is a list of capability categories, into XML, and
 * pairs that writer with its reader in a serializer and a contract. Write5_GetCapabilities writes
 * the root in the device WSDL namespace. Write4_GetCapabilities adds one Category element per
 * array entry, and Write3_CapabilityCategory turns each enum value into its token. XmlSerializer1
 * supplies the reader and writer, GetCapabilitiesSerializer casts them back to dispatch Serialize
 * and Deserialize, and XmlSerializerContract publishes the method names and the serializer under
 * one shared key.
 */
#pragma warning disable 1591

namespace Ion.Services.Web.OnVif.Device.Serializers.GetCapabilities {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.Xml;
    
    
    /// <remarks/>
    public class XmlSerializationWriterGetCapabilities : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// A null request produces a document holding only an empty GetCapabilities element.
        /// </summary>
        public void Write5_GetCapabilities(object o) {
            WriteStartDocument();
            if (o == null) {
                WriteEmptyTag(@"GetCapabilities" , @"http://www.onvif.org/ver10/device/wsdl");
                return;
            }
            TopLevelElement();
            Write4_GetCapabilities(@"GetCapabilities", @"http://www.onvif.org/ver10/device/wsdl", ((Ion.Services.Web.OnVif.Device.GetCapabilities)o), false, false);
        }
        
        private void Write4_GetCapabilities(string n, string ns, Ion.Services.Web.OnVif.Device.GetCapabilities o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // The entry point passes needType false, so an instance of a derived type throws here,
            // because no xsi:type would identify it.
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Device.GetCapabilities)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/device/wsdl");
            // A null Category array writes an empty GetCapabilities element. Enum entries cannot
            // be null, so every array slot produces a Category element.
            Ion.Services.Web.OnVif.Device.CapabilityCategory[] o_Category = ((Ion.Services.Web.OnVif.Device.CapabilityCategory[])o.Category);
            if (o_Category != null) {
                for (int ii = 0; ii < o_Category.Length; ii++) {
                    // Categories keep their array order and any duplicates; for example, [Media,
                    // PTZ, Media] writes three Category elements.
                    WriteElementString(@"Category", @"http://www.onvif.org/ver10/device/wsdl", Write3_CapabilityCategory(((Ion.Services.Web.OnVif.Device.CapabilityCategory)o_Category[ii])));
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Maps each of the seven CapabilityCategory members to the token written in XML; for
        /// example, PTZ becomes "PTZ". Any other numeric value, such as (CapabilityCategory)42,
        /// throws an invalid-enum error that names "42".
        /// </summary>
        private string Write3_CapabilityCategory(Ion.Services.Web.OnVif.Device.CapabilityCategory v) {
            string s = null;
            switch (v) {
                case Ion.Services.Web.OnVif.Device.CapabilityCategory.All: s = @"All"; break;
                case Ion.Services.Web.OnVif.Device.CapabilityCategory.Analytics: s = @"Analytics"; break;
                case Ion.Services.Web.OnVif.Device.CapabilityCategory.Device: s = @"Device"; break;
                case Ion.Services.Web.OnVif.Device.CapabilityCategory.Events: s = @"Events"; break;
                case Ion.Services.Web.OnVif.Device.CapabilityCategory.Imaging: s = @"Imaging"; break;
                case Ion.Services.Web.OnVif.Device.CapabilityCategory.Media: s = @"Media"; break;
                case Ion.Services.Web.OnVif.Device.CapabilityCategory.PTZ: s = @"PTZ"; break;
                default: throw CreateInvalidEnumValueException(((System.Int64)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Device.CapabilityCategory");
            }
            return s;
        }
        
        /// <summary>
        /// No callbacks are registered, because the writer methods call one another directly.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
    
    /// <remarks/>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        /// <summary>
        /// Returns the reader and writer types that GetCapabilitiesSerializer later casts to; a
        /// writer of any other type would make that cast throw.
        /// </summary>
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetCapabilities();
        }
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetCapabilities();
        }
    }

    /// <remarks/>
    public sealed class GetCapabilitiesSerializer : XmlSerializer1 {
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            // Returns true only for a GetCapabilities start element in the device namespace;
            // IsStartElement first skips whitespace and comments.
            return xmlReader.IsStartElement(@"GetCapabilities", @"http://www.onvif.org/ver10/device/wsdl");
        }
        
        /// <summary>
        /// Dispatches to the public entry method. The writer passed in must come from CreateWriter,
        /// or the cast fails.
        /// </summary>
        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetCapabilities)writer).Write5_GetCapabilities(objectToSerialize);
        }
        
        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetCapabilities)reader).Read5_GetCapabilities();
        }
    }

    /// <remarks/>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        /// <summary>
        /// Cache fields for the lookup tables, each filled on the first access of its property and
        /// reused after that.
        /// </summary>
        private global::System.Collections.Hashtable readMethods = null;
        private global::System.Collections.Hashtable writeMethods = null;
        private global::System.Collections.Hashtable typedSerializers = null;

        public override global::System.Xml.Serialization.XmlSerializationReader Reader { get { return new XmlSerializationReaderGetCapabilities(); } }

        public override global::System.Xml.Serialization.XmlSerializationWriter Writer { get { return new XmlSerializationWriterGetCapabilities(); } }

        public override global::System.Collections.Hashtable ReadMethods {
            get {
                if (readMethods == null) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    // The key joins the type name and the namespace. WriteMethods and
                    // TypedSerializers use the identical string, so one key finds the matching
                    // entries in all three tables.
                    _tmp[@"Ion.Services.Web.OnVif.Device.GetCapabilities:http://www.onvif.org/ver10/device/wsdl::False:"] = @"Read5_GetCapabilities";
                    // The table is built in a local and stored only while the field is still null,
                    // so later accesses return that first stored table.
                    if (readMethods == null) readMethods = _tmp;
                }
                return readMethods;
            }
        }

        public override global::System.Collections.Hashtable WriteMethods {
            get {
                if (writeMethods == null) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Device.GetCapabilities:http://www.onvif.org/ver10/device/wsdl::False:"] = @"Write5_GetCapabilities";
                    if (writeMethods == null) writeMethods = _tmp;
                }
                return writeMethods;
            }
        }

        public override global::System.Collections.Hashtable TypedSerializers {
            get {
                if (typedSerializers == null) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp.Add(@"Ion.Services.Web.OnVif.Device.GetCapabilities:http://www.onvif.org/ver10/device/wsdl::False:", new GetCapabilitiesSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }
                return typedSerializers;
            }
        }

        /// <summary>
        /// Only the exact GetCapabilities type is supported, so derived types return false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if (type == typeof(global::Ion.Services.Web.OnVif.Device.GetCapabilities)) return true;
            return false;
        }

        public override global::System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            // Creates a new serializer on each call, and returns null for any unsupported type.
            if (type == typeof(global::Ion.Services.Web.OnVif.Device.GetCapabilities)) return new GetCapabilitiesSerializer();
            return null;
        }
    }
}
#pragma warning restore 1591
