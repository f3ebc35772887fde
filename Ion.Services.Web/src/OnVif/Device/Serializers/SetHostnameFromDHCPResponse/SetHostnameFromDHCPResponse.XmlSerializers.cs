/*
 * Converts SetHostnameFromDHCPResponse objects, which carry one RebootNeeded boolean, to and from
 * XML in the ONVIF device namespace. The writer emits a root element with one RebootNeeded child.
 * The reader checks the root name, builds the object and fills RebootNeeded from the first
 * matching child. XmlSerializer1 pairs these reader and writer classes,
 * SetHostnameFromDHCPResponseSerializer routes Serialize and Deserialize to their top-level Write3
 * and Read3 methods, and XmlSerializerContract publishes the type-to-method and type-to-serializer
 * maps under a single key.
 */
using System;
using System.Xml.Serialization;
using System.Collections;

namespace Ion.Services.Web.OnVif.Device.Serializers.SetHostnameFromDHCPResponse {
    public class XmlSerializationWriterSetHostnameFromDHCPResponse : System.Xml.Serialization.XmlSerializationWriter {
        public void Write3_SetHostnameFromDHCPResponse(object o)
        {
            this.WriteStartDocument();
            // A null response is written as an empty element, so the output always has a root
            // element.
            if (o == null)
            {
                this.WriteEmptyTag(@"SetHostnameFromDHCPResponse", @"http://www.onvif.org/ver10/device/wsdl");
            }
            else
            {
                this.TopLevelElement();
                this.Write2_SetHostnameFromDHCPResponse(@"SetHostnameFromDHCPResponse", @"http://www.onvif.org/ver10/device/wsdl", ((global::Ion.Services.Web.OnVif.Device.SetHostnameFromDHCPResponse)o), false, false);
            }
        }

        void Write2_SetHostnameFromDHCPResponse(string n, string ns, global::Ion.Services.Web.OnVif.Device.SetHostnameFromDHCPResponse o, bool isNullable, bool needType) {
            // For null, isNullable decides between writing an xsi:nil element and writing nothing.
            if ((object)o == null)
            {
                if (isNullable)
                    this.WriteNullTagLiteral(n, ns);
                return;
            }

            // Only the exact response type is accepted; a subclass instance throws.
            if (!needType)
            {
                var t = o.GetType();
                if (!(t == typeof(global::Ion.Services.Web.OnVif.Device.SetHostnameFromDHCPResponse)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) this.WriteXsiType(null, @"http://www.onvif.org/ver10/device/wsdl");
            {
                System.Boolean aa_1 = ((global::Ion.Services.Web.OnVif.Device.SetHostnameFromDHCPResponse)o).@RebootNeeded;
                // For example, RebootNeeded = false is written as
                // <RebootNeeded>false</RebootNeeded>.
                this.WriteElementStringRaw(@"RebootNeeded", @"http://www.onvif.org/ver10/device/wsdl", System.Xml.XmlConvert.ToString(aa_1));
            }
            this.WriteEndElement(o);
        }

        protected override void InitCallbacks() {
        }
    }

    public class XmlSerializationReaderSetHostnameFromDHCPResponse : System.Xml.Serialization.XmlSerializationReader {
        /// <summary>
        /// Returns null without throwing when the next content node is not an element, and throws
        /// when the root element has another name or namespace.
        /// </summary>
        public object Read3_SetHostnameFromDHCPResponse() {
            object en_SetHostnameFromDHCPResponse = null;
            Reader.MoveToContent();
            if (Reader.NodeType == System.Xml.XmlNodeType.Element)
            {
                // These reference comparisons work because InitIDs added the names to the reader's
                // NameTable, which hands back the same string instance for equal names.
                if (((object)Reader.LocalName == (object)id1_SetHostnameFromDHCPResponse) && ((object)Reader.NamespaceURI == (object)id2_Item))
                {
                    en_SetHostnameFromDHCPResponse = Read2_SetHostnameFromDHCPResponse(false, false);
                }
                else
                {
                    throw this.CreateUnknownNodeException();
                }
            }
            else
            {
                UnknownNode(null, @"http://www.onvif.org/ver10/device/wsdl:SetHostnameFromDHCPResponse");
            }
            return (object)en_SetHostnameFromDHCPResponse;
        }

        global::Ion.Services.Web.OnVif.Device.SetHostnameFromDHCPResponse Read2_SetHostnameFromDHCPResponse(bool isNullable, bool checkType) {
            // The xsi:type is read before ReadNull and the attribute scan, while the reader is
            // still on the element. Read3 passes false for both flags, so neither check runs on
            // that path.
            var xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id3_Item && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item)) {}
                else
                    throw this.CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Device.SetHostnameFromDHCPResponse o;
            o = new global::Ion.Services.Web.OnVif.Device.SetHostnameFromDHCPResponse();
            // Records whether RebootNeeded was already set. A repeated RebootNeeded element then
            // goes to UnknownNode instead of overwriting the first value.
            bool[] paramsRead = new bool[1];
            // Every attribute other than a namespace declaration is reported through UnknownNode.
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            // An empty root such as <SetHostnameFromDHCPResponse/> yields an object whose
            // RebootNeeded stays at its default of false.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                return o;
            }

            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            // Walks the child nodes until the closing tag or the end of input. Each branch must
            // consume a node, and CheckReaderCount guards against an iteration that does not
            // advance.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id4_RebootNeeded) && ((object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        // XmlConvert.ToBoolean accepts true, false, 1 and 0 and throws
                        // FormatException on anything else. For example,
                        // <RebootNeeded>1</RebootNeeded> gives true.
                        o.@RebootNeeded = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else
                    {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/device/wsdl:RebootNeeded");
                    }
                }
                else
                {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/device/wsdl:RebootNeeded");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Consumes the root's closing tag, so the caller's reader is left after the element.
            ReadEndElement();
            return o;
        }

        protected override void InitCallbacks() {
        }

        string id2_Item;
        string id3_Item;
        string id4_RebootNeeded;
        string id1_SetHostnameFromDHCPResponse;

        /// <summary>
        /// Must run before any read, because the name checks compare against these atomized strings
        /// by reference.
        /// </summary>
        protected override void InitIDs() {
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/device/wsdl");
            id3_Item = Reader.NameTable.Add(@"");
            id4_RebootNeeded = Reader.NameTable.Add(@"RebootNeeded");
            id1_SetHostnameFromDHCPResponse = Reader.NameTable.Add(@"SetHostnameFromDHCPResponse");
        }
    }

    /// <summary>
    /// Supplies the matching reader and writer. Serialize and Deserialize below cast to these
    /// concrete classes.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderSetHostnameFromDHCPResponse();
        }
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterSetHostnameFromDHCPResponse();
        }
    }

    public sealed class SetHostnameFromDHCPResponseSerializer : XmlSerializer1 {

        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            // Checks only the element name and namespace; the content is not inspected.
            return xmlReader.IsStartElement(@"SetHostnameFromDHCPResponse", @"http://www.onvif.org/ver10/device/wsdl");
        }

        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterSetHostnameFromDHCPResponse)writer).Write3_SetHostnameFromDHCPResponse(objectToSerialize);
        }

        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderSetHostnameFromDHCPResponse)reader).Read3_SetHostnameFromDHCPResponse();
        }
    }

    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        public override System.Xml.Serialization.XmlSerializationReader Reader { get { return new XmlSerializationReaderSetHostnameFromDHCPResponse(); } }

        public override System.Xml.Serialization.XmlSerializationWriter Writer { get { return new XmlSerializationWriterSetHostnameFromDHCPResponse(); } }

        /// <summary>
        /// The table is built on first access into a temporary and assigned only if the field is
        /// still null, so the field only ever holds a fully filled table.
        /// </summary>
        Hashtable readMethods = null;

        public override System.Collections.Hashtable ReadMethods {
            get {
                if (readMethods == null) {
                    Hashtable _tmp = new Hashtable();
                    // The key combines the type name and namespace and maps to the name of the
                    // top-level read method.
                    _tmp[@"Ion.Services.Web.OnVif.Device.SetHostnameFromDHCPResponse:http://www.onvif.org/ver10/device/wsdl::False:"] = @"Read3_SetHostnameFromDHCPResponse";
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
                    _tmp[@"Ion.Services.Web.OnVif.Device.SetHostnameFromDHCPResponse:http://www.onvif.org/ver10/device/wsdl::False:"] = @"Write3_SetHostnameFromDHCPResponse";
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
                    // Each newly built table holds a fresh serializer instance under the same key
                    // used by ReadMethods and WriteMethods.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Device.SetHostnameFromDHCPResponse:http://www.onvif.org/ver10/device/wsdl::False:", new SetHostnameFromDHCPResponseSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }
                return typedSerializers;
            }
        }

        public override System.Boolean CanSerialize(System.Type type) {
            // Matches the exact type only; derived types report false.
            if (type == typeof(global::Ion.Services.Web.OnVif.Device.SetHostnameFromDHCPResponse)) return true; 
            return false;
        }

        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            // Returns a new serializer on every call, and null for any other type.
            if (type == typeof(global::Ion.Services.Web.OnVif.Device.SetHostnameFromDHCPResponse)) return new SetHostnameFromDHCPResponseSerializer(); 
            return null; 
        }
    }
}
