/*
 * Maps EndpointReferenceType objects to and from XML rooted at a ConsumerReference element. The
 * writer walks the object and emits elements, and the reader walks an XmlReader and rebuilds the
 * object. Both sides descend the same tree, from the root through Write5/Read5 into Address,
 * ReferenceParameters and Metadata, and each level keeps extra attributes in AnyAttr.
 * ReferenceParameters, Metadata and the reference itself also keep extra elements as raw
 * XmlElement arrays in Any, which the writer emits again. On the reader side, names are matched by
 * reference, so InitIDs must have filled the id fields from the reader's own NameTable before
 * Read6_ConsumerReference runs.
 */
namespace Ion.Framework.UnitDiscovery.Serializers.EndpointReferenceType {
    

    /// <summary>
    /// Writes an EndpointReferenceType as XML. Write6_ConsumerReference is the entry point, and
    /// each private Write method emits one complete element, from start tag to end tag, with its
    /// content.
    /// </summary>
    public class XmlSerializationWriterEndpointReferenceType : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// Starts the document and writes the whole reference under a ConsumerReference element. A
        /// null argument still produces output: an empty ConsumerReference tag. The reader turns
        /// that tag back into an EndpointReferenceType whose properties are all null, not into
        /// null.
        /// </summary>
        public void Write6_ConsumerReference(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteEmptyTag("ConsumerReference", "http://docs.oasis-open.org/wsn/b-2");
                return;
            }
            this.TopLevelElement();
            // The cast throws if o is some other type. Passing needType false means a subclass of
            // EndpointReferenceType is rejected in Write5 instead of being tagged with xsi:type.
            this.Write5_EndpointReferenceType("ConsumerReference", "http://docs.oasis-open.org/wsn/b-2", ((Ion.Framework.Data.EndpointReferenceType)(o)), false, false);
        }
        
        /// <summary>
        /// Emits one endpoint reference: the start tag with its extra attributes, then Address,
        /// ReferenceParameters and Metadata in that fixed order, then each element from Any, then
        /// the end tag. Read5 accepts the three known children in any order, but this method writes
        /// them only in this order.
        /// </summary>
        private void Write5_EndpointReferenceType(string n, string ns, Ion.Framework.Data.EndpointReferenceType o, bool isNullable, bool needType) {
            // A null object writes nothing unless isNullable asks for an xsi:nil tag. Every call
            // in this class passes false, so a null child is simply left out.
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // With needType false only the exact class is accepted; an instance of a derived class
            // raises an exception here rather than being written with an xsi:type.
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Framework.Data.EndpointReferenceType)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("EndpointReferenceType", "http://schemas.xmlsoap.org/ws/2004/08/addressing");
            }
            // Extra attributes must be written while the start tag is still open, so they go out
            // before any child element.
            System.Xml.XmlAttribute[] a_0_0 = o.AnyAttr;
            if ((a_0_0 != null)) {
                int n4_4 = 0;
                while ((n4_4 < a_0_0.Length)) {
                    System.Xml.XmlAttribute child = a_0_0[n4_4];
                    this.WriteXmlAttribute(child, o);
                    n4_4 = (n4_4 + 1);
                }
            }
            // Each child writer gets isNullable false, so a null Address, ReferenceParameters or
            // Metadata produces no element. Read5 then leaves that property null, so null reads
            // back as null.
            this.Write2_AttributedURIType("Address", "http://schemas.xmlsoap.org/ws/2004/08/addressing", o.Address, false, false);
            this.Write3_ReferenceParametersType("ReferenceParameters", "http://schemas.xmlsoap.org/ws/2004/08/addressing", o.ReferenceParameters, false, false);
            this.Write4_MetadataType("Metadata", "http://schemas.xmlsoap.org/ws/2004/08/addressing", o.Metadata, false, false);
            // Open-content elements are written after the known children, in array order. The
            // empty name passed to WriteElementLiteral skips any name check, so each node is
            // written with its own name and namespace.
            System.Xml.XmlElement[] a_9_0 = o.Any;
            if ((a_9_0 != null)) {
                int n9_1 = 0;
                while ((n9_1 < a_9_0.Length)) {
                    this.WriteElementLiteral(a_9_0[n9_1], "", null, false, true);
                    n9_1 = (n9_1 + 1);
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes a Metadata element whose content is entirely open: its extra attributes followed
        /// by each element in Any, with no fixed children.
        /// </summary>
        private void Write4_MetadataType(string n, string ns, Ion.Framework.Data.MetadataType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Framework.Data.MetadataType)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("MetadataType", "http://schemas.xmlsoap.org/ws/2004/08/addressing");
            }
            System.Xml.XmlAttribute[] a_0_0 = o.AnyAttr;
            if ((a_0_0 != null)) {
                int n4_4 = 0;
                while ((n4_4 < a_0_0.Length)) {
                    System.Xml.XmlAttribute child = a_0_0[n4_4];
                    this.WriteXmlAttribute(child, o);
                    n4_4 = (n4_4 + 1);
                }
            }
            System.Xml.XmlElement[] a_2_0 = o.Any;
            if ((a_2_0 != null)) {
                int n2_1 = 0;
                while ((n2_1 < a_2_0.Length)) {
                    this.WriteElementLiteral(a_2_0[n2_1], "", null, false, true);
                    n2_1 = (n2_1 + 1);
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Same shape as Write4_MetadataType. ReferenceParameters has no fixed children, so its
        /// content is only the AnyAttr attributes and the Any elements, in array order.
        /// </summary>
        private void Write3_ReferenceParametersType(string n, string ns, Ion.Framework.Data.ReferenceParametersType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Framework.Data.ReferenceParametersType)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("ReferenceParametersType", "http://schemas.xmlsoap.org/ws/2004/08/addressing");
            }
            System.Xml.XmlAttribute[] a_0_0 = o.AnyAttr;
            if ((a_0_0 != null)) {
                int n4_4 = 0;
                while ((n4_4 < a_0_0.Length)) {
                    System.Xml.XmlAttribute child = a_0_0[n4_4];
                    this.WriteXmlAttribute(child, o);
                    n4_4 = (n4_4 + 1);
                }
            }
            System.Xml.XmlElement[] a_2_0 = o.Any;
            if ((a_2_0 != null)) {
                int n2_1 = 0;
                while ((n2_1 < a_2_0.Length)) {
                    this.WriteElementLiteral(a_2_0[n2_1], "", null, false, true);
                    n2_1 = (n2_1 + 1);
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes Address as a simple-content element: extra attributes, then Value as text. A null
        /// Value leaves the element empty, which Read2_AttributedURIType reads back as a null
        /// Value.
        /// </summary>
        private void Write2_AttributedURIType(string n, string ns, Ion.Framework.Data.AttributedURIType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Framework.Data.AttributedURIType)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                // The type name here is spelled AttributedUriType, differing in case from the
                // class name; id10_AttributedURIType on the reader side holds the same spelling.
                this.WriteXsiType("AttributedUriType", "http://schemas.xmlsoap.org/ws/2004/08/addressing");
            }
            System.Xml.XmlAttribute[] a_1_0 = o.AnyAttr;
            if ((a_1_0 != null)) {
                int n5_3 = 0;
                while ((n5_3 < a_1_0.Length)) {
                    System.Xml.XmlAttribute child = a_1_0[n5_3];
                    this.WriteXmlAttribute(child, o);
                    n5_3 = (n5_3 + 1);
                }
            }
            if ((o.Value != null)) {
                this.WriteValue(o.Value);
            }
            this.WriteEndElement(o);
        }
        
        protected override void InitCallbacks() {
        }
    }
    
    /// <summary>
    /// Rebuilds an EndpointReferenceType from XML, with Read6_ConsumerReference as the entry point.
    /// Each private Read method consumes one element from its start tag through its end tag, using
    /// Skip or ReadEndElement, and leaves the reader on the node after it.
    /// </summary>
    public class XmlSerializationReaderEndpointReferenceType : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Each id field holds a string that InitIDs has added to the reader's NameTable. Element
        /// names, namespaces and xsi:type names are compared against them with reference equality.
        /// id4_Item holds the addressing namespace of the child elements, and id2_Item holds the
        /// namespace of the ConsumerReference root.
        /// </summary>
        private string id8_MetadataType;
        
        private string id4_Item;
        
        private string id9_ReferenceParametersType;
        
        private string id3_EndpointReferenceType;
        
        private string id5_Address;
        
        private string id7_Metadata;
        
        private string id10_AttributedURIType;
        
        private string id2_Item;
        
        private string id1_ConsumerReference;
        
        private string id6_ReferenceParameters;
        
        /// <summary>
        /// Expects the first content node to be a ConsumerReference element in the id2_Item
        /// namespace; an element with any other name or namespace throws. If that node is not an
        /// element at all, UnknownNode handles it and the method returns null.
        /// </summary>
        public object Read6_ConsumerReference() {
            object o = null;
            // MoveToContent skips the XML declaration, comments, processing instructions and
            // whitespace, so the check below sees the root element.
            this.Reader.MoveToContent();
            if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((object)(this.Reader.LocalName) == (object)(this.id1_ConsumerReference) 
                            && (object)(this.Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    // With both flags false, the root's xsi:nil and xsi:type are neither honoured
                    // nor checked; like any attribute that is not a namespace declaration, they
                    // end up in AnyAttr.
                    o = this.Read5_EndpointReferenceType(false, false);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                this.UnknownNode(null, "http://docs.oasis-open.org/wsn/b-2:ConsumerReference");
            }
            return o;
        }
        
        /// <summary>
        /// Reads an endpoint reference in three phases. The start tag's attributes go into AnyAttr.
        /// Child elements are then routed to the Address, ReferenceParameters and Metadata readers
        /// or into Any. Finally the end tag is consumed.
        /// </summary>
        private Ion.Framework.Data.EndpointReferenceType Read5_EndpointReferenceType(bool isNullable, bool checkType) {
            // The xsi:type lookup and the nil check run only when the caller asks for them. A
            // missing xsi:type passes the check; one naming another type or namespace throws.
            System.Xml.XmlQualifiedName xsiType = ((checkType == true) 
                        ? this.GetXsiType() : null);
            bool isNull = false;
            if ((isNullable == true)) {
                isNull = this.ReadNull();
            }
            if (((checkType == true) 
                        && (xsiType != null) 
                        && (((object)(xsiType.Name) != (object)(this.id3_EndpointReferenceType)) 
                        || ((object)(xsiType.Namespace) != (object)(this.id4_Item))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Framework.Data.EndpointReferenceType o;
            o = new Ion.Framework.Data.EndpointReferenceType();
            System.Xml.XmlElement[] a_0_0 = null;
            int n0_0 = 0;
            System.Xml.XmlAttribute[] a_2_0 = null;
            int n2_0 = 0;
            // paramsRead[0], [1] and [2] record whether Address, ReferenceParameters and Metadata
            // have been seen. Only the first of each is bound to its property; for example, a
            // second Address fails the paramsRead[0] test and is stored raw in Any instead of
            // replacing the first.
            bool[] paramsRead = new bool[5];
            // Each attribute except namespace declarations is copied into an XmlAttribute created
            // by the reader's Document and appended to the buffer. EnsureArrayIndex grows the
            // buffer when n2_0 reaches its length, and n2_0 is the count actually used.
            while (this.Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(this.Reader.Name)) {
                    System.Xml.XmlAttribute anyAttr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(anyAttr);
                    a_2_0 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_2_0, n2_0, typeof(System.Xml.XmlAttribute))));
                    a_2_0[n2_0] = anyAttr;
                    n2_0 = (n2_0 + 1);
                }
            }
            // ShrinkArray trims a buffer to its count. A buffer exists only once something was
            // added, and with the last argument true, an empty one comes back as null. So an
            // element without extra attributes leaves AnyAttr null, not an empty array.
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_0_0, n0_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_2_0, n2_0, typeof(System.Xml.XmlAttribute), true)));
            // MoveToElement returns from the last attribute to the element itself; IsEmptyElement,
            // Skip and ReadStartElement below all need the reader on the element node.
            this.Reader.MoveToElement();
            // A self-closing tag has no children, so Skip consumes it and the object returns with
            // only its attributes; Address, ReferenceParameters and Metadata stay null.
            if ((this.Reader.IsEmptyElement == true)) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_2_0, n2_0, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_0_0, n0_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations1 = 0;
            // whileIterations1 and readerCount1 feed CheckReaderCount, which stops the loop from
            // spinning if a pass fails to move the reader forward.
            int readerCount1 = this.ReaderCount;
            // The loop ends at this element's end tag or at end of input. MoveToContent at the
            // bottom of each pass skips comments and whitespace between children.
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // A match needs both the local name and the addressing namespace, so an
                    // Address element in another namespace falls through to Any.
                    if (((paramsRead[0] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id5_Address) 
                                && (object)(this.Reader.NamespaceURI) == (object)(this.id4_Item)))) {
                        o.Address = this.Read2_AttributedURIType(false, false);
                        paramsRead[0] = true;
                    }
                    else {
                        if (((paramsRead[1] == false) 
                                    && ((object)(this.Reader.LocalName) == (object)(this.id6_ReferenceParameters) 
                                    && (object)(this.Reader.NamespaceURI) == (object)(this.id4_Item)))) {
                            o.ReferenceParameters = this.Read3_ReferenceParametersType(false, false);
                            paramsRead[1] = true;
                        }
                        else {
                            if (((paramsRead[2] == false) 
                                        && ((object)(this.Reader.LocalName) == (object)(this.id7_Metadata) 
                                        && (object)(this.Reader.NamespaceURI) == (object)(this.id4_Item)))) {
                                o.Metadata = this.Read4_MetadataType(false, false);
                                paramsRead[2] = true;
                            }
                            else {
                                // Unrecognised elements, and repeats of the three known ones, are
                                // read whole as XmlElement nodes and kept in document order.
                                a_0_0 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_0_0, n0_0, typeof(System.Xml.XmlElement))));
                                a_0_0[n0_0] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                                n0_0 = (n0_0 + 1);
                            }
                        }
                    }
                }
                else {
                    // Text or other non-element content among the children goes to UnknownNode
                    // along with the list of expected elements; it is not stored on the object.
                    this.UnknownNode(((object)(o)), "http://schemas.xmlsoap.org/ws/2004/08/addressing:Address, http://schemas.xmlsoap.org/ws/2" +
                            "004/08/addressing:ReferenceParameters, http://schemas.xmlsoap.org/ws/2004/08/addr" +
                            "essing:Metadata");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // Any has to be assigned again here because child elements are collected only in the
            // loop; the assignment before MoveToElement held none of them.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_2_0, n2_0, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_0_0, n0_0, typeof(System.Xml.XmlElement), true)));
            // Consumes this element's end tag, leaving the reader on the following node for the
            // caller's loop.
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads Metadata, which has no fixed children. Attributes go into AnyAttr, and every child
        /// element, whatever its name or namespace, goes into Any in document order.
        /// </summary>
        private Ion.Framework.Data.MetadataType Read4_MetadataType(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType == true) 
                        ? this.GetXsiType() : null);
            bool isNull = false;
            if ((isNullable == true)) {
                isNull = this.ReadNull();
            }
            if (((checkType == true) 
                        && (xsiType != null) 
                        && (((object)(xsiType.Name) != (object)(this.id8_MetadataType)) 
                        || ((object)(xsiType.Namespace) != (object)(this.id4_Item))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Framework.Data.MetadataType o;
            o = new Ion.Framework.Data.MetadataType();
            System.Xml.XmlElement[] a_0_0 = null;
            int n0_0 = 0;
            System.Xml.XmlAttribute[] a_2_0 = null;
            int n2_0 = 0;
            while (this.Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(this.Reader.Name)) {
                    System.Xml.XmlAttribute anyAttr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(anyAttr);
                    a_2_0 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_2_0, n2_0, typeof(System.Xml.XmlAttribute))));
                    a_2_0[n2_0] = anyAttr;
                    n2_0 = (n2_0 + 1);
                }
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_0_0, n0_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_2_0, n2_0, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            // A self-closing Metadata tag with no attributes yields an object whose Any and
            // AnyAttr are both null.
            if ((this.Reader.IsEmptyElement == true)) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_2_0, n2_0, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_0_0, n0_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    {
                        a_0_0 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_0_0, n0_0, typeof(System.Xml.XmlElement))));
                        a_0_0[n0_0] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                        n0_0 = (n0_0 + 1);
                    }
                }
                else {
                    // Non-element content such as text goes to UnknownNode with an empty expected
                    // list and is dropped.
                    this.UnknownNode(((object)(o)), "");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_2_0, n2_0, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_0_0, n0_0, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Same logic as Read4_MetadataType: extra attributes into AnyAttr, every child element
        /// into Any, and the end tag consumed before returning.
        /// </summary>
        private Ion.Framework.Data.ReferenceParametersType Read3_ReferenceParametersType(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType == true) 
                        ? this.GetXsiType() : null);
            bool isNull = false;
            if ((isNullable == true)) {
                isNull = this.ReadNull();
            }
            if (((checkType == true) 
                        && (xsiType != null) 
                        && (((object)(xsiType.Name) != (object)(this.id9_ReferenceParametersType)) 
                        || ((object)(xsiType.Namespace) != (object)(this.id4_Item))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Framework.Data.ReferenceParametersType o;
            o = new Ion.Framework.Data.ReferenceParametersType();
            System.Xml.XmlElement[] a_0_0 = null;
            int n0_0 = 0;
            System.Xml.XmlAttribute[] a_2_0 = null;
            int n2_0 = 0;
            while (this.Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(this.Reader.Name)) {
                    System.Xml.XmlAttribute anyAttr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(anyAttr);
                    a_2_0 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_2_0, n2_0, typeof(System.Xml.XmlAttribute))));
                    a_2_0[n2_0] = anyAttr;
                    n2_0 = (n2_0 + 1);
                }
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_0_0, n0_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_2_0, n2_0, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            if ((this.Reader.IsEmptyElement == true)) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_2_0, n2_0, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_0_0, n0_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    {
                        a_0_0 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_0_0, n0_0, typeof(System.Xml.XmlElement))));
                        a_0_0[n0_0] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                        n0_0 = (n0_0 + 1);
                    }
                }
                else {
                    // Text is not kept. For example, a ReferenceParameters element holding only
                    // the text x ends with Any null, because no element was collected.
                    this.UnknownNode(((object)(o)), "");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_2_0, n2_0, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_0_0, n0_0, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads Address as text content plus extra attributes. It takes no child elements; any it
        /// meets go to UnknownNode.
        /// </summary>
        private Ion.Framework.Data.AttributedURIType Read2_AttributedURIType(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType == true) 
                        ? this.GetXsiType() : null);
            bool isNull = false;
            if ((isNullable == true)) {
                isNull = this.ReadNull();
            }
            if (((checkType == true) 
                        && (xsiType != null) 
                        && (((object)(xsiType.Name) != (object)(this.id10_AttributedURIType)) 
                        || ((object)(xsiType.Namespace) != (object)(this.id4_Item))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Framework.Data.AttributedURIType o;
            o = new Ion.Framework.Data.AttributedURIType();
            System.Xml.XmlAttribute[] a_0_0 = null;
            int n0_0 = 0;
            // Only AnyAttr is collected here; AttributedURIType has no array for open-content
            // elements.
            while (this.Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(this.Reader.Name)) {
                    System.Xml.XmlAttribute anyAttr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(anyAttr);
                    a_0_0 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_0_0, n0_0, typeof(System.Xml.XmlAttribute))));
                    a_0_0[n0_0] = anyAttr;
                    n0_0 = (n0_0 + 1);
                }
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_0_0, n0_0, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            // An empty Address tag returns with Value null, matching what Write2_AttributedURIType
            // emits for a null Value.
            if ((this.Reader.IsEmptyElement == true)) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_0_0, n0_0, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            // MoveToContent skips whitespace-only nodes. If Address holds only spaces, the reader
            // lands on the end tag, the loop never runs, and Value stays null.
            this.Reader.MoveToContent();
            int whileIterations4 = 0;
            int readerCount4 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                string s = null;
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    this.UnknownNode(((object)(o)), "");
                }
                else {
                    // ReadContentAsString reads adjacent text, CDATA and whitespace up to the next
                    // element or end tag, skipping comments. Each call replaces Value. For Address
                    // content a, then a child x, then b, the x element goes to UnknownNode and
                    // Value ends as b.
                    if (((this.Reader.NodeType == System.Xml.XmlNodeType.Text) 
                                || ((this.Reader.NodeType == System.Xml.XmlNodeType.CDATA) 
                                || ((this.Reader.NodeType == System.Xml.XmlNodeType.Whitespace) 
                                || (this.Reader.NodeType == System.Xml.XmlNodeType.SignificantWhitespace))))) {
                        s = this.Reader.ReadContentAsString();
                        o.Value = s;
                    }
                    else {
                        this.UnknownNode(((object)(o)), "");
                    }
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_0_0, n0_0, typeof(System.Xml.XmlAttribute), true)));
            this.ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Adds every name and namespace the Read methods compare against to the reader's NameTable
        /// and keeps the returned instances. Add returns the existing instance for a string already
        /// present, so names that the reader atomizes in this table compare equal by reference.
        /// </summary>
        protected override void InitIDs() {
            this.id8_MetadataType = this.Reader.NameTable.Add("MetadataType");
            this.id4_Item = this.Reader.NameTable.Add("http://schemas.xmlsoap.org/ws/2004/08/addressing");
            this.id9_ReferenceParametersType = this.Reader.NameTable.Add("ReferenceParametersType");
            this.id3_EndpointReferenceType = this.Reader.NameTable.Add("EndpointReferenceType");
            this.id5_Address = this.Reader.NameTable.Add("Address");
            this.id7_Metadata = this.Reader.NameTable.Add("Metadata");
            // Holds the same AttributedUriType spelling that Write2_AttributedURIType emits as the
            // xsi:type name.
            this.id10_AttributedURIType = this.Reader.NameTable.Add("AttributedUriType");
            this.id2_Item = this.Reader.NameTable.Add("http://docs.oasis-open.org/wsn/b-2");
            this.id1_ConsumerReference = this.Reader.NameTable.Add("ConsumerReference");
            this.id6_ReferenceParameters = this.Reader.NameTable.Add("ReferenceParameters");
        }
    }
}
