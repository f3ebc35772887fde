/*
 * Connects the PullMessagesFaultResponse type to XmlSerializer in the same way the PullMessages
 * namespace does for its own type. PullMessagesFaultResponseSerializer recognises that start
 * element in the ONVIF events namespace and forwards to the fault-response reader and writer. The
 * XmlSerializer1 declared in this namespace creates those reader and writer instances.
 * XmlSerializerContract exposes lookup tables built on first use under one shared key, and answers
 * CanSerialize and GetSerializer for this one type only.
 */
namespace Ion.Services.Web.OnVif.Event.Serializers.PullMessagesFaultResponse
{
    using System;
    using System.Xml.Serialization;

    public sealed class PullMessagesFaultResponseSerializer : XmlSerializer1 {
        /// <summary>
        /// Only the element name and namespace decide the answer; a PullMessages element in the
        /// same namespace returns false.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"PullMessagesFaultResponse", @"http://www.onvif.org/ver10/events/wsdl");
        }

        /// <summary>
        /// The cast requires the writer created by XmlSerializer1 below; any other writer class
        /// causes an InvalidCastException.
        /// </summary>
        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterPullMessagesFaultResponse)writer).Write3_PullMessagesFaultResponse(objectToSerialize);
        }

        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderPullMessagesFaultResponse)reader).Read3_PullMessagesFaultResponse();
        }
    }

    /// <summary>
    /// This XmlSerializer1 lives in its own namespace and creates only fault-response readers and
    /// writers.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderPullMessagesFaultResponse();
        }
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterPullMessagesFaultResponse();
        }
    }

    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
        
        /// <summary>
        /// All three tables stay null until their property is first read.
        /// </summary>
        private System.Collections.Hashtable readMethods = null;
        
        private System.Collections.Hashtable writeMethods = null;
        
        private System.Collections.Hashtable typedSerializers = null;
        
        /// <summary>
        /// Reader and Writer return a new instance on every call, so callers never share one.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderPullMessagesFaultResponse();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterPullMessagesFaultResponse();
            }
        }
        
        /// <summary>
        /// The same key string appears in ReadMethods, WriteMethods and TypedSerializers, tying the
        /// read method, the write method and the serializer to one mapping.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Event.PullMessagesFaultResponse:http://www.onvif.org/ver10/events/wsdl::False:"] = @"Read3_PullMessagesFaultResponse";
                    // The repeated null check stores the new table only if none has been stored,
                    // so the first stored table is the one returned afterward.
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
                    _tmp[@"Ion.Services.Web.OnVif.Event.PullMessagesFaultResponse:http://www.onvif.org/ver10/events/wsdl::False:"] = @"Write3_PullMessagesFaultResponse";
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
                    // The table is new and holds one entry, so Add cannot meet a duplicate key.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Event.PullMessagesFaultResponse:http://www.onvif.org/ver10/events/wsdl::False:", new PullMessagesFaultResponseSerializer());
                    if ((typedSerializers == null)) {
                        typedSerializers = _tmp;
                    }
                }
                return typedSerializers;
            }
        }
        
        /// <summary>
        /// Only the exact type passes; derived types return false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Event.PullMessagesFaultResponse))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Types other than PullMessagesFaultResponse yield null, which callers must handle.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Event.PullMessagesFaultResponse))) {
                return new PullMessagesFaultResponseSerializer();
            }
            return null;
        }
    }
}
