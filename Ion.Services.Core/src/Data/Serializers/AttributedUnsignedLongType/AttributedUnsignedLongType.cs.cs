/*
 * Reads and writes an Ion.Services.Core.Data.AttributedUnsignedLongType as a RetryAfter element in
 * the WS-Addressing 2004/08 namespace, holding an unsigned 64-bit number as text plus wildcard
 * attributes. Write3_RetryAfter and Read3_RetryAfter are the document entry points. They delegate
 * to Write2 and Read2 workers that move attributes to and from AnyAttr and convert the text with
 * XmlConvert. XmlSerializer1 supplies the reader and writer instances for a serializer built on
 * it.
 */
namespace Ion.Services.Core.Data.Serializers.AttributedUnsignedLongType {
    using System.Xml.Serialization;

    public class XmlSerializationWriterAttributedUnsignedLongType : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// A null object writes an empty RetryAfter element; anything else is written as exactly
        /// AttributedUnsignedLongType, without xsi:type.
        /// </summary>
        public void Write3_RetryAfter(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteEmptyTag("RetryAfter", "http://schemas.xmlsoap.org/ws/2004/08/addressing");
                return;
            }
            this.TopLevelElement();
            this.Write2_AttributedUnsignedLongType("RetryAfter", "http://schemas.xmlsoap.org/ws/2004/08/addressing", ((Ion.Services.Core.Data.AttributedUnsignedLongType)(o)), false, false);
        }
        
        private void Write2_AttributedUnsignedLongType(string n, string ns, Ion.Services.Core.Data.AttributedUnsignedLongType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // With no xsi:type written, a subclass instance throws here rather than being written
            // as the base type.
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Core.Data.AttributedUnsignedLongType))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("AttributedUnsignedLongType", "http://schemas.xmlsoap.org/ws/2004/08/addressing");
            }
            // Every wildcard attribute goes into the open start tag before the number is written.
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                int ia = 0;
                for (ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(a[ia]));
                    this.WriteXmlAttribute(attr, o);
                }
            }
            {
                // Value is a number and is written every time, with no null check.
                // XmlConvert.ToString uses invariant digits, so 5000 becomes "5000" with no
                // separators.
                this.WriteValue(System.Xml.XmlConvert.ToString((o.Value)));
            }
            this.WriteEndElement(o);
        }
        
        protected override void InitCallbacks() {
        }
    }

    public class XmlSerializationReaderAttributedUnsignedLongType : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Atoms from InitIDs, compared to reader names by reference.
        /// </summary>
        string id1_RetryAfter;
        string id3_AttributedUnsignedLongType;
        string id2_Item;
        
        public object Read3_RetryAfter() {
            object o = null;
            this.Reader.MoveToContent();
            if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // Both the element name and the namespace must match the stored atoms.
                if (((object)(this.Reader.LocalName) == (object)(this.id1_RetryAfter) 
                            && (object)(this.Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    o = this.Read2_AttributedUnsignedLongType(false, false);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                // A node that is not an element goes to UnknownNode, and null is returned.
                this.UnknownNode(null, "http://schemas.xmlsoap.org/ws/2004/08/addressing:RetryAfter");
            }
            return ((object)(o));
        }
        
        private Ion.Services.Core.Data.AttributedUnsignedLongType Read2_AttributedUnsignedLongType(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType == true) ? this.GetXsiType() : null);
            bool isNull = false;
            if ((isNullable == true)) {
                isNull = this.ReadNull();
            }
            if (((checkType == true) 
                        && (xsiType != null))) {
                if ((((object)(xsiType.Name) != (object)(this.id3_AttributedUnsignedLongType)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id2_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            // Value starts as the new object sets it, so an empty element returns that value
            // unchanged.
            Ion.Services.Core.Data.AttributedUnsignedLongType o = new Ion.Services.Core.Data.AttributedUnsignedLongType();
            System.Xml.XmlAttribute[] aA = null;
            int lA = 0;
            System.Xml.XmlAttribute attr;
            // Namespace declarations are skipped; every other attribute is kept in AnyAttr.
            while (this.Reader.MoveToNextAttribute()) {
                if (!(this.IsXmlnsAttribute(this.Reader.Name))) {
                    attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr);
                    aA = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(aA, lA, typeof(System.Xml.XmlAttribute))));
                    aA[lA++] = attr;
                }
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(aA, lA, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            // A self-closing element is skipped without reading any text.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(aA, lA, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                // Child elements carry no meaning here and go to UnknownNode.
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    this.UnknownNode(((object)(o)), "");
                }
                else {
                    if (((this.Reader.NodeType == System.Xml.XmlNodeType.Text) 
                                || ((this.Reader.NodeType == System.Xml.XmlNodeType.CDATA) 
                                || ((this.Reader.NodeType == System.Xml.XmlNodeType.Whitespace) 
                                || (this.Reader.NodeType == System.Xml.XmlNodeType.SignificantWhitespace))))) {
                        // XmlConvert.ToUInt64 accepts surrounding whitespace, but throws
                        // FormatException for text such as "1.5" and OverflowException for
                        // 18446744073709551616 or more.
                        o.Value = System.Xml.XmlConvert.ToUInt64(this.Reader.ReadString());
                    }
                    else {
                        this.UnknownNode(((object)(o)), "");
                    }
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Sets the trimmed attribute array again before the end tag is consumed.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(aA, lA, typeof(System.Xml.XmlAttribute), true)));
            this.ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Must run before Read3_RetryAfter so the reference comparisons can succeed.
        /// </summary>
        protected override void InitIDs() {
            this.id1_RetryAfter = this.Reader.NameTable.Add("RetryAfter");
            this.id3_AttributedUnsignedLongType = this.Reader.NameTable.Add("AttributedUnsignedLongType");
            this.id2_Item = this.Reader.NameTable.Add("http://schemas.xmlsoap.org/ws/2004/08/addressing");
        }
    }

    /// <summary>
    /// Hands XmlSerializer a new RetryAfter reader or writer on each call.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderAttributedUnsignedLongType();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterAttributedUnsignedLongType();
        }
    }
}
