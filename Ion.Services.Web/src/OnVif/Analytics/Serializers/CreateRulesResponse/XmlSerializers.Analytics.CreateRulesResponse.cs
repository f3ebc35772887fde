/*
 * Reads and routes the CreateRulesResponse message, which carries no data of its own. The reader
 * checks that the root element is CreateRulesResponse in the ONVIF analytics namespace. It then
 * returns an empty CreateRulesResponse and reports every attribute other than xmlns, and every
 * child node, as unknown. XmlSerializer1 ties this reader to its writer,
 * CreateRulesResponseSerializer sends Serialize and Deserialize to them, and XmlSerializerContract
 * publishes lazily built lookup tables keyed by a type-and-namespace string. InitIDs must run
 * before any read, since names are compared by reference against the strings it interns.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using System.Collections;

namespace Ion.Services.Web.OnVif.Analytics.Serializers.CreateRulesResponse {
    public class XmlSerializationReaderCreateRulesResponse : System.Xml.Serialization.XmlSerializationReader {

        /// <summary>
        /// These hold name-table-interned strings set in InitIDs. They stay null until then, and
        /// any name comparison fails.
        /// </summary>
        private string id3_Item;
        private string id1_CreateRulesResponse;
        private string id2_Item;

        public object Read3_CreateRulesResponse() {
            object o = null;
            Reader.MoveToContent();
            if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                // Reference equality works because the reader's NameTable returns the same string
                // instance for equal names that InitIDs added.
                if ((object)(Reader.LocalName) == (object)(this.id1_CreateRulesResponse) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)) {
                    o = Read2_CreateRulesResponse(false, true);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                // When the content is not an element, for example at end of input, the node is
                // reported as unknown and null is returned.
                UnknownNode(null, @"http://www.onvif.org/ver20/analytics/wsdl:CreateRulesResponse");
            }
            return (object)o;
        }

        private global::Ion.Services.Web.OnVif.Analytics.CreateRulesResponse Read2_CreateRulesResponse(bool isNullable, bool checkType) {
            // Read3 passes checkType true and isNullable false, so an explicit xsi:type is
            // validated but xsi:nil is never consulted.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType && !(xsiType == null)) {
                // id3_Item is the empty string, so an explicit xsi:type passes only with an empty
                // name in the analytics namespace, and any other type throws.
                if ((object)(xsiType.Name) != (object)(this.id3_Item) || (object)(xsiType.Namespace) != (object)(this.id2_Item))
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Analytics.CreateRulesResponse o;
            o = new global::Ion.Services.Web.OnVif.Analytics.CreateRulesResponse();
            bool[] paramsRead = new bool[0];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            // A self-closing CreateRulesResponse element returns the new object at once, without
            // looking for an end tag.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            // CheckReaderCount stops the loop if an iteration fails to advance the reader, which
            // prevents an infinite loop on malformed input.
            int readerCount0 = ReaderCount;
            // Elements and text alike go to UnknownNode, which raises unknown-node events and
            // skips them, so the result is always an empty response.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    UnknownNode((object)o, @"");
                }
                else {
                    UnknownNode((object)o, @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            ReadEndElement();
            return o;
        }

        protected override void InitCallbacks() {
        }

        /// <summary>
        /// Interning here makes the reference comparisons above valid, and it must happen before
        /// Read3_CreateRulesResponse is called.
        /// </summary>
        protected override void InitIDs() {
            this.id3_Item = Reader.NameTable.Add(@"");
            this.id1_CreateRulesResponse = Reader.NameTable.Add(@"CreateRulesResponse");
            this.id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver20/analytics/wsdl");
        }
    }
    
    
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderCreateRulesResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterCreateRulesResponse();
        }
    }
    
    
    public sealed class CreateRulesResponseSerializer : XmlSerializer1 {
        
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            // IsStartElement moves past whitespace and comments, then checks that the reader is at
            // a start tag with exactly this local name and namespace.
            return xmlReader.IsStartElement(@"CreateRulesResponse", @"http://www.onvif.org/ver20/analytics/wsdl");
        }
        
        /// <summary>
        /// Casts the writer to the response writer, so any other writer type passed in causes an
        /// invalid cast.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterCreateRulesResponse)writer).Write3_CreateRulesResponse(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderCreateRulesResponse)reader).Read3_CreateRulesResponse();
        }
    }

	public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
		/// <summary>
		/// The three tables start null and are built on first access by their properties below.
		/// </summary>
		private System.Collections.Hashtable readMethods = null;

		private System.Collections.Hashtable writeMethods = null;

		private System.Collections.Hashtable typedSerializers = null;

		public override System.Xml.Serialization.XmlSerializationReader Reader { get { return new XmlSerializationReaderCreateRulesResponse(); } }

		public override System.Xml.Serialization.XmlSerializationWriter Writer { get { return new XmlSerializationWriterCreateRulesResponse(); } }

		public override System.Collections.Hashtable ReadMethods {
			get {
				// The table is filled in a local and published only when complete, so readers of
				// the field never see a partly filled table.
				if (readMethods == null) {
					System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
					_tmp[@"Ion.Services.Web.OnVif.Analytics.CreateRulesResponse:http://www.onvif.org/ver20/analytics/wsdl::False:"] = @"Read3_CreateRulesResponse";
					if (readMethods == null) readMethods = _tmp;
				}
				return readMethods;
			}
		}

		public override System.Collections.Hashtable WriteMethods {
			get {
				if (writeMethods == null) {
					System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
					_tmp[@"Ion.Services.Web.OnVif.Analytics.CreateRulesResponse:http://www.onvif.org/ver20/analytics/wsdl::False:"] = @"Write3_CreateRulesResponse";
					if (writeMethods == null) writeMethods = _tmp;
				}
				return writeMethods;
			}
		}

		public override System.Collections.Hashtable TypedSerializers {
			get {
				if (typedSerializers == null) {
					System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
					// The same key string is used in ReadMethods, WriteMethods and here, linking
					// one type to its read method, write method and serializer.
					_tmp.Add(@"Ion.Services.Web.OnVif.Analytics.CreateRulesResponse:http://www.onvif.org/ver20/analytics/wsdl::False:", new CreateRulesResponseSerializer());
					if (typedSerializers == null) typedSerializers = _tmp;
				}
				return typedSerializers;
			}
		}

		public override System.Boolean CanSerialize(System.Type type) {
			// Only the exact CreateRulesResponse type is accepted, and derived types return false.
			if (type == typeof(global::Ion.Services.Web.OnVif.Analytics.CreateRulesResponse)) return true;
			return false;
		}

		public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
			// Each call returns a new serializer instance, and any other type yields null.
			if (type == typeof(global::Ion.Services.Web.OnVif.Analytics.CreateRulesResponse)) return new CreateRulesResponseSerializer();
			return null;
		}
	}
}
