/*
 * Reads a WS-Addressing MessageID element into an Ion.Framework.Data.AttributedURIType. It puts
 * every attribute except namespace declarations into AnyAttr and the element's text into Value.
 * Read3_MessageID is the entry point. It checks the current element against names stored by
 * InitIDs, then hands off to Read2_AttributedURIType, which reads the attributes and content.
 * Names are compared by reference, so InitIDs must have added them to this reader's NameTable
 * before any read.
 */
namespace Ion.Framework.UnitDiscovery.Serializers.AttributedURIType {
    
    
    /// <summary>
    /// Class for deserializing .NET objects from XML for type &apos;AttributedURIType&apos; implemented by Ion.Framework.UnitDiscovery.Serializers.AttributedURIType.XmlSerializerContract.
    /// </summary>
    public class XmlSerializationReaderAttributedURIType : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// These names come from the reader's NameTable and are filled by InitIDs. The reference
        /// comparisons below work only because they are the table's own string instances.
        /// </summary>
        private string id3_AttributedURIType;
        
        private string id2_Item;
        
        private string id1_MessageID;
        
        /// <summary>
        /// Method for deserializing .NET object from XML.
        /// </summary>
        /// <returns>Deserialized .NET object.</returns>
        public object Read3_MessageID() {
            object o = null;
            this.Reader.MoveToContent();
            // Any element other than MessageID in the addressing namespace throws instead of being
            // read.
            if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((object)(this.Reader.LocalName) == (object)(this.id1_MessageID) && (object)(this.Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    // Both flags are false, so this root element gets no xsi:nil or xsi:type
                    // check.
                    o = Read2_AttributedURIType(false, false);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                // Non-element content is passed to UnknownNode with the expected qualified name,
                // and the method returns null.
                this.UnknownNode(null, @"http://schemas.xmlsoap.org/ws/2004/08/addressing:MessageID");
            }
            return ((object)(o));
        }
        
        /// <summary>
        /// Method for deserializing .NET object from XML.
        /// </summary>
        /// <returns>Deserialized .NET object.</returns>
        private Ion.Framework.Data.AttributedURIType Read2_AttributedURIType(bool isNullable, bool checkType) {
            // xsiType is read only when checkType is set. A declared type must match the
            // AttributedUriType name in the addressing namespace, or the read fails.
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && xsiType != null && ((object)(xsiType.Name) != (object)(this.id3_AttributedURIType) || (object)(xsiType.Namespace) != (object)(this.id2_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            // When isNullable is true and the element is xsi:nil, null is returned before any
            // attribute is read.
            if (isNull) return null;
            Ion.Framework.Data.AttributedURIType o = new Ion.Framework.Data.AttributedURIType();
            System.Xml.XmlAttribute[] paramsRead = null;
            int attrCount = 0;
            
            bool[] readFlag = new bool[2];
            
            #region attributes
            
            // Each attribute other than an xmlns declaration is turned into an XmlAttribute
            // through Document and appended. EnsureArrayIndex grows paramsRead once attrCount
            // reaches its length.
            while ((this.Reader.MoveToNextAttribute())) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(System.Xml.XmlAttribute)this.Document.ReadNode(Reader));
                    this.ParseWsdlArrayType(attr);
                    paramsRead = (System.Xml.XmlAttribute[])EnsureArrayIndex(paramsRead, attrCount, typeof(System.Xml.XmlAttribute));
                    paramsRead[attrCount++] = attr;
                }
            }
            // ShrinkArray trims the array to attrCount entries. With no attributes, paramsRead
            // stays null and AnyAttr is set to null.
            o.AnyAttr = ((System.Xml.XmlAttribute[])ShrinkArray(paramsRead, attrCount, typeof(System.Xml.XmlAttribute), true));
            // Moves the reader back from the last attribute to the element, so IsEmptyElement and
            // ReadStartElement see the element itself.
            this.Reader.MoveToElement();
            
            #endregion
            // An empty element such as <MessageID/> gives an object whose Value was never set.
            if ((this.Reader.IsEmptyElement)) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])ShrinkArray(paramsRead, attrCount, typeof(System.Xml.XmlAttribute), true));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = base.ReaderCount;
            // Child elements and other node kinds go to UnknownNode. Text, CDATA and whitespace
            // are read with ReadContentAsString, which takes adjacent text-like nodes together.
            // Each run overwrites Value, so text after a child element replaces the text before
            // it.
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                string tmp14 = null;
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    this.UnknownNode(((object)o), "");
                }
                else if (((this.Reader.NodeType == System.Xml.XmlNodeType.Text) 
                            || ((this.Reader.NodeType == System.Xml.XmlNodeType.CDATA) 
                            || ((this.Reader.NodeType == System.Xml.XmlNodeType.Whitespace) 
                            || (this.Reader.NodeType == System.Xml.XmlNodeType.SignificantWhitespace))))) {
                    tmp14 = this.Reader.ReadContentAsString();
                    o.Value = ((string)(tmp14));
                }
                else {
                    this.UnknownNode(((object)o), "");
                }
                this.Reader.MoveToContent();
                // Compares the reader's progress with the iteration count, to stop a loop in which
                // the reader no longer advances.
                this.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])ShrinkArray(paramsRead, attrCount, typeof(System.Xml.XmlAttribute), true));
            // Consumes the closing tag, leaving the caller's reader just after MessageID.
            ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }

        /// <summary>
        /// Adds the three names to the reader's NameTable and keeps the returned instances. The
        /// type name is stored as AttributedUriType, and xsi:type values are matched against that
        /// spelling.
        /// </summary>
        protected override void InitIDs() {
            this.id3_AttributedURIType = Reader.NameTable.Add(@"AttributedUriType");
            this.id2_Item = Reader.NameTable.Add(@"http://schemas.xmlsoap.org/ws/2004/08/addressing");
            this.id1_MessageID = Reader.NameTable.Add(@"MessageID");
        }
    }
}
