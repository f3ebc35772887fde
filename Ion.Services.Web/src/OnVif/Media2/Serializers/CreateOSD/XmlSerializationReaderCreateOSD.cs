/*
 * Turns an incoming CreateOSD XML request into a CreateOSD object whose OSD property holds a full
 * OSDConfiguration graph. Read106_CreateOSD is the public entry: it checks the root element and
 * hands off to Read105_CreateOSD, which reads the single OSD child through
 * Read104_OSDConfiguration. That reader in turn calls the readers for the reference token, the
 * Type enum, the position (with its Vector and extension), the text settings (with OSDColor, Color
 * and extension), the image settings and the extension. Every reader shares the base class's
 * Reader and Document and compares names by reference against the id fields. Those fields are
 * filled by InitIDs from the reader's NameTable, so InitIDs must run before any Read method.
 */
#pragma warning disable 1591

namespace Ion.Services.Web.OnVif.Media2.Serializers.CreateOSD {
    using System;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Every element and attribute name check in this class compares object references, not string
    /// contents. That works only because each id field and each name the XmlReader reports are
    /// atomized in the same NameTable. Each non-public Read method expects Reader to sit on the
    /// start tag of its element. It leaves Reader just past that element's end tag, or past the tag
    /// itself when the element is empty.
    /// </summary>
    public class XmlSerializationReaderCreateOSD : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Each idN_ field holds the NameTable instance of one local name or namespace, set once in
        /// InitIDs and only read afterwards. Before InitIDs runs, every field is null, and every
        /// reference comparison would fail.
        /// </summary>
        private string id20_DateFormat;
        
        private string id31_Y;
        
        private string id29_Color;
        
        private string id12_Image;
        
        private string id39_y;
        
        private string id14_OSDConfigurationExtension;
        
        private string id1_CreateOSD;
        
        private string id35_Pos;
        
        private string id32_Z;
        
        private string id40_OSDReference;
        
        /// <summary>
        /// id2_Item is the namespace atom that the root CreateOSD element and its OSD child must
        /// carry. It is also the namespace of the xsi:type accepted in Read105_CreateOSD.
        /// </summary>
        private string id2_Item;
        
        private string id33_Colorspace;
        
        private string id36_OSDPosConfigurationExtension;
        
        private string id17_OSDImgConfigurationExtension;
        
        private string id5_OSDConfiguration;
        
        private string id16_ImgPath;
        
        private string id23_FontColor;
        
        private string id11_TextString;
        
        private string id22_FontSize;
        
        private string id18_OSDTextConfiguration;
        
        private string id27_OSDColor;
        
        private string id7_token;
        
        private string id9_Type;
        
        private string id25_PlainText;
        
        /// <summary>
        /// id3_Item is the namespace atom matched for the plain attributes token, IsPersistentText,
        /// Transparent, X, Y, Z, Colorspace, x and y. It is also the type name accepted for
        /// CreateOSD.
        /// </summary>
        private string id3_Item;
        
        private string id26_OSDTextConfigurationExtension;
        
        private string id19_IsPersistentText;
        
        private string id8_VideoSourceConfigurationToken;
        
        private string id15_OSDImgConfiguration;
        
        /// <summary>
        /// id6_Item is the namespace atom shared by every OSD configuration child element and by
        /// every xsi:type name accepted below Read105_CreateOSD.
        /// </summary>
        private string id6_Item;
        
        private string id13_Extension;
        
        private string id4_OSD;
        
        private string id28_Transparent;
        
        private string id10_Position;
        
        private string id38_x;
        
        private string id30_X;
        
        private string id34_OSDPosConfiguration;
        
        private string id24_BackgroundColor;
        
        private string id37_Vector;
        
        private string id21_TimeFormat;
        
        /// <summary>
        /// Entry point for deserializing the whole request. It returns a CreateOSD boxed as object
        /// when the first content node is a matching element. It throws when that node is an
        /// element with another name, and returns null when it is not an element at all.
        /// </summary>
        public object Read106_CreateOSD() {
            object o;
            // Skips whitespace, comments, processing instructions and the XML declaration, so that
            // NodeType reflects the first real node.
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // Both local name and namespace must match by reference. A CreateOSD element in
                // any other namespace is rejected like an unknown element.
                if (((object)(Reader.LocalName) == (object)(this.id1_CreateOSD) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    o = this.Read105_CreateOSD(false, true);
                }
                else {
                    // A wrong root element is fatal rather than skipped, because there is no
                    // enclosing object to attach unknown content to.
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                // Non-element content at the root, such as end of input, is reported through the
                // UnknownNode events with the expected qualified name. The result is then null.
                this.UnknownNode(null, @"http://www.onvif.org/ver20/media/wsdl:CreateOSD");
                o = null;
            }
            return ((object)(o));
        }
        
        /// <summary>
        /// Builds a CreateOSD from the current element, filling only its OSD property. Extra
        /// attributes are reported through UnknownNode instead of being kept, and no other child
        /// element is stored.
        /// </summary>
        Ion.Services.Web.OnVif.Media2.CreateOSD Read105_CreateOSD(bool isNullable, bool checkType) {
            // GetXsiType reads any xsi:type attribute on the element. A null result means the
            // attribute is absent, which the check below accepts.
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            // Every caller in this class passes isNullable as false, so xsi:nil is never examined
            // here and isNull stays false.
            if (isNullable) isNull = this.ReadNull();
            if (checkType) {
            // The element is accepted with no xsi:type, or with one whose name is id3_Item and
            // namespace is id2_Item. Any other declared type throws before an object is created.
            if (((object)xsiType == null) || ((((object)xsiType.Name == (object)this.id3_Item) && ((object)xsiType.Namespace == (object)this.id2_Item)))) {
            }
            else
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Media2.CreateOSD o;
            o = new Ion.Services.Web.OnVif.Media2.CreateOSD();
            // One flag per recognised child. Once the first OSD is read, a second OSD element
            // falls through to UnknownNode and does not overwrite the first.
            bool[] paramsRead = new bool[1];
            // Walks every attribute. xmlns declarations are ignored, and any other attribute is
            // reported as unknown on the new object.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                UnknownNode((object)o);
                }
            }
            // Returns Reader from the last attribute to the element node itself. Without this,
            // IsEmptyElement and ReadStartElement would act on an attribute.
            Reader.MoveToElement();
            // A self-closing CreateOSD, for example <CreateOSD/>, yields an object whose OSD stays
            // at its default. Skip moves past the tag with no end tag to consume.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            // Consumes the start tag. MoveToContent then lands on the first child element, text or
            // the end tag.
            Reader.ReadStartElement();
            Reader.MoveToContent();
            // The iteration counter and the ReaderCount snapshot feed CheckReaderCount at the
            // bottom of the loop.
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // Children may appear in any order relative to unknown siblings. Only the
                    // first OSD in id2_Item is mapped.
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id4_OSD && (object)Reader.NamespaceURI == (object)id2_Item)) {
                        o.@OSD = Read104_OSDConfiguration(false, true);
                        paramsRead[0] = true;
                    }
                    else {
                        // Any other element, including a repeated OSD or an OSD in another
                        // namespace, goes to UnknownNode with the expected name for the event, and
                        // is skipped.
                        UnknownNode((object)o, @"http://www.onvif.org/ver20/media/wsdl:OSD");
                    }
                }
                else {
                // Text, CDATA or other non-element nodes directly inside CreateOSD are likewise
                // reported and skipped.
                UnknownNode((object)o, @"http://www.onvif.org/ver20/media/wsdl:OSD");
                }
                Reader.MoveToContent();
                // CheckReaderCount stops the loop with an exception if an iteration left the
                // reader where it was, which prevents an endless loop on content that no branch
                // consumes.
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // ReadEndElement consumes the closing CreateOSD tag, leaving Reader on whatever
            // follows.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds an OSDConfiguration. The token attribute goes to token, and every other non-xmlns
        /// attribute is kept in AnyAttr as an XmlAttribute. Six child elements are dispatched to
        /// their own readers. Unknown children are skipped through UnknownNode, and a repeated
        /// child is treated as unknown.
        /// </summary>
        Ion.Services.Web.OnVif.Common.OSDConfiguration Read104_OSDConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType) {
            if (((object)xsiType == null) || (((object)xsiType.Name == (object)this.id5_OSDConfiguration) && ((object)xsiType.Namespace == (object)this.id6_Item))) {
            }
            else
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.OSDConfiguration o;
            o = new Ion.Services.Web.OnVif.Common.OSDConfiguration();
            System.Xml.XmlAttribute[] attrList1 = null;
            int attrCount1 = 0;
            // Flag 0 guards the token attribute. Flags 1 to 6 guard the child elements in the
            // order of the branches below.
            bool[] paramsRead = new bool[8];
            while (Reader.MoveToNextAttribute()) {
                // token is read only from the first attribute with that name in the id3_Item
                // namespace, and its raw value is stored as is, with no trimming.
                if (!paramsRead[0] && ((object)Reader.LocalName == (object)id7_token && (object)Reader.NamespaceURI == (object)id3_Item)) {
                    o.@token = Reader.Value;
                    paramsRead[0] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    // ReadNode turns the current attribute into an XmlAttribute owned by the base
                    // class's Document. The original name, namespace and value are therefore kept
                    // for AnyAttr.
                    System.Xml.XmlAttribute attr1 = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr1);
                    // EnsureArrayIndex returns the same array while index attrCount1 fits, and
                    // otherwise a larger copy. The post-increment then appends. With three extra
                    // attributes, attrCount1 ends at 3.
                    attrList1 = (System.Xml.XmlAttribute[])EnsureArrayIndex(attrList1, attrCount1, typeof(System.Xml.XmlAttribute));attrList1[attrCount1++] = attr1;
                }
            }
            // ShrinkArray trims the buffer to exactly attrCount1 entries. With no extra attributes
            // the buffer is still null, and passing true keeps AnyAttr null rather than an empty
            // array.
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(attrList1, attrCount1, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                // The empty-element path returns early, so AnyAttr is assigned again here to hold
                // the trimmed attribute list on this exit too.
                o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(attrList1, attrCount1, typeof(System.Xml.XmlAttribute), true);;
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // VideoSourceConfigurationToken is a structured child read by
                    // Read92_OSDReference, which captures both its text and any attributes.
                    if (!paramsRead[1] && ((object)Reader.LocalName == (object)id8_VideoSourceConfigurationToken && (object)Reader.NamespaceURI == (object)id6_Item)) {
                        o.@VideoSourceConfigurationToken = Read92_OSDReference(false, true);
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)Reader.LocalName == (object)id9_Type && (object)Reader.NamespaceURI == (object)id6_Item)) {
                        // ReadElementString reads the text of a simple element and fails if the
                        // element has child elements. Read93_OSDType then maps that text to the
                        // enum, so an unrecognised value throws and ends the whole read.
                        o.@Type = Read93_OSDType(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else if (!paramsRead[3] && ((object)Reader.LocalName == (object)id10_Position && (object)Reader.NamespaceURI == (object)id6_Item)) {
                        o.@Position = Read96_OSDPosConfiguration(false, true);
                        paramsRead[3] = true;
                    }
                    else if (!paramsRead[4] && ((object)Reader.LocalName == (object)id11_TextString && (object)Reader.NamespaceURI == (object)id6_Item)) {
                        o.@TextString = Read100_OSDTextConfiguration(false, true);
                        paramsRead[4] = true;
                    }
                    else if (!paramsRead[5] && ((object)Reader.LocalName == (object)id12_Image && (object)Reader.NamespaceURI == (object)id6_Item)) {
                        o.@Image = Read102_OSDImgConfiguration(false, true);
                        paramsRead[5] = true;
                    }
                    else if (!paramsRead[6] && ((object)Reader.LocalName == (object)id13_Extension && (object)Reader.NamespaceURI == (object)id6_Item)) {
                        o.@Extension = Read103_OSDConfigurationExtension(false, true);
                        paramsRead[6] = true;
                    }
                    else {
                        // Names outside the six expected children, and repeats of any of them, are
                        // reported with the full list of expected qualified names and then
                        // skipped.
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:VideoSourceConfigurationToken, http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:Position, http://www.onvif.org/ver10/schema:TextString, http://www.onvif.org/ver10/schema:Image, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:VideoSourceConfigurationToken, http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:Position, http://www.onvif.org/ver10/schema:TextString, http://www.onvif.org/ver10/schema:Image, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            // AnyAttr is set once more on the normal exit, so each of the three return paths holds
            // the same trimmed attribute array.
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(attrList1, attrCount1, typeof(System.Xml.XmlAttribute), true);
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an OSDConfigurationExtension, which has no named members. All non-xmlns attributes
        /// land in AnyAttr and all child elements, whatever their name or namespace, land in Any,
        /// in document order.
        /// </summary>
        Ion.Services.Web.OnVif.Common.OSDConfigurationExtension Read103_OSDConfigurationExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType) {
            if (((object)xsiType == null) || (((object)xsiType.Name == (object)this.id14_OSDConfigurationExtension) && ((object)xsiType.Namespace == (object)this.id6_Item))) {
            }
            else
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.OSDConfigurationExtension o;
            o = new Ion.Services.Web.OnVif.Common.OSDConfigurationExtension();
            // anyList0 and anyCount0 collect child elements the same way the attribute buffer
            // collects attributes. They grow through EnsureArrayIndex and are trimmed with
            // ShrinkArray.
            System.Xml.XmlElement[] anyList0 = null;
            int anyCount0 = 0;
            System.Xml.XmlAttribute[] attrList2 = null;
            int attrCount2 = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr2 = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr2);
                    attrList2 = (System.Xml.XmlAttribute[])EnsureArrayIndex(attrList2, attrCount2, typeof(System.Xml.XmlAttribute));attrList2[attrCount2++] = attr2;
                }
            }
            // At this point no child has been read, so this sets Any to null. The later
            // assignments on each exit path replace it with the collected elements.
            o.@Any = (System.Xml.XmlElement[])ShrinkArray(anyList0, anyCount0, typeof(System.Xml.XmlElement), true);
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(attrList2, attrCount2, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(attrList2, attrCount2, typeof(System.Xml.XmlAttribute), true);;
                o.@Any = (System.Xml.XmlElement[])ShrinkArray(anyList0, anyCount0, typeof(System.Xml.XmlElement), true);;
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations4 = 0;
            int readerCount4 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // Each child element is read in full, subtree included, as an XmlElement by
                    // ReadXmlNode. For example, two vendor elements produce an Any array of length
                    // 2.
                    anyList0 = (System.Xml.XmlElement[])EnsureArrayIndex(anyList0, anyCount0, typeof(System.Xml.XmlElement)); anyList0[anyCount0++] = (System.Xml.XmlElement)ReadXmlNode(false);
                }
                else {
                    // Only non-element content reaches here, such as stray text, and it is
                    // reported and skipped rather than kept.
                    UnknownNode((object)o, @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(attrList2, attrCount2, typeof(System.Xml.XmlAttribute), true);
            o.@Any = (System.Xml.XmlElement[])ShrinkArray(anyList0, anyCount0, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds an OSDImgConfiguration. ImgPath and an optional Extension are read, extra
        /// attributes are kept in AnyAttr, and other children are skipped through UnknownNode.
        /// </summary>
        Ion.Services.Web.OnVif.Common.OSDImgConfiguration Read102_OSDImgConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType) {
            if (((object)xsiType == null) || (((object)xsiType.Name == (object)this.id15_OSDImgConfiguration) && ((object)xsiType.Namespace == (object)this.id6_Item))) {
            }
            else
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.OSDImgConfiguration o;
            o = new Ion.Services.Web.OnVif.Common.OSDImgConfiguration();
            System.Xml.XmlAttribute[] attrList3 = null;
            int attrCount3 = 0;
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr3 = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr3);
                    attrList3 = (System.Xml.XmlAttribute[])EnsureArrayIndex(attrList3, attrCount3, typeof(System.Xml.XmlAttribute));attrList3[attrCount3++] = attr3;
                }
            }
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(attrList3, attrCount3, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(attrList3, attrCount3, typeof(System.Xml.XmlAttribute), true);;
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations6 = 0;
            int readerCount6 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id16_ImgPath && (object)Reader.NamespaceURI == (object)id6_Item)) {
                        // The image path text is passed through CollapseWhitespace before storing,
                        // so surrounding whitespace in the element does not end up in ImgPath.
                        o.@ImgPath = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id13_Extension && (object)Reader.NamespaceURI == (object)id6_Item)) {
                        o.@Extension = Read101_OSDImgConfigurationExtension(false, true);
                        paramsRead[1] = true;
                    }
                    else {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:ImgPath, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:ImgPath, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations6, ref readerCount6);
            }
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(attrList3, attrCount3, typeof(System.Xml.XmlAttribute), true);
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an OSDImgConfigurationExtension with the same capture-everything pattern as the
        /// configuration extension. Non-xmlns attributes go to AnyAttr and every child element goes
        /// to Any.
        /// </summary>
        Ion.Services.Web.OnVif.Common.OSDImgConfigurationExtension Read101_OSDImgConfigurationExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType) {
            if (((object)xsiType == null) || (((object)xsiType.Name == (object)this.id17_OSDImgConfigurationExtension) && ((object)xsiType.Namespace == (object)this.id6_Item))) {
            }
            else
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.OSDImgConfigurationExtension o;
            o = new Ion.Services.Web.OnVif.Common.OSDImgConfigurationExtension();
            System.Xml.XmlElement[] anyList1 = null;
            int anyCount1 = 0;
            System.Xml.XmlAttribute[] attrList4 = null;
            int attrCount4 = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr4 = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr4);
                    attrList4 = (System.Xml.XmlAttribute[])EnsureArrayIndex(attrList4, attrCount4, typeof(System.Xml.XmlAttribute));attrList4[attrCount4++] = attr4;
                }
            }
            // Any starts as null because no child has been read yet. Each return path assigns it
            // again after the children are collected.
            o.@Any = (System.Xml.XmlElement[])ShrinkArray(anyList1, anyCount1, typeof(System.Xml.XmlElement), true);
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(attrList4, attrCount4, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(attrList4, attrCount4, typeof(System.Xml.XmlAttribute), true);;
                o.@Any = (System.Xml.XmlElement[])ShrinkArray(anyList1, anyCount1, typeof(System.Xml.XmlElement), true);;
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations8 = 0;
            int readerCount8 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // Each child element, whatever its name, is appended as a whole XmlElement
                    // subtree, so nothing inside the extension is interpreted.
                    anyList1 = (System.Xml.XmlElement[])EnsureArrayIndex(anyList1, anyCount1, typeof(System.Xml.XmlElement)); anyList1[anyCount1++] = (System.Xml.XmlElement)ReadXmlNode(false);
                }
                else {
                    UnknownNode((object)o, @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations8, ref readerCount8);
            }
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(attrList4, attrCount4, typeof(System.Xml.XmlAttribute), true);
            o.@Any = (System.Xml.XmlElement[])ShrinkArray(anyList1, anyCount1, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds an OSDTextConfiguration from one optional attribute and up to eight child
        /// elements. Strings are stored raw, FontSize is parsed as an integer, and both colours go
        /// through Read98_OSDColor. Optional value members get their Specified flag set when
        /// present.
        /// </summary>
        Ion.Services.Web.OnVif.Common.OSDTextConfiguration Read100_OSDTextConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType) {
            if (((object)xsiType == null) || (((object)xsiType.Name == (object)this.id18_OSDTextConfiguration) && ((object)xsiType.Namespace == (object)this.id6_Item))) {
            }
            else
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.OSDTextConfiguration o;
            o = new Ion.Services.Web.OnVif.Common.OSDTextConfiguration();
            System.Xml.XmlAttribute[] attrList5 = null;
            int attrCount5 = 0;
            // Flags 0 to 7 guard the child elements in branch order, and flag 8 guards the
            // IsPersistentText attribute.
            bool[] paramsRead = new bool[10];
            while (Reader.MoveToNextAttribute()) {
                // IsPersistentText is the one recognised attribute here. Any other non-xmlns
                // attribute is kept in AnyAttr.
                if (!paramsRead[8] && ((object)Reader.LocalName == (object)id19_IsPersistentText && (object)Reader.NamespaceURI == (object)id3_Item)) {
                    // XmlConvert.ToBoolean accepts true, false, 1 and 0, with surrounding
                    // whitespace, and throws on anything else. For example, "1" sets
                    // IsPersistentText to true, and the next line marks it as present.
                    o.@IsPersistentText = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.@IsPersistentTextSpecified = true;
                    paramsRead[8] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr5 = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr5);
                    attrList5 = (System.Xml.XmlAttribute[])EnsureArrayIndex(attrList5, attrCount5, typeof(System.Xml.XmlAttribute));attrList5[attrCount5++] = attr5;
                }
            }
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(attrList5, attrCount5, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(attrList5, attrCount5, typeof(System.Xml.XmlAttribute), true);;
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations10 = 0;
            int readerCount10 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id9_Type && (object)Reader.NamespaceURI == (object)id6_Item)) {
                        // Unlike OSDConfiguration's Type, this Type is stored as a plain string
                        // with no enum mapping, so any text is accepted.
                        o.@Type = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id20_DateFormat && (object)Reader.NamespaceURI == (object)id6_Item)) {
                        o.@DateFormat = Reader.ReadElementString();
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)Reader.LocalName == (object)id21_TimeFormat && (object)Reader.NamespaceURI == (object)id6_Item)) {
                        o.@TimeFormat = Reader.ReadElementString();
                        paramsRead[2] = true;
                    }
                    else if (!paramsRead[3] && ((object)Reader.LocalName == (object)id22_FontSize && (object)Reader.NamespaceURI == (object)id6_Item)) {
                        // The Specified flag is set before parsing. If ToInt32 throws on text such
                        // as "12px", the exception aborts the read and the half-built object is
                        // never returned. "24" gives FontSize 24.
                        o.@FontSizeSpecified = true;
                        o.@FontSize = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[3] = true;
                    }
                    else if (!paramsRead[4] && ((object)Reader.LocalName == (object)id23_FontColor && (object)Reader.NamespaceURI == (object)id6_Item)) {
                        // FontColor and BackgroundColor share Read98_OSDColor, each guarded by its
                        // own flag. A second FontColor is therefore skipped rather than
                        // overwriting the first.
                        o.@FontColor = Read98_OSDColor(false, true);
                        paramsRead[4] = true;
                    }
                    else if (!paramsRead[5] && ((object)Reader.LocalName == (object)id24_BackgroundColor && (object)Reader.NamespaceURI == (object)id6_Item)) {
                        o.@BackgroundColor = Read98_OSDColor(false, true);
                        paramsRead[5] = true;
                    }
                    else if (!paramsRead[6] && ((object)Reader.LocalName == (object)id25_PlainText && (object)Reader.NamespaceURI == (object)id6_Item)) {
                        // PlainText is kept exactly as ReadElementString returns it, including any
                        // leading or trailing whitespace inside the element.
                        o.@PlainText = Reader.ReadElementString();
                        paramsRead[6] = true;
                    }
                    else if (!paramsRead[7] && ((object)Reader.LocalName == (object)id13_Extension && (object)Reader.NamespaceURI == (object)id6_Item)) {
                        o.@Extension = Read99_OSDTextConfigurationExtension(false, true);
                        paramsRead[7] = true;
                    }
                    else {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:DateFormat, http://www.onvif.org/ver10/schema:TimeFormat, http://www.onvif.org/ver10/schema:FontSize, http://www.onvif.org/ver10/schema:FontColor, http://www.onvif.org/ver10/schema:BackgroundColor, http://www.onvif.org/ver10/schema:PlainText, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:DateFormat, http://www.onvif.org/ver10/schema:TimeFormat, http://www.onvif.org/ver10/schema:FontSize, http://www.onvif.org/ver10/schema:FontColor, http://www.onvif.org/ver10/schema:BackgroundColor, http://www.onvif.org/ver10/schema:PlainText, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations10, ref readerCount10);
            }
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(attrList5, attrCount5, typeof(System.Xml.XmlAttribute), true);
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an OSDTextConfigurationExtension by capturing every non-xmlns attribute into
        /// AnyAttr and every child element into Any, with no named members to match.
        /// </summary>
        Ion.Services.Web.OnVif.Common.OSDTextConfigurationExtension Read99_OSDTextConfigurationExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType) {
            if (((object)xsiType == null) || (((object)xsiType.Name == (object)this.id26_OSDTextConfigurationExtension) && ((object)xsiType.Namespace == (object)this.id6_Item))) {
            }
            else
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.OSDTextConfigurationExtension o;
            o = new Ion.Services.Web.OnVif.Common.OSDTextConfigurationExtension();
            System.Xml.XmlElement[] anyList2 = null;
            int anyCount2 = 0;
            System.Xml.XmlAttribute[] attrList6 = null;
            int attrCount6 = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr6 = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr6);
                    attrList6 = (System.Xml.XmlAttribute[])EnsureArrayIndex(attrList6, attrCount6, typeof(System.Xml.XmlAttribute));attrList6[attrCount6++] = attr6;
                }
            }
            // Any is set to null here because anyList2 is still empty. It is assigned again with
            // the real elements on whichever exit path runs.
            o.@Any = (System.Xml.XmlElement[])ShrinkArray(anyList2, anyCount2, typeof(System.Xml.XmlElement), true);
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(attrList6, attrCount6, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(attrList6, attrCount6, typeof(System.Xml.XmlAttribute), true);;
                o.@Any = (System.Xml.XmlElement[])ShrinkArray(anyList2, anyCount2, typeof(System.Xml.XmlElement), true);;
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations12 = 0;
            int readerCount12 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    anyList2 = (System.Xml.XmlElement[])EnsureArrayIndex(anyList2, anyCount2, typeof(System.Xml.XmlElement)); anyList2[anyCount2++] = (System.Xml.XmlElement)ReadXmlNode(false);
                }
                else {
                    UnknownNode((object)o, @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations12, ref readerCount12);
            }
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(attrList6, attrCount6, typeof(System.Xml.XmlAttribute), true);
            o.@Any = (System.Xml.XmlElement[])ShrinkArray(anyList2, anyCount2, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds an OSDColor holding an optional Transparent attribute and one Color child. Other
        /// non-xmlns attributes go to AnyAttr, and other children are skipped.
        /// </summary>
        Ion.Services.Web.OnVif.Common.OSDColor Read98_OSDColor(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType) {
            if (((object)xsiType == null) || (((object)xsiType.Name == (object)this.id27_OSDColor) && ((object)xsiType.Namespace == (object)this.id6_Item))) {
            }
            else
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.OSDColor o;
            o = new Ion.Services.Web.OnVif.Common.OSDColor();
            System.Xml.XmlAttribute[] attrList7 = null;
            int attrCount7 = 0;
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                // Transparent is parsed as an xsd int and flagged as specified. For example,
                // Transparent="50" gives 50, while a non-integer value throws.
                if (!paramsRead[1] && ((object)Reader.LocalName == (object)id28_Transparent && (object)Reader.NamespaceURI == (object)id3_Item)) {
                    o.@Transparent = System.Xml.XmlConvert.ToInt32(Reader.Value);
                    o.@TransparentSpecified = true;
                    paramsRead[1] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr7 = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr7);
                    attrList7 = (System.Xml.XmlAttribute[])EnsureArrayIndex(attrList7, attrCount7, typeof(System.Xml.XmlAttribute));attrList7[attrCount7++] = attr7;
                }
            }
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(attrList7, attrCount7, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(attrList7, attrCount7, typeof(System.Xml.XmlAttribute), true);;
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations14 = 0;
            int readerCount14 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id29_Color && (object)Reader.NamespaceURI == (object)id6_Item)) {
                        // The first Color child is read by Read97_Color. A repeated Color element
                        // falls to UnknownNode.
                        o.@Color = Read97_Color(false, true);
                        paramsRead[0] = true;
                    }
                    else {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Color");
                    }
                }
                else {
                UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Color");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations14, ref readerCount14);
            }
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(attrList7, attrCount7, typeof(System.Xml.XmlAttribute), true);
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds a Color purely from attributes: X, Y and Z as floats, and Colorspace as a string.
        /// Unknown attributes and any element content are reported through UnknownNode and not
        /// stored.
        /// </summary>
        Ion.Services.Web.OnVif.Common.Color Read97_Color(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType) {
            if (((object)xsiType == null) || (((object)xsiType.Name == (object)this.id29_Color) && ((object)xsiType.Namespace == (object)this.id6_Item))) {
            }
            else
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.Color o;
            o = new Ion.Services.Web.OnVif.Common.Color();
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute()) {
                // XmlConvert.ToSingle uses the invariant XML number format regardless of culture.
                // For example, X="0.5" gives 0.5 even where the comma is the decimal separator.
                // Unlike Vector, Color has no Specified flags, so a missing X simply leaves the
                // default.
                if (!paramsRead[0] && ((object)Reader.LocalName == (object)id30_X && (object)Reader.NamespaceURI == (object)id3_Item)) {
                    o.@X = System.Xml.XmlConvert.ToSingle(Reader.Value);
                    paramsRead[0] = true;
                }
                else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id31_Y && (object)Reader.NamespaceURI == (object)id3_Item)) {
                    o.@Y = System.Xml.XmlConvert.ToSingle(Reader.Value);
                    paramsRead[1] = true;
                }
                else if (!paramsRead[2] && ((object)Reader.LocalName == (object)id32_Z && (object)Reader.NamespaceURI == (object)id3_Item)) {
                    o.@Z = System.Xml.XmlConvert.ToSingle(Reader.Value);
                    paramsRead[2] = true;
                }
                else if (!paramsRead[3] && ((object)Reader.LocalName == (object)id33_Colorspace && (object)Reader.NamespaceURI == (object)id3_Item)) {
                    // Colorspace is passed through CollapseWhitespace, so whitespace around the
                    // attribute value is not stored.
                    o.@Colorspace = CollapseWhitespace(Reader.Value);
                    paramsRead[3] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    // Color keeps no AnyAttr, so unrecognised attributes are only reported with
                    // the expected list, not captured.
                    UnknownNode((object)o, @":X, :Y, :Z, :Colorspace");
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations16 = 0;
            int readerCount16 = ReaderCount;
            // Color defines no children. Every node inside a non-empty Color element is reported
            // and skipped until the end tag.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    UnknownNode((object)o, @"");
                }
                else {
                UnknownNode((object)o, @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations16, ref readerCount16);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds an OSDPosConfiguration from a Type string, a Pos vector and an optional
        /// Extension. Extra attributes are kept in AnyAttr.
        /// </summary>
        Ion.Services.Web.OnVif.Common.OSDPosConfiguration Read96_OSDPosConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType) {
            if (((object)xsiType == null) || (((object)xsiType.Name == (object)this.id34_OSDPosConfiguration) && ((object)xsiType.Namespace == (object)this.id6_Item))) {
            }
            else
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.OSDPosConfiguration o;
            o = new Ion.Services.Web.OnVif.Common.OSDPosConfiguration();
            System.Xml.XmlAttribute[] attrList8 = null;
            int attrCount8 = 0;
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr8 = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr8);
                    attrList8 = (System.Xml.XmlAttribute[])EnsureArrayIndex(attrList8, attrCount8, typeof(System.Xml.XmlAttribute));attrList8[attrCount8++] = attr8;
                }
            }
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(attrList8, attrCount8, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(attrList8, attrCount8, typeof(System.Xml.XmlAttribute), true);;
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations18 = 0;
            int readerCount18 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id9_Type && (object)Reader.NamespaceURI == (object)id6_Item)) {
                        // The position Type is stored as raw element text with no enum check, so
                        // any value is accepted here.
                        o.@Type = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id35_Pos && (object)Reader.NamespaceURI == (object)id6_Item)) {
                        // Pos is read by Read94_Vector, which takes its coordinates only from
                        // attributes.
                        o.@Pos = Read94_Vector(false, true);
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)Reader.LocalName == (object)id13_Extension && (object)Reader.NamespaceURI == (object)id6_Item)) {
                        o.@Extension = Read95_OSDPosConfigurationExtension(false, true);
                        paramsRead[2] = true;
                    }
                    else {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:Pos, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:Pos, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations18, ref readerCount18);
            }
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(attrList8, attrCount8, typeof(System.Xml.XmlAttribute), true);
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an OSDPosConfigurationExtension with the shared extension pattern. Every non-xmlns
        /// attribute goes to AnyAttr and every child element goes to Any, unchanged.
        /// </summary>
        Ion.Services.Web.OnVif.Common.OSDPosConfigurationExtension Read95_OSDPosConfigurationExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType) {
            if (((object)xsiType == null) || (((object)xsiType.Name == (object)this.id36_OSDPosConfigurationExtension) && ((object)xsiType.Namespace == (object)this.id6_Item))) {
            }
            else
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.OSDPosConfigurationExtension o;
            o = new Ion.Services.Web.OnVif.Common.OSDPosConfigurationExtension();
            System.Xml.XmlElement[] anyList3 = null;
            int anyCount3 = 0;
            System.Xml.XmlAttribute[] attrList9 = null;
            int attrCount9 = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr9 = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr9);
                    attrList9 = (System.Xml.XmlAttribute[])EnsureArrayIndex(attrList9, attrCount9, typeof(System.Xml.XmlAttribute));attrList9[attrCount9++] = attr9;
                }
            }
            // Any is set to null here, before any child is read, and is replaced by the collected
            // elements on each return path below.
            o.@Any = (System.Xml.XmlElement[])ShrinkArray(anyList3, anyCount3, typeof(System.Xml.XmlElement), true);
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(attrList9, attrCount9, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(attrList9, attrCount9, typeof(System.Xml.XmlAttribute), true);;
                o.@Any = (System.Xml.XmlElement[])ShrinkArray(anyList3, anyCount3, typeof(System.Xml.XmlElement), true);;
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations20 = 0;
            int readerCount20 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    anyList3 = (System.Xml.XmlElement[])EnsureArrayIndex(anyList3, anyCount3, typeof(System.Xml.XmlElement)); anyList3[anyCount3++] = (System.Xml.XmlElement)ReadXmlNode(false);
                }
                else {
                    UnknownNode((object)o, @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations20, ref readerCount20);
            }
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(attrList9, attrCount9, typeof(System.Xml.XmlAttribute), true);
            o.@Any = (System.Xml.XmlElement[])ShrinkArray(anyList3, anyCount3, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds a Vector from optional x and y float attributes. Any element content and any
        /// other attribute are reported through UnknownNode and not stored.
        /// </summary>
        Ion.Services.Web.OnVif.Common.Vector Read94_Vector(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType) {
            if (((object)xsiType == null) || (((object)xsiType.Name == (object)this.id37_Vector) && ((object)xsiType.Namespace == (object)this.id6_Item))) {
            }
            else
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.Vector o;
            o = new Ion.Services.Web.OnVif.Common.Vector();
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                // Each coordinate sets its Specified flag only when the attribute is present. A
                // Vector with just x="0.25" therefore has xSpecified true and ySpecified false, so
                // an absent y can be told apart from y="0".
                if (!paramsRead[0] && ((object)Reader.LocalName == (object)id38_x && (object)Reader.NamespaceURI == (object)id3_Item)) {
                    o.@x = System.Xml.XmlConvert.ToSingle(Reader.Value);
                    o.@xSpecified = true;
                    paramsRead[0] = true;
                }
                else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id39_y && (object)Reader.NamespaceURI == (object)id3_Item)) {
                    o.@y = System.Xml.XmlConvert.ToSingle(Reader.Value);
                    o.@ySpecified = true;
                    paramsRead[1] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    // Vector keeps no AnyAttr, so any attribute other than x or y is only
                    // reported, with the expected names listed.
                    UnknownNode((object)o, @":x, :y");
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations22 = 0;
            int readerCount22 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    UnknownNode((object)o, @"");
                }
                else {
                UnknownNode((object)o, @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations22, ref readerCount22);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Maps OSD type text to the OSDType enum by exact, case-sensitive match. "Image" gives
        /// OSDType.Image, while "image" or " Text" with a leading space matches no case.
        /// </summary>
        Ion.Services.Web.OnVif.Common.OSDType Read93_OSDType(string s) {
            switch (s) {
                case @"Text": return Ion.Services.Web.OnVif.Common.OSDType.Text;
                case @"Image": return Ion.Services.Web.OnVif.Common.OSDType.Image;
                case @"Extended": return Ion.Services.Web.OnVif.Common.OSDType.Extended;
                // Any other string throws, naming the text and the enum type, which aborts the
                // whole deserialization.
                default: throw this.CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.OSDType));
            }
        }
        
        /// <summary>
        /// Builds an OSDReference whose Value is the trimmed text content of the element. Non-xmlns
        /// attributes go to AnyAttr, and child elements are reported and skipped.
        /// </summary>
        Ion.Services.Web.OnVif.Common.OSDReference Read92_OSDReference(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType) {
            if (((object)xsiType == null) || (((object)xsiType.Name == (object)this.id40_OSDReference) && ((object)xsiType.Namespace == (object)this.id6_Item))) {
            }
            else
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.OSDReference o;
            o = new Ion.Services.Web.OnVif.Common.OSDReference();
            System.Xml.XmlAttribute[] attrList10 = null;
            int attrCount10 = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr10 = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr10);
                    attrList10 = (System.Xml.XmlAttribute[])EnsureArrayIndex(attrList10, attrCount10, typeof(System.Xml.XmlAttribute));attrList10[attrCount10++] = attr10;
                }
            }
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(attrList10, attrCount10, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(attrList10, attrCount10, typeof(System.Xml.XmlAttribute), true);;
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations24 = 0;
            int readerCount24 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                // s1 is reset on every pass, so ReadString starts fresh for each text run rather
                // than appending to the previous one.
                string s1 = null;
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    UnknownNode((object)o, @"");
                }
                else if (Reader.NodeType == System.Xml.XmlNodeType.Text || Reader.NodeType == System.Xml.XmlNodeType.CDATA || Reader.NodeType == System.Xml.XmlNodeType.Whitespace || Reader.NodeType == System.Xml.XmlNodeType.SignificantWhitespace) {
                    // ReadString collects the current run of text, CDATA and whitespace, and Trim
                    // strips it. For example, " vsc_1 " becomes "vsc_1". If the text is split by
                    // an ignored child element, each later run overwrites Value, so only the last
                    // run is kept.
                    s1 = ReadString(s1);s1 = s1.Trim();o.@Value = s1;
                }
                else {
                UnknownNode((object)o, @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations24, ref readerCount24);
            }
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(attrList10, attrCount10, typeof(System.Xml.XmlAttribute), true);
            // AnyAttr is assigned last and the end tag is consumed, matching the exit pattern of
            // the other readers.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Registers nothing, because no reader in this class resolves href or id references
        /// through callbacks.
        /// </summary>
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Adds every local name and namespace used in the comparisons to the reader's NameTable
        /// and stores the returned instances. Because Add returns the existing instance for a
        /// string already present, each field becomes reference-equal to the names Reader reports.
        /// This is what lets the (object) comparisons in every Read method work.
        /// </summary>
        protected override void InitIDs() {
            this.id20_DateFormat = Reader.NameTable.Add(@"DateFormat");
            this.id31_Y = Reader.NameTable.Add(@"Y");
            this.id29_Color = Reader.NameTable.Add(@"Color");
            this.id12_Image = Reader.NameTable.Add(@"Image");
            this.id39_y = Reader.NameTable.Add(@"y");
            this.id14_OSDConfigurationExtension = Reader.NameTable.Add(@"OSDConfigurationExtension");
            this.id1_CreateOSD = Reader.NameTable.Add(@"CreateOSD");
            this.id35_Pos = Reader.NameTable.Add(@"Pos");
            this.id32_Z = Reader.NameTable.Add(@"Z");
            this.id40_OSDReference = Reader.NameTable.Add(@"OSDReference");
            // id2_Item and id6_Item are the two namespace atoms. The root pair uses the first, and
            // all configuration children and xsi:type checks below the root use the second.
            this.id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver20/media/wsdl");
            this.id33_Colorspace = Reader.NameTable.Add(@"Colorspace");
            this.id36_OSDPosConfigurationExtension = Reader.NameTable.Add(@"OSDPosConfigurationExtension");
            this.id17_OSDImgConfigurationExtension = Reader.NameTable.Add(@"OSDImgConfigurationExtension");
            this.id5_OSDConfiguration = Reader.NameTable.Add(@"OSDConfiguration");
            this.id16_ImgPath = Reader.NameTable.Add(@"ImgPath");
            this.id23_FontColor = Reader.NameTable.Add(@"FontColor");
            this.id11_TextString = Reader.NameTable.Add(@"TextString");
            this.id22_FontSize = Reader.NameTable.Add(@"FontSize");
            this.id18_OSDTextConfiguration = Reader.NameTable.Add(@"OSDTextConfiguration");
            this.id27_OSDColor = Reader.NameTable.Add(@"OSDColor");
            this.id7_token = Reader.NameTable.Add(@"token");
            this.id9_Type = Reader.NameTable.Add(@"Type");
            this.id25_PlainText = Reader.NameTable.Add(@"PlainText");
            this.id3_Item = Reader.NameTable.Add(@"");
            this.id26_OSDTextConfigurationExtension = Reader.NameTable.Add(@"OSDTextConfigurationExtension");
            this.id19_IsPersistentText = Reader.NameTable.Add(@"IsPersistentText");
            this.id8_VideoSourceConfigurationToken = Reader.NameTable.Add(@"VideoSourceConfigurationToken");
            this.id15_OSDImgConfiguration = Reader.NameTable.Add(@"OSDImgConfiguration");
            this.id6_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            this.id13_Extension = Reader.NameTable.Add(@"Extension");
            this.id4_OSD = Reader.NameTable.Add(@"OSD");
            this.id28_Transparent = Reader.NameTable.Add(@"Transparent");
            this.id10_Position = Reader.NameTable.Add(@"Position");
            // x and X, and y and Y, are separate atoms because XML names are case-sensitive.
            // Vector matches the lowercase pair and Color matches the uppercase X, Y and Z.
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
