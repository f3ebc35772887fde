/*
 * Reads a ReferenceParametersType root element with no namespace into a ReferenceParametersType
 * object. Read3_ReferenceParametersType checks the root and calls Read2_ReferenceParametersType,
 * which keeps every non-xmlns attribute in AnyAttr and every child element in Any. InitIDs must
 * set the id fields first, since names are compared by reference.
 */
namespace Ion.Framework.UnitDiscovery.Serializers.ReferenceParametersType {
    using System.Xml.Serialization;
    
    
    /// <summary>
    ///<para>
    /// XmlSerializationReaderReferenceParametersType - supporting code for XML serialization of
    /// the Probe method.<br/>
    ///</para>
    /// </summary>
    public class XmlSerializationReaderReferenceParametersType : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Root element name, and also the only type name an xsi:type may give.
        /// </summary>
        private string id1_ReferenceParametersType;
        
        /// <summary>
        /// Namespace the root element must carry.
        /// </summary>
        private string id2_Item;
        
        /// <summary>
        /// The addressing namespace URI, used only to check an xsi:type on the element.
        /// </summary>
        private string id3_Item;
        
        public object Read3_ReferenceParametersType() {
            object o = null;
            this.Reader.MoveToContent();
            if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if ((((object)(this.Reader.LocalName) == (object)(this.id1_ReferenceParametersType)) 
                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                    // Passes true, true: xsi:nil="true" makes the result null, and an xsi:type
                    // other than ReferenceParametersType in the addressing namespace throws.
                    o = this.Read2_ReferenceParametersType(true, true);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                this.UnknownNode(null, ":ReferenceParametersType");
            }
            return o;
        }
        
        /// <summary>
        /// Returns null for a nil element; otherwise the object holds only the raw nodes. Example:
        /// &lt;ReferenceParametersType
        /// a="1"&gt;&lt;x/&gt;&lt;y/&gt;&lt;/ReferenceParametersType&gt; gives AnyAttr [a] and Any
        /// [x, y].
        /// </summary>
        private Ion.Framework.Data.ReferenceParametersType Read2_ReferenceParametersType(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
            bool isNull = false;
            if ((isNullable == true)) {
                isNull = this.ReadNull();
            }
            if (((checkType == true) 
                        && (xsiType != null))) {
                if ((((object)(xsiType.Name) != (object)(this.id1_ReferenceParametersType)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id3_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Framework.Data.ReferenceParametersType o = new Ion.Framework.Data.ReferenceParametersType();
            System.Xml.XmlElement[] a_0 = null;
            int ia_0 = 0;
            System.Xml.XmlAttribute[] a_3 = null;
            int ia_3 = 0;
            System.Xml.XmlAttribute attr;
            // Read all attributes.
            while (this.Reader.MoveToNextAttribute()) {
                // Only xmlns declarations are filtered, so an xsi:type attribute checked above is
                // still kept in AnyAttr.
                if ((this.IsXmlnsAttribute(this.Reader.Name) == false)) {
                    attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_3 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_3, ia_3, typeof(System.Xml.XmlAttribute))));
                    a_3[ia_3++] = attr;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_0, ia_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_3, ia_3, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            // An empty element returns with Any null and only the attributes filled.
            if ((this.Reader.IsEmptyElement == true)) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_3, ia_3, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_0, ia_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                // Every child element, whatever its name or namespace, is stored whole in Any in
                // document order.
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_0 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_0, ia_0, typeof(System.Xml.XmlElement))));
                    a_0[ia_0++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    // Text and other non-element content goes to UnknownNode and is not stored.
                    this.UnknownNode(o, "");
                    // Read unknown node.
                }
                // Make sure we are not stuck at same node or we are not advancing.
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_3, ia_3, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_0, ia_0, typeof(System.Xml.XmlElement), true)));
            // Consumes the end tag so the reader is past the element.
            this.ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }
        
        protected override void InitIDs() {
            this.id1_ReferenceParametersType = this.Reader.NameTable.Add("ReferenceParametersType");
            this.id2_Item = this.Reader.NameTable.Add("");
            this.id3_Item = this.Reader.NameTable.Add("http://schemas.xmlsoap.org/ws/2004/08/addressing");
        }
    }
}
