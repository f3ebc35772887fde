/*
 * Turns an XML MessageDescription element into an Ion.Services.Web.OnVif.Common.MessageDescription
 * object graph by walking the base class's XmlReader. Read8_MessageDescription is the only public
 * entry. It checks the root element and calls Read7, which reads the IsProperty attribute and the
 * Source, Key, Data and Extension children. Source, Key and Data go to Read5, and Extension goes
 * to Read6. Read5 in turn collects SimpleItemDescription items through Read2,
 * ElementItemDescription items through Read3, and its own Extension through Read4. Every method
 * compares names by reference against the id fields, so InitIDs must have filled those fields from
 * the same Reader.NameTable before any read.
 */
#pragma warning disable 1591

namespace Ion.Services.Web.OnVif.Serializers.MessageDescription {
    using System;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Each Read method starts with the reader on an element's start tag and leaves it just past
    /// that element, through Skip or ReadEndElement, so the caller's loop can go on with the next
    /// sibling.
    /// </summary>
    public class XmlSerializationReaderMessageDescription : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// These fields hold name strings atomized in Reader.NameTable. The (object) reference
        /// comparisons below match only because the reader hands back the same string instances
        /// from that table.
        /// </summary>
        private string id7_Data;
        
        private string id14_Name;
        
        private string id10_ItemListDescription;
        
        private string id4_IsProperty;
        
        private string id12_ElementItemDescription;
        
        private string id8_Extension;
        
        private string id9_MessageDescriptionExtension;
        
        private string id1_MessageDescription;
        
        /// <summary>
        /// Used as the namespace of the root element and of every attribute read here. Read2_Item
        /// and Read3_Item also use it as the expected xsi:type name.
        /// </summary>
        private string id2_Item;
        
        private string id5_Source;
        
        private string id13_ItemListDescriptionExtension;
        
        private string id11_SimpleItemDescription;
        
        private string id6_Key;
        
        /// <summary>
        /// Used as the namespace of every child element and of every accepted xsi:type.
        /// </summary>
        private string id3_Item;
        
        private string id15_Type;
        
        /// <summary>
        /// Returns the MessageDescription built from the current element. Returns null when, after
        /// MoveToContent skips whitespace, comments and processing instructions, the reader is not
        /// on an element.
        /// </summary>
        public object Read8_MessageDescription() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // Both the local name and the namespace must match. A MessageDescription element
                // in any other namespace throws rather than being skipped.
                if (((object)(Reader.LocalName) == (object)(this.id1_MessageDescription) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    // Only the root is read with isNullable true, so an xsi:nil root yields a null
                    // result here.
                    o = this.Read7_MessageDescription(true, true);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                // A non-element node, such as the end of input, is reported through UnknownNode,
                // and o stays null.
                UnknownNode(null, @":MessageDescription");
            }
            return ((object)(o));
        }
        
        /// <summary>
        /// Builds one MessageDescription. It reads attributes first, then loops over child elements
        /// until the matching end tag. Children may come in any order, but each named child is
        /// stored at most once.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.MessageDescription Read7_MessageDescription(bool isNullable, bool checkType) {
            // GetXsiType returns the element's xsi:type as a qualified name, or null when there is
            // none.
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
            // A missing xsi:type is accepted. Otherwise it must name MessageDescription in the
            // id3_Item namespace, or an exception is thrown before anything is built.
            if (((object)(xsiType) == null) || (((object)(xsiType.Name) == (object)(this.id1_MessageDescription)) 
                        && ((object)(xsiType.Namespace) == (object)(this.id3_Item))))
            {
            }
            else
                    throw this.CreateUnknownTypeException(xsiType);
            }
            // The nil check runs after the type check, so a nil element carrying a wrong xsi:type
            // still throws.
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.MessageDescription ret = new Ion.Services.Web.OnVif.Common.MessageDescription();
            System.Xml.XmlAttribute[] attrs = null;
            int attrsCount = 0;
            // Slots 0 to 3 mark Source, Key, Data and Extension, and slot 4 marks IsProperty. Once
            // a slot is set, a repeat of that name no longer matches its branch.
            bool[] paramsRead = new bool[6];
            while (Reader.MoveToNextAttribute()) {
                if (!paramsRead[4] && ((object)(Reader.LocalName) == (object)(this.id4_IsProperty) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    // XmlConvert.ToBoolean accepts true, false, 1 or 0 and throws FormatException
                    // on anything else. IsPropertySpecified lets callers tell an absent attribute
                    // from an explicit false.
                    ret.@IsProperty = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    ret.@IsPropertySpecified = true;
                    paramsRead[4] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    // Any other attribute that is not a namespace declaration is kept as an
                    // XmlAttribute node and ends up in AnyAttr.
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    // EnsureArrayIndex grows the buffer only when attrsCount reaches its length.
                    // For example, three extra attributes fill slots 0, 1 and 2 of a single
                    // allocation.
                    attrs = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(attrs, attrsCount, typeof(System.Xml.XmlAttribute))));
                    attrs[attrsCount++] = attr;
                }
            }
            // ShrinkArray trims the buffer to attrsCount. With isNullable true, AnyAttr is null
            // when no extra attribute was found.
            ret.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrs, attrsCount, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // For an empty element such as a self-closing tag, Skip moves past it, and Source,
            // Key, Data and Extension all stay null.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                ret.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrs, attrsCount, typeof(System.Xml.XmlAttribute), true)));
                return ret;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations20 = 0;
            int readerCount20 = ReaderCount;
            // The loop ends at this element's end tag. It also ends at NodeType None, which the
            // reader reports once input is exhausted.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // A second Source element fails the paramsRead[0] guard and falls through to
                    // UnknownNode, so only the first one is stored.
                    if ((!paramsRead[0] && ((object)(Reader.LocalName) == (object)(this.id5_Source) && (object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                        // Child lists are read with isNullable false, so xsi:nil is not looked at
                        // for them, but their xsi:type is still checked.
                        ret.@Source = this.Read5_ItemListDescription(false, true);
                        paramsRead[0] = true;
                    }
                    else if ((!paramsRead[1] && ((object)(Reader.LocalName) == (object)(this.id6_Key) && (object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                        ret.@Key = this.Read5_ItemListDescription(false, true);
                        paramsRead[1] = true;
                    }
                    else if ((!paramsRead[2] && ((object)(Reader.LocalName) == (object)(this.id7_Data) && (object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                        ret.@Data = this.Read5_ItemListDescription(false, true);
                        paramsRead[2] = true;
                    }
                    else if ((!paramsRead[3] && ((object)(Reader.LocalName) == (object)(this.id8_Extension) && (object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                        ret.@Extension = this.Read6_MessageDescriptionExtension(false, true);
                        paramsRead[3] = true;
                    }
                    else {
                // Unexpected elements go to UnknownNode together with the list of names that were
                // expected, and nothing is stored for them.
                UnknownNode((object)ret, @"http://www.onvif.org/ver10/schema:Source, http://www.onvif.org/ver10/schema:Key, http://www.onvif.org/ver10/schema:Data, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                // Text and other non-element content inside MessageDescription is handled the same
                // way as an unexpected element.
                UnknownNode((object)ret, @"http://www.onvif.org/ver10/schema:Source, http://www.onvif.org/ver10/schema:Key, http://www.onvif.org/ver10/schema:Data, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                // CheckReaderCount tracks whether the reader moved during this pass. It stops the
                // loop rather than spinning when a branch fails to consume a node.
                CheckReaderCount(ref whileIterations20, ref readerCount20);
            }
            ret.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrs, attrsCount, typeof(System.Xml.XmlAttribute), true)));
            // Consumes the end tag so the caller resumes at the next sibling.
            ReadEndElement();
            return ret;
        }
        
        /// <summary>
        /// Reads the Extension of a MessageDescription. Every child element is captured whole as an
        /// XmlElement in Any, and no field is typed.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.MessageDescriptionExtension Read6_MessageDescriptionExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
            if (((object)(xsiType) == null) || (((object)(xsiType.Name) == (object)(this.id9_MessageDescriptionExtension)) 
                        && ((object)(xsiType.Namespace) == (object)(this.id3_Item))))
            {
            }
            else
                    throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.MessageDescriptionExtension ret = new Ion.Services.Web.OnVif.Common.MessageDescriptionExtension();
            System.Xml.XmlElement[] anys = null;
            int anysCount = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    // Attributes on the extension, other than namespace declarations, are reported
                    // through UnknownNode and are not stored.
                    UnknownNode((object)ret);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                ret.@Any = ((System.Xml.XmlElement[])(ShrinkArray(anys, anysCount, typeof(System.Xml.XmlElement), true)));
                return ret;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations12 = 0;
            int readerCount12 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    anys = ((System.Xml.XmlElement[])(EnsureArrayIndex(anys, anysCount, typeof(System.Xml.XmlElement))));
                    // ReadXmlNode(false) reads the element and its whole subtree into an
                    // XmlElement and moves the reader past it.
                    anys[anysCount++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                // Non-element nodes, such as text between the captured elements, are reported and
                // dropped.
                UnknownNode((object)ret, @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations12, ref readerCount12);
            }
            // Any is null when the extension has no child elements.
            ret.@Any = ((System.Xml.XmlElement[])(ShrinkArray(anys, anysCount, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return ret;
        }
        
        /// <summary>
        /// Builds an ItemListDescription used for Source, Key and Data. It collects any number of
        /// SimpleItemDescription and ElementItemDescription children into separate arrays and keeps
        /// extra attributes in AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ItemListDescription Read5_ItemListDescription(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
            if (((object)(xsiType) == null) || (((object)(xsiType.Name) == (object)(this.id10_ItemListDescription)) 
                        && ((object)(xsiType.Namespace) == (object)(this.id3_Item))))
            {
            }
            else
                    throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.ItemListDescription ret = new Ion.Services.Web.OnVif.Common.ItemListDescription();
            // The two item buffers grow independently through EnsureArrayIndex and are trimmed
            // once the children are read.
            Ion.Services.Web.OnVif.Common.ItemListDescriptionSimpleItemDescription[] simpleItemDescription = null;
            int simpleItemDescriptionCount = 0;
            Ion.Services.Web.OnVif.Common.ItemListDescriptionElementItemDescription[] elementItemDescription = null;
            int elementItemDescriptionCount = 0;
            System.Xml.XmlAttribute[] attrs = null;
            int attrsCount = 0;
            // Only slot 2, for Extension, is ever set, because the two item lists accept repeats.
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    attrs = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(attrs, attrsCount, typeof(System.Xml.XmlAttribute))));
                    attrs[attrsCount++] = attr;
                }
            }
            // No child has been read yet, so both item arrays are null here. They get their final
            // values after the empty-element check or after the child loop.
            ret.@SimpleItemDescription = ((Ion.Services.Web.OnVif.Common.ItemListDescriptionSimpleItemDescription[])(ShrinkArray(simpleItemDescription, simpleItemDescriptionCount, typeof(Ion.Services.Web.OnVif.Common.ItemListDescriptionSimpleItemDescription), true)));
            ret.@ElementItemDescription = ((Ion.Services.Web.OnVif.Common.ItemListDescriptionElementItemDescription[])(ShrinkArray(elementItemDescription, elementItemDescriptionCount, typeof(Ion.Services.Web.OnVif.Common.ItemListDescriptionElementItemDescription), true)));
            ret.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrs, attrsCount, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                ret.@SimpleItemDescription = ((Ion.Services.Web.OnVif.Common.ItemListDescriptionSimpleItemDescription[])(ShrinkArray(simpleItemDescription, simpleItemDescriptionCount, typeof(Ion.Services.Web.OnVif.Common.ItemListDescriptionSimpleItemDescription), true)));
                ret.@ElementItemDescription = ((Ion.Services.Web.OnVif.Common.ItemListDescriptionElementItemDescription[])(ShrinkArray(elementItemDescription, elementItemDescriptionCount, typeof(Ion.Services.Web.OnVif.Common.ItemListDescriptionElementItemDescription), true)));
                ret.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrs, attrsCount, typeof(System.Xml.XmlAttribute), true)));
                return ret;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations11 = 0;
            int readerCount11 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // There is no paramsRead guard here, so each matching element is appended. For
                    // example, three SimpleItemDescription children mixed with one
                    // ElementItemDescription give arrays of length 3 and 1, each kept in document
                    // order.
                    if (((object)(Reader.LocalName) == (object)(this.id11_SimpleItemDescription) && (object)(Reader.NamespaceURI) == (object)(this.id3_Item))) {
                        simpleItemDescription = ((Ion.Services.Web.OnVif.Common.ItemListDescriptionSimpleItemDescription[])(EnsureArrayIndex(simpleItemDescription, simpleItemDescriptionCount, typeof(Ion.Services.Web.OnVif.Common.ItemListDescriptionSimpleItemDescription))));
                        simpleItemDescription[simpleItemDescriptionCount++] = this.Read2_Item(false, true);
                    }
                    else if (((object)(Reader.LocalName) == (object)(this.id12_ElementItemDescription) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id3_Item))) {
                        elementItemDescription = ((Ion.Services.Web.OnVif.Common.ItemListDescriptionElementItemDescription[])(EnsureArrayIndex(elementItemDescription, elementItemDescriptionCount, typeof(Ion.Services.Web.OnVif.Common.ItemListDescriptionElementItemDescription))));
                        elementItemDescription[elementItemDescriptionCount++] = this.Read3_Item(false, true);
                    }
                    else if (!paramsRead[2] 
                                && ((object)(Reader.LocalName) == (object)(this.id8_Extension) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id3_Item))) {
                        // Only the first Extension is stored. A later one reaches UnknownNode.
                        ret.@Extension = this.Read4_ItemListDescriptionExtension(false, true);
                        paramsRead[2] = true;
                    }
                    else {
        UnknownNode((object)ret, @"http://www.onvif.org/ver10/schema:SimpleItemDescription, http://www.onvif.org/ver10/schema:ElementItemDescription, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
        UnknownNode((object)ret, @"http://www.onvif.org/ver10/schema:SimpleItemDescription, http://www.onvif.org/ver10/schema:ElementItemDescription, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations11, ref readerCount11);
            }
            // Each item array is null when no element of that kind appeared.
            ret.@SimpleItemDescription = ((Ion.Services.Web.OnVif.Common.ItemListDescriptionSimpleItemDescription[])(ShrinkArray(simpleItemDescription, simpleItemDescriptionCount, typeof(Ion.Services.Web.OnVif.Common.ItemListDescriptionSimpleItemDescription), true)));
            ret.@ElementItemDescription = ((Ion.Services.Web.OnVif.Common.ItemListDescriptionElementItemDescription[])(ShrinkArray(elementItemDescription, elementItemDescriptionCount, typeof(Ion.Services.Web.OnVif.Common.ItemListDescriptionElementItemDescription), true)));
            ret.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrs, attrsCount, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return ret;
        }
        
        /// <summary>
        /// Reads the Extension of an ItemListDescription, using the same scheme as Read6: child
        /// elements become XmlElement entries in Any, and extra attributes are reported but not
        /// kept.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ItemListDescriptionExtension Read4_ItemListDescriptionExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
            if (((object)(xsiType) == null) || (((object)(xsiType.Name) == (object)(this.id13_ItemListDescriptionExtension)) 
                        && ((object)(xsiType.Namespace) == (object)(this.id3_Item))))
            {
            }
            else
                    throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.ItemListDescriptionExtension ret = new Ion.Services.Web.OnVif.Common.ItemListDescriptionExtension();
            System.Xml.XmlElement[] anys = null;
            int anysCount = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)ret);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                ret.@Any = ((System.Xml.XmlElement[])(ShrinkArray(anys, anysCount, typeof(System.Xml.XmlElement), true)));
                return ret;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations20 = 0;
            int readerCount20 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    anys = ((System.Xml.XmlElement[])(EnsureArrayIndex(anys, anysCount, typeof(System.Xml.XmlElement))));
                    // The reader ends up past the captured element's end tag, so the loop
                    // continues with the next sibling.
                    anys[anysCount++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                UnknownNode((object)ret, @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations20, ref readerCount20);
            }
            ret.@Any = ((System.Xml.XmlElement[])(ShrinkArray(anys, anysCount, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return ret;
        }
        
        /// <summary>
        /// Builds an ElementItemDescription from its Name and Type attributes. The element is
        /// expected to have no content, and any child found is reported and skipped.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ItemListDescriptionElementItemDescription Read3_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
            if (((object)(xsiType) == null) || (((object)(xsiType.Name) == (object)(this.id2_Item)) 
                        && ((object)(xsiType.Namespace) == (object)(this.id3_Item))))
            {
            }
            else
                    throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.ItemListDescriptionElementItemDescription ret = new Ion.Services.Web.OnVif.Common.ItemListDescriptionElementItemDescription();
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                // Name is stored as the raw attribute text, and only its first occurrence is used.
                if (!paramsRead[0] && ((object)(Reader.LocalName) == (object)(this.id14_Name) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    ret.@Name = Reader.Value;
                    paramsRead[0] = true;
                }
                else if (!paramsRead[1] 
                            && ((object)(Reader.LocalName) == (object)(this.id15_Type) 
                            && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))
                {
                    // ToXmlQualifiedName resolves the prefix against the namespaces in scope. For
                    // example, a value of p:Foo gives the name Foo in whatever namespace p is
                    // bound to at this element.
                    ret.@Type = this.ToXmlQualifiedName(Reader.Value);
                    paramsRead[1] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    // Any other non-namespace attribute is reported through UnknownNode, and the
                    // object is still returned.
                    UnknownNode((object)ret, @":Name, :Type");
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return ret;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations19 = 0;
            int readerCount19 = ReaderCount;
            // Each node inside the element goes to UnknownNode until the end tag, so no content
            // reaches the result.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    UnknownNode((object)ret, @"");
                }
                else {
                UnknownNode((object)ret, @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations19, ref readerCount19);
            }
            ReadEndElement();
            return ret;
        }
        
        /// <summary>
        /// Builds a SimpleItemDescription in the same way as Read3_Item. Name is kept as raw text,
        /// Type is resolved to a qualified name, and any content is reported and discarded.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ItemListDescriptionSimpleItemDescription Read2_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
            if (((object)(xsiType) == null) || (((object)(xsiType.Name) == (object)(this.id2_Item)) 
                        && ((object)(xsiType.Namespace) == (object)(this.id3_Item))))
            {
            }
            else
                    throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.ItemListDescriptionSimpleItemDescription ret = new Ion.Services.Web.OnVif.Common.ItemListDescriptionSimpleItemDescription();
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!paramsRead[0] && ((object)(Reader.LocalName) == (object)(this.id14_Name) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    ret.@Name = Reader.Value;
                    paramsRead[0] = true;
                }
                else if (!paramsRead[1] 
                            && ((object)(Reader.LocalName) == (object)(this.id15_Type) 
                            && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))
                {
                    // Type is resolved with the namespace bindings in scope on this element, so a
                    // prefix declared only on a sibling is not visible here.
                    ret.@Type = this.ToXmlQualifiedName(Reader.Value);
                    paramsRead[1] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)ret, @":Name, :Type");
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return ret;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations19 = 0;
            int readerCount19 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    UnknownNode((object)ret, @"");
                }
                else {
                UnknownNode((object)ret, @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations19, ref readerCount19);
            }
            ReadEndElement();
            return ret;
        }

        /// <summary>
        /// Left empty because none of the Read methods register callbacks.
        /// </summary>
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Add returns the table's single shared instance of each string. That instance is what the
        /// reader also reports for matching names, which is what lets the reference comparisons in
        /// the Read methods work.
        /// </summary>
        protected override void InitIDs() {
            this.id7_Data = Reader.NameTable.Add(@"Data");
            this.id14_Name = Reader.NameTable.Add(@"Name");
            this.id10_ItemListDescription = Reader.NameTable.Add(@"ItemListDescription");
            this.id4_IsProperty = Reader.NameTable.Add(@"IsProperty");
            this.id12_ElementItemDescription = Reader.NameTable.Add(@"ElementItemDescription");
            this.id8_Extension = Reader.NameTable.Add(@"Extension");
            this.id9_MessageDescriptionExtension = Reader.NameTable.Add(@"MessageDescriptionExtension");
            this.id1_MessageDescription = Reader.NameTable.Add(@"MessageDescription");
            this.id2_Item = Reader.NameTable.Add(@"");
            this.id5_Source = Reader.NameTable.Add(@"Source");
            this.id13_ItemListDescriptionExtension = Reader.NameTable.Add(@"ItemListDescriptionExtension");
            this.id11_SimpleItemDescription = Reader.NameTable.Add(@"SimpleItemDescription");
            this.id6_Key = Reader.NameTable.Add(@"Key");
            this.id3_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            this.id15_Type = Reader.NameTable.Add(@"Type");
        }
    }
    
}

#pragma warning restore 1591
