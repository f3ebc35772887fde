/*
 * Turns the XML of a media GetVideoEncoderConfigurationOptionsResponse into the response object
 * and its nested encoder option types, reading forward through an XmlReader with the helpers
 * inherited from XmlSerializationReader. Read16_Item is the public entry point. It checks the root
 * element, and Read15_Item then reads the Options child through Read14_Item. Read14_Item branches
 * into per-codec readers for JPEG, MPEG4 and H264 and into an extension chain, all of which end in
 * Read2_IntRange, Read3_VideoResolution and the two profile enum parsers. Every name test compares
 * strings by reference against fields that InitIDs atomizes into Reader.NameTable, so InitIDs must
 * run before any Read method. Each complex reader follows the same order: optional xsi:type and
 * xsi:nil checks, an attribute pass, an empty-element shortcut, a child loop keyed by name with
 * flags against repeats, and then ReadEndElement.
 */
#pragma warning disable 1591

namespace Ion.Services.Web.OnVif.Media.Serializers.GetVideoEncoderConfigurationOptionsResponse {
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// The only state is the inherited Reader and Document plus the atomized name fields below.
    /// Each private Read method expects the reader to sit on its element's start tag, and it
    /// returns with the reader past that element, either through Skip on an empty element or
    /// through ReadEndElement.
    /// </summary>
    public class XmlSerializationReaderGetVideoEncoderConfigurationOptionsResponse : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Each id field holds the instance of a name or namespace string that InitIDs adds to
        /// Reader.NameTable. The Read methods test Reader.LocalName and Reader.NamespaceURI against
        /// these fields with object reference equality, which works only because the reader returns
        /// the same atomized instances from that table.
        /// </summary>
        private string id1_Item;
        
        private string id30_H264Options;
        
        private string id21_IntRange;
        
        private string id26_Height;
        
        private string id27_Mpeg4Options2;
        
        private string id12_VideoEncoderOptionsExtension;
        
        private string id29_JpegOptions2;
        
        private string id13_VideoEncoderOptionsExtension2;
        
        private string id28_Mpeg4ProfilesSupported;
        
        private string id9_MPEG4;
        
        private string id32_JpegOptions;
        
        private string id4_Options;
        
        private string id19_H264ProfilesSupported;
        
        private string id8_JPEG;
        
        private string id25_Width;
        
        private string id11_Extension;
        
        private string id31_Mpeg4Options;
        
        private string id16_GovLengthRange;
        
        private string id18_EncodingIntervalRange;
        
        private string id3_Item;

        /// <summary>
        /// Namespace that the root response element and its Options child must carry. Every other
        /// element in this document is matched against id6_Item instead.
        /// </summary>
        private string id2_Item;
        
        private string id14_H264Options2;
        
        private string id23_Max;
        
        private string id5_Item;
        
        private string id22_Min;
        
        private string id17_FrameRateRange;
        
        private string id15_ResolutionsAvailable;
        
        private string id7_QualityRange;
        
        private string id24_VideoResolution;
        
        private string id10_H264;
        
        private string id20_BitrateRange;
        
        /// <summary>
        /// Namespace shared by all elements below Options: the ranges, resolutions, codec options,
        /// profiles and extensions.
        /// </summary>
        private string id6_Item;
        
        /// <summary>
        /// Positions on the first content node and dispatches on it. If that node is not an
        /// element, for example at end of input, it goes to UnknownNode and the method returns
        /// null. An element with a different local name or namespace throws, so only a matching
        /// root produces an object.
        /// </summary>
        public object Read16_Item() {
            object o = null;
            // MoveToContent skips whitespace, comments and processing instructions, so a leading
            // XML declaration or indentation does not count as the root.
            Reader.MoveToContent();
            if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                // Both the name and the namespace must match by reference. An element with the
                // right local name in another namespace falls to the throw.
                if (((object) (Reader.LocalName) == (object)this.id1_Item) && ((object) (Reader.NamespaceURI) == (object)this.id2_Item)) {
                    // The root is read with isNullable and checkType both false, so neither
                    // xsi:nil nor xsi:type on it is consulted.
                    o = Read15_Item(false, false);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                UnknownNode(null, @"http://www.onvif.org/ver10/media/wsdl:GetVideoEncoderConfigurationOptionsResponse");
            }
            return (object)o;
        }
        
        /// <summary>
        /// Builds the response object and fills its single Options property. The value of a
        /// repeated Options element is not used; only the first one is kept.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Media.GetVideoEncoderConfigurationOptionsResponse Read15_Item(bool isNullable, bool checkType) {
            // GetXsiType reads the xsi:type attribute only when type checking is requested.
            // Otherwise xsiType stays null and the check below accepts it.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            // A missing xsi:type, or one whose name and namespace match the expected pair, passes.
            // Any other declared type throws CreateUnknownTypeException before an object is built.
            if (xsiType == null || ((object) xsiType.Name == (object)id3_Item && (object) xsiType.Namespace == (object)id2_Item)) {
            }
            else
                throw CreateUnknownTypeException(xsiType);
            }
            // isNull can be true only when the caller allowed nullability and ReadNull found
            // xsi:nil. In that case the method returns null without creating an object.
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Media.GetVideoEncoderConfigurationOptionsResponse o = new global::Ion.Services.Web.OnVif.Media.GetVideoEncoderConfigurationOptionsResponse();
            // One flag, for Options. It turns the second Options child into an unknown node
            // instead of letting it overwrite the first.
            bool[] paramsRead = new bool[1];
            // Every attribute except a namespace declaration is passed to UnknownNode. The
            // response type keeps no attributes.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            // The attribute loop leaves the reader on the last attribute. Returning to the element
            // is required so that IsEmptyElement and ReadStartElement apply to the element itself.
            Reader.MoveToElement();
            // A self-closing element is consumed with Skip and returned with Options left unset.
            // The end-tag read below is not reached in this case.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            // whileIterations2 and readerCount2 feed CheckReaderCount. That lets the base class
            // detect a loop pass in which the reader did not move forward.
            int whileIterations2 = 0;
            int readerCount2 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // The paramsRead test comes first, so once Options has been read, a later
                    // Options element fails the match and goes to the else branch.
                    if (!paramsRead[0] && ((object) Reader.LocalName == (object)id4_Options && (object) Reader.NamespaceURI == (object)id2_Item)) {
                        o.@Options = Read14_Item(false, false);
                        paramsRead[0] = true;
                    }
                    else {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/media/wsdl:Options");
                    }
                }
                else {
                    // Non-element content inside the response, such as stray text, is reported
                    // together with the list of expected elements.
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/media/wsdl:Options");
                }
                // After each child, MoveToContent skips whitespace so that the loop condition sees
                // the next element or the closing tag.
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            // Consumes the response's end tag, leaving the reader after the element for the
            // caller.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads the options container. It keeps every non-namespace attribute in AnyAttr and fills
        /// up to five single-valued children. The children may appear in any order, because each
        /// loop pass tests all five names.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.VideoEncoderConfigurationOptions Read14_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (xsiType == null || ((object) xsiType.Name == (object)id5_Item && (object) xsiType.Namespace == (object)id6_Item)) {
            }
            else
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Common.VideoEncoderConfigurationOptions o = new global::Ion.Services.Web.OnVif.Common.VideoEncoderConfigurationOptions();
            // Growable buffer for foreign attributes, with attrCount5 as the number of used slots.
            // The buffer stays null until the first attribute arrives.
            global::System.Xml.XmlAttribute[] attrCache5 = null;
            int attrCount5 = 0;
            bool[] paramsRead = new bool[6];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    // Document.ReadNode materializes the attribute the reader is on as an
                    // XmlAttribute. That lets it be stored on the object after the reader moves
                    // on.
                    global::System.Xml.XmlAttribute attr5 = (global::System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr5);
                    // EnsureArrayIndex returns an array large enough to write at attrCount5,
                    // reallocating as needed, and the post-increment then advances the count. For
                    // two attributes the count goes 0, 1, 2.
                    attrCache5 = (global::System.Xml.XmlAttribute[])EnsureArrayIndex(attrCache5, attrCount5, typeof(global::System.Xml.XmlAttribute)); attrCache5[attrCount5++] = attr5;
                }
            }
            // ShrinkArray trims the buffer to the used count. With no attributes the buffer is
            // still null, and the true argument makes the result null rather than an empty array.
            o.@AnyAttr = (global::System.Xml.XmlAttribute[])ShrinkArray(attrCache5, attrCount5, typeof(global::System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            // A self-closing options element has no children, so only AnyAttr can be set. The
            // remaining properties keep their defaults.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@AnyAttr = (global::System.Xml.XmlAttribute[])ShrinkArray(attrCache5, attrCount5, typeof(global::System.Xml.XmlAttribute), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations6 = 0;
            int readerCount6 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // QualityRange is parsed as a Min/Max pair by the shared IntRange reader. As
                    // with every child here, a second occurrence fails the paramsRead test.
                    if (!paramsRead[0] && ((object) Reader.LocalName == (object)id7_QualityRange && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.@QualityRange = Read2_IntRange(false, false);
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id8_JPEG && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        // The codec children are read through the base-type readers with checkType
                        // false. An xsi:type attribute on them is therefore not consulted, and the
                        // base JpegOptions, Mpeg4Options and H264Options shapes are always used
                        // here.
                        o.@JPEG = Read5_JpegOptions(false, false);
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object) Reader.LocalName == (object)id9_MPEG4 && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.@MPEG4 = Read8_Mpeg4Options(false, false);
                        paramsRead[2] = true;
                    }
                    else if (!paramsRead[3] && ((object) Reader.LocalName == (object)id10_H264 && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.@H264 = Read11_H264Options(false, false);
                        paramsRead[3] = true;
                    }
                    else if (!paramsRead[4] && ((object) Reader.LocalName == (object)id11_Extension && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        // The extension child starts a separate chain. There the same JPEG, MPEG4
                        // and H264 names map to the richer Options2 types.
                        o.@Extension = Read13_VideoEncoderOptionsExtension(false, false);
                        paramsRead[4] = true;
                    }
                    else {
                        // An unexpected element, or a repeat of one already read, is handed to
                        // UnknownNode with the list of names this level accepts. Unlike the
                        // extension readers, this level does not keep unknown elements in an Any
                        // array.
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:QualityRange, http://www.onvif.org/ver10/schema:JPEG, http://www.onvif.org/ver10/schema:MPEG4, http://www.onvif.org/ver10/schema:H264, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:QualityRange, http://www.onvif.org/ver10/schema:JPEG, http://www.onvif.org/ver10/schema:MPEG4, http://www.onvif.org/ver10/schema:H264, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations6, ref readerCount6);
            }
            // The buffer is shrunk again after the children, because the attribute pass ran before
            // them. The value is the same, since no attribute is added during the child loop.
            o.@AnyAttr = (global::System.Xml.XmlAttribute[])ShrinkArray(attrCache5, attrCount5, typeof(global::System.Xml.XmlAttribute), true);
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads the extension block. The JPEG, MPEG4 and H264 names map to the Options2 readers, a
        /// nested Extension maps to Read12, and any other element is kept verbatim in the Any array
        /// in document order.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.VideoEncoderOptionsExtension Read13_VideoEncoderOptionsExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (xsiType == null || ((object) xsiType.Name == (object)id12_VideoEncoderOptionsExtension && (object) xsiType.Namespace == (object)id6_Item)) {
            }
            else
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Common.VideoEncoderOptionsExtension o = new global::Ion.Services.Web.OnVif.Common.VideoEncoderOptionsExtension();
            // Buffer and count for unmatched child elements. They are turned into the Any property
            // by ShrinkArray, which gives null when nothing was captured.
            global::System.Xml.XmlElement[] anyCacheturn12 = null;
            int anyCachenextturn12 = 0;
            bool[] paramsRead = new bool[5];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            // An empty extension element still gets its Any property set from the empty buffer,
            // which gives null. It then returns without reading an end tag.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@Any = (global::System.Xml.XmlElement[])ShrinkArray(anyCacheturn12, anyCachenextturn12, typeof(global::System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations14 = 0;
            int readerCount14 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // Each known child is accepted once. A repeated JPEG, MPEG4, H264 or Extension
                    // element fails its flag test and is then captured in Any rather than
                    // reported.
                    if (!paramsRead[1] && ((object) Reader.LocalName == (object)id8_JPEG && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.@JPEG = Read4_JpegOptions2(false, false);
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object) Reader.LocalName == (object)id9_MPEG4 && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.@MPEG4 = Read7_Mpeg4Options2(false, false);
                        paramsRead[2] = true;
                    }
                    else if (!paramsRead[3] && ((object) Reader.LocalName == (object)id10_H264 && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.@H264 = Read10_H264Options2(false, false);
                        paramsRead[3] = true;
                    }
                    else if (!paramsRead[4] && ((object) Reader.LocalName == (object)id11_Extension && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        // The nested Extension is read as VideoEncoderOptionsExtension2, which
                        // holds only raw elements.
                        o.@Extension = Read12_VideoEncoderOptionsExtension2(false, false);
                        paramsRead[4] = true;
                    }
                    else {
                        // ReadXmlNode(false) copies the whole element subtree into an XmlElement
                        // and advances past it. For example, two vendor elements end up as Any[0]
                        // and Any[1] in the order they appeared.
                        anyCacheturn12 = (global::System.Xml.XmlElement[])EnsureArrayIndex(anyCacheturn12, anyCachenextturn12, typeof(global::System.Xml.XmlElement)); anyCacheturn12[anyCachenextturn12++] = (global::System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else {
                    // Only non-element content, such as text between children, reaches UnknownNode
                    // here, because every element is either matched or captured.
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:JPEG, http://www.onvif.org/ver10/schema:MPEG4, http://www.onvif.org/ver10/schema:H264, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations14, ref readerCount14);
            }
            // The buffer is trimmed to the captured count. Three captured elements give an array
            // of length 3 even if the buffer grew larger.
            o.@Any = (global::System.Xml.XmlElement[])ShrinkArray(anyCacheturn12, anyCachenextturn12, typeof(global::System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads the innermost extension level. No element names are recognized, so every child
        /// element is stored unchanged in Any, while attributes other than namespace declarations
        /// are reported and dropped.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.VideoEncoderOptionsExtension2 Read12_VideoEncoderOptionsExtension2(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (xsiType == null || ((object) xsiType.Name == (object)id13_VideoEncoderOptionsExtension2 && (object) xsiType.Namespace == (object)id6_Item)) {
            }
            else
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Common.VideoEncoderOptionsExtension2 o = new global::Ion.Services.Web.OnVif.Common.VideoEncoderOptionsExtension2();
            global::System.Xml.XmlElement[] anyCacheturn21 = null;
            int anyCachenextturn21 = 0;
            // The single flag is allocated but no branch here tests it, because this level has no
            // named children.
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@Any = (global::System.Xml.XmlElement[])ShrinkArray(anyCacheturn21, anyCachenextturn21, typeof(global::System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations23 = 0;
            int readerCount23 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    {
                        // Every child element, whatever its name or namespace, is appended as a
                        // raw XmlElement through ReadXmlNode.
                        anyCacheturn21 = (global::System.Xml.XmlElement[])EnsureArrayIndex(anyCacheturn21, anyCachenextturn21, typeof(global::System.Xml.XmlElement)); anyCacheturn21[anyCachenextturn21++] = (global::System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else {
                    // Text or other non-element content is reported with an empty list of expected
                    // names.
                    UnknownNode((object)o, @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations23, ref readerCount23);
            }
            // Converts the captured elements into the Any array, or into null when the element had
            // no child elements.
            o.@Any = (global::System.Xml.XmlElement[])ShrinkArray(anyCacheturn21, anyCachenextturn21, typeof(global::System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads the extended H264 options. These hold repeatable ResolutionsAvailable and
        /// H264ProfilesSupported lists, four single ranges, foreign attributes in AnyAttr, and
        /// unmatched elements in Any.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.H264Options2 Read10_H264Options2(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (xsiType == null || ((object) xsiType.Name == (object)id14_H264Options2 && (object) xsiType.Namespace == (object)id6_Item)) {
            }
            else
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Common.H264Options2 o = new global::Ion.Services.Web.OnVif.Common.H264Options2();
            // Four growable buffers with counts are kept side by side: resolutions, profiles, raw
            // elements and raw attributes. Each is turned into its property by ShrinkArray once
            // reading ends.
            global::Ion.Services.Web.OnVif.Common.VideoResolution[] ResolutionsAvailableArray = null;
            int ResolutionsAvailableArrayCount = 0;
            global::Ion.Services.Web.OnVif.Common.H264Profile[] H264ProfilesSupportedArray = null;
            int H264ProfilesSupportedArrayCount = 0;
            global::System.Xml.XmlElement[] anyCacheturn9 = null;
            int anyCachenextturn9 = 0;
            global::System.Xml.XmlAttribute[] attrCache48 = null;
            int attrCount48 = 0;
            bool[] paramsRead = new bool[8];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    // Foreign attributes are captured here the same way Read14_Item does, not
                    // reported as unknown.
                    global::System.Xml.XmlAttribute attr48 = (global::System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr48);
                    attrCache48 = (global::System.Xml.XmlAttribute[])EnsureArrayIndex(attrCache48, attrCount48, typeof(global::System.Xml.XmlAttribute)); attrCache48[attrCount48++] = attr48;
                }
            }
            // The list properties are assigned right after the attribute pass. At this point only
            // AnyAttr can be non-null; the other buffers are still empty and give null.
            o.@ResolutionsAvailable = (global::Ion.Services.Web.OnVif.Common.VideoResolution[])ShrinkArray(ResolutionsAvailableArray, ResolutionsAvailableArrayCount, typeof(global::Ion.Services.Web.OnVif.Common.VideoResolution), true);
            o.@H264ProfilesSupported = (global::Ion.Services.Web.OnVif.Common.H264Profile[])ShrinkArray(H264ProfilesSupportedArray, H264ProfilesSupportedArrayCount, typeof(global::Ion.Services.Web.OnVif.Common.H264Profile), true);
            o.@Any = (global::System.Xml.XmlElement[])ShrinkArray(anyCacheturn9, anyCachenextturn9, typeof(global::System.Xml.XmlElement), true);
            o.@AnyAttr = (global::System.Xml.XmlAttribute[])ShrinkArray(attrCache48, attrCount48, typeof(global::System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            // For a self-closing element every list property comes out null except AnyAttr, and
            // the ranges stay unset.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@ResolutionsAvailable = (global::Ion.Services.Web.OnVif.Common.VideoResolution[])ShrinkArray(ResolutionsAvailableArray, ResolutionsAvailableArrayCount, typeof(global::Ion.Services.Web.OnVif.Common.VideoResolution), true);
                o.@H264ProfilesSupported = (global::Ion.Services.Web.OnVif.Common.H264Profile[])ShrinkArray(H264ProfilesSupportedArray, H264ProfilesSupportedArrayCount, typeof(global::Ion.Services.Web.OnVif.Common.H264Profile), true);
                o.@AnyAttr = (global::System.Xml.XmlAttribute[])ShrinkArray(attrCache48, attrCount48, typeof(global::System.Xml.XmlAttribute), true);
                o.@Any = (global::System.Xml.XmlElement[])ShrinkArray(anyCacheturn9, anyCachenextturn9, typeof(global::System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations9 = 0;
            int readerCount9 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // ResolutionsAvailable has no paramsRead guard, so each occurrence is
                    // appended. Three resolution elements give an array of three VideoResolution
                    // objects in document order.
                    if ((object) Reader.LocalName == (object)id15_ResolutionsAvailable && (object) Reader.NamespaceURI == (object)id6_Item) {
                        ResolutionsAvailableArray = (global::Ion.Services.Web.OnVif.Common.VideoResolution[])EnsureArrayIndex(ResolutionsAvailableArray, ResolutionsAvailableArrayCount, typeof(global::Ion.Services.Web.OnVif.Common.VideoResolution)); ResolutionsAvailableArray[ResolutionsAvailableArrayCount++] = Read3_VideoResolution(false, false);
                    }
                    else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id16_GovLengthRange && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        // GovLengthRange, FrameRateRange and EncodingIntervalRange are each taken
                        // once. A second copy of any of them falls through to the Any bucket below
                        // rather than overwriting the first.
                        o.@GovLengthRange = Read2_IntRange(false, false);
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object) Reader.LocalName == (object)id17_FrameRateRange && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.@FrameRateRange = Read2_IntRange(false, false);
                        paramsRead[2] = true;
                    }
                    else if (!paramsRead[3] && ((object) Reader.LocalName == (object)id18_EncodingIntervalRange && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.@EncodingIntervalRange = Read2_IntRange(false, false);
                        paramsRead[3] = true;
                    }
                    else if ((object) Reader.LocalName == (object)id19_H264ProfilesSupported && (object) Reader.NamespaceURI == (object)id6_Item) {
                        // ReadElementString returns the element's text and moves past it. That
                        // text is mapped to an enum value, and each occurrence appends another
                        // profile.
                        H264ProfilesSupportedArray = (global::Ion.Services.Web.OnVif.Common.H264Profile[])EnsureArrayIndex(H264ProfilesSupportedArray, H264ProfilesSupportedArrayCount, typeof(global::Ion.Services.Web.OnVif.Common.H264Profile)); H264ProfilesSupportedArray[H264ProfilesSupportedArrayCount++] = Read9_H264Profile(Reader.ReadElementString());
                    }
                    else if (!paramsRead[5] && ((object) Reader.LocalName == (object)id20_BitrateRange && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        // BitrateRange exists only on this extended type. The base H264Options
                        // reader does not recognize it.
                        o.@BitrateRange = Read2_IntRange(false, false);
                        paramsRead[5] = true;
                    }
                    else {
                        // Unmatched or repeated single elements are copied verbatim into Any,
                        // keeping their order, instead of being reported.
                        anyCacheturn9 = (global::System.Xml.XmlElement[])EnsureArrayIndex(anyCacheturn9, anyCachenextturn9, typeof(global::System.Xml.XmlElement)); anyCacheturn9[anyCachenextturn9++] = (global::System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:ResolutionsAvailable, http://www.onvif.org/ver10/schema:GovLengthRange, http://www.onvif.org/ver10/schema:FrameRateRange, http://www.onvif.org/ver10/schema:EncodingIntervalRange, http://www.onvif.org/ver10/schema:H264ProfilesSupported, http://www.onvif.org/ver10/schema:BitrateRange");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations9, ref readerCount9);
            }
            // The final trim sets each list to exactly the number of items read, or to null when
            // none were read.
            o.@ResolutionsAvailable = (global::Ion.Services.Web.OnVif.Common.VideoResolution[])ShrinkArray(ResolutionsAvailableArray, ResolutionsAvailableArrayCount, typeof(global::Ion.Services.Web.OnVif.Common.VideoResolution), true);
            o.@H264ProfilesSupported = (global::Ion.Services.Web.OnVif.Common.H264Profile[])ShrinkArray(H264ProfilesSupportedArray, H264ProfilesSupportedArrayCount, typeof(global::Ion.Services.Web.OnVif.Common.H264Profile), true);
            o.@AnyAttr = (global::System.Xml.XmlAttribute[])ShrinkArray(attrCache48, attrCount48, typeof(global::System.Xml.XmlAttribute), true);
            o.@Any = (global::System.Xml.XmlElement[])ShrinkArray(anyCacheturn9, anyCachenextturn9, typeof(global::System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a Min/Max pair of integers. Each bound is accepted once, and a bound that does not
        /// appear keeps the value the new IntRange starts with.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.IntRange Read2_IntRange(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (xsiType == null || ((object) xsiType.Name == (object)id21_IntRange && (object) xsiType.Namespace == (object)id6_Item)) {
            }
            else
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Common.IntRange o = new global::Ion.Services.Web.OnVif.Common.IntRange();
            // Flag 0 guards Min and flag 1 guards Max.
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (!paramsRead[0] && ((object) Reader.LocalName == (object)id22_Min && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        // XmlConvert.ToInt32 parses with invariant rules. Text such as 30 gives
                        // 30, while non-numeric text throws a FormatException and a value such as
                        // 2147483648 throws an OverflowException, which aborts the whole read.
                        o.@Min = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id23_Max && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        // Max is parsed the same way. No check ties it to Min, so a range with Min
                        // 10 and Max 5 is accepted as written.
                        o.@Max = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else {
                        // Any other child, or a repeated Min or Max, is handed to UnknownNode with
                        // the two expected names.
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Min, http://www.onvif.org/ver10/schema:Max");
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Min, http://www.onvif.org/ver10/schema:Max");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Maps profile text to the H264Profile enum by exact, case-sensitive match. For example,
        /// High gives H264Profile.High, but high or a value with surrounding spaces throws
        /// CreateUnknownConstantException and ends the read.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.H264Profile Read9_H264Profile(string s) {
            switch (s) {
                case @"Baseline": return global::Ion.Services.Web.OnVif.Common.H264Profile.Baseline;
                case @"Main": return global::Ion.Services.Web.OnVif.Common.H264Profile.Main;
                case @"Extended": return global::Ion.Services.Web.OnVif.Common.H264Profile.Extended;
                case @"High": return global::Ion.Services.Web.OnVif.Common.H264Profile.High;
                default: throw CreateUnknownConstantException(s, typeof(global::Ion.Services.Web.OnVif.Common.H264Profile));
            }
        }
        
        /// <summary>
        /// Reads a Width and Height pair of integers. For example, Width 1920 and Height 1080
        /// produce a VideoResolution with those values. A missing dimension keeps the new object's
        /// starting value.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.VideoResolution Read3_VideoResolution(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (xsiType == null || ((object) xsiType.Name == (object)id24_VideoResolution && (object) xsiType.Namespace == (object)id6_Item)) {
            }
            else
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Common.VideoResolution o = new global::Ion.Services.Web.OnVif.Common.VideoResolution();
            // Flag 0 guards Width and flag 1 guards Height, so a duplicate dimension is reported
            // instead of replacing the first value.
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations4 = 0;
            int readerCount4 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (!paramsRead[0] && ((object) Reader.LocalName == (object)id25_Width && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        // Parsed with XmlConvert.ToInt32, so non-integer or out-of-range text
                        // throws instead of being skipped.
                        o.@Width = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id26_Height && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.@Height = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else {
                        // Unexpected children, such as a third dimension, are reported with the
                        // two accepted names.
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Width, http://www.onvif.org/ver10/schema:Height");
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Width, http://www.onvif.org/ver10/schema:Height");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads the extended MPEG4 options. The shape matches the extended H264 reader, except
        /// that the profile list holds Mpeg4Profile values and the element it reads is named
        /// Mpeg4ProfilesSupported.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.Mpeg4Options2 Read7_Mpeg4Options2(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (xsiType == null || ((object) xsiType.Name == (object)id27_Mpeg4Options2 && (object) xsiType.Namespace == (object)id6_Item)) {
            }
            else
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Common.Mpeg4Options2 o = new global::Ion.Services.Web.OnVif.Common.Mpeg4Options2();
            global::Ion.Services.Web.OnVif.Common.VideoResolution[] ResolutionsAvailableArray5 = null;
            int ResolutionsAvailableArrayCount5 = 0;
            global::Ion.Services.Web.OnVif.Common.Mpeg4Profile[] Mpeg4ProfilesSupportedArray = null;
            int Mpeg4ProfilesSupportedArrayCount = 0;
            global::System.Xml.XmlElement[] anyCacheturn14 = null;
            int anyCachenextturn14 = 0;
            global::System.Xml.XmlAttribute[] attrCache49 = null;
            int attrCount49 = 0;
            // Flags 1, 2, 3 and 5 guard the single-valued ranges. The two lists are appended on
            // every occurrence and have no flag test.
            bool[] paramsRead = new bool[8];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    // Attributes other than namespace declarations are materialized and kept in
                    // AnyAttr, as in the extended H264 reader.
                    global::System.Xml.XmlAttribute attr49 = (global::System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr49);
                    attrCache49 = (global::System.Xml.XmlAttribute[])EnsureArrayIndex(attrCache49, attrCount49, typeof(global::System.Xml.XmlAttribute)); attrCache49[attrCount49++] = attr49;
                }
            }
            o.@ResolutionsAvailable = (global::Ion.Services.Web.OnVif.Common.VideoResolution[])ShrinkArray(ResolutionsAvailableArray5, ResolutionsAvailableArrayCount5, typeof(global::Ion.Services.Web.OnVif.Common.VideoResolution), true);
            o.@Mpeg4ProfilesSupported = (global::Ion.Services.Web.OnVif.Common.Mpeg4Profile[])ShrinkArray(Mpeg4ProfilesSupportedArray, Mpeg4ProfilesSupportedArrayCount, typeof(global::Ion.Services.Web.OnVif.Common.Mpeg4Profile), true);
            o.@Any = (global::System.Xml.XmlElement[])ShrinkArray(anyCacheturn14, anyCachenextturn14, typeof(global::System.Xml.XmlElement), true);
            o.@AnyAttr = (global::System.Xml.XmlAttribute[])ShrinkArray(attrCache49, attrCount49, typeof(global::System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            // For a self-closing element both lists and Any come out null, and only AnyAttr can be
            // set.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@ResolutionsAvailable = (global::Ion.Services.Web.OnVif.Common.VideoResolution[])ShrinkArray(ResolutionsAvailableArray5, ResolutionsAvailableArrayCount5, typeof(global::Ion.Services.Web.OnVif.Common.VideoResolution), true);
                o.@Mpeg4ProfilesSupported = (global::Ion.Services.Web.OnVif.Common.Mpeg4Profile[])ShrinkArray(Mpeg4ProfilesSupportedArray, Mpeg4ProfilesSupportedArrayCount, typeof(global::Ion.Services.Web.OnVif.Common.Mpeg4Profile), true);
                o.@AnyAttr = (global::System.Xml.XmlAttribute[])ShrinkArray(attrCache49, attrCount49, typeof(global::System.Xml.XmlAttribute), true);
                o.@Any = (global::System.Xml.XmlElement[])ShrinkArray(anyCacheturn14, anyCachenextturn14, typeof(global::System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations13 = 0;
            int readerCount13 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // Each ResolutionsAvailable child is appended through Read3_VideoResolution,
                    // so order and duplicates are kept as they appear.
                    if ((object) Reader.LocalName == (object)id15_ResolutionsAvailable && (object) Reader.NamespaceURI == (object)id6_Item) {
                        ResolutionsAvailableArray5 = (global::Ion.Services.Web.OnVif.Common.VideoResolution[])EnsureArrayIndex(ResolutionsAvailableArray5, ResolutionsAvailableArrayCount5, typeof(global::Ion.Services.Web.OnVif.Common.VideoResolution)); ResolutionsAvailableArray5[ResolutionsAvailableArrayCount5++] = Read3_VideoResolution(false, false);
                    }
                    else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id16_GovLengthRange && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.@GovLengthRange = Read2_IntRange(false, false);
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object) Reader.LocalName == (object)id17_FrameRateRange && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.@FrameRateRange = Read2_IntRange(false, false);
                        paramsRead[2] = true;
                    }
                    else if (!paramsRead[3] && ((object) Reader.LocalName == (object)id18_EncodingIntervalRange && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.@EncodingIntervalRange = Read2_IntRange(false, false);
                        paramsRead[3] = true;
                    }
                    else if ((object) Reader.LocalName == (object)id28_Mpeg4ProfilesSupported && (object) Reader.NamespaceURI == (object)id6_Item) {
                        // Profile text is converted by Read6_Mpeg4Profile. An unrecognized value
                        // throws and stops the whole deserialization.
                        Mpeg4ProfilesSupportedArray = (global::Ion.Services.Web.OnVif.Common.Mpeg4Profile[])EnsureArrayIndex(Mpeg4ProfilesSupportedArray, Mpeg4ProfilesSupportedArrayCount, typeof(global::Ion.Services.Web.OnVif.Common.Mpeg4Profile)); Mpeg4ProfilesSupportedArray[Mpeg4ProfilesSupportedArrayCount++] = Read6_Mpeg4Profile(Reader.ReadElementString());
                    }
                    else if (!paramsRead[5] && ((object) Reader.LocalName == (object)id20_BitrateRange && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.@BitrateRange = Read2_IntRange(false, false);
                        paramsRead[5] = true;
                    }
                    else {
                        // Anything unmatched, including a second GovLengthRange or BitrateRange,
                        // is kept as a raw element in Any.
                        anyCacheturn14 = (global::System.Xml.XmlElement[])EnsureArrayIndex(anyCacheturn14, anyCachenextturn14, typeof(global::System.Xml.XmlElement)); anyCacheturn14[anyCachenextturn14++] = (global::System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:ResolutionsAvailable, http://www.onvif.org/ver10/schema:GovLengthRange, http://www.onvif.org/ver10/schema:FrameRateRange, http://www.onvif.org/ver10/schema:EncodingIntervalRange, http://www.onvif.org/ver10/schema:Mpeg4ProfilesSupported, http://www.onvif.org/ver10/schema:BitrateRange");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations13, ref readerCount13);
            }
            // The lists are trimmed to their counts. For example, two profiles give a two-element
            // Mpeg4ProfilesSupported array.
            o.@ResolutionsAvailable = (global::Ion.Services.Web.OnVif.Common.VideoResolution[])ShrinkArray(ResolutionsAvailableArray5, ResolutionsAvailableArrayCount5, typeof(global::Ion.Services.Web.OnVif.Common.VideoResolution), true);
            o.@Mpeg4ProfilesSupported = (global::Ion.Services.Web.OnVif.Common.Mpeg4Profile[])ShrinkArray(Mpeg4ProfilesSupportedArray, Mpeg4ProfilesSupportedArrayCount, typeof(global::Ion.Services.Web.OnVif.Common.Mpeg4Profile), true);
            o.@AnyAttr = (global::System.Xml.XmlAttribute[])ShrinkArray(attrCache49, attrCount49, typeof(global::System.Xml.XmlAttribute), true);
            o.@Any = (global::System.Xml.XmlElement[])ShrinkArray(anyCacheturn14, anyCachenextturn14, typeof(global::System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Maps MPEG4 profile text with exact, case-sensitive matches for the two known values. Any
        /// other text throws CreateUnknownConstantException.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.Mpeg4Profile Read6_Mpeg4Profile(string s) {
            switch (s) {
                case @"SP": return global::Ion.Services.Web.OnVif.Common.Mpeg4Profile.SP;
                case @"ASP": return global::Ion.Services.Web.OnVif.Common.Mpeg4Profile.ASP;
                default: throw CreateUnknownConstantException(s, typeof(global::Ion.Services.Web.OnVif.Common.Mpeg4Profile));
            }
        }
        
        /// <summary>
        /// Reads the extended JPEG options. These hold a repeatable resolution list and frame-rate,
        /// encoding-interval and bitrate ranges, with no GOV length or profile list. Foreign
        /// attributes go to AnyAttr and unmatched elements go to Any.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.JpegOptions2 Read4_JpegOptions2(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (xsiType == null || ((object) xsiType.Name == (object)id29_JpegOptions2 && (object) xsiType.Namespace == (object)id6_Item)) {
            }
            else
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Common.JpegOptions2 o = new global::Ion.Services.Web.OnVif.Common.JpegOptions2();
            global::Ion.Services.Web.OnVif.Common.VideoResolution[] ResolutionsAvailableArray10 = null;
            int ResolutionsAvailableArrayCount10 = 0;
            global::System.Xml.XmlElement[] anyCacheturn19 = null;
            int anyCachenextturn19 = 0;
            global::System.Xml.XmlAttribute[] attrCache50 = null;
            int attrCount50 = 0;
            // Flags 1 to 3 guard the three ranges. The flag indexes here differ from the H264 and
            // MPEG4 readers, because JPEG has fewer fields.
            bool[] paramsRead = new bool[6];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    global::System.Xml.XmlAttribute attr50 = (global::System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr50);
                    attrCache50 = (global::System.Xml.XmlAttribute[])EnsureArrayIndex(attrCache50, attrCount50, typeof(global::System.Xml.XmlAttribute)); attrCache50[attrCount50++] = attr50;
                }
            }
            o.@ResolutionsAvailable = (global::Ion.Services.Web.OnVif.Common.VideoResolution[])ShrinkArray(ResolutionsAvailableArray10, ResolutionsAvailableArrayCount10, typeof(global::Ion.Services.Web.OnVif.Common.VideoResolution), true);
            o.@Any = (global::System.Xml.XmlElement[])ShrinkArray(anyCacheturn19, anyCachenextturn19, typeof(global::System.Xml.XmlElement), true);
            o.@AnyAttr = (global::System.Xml.XmlAttribute[])ShrinkArray(attrCache50, attrCount50, typeof(global::System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            // A self-closing element yields null lists except for any attributes already captured.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@ResolutionsAvailable = (global::Ion.Services.Web.OnVif.Common.VideoResolution[])ShrinkArray(ResolutionsAvailableArray10, ResolutionsAvailableArrayCount10, typeof(global::Ion.Services.Web.OnVif.Common.VideoResolution), true);
                o.@AnyAttr = (global::System.Xml.XmlAttribute[])ShrinkArray(attrCache50, attrCount50, typeof(global::System.Xml.XmlAttribute), true);
                o.@Any = (global::System.Xml.XmlElement[])ShrinkArray(anyCacheturn19, anyCachenextturn19, typeof(global::System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations16 = 0;
            int readerCount16 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if ((object) Reader.LocalName == (object)id15_ResolutionsAvailable && (object) Reader.NamespaceURI == (object)id6_Item) {
                        // Resolutions are appended on every occurrence. There is no upper bound
                        // here beyond what EnsureArrayIndex can grow to.
                        ResolutionsAvailableArray10 = (global::Ion.Services.Web.OnVif.Common.VideoResolution[])EnsureArrayIndex(ResolutionsAvailableArray10, ResolutionsAvailableArrayCount10, typeof(global::Ion.Services.Web.OnVif.Common.VideoResolution)); ResolutionsAvailableArray10[ResolutionsAvailableArrayCount10++] = Read3_VideoResolution(false, false);
                    }
                    else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id17_FrameRateRange && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        // A second FrameRateRange fails this flag test and lands in Any rather
                        // than replacing the first.
                        o.@FrameRateRange = Read2_IntRange(false, false);
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object) Reader.LocalName == (object)id18_EncodingIntervalRange && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.@EncodingIntervalRange = Read2_IntRange(false, false);
                        paramsRead[2] = true;
                    }
                    else if (!paramsRead[3] && ((object) Reader.LocalName == (object)id20_BitrateRange && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.@BitrateRange = Read2_IntRange(false, false);
                        paramsRead[3] = true;
                    }
                    else {
                        // Unmatched elements, including a GovLengthRange, which this type does not
                        // define, are kept verbatim in Any.
                        anyCacheturn19 = (global::System.Xml.XmlElement[])EnsureArrayIndex(anyCacheturn19, anyCachenextturn19, typeof(global::System.Xml.XmlElement)); anyCacheturn19[anyCachenextturn19++] = (global::System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:ResolutionsAvailable, http://www.onvif.org/ver10/schema:FrameRateRange, http://www.onvif.org/ver10/schema:EncodingIntervalRange, http://www.onvif.org/ver10/schema:BitrateRange");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations16, ref readerCount16);
            }
            // The list properties are finalized after the loop, so a resolution read late in the
            // element is still included.
            o.@ResolutionsAvailable = (global::Ion.Services.Web.OnVif.Common.VideoResolution[])ShrinkArray(ResolutionsAvailableArray10, ResolutionsAvailableArrayCount10, typeof(global::Ion.Services.Web.OnVif.Common.VideoResolution), true);
            o.@AnyAttr = (global::System.Xml.XmlAttribute[])ShrinkArray(attrCache50, attrCount50, typeof(global::System.Xml.XmlAttribute), true);
            o.@Any = (global::System.Xml.XmlElement[])ShrinkArray(anyCacheturn19, anyCachenextturn19, typeof(global::System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads the base H264 options: resolutions, profiles, and GOV length, frame-rate and
        /// encoding-interval ranges. It keeps no attributes and no Any array, so anything
        /// unrecognized is reported and lost.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.H264Options Read11_H264Options(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            // With type checking on, a missing or matching xsi:type reads the base shape, while a
            // declared H264Options2 reads the extended shape instead.
            if (xsiType == null || ((object) xsiType.Name == (object)id30_H264Options && (object) xsiType.Namespace == (object)id6_Item)) {
            }
            else if (((object) xsiType.Name == (object)id14_H264Options2 && (object) xsiType.Namespace == (object)id6_Item)) {
                // Delegates with checkType false, because the type has already been resolved. The
                // reader has not moved, so the extended reader starts on the same element.
                return Read10_H264Options2(isNullable, false);
            }
            else
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Common.H264Options o = new global::Ion.Services.Web.OnVif.Common.H264Options();
            global::Ion.Services.Web.OnVif.Common.VideoResolution[] ResolutionsAvailableArray15 = null;
            int ResolutionsAvailableArrayCount15 = 0;
            global::Ion.Services.Web.OnVif.Common.H264Profile[] H264ProfilesSupportedArray6 = null;
            int H264ProfilesSupportedArrayCount6 = 0;
            // Attributes are only reported here. Unlike H264Options2, this type has no AnyAttr to
            // keep them in.
            bool[] paramsRead = new bool[5];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            // The lists of an empty element are set from the empty buffers, which gives null,
            // before returning without an end-tag read.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@ResolutionsAvailable = (global::Ion.Services.Web.OnVif.Common.VideoResolution[])ShrinkArray(ResolutionsAvailableArray15, ResolutionsAvailableArrayCount15, typeof(global::Ion.Services.Web.OnVif.Common.VideoResolution), true);
                o.@H264ProfilesSupported = (global::Ion.Services.Web.OnVif.Common.H264Profile[])ShrinkArray(H264ProfilesSupportedArray6, H264ProfilesSupportedArrayCount6, typeof(global::Ion.Services.Web.OnVif.Common.H264Profile), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations17 = 0;
            int readerCount17 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if ((object) Reader.LocalName == (object)id15_ResolutionsAvailable && (object) Reader.NamespaceURI == (object)id6_Item) {
                        // Resolutions are accumulated without a flag test, so every occurrence is
                        // kept in order.
                        ResolutionsAvailableArray15 = (global::Ion.Services.Web.OnVif.Common.VideoResolution[])EnsureArrayIndex(ResolutionsAvailableArray15, ResolutionsAvailableArrayCount15, typeof(global::Ion.Services.Web.OnVif.Common.VideoResolution)); ResolutionsAvailableArray15[ResolutionsAvailableArrayCount15++] = Read3_VideoResolution(false, false);
                    }
                    else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id16_GovLengthRange && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.@GovLengthRange = Read2_IntRange(false, false);
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object) Reader.LocalName == (object)id17_FrameRateRange && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.@FrameRateRange = Read2_IntRange(false, false);
                        paramsRead[2] = true;
                    }
                    else if (!paramsRead[3] && ((object) Reader.LocalName == (object)id18_EncodingIntervalRange && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.@EncodingIntervalRange = Read2_IntRange(false, false);
                        paramsRead[3] = true;
                    }
                    else if ((object) Reader.LocalName == (object)id19_H264ProfilesSupported && (object) Reader.NamespaceURI == (object)id6_Item) {
                        // Each H264ProfilesSupported element adds one enum value. For example,
                        // Main followed by High gives a two-element array in that order.
                        H264ProfilesSupportedArray6 = (global::Ion.Services.Web.OnVif.Common.H264Profile[])EnsureArrayIndex(H264ProfilesSupportedArray6, H264ProfilesSupportedArrayCount6, typeof(global::Ion.Services.Web.OnVif.Common.H264Profile)); H264ProfilesSupportedArray6[H264ProfilesSupportedArrayCount6++] = Read9_H264Profile(Reader.ReadElementString());
                    }
                    else {
                        // Unlike the extended reader, a BitrateRange, a repeated range or any
                        // foreign element is passed to UnknownNode rather than stored.
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:ResolutionsAvailable, http://www.onvif.org/ver10/schema:GovLengthRange, http://www.onvif.org/ver10/schema:FrameRateRange, http://www.onvif.org/ver10/schema:EncodingIntervalRange, http://www.onvif.org/ver10/schema:H264ProfilesSupported");
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:ResolutionsAvailable, http://www.onvif.org/ver10/schema:GovLengthRange, http://www.onvif.org/ver10/schema:FrameRateRange, http://www.onvif.org/ver10/schema:EncodingIntervalRange, http://www.onvif.org/ver10/schema:H264ProfilesSupported");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations17, ref readerCount17);
            }
            // The lists are trimmed to the counts read, or set to null when a list had no entries.
            o.@ResolutionsAvailable = (global::Ion.Services.Web.OnVif.Common.VideoResolution[])ShrinkArray(ResolutionsAvailableArray15, ResolutionsAvailableArrayCount15, typeof(global::Ion.Services.Web.OnVif.Common.VideoResolution), true);
            o.@H264ProfilesSupported = (global::Ion.Services.Web.OnVif.Common.H264Profile[])ShrinkArray(H264ProfilesSupportedArray6, H264ProfilesSupportedArrayCount6, typeof(global::Ion.Services.Web.OnVif.Common.H264Profile), true);
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads the base MPEG4 options, with the same structure as the base H264 reader but with
        /// Mpeg4Profile values. There is no attribute capture and no Any array.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.Mpeg4Options Read8_Mpeg4Options(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            // A missing or matching xsi:type keeps the base shape. A declared Mpeg4Options2
            // switches to the extended reader, and any other type throws.
            if (xsiType == null || ((object) xsiType.Name == (object)id31_Mpeg4Options && (object) xsiType.Namespace == (object)id6_Item)) {
            }
            else if (((object) xsiType.Name == (object)id27_Mpeg4Options2 && (object) xsiType.Namespace == (object)id6_Item)) {
                // The extended reader is entered on the same element, with type checking off to
                // avoid resolving the type twice.
                return Read7_Mpeg4Options2(isNullable, false);
            }
            else
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Common.Mpeg4Options o = new global::Ion.Services.Web.OnVif.Common.Mpeg4Options();
            global::Ion.Services.Web.OnVif.Common.VideoResolution[] ResolutionsAvailableArray20 = null;
            int ResolutionsAvailableArrayCount20 = 0;
            global::Ion.Services.Web.OnVif.Common.Mpeg4Profile[] Mpeg4ProfilesSupportedArray11 = null;
            int Mpeg4ProfilesSupportedArrayCount11 = 0;
            bool[] paramsRead = new bool[5];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            // An empty element returns with both lists null and every range unset.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@ResolutionsAvailable = (global::Ion.Services.Web.OnVif.Common.VideoResolution[])ShrinkArray(ResolutionsAvailableArray20, ResolutionsAvailableArrayCount20, typeof(global::Ion.Services.Web.OnVif.Common.VideoResolution), true);
                o.@Mpeg4ProfilesSupported = (global::Ion.Services.Web.OnVif.Common.Mpeg4Profile[])ShrinkArray(Mpeg4ProfilesSupportedArray11, Mpeg4ProfilesSupportedArrayCount11, typeof(global::Ion.Services.Web.OnVif.Common.Mpeg4Profile), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations18 = 0;
            int readerCount18 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if ((object) Reader.LocalName == (object)id15_ResolutionsAvailable && (object) Reader.NamespaceURI == (object)id6_Item) {
                        ResolutionsAvailableArray20 = (global::Ion.Services.Web.OnVif.Common.VideoResolution[])EnsureArrayIndex(ResolutionsAvailableArray20, ResolutionsAvailableArrayCount20, typeof(global::Ion.Services.Web.OnVif.Common.VideoResolution)); ResolutionsAvailableArray20[ResolutionsAvailableArrayCount20++] = Read3_VideoResolution(false, false);
                    }
                    else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id16_GovLengthRange && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.@GovLengthRange = Read2_IntRange(false, false);
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object) Reader.LocalName == (object)id17_FrameRateRange && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.@FrameRateRange = Read2_IntRange(false, false);
                        paramsRead[2] = true;
                    }
                    else if (!paramsRead[3] && ((object) Reader.LocalName == (object)id18_EncodingIntervalRange && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.@EncodingIntervalRange = Read2_IntRange(false, false);
                        paramsRead[3] = true;
                    }
                    else if ((object) Reader.LocalName == (object)id28_Mpeg4ProfilesSupported && (object) Reader.NamespaceURI == (object)id6_Item) {
                        // Each profile element is converted through Read6_Mpeg4Profile. One
                        // unknown profile string throws and aborts the whole response.
                        Mpeg4ProfilesSupportedArray11 = (global::Ion.Services.Web.OnVif.Common.Mpeg4Profile[])EnsureArrayIndex(Mpeg4ProfilesSupportedArray11, Mpeg4ProfilesSupportedArrayCount11, typeof(global::Ion.Services.Web.OnVif.Common.Mpeg4Profile)); Mpeg4ProfilesSupportedArray11[Mpeg4ProfilesSupportedArrayCount11++] = Read6_Mpeg4Profile(Reader.ReadElementString());
                    }
                    else {
                        // Unrecognized or repeated single children are reported, not kept.
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:ResolutionsAvailable, http://www.onvif.org/ver10/schema:GovLengthRange, http://www.onvif.org/ver10/schema:FrameRateRange, http://www.onvif.org/ver10/schema:EncodingIntervalRange, http://www.onvif.org/ver10/schema:Mpeg4ProfilesSupported");
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:ResolutionsAvailable, http://www.onvif.org/ver10/schema:GovLengthRange, http://www.onvif.org/ver10/schema:FrameRateRange, http://www.onvif.org/ver10/schema:EncodingIntervalRange, http://www.onvif.org/ver10/schema:Mpeg4ProfilesSupported");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations18, ref readerCount18);
            }
            // The lists are finalized to their exact lengths before the end tag is consumed.
            o.@ResolutionsAvailable = (global::Ion.Services.Web.OnVif.Common.VideoResolution[])ShrinkArray(ResolutionsAvailableArray20, ResolutionsAvailableArrayCount20, typeof(global::Ion.Services.Web.OnVif.Common.VideoResolution), true);
            o.@Mpeg4ProfilesSupported = (global::Ion.Services.Web.OnVif.Common.Mpeg4Profile[])ShrinkArray(Mpeg4ProfilesSupportedArray11, Mpeg4ProfilesSupportedArrayCount11, typeof(global::Ion.Services.Web.OnVif.Common.Mpeg4Profile), true);
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads the base JPEG options: a repeatable resolution list and the frame-rate and
        /// encoding-interval ranges. Unrecognized content is reported rather than kept.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.JpegOptions Read5_JpegOptions(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            // A declared JpegOptions2 type is routed to the extended reader. A missing or matching
            // type reads the base shape, and any other type throws.
            if (xsiType == null || ((object) xsiType.Name == (object)id32_JpegOptions && (object) xsiType.Namespace == (object)id6_Item)) {
            }
            else if (((object) xsiType.Name == (object)id29_JpegOptions2 && (object) xsiType.Namespace == (object)id6_Item)) {
                // Hands over on the same element, with type checking already done.
                return Read4_JpegOptions2(isNullable, false);
            }
            else
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Common.JpegOptions o = new global::Ion.Services.Web.OnVif.Common.JpegOptions();
            global::Ion.Services.Web.OnVif.Common.VideoResolution[] ResolutionsAvailableArray24 = null;
            int ResolutionsAvailableArrayCount24 = 0;
            // Flags 1 and 2 guard the two ranges. The resolution list is not flagged.
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@ResolutionsAvailable = (global::Ion.Services.Web.OnVif.Common.VideoResolution[])ShrinkArray(ResolutionsAvailableArray24, ResolutionsAvailableArrayCount24, typeof(global::Ion.Services.Web.OnVif.Common.VideoResolution), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations19 = 0;
            int readerCount19 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if ((object) Reader.LocalName == (object)id15_ResolutionsAvailable && (object) Reader.NamespaceURI == (object)id6_Item) {
                        // Each ResolutionsAvailable child adds one VideoResolution, read through
                        // the shared Width/Height reader.
                        ResolutionsAvailableArray24 = (global::Ion.Services.Web.OnVif.Common.VideoResolution[])EnsureArrayIndex(ResolutionsAvailableArray24, ResolutionsAvailableArrayCount24, typeof(global::Ion.Services.Web.OnVif.Common.VideoResolution)); ResolutionsAvailableArray24[ResolutionsAvailableArrayCount24++] = Read3_VideoResolution(false, false);
                    }
                    else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id17_FrameRateRange && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.@FrameRateRange = Read2_IntRange(false, false);
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object) Reader.LocalName == (object)id18_EncodingIntervalRange && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.@EncodingIntervalRange = Read2_IntRange(false, false);
                        paramsRead[2] = true;
                    }
                    else {
                        // A BitrateRange, a repeated range or a foreign element is reported with
                        // the three accepted names.
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:ResolutionsAvailable, http://www.onvif.org/ver10/schema:FrameRateRange, http://www.onvif.org/ver10/schema:EncodingIntervalRange");
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:ResolutionsAvailable, http://www.onvif.org/ver10/schema:FrameRateRange, http://www.onvif.org/ver10/schema:EncodingIntervalRange");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations19, ref readerCount19);
            }
            // Converts the collected resolutions to an exact-length array, or to null when there
            // were none.
            o.@ResolutionsAvailable = (global::Ion.Services.Web.OnVif.Common.VideoResolution[])ShrinkArray(ResolutionsAvailableArray24, ResolutionsAvailableArrayCount24, typeof(global::Ion.Services.Web.OnVif.Common.VideoResolution), true);
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Left empty: no read callbacks are registered, so every type in this response is read
        /// through the Read methods above.
        /// </summary>
        protected override void InitCallbacks() {
        }

        /// <summary>
        /// NameTable.Add returns the table's single instance of each string, and adding the same
        /// text again returns that same instance. That is what makes the reference comparisons in
        /// the Read methods match the names the reader reports. The base class calls this method
        /// when it is set up with a reader, before any Read method runs.
        /// </summary>
        protected override void InitIDs() {
            id1_Item = Reader.NameTable.Add(@"GetVideoEncoderConfigurationOptionsResponse");
            id30_H264Options = Reader.NameTable.Add(@"H264Options");
            id21_IntRange = Reader.NameTable.Add(@"IntRange");
            id26_Height = Reader.NameTable.Add(@"Height");
            id27_Mpeg4Options2 = Reader.NameTable.Add(@"Mpeg4Options2");
            id12_VideoEncoderOptionsExtension = Reader.NameTable.Add(@"VideoEncoderOptionsExtension");
            id29_JpegOptions2 = Reader.NameTable.Add(@"JpegOptions2");
            id13_VideoEncoderOptionsExtension2 = Reader.NameTable.Add(@"VideoEncoderOptionsExtension2");
            id28_Mpeg4ProfilesSupported = Reader.NameTable.Add(@"Mpeg4ProfilesSupported");
            id9_MPEG4 = Reader.NameTable.Add(@"MPEG4");
            id32_JpegOptions = Reader.NameTable.Add(@"JpegOptions");
            id4_Options = Reader.NameTable.Add(@"Options");
            id19_H264ProfilesSupported = Reader.NameTable.Add(@"H264ProfilesSupported");
            id8_JPEG = Reader.NameTable.Add(@"JPEG");
            id25_Width = Reader.NameTable.Add(@"Width");
            id11_Extension = Reader.NameTable.Add(@"Extension");
            id31_Mpeg4Options = Reader.NameTable.Add(@"Mpeg4Options");
            id16_GovLengthRange = Reader.NameTable.Add(@"GovLengthRange");
            id18_EncodingIntervalRange = Reader.NameTable.Add(@"EncodingIntervalRange");
            id3_Item = Reader.NameTable.Add(@"");
            // Root-level namespace, compared against the response element and its Options child.
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/media/wsdl");
            id14_H264Options2 = Reader.NameTable.Add(@"H264Options2");
            id23_Max = Reader.NameTable.Add(@"Max");
            id5_Item = Reader.NameTable.Add(@"VideoEncoderConfigurationOptions");
            id22_Min = Reader.NameTable.Add(@"Min");
            id17_FrameRateRange = Reader.NameTable.Add(@"FrameRateRange");
            id15_ResolutionsAvailable = Reader.NameTable.Add(@"ResolutionsAvailable");
            id7_QualityRange = Reader.NameTable.Add(@"QualityRange");
            id24_VideoResolution = Reader.NameTable.Add(@"VideoResolution");
            id10_H264 = Reader.NameTable.Add(@"H264");
            id20_BitrateRange = Reader.NameTable.Add(@"BitrateRange");
            // Schema namespace compared against every nested element, from the codec options down
            // to Min, Max, Width and Height.
            id6_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
        }
    }
}

#pragma warning restore 1591
