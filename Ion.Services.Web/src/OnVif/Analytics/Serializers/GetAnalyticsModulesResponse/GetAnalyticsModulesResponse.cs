/*
 * Reads the ONVIF analytics GetAnalyticsModulesResponse from XML. The root in the analytics wsdl
 * namespace holds any number of AnalyticsModule elements. Each one is a Config with Name and Type
 * attributes and an optional Parameters list of SimpleItem, ElementItem and Extension children in
 * the ver10 schema namespace. Control descends by nesting: Read8 checks the root, Read7 collects
 * modules, Read6 reads one Config, Read5 reads its ItemList, and Read2, Read3 and Read4 read the
 * list's parts. Repeated children are gathered with EnsureArrayIndex into an array with a separate
 * fill count, then trimmed with ShrinkArray before assignment. Name comparisons use atoms interned
 * by InitIDs, and the serializer and contract classes expose this reader and a matching writer to
 * XmlSerializer for the response type only.
 */
namespace Ion.Services.Web.OnVif.Analytics.Serializers.GetAnalyticsModulesResponse {
    using System.Xml.Serialization;

    public class XmlSerializationReaderGetAnalyticsModulesResponse : System.Xml.Serialization.XmlSerializationReader {
        /// <summary>
        /// Called from Deserialize. A first content node that is not an element is passed to
        /// UnknownNode and null is returned. An element with another name or namespace throws.
        /// </summary>
        public object Read8_GetAnalyticsModulesResponse() {
            object o = null;
            ((System.Xml.XmlReader)(Reader)).MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((Reader.LocalName == id1_GetAnalyticsModulesResponse)
                            && (Reader.NamespaceURI == id2_Item))) {
                    // isNullable false ignores xsi:nil on the root, and checkType true validates
                    // any xsi:type against the response type in the analytics namespace.
                    o = Read7_GetAnalyticsModulesResponse(false, true);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                UnknownNode(null, "http://www.onvif.org/ver20/analytics/wsdl:GetAnalyticsModulesResponse");
            }
            return ((object)(o));
        }

        /// <summary>
        /// Builds the response with every AnalyticsModule child in document order, then consumes
        /// the root's end tag.
        /// </summary>
        private Ion.Services.Web.OnVif.Analytics.GetAnalyticsModulesResponse Read7_GetAnalyticsModulesResponse(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (((checkType == true)
                        && (xsiType != null))) {
                if (((xsiType.Name != id3_Item)
                            || (xsiType.Namespace != id2_Item))) {
                    throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Analytics.GetAnalyticsModulesResponse o;
            o = new Ion.Services.Web.OnVif.Analytics.GetAnalyticsModulesResponse();
            // a_1_0 holds the modules read so far and ca_1_0 counts filled slots. EnsureArrayIndex
            // returns a larger copy when ca_1_0 reaches the array's length, which is why its
            // result is assigned back to a_1_0.
            Ion.Services.Web.OnVif.Common.Config[] a_1_0 = null;
            int ca_1_0 = 0;
            bool[] paramsRead = new bool[1];
            // No attribute maps to a member, so any attribute other than a namespace declaration
            // goes to UnknownNode.
            while ((Reader.MoveToNextAttribute() == true)) {
                if ((IsXmlnsAttribute(Reader.Name) == false)) {
                    UnknownNode(((object)(o)));
                }
            }
            ((System.Xml.XmlReader)(Reader)).MoveToElement();
            // For a self-closing root nothing was collected and a_1_0 is still null. ShrinkArray,
            // called with isNullable true, then leaves AnalyticsModule null rather than an empty
            // array.
            if (((System.Xml.XmlReader)(Reader)).IsEmptyElement) {
                Reader.Skip();
                o.AnalyticsModule = ((Ion.Services.Web.OnVif.Common.Config[])(ShrinkArray(((System.Array)(a_1_0)), ca_1_0, typeof(Ion.Services.Web.OnVif.Common.Config), true)));
                return o;
            }
            Reader.ReadStartElement();
            ((System.Xml.XmlReader)(Reader)).MoveToContent();
            int whileIterations_1_0 = 0;
            int readerCount_1_0 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement)
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // AnalyticsModule has no count limit and no paramsRead guard, so every
                    // occurrence is appended. For example, three modules give ca_1_0 = 3 and,
                    // after ShrinkArray, a three-element array.
                    if (((Reader.LocalName == id4_AnalyticsModule)
                                && (Reader.NamespaceURI == id2_Item))) {
                        a_1_0 = ((Ion.Services.Web.OnVif.Common.Config[])(EnsureArrayIndex(((System.Array)(a_1_0)), ca_1_0, typeof(Ion.Services.Web.OnVif.Common.Config))));
                        // The post-increment uses the current count as the index, so the slot
                        // EnsureArrayIndex just made room for is the one filled.
                        a_1_0[ca_1_0++] = Read6_Config(false, true);
                    }
                    else {
                        UnknownNode(((object)(o)), "http://www.onvif.org/ver20/analytics/wsdl:AnalyticsModule");
                    }
                }
                else {
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver20/analytics/wsdl:AnalyticsModule");
                }
                ((System.Xml.XmlReader)(Reader)).MoveToContent();
                // The counters let CheckReaderCount notice an iteration in which the reader did
                // not advance.
                CheckReaderCount(ref whileIterations_1_0, ref readerCount_1_0);
            }
            // Trimming to ca_1_0 drops the spare slots EnsureArrayIndex added while growing, so
            // the array length equals the number of modules read.
            o.AnalyticsModule = ((Ion.Services.Web.OnVif.Common.Config[])(ShrinkArray(((System.Array)(a_1_0)), ca_1_0, typeof(Ion.Services.Web.OnVif.Common.Config), true)));
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads one Config: Name and Type from attributes, then at most one Parameters child. An
        /// xsi:type other than Config in the ver10 schema namespace throws.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Config Read6_Config(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (((checkType == true)
                        && (xsiType != null))) {
                if (((xsiType.Name != id5_Config)
                            || (xsiType.Namespace != id6_Item))) {
                    throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.Config o;
            o = new Ion.Services.Web.OnVif.Common.Config();
            // Slot 0 guards Parameters, slot 1 guards Name and slot 2 guards Type. Each takes only
            // its first occurrence, and a repeat goes to UnknownNode.
            bool[] paramsRead = new bool[3];
            while ((Reader.MoveToNextAttribute() == true)) {
                if (((paramsRead[1] == false)
                            && ((Reader.LocalName == id7_Name)
                            && (Reader.NamespaceURI == id3_Item)))) {
                    o.Name = Reader.Value;
                    paramsRead[1] = true;
                }
                else if (((paramsRead[2] == false)
                            && ((Reader.LocalName == id8_Type)
                            && (Reader.NamespaceURI == id3_Item)))) {
                    // ToXmlQualifiedName resolves the prefix in the attribute value against the
                    // namespace declarations in scope. Type="tt:Motion", for example, gets
                    // whatever namespace tt is bound to on this element.
                    o.Type = ToXmlQualifiedName(Reader.Value);
                    paramsRead[2] = true;
                }
                else if ((IsXmlnsAttribute(Reader.Name) == false)) {
                    UnknownNode(((object)(o)), ":Name, :Type");
                }
            }
            ((System.Xml.XmlReader)(Reader)).MoveToElement();
            // A self-closing module is returned with only the attribute values set and Parameters
            // as the constructor left it.
            if (((System.Xml.XmlReader)(Reader)).IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            ((System.Xml.XmlReader)(Reader)).MoveToContent();
            int whileIterations_2 = 0;
            int readerCount_2 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement)
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false)
                                && ((Reader.LocalName == id9_Parameters)
                                && (Reader.NamespaceURI == id6_Item)))) {
                        // checkType true lets the Parameters element carry an xsi:type, which
                        // Read5 checks against ItemList in the ver10 schema namespace.
                        o.Parameters = Read5_ItemList(false, true);
                        paramsRead[0] = true;
                    }
                    else {
                        UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Parameters");
                    }
                }
                else {
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Parameters");
                }
                ((System.Xml.XmlReader)(Reader)).MoveToContent();
                CheckReaderCount(ref whileIterations_2, ref readerCount_2);
            }
            // Consumes the Config end tag so the caller's loop resumes at the next sibling.
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a Parameters list. Every non-namespace attribute becomes an XmlAttribute in
        /// AnyAttr, SimpleItem and ElementItem children accumulate without limit, and only the
        /// first Extension child is kept.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ItemList Read5_ItemList(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (((checkType == true)
                        && (xsiType != null))) {
                if (((xsiType.Name != id10_ItemList)
                            || (xsiType.Namespace != id6_Item))) {
                    throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.ItemList o;
            o = new Ion.Services.Web.OnVif.Common.ItemList();
            Ion.Services.Web.OnVif.Common.ItemListSimpleItem[] a_1_0 = null;
            int ca_1_0 = 0;
            Ion.Services.Web.OnVif.Common.ItemListElementItem[] a_2_0 = null;
            int ca_2_0 = 0;
            // There are three separate buffer and count pairs: a_1_0 with ca_1_0 for SimpleItem,
            // a_2_0 with ca_2_0 for ElementItem, and a_0 with ca_0 for attributes.
            System.Xml.XmlAttribute[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[4];
            while ((Reader.MoveToNextAttribute() == true)) {
                if ((IsXmlnsAttribute(Reader.Name) == false)) {
                    // Document.ReadNode builds an XmlAttribute from the reader's current
                    // attribute, keeping its name, namespace and value for AnyAttr.
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(((System.Xml.XmlReader)(Reader)))));
                    ParseWsdlArrayType(attr);
                    a_0 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlAttribute))));
                    a_0[ca_0++] = attr;
                }
            }
            // All three arrays are assigned once attributes are done. AnyAttr is final here, while
            // SimpleItem and ElementItem are still null and are assigned again after the children.
            o.SimpleItem = ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(ShrinkArray(((System.Array)(a_1_0)), ca_1_0, typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem), true)));
            o.ElementItem = ((Ion.Services.Web.OnVif.Common.ItemListElementItem[])(ShrinkArray(((System.Array)(a_2_0)), ca_2_0, typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlAttribute), true)));
            ((System.Xml.XmlReader)(Reader)).MoveToElement();
            // A self-closing list keeps AnyAttr and gets null SimpleItem and ElementItem, since
            // nothing was collected into a_1_0 or a_2_0.
            if (((System.Xml.XmlReader)(Reader)).IsEmptyElement) {
                Reader.Skip();
                o.SimpleItem = ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(ShrinkArray(((System.Array)(a_1_0)), ca_1_0, typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem), true)));
                o.ElementItem = ((Ion.Services.Web.OnVif.Common.ItemListElementItem[])(ShrinkArray(((System.Array)(a_2_0)), ca_2_0, typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem), true)));
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            ((System.Xml.XmlReader)(Reader)).MoveToContent();
            int whileIterations_3 = 0;
            int readerCount_3 = ReaderCount;
            // SimpleItem and ElementItem children may interleave in any order, and each array
            // keeps its own document order.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement)
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((Reader.LocalName == id11_SimpleItem)
                                && (Reader.NamespaceURI == id6_Item))) {
                        a_1_0 = ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(EnsureArrayIndex(((System.Array)(a_1_0)), ca_1_0, typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem))));
                        a_1_0[ca_1_0++] = Read2_ItemListSimpleItem(false, true);
                    }
                    else if (((Reader.LocalName == id12_ElementItem)
                                && (Reader.NamespaceURI == id6_Item))) {
                        a_2_0 = ((Ion.Services.Web.OnVif.Common.ItemListElementItem[])(EnsureArrayIndex(((System.Array)(a_2_0)), ca_2_0, typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem))));
                        a_2_0[ca_2_0++] = Read3_ItemListElementItem(false, true);
                    }
                    else if (((paramsRead[2] == false)
                                && ((Reader.LocalName == id13_Extension)
                                && (Reader.NamespaceURI == id6_Item)))) {
                        o.Extension = Read4_ItemListExtension(false, true);
                        paramsRead[2] = true;
                    }
                    else {
                        UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:SimpleItem, http://www.onvif.org/ver10/schema:ElementItem, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:SimpleItem, http://www.onvif.org/ver10/schema:ElementItem, http://www.onvif.org/ver10/schema:Extension");
                }
                ((System.Xml.XmlReader)(Reader)).MoveToContent();
                CheckReaderCount(ref whileIterations_3, ref readerCount_3);
            }
            // For example, two SimpleItem and one ElementItem children give arrays of length 2 and
            // 1. AnyAttr is reassigned from the same a_0 and ca_0, so it does not change.
            o.SimpleItem = ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(ShrinkArray(((System.Array)(a_1_0)), ca_1_0, typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem), true)));
            o.ElementItem = ((Ion.Services.Web.OnVif.Common.ItemListElementItem[])(ShrinkArray(((System.Array)(a_2_0)), ca_2_0, typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads an Extension. Every child element, whatever its name or namespace, is kept as an
        /// XmlElement in Any in document order.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ItemListExtension Read4_ItemListExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (((checkType == true)
                        && (xsiType != null))) {
                if (((xsiType.Name != id14_ItemListExtension)
                            || (xsiType.Namespace != id6_Item))) {
                    throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.ItemListExtension o;
            o = new Ion.Services.Web.OnVif.Common.ItemListExtension();
            System.Xml.XmlElement[] a_1_0 = null;
            int ca_1_0 = 0;
            bool[] paramsRead = new bool[1];
            while ((Reader.MoveToNextAttribute() == true)) {
                if ((IsXmlnsAttribute(Reader.Name) == false)) {
                    UnknownNode(((object)(o)));
                }
            }
            ((System.Xml.XmlReader)(Reader)).MoveToElement();
            if (((System.Xml.XmlReader)(Reader)).IsEmptyElement) {
                Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(((System.Array)(a_1_0)), ca_1_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            ((System.Xml.XmlReader)(Reader)).MoveToContent();
            int whileIterations_4 = 0;
            int readerCount_4 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement)
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_1_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(((System.Array)(a_1_0)), ca_1_0, typeof(System.Xml.XmlElement))));
                    // ReadXmlNode(false) reads the whole child element with its subtree into a
                    // node and moves the reader past it.
                    a_1_0[ca_1_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    // Non-element content such as text is reported rather than kept.
                    UnknownNode(((object)(o)), "");
                }
                ((System.Xml.XmlReader)(Reader)).MoveToContent();
                CheckReaderCount(ref whileIterations_4, ref readerCount_4);
            }
            // Trimmed the same way as the module array; no child elements leaves Any null.
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(((System.Array)(a_1_0)), ca_1_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads an ElementItem: the Name attribute first, then its child elements into Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ItemListElementItem Read3_ItemListElementItem(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (((checkType == true)
                        && (xsiType != null))) {
                if (((xsiType.Name != id3_Item)
                            || (xsiType.Namespace != id6_Item))) {
                    throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.ItemListElementItem o;
            o = new Ion.Services.Web.OnVif.Common.ItemListElementItem();
            bool[] paramsRead = new bool[2];
            while ((Reader.MoveToNextAttribute() == true)) {
                if (((paramsRead[1] == false)
                            && ((Reader.LocalName == id7_Name)
                            && (Reader.NamespaceURI == id3_Item)))) {
                    o.Name = Reader.Value;
                    paramsRead[1] = true;
                }
                else if ((IsXmlnsAttribute(Reader.Name) == false)) {
                    UnknownNode(((object)(o)), ":Name");
                }
            }
            ((System.Xml.XmlReader)(Reader)).MoveToElement();
            if (((System.Xml.XmlReader)(Reader)).IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            ((System.Xml.XmlReader)(Reader)).MoveToContent();
            int whileIterations_5 = 0;
            int readerCount_5 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement)
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Any holds a single element and is assigned on every child, so with several
                    // children only the last one remains.
                    o.Any = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    UnknownNode(((object)(o)), "");
                }
                ((System.Xml.XmlReader)(Reader)).MoveToContent();
                CheckReaderCount(ref whileIterations_5, ref readerCount_5);
            }
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a SimpleItem from its Name and Value attributes, taking each only once. Element
        /// and non-element content alike go to UnknownNode, so no child ends up on the object.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ItemListSimpleItem Read2_ItemListSimpleItem(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (((checkType == true)
                        && (xsiType != null))) {
                if (((xsiType.Name != id3_Item)
                            || (xsiType.Namespace != id6_Item))) {
                    throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.ItemListSimpleItem o;
            o = new Ion.Services.Web.OnVif.Common.ItemListSimpleItem();
            bool[] paramsRead = new bool[2];
            while ((Reader.MoveToNextAttribute() == true)) {
                if (((paramsRead[0] == false)
                            && ((Reader.LocalName == id7_Name)
                            && (Reader.NamespaceURI == id3_Item)))) {
                    o.Name = Reader.Value;
                    paramsRead[0] = true;
                }
                else if (((paramsRead[1] == false)
                            && ((Reader.LocalName == id15_Value)
                            && (Reader.NamespaceURI == id3_Item)))) {
                    o.Value = Reader.Value;
                    paramsRead[1] = true;
                }
                else if ((IsXmlnsAttribute(Reader.Name) == false)) {
                    UnknownNode(((object)(o)), ":Name, :Value");
                }
            }
            ((System.Xml.XmlReader)(Reader)).MoveToElement();
            if (((System.Xml.XmlReader)(Reader)).IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            ((System.Xml.XmlReader)(Reader)).MoveToContent();
            int whileIterations_6 = 0;
            int readerCount_6 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement)
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    UnknownNode(((object)(o)), "");
                }
                else {
                    UnknownNode(((object)(o)), "");
                }
                ((System.Xml.XmlReader)(Reader)).MoveToContent();
                CheckReaderCount(ref whileIterations_6, ref readerCount_6);
            }
            ReadEndElement();
            return o;
        }

        protected override void InitCallbacks() {
        }

        /// <summary>
        /// Atoms for every element, attribute and type name these methods compare, plus the ver10
        /// schema and analytics wsdl namespaces.
        /// </summary>
        string id3_Item;
        string id11_SimpleItem;
        string id7_Name;
        string id9_Parameters;
        string id4_AnalyticsModule;
        string id1_GetAnalyticsModulesResponse;
        string id8_Type;
        string id13_Extension;
        string id6_Item;
        string id5_Config;
        string id15_Value;
        string id10_ItemList;
        string id12_ElementItem;
        string id14_ItemListExtension;
        string id2_Item;

        /// <summary>
        /// Fills the atoms from Reader.NameTable, so Reader must already be set, and this must run
        /// before any Read method compares names.
        /// </summary>
        protected override void InitIDs() {
            id3_Item = Reader.NameTable.Add("");
            id11_SimpleItem = Reader.NameTable.Add("SimpleItem");
            id7_Name = Reader.NameTable.Add("Name");
            id9_Parameters = Reader.NameTable.Add("Parameters");
            id4_AnalyticsModule = Reader.NameTable.Add("AnalyticsModule");
            id1_GetAnalyticsModulesResponse = Reader.NameTable.Add("GetAnalyticsModulesResponse");
            id8_Type = Reader.NameTable.Add("Type");
            id13_Extension = Reader.NameTable.Add("Extension");
            id6_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/schema");
            id5_Config = Reader.NameTable.Add("Config");
            id15_Value = Reader.NameTable.Add("Value");
            id10_ItemList = Reader.NameTable.Add("ItemList");
            id12_ElementItem = Reader.NameTable.Add("ElementItem");
            id14_ItemListExtension = Reader.NameTable.Add("ItemListExtension");
            id2_Item = Reader.NameTable.Add("http://www.onvif.org/ver20/analytics/wsdl");
        }
    }

    /// <summary>
    /// Shares its name with the abstract base in the request's namespace but is a separate class.
    /// It pairs the response reader and writer, and each call returns a new instance.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetAnalyticsModulesResponse();
        }

        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetAnalyticsModulesResponse();
        }
    }

    public sealed class GetAnalyticsModulesResponseSerializer : XmlSerializer1 {
        /// <summary>
        /// True only for a GetAnalyticsModulesResponse start tag in the analytics namespace.
        /// IsStartElement calls MoveToContent first, so leading whitespace and comments are
        /// consumed.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"GetAnalyticsModulesResponse", @"http://www.onvif.org/ver20/analytics/wsdl");
        }

        /// <summary>
        /// The writer must be the instance CreateWriter returns, or the cast throws.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetAnalyticsModulesResponse)(writer)).Write8_GetAnalyticsModulesResponse(objectToSerialize);
        }

        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetAnalyticsModulesResponse)(reader)).Read8_GetAnalyticsModulesResponse();
        }
    }

    /// <summary>
    /// Registry for the response type: entry method names by key, the typed serializer, and checks
    /// for which types are supported.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetAnalyticsModulesResponse();
            }
        }

        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetAnalyticsModulesResponse();
            }
        }

        System.Collections.Hashtable readMethods = null;

        public override System.Collections.Hashtable ReadMethods {
            get {
                // Built in a local and stored only if the field is still null, so a stored table
                // is never replaced.
                if ((readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Analytics.GetAnalyticsModulesResponse:http://www.onvif.org/ver20/analytics/wsdl::False:"] = @"Read8_GetAnalyticsModulesResponse";
                    if ((readMethods == null)) {
                        readMethods = _tmp;
                    }
                }
                return readMethods;
            }
        }

        System.Collections.Hashtable writeMethods = null;

        public override System.Collections.Hashtable WriteMethods {
            get {
                if ((writeMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Analytics.GetAnalyticsModulesResponse:http://www.onvif.org/ver20/analytics/wsdl::False:"] = @"Write8_GetAnalyticsModulesResponse";
                    if ((writeMethods == null)) {
                        writeMethods = _tmp;
                    }
                }
                return writeMethods;
            }
        }

        System.Collections.Hashtable typedSerializers = null;

        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((typedSerializers == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // The key matches the one in ReadMethods and WriteMethods. Add cannot meet a
                    // duplicate key because _tmp was just created.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Analytics.GetAnalyticsModulesResponse:http://www.onvif.org/ver20/analytics/wsdl::False:", new Ion.Services.Web.OnVif.Analytics.Serializers.GetAnalyticsModulesResponse.GetAnalyticsModulesResponseSerializer());
                    if ((typedSerializers == null)) {
                        typedSerializers = _tmp;
                    }
                }
                return typedSerializers;
            }
        }

        /// <summary>
        /// Exact-type match; a subclass of GetAnalyticsModulesResponse returns false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Analytics.GetAnalyticsModulesResponse))) {
                return true;
            }
            return false;
        }

        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            // Each call returns a new serializer, and any other type gets null.
            if ((type == typeof(Ion.Services.Web.OnVif.Analytics.GetAnalyticsModulesResponse))) {
                return new Ion.Services.Web.OnVif.Analytics.Serializers.GetAnalyticsModulesResponse.GetAnalyticsModulesResponseSerializer();
            }
            return null;
        }
    }
}
