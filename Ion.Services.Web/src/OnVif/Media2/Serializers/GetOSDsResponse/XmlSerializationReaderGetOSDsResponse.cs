/*
 * Turns a GetOSDsResponse XML message into an object graph of OSD configurations by pulling nodes
 * from the base class's XmlReader. Read106_GetOSDsResponse is the entry point. It checks the root
 * element and hands off to a chain of private Read methods, one per type, each consuming exactly
 * one element and returning the object built from it. They recurse for nested parts such as
 * position, text, image, colour and extension blocks. Element and attribute names are matched by
 * comparing references against strings that InitIDs stores in the reader's name table, so InitIDs
 * must run on the same reader before any Read method. Unrecognised attributes and children are
 * either kept as raw XmlAttribute or XmlElement arrays on the built object, or passed to the base
 * class's unknown-node handling, depending on the type.
 */
namespace Ion.Services.Web.OnVif.Media2.Serializers.GetOSDsResponse {
    using Ion.Services.Web.OnVif.Common;
    using Ion.Services.Web.OnVif.Media2;
    using System;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Reads the response in one forward pass. Per-element state (partly filled arrays, their
    /// counts, the paramsRead flags) lives in locals, so the only instance state is the id fields,
    /// which every Read method shares. Every call between the private Read methods passes
    /// isNullable false and checkType true, so xsi:nil is never honoured and any xsi:type is always
    /// validated.
    /// </summary>
    public class XmlSerializationReaderGetOSDsResponse : System.Xml.Serialization.XmlSerializationReader {
        /// <summary>
        /// Each id field holds the name-table instance of one local name or namespace, set by
        /// InitIDs; until then all are null and no name comparison below can succeed.
        /// </summary>
        private string id20_DateFormat;
        
        private string id31_Y;
        
        /// <summary>
        /// Serves both as the Color child name inside OSDColor and as the xsi:type name that
        /// Read97_Color accepts.
        /// </summary>
        private string id29_Color;
        
        private string id12_Image;
        
        private string id39_y;
        
        private string id14_OSDConfigurationExtension;
        
        private string id18_OSDTextConfiguration;
        
        private string id35_Pos;
        
        private string id32_Z;
        
        private string id40_OSDReference;
        
        /// <summary>
        /// Namespace that the GetOSDsResponse root and its OSDs children must carry; every element
        /// below OSDs is checked against id6_Item instead.
        /// </summary>
        private string id2_Item;
        
        private string id36_OSDPosConfigurationExtension;
        
        private string id33_Colorspace;
        
        private string id1_GetOSDsResponse;
        
        private string id17_OSDImgConfigurationExtension;
        
        private string id5_OSDConfiguration;
        
        private string id16_ImgPath;
        
        private string id11_TextString;
        
        private string id22_FontSize;
        
        private string id27_OSDColor;
        
        private string id7_token;
        
        /// <summary>
        /// One local name for three different Type children: inside OSDConfiguration it is parsed
        /// into the OSDType enum, while in the text and position configurations it is stored as raw
        /// text.
        /// </summary>
        private string id9_Type;
        
        private string id23_FontColor;
        
        /// <summary>
        /// Namespace that every recognised attribute in this reader is compared against, in each
        /// method that matches attributes by name.
        /// </summary>
        private string id3_Item;
        
        /// <summary>
        /// Local name of the repeated child of GetOSDsResponse; each occurrence becomes one array
        /// entry.
        /// </summary>
        private string id4_OSDs;
        
        private string id26_OSDTextConfigurationExtension;
        
        private string id19_IsPersistentText;
        
        private string id8_VideoSourceConfigurationToken;
        
        private string id15_OSDImgConfiguration;
        
        /// <summary>
        /// Namespace required on every element nested under OSDs and on any xsi:type given for the
        /// nested types.
        /// </summary>
        private string id6_Item;
        
        /// <summary>
        /// One local name shared by the Extension child of four types; which Read method parses it
        /// depends only on the enclosing method that matched it.
        /// </summary>
        private string id13_Extension;
        
        private string id25_PlainText;
        
        private string id28_Transparent;
        
        private string id10_Position;
        
        private string id38_x;
        
        private string id30_X;
        
        private string id34_OSDPosConfiguration;
        
        private string id24_BackgroundColor;
        
        private string id37_Vector;
        
        private string id21_TimeFormat;
        
        /// <summary>
        /// Entry point: moves to the first content node and, if it is the expected root element,
        /// returns the parsed GetOSDsResponse boxed as object, which the caller must cast.
        /// </summary>
        public object Read106_GetOSDsResponse() {
            object o = null;
            // MoveToContent skips the XML declaration, comments, processing instructions and
            // whitespace, so the check below looks at a real node.
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // A reference comparison is enough because the reader hands back names atomized in
                // the same name table InitIDs filled; a root with the right local name but another
                // namespace fails and is rejected below.
                if (((object)(Reader.LocalName) == (object)(this.id1_GetOSDsResponse) 
                            && (object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    // The root cannot be xsi:nil here, and any xsi:type on it is validated by the
                    // callee.
                    o = this.Read105_GetOSDsResponse(false, true);
                }
                else {
                    // A root element with any other name or namespace is rejected with an
                    // exception rather than skipped.
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                // When the first content node is not an element, for example an empty stream where
                // NodeType is None, the node goes to unknown-node handling with the expected
                // qualified name for diagnostics, and the method returns null.
                this.UnknownNode(null, @"http://www.onvif.org/ver20/media/wsdl:GetOSDsResponse");
            }
            return ((object)(o));
        }
        
        /// <summary>
        /// Builds a GetOSDsResponse from the current element: each OSDs child becomes one
        /// OSDConfiguration in document order, and the array is trimmed to the number actually
        /// read.
        /// </summary>
        private Ion.Services.Web.OnVif.Media2.GetOSDsResponse Read105_GetOSDsResponse(bool isNullable, bool checkType) {
            // xsi:type is read only when checkType is set; an element without xsi:type passes the
            // check below.
            System.Xml.XmlQualifiedName xsiType = ((checkType ? this.GetXsiType() : null));
            bool isNull = false;
            if (isNullable) {
                // ReadNull recognises and consumes an element marked xsi:nil; with isNullable
                // false this step is skipped.
                isNull = this.ReadNull();
            }
            // An xsi:type whose name or namespace differs from the expected pair throws from
            // CreateUnknownTypeException; no alternative types are accepted.
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id3_Item) 
                        || (object)(xsiType.Namespace) != (object)(this.id2_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Media2.GetOSDsResponse o = new Ion.Services.Web.OnVif.Media2.GetOSDsResponse();
            // a_0 is a growable buffer and ca_0 the count of filled slots; the buffer can be
            // longer than ca_0 until ShrinkArray trims it.
            Ion.Services.Web.OnVif.Common.OSDConfiguration[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            // The root has no attributes of its own, so every attribute other than a namespace
            // declaration is reported through unknown-node handling and not stored.
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }

            // MoveToElement returns from the last attribute to the element node, so IsEmptyElement
            // and ReadStartElement act on the element itself.
            Reader.MoveToElement();
            // For a self-closing root nothing was collected, so ShrinkArray with isNullable true
            // leaves OSDs null rather than an empty array.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.OSDs = ((Ion.Services.Web.OnVif.Common.OSDConfiguration[])(this.ShrinkArray(((System.Array)(a_0)), ca_0, typeof(Ion.Services.Web.OnVif.Common.OSDConfiguration), true)));
                return o;
            }
            // ReadStartElement consumes the start tag and MoveToContent skips whitespace and
            // comments, so the loop starts on the first child or the end tag.
            Reader.ReadStartElement();
            Reader.MoveToContent();
            // whileIterations0 and readerCount0 feed CheckReaderCount, which guards against a loop
            // pass that leaves the reader where it was.
            int whileIterations0 = 0;
            int readerCount0 = base.ReaderCount;
            // The loop ends at this element's closing tag or at end of input (None), so a
            // truncated document stops the loop instead of spinning.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((object)(Reader.LocalName) == (object)(this.id4_OSDs) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                        // EnsureArrayIndex returns the same buffer when slot ca_0 exists and a
                        // larger copy otherwise, so the store below stays in bounds; three OSDs
                        // children leave ca_0 at 3, with any spare slots left empty.
                        a_0 = ((Ion.Services.Web.OnVif.Common.OSDConfiguration[])(this.EnsureArrayIndex(((System.Array)(a_0)), ca_0, typeof(Ion.Services.Web.OnVif.Common.OSDConfiguration))));
                        a_0[ca_0++] = this.Read104_OSDConfiguration(false, true);
                    }
                    else {
                        // Elements with another name or namespace are skipped through unknown-node
                        // handling and do not end the loop; the string names the expected element
                        // for diagnostics.
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver20/media/wsdl:OSDs");
                    }
                }
                else {
                    // Non-element content such as stray text also goes to unknown-node handling.
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver20/media/wsdl:OSDs");
                }
                // Skips whitespace and comments after the child just handled so the loop test sees
                // the next real node.
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // ShrinkArray copies exactly ca_0 items into a new array when the buffer is longer, so
            // OSDs ends with no trailing empty slots; with no OSDs children it stays null.
            o.OSDs = ((Ion.Services.Web.OnVif.Common.OSDConfiguration[])(this.ShrinkArray(((System.Array)(a_0)), ca_0, typeof(Ion.Services.Web.OnVif.Common.OSDConfiguration), true)));
            // ReadEndElement consumes the closing tag, leaving the reader on the next sibling for
            // the caller.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds one OSDConfiguration: the token attribute fills token, any other attribute except
        /// namespace declarations is kept in AnyAttr, and six known children are each accepted at
        /// most once, in any order.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.OSDConfiguration Read104_OSDConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType ? this.GetXsiType() : null));
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id5_OSDConfiguration) 
                        || (object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.OSDConfiguration o = new Ion.Services.Web.OnVif.Common.OSDConfiguration();
            System.Xml.XmlAttribute[] a_0 = null;
            int ca_0 = 0;
            // Slot 0 marks the token attribute and slots 1 to 6 the six children; once a slot is
            // set, a repeat of that child falls through to unknown-node handling instead of
            // overwriting the first value.
            bool[] paramsRead = new bool[8];
            while (Reader.MoveToNextAttribute()) {
                if ((!paramsRead[0] 
                            && (((object)(Reader.LocalName) == (object)(this.id7_token)) 
                            && ((object)(Reader.NamespaceURI) == (object)(this.id3_Item))))) {
                    // The attribute text is stored as given, with no trimming or whitespace
                    // collapsing.
                    o.token = Reader.Value;
                    paramsRead[0] = true;
                }
                else if (!this.IsXmlnsAttribute(Reader.Name)) {
                    // Document.ReadNode copies the current attribute into an XmlAttribute
                    // belonging to the base class's XmlDocument, so it outlives the reader's
                    // position; ParseWsdlArrayType then handles a WSDL arrayType attribute if this
                    // is one.
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_0 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlAttribute))));
                    a_0[ca_0++] = attr;
                }
            }

            // AnyAttr is assigned here and again on each exit path; no attributes are added after
            // the attribute loop, so each assignment yields the same contents.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // A self-closing element keeps only its attributes; every child-based member stays as
            // the constructor left it.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Each branch needs the local name and the schema namespace held in id6_Item;
                    // the same local name in another namespace goes to unknown-node handling.
                    if (((!paramsRead[1] 
                                && ((object)(Reader.LocalName) == (object)(this.id8_VideoSourceConfigurationToken))) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // The token child is read as an OSDReference, whose trimmed text becomes
                        // its Value.
                        o.VideoSourceConfigurationToken = this.Read92_OSDReference(false, true);
                        paramsRead[1] = true;
                    }
                    else if (((!paramsRead[2] 
                                && ((object)(Reader.LocalName) == (object)(this.id9_Type))) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // ReadElementString takes the element's text and throws if the element has
                        // child elements; Read93_OSDType then maps that text to the enum and
                        // throws on any other spelling.
                        o.Type = this.Read93_OSDType(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else if (((!paramsRead[3] 
                                && ((object)(Reader.LocalName) == (object)(this.id10_Position))) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // Position is a nested element with its own Type, Pos and Extension
                        // children.
                        o.Position = this.Read96_OSDPosConfiguration(false, true);
                        paramsRead[3] = true;
                    }
                    else if (((!paramsRead[4] 
                                && ((object)(Reader.LocalName) == (object)(this.id11_TextString))) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // TextString holds the text settings, including font and colours.
                        o.TextString = this.Read100_OSDTextConfiguration(false, true);
                        paramsRead[4] = true;
                    }
                    else if (((!paramsRead[5] 
                                && ((object)(Reader.LocalName) == (object)(this.id12_Image))) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // Image holds the image path and an extension block.
                        o.Image = this.Read102_OSDImgConfiguration(false, true);
                        paramsRead[5] = true;
                    }
                    else if (((!paramsRead[6] 
                                && ((object)(Reader.LocalName) == (object)(this.id13_Extension))) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // The extension block keeps whatever children and attributes it contains
                        // as raw XML.
                        o.Extension = this.Read103_OSDConfigurationExtension(false, true);
                        paramsRead[6] = true;
                    }
                    else {
                        // The message lists the six expected children for diagnostics; the
                        // unexpected element is skipped so the loop moves on.
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:VideoSourceConfigurationToken, http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:Position, http://www.onvif.org/ver10/schema:TextString, http://www.onvif.org/ver10/schema:Image, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    // Text or other non-element content between children is treated the same way.
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:VideoSourceConfigurationToken, http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:Position, http://www.onvif.org/ver10/schema:TextString, http://www.onvif.org/ver10/schema:Image, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                // Counts this pass and compares the reader's progress so a pass that consumes
                // nothing is detected.
                base.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds an OSDConfigurationExtension whose content is fully open: every attribute except
        /// namespace declarations goes to AnyAttr, and every child element, whatever its name or
        /// namespace, is kept whole in Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.OSDConfigurationExtension Read103_OSDConfigurationExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType ? this.GetXsiType() : null));
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id14_OSDConfigurationExtension) 
                        || (object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.OSDConfigurationExtension o = new Ion.Services.Web.OnVif.Common.OSDConfigurationExtension();
            // Two buffers with their own counts: a_0 and ca_0 collect child elements, a_1 and ca_1
            // collect attributes.
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] a_1 = null;
            int ca_1 = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_1 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(((System.Array)(a_1)), ca_1, typeof(System.Xml.XmlAttribute))));
                    a_1[ca_1++] = attr;
                }
            }

            // Any and AnyAttr are set before the body so the object is complete if the element
            // turns out to be self-closing; the non-empty path replaces both after its loop.
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_1)), ca_1, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_1)), ca_1, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                // No name test is made here: any element child is accepted.
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    {
                        a_0 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlElement))));
                        // ReadXmlNode copies the current child with its whole subtree into an
                        // XmlElement and moves the reader past it, so nested content is kept
                        // intact.
                        a_0[ca_0++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                    }
                }
                else {
                    // Text and other non-element content is not kept; it goes to unknown-node
                    // handling with no expected names.
                    this.UnknownNode(((object)(o)), @"");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Final trim of both buffers; with no extra attributes or children the matching member
            // is null.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_1)), ca_1, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds an OSDImgConfiguration from the ImgPath and Extension children; attributes other
        /// than namespace declarations go to AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.OSDImgConfiguration Read102_OSDImgConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType ? this.GetXsiType() : null));
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id15_OSDImgConfiguration) 
                        || (object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.OSDImgConfiguration o = new Ion.Services.Web.OnVif.Common.OSDImgConfiguration();
            System.Xml.XmlAttribute[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_0 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlAttribute))));
                    a_0[ca_0++] = attr;
                }
            }

            // Set early so the self-closing path returns the attributes too.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // ImgPath is matched at most once; a second ImgPath is skipped.
                    if (((!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(this.id16_ImgPath))) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // CollapseWhitespace drops leading and trailing whitespace from the text
                        // before it is stored, so a path written on its own indented line is
                        // stored without the surrounding spaces or newlines.
                        o.ImgPath = this.CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (((!paramsRead[1] 
                                && ((object)(Reader.LocalName) == (object)(this.id13_Extension))) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // Extension is parsed as open content kept as raw XML.
                        o.Extension = this.Read101_OSDImgConfigurationExtension(false, true);
                        paramsRead[1] = true;
                    }
                    else {
                        // The message names the two expected children; the unexpected element is
                        // skipped.
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:ImgPath, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:ImgPath, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds an OSDImgConfigurationExtension with the same open-content rules as the other
        /// extension readers: raw attributes in AnyAttr, raw child elements in Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.OSDImgConfigurationExtension Read101_OSDImgConfigurationExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType ? this.GetXsiType() : null));
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id17_OSDImgConfigurationExtension) 
                        || (object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.OSDImgConfigurationExtension o = new Ion.Services.Web.OnVif.Common.OSDImgConfigurationExtension();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] a_1 = null;
            int ca_1 = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_1 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(((System.Array)(a_1)), ca_1, typeof(System.Xml.XmlAttribute))));
                    a_1[ca_1++] = attr;
                }
            }

            // Provisional values for the self-closing case; both are reassigned after the loop
            // when the element has a body.
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_1)), ca_1, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_1)), ca_1, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    {
                        a_0 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlElement))));
                        // Each child of any name is copied into an XmlElement and the reader moves
                        // past it.
                        a_0[ca_0++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                    }
                }
                else {
                    // Non-element content is skipped and dropped.
                    this.UnknownNode(((object)(o)), @"");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Both arrays are trimmed to their counts, or null when nothing was collected.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_1)), ca_1, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds an OSDTextConfiguration: the IsPersistentText attribute, other attributes into
        /// AnyAttr, and up to eight children matched once each in any order.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.OSDTextConfiguration Read100_OSDTextConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType ? this.GetXsiType() : null));
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id18_OSDTextConfiguration) 
                        || (object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.OSDTextConfiguration o = new Ion.Services.Web.OnVif.Common.OSDTextConfiguration();
            System.Xml.XmlAttribute[] a_0 = null;
            int ca_0 = 0;
            // Slots 0 to 7 track the eight children and slot 8 the IsPersistentText attribute.
            bool[] paramsRead = new bool[10];
            while (Reader.MoveToNextAttribute()) {
                if ((!paramsRead[8] 
                            && (((object)(Reader.LocalName) == (object)(this.id19_IsPersistentText)) 
                            && ((object)(Reader.NamespaceURI) == (object)(this.id3_Item))))) {
                    // XmlConvert.ToBoolean accepts true, false, 1 and 0 with surrounding
                    // whitespace and throws FormatException on anything else, such as True or yes,
                    // which aborts the whole read.
                    o.IsPersistentText = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    // Records that the attribute was present, which distinguishes an explicit
                    // false from an absent attribute.
                    o.IsPersistentTextSpecified = true;
                    paramsRead[8] = true;
                }
                else if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_0 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlAttribute))));
                    a_0[ca_0++] = attr;
                }
            }

            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(this.id9_Type))) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // Type is stored here as raw element text, not converted to an enum as in
                        // OSDConfiguration.
                        o.Type = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (((!paramsRead[1] 
                                && ((object)(Reader.LocalName) == (object)(this.id20_DateFormat))) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // DateFormat and TimeFormat are stored as the element text without
                        // trimming.
                        o.DateFormat = Reader.ReadElementString();
                        paramsRead[1] = true;
                    }
                    else if (((!paramsRead[2] 
                                && ((object)(Reader.LocalName) == (object)(this.id21_TimeFormat))) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        o.TimeFormat = Reader.ReadElementString();
                        paramsRead[2] = true;
                    }
                    else if (((!paramsRead[3] 
                                && ((object)(Reader.LocalName) == (object)(this.id22_FontSize))) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        {
                            // XmlConvert.ToInt32 allows surrounding whitespace and a sign: 12
                            // gives 12, while 12px throws FormatException and a value past the
                            // Int32 range throws OverflowException, ending the read.
                            o.FontSizeSpecified = true;
                            o.FontSize = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        }
                        paramsRead[3] = true;
                    }
                    else if (((!paramsRead[4] 
                                && ((object)(Reader.LocalName) == (object)(this.id23_FontColor))) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // FontColor and BackgroundColor share the same OSDColor reader, each with
                        // its own paramsRead slot.
                        o.FontColor = this.Read98_OSDColor(false, true);
                        paramsRead[4] = true;
                    }
                    else if (((!paramsRead[5] 
                                && ((object)(Reader.LocalName) == (object)(this.id24_BackgroundColor))) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        o.BackgroundColor = this.Read98_OSDColor(false, true);
                        paramsRead[5] = true;
                    }
                    else if (((!paramsRead[6] 
                                && ((object)(Reader.LocalName) == (object)(this.id25_PlainText))) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // PlainText is stored verbatim, so leading and trailing spaces in the text
                        // survive.
                        o.PlainText = Reader.ReadElementString();
                        paramsRead[6] = true;
                    }
                    else if (((!paramsRead[7] 
                                && ((object)(Reader.LocalName) == (object)(this.id13_Extension))) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // The text extension keeps its content as raw XML.
                        o.Extension = this.Read99_OSDTextConfigurationExtension(false, true);
                        paramsRead[7] = true;
                    }
                    else {
                        // The message lists all eight expected children; an unmatched or repeated
                        // child is skipped.
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:DateFormat, http://www.onvif.org/ver10/schema:TimeFormat, http://www.onvif.org/ver10/schema:FontSize, http://www.onvif.org/ver10/schema:FontColor, http://www.onvif.org/ver10/schema:BackgroundColor, http://www.onvif.org/ver10/schema:PlainText, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:DateFormat, http://www.onvif.org/ver10/schema:TimeFormat, http://www.onvif.org/ver10/schema:FontSize, http://www.onvif.org/ver10/schema:FontColor, http://www.onvif.org/ver10/schema:BackgroundColor, http://www.onvif.org/ver10/schema:PlainText, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds an OSDTextConfigurationExtension: any child elements are copied into Any and any
        /// non-namespace attributes into AnyAttr, with no names checked.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.OSDTextConfigurationExtension Read99_OSDTextConfigurationExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType ? this.GetXsiType() : null));
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id26_OSDTextConfigurationExtension) 
                        || (object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.OSDTextConfigurationExtension o = new Ion.Services.Web.OnVif.Common.OSDTextConfigurationExtension();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] a_1 = null;
            int ca_1 = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_1 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(((System.Array)(a_1)), ca_1, typeof(System.Xml.XmlAttribute))));
                    a_1[ca_1++] = attr;
                }
            }

            // Provisional values for the self-closing case, replaced after the loop otherwise.
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_1)), ca_1, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_1)), ca_1, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    {
                        a_0 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlElement))));
                        // The whole child subtree is captured as an XmlElement regardless of its
                        // name.
                        a_0[ca_0++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                    }
                }
                else {
                    // Text and other non-element content is skipped rather than stored.
                    this.UnknownNode(((object)(o)), @"");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Trims both buffers to their counts.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_1)), ca_1, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds an OSDColor: an optional Transparent attribute, other attributes into AnyAttr,
        /// and at most one Color child.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.OSDColor Read98_OSDColor(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType ? this.GetXsiType() : null));
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id27_OSDColor) 
                        || (object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.OSDColor o = new Ion.Services.Web.OnVif.Common.OSDColor();
            System.Xml.XmlAttribute[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                // Slot 1 guards the Transparent attribute and slot 0 the Color child.
                if ((!paramsRead[1] 
                            && (((object)(Reader.LocalName) == (object)(this.id28_Transparent)) 
                            && ((object)(Reader.NamespaceURI) == (object)(this.id3_Item))))) {
                    // ToInt32 requires a whole number: 50 parses, while 0.5 throws
                    // FormatException; TransparentSpecified marks that the attribute was present.
                    o.Transparent = System.Xml.XmlConvert.ToInt32(Reader.Value);
                    o.TransparentSpecified = true;
                    paramsRead[1] = true;
                }
                else if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_0 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlAttribute))));
                    a_0[ca_0++] = attr;
                }
            }

            // Set early so the self-closing path also returns the collected attributes.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(this.id29_Color))) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // The nested Color is read from attributes only.
                        o.Color = this.Read97_Color(false, true);
                        paramsRead[0] = true;
                    }
                    else {
                        // A second Color child, or any other child, is skipped through
                        // unknown-node handling.
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Color");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Color");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds a Color purely from the X, Y, Z and Colorspace attributes; this type keeps no raw
        /// attributes, so unknown attributes are reported and then dropped, and any content inside
        /// the element is skipped.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Color Read97_Color(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType ? this.GetXsiType() : null));
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id29_Color) 
                        || (object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.Color o = new Ion.Services.Web.OnVif.Common.Color();
            // One slot per accepted attribute, in the order X, Y, Z, Colorspace.
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute()) {
                if ((!paramsRead[0] 
                            && (((object)(Reader.LocalName) == (object)(this.id30_X)) 
                            && ((object)(Reader.NamespaceURI) == (object)(this.id3_Item))))) {
                    // XmlConvert.ToSingle uses invariant XML number formats: 0.5 and 1E2 parse,
                    // INF gives positive infinity, and 0,5 throws FormatException; this method
                    // sets no presence flag, so an absent X and an explicit 0 look alike.
                    o.X = System.Xml.XmlConvert.ToSingle(Reader.Value);
                    paramsRead[0] = true;
                }
                else if ((!paramsRead[1] 
                            && (((object)(Reader.LocalName) == (object)(this.id31_Y)) 
                            && ((object)(Reader.NamespaceURI) == (object)(this.id3_Item))))) {
                    o.Y = System.Xml.XmlConvert.ToSingle(Reader.Value);
                    paramsRead[1] = true;
                }
                else if ((!paramsRead[2] 
                            && (((object)(Reader.LocalName) == (object)(this.id32_Z)) 
                            && ((object)(Reader.NamespaceURI) == (object)(this.id3_Item))))) {
                    o.Z = System.Xml.XmlConvert.ToSingle(Reader.Value);
                    paramsRead[2] = true;
                }
                else if ((!paramsRead[3] 
                            && (((object)(Reader.LocalName) == (object)(this.id33_Colorspace)) 
                            && ((object)(Reader.NamespaceURI) == (object)(this.id3_Item))))) {
                    // CollapseWhitespace strips the surrounding whitespace from the colour space
                    // value before storing it.
                    o.Colorspace = this.CollapseWhitespace(Reader.Value);
                    paramsRead[3] = true;
                }
                else if (!this.IsXmlnsAttribute(Reader.Name)) {
                    // Any other attribute except namespace declarations goes to unknown-node
                    // handling; the message lists the four accepted attribute names.
                    UnknownNode(((object)(o)), @":X, :Y, :Z, :Colorspace");
                }
            }

            Reader.MoveToElement();
            // A self-closing Color returns at once with whatever attributes were read.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            // Color has no element content, so each child element or text node inside it is
            // skipped until the closing tag.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    {
                        UnknownNode(((object)(o)), "");
                    }
                }
                else {
                    UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Consumes the closing tag so OSDColor's loop continues after this element.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds an OSDPosConfiguration from its Type, Pos and Extension children; attributes
        /// other than namespace declarations go to AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.OSDPosConfiguration Read96_OSDPosConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType ? this.GetXsiType() : null));
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id34_OSDPosConfiguration) 
                        || (object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.OSDPosConfiguration o = new Ion.Services.Web.OnVif.Common.OSDPosConfiguration();
            System.Xml.XmlAttribute[] a_0 = null;
            int ca_0 = 0;
            // Slots 0 to 2 guard Type, Pos and Extension.
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_0 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlAttribute))));
                    a_0[ca_0++] = attr;
                }
            }

            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(this.id9_Type))) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // Type is kept as raw text without trimming or enum conversion.
                        o.Type = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (((!paramsRead[1] 
                                && ((object)(Reader.LocalName) == (object)(this.id35_Pos))) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // Pos is a Vector built from its x and y attributes.
                        o.Pos = this.Read94_Vector(false, true);
                        paramsRead[1] = true;
                    }
                    else if (((!paramsRead[2] 
                                && ((object)(Reader.LocalName) == (object)(this.id13_Extension))) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // The extension block is kept as raw XML.
                        o.Extension = this.Read95_OSDPosConfigurationExtension(false, true);
                        paramsRead[2] = true;
                    }
                    else {
                        // The message names the three expected children; other elements are
                        // skipped.
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:Pos, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:Pos, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds an OSDPosConfigurationExtension: all child elements go to Any and all
        /// non-namespace attributes to AnyAttr, without looking at their names.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.OSDPosConfigurationExtension Read95_OSDPosConfigurationExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType ? this.GetXsiType() : null));
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id36_OSDPosConfigurationExtension) 
                        || (object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.OSDPosConfigurationExtension o = new Ion.Services.Web.OnVif.Common.OSDPosConfigurationExtension();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] a_1 = null;
            int ca_1 = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_1 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(((System.Array)(a_1)), ca_1, typeof(System.Xml.XmlAttribute))));
                    a_1[ca_1++] = attr;
                }
            }

            // Provisional values for the self-closing case, replaced after the loop when the
            // element has a body.
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_1)), ca_1, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_1)), ca_1, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    {
                        a_0 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlElement))));
                        // Each child, with its subtree, is copied into an XmlElement.
                        a_0[ca_0++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                    }
                }
                else {
                    // Text and other non-element nodes are skipped and not kept.
                    this.UnknownNode(((object)(o)), @"");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Trims both buffers; empty collections come out as null.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_1)), ca_1, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds a Vector from optional x and y attributes; this type keeps no raw attributes, and
        /// anything inside the element is skipped.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Vector Read94_Vector(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType ? this.GetXsiType() : null));
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id37_Vector) 
                        || (object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.Vector o = new Ion.Services.Web.OnVif.Common.Vector();
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if ((!paramsRead[0] 
                            && (((object)(Reader.LocalName) == (object)(this.id38_x)) 
                            && ((object)(Reader.NamespaceURI) == (object)(this.id3_Item))))) {
                    // Parsed like the Color coordinates; for x set to -0.5 this stores -0.5 and
                    // sets xSpecified, while a missing y leaves y and ySpecified untouched by this
                    // method.
                    o.x = System.Xml.XmlConvert.ToSingle(Reader.Value);
                    o.xSpecified = true;
                    paramsRead[0] = true;
                }
                else if ((!paramsRead[1] 
                            && (((object)(Reader.LocalName) == (object)(this.id39_y)) 
                            && ((object)(Reader.NamespaceURI) == (object)(this.id3_Item))))) {
                    o.y = System.Xml.XmlConvert.ToSingle(Reader.Value);
                    o.ySpecified = true;
                    paramsRead[1] = true;
                }
                else if (!this.IsXmlnsAttribute(Reader.Name)) {
                    // Unknown attributes are reported with the two accepted names and then
                    // dropped.
                    UnknownNode(((object)(o)), @":x, :y");
                }
            }

            Reader.MoveToElement();
            // The usual form of Pos is self-closing, which returns here after the attributes.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            // Any element or text content inside the vector is skipped until its closing tag.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    {
                        UnknownNode(((object)(o)), "");
                    }
                }
                else {
                    UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Maps OSDType text to the enum by exact, case-sensitive match: Image gives OSDType.Image,
        /// while image or a value with surrounding spaces throws, since the caller passes the
        /// element text untrimmed.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.OSDType Read93_OSDType(string s) {
            switch (s) {
                case "Text":
                    return Ion.Services.Web.OnVif.Common.OSDType.Text;
                case "Image":
                    return Ion.Services.Web.OnVif.Common.OSDType.Image;
                case "Extended":
                    return Ion.Services.Web.OnVif.Common.OSDType.Extended;
                default:
                    // An empty element gives empty text, which also reaches this branch and
                    // throws.
                    throw this.CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.OSDType));
            }
        }
        
        /// <summary>
        /// Builds an OSDReference from an element with simple content: attributes except namespace
        /// declarations go to AnyAttr and the trimmed text becomes Value; child elements are not
        /// valid content and are skipped.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.OSDReference Read92_OSDReference(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType ? this.GetXsiType() : null));
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id40_OSDReference) 
                        || (object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.OSDReference o = new Ion.Services.Web.OnVif.Common.OSDReference();
            System.Xml.XmlAttribute[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_0 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlAttribute))));
                    a_0[ca_0++] = attr;
                }
            }

            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                // tmp8 restarts at null on every pass, so text read in a later pass replaces Value
                // rather than appending to it.
                string tmp8 = null;
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // A child element inside the reference is skipped through unknown-node
                    // handling.
                    this.UnknownNode(((object)(o)), "");
                }
                else if (((Reader.NodeType == System.Xml.XmlNodeType.Text) 
                            || (Reader.NodeType == System.Xml.XmlNodeType.CDATA) 
                            || (Reader.NodeType == System.Xml.XmlNodeType.Whitespace) 
                            || (Reader.NodeType == System.Xml.XmlNodeType.SignificantWhitespace))) {
                    // ReadString appends the run of adjacent text, CDATA and whitespace nodes to
                    // tmp8 and moves past them; Trim then removes the surrounding whitespace, so
                    // text with a leading space and a trailing newline around abc is stored as
                    // abc.
                    tmp8 = this.ReadString(tmp8).Trim();
                    o.Value = tmp8;
                }
                else {
                    // Comments, processing instructions and other node types are skipped the same
                    // way.
                    UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Attributes were all read before the body, so this trim yields the same array as the
            // early assignment.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Required override of the base class's abstract member; it registers nothing.
        /// </summary>
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Adds each name and namespace to the reader's name table and keeps the returned instance.
        /// NameTable.Add returns the string already stored when one with equal text exists, which
        /// makes the reference comparisons in every Read method equal to string comparisons. It has
        /// to run on the reader whose nodes are read: with another name table no comparison
        /// matches, and every element goes to unknown-node handling or throws.
        /// </summary>
        protected override void InitIDs() {
            this.id20_DateFormat = Reader.NameTable.Add(@"DateFormat");
            this.id31_Y = Reader.NameTable.Add(@"Y");
            this.id29_Color = Reader.NameTable.Add(@"Color");
            this.id12_Image = Reader.NameTable.Add(@"Image");
            this.id39_y = Reader.NameTable.Add(@"y");
            this.id14_OSDConfigurationExtension = Reader.NameTable.Add(@"OSDConfigurationExtension");
            this.id18_OSDTextConfiguration = Reader.NameTable.Add(@"OSDTextConfiguration");
            this.id35_Pos = Reader.NameTable.Add(@"Pos");
            this.id32_Z = Reader.NameTable.Add(@"Z");
            this.id40_OSDReference = Reader.NameTable.Add(@"OSDReference");
            // Namespace of the response root and its OSDs children.
            this.id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver20/media/wsdl");
            this.id36_OSDPosConfigurationExtension = Reader.NameTable.Add(@"OSDPosConfigurationExtension");
            this.id33_Colorspace = Reader.NameTable.Add(@"Colorspace");
            this.id1_GetOSDsResponse = Reader.NameTable.Add(@"GetOSDsResponse");
            this.id17_OSDImgConfigurationExtension = Reader.NameTable.Add(@"OSDImgConfigurationExtension");
            this.id5_OSDConfiguration = Reader.NameTable.Add(@"OSDConfiguration");
            this.id16_ImgPath = Reader.NameTable.Add(@"ImgPath");
            this.id11_TextString = Reader.NameTable.Add(@"TextString");
            this.id22_FontSize = Reader.NameTable.Add(@"FontSize");
            this.id27_OSDColor = Reader.NameTable.Add(@"OSDColor");
            this.id7_token = Reader.NameTable.Add(@"token");
            this.id9_Type = Reader.NameTable.Add(@"Type");
            this.id23_FontColor = Reader.NameTable.Add(@"FontColor");
            this.id3_Item = Reader.NameTable.Add(@"");
            this.id4_OSDs = Reader.NameTable.Add(@"OSDs");
            this.id26_OSDTextConfigurationExtension = Reader.NameTable.Add(@"OSDTextConfigurationExtension");
            this.id19_IsPersistentText = Reader.NameTable.Add(@"IsPersistentText");
            this.id8_VideoSourceConfigurationToken = Reader.NameTable.Add(@"VideoSourceConfigurationToken");
            this.id15_OSDImgConfiguration = Reader.NameTable.Add(@"OSDImgConfiguration");
            // Namespace of every nested configuration element and of the xsi:type names checked
            // for nested types.
            this.id6_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            this.id13_Extension = Reader.NameTable.Add(@"Extension");
            this.id25_PlainText = Reader.NameTable.Add(@"PlainText");
            this.id28_Transparent = Reader.NameTable.Add(@"Transparent");
            this.id10_Position = Reader.NameTable.Add(@"Position");
            this.id38_x = Reader.NameTable.Add(@"x");
            this.id30_X = Reader.NameTable.Add(@"X");
            this.id34_OSDPosConfiguration = Reader.NameTable.Add(@"OSDPosConfiguration");
            this.id24_BackgroundColor = Reader.NameTable.Add(@"BackgroundColor");
            this.id37_Vector = Reader.NameTable.Add(@"Vector");
            this.id21_TimeFormat = Reader.NameTable.Add(@"TimeFormat");
        }
    }
}
