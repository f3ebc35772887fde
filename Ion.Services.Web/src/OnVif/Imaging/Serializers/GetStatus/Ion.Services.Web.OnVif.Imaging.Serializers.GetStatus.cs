/*
 * Supplies the serializer entry points for the ONVIF imaging GetStatus message. It pairs the
 * GetStatus reader and writer classes with a type-specific serializer and with a contract that
 * maps the GetStatus type to them. Serialize and Deserialize cast the writer or reader they
 * receive to those classes before calling Write3_GetStatus or Read3_GetStatus, so they work only
 * with instances made by XmlSerializer1. The contract's lookup tables are built on first access
 * and then cached.
 */
namespace Ion.Services.Web.OnVif.Imaging.Serializers.GetStatus
{
    using System.Xml.Serialization;
    using System;
    using System.Xml;
    using System.Collections;
    /// <remarks/>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer
    {
        /// <remarks/>
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
        {
            // Each call creates a new reader, so per-document state is not shared between
            // deserializations.
            return new XmlSerializationReaderGetStatus();
        }

        /// <remarks/>
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterGetStatus();
        }
    }
    /// <remarks/>
    public sealed class GetStatusSerializer : XmlSerializer1
    {
        /// <remarks/>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader)
        {
            // Returns true only when the reader rests on a GetStatus start element in the imaging
            // namespace; any other name or namespace returns false.
            return xmlReader.IsStartElement("GetStatus", "http://www.onvif.org/ver20/imaging/wsdl");
        }

        /// <remarks/>
        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterGetStatus)(writer)).Write3_GetStatus(objectToSerialize);
        }

        /// <remarks/>
        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
        {
            // The cast throws if the reader did not come from CreateReader.
            return ((XmlSerializationReaderGetStatus)(reader)).Read3_GetStatus();
        }
    }

    /// <remarks/>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation
    {
        /// <remarks/>
        public override global::System.Xml.Serialization.XmlSerializationReader Reader { get { return new XmlSerializationReaderGetStatus(); } }

        /// <remarks/>
        public override global::System.Xml.Serialization.XmlSerializationWriter Writer { get { return new XmlSerializationWriterGetStatus(); } }

        /// <remarks/>
        public override global::System.Collections.Hashtable ReadMethods {
            get {
                if (readMethods == null) {
                    Hashtable _tmp = new Hashtable();
                    // The key joins the type's full name, its namespace and a nullable flag of
                    // False; the value names the reader's entry method.
                    _tmp[@"Ion.Services.Web.OnVif.Imaging.GetStatus:http://www.onvif.org/ver20/imaging/wsdl::False:"] = @"Read3_GetStatus";
                    if (readMethods == null) readMethods = _tmp;
                }
                return readMethods;
            }
        }

        /// <remarks/>
        public override global::System.Collections.Hashtable WriteMethods {
            get {
                if (writeMethods == null) {
                    Hashtable _tmp = new Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Imaging.GetStatus:http://www.onvif.org/ver20/imaging/wsdl::False:"] = @"Write3_GetStatus";
                    if (writeMethods == null) writeMethods = _tmp;
                }
                return writeMethods;
            }
        }

        /// <remarks/>
        public override global::System.Collections.Hashtable TypedSerializers {
            get {
                if (typedSerializers == null) {
                    Hashtable _tmp = new Hashtable();
                    // Add would throw on a duplicate key, but the table is new and receives this
                    // single key only once.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Imaging.GetStatus:http://www.onvif.org/ver20/imaging/wsdl::False:", new GetStatusSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }
                return typedSerializers;
            }
        }

        /// <remarks/>
        public override System.Boolean CanSerialize(System.Type type)
        {
            // Only the exact GetStatus type matches; a subclass returns false.
            if (type == typeof(Ion.Services.Web.OnVif.Imaging.GetStatus)) return true;
            return false;
        }

        /// <remarks/>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type)
        {
            // A new serializer is created on each call, and any other type yields null.
            if (type == typeof(Ion.Services.Web.OnVif.Imaging.GetStatus)) return new GetStatusSerializer();
            return null;
        }

        /// <summary>
        /// Caches for the contract's three lookup tables, left null until first accessed.
        /// </summary>
        private global::System.Collections.Hashtable readMethods = null;
        private global::System.Collections.Hashtable writeMethods = null;
        private global::System.Collections.Hashtable typedSerializers = null;
    }
}
