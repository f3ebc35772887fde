/*
 * Reads a ProblemHeader element in the WS-Addressing namespace into an AttributedAnyType, keeping
 * its attributes and child element as raw XML nodes. InitIDs adds the expected names to the
 * reader's name table, so the read methods can compare names by reference. Read3_ProblemHeader
 * checks the outer element and then hands off to Read2_AttributedAnyType.
 * AttributedAnyTypeSerializer sends XmlSerializer calls to these reader and writer classes.
 * XmlSerializerContract publishes the read and write method names, the typed serializer and the
 * type check, all under one mapping key.
 */
using System;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;

using Ion.Framework.Data;

namespace Ion.Framework.UnitDiscovery.Serializers.AttributedAnyType
{
    public class XmlSerializationReaderAttributedAnyType : XmlSerializationReader
    {
        /// <summary>
        /// Name strings filled by InitIDs. They must be set before any read, because the
        /// comparisons below test reference equality against them.
        /// </summary>
        string id1_ProblemHeader;
        string id3_AttributedAnyType;
        string id2_Item;

        /// <summary>
        /// Returns null without consuming anything when the reader is not on an element after
        /// MoveToContent. Throws when the element is not ProblemHeader in the addressing namespace.
        /// </summary>
        public object Read3_ProblemHeader()
        {
            object o = null;
            Reader.MoveToContent();
            if (Reader.NodeType == XmlNodeType.Element) {
                // Reference comparison works because the reader's LocalName and NamespaceURI come
                // from the same name table the ids were added to.
                if (((object) Reader.LocalName == (object)id1_ProblemHeader) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
                    o = Read2_AttributedAnyType(false, false);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                // Reached at end of input or on non-element content. The qualified name is passed
                // as the expected element for the unknown-node report.
                UnknownNode(null, @"http://schemas.xmlsoap.org/ws/2004/08/addressing:ProblemHeader");
            }
            return (object)o;
        }

        /// <summary>
        /// The caller here passes both flags as false, so no xsi:type or xsi:nil handling takes
        /// place. With checkType set, a missing xsi:type or one naming AttributedAnyType in the
        /// addressing namespace is accepted, and any other type throws.
        /// </summary>
        Ion.Framework.Data.AttributedAnyType Read2_AttributedAnyType(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
                if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName) xsiType).Name == (object)id3_AttributedAnyType) && ((object) ((System.Xml.XmlQualifiedName) xsiType).Namespace == (object)id2_Item)) { }
                else throw CreateUnknownTypeException((System.Xml.XmlQualifiedName) xsiType);
            }
            if (isNull) return null;
            Ion.Framework.Data.AttributedAnyType o = new Ion.Framework.Data.AttributedAnyType();
            System.Xml.XmlAttribute[] a_0 = null;
            int ca_0 = 0;
            // Each attribute that is not an xmlns declaration becomes an XmlAttribute node.
            // EnsureArrayIndex grows a_0 as needed, and ShrinkArray trims it to ca_0 entries, so
            // three attributes give a three-element array.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute a1 = (System.Xml.XmlAttribute) Document.ReadNode(Reader);
                    ParseWsdlArrayType(a1);
                    a_0 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlAttribute)); a_0[ca_0++] = a1;
                }
            }

            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            // An empty element has no children, so the reader moves past it and the object returns
            // with attributes only.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlAttribute), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            // Each child element is read as an XmlElement and assigned to Any, so with several
            // child elements the one read last is what remains. Other node kinds go to
            // UnknownNode.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    o.Any = (System.Xml.XmlElement) ReadXmlNode(false);
                }
                else {
                    UnknownNode((object)o, @"");
                }
                Reader.MoveToContent();
                // Compares the reader position across iterations so the loop cannot keep spinning
                // when the reader stops advancing.
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }

            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlAttribute), true);
            ReadEndElement();
            return o;
        }

        protected override void InitCallbacks()
        {
        }

        protected override void InitIDs()
        {
            id1_ProblemHeader = Reader.NameTable.Add(@"ProblemHeader");
            id3_AttributedAnyType = Reader.NameTable.Add(@"AttributedAnyType");
            id2_Item = Reader.NameTable.Add(@"http://schemas.xmlsoap.org/ws/2004/08/addressing");
        }
    }

    /// <summary>
    /// Binds the reader and writer classes to the XmlSerializer base, so its Serialize and
    /// Deserialize calls create them.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer
    {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
        {
            return new XmlSerializationReaderAttributedAnyType();
        }
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterAttributedAnyType();
        }
    }

    public sealed class AttributedAnyTypeSerializer : XmlSerializer1
    {

        /// <summary>
        /// True only when the reader is at a ProblemHeader start element in the addressing
        /// namespace. IsStartElement moves to content first, so leading whitespace and comments are
        /// skipped.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader)
        {
            return xmlReader.IsStartElement(@"ProblemHeader", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
        }

        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterAttributedAnyType)writer).Write3_ProblemHeader(objectToSerialize);
        }

        /// <summary>
        /// The cast relies on the reader having come from CreateReader in the base class.
        /// </summary>
        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
        {
            return ((XmlSerializationReaderAttributedAnyType)reader).Read3_ProblemHeader();
        }
    }

    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation
    {
        private Hashtable readMethods = null;

        public override XmlSerializationReader Reader => new XmlSerializationReaderAttributedAnyType();

        /// <summary>
        /// Built on first access and then cached. The key joins the type name, the namespace, the
        /// element name and the nullable flag, and maps to the name of the read method.
        /// </summary>
        public override Hashtable ReadMethods {
            get {
                if (readMethods == null)
                {
                    Hashtable _tmp = new Hashtable();
                    _tmp[@"Ion.Framework.Data.AttributedAnyType:http://schemas.xmlsoap.org/ws/2004/08/addressing:ProblemHeader:False:"] = @"Read3_ProblemHeader";
                    if (readMethods == null) readMethods = _tmp;
                }
                return readMethods;
            }
        }

        private Hashtable writeMethods = null;

        public override XmlSerializationWriter Writer => new XmlSerializationWriterAttributedAnyType();

        public override Hashtable WriteMethods {
            get {
                if (writeMethods == null)
                {
                    Hashtable _tmp = new Hashtable();
                    _tmp[@"Ion.Framework.Data.AttributedAnyType:http://schemas.xmlsoap.org/ws/2004/08/addressing:ProblemHeader:False:"] = @"Write3_ProblemHeader";
                    if (writeMethods == null) writeMethods = _tmp;
                }
                return writeMethods;
            }
        }

        private Hashtable typedSerializers = null;

        /// <summary>
        /// The same key maps to one serializer instance, which is created once and cached along
        /// with the table.
        /// </summary>
        public override Hashtable TypedSerializers {
            get {
                if (typedSerializers == null) {
                    Hashtable _tmp = new Hashtable();
                    _tmp.Add(@"Ion.Framework.Data.AttributedAnyType:http://schemas.xmlsoap.org/ws/2004/08/addressing:ProblemHeader:False:", new AttributedAnyTypeSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }
                return typedSerializers;
            }
        }

        public override System.Boolean CanSerialize(System.Type type)
        {
            if (type == typeof(Ion.Framework.Data.AttributedAnyType)) return true;
            return false;
        }

        /// <summary>
        /// Returns a new serializer on each call for AttributedAnyType and null for any other type,
        /// matching CanSerialize.
        /// </summary>
        public override XmlSerializer GetSerializer(Type type) {
            if (type == typeof(Ion.Framework.Data.AttributedAnyType)) return new AttributedAnyTypeSerializer();
            return null;
        }
    }
}
