/*
 * Reads a RelatesTo element in the ws/2004/08/addressing namespace into a RelatesToType: the
 * RelationshipType attribute, the text content as Value, and other attributes in AnyAttr.
 * Read3_RelatesTo checks the root and calls Read2_RelatesToType. Names are compared by reference,
 * so InitIDs must set the id fields first.
 */
namespace Ion.Framework.UnitDiscovery.Serializers.RelatesToType {
    using System.Xml.Serialization;
    
    
    /// <summary>
    ///<para>
    /// XmlSerializationReaderRelatesToType - supporting code for XML serialization of
    /// the Probe method.<br/>
    ///</para>
    /// </summary>
    public class XmlSerializationReaderRelatesToType : System.Xml.Serialization.XmlSerializationReader {
        
        private string id3_RelatesToType;
        
        private string id1_RelatesTo;
        
        private string id4_RelationshipType;
        
        /// <summary>
        /// Namespace the RelationshipType attribute must carry to be bound to the property.
        /// </summary>
        private string id5_Item;
        
        /// <summary>
        /// Namespace URI for the root element and for any xsi:type check.
        /// </summary>
        private string id2_Item;
        
        public object Read3_RelatesTo() {
            object o = null;
            this.Reader.MoveToContent();
            if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if ((((object)(this.Reader.LocalName) == (object)(this.id1_RelatesTo)) 
                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                    // With false, false, xsi:nil and xsi:type are not interpreted and end up in
                    // AnyAttr with the other attributes.
                    o = this.Read2_RelatesToType(false, false);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                // A non-element first node is reported and null is returned; a wrong element
                // throws above instead.
                this.UnknownNode(null, "http://schemas.xmlsoap.org/ws/2004/08/addressing:RelatesTo");
            }
            return o;
        }
        
        /// <summary>
        /// Builds the object from attributes and character content; child elements carry no data
        /// here.
        /// </summary>
        private Ion.Framework.Data.RelatesToType Read2_RelatesToType(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
            bool isNull = false;
            if ((isNullable == true)) {
                isNull = this.ReadNull();
            }
            if (((checkType == true) 
                        && (xsiType != null))) {
                if ((((object)(xsiType.Name) != (object)(this.id3_RelatesToType)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id2_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Framework.Data.RelatesToType o = new Ion.Framework.Data.RelatesToType();
            System.Xml.XmlAttribute[] a_0 = null;
            int ia_0 = 0;
            bool[] paramsRead = new bool[3];
            System.Xml.XmlAttribute attr;
            // Read all attributes.
            while (this.Reader.MoveToNextAttribute()) {
                // The first RelationshipType attribute is copied as written, with no whitespace
                // collapsing.
                if (((paramsRead[0] == false) 
                            && (((object)(this.Reader.LocalName) == (object)(this.id4_RelationshipType)) 
                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id5_Item))))) {
                    // When the attribute is missing, RelationshipType is not assigned here.
                    o.RelationshipType = this.Reader.Value;
                    paramsRead[0] = true;
                }
                else {
                    if ((this.IsXmlnsAttribute(this.Reader.Name) == false)) {
                        attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                        this.ParseWsdlArrayType(attr);
                        a_0 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_0, ia_0, typeof(System.Xml.XmlAttribute))));
                        a_0[ia_0++] = attr;
                    }
                }
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_0, ia_0, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            // <RelatesTo/> returns with Value unset and only the attributes filled.
            if ((this.Reader.IsEmptyElement == true)) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_0, ia_0, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                string s1 = null;
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Child elements go to UnknownNode and are dropped.
                    this.UnknownNode(o, "");
                    // Read unknown node.
                }
                else {
                    if (((this.Reader.NodeType == System.Xml.XmlNodeType.Text) 
                                || ((this.Reader.NodeType == System.Xml.XmlNodeType.CDATA) 
                                || ((this.Reader.NodeType == System.Xml.XmlNodeType.Whitespace) 
                                || (this.Reader.NodeType == System.Xml.XmlNodeType.SignificantWhitespace))))) {
                        // Each run of text replaces Value rather than adding to it:
                        // <RelatesTo>a<x/>b</RelatesTo> ends with Value "b".
                        s1 = this.Reader.ReadContentAsString();
                        o.Value = s1;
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
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_0, ia_0, typeof(System.Xml.XmlAttribute), true)));
            // Consumes the end tag so the caller continues after the element.
            this.ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }
        
        protected override void InitIDs() {
            // Adds the five names to the reader's name table so LocalName and NamespaceURI can be
            // compared with these fields by reference.
            this.id3_RelatesToType = this.Reader.NameTable.Add("RelatesToType");
            this.id1_RelatesTo = this.Reader.NameTable.Add("RelatesTo");
            this.id4_RelationshipType = this.Reader.NameTable.Add("RelationshipType");
            this.id5_Item = this.Reader.NameTable.Add("");
            this.id2_Item = this.Reader.NameTable.Add("http://schemas.xmlsoap.org/ws/2004/08/addressing");
        }
    }
}
