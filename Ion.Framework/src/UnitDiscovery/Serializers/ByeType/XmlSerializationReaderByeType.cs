/*
 * Parses a discovery Bye message into a ByeType object graph. Read8_Bye checks the root element
 * and hands it to Read7_ByeType, which reads the endpoint reference through
 * Read5_EndpointReferenceType and the scopes through Read6_ScopesType. Read5 in turn calls Read2,
 * Read3 and Read4 for the address, reference parameters and metadata. Each Read method follows one
 * pattern: collect unmatched attributes into AnyAttr, return early for a self-closing element,
 * then loop over child nodes. Each known child is taken at most once, and other child elements are
 * kept raw in Any. Names are compared by reference against strings that InitIDs interns in the
 * reader's name table, so InitIDs must run on the same reader before any Read call.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Ion.Framework;
using Ion.Framework.Data;

namespace Ion.Framework.UnitDiscovery.Serializers.ByeType {
    public class XmlSerializationReaderByeType : System.Xml.Serialization.XmlSerializationReader {
        /// <summary>
        /// Each id field holds a string from Reader.NameTable, set in InitIDs. The Read methods
        /// compare reader names to these fields with reference equality, which is valid only
        /// because the reader returns atomized names from that same table.
        /// </summary>
        private string id10_ScopesType;
        private string id8_XAddrs;
        private string id7_Scopes;
        private string id14_Address;
        private string id3_ByeType;
        private string id5_Item;
        private string id19_AttributedURIType;
        private string id6_Types;
        private string id12_Item;
        private string id15_ReferenceParameters;
        private string id17_MetadataType;
        private string id18_ReferenceParametersType;
        private string id11_MatchBy;
        private string id16_Metadata;
        private string id4_EndpointReference;
        private string id9_MetadataVersion;
        private string id1_Bye;
        private string id2_Item;
        private string id13_EndpointReferenceType;

        /// <summary>
        /// Returns the parsed ByeType, or null when the current content node is not an element; a
        /// root element with any other name or namespace throws instead.
        /// </summary>
        public object Read8_Bye() {
            object o = null;
            // MoveToContent skips any leading declaration, comments and whitespace, so the check
            // below sees the first real node.
            Reader.MoveToContent();
            if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                if (((object) (Reader.LocalName) == (object) (this.id1_Bye) && (object) (Reader.NamespaceURI) == (object) (this.id2_Item))) {
                    o = this.Read7_ByeType(false, false);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                // UnknownNode consumes and reports the node; o is still null here, so the caller
                // gets null back.
                UnknownNode(null, @"http://schemas.xmlsoap.org/ws/2005/04/discovery:Bye");
            }
            return o;
        }

        /// <summary>
        /// Read8_Bye passes false for both flags, so on that path neither xsi:nil nor xsi:type is
        /// consulted.
        /// </summary>
        Ion.Framework.Data.ByeType Read7_ByeType(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            // An absent xsi:type, or one naming ByeType in the discovery namespace, is accepted by
            // the empty branch; any other type name throws.
            if (xsiType == null || ((object) xsiType.Name == (object) id3_ByeType && (object) xsiType.Namespace == (object) id2_Item)) {
            }
            else
                throw CreateUnknownTypeException(xsiType);
            }
            // The nil check runs after the type check, so a nil element that carries a wrong
            // xsi:type still throws instead of returning null.
            if (isNull) return null;
            Ion.Framework.Data.ByeType o = new Ion.Framework.Data.ByeType();
            // a_4 with ca_4 collects unrecognised child elements, and a_7 with ca_7 collects
            // attributes; each pair is an array plus the number of slots filled.
            System.Xml.XmlElement[] a_4 = null;
            int ca_4 = 0;
            System.Xml.XmlAttribute[] a_7 = null;
            int ca_7 = 0;
            // paramsRead marks which known child has already been consumed, so a repeated one is
            // not assigned twice. For example, a second EndpointReference fails the flag test and
            // ends up in Any.
            bool[] paramsRead = new bool[7];
            // Every attribute except a namespace declaration goes to AnyAttr, since ByeType maps
            // no attribute by name.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute) Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    // EnsureArrayIndex grows the array when ca_7 reaches its length, so appending
                    // needs no preset size.
                    a_7 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_7, ca_7, typeof(System.Xml.XmlAttribute)); a_7[ca_7++] = attr;
                }
            }

            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_7, ca_7, typeof(System.Xml.XmlAttribute), true);
            // MoveToElement returns from the last attribute to the element itself, so
            // IsEmptyElement and ReadStartElement test the element and not an attribute.
            Reader.MoveToElement();
            // A self-closing Bye has no children; Skip moves past it, and the object keeps only
            // its attributes.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_7, ca_7, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlElement), true);
                return o;
            }
            // ReadStartElement consumes the start tag; the ReadEndElement after the loop must then
            // find the matching end tag.
            Reader.ReadStartElement();
            Reader.MoveToContent();

            int whileIterations10 = 0;
            int readerCount10 = ReaderCount;
            // The loop runs until the closing tag or the end of input. Each branch must advance
            // the reader, and CheckReaderCount at the bottom guards against an iteration that does
            // not.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // Children match on both local name and namespace. EndpointReference is the
                    // only child in the addressing namespace; the rest are in the discovery
                    // namespace.
                    if (!paramsRead[0] && ((object) Reader.LocalName == (object)(id4_EndpointReference) && (object) Reader.NamespaceURI == (object)(id5_Item))) {
                        o.EndpointReference = Read5_EndpointReferenceType(false, false);
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object) Reader.LocalName == (object)(id6_Types) && (object) Reader.NamespaceURI == (object)(id2_Item))) {
                        // ReadElementString takes the element's text whole, so Types and XAddrs
                        // are stored as single unsplit strings; it throws if the element contains
                        // a child element.
                        string tmp12 = Reader.ReadElementString();
                        o.Types = tmp12;
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object) Reader.LocalName == (object)(id7_Scopes) && (object) Reader.NamespaceURI == (object)(id2_Item))) {
                        o.Scopes = Read6_ScopesType(false, false);
                        paramsRead[2] = true;
                    }
                    else if (!paramsRead[3] && ((object) Reader.LocalName == (object)(id8_XAddrs) && (object) Reader.NamespaceURI == (object)(id2_Item))) {
                        string tmp13 = Reader.ReadElementString();
                        o.XAddrs = tmp13;
                        paramsRead[3] = true;
                    }
                    else if (!paramsRead[4] && ((object) Reader.LocalName == (object)(id9_MetadataVersion) && (object) Reader.NamespaceURI == (object)(id2_Item))) {
                        // The Specified flag is set before conversion; if the text fails to
                        // convert, the exception leaves this method, and no object is returned.
                        o.MetadataVersionSpecified = true;
                        // XmlConvert.ToUInt32 accepts only values from 0 to 4294967295. Text
                        // outside that range, such as 4294967296, or text that is not a number,
                        // throws.
                        uint tmp14 = System.Xml.XmlConvert.ToUInt32(Reader.ReadElementString());
                        o.MetadataVersion = tmp14;
                        paramsRead[4] = true;
                    }
                    else
                    {
                        // Any other element, including an unknown one or a repeat of a known one,
                        // is loaded whole as an XmlElement and added to Any.
                        a_4 = (System.Xml.XmlElement[])EnsureArrayIndex(a_4, ca_4, typeof(System.Xml.XmlElement)); a_4[ca_4++] = (System.Xml.XmlElement) ReadXmlNode(false);
                    }
                }
                else {
                    // Non-element nodes found between children, such as stray text, are handed to
                    // UnknownNode and are not stored.
                    UnknownNode(o, @"http://schemas.xmlsoap.org/ws/2004/08/addressing:EndpointReference, http://schemas.xmlsoap.org/ws/2005/04/discovery:Types, http://schemas.xmlsoap.org/ws/2005/04/discovery:Scopes, http://schemas.xmlsoap.org/ws/2005/04/discovery:XAddrs, http://schemas.xmlsoap.org/ws/2005/04/discovery:MetadataVersion");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations10, ref readerCount10);
            }

            // Both arrays are trimmed to their filled counts. Because nullable is true, a list
            // with nothing collected leaves the property null.
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_7, ca_7, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlElement), true);
            // ReadEndElement consumes the closing Bye tag, leaving the reader just after the
            // element for the caller.
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a Scopes element: the MatchBy attribute goes to its own property, other attributes
        /// go to AnyAttr, and the text content goes to Text.
        /// </summary>
        Ion.Framework.Data.ScopesType Read6_ScopesType(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (xsiType == null || ((object) xsiType.Name == (object) id10_ScopesType && (object) xsiType.Namespace == (object) id2_Item)) {
            }
            else
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Framework.Data.ScopesType o = new Ion.Framework.Data.ScopesType();
            System.Xml.XmlAttribute[] a_1 = null;
            int ca_1 = 0;
            string[] a_3 = null;
            int ca_3 = 0;
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                // MatchBy is the one attribute mapped to a property. Its value has whitespace
                // collapsed, so " a  b " is stored as "a b".
                if (!paramsRead[2] && ((object) Reader.LocalName == (object)(id11_MatchBy) && (object) Reader.NamespaceURI == (object)(id12_Item))) {
                    string tmp5 = CollapseWhitespace(Reader.Value);
                    o.MatchBy = tmp5;
                    paramsRead[2] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute) Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_1 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_1, ca_1, typeof(System.Xml.XmlAttribute)); a_1[ca_1++] = attr;
                }
            }

            // These properties are set here for the self-closing path, which returns early. They
            // are set again after the loop so that they include the text read there.
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
            o.Text = (string[])ShrinkArray(a_3, ca_3, typeof(string), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
                o.Text = (string[])ShrinkArray(a_3, ca_3, typeof(string), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();

            int whileIterations10 = 0;
            int readerCount10 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // Child elements inside Scopes are not kept; UnknownNode skips over each one.
                    UnknownNode(o, @"");
                }
                else if ((Reader.NodeType == System.Xml.XmlNodeType.Text || Reader.NodeType == System.Xml.XmlNodeType.CDATA || Reader.NodeType == System.Xml.XmlNodeType.Whitespace || Reader.NodeType == System.Xml.XmlNodeType.SignificantWhitespace)) {
                    // Each text, CDATA or whitespace run becomes its own Text entry after
                    // whitespace is collapsed. Text split by a child element therefore yields two
                    // entries.
                    a_3 = (string[])EnsureArrayIndex(a_3, ca_3, typeof(string)); a_3[ca_3++] = CollapseWhitespace(Reader.ReadString());
                }
                else {
                    UnknownNode(o, @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations10, ref readerCount10);
            }

            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
            o.Text = (string[])ShrinkArray(a_3, ca_3, typeof(string), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads an endpoint reference: Address, ReferenceParameters and Metadata are each taken
        /// once, and any other child element goes to Any.
        /// </summary>
        Ion.Framework.Data.EndpointReferenceType Read5_EndpointReferenceType(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (xsiType == null || ((object) xsiType.Name == (object) id13_EndpointReferenceType && (object) xsiType.Namespace == (object) id5_Item)) {
            }
            else
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Framework.Data.EndpointReferenceType o = new Ion.Framework.Data.EndpointReferenceType();
            System.Xml.XmlElement[] a_3 = null;
            int ca_3 = 0;
            System.Xml.XmlAttribute[] a_6 = null;
            int ca_6 = 0;
            bool[] paramsRead = new bool[5];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute) Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_6 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_6, ca_6, typeof(System.Xml.XmlAttribute)); a_6[ca_6++] = attr;
                }
            }

            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_6, ca_6, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_6, ca_6, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();

            int whileIterations10 = 0;
            int readerCount10 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // Address is parsed by Read2_AttributedURIType, which keeps the element's text
                    // as Value together with its attributes.
                    if (!paramsRead[0] && ((object) Reader.LocalName == (object)(id14_Address) && (object) Reader.NamespaceURI == (object)(id5_Item))) {
                        o.Address = Read2_AttributedURIType(false, false);
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object) Reader.LocalName == (object)(id15_ReferenceParameters) && (object) Reader.NamespaceURI == (object)(id5_Item))) {
                        o.ReferenceParameters = Read3_ReferenceParametersType(false, false);
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object) Reader.LocalName == (object)(id16_Metadata) && (object) Reader.NamespaceURI == (object)(id5_Item))) {
                        // Metadata content is not interpreted here; Read4_MetadataType keeps every
                        // child of it as a raw element.
                        o.Metadata = Read4_MetadataType(false, false);
                        paramsRead[2] = true;
                    }
                    else
                    {
                        // Unmatched and repeated children are loaded whole into Any, just as in
                        // Read7_ByeType.
                        a_3 = (System.Xml.XmlElement[])EnsureArrayIndex(a_3, ca_3, typeof(System.Xml.XmlElement)); a_3[ca_3++] = (System.Xml.XmlElement) ReadXmlNode(false);
                    }
                }
                else {
                    UnknownNode(o, @"http://schemas.xmlsoap.org/ws/2004/08/addressing:Address, http://schemas.xmlsoap.org/ws/2004/08/addressing:ReferenceParameters, http://schemas.xmlsoap.org/ws/2004/08/addressing:Metadata");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations10, ref readerCount10);
            }

            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_6, ca_6, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a Metadata element without mapping any child to a property. Every child element is
        /// kept raw in Any, every attribute except a namespace declaration is kept in AnyAttr, and
        /// other nodes are skipped.
        /// </summary>
        Ion.Framework.Data.MetadataType Read4_MetadataType(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (xsiType == null || ((object) xsiType.Name == (object) id17_MetadataType && (object) xsiType.Namespace == (object) id5_Item)) {
            }
            else
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Framework.Data.MetadataType o = new Ion.Framework.Data.MetadataType();
            System.Xml.XmlElement[] a_3 = null;
            int ca_3 = 0;
            System.Xml.XmlAttribute[] a_6 = null;
            int ca_6 = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute) Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_6 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_6, ca_6, typeof(System.Xml.XmlAttribute)); a_6[ca_6++] = attr;
                }
            }

            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_6, ca_6, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_6, ca_6, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();

            int whileIterations10 = 0;
            int readerCount10 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    {
                        // ReadXmlNode(false) loads the whole child subtree into Document, so
                        // nested content is kept intact in Any.
                        a_3 = (System.Xml.XmlElement[])EnsureArrayIndex(a_3, ca_3, typeof(System.Xml.XmlElement)); a_3[ca_3++] = (System.Xml.XmlElement) ReadXmlNode(false);
                    }
                }
                else {
                    // Text and other non-element nodes directly inside Metadata are skipped and
                    // not kept.
                    UnknownNode(o, @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations10, ref readerCount10);
            }

            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_6, ca_6, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Has the same shape as Read4_MetadataType, but for reference parameters: every child
        /// element is kept raw in Any, and every attribute except a namespace declaration is kept
        /// in AnyAttr.
        /// </summary>
        Ion.Framework.Data.ReferenceParametersType Read3_ReferenceParametersType(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (xsiType == null || ((object) xsiType.Name == (object) id18_ReferenceParametersType && (object) xsiType.Namespace == (object) id5_Item)) {
            }
            else
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Framework.Data.ReferenceParametersType o = new Ion.Framework.Data.ReferenceParametersType();
            System.Xml.XmlElement[] a_3 = null;
            int ca_3 = 0;
            System.Xml.XmlAttribute[] a_6 = null;
            int ca_6 = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute) Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_6 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_6, ca_6, typeof(System.Xml.XmlAttribute)); a_6[ca_6++] = attr;
                }
            }

            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_6, ca_6, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_6, ca_6, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();

            int whileIterations10 = 0;
            int readerCount10 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    {
                        // Each parameter element is stored whole, so its own children and
                        // attributes reach the caller unchanged.
                        a_3 = (System.Xml.XmlElement[])EnsureArrayIndex(a_3, ca_3, typeof(System.Xml.XmlElement)); a_3[ca_3++] = (System.Xml.XmlElement) ReadXmlNode(false);
                    }
                }
                else {
                    UnknownNode(o, @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations10, ref readerCount10);
            }

            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_6, ca_6, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads an element whose text content is a URI string. Attributes go to AnyAttr, child
        /// elements are skipped, and the text becomes Value.
        /// </summary>
        Ion.Framework.Data.AttributedURIType Read2_AttributedURIType(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (xsiType == null || ((object) xsiType.Name == (object) id19_AttributedURIType && (object) xsiType.Namespace == (object) id5_Item)) {
            }
            else
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Framework.Data.AttributedURIType o = new Ion.Framework.Data.AttributedURIType();
            System.Xml.XmlAttribute[] a_1 = null;
            int ca_1 = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute) Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_1 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_1, ca_1, typeof(System.Xml.XmlAttribute)); a_1[ca_1++] = attr;
                }
            }

            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            // A self-closing element yields an object whose Value is still null.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();

            int whileIterations10 = 0;
            int readerCount10 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {

            // tmp is reset on each pass, so only the current text node is assigned.
            System.String tmp = null;
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    UnknownNode(o, @"");
                }
                else if ((Reader.NodeType == System.Xml.XmlNodeType.Text || Reader.NodeType == System.Xml.XmlNodeType.CDATA || Reader.NodeType == System.Xml.XmlNodeType.Whitespace || Reader.NodeType == System.Xml.XmlNodeType.SignificantWhitespace)) {
                    // ReadContentAsString reads text up to the next element or end tag. Value is
                    // overwritten on each pass, so text split by a skipped child element keeps
                    // only its last piece.
                    tmp = Reader.ReadContentAsString(); o.Value = tmp;
                }
                else {
                    UnknownNode(o, @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations10, ref readerCount10);
            }

            // After the loop, AnyAttr is trimmed to the attributes collected; it is left null if
            // there were none.
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// No callbacks are registered; every type here is read by the Read methods above.
        /// </summary>
        protected override void InitCallbacks() {
        }

        /// <summary>
        /// NameTable.Add returns the existing instance when the string is already in the table. The
        /// fields therefore hold the same references the reader returns for matching names, which
        /// makes the reference comparisons in the Read methods valid.
        /// </summary>
        protected override void InitIDs() {
            this.id10_ScopesType = Reader.NameTable.Add(@"ScopesType");
            this.id8_XAddrs = Reader.NameTable.Add(@"XAddrs");
            this.id7_Scopes = Reader.NameTable.Add(@"Scopes");
            this.id14_Address = Reader.NameTable.Add(@"Address");
            this.id3_ByeType = Reader.NameTable.Add(@"ByeType");
            // id5_Item is the addressing namespace, used by EndpointReference, its three children
            // and the xsi:type checks for those types.
            this.id5_Item = Reader.NameTable.Add(@"http://schemas.xmlsoap.org/ws/2004/08/addressing");
            this.id19_AttributedURIType = Reader.NameTable.Add(@"AttributedUriType");
            this.id6_Types = Reader.NameTable.Add(@"Types");
            this.id12_Item = Reader.NameTable.Add(@"");
            this.id15_ReferenceParameters = Reader.NameTable.Add(@"ReferenceParameters");
            this.id17_MetadataType = Reader.NameTable.Add(@"MetadataType");
            this.id18_ReferenceParametersType = Reader.NameTable.Add(@"ReferenceParametersType");
            this.id11_MatchBy = Reader.NameTable.Add(@"MatchBy");
            this.id16_Metadata = Reader.NameTable.Add(@"Metadata");
            this.id4_EndpointReference = Reader.NameTable.Add(@"EndpointReference");
            this.id9_MetadataVersion = Reader.NameTable.Add(@"MetadataVersion");
            this.id1_Bye = Reader.NameTable.Add(@"Bye");
            // id2_Item is the discovery namespace, used by Bye, Types, Scopes, XAddrs and
            // MetadataVersion.
            this.id2_Item = Reader.NameTable.Add(@"http://schemas.xmlsoap.org/ws/2005/04/discovery");
            this.id13_EndpointReferenceType = Reader.NameTable.Add(@"EndpointReferenceType");
        }
    }
}
