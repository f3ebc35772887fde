/*
 * Turns an XML response element that holds a video source configuration into a
 * GetVideoSourceConfigurationResponse object graph, and plugs that reader into XmlSerializer.
 * Read75_Item is the entry point. It hands the root element to Read74_Item, which goes down into
 * Read73_VideoSourceConfiguration and from there into the readers for bounds, extensions and
 * rotation. Each of these consumes exactly its own element and leaves the reader on the next node.
 * All readers share the name strings that InitIDs atomizes in the reader's NameTable, so InitIDs
 * must run before any Read method. GetVideoSourceConfigurationResponseSerializer and
 * XmlSerializerContract connect this reader and a matching writer to XmlSerializer.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetVideoSourceConfigurationResponse {
    using System;
    using System.Xml.Serialization;
    using System.Collections;
    using System.Xml.Schema;
    using System.Xml;
    using Ion.Services.Web.OnVif.Common;
    using Ion.Services.Web.OnVif.Media;
    
    
    /// <summary>
    /// Reads one response through the XmlSerializationReader base, whose Reader, Document and
    /// helper methods every Read method here uses. Each complex-type Read method expects the reader
    /// on its start element and returns with the reader past that element's end tag.
    /// </summary>
    public class XmlSerializationReaderGetVideoSourceConfigurationResponse : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Each idN field holds a string that InitIDs atomized in the reader's NameTable. The Read
        /// methods compare LocalName, NamespaceURI and xsi:type parts against these by reference,
        /// which matches only because the XmlReader hands back the same atomized instances.
        /// </summary>
        private string id5_VideoSourceConfiguration;
        
        private string id18_RotateExtension;
        
        /// <summary>
        /// Together with id2_Item, this gives the only root element Read75_Item accepts.
        /// </summary>
        private string id1_Item;
        
        private string id20_x;
        
        private string id21_y;
        
        private string id17_Degree;
        
        private string id23_height;
        
        private string id12_Extension;
        
        private string id22_width;
        
        private string id3_Item;
        
        private string id2_Item;
        
        private string id7_token;
        
        private string id13_Item;
        
        private string id16_Mode;
        
        private string id8_Name;
        
        private string id9_UseCount;
        
        private string id14_Rotate;
        
        private string id15_Item;
        
        private string id11_Bounds;
        
        private string id19_IntRectangle;
        
        private string id4_Configuration;
        
        private string id10_SourceToken;
        
        /// <summary>
        /// Every child element of the configuration, extension, rotate and rectangle types must
        /// carry this namespace to be matched to a member.
        /// </summary>
        private string id6_Item;
        
        /// <summary>
        /// Reads the document root. MoveToContent skips leading whitespace, comments and the
        /// declaration, and the root must then match id1_Item in id2_Item. Any other element name
        /// or namespace throws. If no element is found, UnknownNode handles the position and null
        /// is returned.
        /// </summary>
        public object Read75_Item() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((object)(Reader.LocalName) == (object)id1_Item) && ((object)(Reader.NamespaceURI) == (object)id2_Item)) {
                    // The root is read with both flags false, so neither an xsi:nil check nor an
                    // xsi:type check applies to it.
                    o = this.Read74_Item(false, false);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                UnknownNode(null, @"http://www.onvif.org/ver10/media/wsdl:GetVideoSourceConfigurationResponse");
            }
            return ((object)(o));
        }
        
        /// <summary>
        /// Builds the response object: attributes that are not namespace declarations go to
        /// UnknownNode, then the children are scanned for one Configuration element. The flag pair
        /// is shared by every complex-type reader here: isNullable lets an xsi:nil element yield
        /// null, and checkType makes an xsi:type that does not match throw. Every caller in this
        /// file passes false for both.
        /// </summary>
        private Ion.Services.Web.OnVif.Media.GetVideoSourceConfigurationResponse Read74_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
                if (((xsiType != null) 
                            && (((object)(xsiType.Name) != (object)id3_Item) 
                            || ((object)(xsiType.Namespace) != (object)id2_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Media.GetVideoSourceConfigurationResponse o;
            o = new Ion.Services.Web.OnVif.Media.GetVideoSourceConfigurationResponse();
            // paramsRead marks members that are already filled. Once slot 0 is set, a second
            // Configuration element no longer matches and goes to UnknownNode instead of
            // overwriting the first.
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            // MoveToElement returns from the attribute list to the element itself, so that
            // IsEmptyElement and ReadStartElement see the element and not its last attribute.
            Reader.MoveToElement();
            // An empty element such as <X/> has no end tag, so Skip replaces the
            // ReadStartElement/ReadEndElement pair, and the response comes back with Configuration
            // unset.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            // The iteration counter and the ReaderCount snapshot feed CheckReaderCount, which lets
            // the base class detect a loop in which the reader stops advancing.
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            // Loops over child nodes until the parent's end tag. XmlNodeType.None also stops the
            // loop when the input runs out.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)id4_Configuration)) 
                                && ((object)(Reader.NamespaceURI) == (object)id2_Item))) {
                        o.Configuration = this.Read73_VideoSourceConfiguration(false, false);
                        paramsRead[0] = true;
                    }
                    else {
                        UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/media/wsdl:Configuration");
                    }
                }
                else {
                    // Text or other non-element content inside the response has no member to go to
                    // and is passed to UnknownNode.
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/media/wsdl:Configuration");
                }
                // MoveToContent after each child skips whitespace and comments, so the loop
                // condition sees the next meaningful node.
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Consumes the closing tag so the caller resumes at the next sibling.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Fills a VideoSourceConfiguration from its token attribute and its child elements. Unlike
        /// most readers here, it keeps unknown content. Attributes other than token and namespace
        /// declarations are collected into AnyAttr. Child elements that match no member, or repeat
        /// one already read, are collected into Any. Name, UseCount, SourceToken, Bounds and
        /// Extension may appear in any order.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.VideoSourceConfiguration Read73_VideoSourceConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
                if (((xsiType != null) 
                            && (((object)(xsiType.Name) != (object)id5_VideoSourceConfiguration) 
                            || ((object)(xsiType.Namespace) != (object)id6_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.VideoSourceConfiguration o;
            o = new Ion.Services.Web.OnVif.Common.VideoSourceConfiguration();
            // a_23/ca_23 and a_31/ca_31 are growable buffers, each with its used count, for
            // unmatched elements and attributes. EnsureArrayIndex enlarges a buffer when it is
            // full, and ShrinkArray trims it to the count.
            System.Xml.XmlElement[] a_23 = null;
            int ca_23 = 0;
            System.Xml.XmlAttribute[] a_31 = null;
            int ca_31 = 0;
            // Slots 0, 1, 2, 3, 4 and 6 of paramsRead track Name, UseCount, token, SourceToken,
            // Bounds and Extension respectively.
            bool[] paramsRead = new bool[8];
            while (Reader.MoveToNextAttribute()) {
                // token must be in the id3_Item namespace. The first such attribute is stored as
                // plain text with no conversion.
                if ((((paramsRead[2] == false) 
                            && ((object)(Reader.LocalName) == (object)id7_token)) 
                            && ((object)(Reader.NamespaceURI) == (object)id3_Item))) {
                    o.token = Reader.Value;
                    paramsRead[2] = true;
                }
                else {
                    if (!IsXmlnsAttribute(Reader.Name)) {
                        // Document.ReadNode copies the current attribute into an XmlAttribute that
                        // stays valid after the reader moves on.
                        System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                        ParseWsdlArrayType(attr);
                        // Example: with three extra attributes, ca_31 ends at 3 and the buffer
                        // holds them in document order at indexes 0 to 2.
                        a_31 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_31, ca_31, typeof(System.Xml.XmlAttribute))));
                        a_31[ca_31++] = attr;
                    }
                }
            }
            // Any and AnyAttr are assigned right after the attribute pass so that the early return
            // for an empty element already carries them. Because isNullable is true, ShrinkArray
            // yields null, not an empty array, when nothing was collected.
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_23, ca_23, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_31, ca_31, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // For <VideoSourceConfiguration token="a"/>, the object returns with only token and
            // AnyAttr filled. Any stays null because no element was buffered.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_31, ca_31, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_23, ca_23, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)id8_Name)) 
                                && ((object)(Reader.NamespaceURI) == (object)id6_Item))) {
                        // ReadElementString reads the element's text and moves past its end tag.
                        // It throws if the element contains child elements.
                        o.Name = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else {
                        if ((((paramsRead[1] == false) 
                                    && ((object)(Reader.LocalName) == (object)id9_UseCount)) 
                                    && ((object)(Reader.NamespaceURI) == (object)id6_Item))) {
                            // XmlConvert.ToInt32 parses the text as an XML Schema int. Text such
                            // as "abc" throws FormatException and "2147483648" throws
                            // OverflowException, and either aborts the whole read.
                            o.UseCount = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else {
                            if ((((paramsRead[3] == false) 
                                        && ((object)(Reader.LocalName) == (object)id10_SourceToken)) 
                                        && ((object)(Reader.NamespaceURI) == (object)id6_Item))) {
                                o.SourceToken = Reader.ReadElementString();
                                paramsRead[3] = true;
                            }
                            else {
                                if ((((paramsRead[4] == false) 
                                            && ((object)(Reader.LocalName) == (object)id11_Bounds)) 
                                            && ((object)(Reader.NamespaceURI) == (object)id6_Item))) {
                                    // Bounds and Extension are complex children, each handled by
                                    // its own reader, which consumes the whole subtree and leaves
                                    // the reader after its end tag.
                                    o.Bounds = this.Read67_IntRectangle(false, false);
                                    paramsRead[4] = true;
                                }
                                else {
                                    if ((((paramsRead[6] == false) 
                                                && ((object)(Reader.LocalName) == (object)id12_Extension)) 
                                                && ((object)(Reader.NamespaceURI) == (object)id6_Item))) {
                                        o.Extension = this.Read72_Item(false, false);
                                        paramsRead[6] = true;
                                    }
                                    else {
                                        // Any element that is not the first occurrence of a known
                                        // member, for example a second Name or an element from
                                        // another namespace, is read as a DOM node into Any
                                        // instead of being skipped.
                                        a_23 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_23, ca_23, typeof(System.Xml.XmlElement))));
                                        a_23[ca_23++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                                    }
                                }
                            }
                        }
                    }
                }
                else {
                    // Only non-element content such as stray text reaches this point. The list
                    // names the expected elements for the unknown-node notification.
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:UseCount, http://www.onvif.org/ver10/schema:SourceToken, http://www.onvif.org/ver10/schema:Bounds, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // The buffers are trimmed again after the loop because elements read in the loop are
            // not reflected in the earlier assignment.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_31, ca_31, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_23, ca_23, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads the first extension level: an optional Rotate and an optional nested Extension,
        /// each taken once, with slot 0 for Rotate and slot 1 for Extension. Non-namespace
        /// attributes and every other child go to UnknownNode and are dropped, so nothing unknown
        /// is kept at this level.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension Read72_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
                if (((xsiType != null) 
                            && (((object)(xsiType.Name) != (object)id13_Item) 
                            || ((object)(xsiType.Namespace) != (object)id6_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension o;
            o = new Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension();
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)id14_Rotate)) 
                                && ((object)(Reader.NamespaceURI) == (object)id6_Item))) {
                        o.Rotate = this.Read70_Rotate(false, false);
                        paramsRead[0] = true;
                    }
                    else {
                        if ((((paramsRead[1] == false) 
                                    && ((object)(Reader.LocalName) == (object)id12_Extension)) 
                                    && ((object)(Reader.NamespaceURI) == (object)id6_Item))) {
                            o.Extension = this.Read71_Item(false, false);
                            paramsRead[1] = true;
                        }
                        else {
                            // A second Rotate or Extension no longer matches once its flag is set,
                            // so it ends up here and is dropped.
                            UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Rotate, http://www.onvif.org/ver10/schema:Extension");
                        }
                    }
                }
                else {
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Rotate, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads the innermost extension, which has no named members. Every child element, whatever
        /// its name or namespace, is stored as an XmlElement in Any. Non-element content and
        /// attributes other than namespace declarations go to UnknownNode.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension2 Read71_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
                if (((xsiType != null) 
                            && (((object)(xsiType.Name) != (object)id15_Item) 
                            || ((object)(xsiType.Namespace) != (object)id6_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension2 o;
            o = new Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension2();
            System.Xml.XmlElement[] a_2 = null;
            int ca_2 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                // For an empty <Extension/> the buffer was never allocated, so Any becomes null.
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Example: two child elements give ca_2 = 2, and after ShrinkArray, Any has
                    // length 2 in document order.
                    a_2 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlElement))));
                    a_2[ca_2++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    UnknownNode(((object)(o)), @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a Rotate. Every attribute except namespace declarations is kept in AnyAttr. The
        /// Mode, Degree and Extension children are matched once each, in any order, and anything
        /// else is passed to UnknownNode.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Rotate Read70_Rotate(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
                if (((xsiType != null) 
                            && (((object)(xsiType.Name) != (object)id14_Rotate) 
                            || ((object)(xsiType.Namespace) != (object)id6_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.Rotate o;
            o = new Ion.Services.Web.OnVif.Common.Rotate();
            System.Xml.XmlAttribute[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    a_0 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlAttribute))));
                    a_0[ca_0++] = attr;
                }
            }
            // Assigned before the empty-element check so that <Rotate a="1"/> still returns its
            // attributes.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations4 = 0;
            int readerCount4 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)id16_Mode)) 
                                && ((object)(Reader.NamespaceURI) == (object)id6_Item))) {
                        // The Mode text is mapped by Read68_RotateMode, and a value it does not
                        // recognize throws instead of falling back to a default.
                        o.Mode = this.Read68_RotateMode(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else {
                        if ((((paramsRead[1] == false) 
                                    && ((object)(Reader.LocalName) == (object)id17_Degree)) 
                                    && ((object)(Reader.NamespaceURI) == (object)id6_Item))) {
                            // DegreeSpecified records that a Degree element was present, so a
                            // caller can tell <Degree>0</Degree> apart from no Degree element at
                            // all. Without this line, an explicit value would look absent to code
                            // that checks the flag.
                            o.DegreeSpecified = true;
                            o.Degree = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else {
                            if ((((paramsRead[2] == false) 
                                        && ((object)(Reader.LocalName) == (object)id12_Extension)) 
                                        && ((object)(Reader.NamespaceURI) == (object)id6_Item))) {
                                // A nested Extension goes to Read69_RotateExtension, which keeps
                                // all of its child elements.
                                o.Extension = this.Read69_RotateExtension(false, false);
                                paramsRead[2] = true;
                            }
                            else {
                                UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Degree, http://www.onvif.org/ver10/schema:Extension");
                            }
                        }
                    }
                }
                else {
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Degree, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            // The attribute buffer does not change after the attribute pass, so this reassignment
            // yields the same contents as the first one.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a RotateExtension the same way as the innermost configuration extension: every
        /// child element goes to Any, and attributes other than namespace declarations go to
        /// UnknownNode.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.RotateExtension Read69_RotateExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
                if (((xsiType != null) 
                            && (((object)(xsiType.Name) != (object)id18_RotateExtension) 
                            || ((object)(xsiType.Namespace) != (object)id6_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.RotateExtension o;
            o = new Ion.Services.Web.OnVif.Common.RotateExtension();
            System.Xml.XmlElement[] a_2 = null;
            int ca_2 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations5 = 0;
            int readerCount5 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_2 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlElement))));
                    a_2[ca_2++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    UnknownNode(((object)(o)), @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations5, ref readerCount5);
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Maps the exact text of a Mode element to a RotateMode. Matching is case-sensitive:
        /// "OFF", "ON" and "AUTO" map to their members, while "off" or "Auto" throw through
        /// CreateUnknownConstantException.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.RotateMode Read68_RotateMode(string s) {
            switch (s) {
                case @"OFF":
                    return Ion.Services.Web.OnVif.Common.RotateMode.OFF;
                
                case @"ON":
                    return Ion.Services.Web.OnVif.Common.RotateMode.ON;
                
                case @"AUTO":
                    return Ion.Services.Web.OnVif.Common.RotateMode.AUTO;
                
                default:
                    throw this.CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.RotateMode));
            }
        }
        
        /// <summary>
        /// Reads an IntRectangle entirely from its x, y, width and height attributes, each parsed
        /// with XmlConvert.ToInt32. For &lt;Bounds x="0" y="0" width="640" height="480"/&gt; the
        /// result is x=0, y=0, width=640, height=480. A missing attribute leaves its field at the
        /// type's default, and any child content goes to UnknownNode.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.IntRectangle Read67_IntRectangle(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
                if (((xsiType != null) 
                            && (((object)(xsiType.Name) != (object)id19_IntRectangle) 
                            || ((object)(xsiType.Namespace) != (object)id6_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.IntRectangle o;
            o = new Ion.Services.Web.OnVif.Common.IntRectangle();
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute()) {
                // Each attribute must carry the id3_Item namespace to match. The same local name
                // in any other namespace falls through to UnknownNode.
                if ((((paramsRead[0] == false) 
                            && ((object)(Reader.LocalName) == (object)id20_x)) 
                            && ((object)(Reader.NamespaceURI) == (object)id3_Item))) {
                    o.x = System.Xml.XmlConvert.ToInt32(Reader.Value);
                    paramsRead[0] = true;
                }
                else {
                    if ((((paramsRead[1] == false) 
                                && ((object)(Reader.LocalName) == (object)id21_y)) 
                                && ((object)(Reader.NamespaceURI) == (object)id3_Item))) {
                        o.y = System.Xml.XmlConvert.ToInt32(Reader.Value);
                        paramsRead[1] = true;
                    }
                    else {
                        if ((((paramsRead[2] == false) 
                                    && ((object)(Reader.LocalName) == (object)id22_width)) 
                                    && ((object)(Reader.NamespaceURI) == (object)id3_Item))) {
                            o.width = System.Xml.XmlConvert.ToInt32(Reader.Value);
                            paramsRead[2] = true;
                        }
                        else {
                            if ((((paramsRead[3] == false) 
                                        && ((object)(Reader.LocalName) == (object)id23_height)) 
                                        && ((object)(Reader.NamespaceURI) == (object)id3_Item))) {
                                o.height = System.Xml.XmlConvert.ToInt32(Reader.Value);
                                paramsRead[3] = true;
                            }
                            else {
                                if (!IsXmlnsAttribute(Reader.Name)) {
                                    UnknownNode(((object)(o)), @":x, :y, :width, :height");
                                }
                            }
                        }
                    }
                }
            }
            Reader.MoveToElement();
            // All data lives in attributes, so an empty element is complete at this point.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations6 = 0;
            int readerCount6 = ReaderCount;
            // This loop only consumes and reports content, because IntRectangle has no child
            // members.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    UnknownNode(((object)(o)), @"");
                }
                else {
                    UnknownNode(((object)(o)), @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations6, ref readerCount6);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Left empty: nothing is registered for the base class to call back into, and all reading
        /// goes through the Read methods above.
        /// </summary>
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// The base class calls this when the reader is initialized, before Read75_Item runs.
        /// Adding each name to Reader.NameTable returns the shared atomized instance that the
        /// reader also returns for matching names. That shared instance is what makes the reference
        /// comparisons in the Read methods valid.
        /// </summary>
        protected override void InitIDs() {
            this.id5_VideoSourceConfiguration = Reader.NameTable.Add(@"VideoSourceConfiguration");
            this.id18_RotateExtension = Reader.NameTable.Add(@"RotateExtension");
            this.id1_Item = Reader.NameTable.Add(@"GetVideoSourceConfigurationResponse");
            this.id20_x = Reader.NameTable.Add(@"x");
            this.id21_y = Reader.NameTable.Add(@"y");
            this.id17_Degree = Reader.NameTable.Add(@"Degree");
            this.id23_height = Reader.NameTable.Add(@"height");
            this.id12_Extension = Reader.NameTable.Add(@"Extension");
            this.id22_width = Reader.NameTable.Add(@"width");
            this.id3_Item = Reader.NameTable.Add(@"");
            this.id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/media/wsdl");
            this.id7_token = Reader.NameTable.Add(@"token");
            this.id13_Item = Reader.NameTable.Add(@"VideoSourceConfigurationExtension");
            this.id16_Mode = Reader.NameTable.Add(@"Mode");
            this.id8_Name = Reader.NameTable.Add(@"Name");
            this.id9_UseCount = Reader.NameTable.Add(@"UseCount");
            this.id14_Rotate = Reader.NameTable.Add(@"Rotate");
            this.id15_Item = Reader.NameTable.Add(@"VideoSourceConfigurationExtension2");
            this.id11_Bounds = Reader.NameTable.Add(@"Bounds");
            this.id19_IntRectangle = Reader.NameTable.Add(@"IntRectangle");
            this.id4_Configuration = Reader.NameTable.Add(@"Configuration");
            this.id10_SourceToken = Reader.NameTable.Add(@"SourceToken");
            this.id6_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
        }
    }
    
    /// <summary>
    /// Pairs the reader with its writer. XmlSerializer calls CreateReader or CreateWriter for each
    /// Deserialize or Serialize call, so every operation gets a fresh instance.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetVideoSourceConfigurationResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetVideoSourceConfigurationResponse();
        }
    }
    
    /// <summary>
    /// Concrete serializer for the response type, handed out through the TypedSerializers table and
    /// through GetSerializer.
    /// </summary>
    public sealed class GetVideoSourceConfigurationResponseSerializer : XmlSerializer1 {
        
        /// <summary>
        /// IsStartElement calls MoveToContent, so this check may advance the reader past whitespace
        /// and comments before testing the element name and namespace.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"GetVideoSourceConfigurationResponse", @"http://www.onvif.org/ver10/media/wsdl");
        }
        
        /// <summary>
        /// Casts the writer built by CreateWriter and starts writing at the root. A writer of any
        /// other type would fail the cast.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetVideoSourceConfigurationResponse)(writer)).Write75_Item(objectToSerialize);
        }
        
        /// <summary>
        /// Returns whatever Read75_Item produced, which is null when the input held no root
        /// element.
        /// </summary>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetVideoSourceConfigurationResponse)(reader)).Read75_Item();
        }
    }
    
    /// <summary>
    /// Exposes this reader, writer and serializer to XmlSerializer as a ready implementation. All
    /// three tables use the same mapping key string.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods;
        
        private System.Collections.Hashtable writeMethods;
        
        private System.Collections.Hashtable typedSerializers;
        
        /// <summary>
        /// Reader and Writer build a new instance on every access, so no two callers share reader
        /// or writer state.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetVideoSourceConfigurationResponse();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetVideoSourceConfigurationResponse();
            }
        }
        
        /// <summary>
        /// Built on first access and cached afterwards. The table maps the mapping key to the name
        /// of the entry read method. It is filled in a local first, so the field only ever receives
        /// a fully filled table.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Media.GetVideoSourceConfigurationResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Read75_Item";
                    if ((this.readMethods == null)) {
                        this.readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }
        
        /// <summary>
        /// Same lazy pattern as ReadMethods, naming the entry write method for the same key.
        /// </summary>
        public override System.Collections.Hashtable WriteMethods {
            get {
                if ((this.writeMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Media.GetVideoSourceConfigurationResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Write75_Item";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }
        
        /// <summary>
        /// Maps the same key to a serializer instance. The table is built once and then reused, so
        /// every later access returns that same instance.
        /// </summary>
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp.Add(@"Ion.Services.Web.OnVif.Media.GetVideoSourceConfigurationResponse:http://www.onvif.org/ver10/media/wsdl::False:", new GetVideoSourceConfigurationResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        // <summary>
        // A value of true indicates that this <see cref="T:System.Xml.Serialization.XmlSerializer" />
        // can serialize the specified <paramref name="type" />.
        // </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            // Only the exact response type qualifies. A derived type returns false because the
            // check compares Type objects for equality.
            if ((type == typeof(Ion.Services.Web.OnVif.Media.GetVideoSourceConfigurationResponse))) {
                return true;
            }
            return false;
        }
        
        // <summary>
        // Returns a serializer that can seralize objects of the specified type.
        // </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            // Returns a new serializer on each call for the response type, and null for any other
            // type, including derived types.
            if ((type == typeof(Ion.Services.Web.OnVif.Media.GetVideoSourceConfigurationResponse))) {
                return new GetVideoSourceConfigurationResponseSerializer();
            }
            return null;
        }
    }
}
