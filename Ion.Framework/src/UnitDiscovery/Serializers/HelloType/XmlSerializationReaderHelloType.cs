/*
 * Reads an XML Hello message into an Ion.Framework.Data.HelloType object graph in one forward pass
 * over an XmlReader. Read8_Hello is the entry point: it checks the root element and hands off to
 * Read7_HelloType. Read7_HelloType fills the scalar fields itself and calls
 * Read5_EndpointReferenceType and Read6_ScopesType for nested elements.
 * Read5_EndpointReferenceType in turn calls Read2_AttributedURIType, Read3_ReferenceParametersType
 * and Read4_MetadataType. Names are matched by reference against strings that InitIDs stores in
 * the reader's NameTable, so InitIDs must have run on the same reader first. Attributes and
 * elements that the readers do not map are kept as raw XmlAttribute and XmlElement nodes in
 * AnyAttr and Any, except where a method hands them to UnknownNode.
 */
namespace Ion.Framework.UnitDiscovery.Serializers.HelloType
{
    using System.Xml.Serialization;
    using System.Xml;
    
    
    /// <summary>
    ///An XML serialization reader for HelloType (unit discovery)
    /// </summary>
    public class XmlSerializationReaderHelloType : System.Xml.Serialization.XmlSerializationReader
    {
        /// <summary>
        ///A private string variable
        /// </summary>
        private string id10_ScopesType;

        /// <summary>
        ///A private string variable
        /// </summary>
        private string id3_HelloType;

        /// <summary>
        ///A private string variable
        /// </summary>
        private string id5_Item;

        /// <summary>
        ///A private string variable
        /// </summary>
        private string id7_Scopes;

        /// <summary>
        ///A private string variable
        /// </summary>
        private string id14_Address;

        /// <summary>
        ///A private string variable
        /// </summary>
        private string id1_Hello;

        /// <summary>
        ///A private string variable
        /// </summary>
        private string id8_XAddrs;

        /// <summary>
        ///A private string variable
        /// </summary>
        private string id19_AttributedURIType;

        /// <summary>
        ///A private string variable
        /// </summary>
        private string id6_Types;

        /// <summary>
        ///A private string variable
        /// </summary>
        private string id12_Item;

        /// <summary>
        ///A private string variable
        /// </summary>
        private string id15_ReferenceParameters;

        /// <summary>
        ///A private string variable
        /// </summary>
        private string id17_MetadataType;

        /// <summary>
        ///A private string variable
        /// </summary>
        private string id18_ReferenceParametersType;

        /// <summary>
        ///A private string variable
        /// </summary>
        private string id11_MatchBy;

        /// <summary>
        ///A private string variable
        /// </summary>
        private string id16_Metadata;

        /// <summary>
        ///A private string variable
        /// </summary>
        private string id4_EndpointReference;

        /// <summary>
        ///A private string variable
        /// </summary>
        private string id9_MetadataVersion;

        /// <summary>
        ///A private string variable
        /// </summary>
        private string id2_Item;

        /// <summary>
        ///A private string variable
        /// </summary>
        private string id13_EndpointReferenceType;

        /// <summary>
        ///A public method
        /// </summary>
        /// <returns></returns>
        public object Read8_Hello()
        {
            // Stays null unless the root is a Hello element in the discovery namespace, so a
            // caller can get null back instead of an exception when the input does not start with
            // an element.
            object o = null;
            // Skips leading whitespace, comments, processing instructions and the XML declaration,
            // so the test below sees the first real node.
            Reader.MoveToContent();
            // Only an element can be a Hello root; any other node kind goes to the else branch.
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
            {
                // Reference equality is enough because the reader returns atomized strings from
                // its NameTable, the same instances InitIDs stored. A Hello element in any other
                // namespace fails this test even though its local name matches.
                if (((object)(Reader.LocalName) == (object)this.id1_Hello) && ((object)(Reader.NamespaceURI) == (object)this.id2_Item))
                {
                    // Both flags are false, so no xsi:nil or xsi:type handling is done for the
                    // root element.
                    o = this.Read7_HelloType(false, false);
                }
                else
                {
                    // A root element with another name or namespace is rejected with an exception
                    // rather than skipped.
                    throw this.CreateUnknownNodeException();
                }
            }
            else
            {
                // Non-element content at the root goes to UnknownNode with the expected qualified
                // name, and o is returned as null.
                this.UnknownNode(null, "http://schemas.xmlsoap.org/ws/2005/04/discovery:Hello");
            }
            return ((object)(o));
        }

        /// <summary>
        ///A private method
        /// </summary>
        /// <param name="isNullable"></param>
        /// <param name="checkType"></param>
        /// <returns></returns>
        private Ion.Framework.Data.HelloType Read7_HelloType(bool isNullable, bool checkType)
        {
            // xsiType is fetched only when checkType is true. Every caller in this class passes
            // false for both flags, so in practice the nil and type checks below are skipped.
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
            {
                // ReadNull checks the current element for xsi:nil. When it is set, the method
                // returns null below without building an object.
                isNull = base.ReadNull();
            }
            if (checkType)
            {
                if (!((object)(xsiType) == null))
                {
                    // An xsi:type naming anything other than HelloType in the discovery namespace
                    // is rejected. A missing xsi:type is accepted.
                    if (((object)(xsiType.Name) != (object)this.id3_HelloType) || ((object)(xsiType.Namespace) != (object)this.id2_Item))
                    {
                        throw this.CreateUnknownTypeException(xsiType);
                    }
                }
            }
            if (isNull)
            {
                return null;
            }
            // a_0_0 with count n_0_0 buffers unmapped child elements for Any. a_2_0 with count
            // n_2_0 buffers unmapped attributes for AnyAttr. Each pair is an array plus the number
            // of slots used.
            Ion.Framework.Data.HelloType o = new Ion.Framework.Data.HelloType();
            System.Xml.XmlElement[] a_0_0 = null;
            int n_0_0 = 0;
            System.Xml.XmlAttribute[] a_2_0 = null;
            int n_2_0 = 0;
            // One flag per known child. Once the first occurrence of EndpointReference, Types,
            // Scopes, XAddrs or MetadataVersion is taken, a repeat of it fails its branch and is
            // stored in Any instead of overwriting the property.
            bool[] paramsRead = new bool[7];
            // Walks every attribute of the Hello element. Namespace declarations are skipped and
            // every other attribute is copied into the AnyAttr buffer.
            while (Reader.MoveToNextAttribute())
            {
                if (!this.IsXmlnsAttribute(Reader.Name))
                {
                    // Document.ReadNode builds an XmlAttribute from the attribute the reader is
                    // on, so the reader must still be positioned on that attribute here.
                    System.Xml.XmlAttribute anyAttribute = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(anyAttribute);
                    // EnsureArrayIndex returns an array with room at index n_2_0, growing the
                    // buffer when it is full. Its result must be reassigned before writing into
                    // it.
                    a_2_0 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_2_0, n_2_0, typeof(System.Xml.XmlAttribute))));
                    a_2_0[n_2_0++] = anyAttribute;
                }
            }
            // ShrinkArray trims a buffer to its used length. With the last argument true, an
            // unused buffer yields null, so a Hello with no extra attributes leaves AnyAttr null
            // rather than an empty array. Any is still empty here; the assignment after the child
            // loop is the one that carries collected elements.
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_0_0, n_0_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_2_0, n_2_0, typeof(System.Xml.XmlAttribute), true)));
            // Returns from the attribute list to the element node, which IsEmptyElement and
            // ReadStartElement need.
            Reader.MoveToElement();
            // A self-closing Hello has no children. Skip consumes it, and only the attribute
            // collection can be non-null in the result.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_2_0, n_2_0, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_0_0, n_0_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            // Consumes the start tag, and MoveToContent then advances to the first child element
            // or to the end tag.
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            // whileIterations0 and readerCount0 feed CheckReaderCount at the end of each pass,
            // which tracks whether the reader moved forward so the loop cannot stall on one node.
            int readerCount0 = base.ReaderCount;
            // Stops at the Hello end tag, or at NodeType None when the input has run out.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) && (Reader.NodeType != System.Xml.XmlNodeType.None)))
            {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
                {
                    // EndpointReference is matched in the addressing namespace (id5_Item), while
                    // the other known children use the discovery namespace (id2_Item). The right
                    // local name in the wrong namespace lands in Any.
                    if (!paramsRead[0] && ((object)(Reader.LocalName) == (object)this.id4_EndpointReference) && ((object)(Reader.NamespaceURI) == (object)this.id5_Item))
                    {
                        // The helper reads the whole EndpointReference element, including its end
                        // tag, and leaves the reader after it.
                        o.EndpointReference = this.Read5_EndpointReferenceType(false, false);
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)(Reader.LocalName) == (object)this.id6_Types) && ((object)(Reader.NamespaceURI) == (object)this.id2_Item))
                    {
                        // ReadElementString returns the element's text and moves past its end tag.
                        // The Types list is stored as raw text without splitting, and child
                        // elements inside Types make ReadElementString throw.
                        o.Types = Reader.ReadElementString();
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)(Reader.LocalName) == (object)this.id7_Scopes) && ((object)(Reader.NamespaceURI) == (object)this.id2_Item))
                    {
                        o.Scopes = this.Read6_ScopesType(false, false);
                        paramsRead[2] = true;
                    }
                    else if (!paramsRead[3] && ((object)(Reader.LocalName) == (object)this.id8_XAddrs) && ((object)(Reader.NamespaceURI) == (object)this.id2_Item))
                    {
                        // XAddrs is stored as one raw string, like Types.
                        o.XAddrs = Reader.ReadElementString();
                        paramsRead[3] = true;
                    }
                    else if (!paramsRead[4] && ((object)(Reader.LocalName) == (object)this.id9_MetadataVersion) && ((object)(Reader.NamespaceURI) == (object)this.id2_Item))
                    {
                        // XmlConvert.ToUInt32 accepts only an unsigned 32-bit value. For example,
                        // "5" gives 5, while "-1", "abc" or "4294967296" throw, which ends the
                        // whole read with an exception.
                        o.MetadataVersion = System.Xml.XmlConvert.ToUInt32(Reader.ReadElementString());
                        paramsRead[4] = true;
                    }
                    else
                    {
                        // Every other element, whether unknown or a second copy of a known one, is
                        // read whole as an XmlElement and appended, so extension content survives
                        // in Any in document order.
                        a_0_0 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_0_0, n_0_0, typeof(System.Xml.XmlElement))));
                        a_0_0[n_0_0++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                    }
                }
                else
                {
                    // Non-element nodes directly inside Hello, such as stray text, are passed to
                    // UnknownNode with the list of expected qualified names. UnknownNode consumes
                    // the node, so the loop moves on.
                    UnknownNode(o, "http://schemas.xmlsoap.org/ws/2004/08/addressing:EndpointReference, http://schemas.xmlsoap.org/ws/2005/04/discovery:Types, http://schemas.xmlsoap.org/ws/2005/04/discovery:Scopes, http://schemas.xmlsoap.org/ws/2005/04/discovery:XAddrs, http://schemas.xmlsoap.org/ws/2005/04/discovery:MetadataVersion");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Only here are both collections complete, so these assignments replace the earlier
            // ones.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_2_0, n_2_0, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_0_0, n_0_0, typeof(System.Xml.XmlElement), true)));
            // Consumes the Hello end tag so the caller continues after the element.
            ReadEndElement();
            return o;
        }

        /// <summary>
        ///A private method
        /// </summary>
        /// <param name="isNullable"></param>
        /// <param name="checkType"></param>
        /// <returns></returns>
        private Ion.Framework.Data.ScopesType Read6_ScopesType(bool isNullable, bool checkType)
        {
            // Same nil and type prologue as Read7_HelloType, checking against ScopesType in the
            // discovery namespace. The caller passes false for both flags.
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
            {
                isNull = base.ReadNull();
            }
            if (checkType)
            {
                if (!((object)(xsiType) == null))
                {
                    if (((object)(xsiType.Name) != (object)this.id10_ScopesType) || ((object)(xsiType.Namespace) != (object)this.id2_Item))
                    {
                        throw this.CreateUnknownTypeException(xsiType);
                    }
                }
            }
            if (isNull)
            {
                return null;
            }
            // a_3_0 with count n_3_0 buffers the text segments that become Text, and a_2_0 with
            // count n_2_0 buffers extra attributes.
            Ion.Framework.Data.ScopesType o = new Ion.Framework.Data.ScopesType();
            System.Xml.XmlAttribute[] a_2_0 = null;
            int n_2_0 = 0;
            string[] a_3_0 = null;
            int n_3_0 = 0;
            // paramsRead[0] lets MatchBy be taken once.
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute())
            {
                // MatchBy must match both local name and the namespace held in id12_Item. An
                // attribute with that local name in another namespace falls through and is stored
                // in AnyAttr.
                if (!paramsRead[0] && ((object)(Reader.LocalName) == (object)this.id11_MatchBy) && ((object)(Reader.NamespaceURI) == (object)this.id12_Item))
                {
                    // CollapseWhitespace trims the value and turns each inner run of whitespace
                    // into one space. For example, " a   b " becomes "a b".
                    o.MatchBy = CollapseWhitespace(Reader.Value);
                    paramsRead[0] = true;
                }
                else if (!this.IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute anyAttribute = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(anyAttribute);
                    a_2_0 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_2_0, n_2_0, typeof(System.Xml.XmlAttribute))));
                    a_2_0[n_2_0++] = anyAttribute;
                }
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_2_0, n_2_0, typeof(System.Xml.XmlAttribute), true)));
            o.Text = ((string[])(this.ShrinkArray(a_3_0, n_3_0, typeof(string), true)));
            Reader.MoveToElement();
            // An empty Scopes element leaves Text null, because no segment was buffered and
            // ShrinkArray is called with nullable true.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_2_0, n_2_0, typeof(System.Xml.XmlAttribute), true)));
                o.Text = ((string[])(this.ShrinkArray(a_3_0, n_3_0, typeof(string), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) && (Reader.NodeType != System.Xml.XmlNodeType.None)))
            {
                // Scopes holds text only. Child elements go to UnknownNode, which consumes them,
                // so they do not appear in the result.
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
                {
                    UnknownNode(o, "");
                }
                else if (((Reader.NodeType == System.Xml.XmlNodeType.Text) || (Reader.NodeType == System.Xml.XmlNodeType.CDATA) || (Reader.NodeType == System.Xml.XmlNodeType.Whitespace) || (Reader.NodeType == System.Xml.XmlNodeType.SignificantWhitespace)))
                {
                    // Each text run becomes its own entry. "a b" yields one entry, while "a<x/>b"
                    // yields two, "a" and "b", because the element between them is consumed
                    // separately.
                    a_3_0 = ((string[])(this.EnsureArrayIndex(a_3_0, n_3_0, typeof(string))));
                    // A space-separated list of scopes stays together in one entry, with its
                    // whitespace normalised as for MatchBy.
                    a_3_0[n_3_0++] = CollapseWhitespace(Reader.ReadString());
                }
                else
                {
                    // Any remaining node kinds are also consumed by UnknownNode.
                    UnknownNode(o, "");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_2_0, n_2_0, typeof(System.Xml.XmlAttribute), true)));
            // Final Text array: null when no text was read, otherwise exactly n_3_0 entries.
            o.Text = ((string[])(this.ShrinkArray(a_3_0, n_3_0, typeof(string), true)));
            ReadEndElement();
            return o;
        }

        /// <summary>
        ///A private method
        /// </summary>
        /// <param name="isNullable"></param>
        /// <param name="checkType"></param>
        /// <returns></returns>
        private Ion.Framework.Data.EndpointReferenceType Read5_EndpointReferenceType(bool isNullable, bool checkType)
        {
            // Same prologue as the other readers, checking against EndpointReferenceType in the
            // addressing namespace. Read7_HelloType passes false for both flags.
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
            {
                isNull = base.ReadNull();
            }
            if (checkType)
            {
                if (!((object)(xsiType) == null))
                {
                    if (((object)(xsiType.Name) != (object)this.id13_EndpointReferenceType) || ((object)(xsiType.Namespace) != (object)this.id5_Item))
                    {
                        throw this.CreateUnknownTypeException(xsiType);
                    }
                }
            }
            if (isNull)
            {
                return null;
            }
            Ion.Framework.Data.EndpointReferenceType o = new Ion.Framework.Data.EndpointReferenceType();
            System.Xml.XmlElement[] a_0_0 = null;
            int n_0_0 = 0;
            System.Xml.XmlAttribute[] a_2_0 = null;
            int n_2_0 = 0;
            // The first three flags guard Address, ReferenceParameters and Metadata, so each of
            // them is taken once.
            bool[] paramsRead = new bool[5];
            // Attributes are handled as for Hello: everything except namespace declarations is
            // stored in AnyAttr.
            while (Reader.MoveToNextAttribute())
            {
                if (!this.IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute anyAttribute = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(anyAttribute);
                    a_2_0 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_2_0, n_2_0, typeof(System.Xml.XmlAttribute))));
                    a_2_0[n_2_0++] = anyAttribute;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_0_0, n_0_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_2_0, n_2_0, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // An empty EndpointReference returns with Address, ReferenceParameters and Metadata
            // unassigned.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_2_0, n_2_0, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_0_0, n_0_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) && (Reader.NodeType != System.Xml.XmlNodeType.None)))
            {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
                {
                    // All three known children are matched in the addressing namespace (id5_Item).
                    if (!paramsRead[0] && ((object)(Reader.LocalName) == (object)this.id14_Address) && ((object)(Reader.NamespaceURI) == (object)this.id5_Item))
                    {
                        // Only the first Address fills the property. Later ones fail the
                        // paramsRead test and are stored in Any.
                        o.Address = this.Read2_AttributedURIType(false, false);
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)(Reader.LocalName) == (object)this.id15_ReferenceParameters) && ((object)(Reader.NamespaceURI) == (object)this.id5_Item))
                    {
                        o.ReferenceParameters = this.Read3_ReferenceParametersType(false, false);
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)(Reader.LocalName) == (object)this.id16_Metadata) && ((object)(Reader.NamespaceURI) == (object)this.id5_Item))
                    {
                        o.Metadata = this.Read4_MetadataType(false, false);
                        paramsRead[2] = true;
                    }
                    else
                    {
                        // Unknown or repeated children are kept raw in Any, as in Read7_HelloType.
                        a_0_0 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_0_0, n_0_0, typeof(System.Xml.XmlElement))));
                        a_0_0[n_0_0++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                    }
                }
                else
                {
                    // Non-element nodes are reported to UnknownNode with the names this element
                    // expects.
                    UnknownNode(o, "http://schemas.xmlsoap.org/ws/2004/08/addressing:Address, http://schemas.xmlsoap.org/ws/2004/08/addressing:ReferenceParameters, http://schemas.xmlsoap.org/ws/2004/08/addressing:Metadata");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_2_0, n_2_0, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_0_0, n_0_0, typeof(System.Xml.XmlElement), true)));
            // Consumes the EndpointReference end tag, which is what lets Read7_HelloType continue
            // with the next sibling.
            ReadEndElement();
            return o;
        }

        /// <summary>
        ///A private method
        /// </summary>
        /// <param name="isNullable"></param>
        /// <param name="checkType"></param>
        /// <returns></returns>
        private Ion.Framework.Data.MetadataType Read4_MetadataType(bool isNullable, bool checkType)
        {
            // Prologue as above, checking against MetadataType in the addressing namespace.
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
            {
                isNull = base.ReadNull();
            }
            if (checkType)
            {
                if (!((object)(xsiType) == null))
                {
                    if (((object)(xsiType.Name) != (object)this.id17_MetadataType) || ((object)(xsiType.Namespace) != (object)this.id5_Item))
                    {
                        throw this.CreateUnknownTypeException(xsiType);
                    }
                }
            }
            if (isNull)
            {
                return null;
            }
            Ion.Framework.Data.MetadataType o = new Ion.Framework.Data.MetadataType();
            System.Xml.XmlElement[] a_0_0 = null;
            int n_0_0 = 0;
            System.Xml.XmlAttribute[] a_2_0 = null;
            int n_2_0 = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute())
            {
                if (!this.IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute anyAttribute = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(anyAttribute);
                    a_2_0 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_2_0, n_2_0, typeof(System.Xml.XmlAttribute))));
                    a_2_0[n_2_0++] = anyAttribute;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_0_0, n_0_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_2_0, n_2_0, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_2_0, n_2_0, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_0_0, n_0_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = base.ReaderCount;
            // Metadata has no named children, so every child element, whatever its name or
            // namespace, is kept as a raw XmlElement in Any.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) && (Reader.NodeType != System.Xml.XmlNodeType.None)))
            {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
                {
                    a_0_0 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_0_0, n_0_0, typeof(System.Xml.XmlElement))));
                    a_0_0[n_0_0++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else
                {
                    // Text and other non-element nodes inside Metadata are consumed by UnknownNode
                    // and dropped.
                    UnknownNode(o, "");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_2_0, n_2_0, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_0_0, n_0_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }

        /// <summary>
        ///A private method
        /// </summary>
        /// <param name="isNullable"></param>
        /// <param name="checkType"></param>
        /// <returns></returns>
        private Ion.Framework.Data.ReferenceParametersType Read3_ReferenceParametersType(bool isNullable, bool checkType)
        {
            // Prologue as above, checking against ReferenceParametersType in the addressing
            // namespace.
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
            {
                isNull = base.ReadNull();
            }
            if (checkType)
            {
                if (!((object)(xsiType) == null))
                {
                    if (((object)(xsiType.Name) != (object)this.id18_ReferenceParametersType) || ((object)(xsiType.Namespace) != (object)this.id5_Item))
                    {
                        throw this.CreateUnknownTypeException(xsiType);
                    }
                }
            }
            if (isNull)
            {
                return null;
            }
            Ion.Framework.Data.ReferenceParametersType o = new Ion.Framework.Data.ReferenceParametersType();
            System.Xml.XmlElement[] a_0_0 = null;
            int n_0_0 = 0;
            System.Xml.XmlAttribute[] a_2_0 = null;
            int n_2_0 = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute())
            {
                if (!this.IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute anyAttribute = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(anyAttribute);
                    a_2_0 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_2_0, n_2_0, typeof(System.Xml.XmlAttribute))));
                    a_2_0[n_2_0++] = anyAttribute;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_0_0, n_0_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_2_0, n_2_0, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_2_0, n_2_0, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_0_0, n_0_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations4 = 0;
            int readerCount4 = base.ReaderCount;
            // As with Metadata, every child element is kept raw in Any in document order, and
            // non-element nodes are dropped through UnknownNode.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) && (Reader.NodeType != System.Xml.XmlNodeType.None)))
            {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
                {
                    a_0_0 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_0_0, n_0_0, typeof(System.Xml.XmlElement))));
                    a_0_0[n_0_0++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else
                {
                    UnknownNode(o, "");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_2_0, n_2_0, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_0_0, n_0_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }

        /// <summary>
        ///A private method
        /// </summary>
        /// <param name="isNullable"></param>
        /// <param name="checkType"></param>
        /// <returns></returns>
        private Ion.Framework.Data.AttributedURIType Read2_AttributedURIType(bool isNullable, bool checkType)
        {
            // Prologue as above. The xsi:type must equal the atomized name stored in
            // id19_AttributedURIType, spelled as InitIDs adds it.
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
            {
                isNull = base.ReadNull();
            }
            if (checkType)
            {
                if (!((object)(xsiType) == null))
                {
                    if (((object)(xsiType.Name) != (object)this.id19_AttributedURIType) || ((object)(xsiType.Namespace) != (object)this.id5_Item))
                    {
                        throw this.CreateUnknownTypeException(xsiType);
                    }
                }
            }
            if (isNull)
            {
                return null;
            }
            // Only attributes and text are read here; there is no Any collection for child
            // elements.
            Ion.Framework.Data.AttributedURIType o = new Ion.Framework.Data.AttributedURIType();
            System.Xml.XmlAttribute[] a_2_0 = null;
            int n_2_0 = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute())
            {
                if (!this.IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute anyAttribute = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(anyAttribute);
                    a_2_0 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_2_0, n_2_0, typeof(System.Xml.XmlAttribute))));
                    a_2_0[n_2_0++] = anyAttribute;
                }
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_2_0, n_2_0, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // An empty Address element returns without Value ever being assigned.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_2_0, n_2_0, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations5 = 0;
            int readerCount5 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) && (Reader.NodeType != System.Xml.XmlNodeType.None)))
            {
                string tmp12 = null;
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
                {
                    // Child elements are consumed by UnknownNode and add nothing to Value.
                    UnknownNode(o, "");
                }
                else if (((Reader.NodeType == System.Xml.XmlNodeType.Text) || (Reader.NodeType == System.Xml.XmlNodeType.CDATA) || (Reader.NodeType == System.Xml.XmlNodeType.Whitespace) || (Reader.NodeType == System.Xml.XmlNodeType.SignificantWhitespace)))
                {
                    // ReadContentAsString joins adjacent text, CDATA and whitespace and stops at
                    // the next element or end tag. Value is overwritten on each pass, so "a<x/>b"
                    // leaves Value as "b".
                    tmp12 = Reader.ReadContentAsString();
                    o.Value = tmp12;
                }
                else
                {
                    UnknownNode(o, "");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations5, ref readerCount5);
            }
            // Unlike the other readers, only AnyAttr needs finalising, because text goes straight
            // into Value.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_2_0, n_2_0, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }

        /// <summary>
        ///A protected method
        /// </summary>
        protected override void InitCallbacks()
        {
        }

        /// <summary>
        ///A protected method
        /// </summary>
        protected override void InitIDs()
        {
            // NameTable.Add returns the single shared instance for each string, and the Read
            // methods rely on that to compare LocalName, NamespaceURI and xsi:type names with
            // reference equality. The IDs must come from the same reader that is later read, or
            // every comparison fails and known elements fall into Any or throw.
            this.id10_ScopesType = Reader.NameTable.Add("ScopesType");
            this.id3_HelloType = Reader.NameTable.Add("HelloType");
            // id5_Item holds the addressing namespace, used by EndpointReference and its children.
            this.id5_Item = Reader.NameTable.Add("http://schemas.xmlsoap.org/ws/2004/08/addressing");
            this.id7_Scopes = Reader.NameTable.Add("Scopes");
            this.id14_Address = Reader.NameTable.Add("Address");
            this.id1_Hello = Reader.NameTable.Add("Hello");
            this.id8_XAddrs = Reader.NameTable.Add("XAddrs");
            // Comparison is by reference to this atomized string, so an xsi:type on Address must
            // use exactly this casing.
            this.id19_AttributedURIType = Reader.NameTable.Add("AttributedUriType");
            this.id6_Types = Reader.NameTable.Add("Types");
            this.id12_Item = Reader.NameTable.Add("");
            this.id15_ReferenceParameters = Reader.NameTable.Add("ReferenceParameters");
            this.id17_MetadataType = Reader.NameTable.Add("MetadataType");
            this.id18_ReferenceParametersType = Reader.NameTable.Add("ReferenceParametersType");
            this.id11_MatchBy = Reader.NameTable.Add("MatchBy");
            this.id16_Metadata = Reader.NameTable.Add("Metadata");
            this.id4_EndpointReference = Reader.NameTable.Add("EndpointReference");
            this.id9_MetadataVersion = Reader.NameTable.Add("MetadataVersion");
            // id2_Item holds the discovery namespace, used by Hello, Types, Scopes, XAddrs and
            // MetadataVersion.
            this.id2_Item = Reader.NameTable.Add("http://schemas.xmlsoap.org/ws/2005/04/discovery");
            this.id13_EndpointReferenceType = Reader.NameTable.Add("EndpointReferenceType");
        }
    }
}
