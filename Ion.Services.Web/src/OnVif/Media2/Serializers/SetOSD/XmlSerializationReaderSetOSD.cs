/*
 * Turns an XML SetOSD request body into an Ion.Services.Web.OnVif.Media2.SetOSD object tree in one
 * forward pass over an XmlReader. Read106_SetOSD is the entry point and hands the root element to
 * one private reader per type. Each reader creates its object, consumes the attributes, then walks
 * the child elements and calls the reader for each nested type, so the call chain follows the
 * element nesting: SetOSD, then OSDConfiguration, then the position, text, image, color, vector,
 * reference and extension readers. Element and attribute names are matched by reference against
 * strings that InitIDs atomizes in the reader's name table, so InitIDs has to run before any read.
 * Unexpected content goes to UnknownNode, while the extension types keep unrecognised child
 * elements and attributes as raw XML nodes.
 */
#pragma warning disable 1591

namespace Ion.Services.Web.OnVif.Media2.Serializers.SetOSD {
    using System;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Every ReadNN method follows the same sequence: optional xsi:nil and xsi:type checks, an
    /// attribute loop, an empty-element shortcut, a child loop guarded by CheckReaderCount, then
    /// ReadEndElement. Each reader leaves the XmlReader just after the element it consumed, and
    /// that is what lets the caller's loop continue with the next sibling.
    /// </summary>
    public class XmlSerializationReaderSetOSD : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// These fields hold atomized names and namespace URIs, filled in by InitIDs. The readers
        /// compare Reader.LocalName and Reader.NamespaceURI to them with object reference equality,
        /// which works only because the XmlReader hands out names from the same name table. Until
        /// InitIDs runs the fields are null, and no comparison can match.
        /// </summary>
        string id20_DateFormat;
        string id31_Y;
        string id29_Color;
        string id12_Image;
        string id39_y;
        string id14_OSDConfigurationExtension;
        string id40_OSDReference;
        string id18_OSDTextConfiguration;
        string id35_Pos;
        string id32_Z;
        string id7_token;
        string id2_Item;
        string id33_Colorspace;
        string id36_OSDPosConfigurationExtension;
        string id17_OSDImgConfigurationExtension;
        string id5_OSDConfiguration;
        string id16_ImgPath;
        string id11_TextString;
        string id22_FontSize;
        string id27_OSDColor;
        string id1_SetOSD;
        string id9_Type;
        string id23_FontColor;
        string id3_Item;
        string id26_OSDTextConfigurationExtension;
        string id19_IsPersistentText;
        string id8_VideoSourceConfigurationToken;
        string id15_OSDImgConfiguration;
        string id6_Item;
        string id13_Extension;
        string id4_OSD;
        string id25_PlainText;
        string id28_Transparent;
        string id10_Position;
        string id38_x;
        string id30_X;
        string id34_OSDPosConfiguration;
        string id24_BackgroundColor;
        string id37_Vector;
        string id21_TimeFormat;
        
        /// <summary>
        /// Reads the document root and returns the parsed SetOSD as object. It returns null when
        /// the reader is not on an element after MoveToContent, for example at end of input. A root
        /// element with any other local name or namespace throws the exception built by
        /// CreateUnknownNodeException instead of being skipped.
        /// </summary>
        public object Read106_SetOSD() {
            object o = null;
            // MoveToContent skips a leading declaration, comments, processing instructions and
            // whitespace, so the NodeType test below sees the first content node.
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((object)Reader.LocalName == (object)this.id1_SetOSD) && ((object)Reader.NamespaceURI == (object)this.id2_Item)) {
                    // isNullable false means an xsi:nil on the root is not consulted, and
                    // checkType true makes the callee validate any xsi:type attribute.
                    o = this.Read105_SetOSD(false, true);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                // Non-element content is reported with the expected qualified name and o stays
                // null, so the caller receives null rather than an exception.
                this.UnknownNode(null, "http://www.onvif.org/ver20/media/wsdl:SetOSD");
            }
            return (object)o;
        }
        
        /// <summary>
        /// Builds a SetOSD from the current element. SetOSD maps no attributes and a single child
        /// element, OSD, which goes to o.OSD. A second OSD child, or any other child, is passed to
        /// UnknownNode.
        /// </summary>
        private Ion.Services.Web.OnVif.Media2.SetOSD Read105_SetOSD(bool isNullable, bool checkType) {
            // GetXsiType reads the xsi:type attribute when present, and ReadNull, consulted only
            // when isNullable is true, tests xsi:nil. Both read attributes before the attribute
            // loop below walks them.
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType) {
            // An absent xsi:type passes. A present one must equal id3_Item in the id2_Item
            // namespace exactly, otherwise deserialization stops with CreateUnknownTypeException.
            if (((object)xsiType == null) || ((xsiType.Name == this.id3_Item) && (xsiType.Namespace == this.id2_Item))) {
            }
            else
                throw this.CreateUnknownTypeException(xsiType);
            }
            // A nil element yields null before any object is allocated. This branch can only be
            // reached when the caller passed isNullable true.
            if ((isNull == true)) return null;
            Ion.Services.Web.OnVif.Media2.SetOSD o = new Ion.Services.Web.OnVif.Media2.SetOSD();
            // One flag per accepted member. Once a flag is set, a repeated element of the same
            // name no longer matches and falls through to UnknownNode, so the first occurrence
            // wins.
            bool[] paramsRead = new bool[1];
            // Attributes are scanned first because they are only reachable while the reader sits
            // on the start tag. Since SetOSD maps no attributes, anything that is not an xmlns
            // declaration is handed to UnknownNode.
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode((object)o);
                }
            }
            // MoveToNextAttribute leaves the reader on the last attribute. MoveToElement returns
            // it to the start tag so that IsEmptyElement and ReadStartElement act on the element
            // itself.
            Reader.MoveToElement();
            // A self-closing SetOSD element has no end tag, so it is skipped whole and returned
            // with OSD unset. Going through ReadStartElement and the child loop here would misread
            // whatever nodes follow.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            // whileIterations0 and readerCount0 feed CheckReaderCount, which lets the base class
            // notice a loop in which the reader has stopped advancing instead of spinning forever.
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            // The loop ends at this element's end tag, or at None when the input runs out before
            // it.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Names are compared by reference to the atomized fields, so a child in
                    // another namespace with the same local name does not match.
                    if ((!paramsRead[0] && ((object)Reader.LocalName == (object)this.id4_OSD) && ((object)Reader.NamespaceURI == (object)this.id2_Item))) {
                        o.OSD = this.Read104_OSDConfiguration(false, true);
                        paramsRead[0] = true;
                    }
                    else {
                        this.UnknownNode((object)o, "http://www.onvif.org/ver20/media/wsdl:OSD");
                    }
                }
                else {
                    this.UnknownNode((object)o, "http://www.onvif.org/ver20/media/wsdl:OSD");
                }
                // Skips whitespace and comments so the next test sees the following element or the
                // end tag.
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Consumes the SetOSD end tag, leaving the reader after the element for the caller.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds an OSDConfiguration. The token attribute goes to o.token and other non-xmlns
        /// attributes are kept as XmlAttribute nodes in o.AnyAttr. Six child elements in the
        /// id6_Item namespace are each accepted once, in any order, and sent to their type readers.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.OSDConfiguration Read104_OSDConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType) {
            if (((object)xsiType == null) || ((xsiType.Name == this.id5_OSDConfiguration) && (xsiType.Namespace == this.id6_Item))) {
            }
            else
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) return null;
            Ion.Services.Web.OnVif.Common.OSDConfiguration o = new Ion.Services.Web.OnVif.Common.OSDConfiguration();
            // a_0 is a growable buffer of foreign attributes and ca_0 is its fill count.
            // EnsureArrayIndex enlarges the array when ca_0 reaches its length, and ShrinkArray
            // later trims it to exactly ca_0 items.
            System.Xml.XmlAttribute[] a_0 = null;
            int ca_0 = 0;
            // Index 0 tracks the token attribute, and indices 1 to 6 track the child elements in
            // the order they are tested below.
            bool[] paramsRead = new bool[8];
            while (Reader.MoveToNextAttribute()) {
                // Only the first matching token attribute is taken, as the raw attribute value
                // with no trimming. A second one falls to the branch below and lands in AnyAttr.
                if ((!paramsRead[0] && ((object)Reader.LocalName == (object)this.id7_token) && ((object)Reader.NamespaceURI == (object)this.id3_Item))) {
                    o.token = Reader.Value;
                    paramsRead[0] = true;
                }
                else if (!this.IsXmlnsAttribute(Reader.Name)) {
                    // Document.ReadNode copies the current attribute into an XmlAttribute, so its
                    // value survives after the reader moves on. ParseWsdlArrayType then inspects
                    // it for a wsdl arrayType annotation.
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    this.ParseWsdlArrayType(attr);
                    a_0 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlAttribute));
                    // The post-increment stores at index ca_0 and then advances the count. For
                    // example, with two attributes already held, the third lands in a_0[2] and
                    // ca_0 becomes 3.
                    a_0[ca_0++] = attr;
                }
            }
            // AnyAttr is assigned here, before the early return and again after the child loop.
            // ShrinkArray with isNullable true yields null when no foreign attribute was
            // collected, and otherwise an array of exactly ca_0 items.
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            // An empty OSDConfiguration element carries only attributes. The object returns with
            // token and AnyAttr set and every child-based member left at its default.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlAttribute), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            // Children are matched in any order. Each branch checks its flag first, so at most one
            // of each kind is taken.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((!paramsRead[1] && ((object)Reader.LocalName == (object)this.id8_VideoSourceConfigurationToken) && ((object)Reader.NamespaceURI == (object)this.id6_Item))) {
                        // VideoSourceConfigurationToken is read as a full OSDReference element,
                        // with its text plus any extra attributes, not as a plain string.
                        o.VideoSourceConfigurationToken = this.Read92_OSDReference(false, true);
                        paramsRead[1] = true;
                    }
                    else if ((!paramsRead[2] && ((object)Reader.LocalName == (object)this.id9_Type) && ((object)Reader.NamespaceURI == (object)this.id6_Item))) {
                        // ReadElementString returns the element's text and moves past it.
                        // Read93_OSDType then maps that text to the enum and throws on anything
                        // else.
                        o.Type = this.Read93_OSDType(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else if ((!paramsRead[3] && ((object)Reader.LocalName == (object)this.id10_Position) && ((object)Reader.NamespaceURI == (object)this.id6_Item))) {
                        // Position, TextString and Image each go to a nested reader that consumes
                        // the whole element, so on return the reader already sits after that
                        // child.
                        o.Position = this.Read96_OSDPosConfiguration(false, true);
                        paramsRead[3] = true;
                    }
                    else if ((!paramsRead[4] && ((object)Reader.LocalName == (object)this.id11_TextString) && ((object)Reader.NamespaceURI == (object)this.id6_Item))) {
                        o.TextString = this.Read100_OSDTextConfiguration(false, true);
                        paramsRead[4] = true;
                    }
                    else if ((!paramsRead[5] && ((object)Reader.LocalName == (object)this.id12_Image) && ((object)Reader.NamespaceURI == (object)this.id6_Item))) {
                        o.Image = this.Read102_OSDImgConfiguration(false, true);
                        paramsRead[5] = true;
                    }
                    else if ((!paramsRead[6] && ((object)Reader.LocalName == (object)this.id13_Extension) && ((object)Reader.NamespaceURI == (object)this.id6_Item))) {
                        // Extension content is preserved rather than interpreted;
                        // Read103_OSDConfigurationExtension keeps it as raw nodes.
                        o.Extension = this.Read103_OSDConfigurationExtension(false, true);
                        paramsRead[6] = true;
                    }
                    else {
                        // The string lists the expected qualified names and is used only when
                        // reporting the unexpected node. A duplicate of a child already read also
                        // ends up here, because its flag is set.
                        this.UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:VideoSourceConfigurationToken, http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:Position, http://www.onvif.org/ver10/schema:TextString, http://www.onvif.org/ver10/schema:Image, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    // Non-element content, such as stray text between children, is also reported
                    // and skipped.
                    this.UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:VideoSourceConfigurationToken, http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:Position, http://www.onvif.org/ver10/schema:TextString, http://www.onvif.org/ver10/schema:Image, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlAttribute), true);
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an open-content extension that maps no named members. Every attribute except xmlns
        /// declarations is kept in o.AnyAttr, and every child element, whatever its name or
        /// namespace, is kept as an XmlElement in o.Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.OSDConfigurationExtension Read103_OSDConfigurationExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType) {
            if (((object)xsiType == null) || ((xsiType.Name == this.id14_OSDConfigurationExtension) && (xsiType.Namespace == this.id6_Item))) {
            }
            else
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) return null;
            Ion.Services.Web.OnVif.Common.OSDConfigurationExtension o = new Ion.Services.Web.OnVif.Common.OSDConfigurationExtension();
            // a_0 collects child elements and a_1 collects attributes, each with its own fill
            // count. The two are trimmed separately into Any and AnyAttr.
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] a_1 = null;
            int ca_1 = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    this.ParseWsdlArrayType(attr);
                    a_1 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_1, ca_1, typeof(System.Xml.XmlAttribute));
                    a_1[ca_1++] = attr;
                }
            }
            // Any is set before any child is read, while ca_0 is still 0, so it starts out null.
            // It is overwritten once the children are in.
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            // For a self-closing extension element, both arrays are finalized from what the
            // attribute loop gathered, so Any stays null.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_0 = (System.Xml.XmlElement[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement));
                    // ReadXmlNode(false) builds the whole child subtree as a DOM node and advances
                    // past it, so nested content of any depth is kept without being inspected. The
                    // cast to XmlElement relies on the NodeType test above.
                    a_0[ca_0++] = (System.Xml.XmlElement)this.ReadXmlNode(false);
                }
                else {
                    // Text or other non-element content inside an extension has no member to go
                    // to, so it is reported through UnknownNode with an empty expected-name list.
                    this.UnknownNode((object)o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
            // Both arrays are shrunk to their fill counts. For example, two captured children give
            // an Any of length 2 even if the buffer grew larger.
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an OSDImgConfiguration. All non-xmlns attributes go to o.AnyAttr, ImgPath is taken
        /// as text, and Extension is delegated to Read101_OSDImgConfigurationExtension. Each child
        /// is accepted once, in either order.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.OSDImgConfiguration Read102_OSDImgConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType) {
            if (((object)xsiType == null) || ((xsiType.Name == this.id15_OSDImgConfiguration) && (xsiType.Namespace == this.id6_Item))) {
            }
            else
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) return null;
            Ion.Services.Web.OnVif.Common.OSDImgConfiguration o = new Ion.Services.Web.OnVif.Common.OSDImgConfiguration();
            System.Xml.XmlAttribute[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    this.ParseWsdlArrayType(attr);
                    a_0 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlAttribute));
                    a_0[ca_0++] = attr;
                }
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlAttribute), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((!paramsRead[0] && ((object)Reader.LocalName == (object)this.id16_ImgPath) && ((object)Reader.NamespaceURI == (object)this.id6_Item))) {
                        // CollapseWhitespace normalizes the whitespace of the path text before
                        // storing it. Most other string members in these readers use plain
                        // ReadElementString instead.
                        o.ImgPath = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if ((!paramsRead[1] && ((object)Reader.LocalName == (object)this.id13_Extension) && ((object)Reader.NamespaceURI == (object)this.id6_Item))) {
                        o.Extension = this.Read101_OSDImgConfigurationExtension(false, true);
                        paramsRead[1] = true;
                    }
                    else {
                        // Anything other than the first ImgPath and the first Extension is
                        // reported and skipped.
                        this.UnknownNode((object)o, "http://www.onvif.org/ver10/schema:ImgPath, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    this.UnknownNode((object)o, "http://www.onvif.org/ver10/schema:ImgPath, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlAttribute), true);
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Uses the same open-content approach as Read103_OSDConfigurationExtension, producing an
        /// OSDImgConfigurationExtension whose Any and AnyAttr hold every child element and every
        /// non-xmlns attribute.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.OSDImgConfigurationExtension Read101_OSDImgConfigurationExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType) {
            if (((object)xsiType == null) || ((xsiType.Name == this.id17_OSDImgConfigurationExtension) && (xsiType.Namespace == this.id6_Item))) {
            }
            else
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) return null;
            Ion.Services.Web.OnVif.Common.OSDImgConfigurationExtension o = new Ion.Services.Web.OnVif.Common.OSDImgConfigurationExtension();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] a_1 = null;
            int ca_1 = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    this.ParseWsdlArrayType(attr);
                    a_1 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_1, ca_1, typeof(System.Xml.XmlAttribute));
                    a_1[ca_1++] = attr;
                }
            }
            // Any is assigned before the children are read and reassigned afterwards; only the
            // final assignment carries the captured elements.
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations4 = 0;
            int readerCount4 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_0 = (System.Xml.XmlElement[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement));
                    // Each child element becomes one entry of Any, in document order.
                    a_0[ca_0++] = (System.Xml.XmlElement)this.ReadXmlNode(false);
                }
                else {
                    // Non-element content has no member to hold it, so it is reported.
                    this.UnknownNode((object)o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
            // The trimmed arrays replace the provisional values set before the loop.
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an OSDTextConfiguration. The IsPersistentText attribute is parsed as an xs:boolean
        /// and other non-xmlns attributes go to AnyAttr. Eight child elements are accepted once
        /// each: Type, DateFormat, TimeFormat and PlainText as raw text, FontSize as an integer,
        /// FontColor and BackgroundColor through the shared color reader, and Extension through
        /// Read99_OSDTextConfigurationExtension.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.OSDTextConfiguration Read100_OSDTextConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType) {
            if (((object)xsiType == null) || ((xsiType.Name == this.id18_OSDTextConfiguration) && (xsiType.Namespace == this.id6_Item))) {
            }
            else
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) return null;
            Ion.Services.Web.OnVif.Common.OSDTextConfiguration o = new Ion.Services.Web.OnVif.Common.OSDTextConfiguration();
            System.Xml.XmlAttribute[] a_0 = null;
            int ca_0 = 0;
            // Indices 0 to 7 track the child elements in test order, and index 8 tracks the
            // IsPersistentText attribute.
            bool[] paramsRead = new bool[10];
            while (Reader.MoveToNextAttribute()) {
                if ((!paramsRead[8] && ((object)Reader.LocalName == (object)this.id19_IsPersistentText) && ((object)Reader.NamespaceURI == (object)this.id3_Item))) {
                    // XmlConvert.ToBoolean accepts true, false, 1 and 0, and a value such as yes
                    // throws a FormatException that ends deserialization. The Specified flag
                    // records that the attribute was present, since false alone would not tell
                    // absent from false.
                    o.IsPersistentText = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.IsPersistentTextSpecified = true;
                    paramsRead[8] = true;
                }
                else if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    this.ParseWsdlArrayType(attr);
                    a_0 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlAttribute));
                    a_0[ca_0++] = attr;
                }
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            // A self-closing element keeps only what the attributes supplied, so FontSizeSpecified
            // stays false.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlAttribute), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations5 = 0;
            int readerCount5 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((!paramsRead[0] && ((object)Reader.LocalName == (object)this.id9_Type) && ((object)Reader.NamespaceURI == (object)this.id6_Item))) {
                        // Type here is kept as the raw string and is not mapped through
                        // Read93_OSDType, unlike OSDConfiguration.Type.
                        o.Type = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if ((!paramsRead[1] && ((object)Reader.LocalName == (object)this.id20_DateFormat) && ((object)Reader.NamespaceURI == (object)this.id6_Item))) {
                        o.DateFormat = Reader.ReadElementString();
                        paramsRead[1] = true;
                    }
                    else if ((!paramsRead[2] && ((object)Reader.LocalName == (object)this.id21_TimeFormat) && ((object)Reader.NamespaceURI == (object)this.id6_Item))) {
                        o.TimeFormat = Reader.ReadElementString();
                        paramsRead[2] = true;
                    }
                    else if ((!paramsRead[3] && ((object)Reader.LocalName == (object)this.id22_FontSize) && ((object)Reader.NamespaceURI == (object)this.id6_Item))) {
                        // FontSizeSpecified marks presence, since a FontSize of 0 would otherwise
                        // look the same as an absent element. XmlConvert.ToInt32 throws on text
                        // such as 12.5, or on a value outside the Int32 range such as 3000000000.
                        o.FontSizeSpecified = true;
                        o.FontSize = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[3] = true;
                    }
                    else if ((!paramsRead[4] && ((object)Reader.LocalName == (object)this.id23_FontColor) && ((object)Reader.NamespaceURI == (object)this.id6_Item))) {
                        // FontColor and BackgroundColor share Read98_OSDColor; the separate flags
                        // 4 and 5 let each appear once.
                        o.FontColor = this.Read98_OSDColor(false, true);
                        paramsRead[4] = true;
                    }
                    else if ((!paramsRead[5] && ((object)Reader.LocalName == (object)this.id24_BackgroundColor) && ((object)Reader.NamespaceURI == (object)this.id6_Item))) {
                        o.BackgroundColor = this.Read98_OSDColor(false, true);
                        paramsRead[5] = true;
                    }
                    else if ((!paramsRead[6] && ((object)Reader.LocalName == (object)this.id25_PlainText) && ((object)Reader.NamespaceURI == (object)this.id6_Item))) {
                        // PlainText is stored exactly as ReadElementString returns it, whitespace
                        // included.
                        o.PlainText = Reader.ReadElementString();
                        paramsRead[6] = true;
                    }
                    else if ((!paramsRead[7] && ((object)Reader.LocalName == (object)this.id13_Extension) && ((object)Reader.NamespaceURI == (object)this.id6_Item))) {
                        o.Extension = this.Read99_OSDTextConfigurationExtension(false, true);
                        paramsRead[7] = true;
                    }
                    else {
                        // The reported names cover all eight children, and a repeated child lands
                        // here too.
                        this.UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:DateFormat, http://www.onvif.org/ver10/schema:TimeFormat, http://www.onvif.org/ver10/schema:FontSize, http://www.onvif.org/ver10/schema:FontColor, http://www.onvif.org/ver10/schema:BackgroundColor, http://www.onvif.org/ver10/schema:PlainText, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    this.UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:DateFormat, http://www.onvif.org/ver10/schema:TimeFormat, http://www.onvif.org/ver10/schema:FontSize, http://www.onvif.org/ver10/schema:FontColor, http://www.onvif.org/ver10/schema:BackgroundColor, http://www.onvif.org/ver10/schema:PlainText, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations5, ref readerCount5);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlAttribute), true);
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// The open-content extension for text configuration, read the same way as the other
        /// extension readers. It has no named members, and child elements and non-xmlns attributes
        /// are preserved as DOM nodes.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.OSDTextConfigurationExtension Read99_OSDTextConfigurationExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType) {
            if (((object)xsiType == null) || ((xsiType.Name == this.id26_OSDTextConfigurationExtension) && (xsiType.Namespace == this.id6_Item))) {
            }
            else
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) return null;
            Ion.Services.Web.OnVif.Common.OSDTextConfigurationExtension o = new Ion.Services.Web.OnVif.Common.OSDTextConfigurationExtension();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] a_1 = null;
            int ca_1 = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    this.ParseWsdlArrayType(attr);
                    a_1 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_1, ca_1, typeof(System.Xml.XmlAttribute));
                    a_1[ca_1++] = attr;
                }
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations6 = 0;
            int readerCount6 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_0 = (System.Xml.XmlElement[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement));
                    // Nested child elements are copied whole and are not checked against any
                    // expected name.
                    a_0[ca_0++] = (System.Xml.XmlElement)this.ReadXmlNode(false);
                }
                else {
                    this.UnknownNode((object)o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations6, ref readerCount6);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an OSDColor. The Transparent attribute is parsed as an int with a Specified flag,
        /// other non-xmlns attributes go to AnyAttr, and a single Color child is delegated to
        /// Read97_Color.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.OSDColor Read98_OSDColor(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType) {
            if (((object)xsiType == null) || ((xsiType.Name == this.id27_OSDColor) && (xsiType.Namespace == this.id6_Item))) {
            }
            else
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) return null;
            Ion.Services.Web.OnVif.Common.OSDColor o = new Ion.Services.Web.OnVif.Common.OSDColor();
            System.Xml.XmlAttribute[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                if ((!paramsRead[1] && ((object)Reader.LocalName == (object)this.id28_Transparent) && ((object)Reader.NamespaceURI == (object)this.id3_Item))) {
                    // XmlConvert.ToInt32 parses the attribute text, so "50" gives 50.
                    // TransparentSpecified is set only after parsing succeeds, so a bad value
                    // throws without marking the member present.
                    o.Transparent = System.Xml.XmlConvert.ToInt32(Reader.Value);
                    o.TransparentSpecified = true;
                    paramsRead[1] = true;
                }
                else if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    this.ParseWsdlArrayType(attr);
                    a_0 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlAttribute));
                    a_0[ca_0++] = attr;
                }
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            // An element without content returns with Color null.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlAttribute), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations7 = 0;
            int readerCount7 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((!paramsRead[0] && ((object)Reader.LocalName == (object)this.id29_Color) && ((object)Reader.NamespaceURI == (object)this.id6_Item))) {
                        // Color children beyond the first are reported, not merged.
                        o.Color = this.Read97_Color(false, true);
                        paramsRead[0] = true;
                    }
                    else {
                        this.UnknownNode((object)o, "http://www.onvif.org/ver10/schema:Color");
                    }
                }
                else {
                    this.UnknownNode((object)o, "http://www.onvif.org/ver10/schema:Color");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations7, ref readerCount7);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlAttribute), true);
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a Color entirely from the X, Y, Z and Colorspace attributes. Unlike the OSD
        /// readers it has no AnyAttr, so any other non-xmlns attribute is reported through
        /// UnknownNode and dropped, and any child content is reported and skipped.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Color Read97_Color(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType) {
            if (((object)xsiType == null) || ((xsiType.Name == this.id29_Color) && (xsiType.Namespace == this.id6_Item))) {
            }
            else
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) return null;
            Ion.Services.Web.OnVif.Common.Color o = new Ion.Services.Web.OnVif.Common.Color();
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute()) {
                if ((!paramsRead[0] && ((object)Reader.LocalName == (object)this.id30_X) && ((object)Reader.NamespaceURI == (object)this.id3_Item))) {
                    // XmlConvert.ToSingle parses invariant-culture floats: "0.5" gives 0.5f and
                    // "INF" gives positive infinity, while "0,5" throws. X, Y and Z carry no
                    // Specified flag, so an absent component stays 0.
                    o.X = System.Xml.XmlConvert.ToSingle(Reader.Value);
                    paramsRead[0] = true;
                }
                else if ((!paramsRead[1] && ((object)Reader.LocalName == (object)this.id31_Y) && ((object)Reader.NamespaceURI == (object)this.id3_Item))) {
                    o.Y = System.Xml.XmlConvert.ToSingle(Reader.Value);
                    paramsRead[1] = true;
                }
                else if ((!paramsRead[2] && ((object)Reader.LocalName == (object)this.id32_Z) && ((object)Reader.NamespaceURI == (object)this.id3_Item))) {
                    o.Z = System.Xml.XmlConvert.ToSingle(Reader.Value);
                    paramsRead[2] = true;
                }
                else if ((!paramsRead[3] && ((object)Reader.LocalName == (object)this.id33_Colorspace) && ((object)Reader.NamespaceURI == (object)this.id3_Item))) {
                    // Colorspace is whitespace-normalized and otherwise kept as text.
                    o.Colorspace = CollapseWhitespace(Reader.Value);
                    paramsRead[3] = true;
                }
                else if (!this.IsXmlnsAttribute(Reader.Name)) {
                    // The expected-name list names the four attributes; any other attribute is
                    // lost after being reported.
                    this.UnknownNode((object)o, ":X, :Y, :Z, :Colorspace");
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations8 = 0;
            int readerCount8 = ReaderCount;
            // Color maps no child nodes, so every element or text inside it is reported and
            // skipped until the end tag.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    this.UnknownNode((object)o, "");
                }
                else {
                    this.UnknownNode((object)o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations8, ref readerCount8);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an OSDPosConfiguration. Non-xmlns attributes go to AnyAttr, Type is kept as raw
        /// text, Pos goes to Read94_Vector and Extension to Read95_OSDPosConfigurationExtension.
        /// Each child is accepted once, in any order.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.OSDPosConfiguration Read96_OSDPosConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType) {
            if (((object)xsiType == null) || ((xsiType.Name == this.id34_OSDPosConfiguration) && (xsiType.Namespace == this.id6_Item))) {
            }
            else
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) return null;
            Ion.Services.Web.OnVif.Common.OSDPosConfiguration o = new Ion.Services.Web.OnVif.Common.OSDPosConfiguration();
            System.Xml.XmlAttribute[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    this.ParseWsdlArrayType(attr);
                    a_0 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlAttribute));
                    a_0[ca_0++] = attr;
                }
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlAttribute), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations9 = 0;
            int readerCount9 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((!paramsRead[0] && ((object)Reader.LocalName == (object)this.id9_Type) && ((object)Reader.NamespaceURI == (object)this.id6_Item))) {
                        // Type is a string member here, so no enum check is applied.
                        o.Type = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if ((!paramsRead[1] && ((object)Reader.LocalName == (object)this.id35_Pos) && ((object)Reader.NamespaceURI == (object)this.id6_Item))) {
                        // Pos is read with checkType true, so an xsi:type on it must name Vector
                        // in the id6_Item namespace.
                        o.Pos = this.Read94_Vector(false, true);
                        paramsRead[1] = true;
                    }
                    else if ((!paramsRead[2] && ((object)Reader.LocalName == (object)this.id13_Extension) && ((object)Reader.NamespaceURI == (object)this.id6_Item))) {
                        o.Extension = this.Read95_OSDPosConfigurationExtension(false, true);
                        paramsRead[2] = true;
                    }
                    else {
                        this.UnknownNode((object)o, "http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:Pos, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    this.UnknownNode((object)o, "http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:Pos, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations9, ref readerCount9);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlAttribute), true);
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// The extension reader for position configuration, using the same approach as the other
        /// extension readers: everything inside is preserved in Any and AnyAttr as DOM nodes.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.OSDPosConfigurationExtension Read95_OSDPosConfigurationExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType) {
            if (((object)xsiType == null) || ((xsiType.Name == this.id36_OSDPosConfigurationExtension) && (xsiType.Namespace == this.id6_Item))) {
            }
            else
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) return null;
            Ion.Services.Web.OnVif.Common.OSDPosConfigurationExtension o = new Ion.Services.Web.OnVif.Common.OSDPosConfigurationExtension();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] a_1 = null;
            int ca_1 = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    this.ParseWsdlArrayType(attr);
                    a_1 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_1, ca_1, typeof(System.Xml.XmlAttribute));
                    a_1[ca_1++] = attr;
                }
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations10 = 0;
            int readerCount10 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_0 = (System.Xml.XmlElement[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement));
                    // ReadXmlNode consumes the child and its subtree, which is what moves the
                    // reader forward between CheckReaderCount calls.
                    a_0[ca_0++] = (System.Xml.XmlElement)this.ReadXmlNode(false);
                }
                else {
                    this.UnknownNode((object)o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations10, ref readerCount10);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a Vector from its x and y attributes, each parsed with XmlConvert.ToSingle and
        /// paired with a Specified flag. Other non-xmlns attributes and all child content are
        /// reported and dropped.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Vector Read94_Vector(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType) {
            if (((object)xsiType == null) || ((xsiType.Name == this.id37_Vector) && (xsiType.Namespace == this.id6_Item))) {
            }
            else
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) return null;
            Ion.Services.Web.OnVif.Common.Vector o = new Ion.Services.Web.OnVif.Common.Vector();
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if ((!paramsRead[0] && ((object)Reader.LocalName == (object)this.id38_x) && ((object)Reader.NamespaceURI == (object)this.id3_Item))) {
                    // xSpecified is set only after a successful parse. With only y="0.25" present,
                    // the result has x 0 with xSpecified false and y 0.25 with ySpecified true.
                    o.x = System.Xml.XmlConvert.ToSingle(Reader.Value);
                    o.xSpecified = true;
                    paramsRead[0] = true;
                }
                else if ((!paramsRead[1] && ((object)Reader.LocalName == (object)this.id39_y) && ((object)Reader.NamespaceURI == (object)this.id3_Item))) {
                    o.y = System.Xml.XmlConvert.ToSingle(Reader.Value);
                    o.ySpecified = true;
                    paramsRead[1] = true;
                }
                else if (!this.IsXmlnsAttribute(Reader.Name)) {
                    // Lowercase x and y are matched case-sensitively, so an attribute named X on a
                    // Vector ends up here.
                    this.UnknownNode((object)o, ":x, :y");
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations11 = 0;
            int readerCount11 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    this.UnknownNode((object)o, "");
                }
                else {
                    this.UnknownNode((object)o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations11, ref readerCount11);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Maps element text to OSDType by exact, case-sensitive comparison, accepting only "Text",
        /// "Image" and "Extended". Because the caller passes ReadElementString output untrimmed,
        /// "text" or " Text" with a leading space reaches the default branch and throws the
        /// exception built by CreateUnknownConstantException.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.OSDType Read93_OSDType(string s) {
            switch (s) {
                case @"Text": return Ion.Services.Web.OnVif.Common.OSDType.Text;
                case @"Image": return Ion.Services.Web.OnVif.Common.OSDType.Image;
                case @"Extended": return Ion.Services.Web.OnVif.Common.OSDType.Extended;
                default: throw this.CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.OSDType));
            }
        }

        /// <summary>
        /// Reads an OSDReference whose content is a text value. Non-xmlns attributes go to AnyAttr,
        /// text, CDATA and whitespace nodes become o.Value after trimming, and any child element is
        /// reported and skipped.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.OSDReference Read92_OSDReference(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType) {
            if (((object)xsiType == null) || ((xsiType.Name == this.id40_OSDReference) && (xsiType.Namespace == this.id6_Item))) {
            }
            else
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) return null;
            Ion.Services.Web.OnVif.Common.OSDReference o = new Ion.Services.Web.OnVif.Common.OSDReference();
            System.Xml.XmlAttribute[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    this.ParseWsdlArrayType(attr);
                    a_0 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlAttribute));
                    a_0[ca_0++] = attr;
                }
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            // A self-closing reference has no text, so Value keeps its default.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlAttribute), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations12 = 0;
            int readerCount12 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                // tmp is reset on every pass, so each text run is read fresh and assigned to
                // Value, replacing any earlier run rather than appending to it.
                string tmp = null;
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    this.UnknownNode((object)o, "");
                }
                else if ((Reader.NodeType == System.Xml.XmlNodeType.Text) || (Reader.NodeType == System.Xml.XmlNodeType.CDATA) || (Reader.NodeType == System.Xml.XmlNodeType.Whitespace) || (Reader.NodeType == System.Xml.XmlNodeType.SignificantWhitespace)) {
                    // ReadString reads the current text and advances the reader, and Trim removes
                    // surrounding whitespace, so "  vsc1 " becomes "vsc1".
                    tmp = this.ReadString(tmp);
                    o.Value = tmp.Trim();
                }
                else {
                    this.UnknownNode((object)o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations12, ref readerCount12);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlAttribute), true);
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Nothing is registered here, so this reader uses no read callbacks.
        /// </summary>
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Atomizes every element name, attribute name and namespace URI into the reader's name
        /// table and keeps the returned instances. NameTable.Add returns one shared string for
        /// equal text, which is what makes the reference comparisons in the Read methods valid. It
        /// must run before any Read method, on the same XmlReader whose names will be compared.
        /// </summary>
        protected override void InitIDs() {
            this.id20_DateFormat = Reader.NameTable.Add(@"DateFormat");
            this.id31_Y = Reader.NameTable.Add(@"Y");
            this.id29_Color = Reader.NameTable.Add(@"Color");
            this.id12_Image = Reader.NameTable.Add(@"Image");
            this.id39_y = Reader.NameTable.Add(@"y");
            this.id14_OSDConfigurationExtension = Reader.NameTable.Add(@"OSDConfigurationExtension");
            this.id40_OSDReference = Reader.NameTable.Add(@"OSDReference");
            this.id18_OSDTextConfiguration = Reader.NameTable.Add(@"OSDTextConfiguration");
            this.id35_Pos = Reader.NameTable.Add(@"Pos");
            this.id32_Z = Reader.NameTable.Add(@"Z");
            this.id7_token = Reader.NameTable.Add(@"token");
            // This is the namespace of the SetOSD wrapper element and its OSD child.
            this.id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver20/media/wsdl");
            this.id33_Colorspace = Reader.NameTable.Add(@"Colorspace");
            this.id36_OSDPosConfigurationExtension = Reader.NameTable.Add(@"OSDPosConfigurationExtension");
            this.id17_OSDImgConfigurationExtension = Reader.NameTable.Add(@"OSDImgConfigurationExtension");
            this.id5_OSDConfiguration = Reader.NameTable.Add(@"OSDConfiguration");
            this.id16_ImgPath = Reader.NameTable.Add(@"ImgPath");
            this.id11_TextString = Reader.NameTable.Add(@"TextString");
            this.id22_FontSize = Reader.NameTable.Add(@"FontSize");
            this.id27_OSDColor = Reader.NameTable.Add(@"OSDColor");
            this.id1_SetOSD = Reader.NameTable.Add(@"SetOSD");
            this.id9_Type = Reader.NameTable.Add(@"Type");
            this.id23_FontColor = Reader.NameTable.Add(@"FontColor");
            this.id3_Item = Reader.NameTable.Add(@"");
            this.id26_OSDTextConfigurationExtension = Reader.NameTable.Add(@"OSDTextConfigurationExtension");
            this.id19_IsPersistentText = Reader.NameTable.Add(@"IsPersistentText");
            this.id8_VideoSourceConfigurationToken = Reader.NameTable.Add(@"VideoSourceConfigurationToken");
            this.id15_OSDImgConfiguration = Reader.NameTable.Add(@"OSDImgConfiguration");
            // This is the namespace of the OSD configuration types and all their named children.
            this.id6_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            this.id13_Extension = Reader.NameTable.Add(@"Extension");
            this.id4_OSD = Reader.NameTable.Add(@"OSD");
            this.id25_PlainText = Reader.NameTable.Add(@"PlainText");
            this.id28_Transparent = Reader.NameTable.Add(@"Transparent");
            this.id10_Position = Reader.NameTable.Add(@"Position");
            // Lowercase x and y belong to Vector and uppercase X and Y to Color. They are separate
            // atoms because name-table lookups are case-sensitive.
            this.id38_x = Reader.NameTable.Add(@"x");
            this.id30_X = Reader.NameTable.Add(@"X");
            this.id34_OSDPosConfiguration = Reader.NameTable.Add(@"OSDPosConfiguration");
            this.id24_BackgroundColor = Reader.NameTable.Add(@"BackgroundColor");
            this.id37_Vector = Reader.NameTable.Add(@"Vector");
            this.id21_TimeFormat = Reader.NameTable.Add(@"TimeFormat");
        }
    }
}

#pragma warning restore 1591
