/*
 * Connects the ProbeType data class to XML read and write routines for the Probe element in the
 * WS-Discovery namespace. XmlSerializerContract is the entry point: it hands out new reader and
 * writer objects, maps one type key to the names of the routines that handle it, and supplies
 * ProbeTypeSerializer for that type. ProbeTypeSerializer checks whether a reader is on a Probe
 * start element and passes serialization and deserialization to the typed writer and reader, so
 * those objects must come from this contract.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Framework.UnitDiscovery.Serializers.ProbeType
{
    #pragma warning disable 1591

    using System;
    using System.Collections;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    public sealed class ProbeTypeSerializer : XmlSerializer1 {
        /// <summary>
        /// Returns true when the reader's content node is a start element named Probe in that
        /// namespace; any other element returns false.
        /// </summary>
        public override System.Boolean CanDeserialize(XmlReader xmlReader) {
            return xmlReader.IsStartElement("Probe", "http://schemas.xmlsoap.org/ws/2005/04/discovery");
        }

        /// <summary>
        /// The cast means the writer must be the ProbeType writer from
        /// XmlSerializerContract.Writer; any other writer type throws InvalidCastException.
        /// </summary>
        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterProbeType)writer).Write4_Probe(objectToSerialize);
        }

        /// <summary>
        /// Like Serialize, this needs the ProbeType reader from XmlSerializerContract.Reader, or
        /// the cast throws.
        /// </summary>
        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderProbeType)reader).Read4_Probe();
        }
    }

    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        /// <summary>
        /// Each access creates a new reader, so no parsing state carries over between calls.
        /// </summary>
        public override global::System.Xml.Serialization.XmlSerializationReader Reader { get { return new XmlSerializationReaderProbeType(); } }

        public override global::System.Xml.Serialization.XmlSerializationWriter Writer { get { return new XmlSerializationWriterProbeType(); } }

        /// <summary>
        /// Built on the first read of ReadMethods and reused after that.
        /// </summary>
        System.Collections.Hashtable readMethods = null;

        public override global::System.Collections.Hashtable ReadMethods {
            get {
                if (readMethods == null) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp["Ion.Framework.Data.ProbeType:http://schemas.xmlsoap.org/ws/2005/04/discovery:Probe:False:"] = "Read4_Probe";
                    // The table is filled before it is stored, and the repeated null check keeps a
                    // table already stored by another caller.
                    if (readMethods == null) readMethods = _tmp;
                }
                return readMethods;
            }
        }

        System.Collections.Hashtable writeMethods = null;

        public override global::System.Collections.Hashtable WriteMethods {
            get {
                if (writeMethods == null) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    // Uses the same key as ReadMethods, so the read and write routines for the
                    // type line up.
                    _tmp["Ion.Framework.Data.ProbeType:http://schemas.xmlsoap.org/ws/2005/04/discovery:Probe:False:"] = "Write4_Probe";
                    if (writeMethods == null) writeMethods = _tmp;
                }
                return writeMethods;
            }
        }

        System.Collections.Hashtable typedSerializers = null;

        public override global::System.Collections.Hashtable TypedSerializers {
            get {
                if (typedSerializers == null) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    // Same key again; this instance is shared through the cached table, while
                    // GetSerializer returns a new one on each call.
                    _tmp.Add("Ion.Framework.Data.ProbeType:http://schemas.xmlsoap.org/ws/2005/04/discovery:Probe:False:", new ProbeTypeSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }
                return typedSerializers;
            }
        }

        public override System.Boolean CanSerialize(System.Type type) {
            // Exact type match, so subclasses of ProbeType return false.
            if (type == typeof(Ion.Framework.Data.ProbeType)) return true;
            return false;
        }

        public override System.Xml.Serialization.XmlSerializer GetSerializer(Type type) {
            // Returns null for any other type, including subclasses.
            if (type == typeof(Ion.Framework.Data.ProbeType)) return new ProbeTypeSerializer();
            return null;
        }
    }
    #pragma warning restore 1591
}
