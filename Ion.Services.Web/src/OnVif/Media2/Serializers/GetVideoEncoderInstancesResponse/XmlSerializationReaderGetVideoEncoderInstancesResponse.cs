/*
 * Turns a GetVideoEncoderInstancesResponse XML element into the object graph by descending through
 * three levels: Read5_Item checks the root, Read4_Item fills the response,
 * Read3_EncoderInstanceInfo fills Info, and Read2_EncoderInstance fills each Codec entry. Every
 * name test compares string references against the id fields, so InitIDs must fill those fields
 * from the reader's name table before any Read method runs. Each level consumes its own start and
 * end tags and leaves the reader just past its element, which lets the calling level continue its
 * loop.
 */
namespace Ion.Services.Web.OnVif.Media2.Serializers.GetVideoEncoderInstancesResponse {
    using System.Xml.Serialization;
    using System.Xml;
    
    
    public class XmlSerializationReaderGetVideoEncoderInstancesResponse : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// The id fields hold atomized strings returned by the reader's name table. Because the
        /// reader hands back those same instances for LocalName and NamespaceURI, a reference
        /// comparison is enough to match names. All of them are null until InitIDs runs.
        /// </summary>
        private string id10_Number;
        
        private string id6_Codec;
        
        private string id7_Total;
        
        private string id5_EncoderInstanceInfo;
        
        private string id9_Encoding;
        
        private string id8_EncoderInstance;
        
        private string id4_Info;
        
        private string id3_Item;
        
        private string id1_Item;
        
        private string id2_Item;
        
        /// <summary>
        /// Entry point for deserializing. It returns the response object when the root matches, and
        /// returns null when the first content node is not an element. It throws when the root is
        /// an element with any other name or namespace.
        /// </summary>
        public object Read5_Item() {
            object o = null;
            // MoveToContent skips the XML declaration, whitespace, comments and processing
            // instructions, so the test below sees the first real node.
            this.Reader.MoveToContent();
            if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((object)(this.Reader.LocalName) == (object)(this.id1_Item) 
                            && (object)(this.Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    o = this.Read4_Item(false, true);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                // A non-element node is reported through UnknownNode, and o stays null, so the
                // caller gets null rather than an exception.
                this.UnknownNode(null, @"http://www.onvif.org/ver20/media/wsdl:GetVideoEncoderInstancesResponse");
            }
            return ((object)(o));
        }
        
        /// <summary>
        /// Reads the response element itself. Its only child is Info; everything else is reported
        /// as unknown and skipped.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Media2.GetVideoEncoderInstancesResponse Read4_Item(bool isNullable, bool checkType) {
            // With checkType true, an xsi:type attribute is read so that it can be checked below.
            // When the attribute is absent, xsiType is null and the type is accepted as declared.
            System.Xml.XmlQualifiedName xsiType = ((checkType ? this.GetXsiType() : null));
            bool isNull = false;
            // Every caller in this class passes isNullable as false, so xsi:nil is never consulted
            // and isNull stays false.
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                if (((object)(xsiType) != null) 
                            && ((((object)(xsiType.Name) != (object)(this.id3_Item)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id2_Item))))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Media2.GetVideoEncoderInstancesResponse o;
            o = new global::Ion.Services.Web.OnVif.Media2.GetVideoEncoderInstancesResponse();
            // The single flag records whether Info has been read. A second Info element then goes
            // to UnknownNode instead of overwriting the first one.
            bool[] paramsRead = new bool[1];
            // Attributes other than namespace declarations are not kept on this type; each one is
            // only reported through UnknownNode.
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            // MoveToElement returns from the last attribute to the element, so that IsEmptyElement
            // tests the element and not an attribute.
            this.Reader.MoveToElement();
            // A self-closing root such as <GetVideoEncoderInstancesResponse/> yields a new object
            // whose Info is left unset.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations0 = 0;
            // The iteration count and reader position feed CheckReaderCount, which stops the loop
            // if the reader fails to advance from one pass to the next.
            int readerCount0 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && (((object)(this.Reader.LocalName) == (object)(this.id4_Info)) 
                                && (object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                        o.@Info = this.Read3_EncoderInstanceInfo(false, true);
                        paramsRead[0] = true;
                    }
                    else {
                        // Any element that is not the first Info, including a repeated Info, is
                        // handed to UnknownNode, which skips it.
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver20/media/wsdl:Info");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver20/media/wsdl:Info");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // This consumes the closing tag, so the caller's reader stands past the whole
            // response.
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads one Info element. Codec children are collected in document order, the first Total
        /// becomes an int, every other child element is kept whole in Any, and every non-namespace
        /// attribute is kept in AnyAttr.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Media2.Common.EncoderInstanceInfo Read3_EncoderInstanceInfo(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType ? this.GetXsiType() : null));
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                if (((object)(xsiType) != null) 
                            && ((((object)(xsiType.Name) != (object)(this.id5_EncoderInstanceInfo)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id2_Item))))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Media2.Common.EncoderInstanceInfo o;
            o = new global::Ion.Services.Web.OnVif.Media2.Common.EncoderInstanceInfo();
            // Each array is a growable buffer paired with a count. EnsureArrayIndex enlarges the
            // buffer when the count reaches its length, and ShrinkArray later trims it to exactly
            // count items. For example, three Codec elements leave a buffer that may be longer
            // than three, and ShrinkArray copies it down to three.
            global::Ion.Services.Web.OnVif.Media2.Common.EncoderInstance[] a_0 = null;
            int ca_0 = 0;
            global::System.Xml.XmlElement[] a_3 = null;
            int ca_3 = 0;
            global::System.Xml.XmlAttribute[] a_4 = null;
            int ca_4 = 0;
            bool[] paramsRead = new bool[4];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    // Document.ReadNode turns the attribute the reader is positioned on into a
                    // standalone XmlAttribute, so it can be stored and written back later.
                    global::System.Xml.XmlAttribute anyAttr = ((global::System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(anyAttr);
                    a_4 = ((global::System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_4, ca_4, typeof(global::System.Xml.XmlAttribute))));
                    a_4[ca_4++] = anyAttr;
                }
            }
            // The arrays are assigned already here and again on both exit paths, so the object
            // carries the collected attributes however reading ends. While a buffer is still null
            // because nothing was read, ShrinkArray with its last argument true leaves the
            // property null instead of an empty array.
            o.@Codec = ((global::Ion.Services.Web.OnVif.Media2.Common.EncoderInstance[])(this.ShrinkArray(a_0, ca_0, typeof(global::Ion.Services.Web.OnVif.Media2.Common.EncoderInstance), true)));
            o.@Any = ((global::System.Xml.XmlElement[])(this.ShrinkArray(a_3, ca_3, typeof(global::System.Xml.XmlElement), true)));
            o.@AnyAttr = ((global::System.Xml.XmlAttribute[])(this.ShrinkArray(a_4, ca_4, typeof(global::System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            // For a self-closing Info element, only attributes can have been collected, so Codec
            // and Any end up null.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.@Codec = ((global::Ion.Services.Web.OnVif.Media2.Common.EncoderInstance[])(this.ShrinkArray(a_0, ca_0, typeof(global::Ion.Services.Web.OnVif.Media2.Common.EncoderInstance), true)));
                o.@AnyAttr = ((global::System.Xml.XmlAttribute[])(this.ShrinkArray(a_4, ca_4, typeof(global::System.Xml.XmlAttribute), true)));
                o.@Any = ((global::System.Xml.XmlElement[])(this.ShrinkArray(a_3, ca_3, typeof(global::System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Codec has no read flag, so any number of Codec elements are appended in the
                    // order they appear.
                    if (((object)(this.Reader.LocalName) == (object)(this.id6_Codec) 
                                && (object)(this.Reader.NamespaceURI) == (object)(this.id2_Item))) {
                        a_0 = ((global::Ion.Services.Web.OnVif.Media2.Common.EncoderInstance[])(this.EnsureArrayIndex(a_0, ca_0, typeof(global::Ion.Services.Web.OnVif.Media2.Common.EncoderInstance))));
                        a_0[ca_0++] = this.Read2_EncoderInstance(false, true);
                    }
                    else {
                        // Only the first Total is parsed. A second Total fails this test and falls
                        // through into Any as a raw element.
                        if (((paramsRead[1] == false) 
                                    && (((object)(this.Reader.LocalName) == (object)(this.id7_Total)) 
                                    && (object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                            // XmlConvert.ToInt32 throws on text that is not an integer, such as
                            // "3.5", and on values outside the Int32 range, such as "3000000000".
                            o.@Total = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else {
                            a_3 = ((global::System.Xml.XmlElement[])(this.EnsureArrayIndex(a_3, ca_3, typeof(global::System.Xml.XmlElement))));
                            // ReadXmlNode copies the whole unrecognised element into an
                            // XmlElement, so extension content survives a read and write round
                            // trip.
                            a_3[ca_3++] = ((global::System.Xml.XmlElement)(this.ReadXmlNode(false)));
                        }
                    }
                }
                else {
                    // Non-element nodes between children, such as stray text, are reported and
                    // skipped; they are not kept in Any.
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver20/media/wsdl:Codec, http://www.onvif.org/ver20/media/wsdl:Total");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // The final trim runs before ReadEndElement, so the arrays reflect every child seen up
            // to the closing tag.
            o.@Codec = ((global::Ion.Services.Web.OnVif.Media2.Common.EncoderInstance[])(this.ShrinkArray(a_0, ca_0, typeof(global::Ion.Services.Web.OnVif.Media2.Common.EncoderInstance), true)));
            o.@AnyAttr = ((global::System.Xml.XmlAttribute[])(this.ShrinkArray(a_4, ca_4, typeof(global::System.Xml.XmlAttribute), true)));
            o.@Any = ((global::System.Xml.XmlElement[])(this.ShrinkArray(a_3, ca_3, typeof(global::System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads one Codec entry, keeping the first Encoding as a string and the first Number as an
        /// int. Unlike Info, unknown child elements here go to UnknownNode and are dropped rather
        /// than stored.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Media2.Common.EncoderInstance Read2_EncoderInstance(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType ? this.GetXsiType() : null));
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                if (((object)(xsiType) != null) 
                            && ((((object)(xsiType.Name) != (object)(this.id8_EncoderInstance)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id2_Item))))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Media2.Common.EncoderInstance o;
            o = new global::Ion.Services.Web.OnVif.Media2.Common.EncoderInstance();
            global::System.Xml.XmlAttribute[] a_2 = null;
            int ca_2 = 0;
            bool[] paramsRead = new bool[3];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    global::System.Xml.XmlAttribute anyAttr = ((global::System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(anyAttr);
                    a_2 = ((global::System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_2, ca_2, typeof(global::System.Xml.XmlAttribute))));
                    a_2[ca_2++] = anyAttr;
                }
            }
            o.@AnyAttr = ((global::System.Xml.XmlAttribute[])(this.ShrinkArray(a_2, ca_2, typeof(global::System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.@AnyAttr = ((global::System.Xml.XmlAttribute[])(this.ShrinkArray(a_2, ca_2, typeof(global::System.Xml.XmlAttribute), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // A repeated Encoding or Number fails its flag test and reaches UnknownNode,
                    // so the first value read is kept.
                    if (((paramsRead[0] == false) 
                                && (((object)(this.Reader.LocalName) == (object)(this.id9_Encoding)) 
                                && (object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                        // ReadElementString returns the element's text; an empty <Encoding/> gives
                        // an empty string, not null.
                        o.@Encoding = this.Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else {
                        if (((paramsRead[1] == false) 
                                    && (((object)(this.Reader.LocalName) == (object)(this.id10_Number)) 
                                    && (object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                            // The same integer parsing rules as for Total apply, so non-numeric or
                            // out-of-range text throws.
                            o.@Number = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else {
                            this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver20/media/wsdl:Encoding, http://www.onvif.org/ver20/media/wsdl:Number");
                        }
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver20/media/wsdl:Encoding, http://www.onvif.org/ver20/media/wsdl:Number");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            o.@AnyAttr = ((global::System.Xml.XmlAttribute[])(this.ShrinkArray(a_2, ca_2, typeof(global::System.Xml.XmlAttribute), true)));
            this.ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// NameTable.Add returns the instance already stored when the name is present, which is
        /// what makes the reference comparisons in the Read methods match the reader's own name
        /// strings.
        /// </summary>
        protected override void InitIDs() {
            this.id10_Number = this.Reader.NameTable.Add(@"Number");
            this.id6_Codec = this.Reader.NameTable.Add(@"Codec");
            this.id7_Total = this.Reader.NameTable.Add(@"Total");
            this.id5_EncoderInstanceInfo = this.Reader.NameTable.Add(@"EncoderInstanceInfo");
            this.id9_Encoding = this.Reader.NameTable.Add(@"Encoding");
            this.id8_EncoderInstance = this.Reader.NameTable.Add(@"EncoderInstance");
            this.id4_Info = this.Reader.NameTable.Add(@"Info");
            this.id3_Item = this.Reader.NameTable.Add(@"");
            this.id1_Item = this.Reader.NameTable.Add(@"GetVideoEncoderInstancesResponse");
            this.id2_Item = this.Reader.NameTable.Add(@"http://www.onvif.org/ver20/media/wsdl");
        }
    }
}
