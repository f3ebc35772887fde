/*
 * Connects the PullMessages request type to XmlSerializer. PullMessagesSerializer tests whether a
 * reader is on a PullMessages start element in the ONVIF events namespace, and forwards to the
 * matching reader and writer classes. The base class XmlSerializer1 supplies instances of those
 * classes. XmlSerializerContract exposes the same pairing as an XmlSerializerImplementation. Its
 * three lookup tables share one type-mapping key, and CanSerialize and GetSerializer accept the
 * PullMessages type and nothing else.
 */
namespace Ion.Services.Web.OnVif.Event.Serializers.PullMessages
{
    using System;
    using System.Xml.Serialization;

    public sealed class PullMessagesSerializer : XmlSerializer1 {
        /// <summary>
        /// Only the name and namespace of the next start element are checked; its attributes and
        /// content are not examined.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"PullMessages", @"http://www.onvif.org/ver10/events/wsdl");
        }

        /// <summary>
        /// The cast relies on the writer coming from CreateWriter in XmlSerializer1; a writer of
        /// any other class throws InvalidCastException.
        /// </summary>
        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterPullMessages)writer).Write3_PullMessages(objectToSerialize);
        }

        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderPullMessages)reader).Read3_PullMessages();
        }
    }

    /// <summary>
    /// Each call to CreateReader or CreateWriter returns a new instance, so one serialization never
    /// sees another's reader or writer state.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderPullMessages();
        }
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterPullMessages();
        }
    }

    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
        
        /// <summary>
        /// The three tables start as null and are each built on the first read of their property.
        /// </summary>
        private System.Collections.Hashtable readMethods = null;
        
        private System.Collections.Hashtable writeMethods = null;
        
        private System.Collections.Hashtable typedSerializers = null;
        
        /// <summary>
        /// Reader and Writer return a new object on every get rather than a cached one.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderPullMessages();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterPullMessages();
            }
        }
        
        /// <summary>
        /// The key string is identical in all three tables, so a key found in one table resolves to
        /// the matching method name or serializer in the others.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Event.PullMessages:http://www.onvif.org/ver10/events/wsdl::False:"] = @"Read3_PullMessages";
                    // The second null check keeps whichever table was stored first, so later reads
                    // return that same instance.
                    if ((readMethods == null)) {
                        readMethods = _tmp;
                    }
                }
                return readMethods;
            }
        }
        
        public override System.Collections.Hashtable WriteMethods {
            get {
                if ((writeMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Event.PullMessages:http://www.onvif.org/ver10/events/wsdl::False:"] = @"Write3_PullMessages";
                    if ((writeMethods == null)) {
                        writeMethods = _tmp;
                    }
                }
                return writeMethods;
            }
        }
        
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((typedSerializers == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // Add is used on a new, empty table, so the key cannot already be present and
                    // no duplicate-key exception can occur.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Event.PullMessages:http://www.onvif.org/ver10/events/wsdl::False:", new PullMessagesSerializer());
                    if ((typedSerializers == null)) {
                        typedSerializers = _tmp;
                    }
                }
                return typedSerializers;
            }
        }
        
        /// <summary>
        /// The type must match exactly; a subclass of PullMessages returns false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Event.PullMessages))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Any other type gets null rather than an exception, so callers must check the result.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Event.PullMessages))) {
                return new PullMessagesSerializer();
            }
            return null;
        }
    }
}
