/*
 * Turns a GetSystemLogResponse XML document back into objects by recursive descent. Read6 checks
 * the root element, and Read5 reads its single SystemLog child. Read4 reads that log's optional
 * Binary and String children, Read3 reads the Binary attachment with its contentType attribute and
 * Include child, and Read2 reads the Include's href plus any other attributes and child elements
 * as raw XML. Every name test compares by reference against strings that InitIDs interns in the
 * reader's name table, so InitIDs must have run on the current Reader before any Read method is
 * called. XmlSerializer1 pairs this reader with the matching writer.
 */
namespace Ion.Services.Web.OnVif.Device.Serializers.GetSystemLogResponse {
    public class XmlSerializationReaderGetSystemLogResponse : System.Xml.Serialization.XmlSerializationReader {

        /// <summary>
        /// Interned name-table atoms for element, attribute and namespace names. They stay null
        /// until InitIDs fills them, and no reference comparison below can match before that.
        /// </summary>
        string id1_GetSystemLogResponse;
        string id8_AttachmentData;
        string id4_SystemLog;
        string id6_Binary;
        string id7_String;
        string id10_Item;
        string id11_Include;
        string id3_Item;
        string id9_contentType;
        string id13_href;
        string id12_Item;
        string id5_Item;
        string id2_Item;

        /// <summary>
        /// Entry point for deserialization. It moves to the first content node and accepts only a
        /// root element whose local name and namespace are the atoms from InitIDs. A root element
        /// with any other name throws. A non-element node, such as end of input, goes to
        /// UnknownNode, and the method returns null.
        /// </summary>
        public object Read6_GetSystemLogResponse() {
            object o = null;
            Reader.MoveToContent();
            if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                // Casting to object makes these reference comparisons. They are valid because the
                // reader hands back name-table atoms for LocalName and NamespaceURI.
                if (((object) Reader.LocalName == (object)id1_GetSystemLogResponse) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
                    o = Read5_GetSystemLogResponse(false, false);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                UnknownNode(null, @"http://www.onvif.org/ver10/device/wsdl:GetSystemLogResponse");
            }
            return (object)o;
        }
        
        /// <summary>
        /// Builds a GetSystemLogResponse from the current element. The only caller passes false for
        /// both flags, so no xsi:nil or xsi:type handling happens here. With checkType set, an
        /// xsi:type naming any other type would throw. Attributes other than namespace declarations
        /// are handed to UnknownNode and not stored.
        /// </summary>
        private Ion.Services.Web.OnVif.Device.GetSystemLogResponse Read5_GetSystemLogResponse(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType && !(xsiType == null)) {
                if ((object) xsiType.Name != id3_Item || (object) xsiType.Namespace != id2_Item)
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Device.GetSystemLogResponse o;
            o = new Ion.Services.Web.OnVif.Device.GetSystemLogResponse();
            // One flag per known child. Once SystemLog has been read, a second SystemLog element
            // falls through to UnknownNode instead of overwriting the first.
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            // A self-closing element has no children, so the object is returned without this
            // method assigning SystemLog.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            // The ReaderCount snapshot lets CheckReaderCount detect loop passes that failed to
            // move the reader forward, so malformed input cannot keep the loop spinning on one
            // node.
            int readerCount0 = ReaderCount;
            // Loops until the element's end tag or end of input. MoveToContent skips whitespace
            // and comments, and any other stray node, such as text, goes to UnknownNode.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (!paramsRead[0] && ((object) Reader.LocalName == (object)id4_SystemLog) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
                        o.SystemLog = Read4_SystemLog(false, false);
                        paramsRead[0] = true;
                    }
                    else {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/device/wsdl:SystemLog");
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/device/wsdl:SystemLog");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Consumes the closing tag so the caller's loop resumes at the next sibling.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a SystemLog. Either, both or neither of Binary (an attachment object) and String
        /// (plain element text) may appear, in any order, each at most once. Anything else is
        /// reported and skipped. The xsi:type check here compares against the schema namespace
        /// atom, not the device namespace that Read5 uses.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.SystemLog Read4_SystemLog(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType && !(xsiType == null)) {
                if ((object) xsiType.Name != id4_SystemLog || (object) xsiType.Namespace != id5_Item)
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.SystemLog o;
            o = new Ion.Services.Web.OnVif.Common.SystemLog();
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (!paramsRead[0] && ((object) Reader.LocalName == (object)id6_Binary) && ((object) Reader.NamespaceURI == (object)id5_Item)) {
                        o.Binary = Read3_AttachmentData(false, false);
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id7_String) && ((object) Reader.NamespaceURI == (object)id5_Item)) {
                        // ReadElementString expects simple text content and consumes the whole
                        // String element, leaving the reader on the following node.
                        o.String = Reader.ReadElementString();
                        paramsRead[1] = true;
                    }
                    else {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Binary, http://www.onvif.org/ver10/schema:String");
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Binary, http://www.onvif.org/ver10/schema:String");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an attachment element. The contentType attribute in the namespace held by
        /// id10_Item is stored as its raw text, and at most one Include child is read through
        /// Read2_Include.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.AttachmentData Read3_AttachmentData(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType && !(xsiType == null)) {
                if ((object) xsiType.Name != id8_AttachmentData || (object) xsiType.Namespace != id5_Item)
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.AttachmentData o;
            o = new Ion.Services.Web.OnVif.Common.AttachmentData();
            // Slot 0 tracks the Include child and slot 1 the contentType attribute. Attributes and
            // children are checked in separate loops but share this array.
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!paramsRead[1] && ((object) Reader.LocalName == (object)id9_contentType) && ((object) Reader.NamespaceURI == (object)id10_Item)) {
                    o.contentType = Reader.Value;
                    paramsRead[1] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    // Any other attribute that is not a namespace declaration is reported to
                    // UnknownNode rather than kept.
                    UnknownNode((object)o, @"http://www.w3.org/2005/05/xmlmime:contentType");
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (!paramsRead[0] && ((object) Reader.LocalName == (object)id11_Include) && ((object) Reader.NamespaceURI == (object)id12_Item)) {
                        o.Include = Read2_Include(false, false);
                        paramsRead[0] = true;
                    }
                    else {
                        UnknownNode((object)o, @"http://www.w3.org/2004/08/xop/include:Include");
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.w3.org/2004/08/xop/include:Include");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an Include element and keeps everything it contains. The href attribute is stored
        /// after CollapseWhitespace. Every other non-xmlns attribute is materialized as an
        /// XmlAttribute through Document.ReadNode and appended to AnyAttr. Every child element is
        /// captured whole as an XmlElement in Any, so unrecognized content is preserved rather than
        /// discarded.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Include Read2_Include(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType && !(xsiType == null)) {
                if ((object) xsiType.Name != id11_Include || (object) xsiType.Namespace != id12_Item)
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.Include o;
            o = new Ion.Services.Web.OnVif.Common.Include();
            // a_0/ca_0 buffer child elements, and a_1/ca_1 buffer extra attributes. Each ca_*
            // counts the filled slots, while EnsureArrayIndex grows its buffer on demand. Example:
            // two extra attributes leave ca_1 at 2, and ShrinkArray trims a_1 to exactly two
            // entries.
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] a_1 = null;
            int ca_1 = 0;
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                if (!paramsRead[1] && ((object) Reader.LocalName == (object)id13_href) && ((object) Reader.NamespaceURI == (object)id3_Item)) {
                    o.href = CollapseWhitespace(Reader.Value);
                    paramsRead[1] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_1 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_1, ca_1, typeof(System.Xml.XmlAttribute));
                    a_1[ca_1++] = attr;
                }
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            // With isNullable true, ShrinkArray returns null when no buffer was ever allocated. An
            // Include with no extra attributes therefore gets a null AnyAttr, not an empty array.
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            // On a self-closing Include the attribute buffer is already complete, and no element
            // buffer exists, so Any comes out null.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    a_0 = (System.Xml.XmlElement[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement));
                    // ReadXmlNode(false) reads the whole child subtree into one node, so nested
                    // content of any depth is kept intact and the reader ends up past it.
                    a_0[ca_0++] = (System.Xml.XmlElement)ReadXmlNode(false);
                }
                else {
                    // Text or other non-element content directly under Include is not stored.
                    UnknownNode((object)o, @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            // The arrays are trimmed before ReadEndElement, so both properties reflect everything
            // collected inside the element.
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }
        /// <summary>
        /// Left empty: this reader registers no read callbacks.
        /// </summary>
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Each Add returns the name table's canonical instance for that string, which is what
        /// makes the reference comparisons in the Read methods valid.
        /// </summary>
        protected override void InitIDs() {
            id1_GetSystemLogResponse = Reader.NameTable.Add(@"GetSystemLogResponse");
            id8_AttachmentData = Reader.NameTable.Add(@"AttachmentData");
            id4_SystemLog = Reader.NameTable.Add(@"SystemLog");
            id6_Binary = Reader.NameTable.Add(@"Binary");
            id7_String = Reader.NameTable.Add(@"String");
            id10_Item = Reader.NameTable.Add(@"http://www.w3.org/2005/05/xmlmime");
            id11_Include = Reader.NameTable.Add(@"Include");
            id3_Item = Reader.NameTable.Add(@"");
            id9_contentType = Reader.NameTable.Add(@"contentType");
            id13_href = Reader.NameTable.Add(@"href");
            id12_Item = Reader.NameTable.Add(@"http://www.w3.org/2004/08/xop/include");
            id5_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/device/wsdl");
        }
    }
}
namespace Ion.Services.Web.OnVif.Device.Serializers.GetSystemLogResponse {

    /// <summary>
    /// Base for typed serializers of this message. It supplies the paired reader and writer and
    /// leaves CanDeserialize, Serialize and Deserialize to derived classes.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {

        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetSystemLogResponse();
        }

        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetSystemLogResponse();
        }
    }
}
