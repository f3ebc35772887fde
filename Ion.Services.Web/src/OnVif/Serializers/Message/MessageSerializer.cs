/*
 * Converts Message objects to and from XML elements in a single schema namespace, using the
 * XmlSerializer reader and writer base classes. When writing, MessageSerializer passes the object
 * to the writer, which walks Message, its three ItemList children and the two kinds of extension
 * recursively, always emitting attributes before child elements. When reading, the reader checks
 * the root element and then descends through matching Read methods. These methods compare names by
 * reference against strings that InitIDs added to the reader's name table, and they gather
 * repeated items in growable buffers. The abstract XmlSerializer1 base pairs the two halves by
 * creating exactly this reader and writer, which lets the sealed serializer cast what it receives
 * back to the concrete types.
 */
namespace Ion.Services.Web.OnVif.Serializers.Message {
    using System;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.Xml;
    using System.Linq;
    using Ion.Services.Web.OnVif.Common;
    
    
    /// <remarks/>
    public class XmlSerializationWriterMessage : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// Writes a whole document rooted at Message. A null object still produces a document with
        /// a single empty Message element, so the output always has one root.
        /// </summary>
        public void Write9_Message(object o) {
            WriteStartDocument();
            if (o == null) {
                WriteEmptyTag(@"Message", @"http://www.onvif.org/ver10/schema");
                return;
            }
            TopLevelElement();
            // Passing needType false requires the object to be exactly Message, so a subclass
            // instance reaches the type check in Write8_Message and throws.
            Write8_Message(@"Message", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Message)o), false, false);
        }
        
        /// <summary>
        /// Writes one Message element with a fixed order: UtcTime, then the optional
        /// PropertyOperation, then the extra attributes, then Source, Key, Data and Extension as
        /// children. A null object writes nothing unless isNullable requests an xsi:nil tag, and
        /// every caller in this writer passes false.
        /// </summary>
        void Write8_Message(string n, string ns, global::Ion.Services.Web.OnVif.Common.Message o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // Without xsi:type output, this writer can only emit the members of Message itself, so
            // any derived runtime type is rejected with an exception.
            if (!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.Message))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/schema");
            // UtcTime has no Specified flag, so the attribute is always written; an unset DateTime
            // appears as its default value, formatted by FromDateTime.
            WriteAttribute(@"UtcTime", @"", FromDateTime(((global::System.DateTime)o.@UtcTime)));
            // The Specified flag alone decides whether the attribute appears, so setting
            // PropertyOperation without also setting this flag leaves it out. The reader sets the
            // flag whenever it finds the attribute, so a round trip keeps the attribute's
            // presence.
            if (o.PropertyOperationSpecified) {
                WriteAttribute(@"PropertyOperation", @"", Write7_PropertyOperation(((global::Ion.Services.Web.OnVif.Common.PropertyOperation)o.@PropertyOperation)));
            }
            // Extra attributes held in AnyAttr are copied as they are after the known attributes;
            // a null array adds none.
            global::System.Xml.XmlAttribute[] a = ((global::System.Xml.XmlAttribute[])o.@AnyAttr);
            if (a != null) {
                for (int ia = 0; ia < a.Length; ia++) {
                System.Xml.XmlAttribute ai = ((global::System.Xml.XmlAttribute)a[ia]);
                    WriteXmlAttribute(ai, (object)o);
                }
            }
            // Every list and the extension are optional: because isNullable is false, the callee's
            // null branch simply omits a null property.
            Write5_ItemList(@"Source", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ItemList)o.@Source), false, false);
            Write5_ItemList(@"Key", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ItemList)o.@Key), false, false);
            Write5_ItemList(@"Data", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ItemList)o.@Data), false, false);
            Write6_MessageExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.MessageExtension)o.@Extension), false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the extension element as a container for arbitrary XML: it has no attributes of
        /// its own and writes the elements from Any in array order.
        /// </summary>
        void Write6_MessageExtension(string n, string ns, global::Ion.Services.Web.OnVif.Common.MessageExtension o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.MessageExtension))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            // When needType is set, the element receives an xsi:type that names MessageExtension;
            // no caller in this writer passes true.
            if (needType) WriteXsiType(@"MessageExtension", @"http://www.onvif.org/ver10/schema");
            global::System.Xml.XmlElement[] a = ((global::System.Xml.XmlElement[])o.@Any);
            if (a != null) {
                for (int ia = 0; ia < a.Length; ia++) {
                if (((global::System.Xml.XmlElement)a[ia]) != null || ((global::System.Xml.XmlElement)a[ia]) == null) {
                    // The any flag makes WriteElementLiteral write the node under its own name and
                    // namespace rather than under a fixed element name.
                    WriteElementLiteral(((global::System.Xml.XmlNode)((global::System.Xml.XmlElement)a[ia])), "", null, false, true);
                }
                else
                    throw CreateInvalidAnyTypeException(((global::System.Xml.XmlElement)a[ia]));
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes an ItemList: its extra attributes, then every SimpleItem, then every ElementItem,
        /// then the optional extension. The grouping is fixed here, so items that were read
        /// interleaved come back grouped by kind. For example, input SimpleItem, ElementItem,
        /// SimpleItem is written as two SimpleItem elements followed by one ElementItem.
        /// </summary>
        void Write5_ItemList(string n, string ns, global::Ion.Services.Web.OnVif.Common.ItemList o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.ItemList))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ItemList", @"http://www.onvif.org/ver10/schema");
            global::System.Xml.XmlAttribute[] a = ((global::System.Xml.XmlAttribute[])o.@AnyAttr);
            if (a != null) {
                for (int ia = 0; ia < a.Length; ia++) {
                System.Xml.XmlAttribute ai = ((global::System.Xml.XmlAttribute)a[ia]);
                    WriteXmlAttribute(ai, (object)o);
                }
            }
            global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem[] b = ((global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])o.@SimpleItem);
            if (b != null) {
                for (int ia = 0; ia < b.Length; ia++) {
                    // Null entries in the array produce no output, because the callee returns
                    // early when isNullable is false.
                    Write2_ItemListSimpleItem(@"SimpleItem", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem)b[ia]), false, false);
                }
            }
            global::Ion.Services.Web.OnVif.Common.ItemListElementItem[] c = ((global::Ion.Services.Web.OnVif.Common.ItemListElementItem[])o.@ElementItem);
            if (c != null) {
                for (int ia = 0; ia < c.Length; ia++) {
                    Write3_ItemListElementItem(@"ElementItem", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ItemListElementItem)c[ia]), false, false);
                }
            }
            // The list extension follows all items, which matches the order the reader accepts
            // without reporting unknown nodes.
            Write4_ItemListExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ItemListExtension)o.@Extension), false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the extension nested in a list in the same way as the message extension: each
        /// element in Any is emitted as literal XML in array order.
        /// </summary>
        void Write4_ItemListExtension(string n, string ns, global::Ion.Services.Web.OnVif.Common.ItemListExtension o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.ItemListExtension))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ItemListExtension", @"http://www.onvif.org/ver10/schema");
            global::System.Xml.XmlElement[] a = ((global::System.Xml.XmlElement[])o.@Any);
            if (a != null) {
                for (int ia = 0; ia < a.Length; ia++) {
                if (((global::System.Xml.XmlElement)a[ia]) != null || ((global::System.Xml.XmlElement)a[ia]) == null) {
                    WriteElementLiteral(((global::System.Xml.XmlNode)((global::System.Xml.XmlElement)a[ia])), "", null, false, true);
                }
                else
                    throw CreateInvalidAnyTypeException(((global::System.Xml.XmlElement)a[ia]));
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes an ElementItem: its Name attribute, then the single element held in Any as its
        /// only child.
        /// </summary>
        void Write3_ItemListElementItem(string n, string ns, global::Ion.Services.Web.OnVif.Common.ItemListElementItem o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.ItemListElementItem))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/schema");
            // Name is passed through unchanged and is the element's only attribute; nothing here
            // checks that it is present.
            WriteAttribute(@"Name", @"", ((global::System.String)o.@Name));
            if (((global::System.Xml.XmlElement)o.@Any) != null || ((global::System.Xml.XmlElement)o.@Any) == null) {
                WriteElementLiteral(((global::System.Xml.XmlNode)((global::System.Xml.XmlElement)o.@Any)), "", null, false, true);
            }
            else
                throw CreateInvalidAnyTypeException(((global::System.Xml.XmlElement)o.@Any));
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes a SimpleItem as an element that carries only the Name and Value attributes and
        /// has no child content.
        /// </summary>
        void Write2_ItemListSimpleItem(string n, string ns, global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/schema");
            WriteAttribute(@"Name", @"", ((global::System.String)o.@Name));
            WriteAttribute(@"Value", @"", ((global::System.String)o.@Value));
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Converts the enum to its schema text. Any value outside the three members throws
        /// instead; for example, (PropertyOperation)7 reports the text "7", formatted with the
        /// invariant culture so the message does not depend on the locale.
        /// </summary>
        string Write7_PropertyOperation(global::Ion.Services.Web.OnVif.Common.PropertyOperation v) {
            string s = null;
            switch (v) {
                case global::Ion.Services.Web.OnVif.Common.PropertyOperation.@Initialized: s = @"Initialized"; break;
                case global::Ion.Services.Web.OnVif.Common.PropertyOperation.@Deleted: s = @"Deleted"; break;
                case global::Ion.Services.Web.OnVif.Common.PropertyOperation.@Changed: s = @"Changed"; break;
                default: throw CreateInvalidEnumValueException(((long)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.PropertyOperation");
            }
            return s;
        }
        
        /// <summary>
        /// Registers no callbacks, because none of the types written here needs one.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
    
    /// <remarks/>
    public class XmlSerializationReaderMessage : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Each id field holds a string that InitIDs added to the reader's name table. The Read
        /// methods compare these strings with Reader.LocalName and NamespaceURI by reference, which
        /// works only because the reader returns names from that same table, so the fields must be
        /// set before any read.
        /// </summary>
        string id4_UtcTime;
        string id11_ItemList;
        string id15_Name;
        string id1_Message;
        string id10_MessageExtension;
        string id9_Extension;
        string id8_Data;
        string id14_ItemListExtension;
        string id16_Value;
        string id13_ElementItem;
        string id3_Item;
        string id6_Source;
        string id12_SimpleItem;
        string id7_Key;
        string id2_Item;
        string id5_PropertyOperation;
        
        /// <summary>
        /// Reads the document root. After MoveToContent skips whitespace and comments, an element
        /// with another name or namespace throws. Content that is not an element at all, such as
        /// the end of input, is passed to UnknownNode instead, and the method then returns null.
        /// </summary>
        public System.Object Read9_Message() {
            object o = null;
            Reader.MoveToContent();
            if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                if (((object) Reader.LocalName == (object)id1_Message) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
                    // isNullable false means an xsi:nil attribute on the root is not treated as
                    // null; checkType true means any xsi:type present is validated.
                    o = Read8_Message(false, true);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                UnknownNode(null, @"http://www.onvif.org/ver10/schema:Message");
            }
            return (object)o;
        }
        
        /// <summary>
        /// Builds one Message from the current element. It reads attributes first: UtcTime and
        /// PropertyOperation are each recognized once, and every other attribute that is not a
        /// namespace declaration is kept in AnyAttr. Child elements are then matched into Source,
        /// Key, Data and Extension in any order.
        /// </summary>
        global::Ion.Services.Web.OnVif.Common.Message Read8_Message(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            // An absent xsi:type is accepted. A present xsi:type must match the expected name in
            // the schema namespace, or the element is rejected with an exception.
            if (!(xsiType == null) && !((object) ((System.Xml.XmlQualifiedName)xsiType).Name == (object)id3_Item && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item)) throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Common.Message o;
            o = new global::Ion.Services.Web.OnVif.Common.Message();
            System.Xml.XmlAttribute[] a_11_0 = null;
            int ca_11_0 = 0;
            // paramsRead records which single-valued members are already filled: slots 0 to 3 hold
            // the child elements and slots 4 and 5 the attributes. Once a slot is set, its branch
            // is skipped, so a repeated occurrence falls through to the later branches.
            bool[] paramsRead = new bool[7];
            while (Reader.MoveToNextAttribute()) {
                // For example, a second UtcTime attribute fails this test because paramsRead[4] is
                // already set. It then fails the PropertyOperation test on its name and ends up in
                // AnyAttr like any unrecognized attribute.
                if (!paramsRead[4] && ((object) Reader.LocalName == (object)id4_UtcTime) && ((object) Reader.NamespaceURI == (object)id3_Item)) {
                    // ToDateTime parses the attribute text as an XML date and time, so malformed
                    // text throws from here.
                    o.@UtcTime = ToDateTime(Reader.Value);
                    paramsRead[4] = true;
                }
                else if (!paramsRead[5] && ((object) Reader.LocalName == (object)id5_PropertyOperation) && ((object) Reader.NamespaceURI == (object)id3_Item)) {
                    o.@PropertyOperation = Read7_PropertyOperation(Reader.Value);
                    o.@PropertyOperationSpecified = true;
                    paramsRead[5] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr;
                    // ReadNode copies the current attribute into an XmlAttribute created by the
                    // reader's Document, so the copy stays valid after the reader moves on.
                    attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    // EnsureArrayIndex grows the buffer whenever the count reaches its length;
                    // ca_11_0 then counts the slots that have actually been filled.
                    a_11_0 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_11_0, ca_11_0, typeof(System.Xml.XmlAttribute)); a_11_0[ca_11_0++] = attr;
                }
            }
            // ShrinkArray trims the buffer to the filled count, so AnyAttr ends up holding exactly
            // the extra attributes that were seen.
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_11_0, ca_11_0, typeof(System.Xml.XmlAttribute), true);
            // MoveToElement returns from the last attribute to the element itself, so
            // IsEmptyElement and ReadStartElement both act on the Message element.
            Reader.MoveToElement();
            // A self-closing Message has no children, so Skip moves past it and the object is
            // returned with only its attributes filled.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_11_0, ca_11_0, typeof(System.Xml.XmlAttribute), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            // The counters feed CheckReaderCount, which lets the base reader detect a loop pass
            // that did not advance the reader, so unconsumed input cannot keep the loop spinning.
            int whileIterations_4 = 0;
            int readerCount_4 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // Each known child is accepted once. A repeated Source, Key, Data or Extension
                    // fails its paramsRead test and reaches UnknownNode like an unexpected
                    // element.
                    if (!paramsRead[0] && ((object) Reader.LocalName == (object)id6_Source) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
                        o.@Source = Read5_ItemList(false, true);
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id7_Key) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
                        o.@Key = Read5_ItemList(false, true);
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object) Reader.LocalName == (object)id8_Data) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
                        o.@Data = Read5_ItemList(false, true);
                        paramsRead[2] = true;
                    }
                    else if (!paramsRead[3] && ((object) Reader.LocalName == (object)id9_Extension) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
                        o.@Extension = Read6_MessageExtension(false, true);
                        paramsRead[3] = true;
                    }
                    else {
                        // UnknownNode reports the element together with the list of expected names
                        // and moves past it, so the loop continues with the next sibling.
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Source, http://www.onvif.org/ver10/schema:Key, http://www.onvif.org/ver10/schema:Data, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    // Text and other non-element content inside Message also goes to UnknownNode
                    // and is not stored on the object.
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Source, http://www.onvif.org/ver10/schema:Key, http://www.onvif.org/ver10/schema:Data, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations_4, ref readerCount_4);
            }
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_11_0, ca_11_0, typeof(System.Xml.XmlAttribute), true);
            // ReadEndElement consumes the closing tag and leaves the reader on whatever follows
            // Message.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an extension as an open container. Every child element is kept whole as an
        /// XmlElement in Any, in document order. Attributes other than namespace declarations are
        /// reported through UnknownNode and are not stored.
        /// </summary>
        global::Ion.Services.Web.OnVif.Common.MessageExtension Read6_MessageExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (!(xsiType == null) && !((object) ((System.Xml.XmlQualifiedName)xsiType).Name == (object)id10_MessageExtension && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item)) throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Common.MessageExtension o;
            o = new global::Ion.Services.Web.OnVif.Common.MessageExtension();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            // A self-closing extension returns with Any trimmed from a buffer that was never
            // filled.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations_0 = 0;
            int readerCount_0 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // ReadXmlNode copies the whole child subtree as a node, so unknown extension
                    // content survives for the writer to emit again.
                    a_0 = (System.Xml.XmlElement[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement)); a_0[ca_0++] = (System.Xml.XmlElement)ReadXmlNode(false);
                }
                else {
                    UnknownNode((object)o, @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations_0, ref readerCount_0);
            }
            o.@Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an ItemList. Attributes other than namespace declarations go to AnyAttr.
        /// SimpleItem and ElementItem children may repeat any number of times and may be
        /// interleaved; each is appended to its own buffer, while Extension is accepted only once.
        /// </summary>
        global::Ion.Services.Web.OnVif.Common.ItemList Read5_ItemList(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (!(xsiType == null) && !((object) ((System.Xml.XmlQualifiedName)xsiType).Name == (object)id11_ItemList && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item)) throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Common.ItemList o;
            o = new global::Ion.Services.Web.OnVif.Common.ItemList();
            global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem[] a_0 = null;
            int ca_0 = 0;
            global::Ion.Services.Web.OnVif.Common.ItemListElementItem[] a_1 = null;
            int ca_1 = 0;
            System.Xml.XmlAttribute[] a_5 = null;
            int ca_5 = 0;
            bool[] paramsRead = new bool[4];
            // Unlike Message, an ItemList recognizes no named attributes, so every non-namespace
            // attribute lands in a_5.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr;
                    attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_5 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_5, ca_5, typeof(System.Xml.XmlAttribute)); a_5[ca_5++] = attr;
                }
            }
            o.@SimpleItem = (global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])ShrinkArray(a_0, ca_0, typeof(global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem), true);
            o.@ElementItem = (global::Ion.Services.Web.OnVif.Common.ItemListElementItem[])ShrinkArray(a_1, ca_1, typeof(global::Ion.Services.Web.OnVif.Common.ItemListElementItem), true);
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_5, ca_5, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@SimpleItem = (global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])ShrinkArray(a_0, ca_0, typeof(global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem), true);
                o.@ElementItem = (global::Ion.Services.Web.OnVif.Common.ItemListElementItem[])ShrinkArray(a_1, ca_1, typeof(global::Ion.Services.Web.OnVif.Common.ItemListElementItem), true);
                o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_5, ca_5, typeof(System.Xml.XmlAttribute), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations_2 = 0;
            int readerCount_2 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if ((object) Reader.LocalName == (object)id12_SimpleItem && (object) Reader.NamespaceURI == (object)id2_Item) {
                        // For example, children SimpleItem, ElementItem, SimpleItem leave ca_0 at
                        // 2 and ca_1 at 1, so after the loop the shrinks produce arrays of length
                        // 2 and 1.
                        a_0 = (global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])EnsureArrayIndex(a_0, ca_0, typeof(global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem)); a_0[ca_0++] = Read2_ItemListSimpleItem(false, true);
                    }
                    else if ((object) Reader.LocalName == (object)id13_ElementItem && (object) Reader.NamespaceURI == (object)id2_Item) {
                        a_1 = (global::Ion.Services.Web.OnVif.Common.ItemListElementItem[])EnsureArrayIndex(a_1, ca_1, typeof(global::Ion.Services.Web.OnVif.Common.ItemListElementItem)); a_1[ca_1++] = Read3_ItemListElementItem(false, true);
                    }
                    else if (!paramsRead[2] && ((object) Reader.LocalName == (object)id9_Extension) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
                        o.@Extension = Read4_ItemListExtension(false, true);
                        paramsRead[2] = true;
                    }
                    else {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:SimpleItem, http://www.onvif.org/ver10/schema:ElementItem, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:SimpleItem, http://www.onvif.org/ver10/schema:ElementItem, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations_2, ref readerCount_2);
            }
            // The arrays are assigned again here because the earlier assignments ran before any
            // child was read.
            o.@SimpleItem = (global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])ShrinkArray(a_0, ca_0, typeof(global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem), true);
            o.@ElementItem = (global::Ion.Services.Web.OnVif.Common.ItemListElementItem[])ShrinkArray(a_1, ca_1, typeof(global::Ion.Services.Web.OnVif.Common.ItemListElementItem), true);
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_5, ca_5, typeof(System.Xml.XmlAttribute), true);
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads the extension nested in a list with the same rules as Read6_MessageExtension:
        /// child elements are kept whole in Any, and stray attributes are only reported.
        /// </summary>
        global::Ion.Services.Web.OnVif.Common.ItemListExtension Read4_ItemListExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (!(xsiType == null) && !((object) ((System.Xml.XmlQualifiedName)xsiType).Name == (object)id14_ItemListExtension && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item)) throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Common.ItemListExtension o;
            o = new global::Ion.Services.Web.OnVif.Common.ItemListExtension();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations_0 = 0;
            int readerCount_0 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    a_0 = (System.Xml.XmlElement[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement)); a_0[ca_0++] = (System.Xml.XmlElement)ReadXmlNode(false);
                }
                else {
                    UnknownNode((object)o, @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations_0, ref readerCount_0);
            }
            o.@Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an ElementItem: the Name attribute once, then its child content. Each child
        /// element is assigned to the single Any field rather than appended.
        /// </summary>
        global::Ion.Services.Web.OnVif.Common.ItemListElementItem Read3_ItemListElementItem(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (!(xsiType == null) && !((object) ((System.Xml.XmlQualifiedName)xsiType).Name == (object)id3_Item && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item)) throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Common.ItemListElementItem o;
            o = new global::Ion.Services.Web.OnVif.Common.ItemListElementItem();
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                // A second Name attribute, or any other attribute that is not a namespace
                // declaration, is passed to UnknownNode with ":Name" as the expected list.
                if (!paramsRead[1] && ((object) Reader.LocalName == (object)id15_Name) && ((object) Reader.NamespaceURI == (object)id3_Item)) {
                    o.@Name = Reader.Value;
                    paramsRead[1] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o, @":Name");
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations_1 = 0;
            int readerCount_1 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // Because this is an assignment, a later child replaces an earlier one; with
                    // children A then B, only B remains in Any.
                    o.@Any = (System.Xml.XmlElement)ReadXmlNode(false);
                }
                else {
                    UnknownNode((object)o, @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations_1, ref readerCount_1);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a SimpleItem from its Name and Value attributes. Every child node, element or not,
        /// goes to UnknownNode, so content inside the element is not stored.
        /// </summary>
        global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem Read2_ItemListSimpleItem(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (!(xsiType == null) && !((object) ((System.Xml.XmlQualifiedName)xsiType).Name == (object)id3_Item && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item)) throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem o;
            o = new global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem();
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                // Attribute order does not matter. Name and Value are each taken once, and a
                // missing one leaves its property unset.
                if (!paramsRead[0] && ((object) Reader.LocalName == (object)id15_Name) && ((object) Reader.NamespaceURI == (object)id3_Item)) {
                    o.@Name = Reader.Value;
                    paramsRead[0] = true;
                }
                else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id16_Value) && ((object) Reader.NamespaceURI == (object)id3_Item)) {
                    o.@Value = Reader.Value;
                    paramsRead[1] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o, @":Name, :Value");
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations_3 = 0;
            int readerCount_3 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    UnknownNode((object)o, @"");
                }
                else {
                    UnknownNode((object)o, @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations_3, ref readerCount_3);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Parses PropertyOperation text by exact, case-sensitive match. For example, "changed" or
        /// " Changed" throws an unknown-constant exception instead of mapping to Changed.
        /// </summary>
        global::Ion.Services.Web.OnVif.Common.PropertyOperation Read7_PropertyOperation(string s) {
            switch (s) {
                case @"Initialized": return global::Ion.Services.Web.OnVif.Common.PropertyOperation.@Initialized;
                case @"Deleted": return global::Ion.Services.Web.OnVif.Common.PropertyOperation.@Deleted;
                case @"Changed": return global::Ion.Services.Web.OnVif.Common.PropertyOperation.@Changed;
                default: throw CreateUnknownConstantException(s, typeof(global::Ion.Services.Web.OnVif.Common.PropertyOperation));
            }
        }
        
        /// <summary>
        /// Registers no callbacks, because none of the types read here needs one.
        /// </summary>
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Adds every local name and namespace that the Read methods compare against to the
        /// reader's name table. The base reader runs this before any read, so the reference
        /// comparisons see the same string instances that the reader returns.
        /// </summary>
        protected override void InitIDs() {
            id4_UtcTime = Reader.NameTable.Add(@"UtcTime");
            id11_ItemList = Reader.NameTable.Add(@"ItemList");
            id15_Name = Reader.NameTable.Add(@"Name");
            id1_Message = Reader.NameTable.Add(@"Message");
            id10_MessageExtension = Reader.NameTable.Add(@"MessageExtension");
            id9_Extension = Reader.NameTable.Add(@"Extension");
            id8_Data = Reader.NameTable.Add(@"Data");
            id14_ItemListExtension = Reader.NameTable.Add(@"ItemListExtension");
            id16_Value = Reader.NameTable.Add(@"Value");
            id13_ElementItem = Reader.NameTable.Add(@"ElementItem");
            id3_Item = Reader.NameTable.Add(@"");
            id6_Source = Reader.NameTable.Add(@"Source");
            id12_SimpleItem = Reader.NameTable.Add(@"SimpleItem");
            id7_Key = Reader.NameTable.Add(@"Key");
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            id5_PropertyOperation = Reader.NameTable.Add(@"PropertyOperation");
        }
    }
    
    /// <remarks/>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        /// <summary>
        /// Supplies the reader half of the pair; MessageSerializer relies on this to cast the
        /// reader it receives back to XmlSerializationReaderMessage.
        /// </summary>
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderMessage();
        }
        /// <summary>
        /// Supplies the writer half of the pair, which Serialize casts back to
        /// XmlSerializationWriterMessage.
        /// </summary>
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterMessage();
        }
    }

    /// <remarks/>
    public sealed class MessageSerializer : XmlSerializer1 {
        
        /// <summary>
        /// Returns true only when the next content is a Message start tag in the schema namespace.
        /// IsStartElement first moves past whitespace and comments, so calling this can advance the
        /// reader.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"Message", @"http://www.onvif.org/ver10/schema");
        }
        
        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterMessage)writer).Write9_Message(objectToSerialize);
        }
        
        /// <summary>
        /// Returns null, rather than throwing, when the reader holds no element content at all, as
        /// Read9_Message does.
        /// </summary>
        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderMessage)reader).Read9_Message();
        }
    }
}
