/*
 * Connects the MessageDescription reader and writer to the XmlSerializer framework. XmlSerializer1
 * supplies a new reader and writer on each request, and MessageDescriptionSerializer sends
 * Serialize and Deserialize to the top-level Write8 and Read8 methods. XmlSerializerContract
 * exposes the same pairing through tables keyed by the MessageDescription type name, and answers
 * type queries for that single type.
 */
#pragma warning disable 1591

namespace Ion.Services.Web.OnVif.Serializers.MessageDescription {
    using System;
    using System.Xml.Serialization;

    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderMessageDescription();
        }

        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterMessageDescription();
        }
    }

    public sealed class MessageDescriptionSerializer : XmlSerializer1 {
        /// <summary>
        /// Only the root element's name and namespace are checked, so a true result does not
        /// guarantee that Deserialize will succeed.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"MessageDescription", @"");
        }

        /// <summary>
        /// The cast relies on the writer having come from CreateWriter.
        /// </summary>
        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterMessageDescription)writer).Write8_MessageDescription(objectToSerialize);
        }
        
        /// <summary>
        /// Returns null when the reader is not positioned on an element, as
        /// Read8_MessageDescription does.
        /// </summary>
        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderMessageDescription)reader).Read8_MessageDescription();
        }
    }

    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        private global::System.Collections.Hashtable readMethods = null;

        private global::System.Collections.Hashtable writeMethods = null;

        private global::System.Collections.Hashtable typedSerializers = null;

        /// <summary>
        /// Each get returns a new reader, so no reading state is shared between callers.
        /// </summary>
        public override global::System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderMessageDescription();
            }
        }

        public override global::System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterMessageDescription();
            }
        }

        public override global::System.Collections.Hashtable ReadMethods {
            get {
                // Tables are built on first use. The inner check keeps a table that was stored in
                // the meantime instead of replacing it.
                if ((this.readMethods == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    // The key is the full type name followed by two colons, and the value is the
                    // name of the matching top-level method.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Common.MessageDescription::", @"Read8_MessageDescription");
                    if ((this.readMethods == null)) {
                        this.readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }

        public override global::System.Collections.Hashtable WriteMethods {
            get {
                if ((this.writeMethods == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp.Add(@"Ion.Services.Web.OnVif.Common.MessageDescription::", @"Write8_MessageDescription");
                    if ((this.writeMethods == null)) {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }

        public override global::System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp.Add(@"Ion.Services.Web.OnVif.Common.MessageDescription::", new MessageDescriptionSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }

        /// <summary>
        /// Only the exact MessageDescription type is accepted. Derived types and every other type
        /// give false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Common.MessageDescription))) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns a new serializer for MessageDescription and null for any other type.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Common.MessageDescription))) {
                return new MessageDescriptionSerializer();
            }
            return null;
        }
    }
    
}

#pragma warning restore 1591
