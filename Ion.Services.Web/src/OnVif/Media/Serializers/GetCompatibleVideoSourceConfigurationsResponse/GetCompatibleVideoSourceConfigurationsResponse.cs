/*
 * Turns a GetCompatibleVideoSourceConfigurationsResponse element in the ONVIF media WSDL namespace
 * into a GetCompatibleVideoSourceConfigurationsResponse object, and exposes that reader and a
 * matching writer through the XmlSerializer machinery. Reading starts at Read75_Item, which checks
 * the root element and hands off to Read74_Item. From there each Read method parses one schema
 * type and calls the next one down, following the nesting response, Configurations, Bounds or
 * Extension, Rotate, Mode, and the nested extensions. All Read methods share the single
 * forward-only Reader and the name atoms that InitIDs stores in the id fields, so InitIDs must
 * have run before any of them. The serializer classes and XmlSerializerContract choose this reader
 * for the one supported type and route Serialize to the writer's Write75_Item.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetCompatibleVideoSourceConfigurationsResponse {
    using System.Xml.Serialization;
    using System;
    using System.Xml;
    using Ion.Services.Web.OnVif.Media;
    using Ion.Services.Web.OnVif.Common;


    /// <summary>
    /// Builds the object graph by hand while walking an XmlReader. Element and attribute names are
    /// compared by reference against atoms from Reader.NameTable rather than by string value; this
    /// works because XmlReader returns LocalName and NamespaceURI as atomized strings from that
    /// same table.
    /// </summary>
    public class XmlSerializationReaderGetCompatibleVideoSourceConfigurationsResponse : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Each id field holds the NameTable atom for one element, attribute, type or namespace
        /// name, filled by InitIDs; until then they are null and every reference comparison against
        /// them fails.
        /// </summary>
        private string id7_token;
        
        private string id18_RotateExtension;
        
        private string id20_x;
        
        private string id21_y;
        
        private string id17_Degree;
        
        private string id23_height;
        
        /// <summary>
        /// Atom for the root element's local name, which Read75_Item requires.
        /// </summary>
        private string id1_Item;
        
        private string id12_Extension;
        
        private string id22_width;
        
        private string id3_Item;
        
        /// <summary>
        /// Atom for the media WSDL namespace; the response element and its Configurations children
        /// must be in this namespace, while every nested schema type uses id6_Item instead.
        /// </summary>
        private string id2_Item;
        
        private string id4_Configurations;
        
        private string id13_Item;
        
        private string id16_Mode;
        
        private string id8_Name;
        
        private string id9_UseCount;
        
        private string id14_Rotate;
        
        private string id15_Item;
        
        private string id11_Bounds;
        
        private string id19_IntRectangle;
        
        private string id5_VideoSourceConfiguration;
        
        private string id10_SourceToken;
        
        /// <summary>
        /// Atom for the schema namespace; every nested element such as Name, Bounds or Rotate, and
        /// every xsi:type check below Read74_Item, compares against it.
        /// </summary>
        private string id6_Item;
        
        /// <summary>
        /// Entry point for deserialization: it skips to the first content node, accepts only the
        /// response element, and returns the result of Read74_Item boxed as object.
        /// </summary>
        public object Read75_Item() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // Both local name and namespace must match; a root with the right local name but
                // the schema namespace fails the namespace test and ends in the exception below.
                if (((object)(Reader.LocalName) == (object)(this.id1_Item) 
                            && (object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    o = Read74_Item(false, false);
                }
                else {
                    // A different root element stops deserialization with an exception instead of
                    // being skipped.
                    throw CreateUnknownNodeException();
                }
            }
            else {
                // When the reader is not on an element, for example at the end of an input with no
                // elements, the node goes to UnknownNode and o stays null, so the caller receives
                // null.
                UnknownNode(null, @"http://www.onvif.org/ver10/media/wsdl:GetCompatibleVideoSourceConfigurationsResponse");
            }
            return (object)o;
        }
        
        /// <summary>
        /// Reads the response element, which carries no attributes of its own and holds any number
        /// of Configurations children; each child is parsed by Read73_VideoSourceConfiguration and
        /// appended in document order.
        /// </summary>
        private Ion.Services.Web.OnVif.Media.GetCompatibleVideoSourceConfigurationsResponse Read74_Item(bool isNullable, bool checkType) {
            // Every call in this class passes false for isNullable and checkType, so the xsi:nil
            // and xsi:type checks only take effect when a caller asks for them.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
                if (((object)xsiType != null) 
                            && (((object)(xsiType.Name) != (object)(this.id3_Item)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id2_Item)))) {
                    throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Media.GetCompatibleVideoSourceConfigurationsResponse o = new Ion.Services.Web.OnVif.Media.GetCompatibleVideoSourceConfigurationsResponse();
            Ion.Services.Web.OnVif.Common.VideoSourceConfiguration[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            // Attributes other than namespace declarations are handed to UnknownNode, so none of
            // them reaches the object.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            // MoveToElement returns from the attribute list to the element itself, so that
            // IsEmptyElement and ReadStartElement apply to the element.
            Reader.MoveToElement();
            // A self-closing response element has no end tag, so Skip consumes it and the loop and
            // ReadEndElement are bypassed; with nothing collected, ShrinkArray leaves
            // Configurations null.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Configurations = ((Ion.Services.Web.OnVif.Common.VideoSourceConfiguration[])(ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.VideoSourceConfiguration), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            // whileIterations0 and readerCount0 feed CheckReaderCount, which periodically tests
            // that the reader has moved and raises an error instead of looping forever on a node
            // nothing consumes.
            int readerCount0 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((object)(Reader.LocalName) == (object)(this.id4_Configurations) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                        // EnsureArrayIndex returns a_0 as it is while index ca_0 fits, and a
                        // larger copy once it does not. Configurations has no paramsRead guard, so
                        // every occurrence is kept; three Configurations children leave ca_0 at 3.
                        a_0 = ((Ion.Services.Web.OnVif.Common.VideoSourceConfiguration[])(EnsureArrayIndex(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.VideoSourceConfiguration))));
                        a_0[ca_0++] = Read73_VideoSourceConfiguration(false, false);
                    }
                    else {
                        // Any other child element, or a non-element node such as text, goes to
                        // UnknownNode together with the expected name and is skipped.
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/media/wsdl:Configurations");
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/media/wsdl:Configurations");
                }
                // MoveToContent passes over whitespace and comments between children, so the loop
                // test sees the next element or the end tag.
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // ShrinkArray trims the buffer to ca_0 entries; in the example above, a buffer with
            // spare slots becomes an array of exactly 3.
            o.Configurations = ((Ion.Services.Web.OnVif.Common.VideoSourceConfiguration[])(ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.VideoSourceConfiguration), true)));
            // ReadEndElement consumes the closing tag and leaves the caller's reader just after
            // this element.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads one VideoSourceConfiguration. token comes from an attribute, and Name, UseCount,
        /// SourceToken, Bounds and Extension come from child elements in the schema namespace.
        /// Unrecognised input is kept rather than dropped: attributes go to AnyAttr and elements go
        /// to Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.VideoSourceConfiguration Read73_VideoSourceConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
                if (((object)xsiType != null) 
                            && (((object)(xsiType.Name) != (object)(this.id5_VideoSourceConfiguration)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                    throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.VideoSourceConfiguration o = new Ion.Services.Web.OnVif.Common.VideoSourceConfiguration();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] a_5 = null;
            int ca_5 = 0;
            // paramsRead marks members already filled, so each one is taken from its first
            // occurrence only; index 2 is token, and indexes 0, 1, 3, 4 and 6 are the child
            // elements.
            bool[] paramsRead = new bool[8];
            while (Reader.MoveToNextAttribute()) {
                // token is matched by local name and the id3_Item namespace atom, and is copied as
                // raw text without any conversion.
                if (!paramsRead[2] && ((object)(Reader.LocalName) == (object)(this.id7_token) && (object)(Reader.NamespaceURI) == (object)(this.id3_Item))) {
                    o.token = Reader.Value;
                    paramsRead[2] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    // Other attributes become XmlAttribute nodes through Document.ReadNode and are
                    // collected in a_5, which later fills AnyAttr.
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_5 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_5, ca_5, typeof(System.Xml.XmlAttribute))));
                    a_5[ca_5++] = attr;
                }
            }
            // At this point Any is still empty because no elements have been read; both exit paths
            // below repeat these assignments so the properties end up holding the final buffers.
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_5, ca_5, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_5, ca_5, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // ReadElementString expects simple text content and moves past the end tag, so
                    // the loop continues at the next sibling.
                    if (!paramsRead[0] && ((object)(Reader.LocalName) == (object)(this.id8_Name) && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                        o.Name = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)(Reader.LocalName) == (object)(this.id9_UseCount) && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                        // XmlConvert.ToInt32 follows XML Schema integer rules: surrounding
                        // whitespace is accepted, but text such as 2.5, or a value above
                        // Int32.MaxValue, throws and aborts the whole read.
                        o.UseCount = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[3] && ((object)(Reader.LocalName) == (object)(this.id10_SourceToken) && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                        o.SourceToken = Reader.ReadElementString();
                        paramsRead[3] = true;
                    }
                    else if (!paramsRead[4] && ((object)(Reader.LocalName) == (object)(this.id11_Bounds) && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                        // Bounds is parsed by Read67_IntRectangle, which takes its values from
                        // attributes.
                        o.Bounds = Read67_IntRectangle(false, false);
                        paramsRead[4] = true;
                    }
                    else if (!paramsRead[6] && ((object)(Reader.LocalName) == (object)(this.id12_Extension) && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                        // Extension is parsed by Read72_Item into a
                        // VideoSourceConfigurationExtension.
                        o.Extension = Read72_Item(false, false);
                        paramsRead[6] = true;
                    }
                    else {
                        // An unmatched element, including a repeat of a member whose flag is
                        // already set, is read whole with ReadXmlNode and stored in Any; with two
                        // Name children, the first fills Name and the second lands in Any.
                        a_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement))));
                        a_0[ca_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    // Text or other non-element content inside the configuration goes to
                    // UnknownNode with the list of expected children.
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:UseCount, http://www.onvif.org/ver10/schema:SourceToken, http://www.onvif.org/ver10/schema:Bounds, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_5, ca_5, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads VideoSourceConfigurationExtension: an optional Rotate and a nested Extension in
        /// the schema namespace. It has no wildcard storage, so any other child or attribute only
        /// reaches UnknownNode.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension Read72_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
                if (((object)xsiType != null) 
                            && (((object)(xsiType.Name) != (object)(this.id13_Item)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                    throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension o = new Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension();
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            // An empty Extension element yields an object whose Rotate and Extension were never
            // assigned.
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
                    // Only the first Rotate is read; a repeat fails the paramsRead test and goes
                    // to UnknownNode.
                    if (!paramsRead[0] && ((object)(Reader.LocalName) == (object)(this.id14_Rotate) && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                        o.Rotate = Read70_Rotate(false, false);
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)(Reader.LocalName) == (object)(this.id12_Extension) && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                        // The inner Extension has the same local name as the outer one, so it
                        // shares the id12_Extension atom, but its type is
                        // VideoSourceConfigurationExtension2, which Read71_Item parses.
                        o.Extension = Read71_Item(false, false);
                        paramsRead[1] = true;
                    }
                    else {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Rotate, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Rotate, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads VideoSourceConfigurationExtension2, which has no named members: every child
        /// element is kept as a raw XmlElement in Any, and attributes other than namespace
        /// declarations go to UnknownNode.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension2 Read71_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
                if (((object)xsiType != null) 
                            && (((object)(xsiType.Name) != (object)(this.id15_Item)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                    throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension2 o = new Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension2();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // There is no name check here, so an element of any name or namespace is
                    // accepted and appended, with the buffer growing as in Read74_Item.
                    a_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement))));
                    a_0[ca_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    // Non-element nodes such as stray text are reported with an empty
                    // expected-name list.
                    UnknownNode((object)o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads Rotate. All attributes other than namespace declarations go to AnyAttr, and the
        /// children Mode, Degree and Extension are each read once. Unlike in a configuration,
        /// unknown children are skipped through UnknownNode rather than kept.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Rotate Read70_Rotate(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
                if (((object)xsiType != null) 
                            && (((object)(xsiType.Name) != (object)(this.id14_Rotate)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                    throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.Rotate o = new Ion.Services.Web.OnVif.Common.Rotate();
            System.Xml.XmlAttribute[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_0 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlAttribute))));
                    a_0[ca_0++] = attr;
                }
            }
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
                    if (!paramsRead[0] && ((object)(Reader.LocalName) == (object)(this.id16_Mode) && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                        // Read68_RotateMode maps the Mode text to the RotateMode enum and throws
                        // for anything outside its three spellings.
                        o.Mode = Read68_RotateMode(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)(Reader.LocalName) == (object)(this.id17_Degree) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                        // DegreeSpecified is set before the value is parsed, so callers can tell
                        // an absent Degree from one that was read as 0; if ToInt32 then throws,
                        // the whole read fails regardless.
                        o.DegreeSpecified = true;
                        o.Degree = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)(Reader.LocalName) == (object)(this.id12_Extension) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                        // The Rotate Extension is a RotateExtension, parsed by
                        // Read69_RotateExtension.
                        o.Extension = Read69_RotateExtension(false, false);
                        paramsRead[2] = true;
                    }
                    else {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Degree, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Degree, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads RotateExtension in the same way as Read71_Item: every child element is stored in
        /// Any and nothing else is interpreted.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.RotateExtension Read69_RotateExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
                if (((object)xsiType != null) 
                            && (((object)(xsiType.Name) != (object)(this.id18_RotateExtension)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                    throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.RotateExtension o = new Ion.Services.Web.OnVif.Common.RotateExtension();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations5 = 0;
            int readerCount5 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement))));
                    a_0[ca_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    UnknownNode((object)o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations5, ref readerCount5);
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Maps Mode text to RotateMode by exact, case-sensitive match: "ON" gives RotateMode.ON,
        /// while "on" or " ON " falls to default, which throws an exception naming the value and
        /// the enum type.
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
                    throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.RotateMode));
            }
        }
        
        /// <summary>
        /// Reads IntRectangle, whose x, y, width and height are all attributes; the element is
        /// expected to be empty, and any child content is reported through UnknownNode.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.IntRectangle Read67_IntRectangle(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
                if (((object)xsiType != null) 
                            && (((object)(xsiType.Name) != (object)(this.id19_IntRectangle)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                    throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.IntRectangle o = new Ion.Services.Web.OnVif.Common.IntRectangle();
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute()) {
                // Each attribute is matched by name with the id3_Item namespace atom and converted
                // with XmlConvert.ToInt32, so a non-integer value throws. An attribute that does
                // not appear leaves its property as the IntRectangle constructor set it; x="0"
                // y="0" width="640" height="480" fills all four.
                if (!paramsRead[0] && ((object)(Reader.LocalName) == (object)(this.id20_x) && (object)(Reader.NamespaceURI) == (object)(this.id3_Item))) {
                    o.x = System.Xml.XmlConvert.ToInt32(Reader.Value);
                    paramsRead[0] = true;
                }
                else if (!paramsRead[1] && ((object)(Reader.LocalName) == (object)(this.id21_y) && (object)(Reader.NamespaceURI) == (object)(this.id3_Item))) {
                    o.y = System.Xml.XmlConvert.ToInt32(Reader.Value);
                    paramsRead[1] = true;
                }
                else if (!paramsRead[2] && ((object)(Reader.LocalName) == (object)(this.id22_width) && (object)(Reader.NamespaceURI) == (object)(this.id3_Item))) {
                    o.width = System.Xml.XmlConvert.ToInt32(Reader.Value);
                    paramsRead[2] = true;
                }
                else if (!paramsRead[3] && ((object)(Reader.LocalName) == (object)(this.id23_height) && (object)(Reader.NamespaceURI) == (object)(this.id3_Item))) {
                    o.height = System.Xml.XmlConvert.ToInt32(Reader.Value);
                    paramsRead[3] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    // Any other attribute that is not a namespace declaration is reported together
                    // with the four expected names.
                    UnknownNode((object)o, ":x, :y, :width, :height");
                }
            }
            Reader.MoveToElement();
            // A Bounds element written in the self-closing form returns here, right after its
            // attributes.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations6 = 0;
            int readerCount6 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                // Every child node, whether element or not, is skipped through UnknownNode because
                // IntRectangle defines no child content.
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    UnknownNode((object)o, "");
                }
                else {
                    UnknownNode((object)o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations6, ref readerCount6);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Registers nothing; every type is read through the direct method calls above.
        /// </summary>
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Adds each name and namespace string to the reader's NameTable and stores the returned
        /// atom. Add returns the instance the table already holds when the string is present, so
        /// these atoms are the same objects the reader reports and the reference comparisons above
        /// succeed.
        /// </summary>
        protected override void InitIDs() {
            this.id7_token = Reader.NameTable.Add(@"token");
            this.id18_RotateExtension = Reader.NameTable.Add(@"RotateExtension");
            this.id20_x = Reader.NameTable.Add(@"x");
            this.id21_y = Reader.NameTable.Add(@"y");
            this.id17_Degree = Reader.NameTable.Add(@"Degree");
            this.id23_height = Reader.NameTable.Add(@"height");
            this.id1_Item = Reader.NameTable.Add(@"GetCompatibleVideoSourceConfigurationsResponse");
            this.id12_Extension = Reader.NameTable.Add(@"Extension");
            this.id22_width = Reader.NameTable.Add(@"width");
            this.id3_Item = Reader.NameTable.Add(@"");
            this.id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/media/wsdl");
            this.id4_Configurations = Reader.NameTable.Add(@"Configurations");
            this.id13_Item = Reader.NameTable.Add(@"VideoSourceConfigurationExtension");
            this.id16_Mode = Reader.NameTable.Add(@"Mode");
            this.id8_Name = Reader.NameTable.Add(@"Name");
            this.id9_UseCount = Reader.NameTable.Add(@"UseCount");
            this.id14_Rotate = Reader.NameTable.Add(@"Rotate");
            this.id15_Item = Reader.NameTable.Add(@"VideoSourceConfigurationExtension2");
            this.id11_Bounds = Reader.NameTable.Add(@"Bounds");
            this.id19_IntRectangle = Reader.NameTable.Add(@"IntRectangle");
            this.id5_VideoSourceConfiguration = Reader.NameTable.Add(@"VideoSourceConfiguration");
            this.id10_SourceToken = Reader.NameTable.Add(@"SourceToken");
            this.id6_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
        }
    }
    
    /// <summary>
    /// Connects the reader and writer classes to XmlSerializer: the base serializer calls
    /// CreateReader or CreateWriter to get a new instance for an operation, then calls Deserialize
    /// or Serialize with it.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetCompatibleVideoSourceConfigurationsResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetCompatibleVideoSourceConfigurationsResponse();
        }
    }
    
    /// <summary>
    /// Serializer for the response type alone; the casts below assume that the reader and writer
    /// came from XmlSerializer1's factory methods, and any other instance raises
    /// InvalidCastException.
    /// </summary>
    public sealed class GetCompatibleVideoSourceConfigurationsResponseSerializer : XmlSerializer1 {
        
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            // CanDeserialize only checks the start element: IsStartElement moves to content and
            // returns true for a response start tag in the media WSDL namespace, the same test
            // that Read75_Item applies.
            return xmlReader.IsStartElement(@"GetCompatibleVideoSourceConfigurationsResponse", @"http://www.onvif.org/ver10/media/wsdl");
        }
        
        /// <summary>
        /// Serialization is delegated to Write75_Item on the writer, with objectToSerialize passed
        /// through uncast.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetCompatibleVideoSourceConfigurationsResponse)(writer)).Write75_Item(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            // Returns whatever Read75_Item yields, which is null when the input contains no
            // element.
            return ((XmlSerializationReaderGetCompatibleVideoSourceConfigurationsResponse)(reader)).Read75_Item();
        }
    }

    /// <summary>
    /// Lets the serialization framework find this serializer by type. It reports the one supported
    /// type, creates serializers, readers and writers on request, and maps a single lookup key to
    /// the read method name, the write method name and a typed serializer.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods = null;
        
        private System.Collections.Hashtable writeMethods = null;
        
        private System.Collections.Hashtable typedSerializers = null;
        
        /// <summary>
        /// Reader and Writer return a new instance on every access, so the state of one read never
        /// carries into another.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetCompatibleVideoSourceConfigurationsResponse();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetCompatibleVideoSourceConfigurationsResponse();
            }
        }
        
        public override System.Collections.Hashtable ReadMethods {
            get {
                // The table is built on first access and cached in readMethods, and later calls
                // return the same Hashtable; WriteMethods and TypedSerializers follow the same
                // pattern.
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // The same key string is used in WriteMethods and TypedSerializers, so one
                    // lookup key finds the read method name, the write method name and the
                    // serializer for the type.
                    _tmp[@"Ion.Services.Web.OnVif.Media.GetCompatibleVideoSourceConfigurationsResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = (object)@"Read75_Item";
                    if ((this.readMethods == null)) {
                        this.readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }
        
        public override System.Collections.Hashtable WriteMethods {
            get {
                if ((this.writeMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Media.GetCompatibleVideoSourceConfigurationsResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = (object)@"Write75_Item";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }
        
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // Add is used here instead of the indexer; on the fresh _tmp it inserts the
                    // single entry without conflict.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Media.GetCompatibleVideoSourceConfigurationsResponse:http://www.onvif.org/ver10/media/wsdl::False:", new GetCompatibleVideoSourceConfigurationsResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        public override System.Boolean CanSerialize(System.Type type) {
            // The test is exact type equality, so a subclass of the response type gets false.
            if ((type == typeof(Ion.Services.Web.OnVif.Media.GetCompatibleVideoSourceConfigurationsResponse))) {
                return true;
            }
            return false;
        }
        
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            // Returns a new serializer on each call for the one type, and null for any other type
            // including subclasses, so callers must handle null.
            if ((type == typeof(Ion.Services.Web.OnVif.Media.GetCompatibleVideoSourceConfigurationsResponse))) {
                return new GetCompatibleVideoSourceConfigurationsResponseSerializer();
            }
            return null;
        }
    }
}
