/*
 * Turns a Probe element in the ws/2005/04/discovery namespace into a ProbeType object, with its
 * Scopes child read into a ScopesType. Read4_Probe is the entry point: it checks the root element
 * and hands off to Read3_ProbeType, which calls Read2_ScopesType for the first Scopes child.
 * InitIDs must fill the id fields from the reader's name table before any read, because every name
 * test compares string references, not string contents. Attributes and elements that match no
 * known member are kept as XmlAttribute and XmlElement nodes in AnyAttr and Any rather than
 * dropped.
 */
namespace Ion.Framework.UnitDiscovery.Serializers.ProbeType {
    using System.Xml.Serialization;
    
    
    /// <summary>
    ///<para>
    /// XmlSerializationReaderProbeType - supporting code for XML serialization of
    /// the Probe method.<br/>
    ///</para>
    /// </summary>
    public class XmlSerializationReaderProbeType : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Like the other id fields, holds a string added to Reader.NameTable in InitIDs; the
        /// reader hands back that same instance for a matching name, so the (object) casts below
        /// can test names by reference.
        /// </summary>
        private string id4_Types;
        
        private string id6_ScopesType;
        
        /// <summary>
        /// Namespace the MatchBy attribute must carry to be bound to the property; with any other
        /// namespace the attribute goes to AnyAttr.
        /// </summary>
        private string id7_MatchBy;
        
        private string id1_Probe;
        
        private string id8_Item;
        
        private string id5_Scopes;
        
        /// <summary>
        /// Holds the discovery namespace URI, which Probe, Types and Scopes must carry and which
        /// any xsi:type checked here must name.
        /// </summary>
        private string id2_Item;
        
        private string id3_ProbeType;
        
        /// <summary>
        /// Reads one Probe root. MoveToContent skips comments and whitespace so the test sees the
        /// first real node. When that node is not an element the method returns null without
        /// throwing; an element with another name or namespace throws.
        /// </summary>
        public object Read4_Probe() {
            object o = null;
            this.Reader.MoveToContent();
            if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if ((((object)(this.Reader.LocalName) == (object)(this.id1_Probe)) 
                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                    // With false, false, xsi:nil and xsi:type on the root are not interpreted, so
                    // they end up as ordinary attributes in AnyAttr.
                    o = this.Read3_ProbeType(false, false);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                // No element was found: UnknownNode reports the node with the expected name, and o
                // stays null.
                this.UnknownNode(null, "http://schemas.xmlsoap.org/ws/2005/04/discovery:Probe");
            }
            return o;
        }
        
        /// <summary>
        /// Builds a ProbeType from the element under the reader. isNullable lets xsi:nil="true"
        /// yield null, and checkType makes a differing xsi:type throw; with both false, as
        /// Read4_Probe passes, neither check runs. On return the reader sits past the element's end
        /// tag.
        /// </summary>
        private Ion.Framework.Data.ProbeType Read3_ProbeType(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
            bool isNull = false;
            if ((isNullable == true)) {
                isNull = this.ReadNull();
            }
            if (((checkType == true) 
                        && (xsiType != null))) {
                if ((((object)(xsiType.Name) != (object)(this.id3_ProbeType)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id2_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            // a_2/ia_2 collect unknown child elements and a_3/ia_3 attributes; each pair is an
            // array plus a count, grown by EnsureArrayIndex and trimmed to the count by
            // ShrinkArray.
            Ion.Framework.Data.ProbeType o = new Ion.Framework.Data.ProbeType();
            System.Xml.XmlElement[] a_2 = null;
            int ia_2 = 0;
            System.Xml.XmlAttribute[] a_3 = null;
            int ia_3 = 0;
            // paramsRead flags which members are already bound: index 0 for Types, index 1 for
            // Scopes.
            bool[] paramsRead = new bool[4];
            System.Xml.XmlAttribute attr;
            // Read all attributes.
            while (this.Reader.MoveToNextAttribute()) {
                // Only xmlns declarations are skipped; every other attribute, xsi attributes
                // included, is copied into AnyAttr as a DOM node built on this.Document.
                if ((this.IsXmlnsAttribute(this.Reader.Name) == false)) {
                    attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_3 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_3, ia_3, typeof(System.Xml.XmlAttribute))));
                    a_3[ia_3++] = attr;
                }
            }
            // Any is null at this point because no element has been read yet; both arrays are
            // assigned again on each return path below.
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2, ia_2, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_3, ia_3, typeof(System.Xml.XmlAttribute), true)));
            // Returns from the last attribute to the element node, where IsEmptyElement and
            // ReadStartElement apply.
            this.Reader.MoveToElement();
            // For <Probe/>, Skip moves past the tag and the object returns with only AnyAttr
            // filled; Types and Scopes stay unset.
            if ((this.Reader.IsEmptyElement == true)) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_3, ia_3, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2, ia_2, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = this.ReaderCount;
            // Runs over the children until the end tag, or until None when the input ends early.
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Only the first Types element is bound; a second one fails this test and
                    // lands in Any. Example: <Types>a</Types><Types>b</Types> gives Types "a" plus
                    // one Any element holding b.
                    if (((paramsRead[0] == false) 
                                && (((object)(this.Reader.LocalName) == (object)(this.id4_Types)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item))))) {
                        // ReadElementString returns the text content and advances past the end
                        // tag; it throws if Types has child elements.
                        o.Types = this.Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else {
                        if (((paramsRead[1] == false) 
                                    && (((object)(this.Reader.LocalName) == (object)(this.id5_Scopes)) 
                                    && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item))))) {
                            // Scopes may come before or after Types; the order of the two is not
                            // checked.
                            o.Scopes = this.Read2_ScopesType(false, false);
                            paramsRead[1] = true;
                        }
                        else {
                            // Any other element, from any namespace, is kept whole in Any in
                            // document order.
                            a_2 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_2, ia_2, typeof(System.Xml.XmlElement))));
                            a_2[ia_2++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                        }
                    }
                }
                else {
                    // Non-element content, such as text directly under Probe, goes to UnknownNode
                    // together with the names this loop expects.
                    this.UnknownNode(o, "http://schemas.xmlsoap.org/ws/2005/04/discovery:Types, http://schemas.xmlsoap.org/ws/2005/04/discovery:Scopes");
                    // Read unknown node.
                }
                // Make sure we are not stuck at same node or we are not advancing.
                this.Reader.MoveToContent();
                // readerCount1 was taken before the loop so CheckReaderCount can tell whether the
                // reader moved; it throws rather than spin when an iteration consumed nothing.
                this.CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_3, ia_3, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2, ia_2, typeof(System.Xml.XmlElement), true)));
            // Consumes </Probe> so the caller continues at the next sibling.
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds a ScopesType from a Scopes element: MatchBy from the attribute, Text from the
        /// character content, other attributes into AnyAttr. Read3_ProbeType passes false, false,
        /// so xsi:nil and xsi:type are not checked on that path.
        /// </summary>
        private Ion.Framework.Data.ScopesType Read2_ScopesType(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
            bool isNull = false;
            if ((isNullable == true)) {
                isNull = this.ReadNull();
            }
            if (((checkType == true) 
                        && (xsiType != null))) {
                if ((((object)(xsiType.Name) != (object)(this.id6_ScopesType)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id2_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Framework.Data.ScopesType o = new Ion.Framework.Data.ScopesType();
            System.Xml.XmlAttribute[] a_1 = null;
            int ia_1 = 0;
            string[] a_2 = null;
            int ia_2 = 0;
            // Index 0 marks MatchBy as read.
            bool[] paramsRead = new bool[3];
            System.Xml.XmlAttribute attr;
            // Read all attributes.
            while (this.Reader.MoveToNextAttribute()) {
                // MatchBy is bound only when its namespace is the one held in id8_Item; the same
                // local name in another namespace goes to AnyAttr.
                if (((paramsRead[0] == false) 
                            && (((object)(this.Reader.LocalName) == (object)(this.id7_MatchBy)) 
                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id8_Item))))) {
                    // CollapseWhitespace trims the value and reduces inner runs of whitespace to
                    // one space, so MatchBy="  a   b " becomes "a b".
                    o.MatchBy = this.CollapseWhitespace(this.Reader.Value);
                    paramsRead[0] = true;
                }
                else {
                    if ((this.IsXmlnsAttribute(this.Reader.Name) == false)) {
                        attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                        this.ParseWsdlArrayType(attr);
                        a_1 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_1, ia_1, typeof(System.Xml.XmlAttribute))));
                        a_1[ia_1++] = attr;
                    }
                }
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_1, ia_1, typeof(System.Xml.XmlAttribute), true)));
            o.Text = ((string[])(this.ShrinkArray(a_2, ia_2, typeof(string), true)));
            this.Reader.MoveToElement();
            if ((this.Reader.IsEmptyElement == true)) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_1, ia_1, typeof(System.Xml.XmlAttribute), true)));
                o.Text = ((string[])(this.ShrinkArray(a_2, ia_2, typeof(string), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Child elements have no place in ScopesType; UnknownNode handles them and
                    // nothing is stored.
                    this.UnknownNode(o, "");
                    // Read unknown node.
                }
                else {
                    // Each run of character data becomes one Text entry. Example: <Scopes> urn:a
                    // urn:b <x/>urn:c</Scopes> gives Text ["urn:a urn:b", "urn:c"] and passes x to
                    // UnknownNode.
                    if (((this.Reader.NodeType == System.Xml.XmlNodeType.Text) 
                                || ((this.Reader.NodeType == System.Xml.XmlNodeType.CDATA) 
                                || ((this.Reader.NodeType == System.Xml.XmlNodeType.Whitespace) 
                                || (this.Reader.NodeType == System.Xml.XmlNodeType.SignificantWhitespace))))) {
                        a_2 = ((string[])(this.EnsureArrayIndex(a_2, ia_2, typeof(string))));
                        // ReadString joins adjacent text, CDATA and whitespace up to the next
                        // markup, and the result is collapsed before it is stored.
                        a_2[ia_2++] = this.CollapseWhitespace(this.Reader.ReadString());
                    }
                    else {
                        this.UnknownNode(o, "");
                        // Read unknown node.
                    }
                }
                // Make sure we are not stuck at same node or we are not advancing.
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_1, ia_1, typeof(System.Xml.XmlAttribute), true)));
            o.Text = ((string[])(this.ShrinkArray(a_2, ia_2, typeof(string), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// No callbacks are registered for this reader.
        /// </summary>
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Adds each name to the reader's own name table; the strings must come from the table the
        /// reader uses, or the reference comparisons never match.
        /// </summary>
        protected override void InitIDs() {
            this.id4_Types = this.Reader.NameTable.Add("Types");
            this.id6_ScopesType = this.Reader.NameTable.Add("ScopesType");
            this.id7_MatchBy = this.Reader.NameTable.Add("MatchBy");
            this.id1_Probe = this.Reader.NameTable.Add("Probe");
            this.id8_Item = this.Reader.NameTable.Add("");
            this.id5_Scopes = this.Reader.NameTable.Add("Scopes");
            this.id2_Item = this.Reader.NameTable.Add("http://schemas.xmlsoap.org/ws/2005/04/discovery");
            this.id3_ProbeType = this.Reader.NameTable.Add("ProbeType");
        }
    }
}
