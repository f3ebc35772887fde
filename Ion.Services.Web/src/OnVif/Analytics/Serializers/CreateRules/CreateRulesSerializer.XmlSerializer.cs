/*
 * Reads a CreateRules request from XML in the ONVIF analytics WSDL namespace, building a
 * CreateRules object and its nested rule configurations. Read8_CreateRules checks the root and
 * passes it to Read7_CreateRules, which takes one ConfigurationToken and any number of Rule
 * elements. Each Rule is read by Read6_Config, whose Parameters go through Read5_ItemList, which
 * in turn calls the readers for SimpleItem, ElementItem and Extension. Repeated elements collect
 * in growing buffers that are trimmed to their count at the end. Names are compared by reference
 * against strings atomized by InitIDs, so InitIDs must run before any read.
 */
namespace Ion.Services.Web.OnVif.Analytics.Serializers.CreateRules {
    using System;
    using System.Xml.Serialization;
    
    /// <summary>
    /// Each ReadN method follows one pattern: check xsi:type, create the object, read attributes,
    /// return early for a self-closing element, then loop over children until the end tag. Anything
    /// unexpected along the way goes to UnknownNode.
    /// </summary>
    public class XmlSerializationReaderCreateRules : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Atomized names set by InitIDs. The reader compares them by reference, so a string with
        /// the same text built another way would never match.
        /// </summary>
        private string id3_Item;
        
        private string id5_Rule;
        
        private string id12_SimpleItem;
        
        private string id8_Name;
        
        private string id4_ConfigurationToken;
        
        private string id10_Parameters;
        
        private string id9_Type;
        
        private string id14_Extension;
        
        private string id1_CreateRules;
        
        private string id7_Item;
        
        private string id6_Config;
        
        private string id16_Value;
        
        private string id11_ItemList;
        
        private string id13_ElementItem;
        
        private string id15_ItemListExtension;
        
        private string id2_Item;
        
        /// <summary>
        /// Entry point used by CreateRulesSerializer.Deserialize. Returns null after reporting the
        /// node when the first content node is not an element, and throws for an element with any
        /// other name or namespace.
        /// </summary>
        public object Read8_CreateRules() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((object)(Reader.LocalName) == (object)(this.id1_CreateRules) 
                            && (object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    o = this.Read7_CreateRules(false, true);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                this.UnknownNode(null, @"http://www.onvif.org/ver20/analytics/wsdl:CreateRules");
            }
            return ((object)(o));
        }
        
        /// <summary>
        /// Reads ConfigurationToken at most once and every Rule element into the Rule array, in
        /// document order; children may appear in any order. A second ConfigurationToken fails the
        /// first test because paramsRead[0] is already set. It then fails the Rule test too and is
        /// reported as unknown.
        /// </summary>
        private Ion.Services.Web.OnVif.Analytics.CreateRules Read7_CreateRules(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id3_Item) 
                        || (object)(xsiType.Namespace) != (object)(this.id2_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Analytics.CreateRules o = new Ion.Services.Web.OnVif.Analytics.CreateRules();
            // a_0 is the growing Rule buffer and ca_0 the number of entries filled; the buffer may
            // be longer than ca_0.
            Ion.Services.Web.OnVif.Common.Config[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            // A self-closing CreateRules still gets its Rule property set from the empty buffer
            // before returning.
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                o.Rule = ((Ion.Services.Web.OnVif.Common.Config[])(this.ShrinkArray(((System.Array)(a_0)), ca_0, typeof(Ion.Services.Web.OnVif.Common.Config), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations_0 = 0;
            int readerCount_0 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id4_ConfigurationToken) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                        // ReadElementString takes the element's text content and moves past its
                        // end tag.
                        o.ConfigurationToken = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (((object)(Reader.LocalName) == (object)(this.id5_Rule) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                        // EnsureArrayIndex returns the same array while index ca_0 fits, and a
                        // larger copy once it does not. For example, three Rule elements leave
                        // ca_0 at 3 and a_0 possibly longer; ShrinkArray below trims it to exactly
                        // 3 entries.
                        a_0 = ((Ion.Services.Web.OnVif.Common.Config[])(this.EnsureArrayIndex(((System.Array)(a_0)), ca_0, typeof(Ion.Services.Web.OnVif.Common.Config))));
                        a_0[ca_0++] = this.Read6_Config(false, true);
                    }
                    else {
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver20/analytics/wsdl:ConfigurationToken, http://www.onvif.org/ver20/analytics/wsdl:Rule");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver20/analytics/wsdl:ConfigurationToken, http://www.onvif.org/ver20/analytics/wsdl:Rule");
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations_0, ref readerCount_0);
            }
            // Trimmed before ReadEndElement. With no Rule elements, a_0 is still null, and
            // isNullable true lets ShrinkArray return null rather than an empty array.
            o.Rule = ((Ion.Services.Web.OnVif.Common.Config[])(this.ShrinkArray(((System.Array)(a_0)), ca_0, typeof(Ion.Services.Web.OnVif.Common.Config), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a Config from its Name and Type attributes and at most one Parameters child in the
        /// ONVIF schema namespace. Each slot of paramsRead guards one member: 0 for Parameters, 1
        /// for Name and 2 for Type.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Config Read6_Config(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id6_Config) 
                        || (object)(xsiType.Namespace) != (object)(this.id7_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.Config o = new Ion.Services.Web.OnVif.Common.Config();
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                if (((paramsRead[1] == false) 
                            && ((object)(Reader.LocalName) == (object)(this.id8_Name) 
                            && (object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                    o.Name = Reader.Value;
                    paramsRead[1] = true;
                }
                else if (((paramsRead[2] == false) 
                            && ((object)(Reader.LocalName) == (object)(this.id9_Type) 
                            && (object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                    // ToXmlQualifiedName resolves the prefix of a value such as p:Name against the
                    // namespaces in scope at this element, so that prefix must be declared here or
                    // on an ancestor.
                    o.Type = this.ToXmlQualifiedName(Reader.Value);
                    paramsRead[2] = true;
                }
                else if (!this.IsXmlnsAttribute(Reader.Name)) {
                    // Unrecognized attributes are reported, not stored; the string lists the
                    // expected ones for the unknown-node event.
                    this.UnknownNode(((object)(o)), @":Name, :Type");
                }
            }
            Reader.MoveToElement();
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations_0 = 0;
            int readerCount_0 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id10_Parameters) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        // isNullable is false, so an xsi:nil on Parameters is not turned into a
                        // null value.
                        o.Parameters = this.Read5_ItemList(false, true);
                        paramsRead[0] = true;
                    }
                    else {
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Parameters");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Parameters");
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations_0, ref readerCount_0);
            }
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an ItemList. Every non-namespace attribute is kept in AnyAttr, SimpleItem and
        /// ElementItem children are collected in order into their own arrays, and one Extension
        /// child is read. The buffers pair as a_0 with ca_0 (SimpleItem), a_1 with ca_2
        /// (ElementItem) and a_2 with ca_3 (attributes), so an edit must keep each buffer with its
        /// own counter.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ItemList Read5_ItemList(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id11_ItemList) 
                        || (object)(xsiType.Namespace) != (object)(this.id7_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.ItemList o = new Ion.Services.Web.OnVif.Common.ItemList();
            Ion.Services.Web.OnVif.Common.ItemListSimpleItem[] a_0 = null;
            int ca_0 = 0;
            int whileIterations_1;
            int readerCount_1;
            Ion.Services.Web.OnVif.Common.ItemListElementItem[] a_1 = null;
            int ca_2 = 0;
            System.Xml.XmlAttribute[] a_2 = null;
            int ca_3 = 0;
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    // Document.ReadNode copies the current attribute into an XmlAttribute that
                    // keeps its name, namespace and value for AnyAttr.
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    a_2 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(((System.Array)(a_2)), ca_3, typeof(System.Xml.XmlAttribute))));
                    a_2[ca_3++] = attr;
                }
            }
            // At this point only attributes have been read, so SimpleItem and ElementItem come
            // from still-null buffers. For a non-empty element these values are replaced after the
            // child loop.
            o.SimpleItem = ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(this.ShrinkArray(((System.Array)(a_0)), ca_0, typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem), true)));
            o.ElementItem = ((Ion.Services.Web.OnVif.Common.ItemListElementItem[])(this.ShrinkArray(((System.Array)(a_1)), ca_2, typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_2)), ca_3, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // For a self-closing ItemList the three arrays are set from the buffers as they stand
            // and no children are read.
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                o.SimpleItem = ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(this.ShrinkArray(((System.Array)(a_0)), ca_0, typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem), true)));
                o.ElementItem = ((Ion.Services.Web.OnVif.Common.ItemListElementItem[])(this.ShrinkArray(((System.Array)(a_1)), ca_2, typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem), true)));
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_2)), ca_3, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            whileIterations_1 = 0;
            readerCount_1 = base.ReaderCount;
            // Loops like the while loops elsewhere; its iteration counters were declared at the
            // top of the method and are reset just above.
            for (
            ; ((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None)); 
            ) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((object)(Reader.LocalName) == (object)(this.id12_SimpleItem) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id7_Item))) {
                        // For example, two SimpleItem children and one ElementItem leave ca_0 at 2
                        // and ca_2 at 1, and the arrays are trimmed to those counts after the
                        // loop.
                        a_0 = ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(this.EnsureArrayIndex(((System.Array)(a_0)), ca_0, typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem))));
                        a_0[ca_0++] = this.Read2_ItemListSimpleItem(false, true);
                    }
                    else if (((object)(Reader.LocalName) == (object)(this.id13_ElementItem) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id7_Item))) {
                        a_1 = ((Ion.Services.Web.OnVif.Common.ItemListElementItem[])(this.EnsureArrayIndex(((System.Array)(a_1)), ca_2, typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem))));
                        a_1[ca_2++] = this.Read3_ItemListElementItem(false, true);
                    }
                    else if (((paramsRead[2] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id14_Extension) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        // Only the first Extension is read; a later one is reported as unknown
                        // because paramsRead[2] is then set.
                        o.Extension = this.Read4_ItemListExtension(false, true);
                        paramsRead[2] = true;
                    }
                    else {
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:SimpleItem, http://www.onvif.org/ver10/schema:ElementItem, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:SimpleItem, http://www.onvif.org/ver10/schema:ElementItem, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations_1, ref readerCount_1);
            }
            // Final assignments after all children have been seen; they overwrite the values set
            // right after the attributes.
            o.SimpleItem = ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(this.ShrinkArray(((System.Array)(a_0)), ca_0, typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem), true)));
            o.ElementItem = ((Ion.Services.Web.OnVif.Common.ItemListElementItem[])(this.ShrinkArray(((System.Array)(a_1)), ca_2, typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_2)), ca_3, typeof(System.Xml.XmlAttribute), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an ItemListExtension. Each child element, whatever its name or namespace, is kept
        /// whole as an XmlElement in Any. Attributes and non-element content are reported as
        /// unknown.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ItemListExtension Read4_ItemListExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id15_ItemListExtension) 
                        || (object)(xsiType.Namespace) != (object)(this.id7_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.ItemListExtension o = new Ion.Services.Web.OnVif.Common.ItemListExtension();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations_0 = 0;
            int readerCount_0 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_0 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlElement))));
                    // ReadXmlNode(false) builds an XmlElement for the whole subtree and moves the
                    // reader past it.
                    a_0[ca_0++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    this.UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations_0, ref readerCount_0);
            }
            // With no child elements the buffer is still null, so Any ends up null rather than an
            // empty array.
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an ElementItem from its Name attribute and its child element, stored in Any. Any
        /// holds a single element, so each child element read replaces the one before; with two
        /// children the second is kept.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ItemListElementItem Read3_ItemListElementItem(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id3_Item) 
                        || (object)(xsiType.Namespace) != (object)(this.id7_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.ItemListElementItem o = new Ion.Services.Web.OnVif.Common.ItemListElementItem();
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (((paramsRead[1] == false) 
                            && ((object)(Reader.LocalName) == (object)(this.id8_Name) 
                            && (object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                    o.Name = Reader.Value;
                    paramsRead[1] = true;
                }
                else if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode(((object)(o)), @":Name");
                }
            }
            Reader.MoveToElement();
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations_0 = 0;
            int readerCount_0 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    o.Any = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    // Text or other non-element content inside ElementItem is reported as unknown.
                    this.UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations_0, ref readerCount_0);
            }
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a SimpleItem from its Name and Value attributes only. The item carries no child
        /// content, so every node inside it is reported as unknown.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ItemListSimpleItem Read2_ItemListSimpleItem(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id3_Item) 
                        || (object)(xsiType.Namespace) != (object)(this.id7_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.ItemListSimpleItem o = new Ion.Services.Web.OnVif.Common.ItemListSimpleItem();
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (((paramsRead[0] == false) 
                            && ((object)(Reader.LocalName) == (object)(this.id8_Name) 
                            && (object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                    o.Name = Reader.Value;
                    paramsRead[0] = true;
                }
                else if (((paramsRead[1] == false) 
                            && ((object)(Reader.LocalName) == (object)(this.id16_Value) 
                            && (object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                    // Value is kept as the raw attribute string; no type conversion happens here.
                    o.Value = Reader.Value;
                    paramsRead[1] = true;
                }
                else if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode(((object)(o)), @":Name, :Value");
                }
            }
            Reader.MoveToElement();
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations_0 = 0;
            int readerCount_0 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    this.UnknownNode(((object)(o)), "");
                }
                else {
                    this.UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations_0, ref readerCount_0);
            }
            this.ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Must run before any Read method. Two namespaces are atomized: id2_Item for CreateRules
        /// and its ConfigurationToken and Rule children, and id7_Item for Config's Parameters and
        /// all ItemList content. Moving an element to the other namespace therefore means changing
        /// which field its test uses.
        /// </summary>
        protected override void InitIDs() {
            this.id3_Item = Reader.NameTable.Add("");
            this.id5_Rule = Reader.NameTable.Add("Rule");
            this.id12_SimpleItem = Reader.NameTable.Add("SimpleItem");
            this.id8_Name = Reader.NameTable.Add("Name");
            this.id4_ConfigurationToken = Reader.NameTable.Add("ConfigurationToken");
            this.id10_Parameters = Reader.NameTable.Add("Parameters");
            this.id9_Type = Reader.NameTable.Add("Type");
            this.id14_Extension = Reader.NameTable.Add("Extension");
            this.id1_CreateRules = Reader.NameTable.Add("CreateRules");
            this.id7_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            this.id6_Config = Reader.NameTable.Add("Config");
            this.id16_Value = Reader.NameTable.Add("Value");
            this.id11_ItemList = Reader.NameTable.Add("ItemList");
            this.id13_ElementItem = Reader.NameTable.Add("ElementItem");
            this.id15_ItemListExtension = Reader.NameTable.Add("ItemListExtension");
            this.id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver20/analytics/wsdl");
        }
    }
    
    /// <summary>
    /// Supplies XmlSerializer with a fresh CreateRules reader and writer for each Serialize or
    /// Deserialize call.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderCreateRules();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterCreateRules();
        }
    }
    
    public sealed class CreateRulesSerializer : Ion.Services.Web.OnVif.Analytics.Serializers.CreateRules.XmlSerializer1 {
        
        /// <summary>
        /// Checks only the root's name and namespace after skipping to content; the body can still
        /// fail during Deserialize.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"CreateRules", @"http://www.onvif.org/ver20/analytics/wsdl");
        }
        
        /// <summary>
        /// Requires the writer produced by CreateWriter; any other writer type fails the cast.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterCreateRules)(writer)).Write8_CreateRules(objectToSerialize);
        }
        
        /// <summary>
        /// Returns null instead of throwing when the first content node is not an element.
        /// </summary>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderCreateRules)(reader)).Read8_CreateRules();
        }
    }
    
    /// <summary>
    /// Maps CreateRules to this file's reader, writer and CreateRulesSerializer for XmlSerializer's
    /// lookup. Each table holds a single entry keyed by type name and namespace.
    /// </summary>
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods = null;
        
        private System.Collections.Hashtable writeMethods = null;
        
        private System.Collections.Hashtable typedSerializers = null;
        
        /// <summary>
        /// A new reader per access, so callers never share reading state or buffers.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderCreateRules();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterCreateRules();
            }
        }
        
        /// <summary>
        /// Filled in a local first and stored only while the field is still null, so callers never
        /// see a partly built table. The value names the reader's entry method.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Analytics.CreateRules:http://www.onvif.org/ver20/analytics/wsdl::False:"] = "Read8_CreateRules";
                    if ((this.readMethods == null)) {
                        this.readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }
        
        /// <summary>
        /// Same lazy pattern as ReadMethods; the value names the writer's entry method that
        /// Serialize calls.
        /// </summary>
        public override System.Collections.Hashtable WriteMethods {
            get {
                if ((this.writeMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Analytics.CreateRules:http://www.onvif.org/ver20/analytics/wsdl::False:"] = "Write8_CreateRules";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }
        
        /// <summary>
        /// Same lazy pattern; the key maps to one CreateRulesSerializer instance, which is reused
        /// from this table on every later access.
        /// </summary>
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp.Add("Ion.Services.Web.OnVif.Analytics.CreateRules:http://www.onvif.org/ver20/analytics/wsdl::False:", new CreateRulesSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// True only for CreateRules itself; a derived type is not covered.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Analytics.CreateRules))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// A new serializer per call, and null for every other type, so callers must handle a null
        /// result.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Analytics.CreateRules))) {
                return new CreateRulesSerializer();
            }
            return null;
        }
    }
}
