/*
 * Turns an XML response element holding video source configurations into a
 * GetVideoSourceConfigurationsResponse object graph, and makes that reader available through
 * XmlSerializer types. Read75_Item checks the root element and hands off to a chain of private
 * Read methods, one per type: response, configuration, its two extension levels, rotation,
 * rotation extension, rotate mode and rectangle. They all work on the base reader's shared Reader
 * position and compare names against the atomized strings that InitIDs stores in the fields, so
 * InitIDs must have run before any Read method. The element-reading methods each leave the reader
 * just past the element they consumed, which lets the calling loop continue with the next sibling.
 * GetVideoSourceConfigurationsResponseSerializer and XmlSerializerContract route Deserialize,
 * Serialize and type lookups to this reader and to the matching writer class.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetVideoSourceConfigurationsResponse {
    
    
    /// <summary>
    /// Reads one response document by recursive descent: each private ReadNN method owns one XML
    /// type, creates its object, consumes that element's attributes and children, and returns after
    /// the end tag. Unexpected nodes go to the base class's UnknownNode, while content a type
    /// accepts as open content is kept as XmlElement or XmlAttribute arrays.
    /// </summary>
    public class XmlSerializationReaderGetVideoSourceConfigurationsResponse : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Each field below holds a name string that InitIDs adds to Reader.NameTable; because the
        /// table hands back one shared instance per distinct string, the Read methods can compare
        /// names by reference, which is only correct once InitIDs has run against the same reader.
        /// </summary>
        private string id7_token;
        
        private string id18_RotateExtension;
        
        private string id20_x;
        
        private string id21_y;
        
        private string id17_Degree;
        
        private string id23_height;
        
        private string id12_Extension;
        
        private string id22_width;
        
        private string id3_Item;
        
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
        
        private string id1_Item;
        
        private string id10_SourceToken;
        
        private string id6_Item;
        
        /// <summary>
        /// Entry point used by Deserialize. A root element with the expected local name and
        /// namespace is read as the response, any other element name throws, and a non-element node
        /// is reported and null is returned.
        /// </summary>
        public object Read75_Item() {
            object o = null;
            // MoveToContent skips the XML declaration, comments, processing instructions and
            // whitespace, so none of them count as the root.
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // The casts to object force reference comparison; this works because LocalName and
                // NamespaceURI come from the same name table that atomized id1_Item and id2_Item.
                if (((object)(Reader.LocalName) == (object)(id1_Item) 
                            && (object)(Reader.NamespaceURI) == (object)(id2_Item))) {
                    // Both flags false: no xsi:nil or xsi:type handling is done for the root.
                    o = Read74_Item(false, false);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                // The second argument names the qualified element that was expected, for the
                // unknown-node report; o stays null and is returned as such.
                UnknownNode(null, @"http://www.onvif.org/ver10/media/wsdl:GetVideoSourceConfigurationsResponse");
            }
            return ((object)(o));
        }
        
        /// <summary>
        /// Builds the response object and fills Configurations from every Configurations child in
        /// document order. The isNullable and checkType parameters enable xsi:nil and xsi:type
        /// checks, but every call in this file passes false for both, so neither check runs here.
        /// </summary>
        private Ion.Services.Web.OnVif.Media.GetVideoSourceConfigurationsResponse Read74_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType ? GetXsiType() : null));
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            // With checkType set, an xsi:type whose name or namespace differs from the expected
            // atoms aborts the read instead of producing an object of the wrong type.
            if (((checkType 
                        && (xsiType != null)) 
                        && ((((object)(xsiType.Name) != (object)(id3_Item)) 
                        || ((object)(xsiType.Namespace) != (object)(id2_Item)))))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Media.GetVideoSourceConfigurationsResponse o = new Ion.Services.Web.OnVif.Media.GetVideoSourceConfigurationsResponse();
            // a_0 is a growable buffer and ca_0 the count of filled slots; the array is trimmed to
            // size only once reading ends.
            Ion.Services.Web.OnVif.Common.VideoSourceConfiguration[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            // The response type takes no attributes, so every attribute other than a namespace
            // declaration is reported as unknown.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            // Moves back from the last attribute to the element itself so IsEmptyElement and
            // ReadStartElement see the element.
            Reader.MoveToElement();
            // A self-closing element has no end tag, so Skip replaces the ReadStartElement and
            // ReadEndElement pair; with a null buffer, ShrinkArray with isNullable true yields
            // null, so an empty response gets a null Configurations rather than an empty array.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Configurations = ((Ion.Services.Web.OnVif.Common.VideoSourceConfiguration[])(ShrinkArray(((System.Array)(a_0)), ca_0, typeof(Ion.Services.Web.OnVif.Common.VideoSourceConfiguration), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            // Snapshot of how far the reader has advanced; CheckReaderCount compares against it on
            // later iterations so a loop in which the reader stops moving can be detected instead
            // of spinning.
            int readerCount0 = ReaderCount;
            // Stops at this element's end tag, or at None when the input runs out.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((object)(Reader.LocalName) == (object)(id4_Configurations) 
                                && (object)(Reader.NamespaceURI) == (object)(id2_Item))) {
                        // EnsureArrayIndex returns the same array while ca_0 fits, otherwise a
                        // larger copy: the first call allocates 32 slots, and the 33rd
                        // configuration doubles the buffer to 64 before ShrinkArray cuts it back
                        // to 33.
                        a_0 = ((Ion.Services.Web.OnVif.Common.VideoSourceConfiguration[])(EnsureArrayIndex(((System.Array)(a_0)), ca_0, typeof(Ion.Services.Web.OnVif.Common.VideoSourceConfiguration))));
                        // Read73_VideoSourceConfiguration consumes the whole child, leaving the
                        // reader on whatever follows it.
                        a_0[ca_0++] = Read73_VideoSourceConfiguration(false, false);
                    }
                    else {
                        // A child with another name or namespace is reported and skipped; it does
                        // not stop the loop.
                        UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/media/wsdl:Configurations");
                    }
                }
                else {
                    // Text and other non-element nodes between configurations are reported the
                    // same way.
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/media/wsdl:Configurations");
                }
                // Skips whitespace and comments so the loop test looks at the next meaningful
                // node.
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Trims the buffer to exactly ca_0 items, or null when no configuration was read.
            o.Configurations = ((Ion.Services.Web.OnVif.Common.VideoSourceConfiguration[])(ShrinkArray(((System.Array)(a_0)), ca_0, typeof(Ion.Services.Web.OnVif.Common.VideoSourceConfiguration), true)));
            // Consumes the closing tag so the caller resumes after this element.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads one configuration: a token attribute, then the children Name, UseCount,
        /// SourceToken, Bounds and Extension in any order. Non-namespace attributes that match
        /// nothing go to AnyAttr and unmatched child elements go to Any, so open content is kept
        /// rather than dropped.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.VideoSourceConfiguration Read73_VideoSourceConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType ? GetXsiType() : null));
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((((object)(xsiType.Name) != (object)(id5_VideoSourceConfiguration)) 
                        || ((object)(xsiType.Namespace) != (object)(id6_Item)))))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.VideoSourceConfiguration o = new Ion.Services.Web.OnVif.Common.VideoSourceConfiguration();
            // a_7 collects unmatched child elements and a_8 unmatched attributes, each with its
            // own fill count.
            System.Xml.XmlElement[] a_7 = null;
            int ca_7 = 0;
            System.Xml.XmlAttribute[] a_8 = null;
            int ca_8 = 0;
            // Each paramsRead slot marks one member as already read; here slot 2 is the token
            // attribute and slots 0, 1, 3, 4 and 6 are the child elements.
            bool[] paramsRead = new bool[8];
            while (Reader.MoveToNextAttribute()) {
                // Only the first token attribute is stored; once slot 2 is set, a later match
                // falls through to the generic attribute handling.
                if ((paramsRead[2] 
                            == false)) {
                    if (((object)(Reader.LocalName) == (object)(id7_token) 
                                && (object)(Reader.NamespaceURI) == (object)(id3_Item))) {
                        // The value is stored as given, with no trimming or validation.
                        o.token = Reader.Value;
                        paramsRead[2] = true;
                        continue;
                    }
                }
                if (!IsXmlnsAttribute(Reader.Name)) {
                    // Document.ReadNode turns the current attribute into an XmlAttribute node, so
                    // it can be kept after the reader moves on.
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    a_8 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(((System.Array)(a_8)), ca_8, typeof(System.Xml.XmlAttribute))));
                    a_8[ca_8++] = attr;
                }
            }
            // Attributes are complete at this point, so AnyAttr already has its final value; Any
            // is null here because no child has been read yet.
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(((System.Array)(a_7)), ca_7, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(((System.Array)(a_8)), ca_8, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // A self-closing element has no children, so only the attribute results are set and
            // Name, UseCount and the other element members keep whatever the constructor gave
            // them.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(((System.Array)(a_8)), ca_8, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(((System.Array)(a_7)), ca_7, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                // Matching is tried member by member; a goto id_0 jumps over the fallback that
                // would store the element in Any.
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((paramsRead[0] 
                                == false)) {
                        if (((object)(Reader.LocalName) == (object)(id8_Name) 
                                    && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                            // ReadElementString returns the element's text and moves past its end
                            // tag; it throws if the element contains child elements.
                            o.Name = Reader.ReadElementString();
                            paramsRead[0] = true;
                            goto id_0;
                        }
                    }
                    if ((paramsRead[1] 
                                == false)) {
                        if (((object)(Reader.LocalName) == (object)(id9_UseCount) 
                                    && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                            // XmlConvert.ToInt32 accepts surrounding whitespace and a sign, so " 5
                            // " gives 5, while "5.0" throws FormatException and "3000000000"
                            // throws OverflowException, ending the whole read.
                            o.UseCount = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                            paramsRead[1] = true;
                            goto id_0;
                        }
                    }
                    if ((paramsRead[3] 
                                == false)) {
                        if (((object)(Reader.LocalName) == (object)(id10_SourceToken) 
                                    && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                            o.SourceToken = Reader.ReadElementString();
                            paramsRead[3] = true;
                            goto id_0;
                        }
                    }
                    if ((paramsRead[4] 
                                == false)) {
                        if (((object)(Reader.LocalName) == (object)(id11_Bounds) 
                                    && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                            // Bounds is taken from attributes on the child element, as
                            // Read67_IntRectangle shows.
                            o.Bounds = Read67_IntRectangle(false, false);
                            paramsRead[4] = true;
                            goto id_0;
                        }
                    }
                    if ((paramsRead[6] 
                                == false)) {
                        if (((object)(Reader.LocalName) == (object)(id12_Extension) 
                                    && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                            // Here Extension maps to VideoSourceConfigurationExtension; the same
                            // id12_Extension name maps to other types inside Read72_Item and
                            // Read70_Rotate, chosen only by which method is reading.
                            o.Extension = Read72_Item(false, false);
                            paramsRead[6] = true;
                            goto id_0;
                        }
                    }
                    // Reached for an element that matches no member or repeats one already read: a
                    // second Name element, for example, lands in Any instead of overwriting the
                    // first.
                    a_7 = ((System.Xml.XmlElement[])(EnsureArrayIndex(((System.Array)(a_7)), ca_7, typeof(System.Xml.XmlElement))));
                    // ReadXmlNode copies the whole subtree into an XmlElement and advances past
                    // it.
                    a_7[ca_7++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    // continue returns straight to the loop test, so the MoveToContent and
                    // CheckReaderCount calls below run only for matched members and non-element
                    // nodes.
                    continue;
                id_0:
                    ;
                }
                else {
                    // Text or other non-element content inside a configuration is reported with
                    // the list of expected element names and skipped.
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:UseCount, http://www.onvif.org/ver10/schema:SourceToken, http://www.onvif.org/ver10/schema:Bounds, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // Final trimmed copies; either is null when nothing unmatched was seen.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(((System.Array)(a_8)), ca_8, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(((System.Array)(a_7)), ca_7, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads the first extension level, which accepts only a Rotate child and a nested
        /// Extension child, each taken once. Unlike Read73_VideoSourceConfiguration it keeps no
        /// open content: attributes, repeated members and unknown children are all reported through
        /// UnknownNode and skipped.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension Read72_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType ? GetXsiType() : null));
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((((object)(xsiType.Name) != (object)(id13_Item)) 
                        || ((object)(xsiType.Namespace) != (object)(id6_Item)))))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension o = new Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension();
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            // A self-closing extension leaves Rotate and Extension unset.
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
                    if ((paramsRead[0] 
                                == false)) {
                        if (((object)(Reader.LocalName) == (object)(id14_Rotate) 
                                    && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                            o.Rotate = Read70_Rotate(false, false);
                            paramsRead[0] = true;
                            goto id_1;
                        }
                    }
                    if ((paramsRead[1] 
                                == false)) {
                        if (((object)(Reader.LocalName) == (object)(id12_Extension) 
                                    && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                            o.Extension = Read71_Item(false, false);
                            paramsRead[1] = true;
                            goto id_1;
                        }
                    }
                    // Reached for an unknown name or for a second Rotate or Extension, since the
                    // paramsRead guard blocks the match; the repeat is reported and skipped rather
                    // than replacing the first.
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Rotate, http://www.onvif.org/ver10/schema:Extension");
                id_1:
                    ;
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
        /// Reads the second extension level, whose body is open content only: every child element,
        /// whatever its name, is copied into Any as an XmlElement, and attributes other than
        /// namespace declarations are reported. An empty or self-closing element yields a null Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension2 Read71_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType ? GetXsiType() : null));
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((((object)(xsiType.Name) != (object)(id15_Item)) 
                        || ((object)(xsiType.Namespace) != (object)(id6_Item)))))) {
                throw CreateUnknownTypeException(xsiType);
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
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Same growth rule as the configuration buffer: 32 slots first, doubling when
                    // full.
                    a_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlElement))));
                    a_0[ca_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    UnknownNode(((object)(o)), @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a rotation setting: non-namespace attributes go to AnyAttr, and the children Mode,
        /// Degree and Extension are each taken once. Only a Degree element sets DegreeSpecified, so
        /// callers can tell an explicit 0 from an absent Degree.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Rotate Read70_Rotate(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType ? GetXsiType() : null));
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((((object)(xsiType.Name) != (object)(id14_Rotate)) 
                        || ((object)(xsiType.Namespace) != (object)(id6_Item)))))) {
                throw CreateUnknownTypeException(xsiType);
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
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    a_0 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlAttribute))));
                    a_0[ca_0++] = attr;
                }
            }
            // Attributes are final here; the later assignments store the same trimmed result.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations4 = 0;
            int readerCount4 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((paramsRead[0] 
                                == false)) {
                        if (((object)(Reader.LocalName) == (object)(id16_Mode) 
                                    && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                            // The Mode text goes through Read68_RotateMode, so an unrecognised
                            // value throws instead of being stored.
                            o.Mode = Read68_RotateMode(Reader.ReadElementString());
                            paramsRead[0] = true;
                            goto id_2;
                        }
                    }
                    if ((paramsRead[1] 
                                == false)) {
                        if (((object)(Reader.LocalName) == (object)(id17_Degree) 
                                    && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                            // The flag is set before parsing; if ToInt32 throws, the exception
                            // leaves this method and the partly filled object is never returned.
                            o.DegreeSpecified = true;
                            o.Degree = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                            paramsRead[1] = true;
                            goto id_2;
                        }
                    }
                    if ((paramsRead[2] 
                                == false)) {
                        if (((object)(Reader.LocalName) == (object)(id12_Extension) 
                                    && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                            // Nested extension of the rotation, read by Read69_RotateExtension.
                            o.Extension = Read69_RotateExtension(false, false);
                            paramsRead[2] = true;
                            goto id_2;
                        }
                    }
                    // Unknown names and repeated Mode, Degree or Extension children are reported
                    // and skipped.
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Degree, http://www.onvif.org/ver10/schema:Extension");
                id_2:
                    ;
                }
                else {
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Degree, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads the rotation extension with the same open-content scheme as Read71_Item: every
        /// child element is kept in Any and non-namespace attributes are reported.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.RotateExtension Read69_RotateExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType ? GetXsiType() : null));
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((((object)(xsiType.Name) != (object)(id18_RotateExtension)) 
                        || ((object)(xsiType.Namespace) != (object)(id6_Item)))))) {
                throw CreateUnknownTypeException(xsiType);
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
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations5 = 0;
            int readerCount5 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlElement))));
                    a_0[ca_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    UnknownNode(((object)(o)), @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations5, ref readerCount5);
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Maps Mode text to RotateMode by exact, case-sensitive match on three spellings: "ON"
        /// gives RotateMode.ON, while "on" or " ON" reaches the default and throws, since no
        /// trimming or case folding is done.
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
        /// Reads a rectangle carried entirely in the attributes x, y, width and height, each parsed
        /// with XmlConvert.ToInt32. A missing attribute leaves that field as the IntRectangle
        /// constructor set it, an extra non-namespace attribute is reported, and any child content
        /// is reported and skipped because the type has no child members.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.IntRectangle Read67_IntRectangle(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType ? GetXsiType() : null));
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((((object)(xsiType.Name) != (object)(id19_IntRectangle)) 
                        || ((object)(xsiType.Namespace) != (object)(id6_Item)))))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.IntRectangle o = new Ion.Services.Web.OnVif.Common.IntRectangle();
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute()) {
                if ((paramsRead[0] 
                            == false)) {
                    if (((object)(Reader.LocalName) == (object)(id20_x) 
                                && (object)(Reader.NamespaceURI) == (object)(id3_Item))) {
                        // For example x="-10" gives -10, while x="1.5" throws FormatException and
                        // aborts the read.
                        o.x = System.Xml.XmlConvert.ToInt32(Reader.Value);
                        paramsRead[0] = true;
                        continue;
                    }
                }
                if ((paramsRead[1] 
                            == false)) {
                    if (((object)(Reader.LocalName) == (object)(id21_y) 
                                && (object)(Reader.NamespaceURI) == (object)(id3_Item))) {
                        o.y = System.Xml.XmlConvert.ToInt32(Reader.Value);
                        paramsRead[1] = true;
                        continue;
                    }
                }
                if ((paramsRead[2] 
                            == false)) {
                    if (((object)(Reader.LocalName) == (object)(id22_width) 
                                && (object)(Reader.NamespaceURI) == (object)(id3_Item))) {
                        o.width = System.Xml.XmlConvert.ToInt32(Reader.Value);
                        paramsRead[2] = true;
                        continue;
                    }
                }
                if ((paramsRead[3] 
                            == false)) {
                    if (((object)(Reader.LocalName) == (object)(id23_height) 
                                && (object)(Reader.NamespaceURI) == (object)(id3_Item))) {
                        o.height = System.Xml.XmlConvert.ToInt32(Reader.Value);
                        paramsRead[3] = true;
                        continue;
                    }
                }
                // Only attributes that matched nothing above, or repeated one already read, reach
                // this report.
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)), @":x, :y, :width, :height");
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations6 = 0;
            int readerCount6 = ReaderCount;
            // Every node inside a rectangle element is unexpected, so the loop only reports and
            // skips until the end tag.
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
        /// Nothing is registered here; the reader relies only on the direct Read method calls.
        /// </summary>
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// The base reader calls this before reading starts; NameTable.Add returns the table's
        /// shared instance for each string, and the reference comparisons in every Read method
        /// depend on getting exactly those instances.
        /// </summary>
        protected override void InitIDs() {
            id7_token = Reader.NameTable.Add(@"token");
            id18_RotateExtension = Reader.NameTable.Add(@"RotateExtension");
            id20_x = Reader.NameTable.Add(@"x");
            id21_y = Reader.NameTable.Add(@"y");
            id17_Degree = Reader.NameTable.Add(@"Degree");
            id23_height = Reader.NameTable.Add(@"height");
            id12_Extension = Reader.NameTable.Add(@"Extension");
            id22_width = Reader.NameTable.Add(@"width");
            id3_Item = Reader.NameTable.Add(@"");
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/media/wsdl");
            id4_Configurations = Reader.NameTable.Add(@"Configurations");
            id13_Item = Reader.NameTable.Add(@"VideoSourceConfigurationExtension");
            id16_Mode = Reader.NameTable.Add(@"Mode");
            id8_Name = Reader.NameTable.Add(@"Name");
            id9_UseCount = Reader.NameTable.Add(@"UseCount");
            id14_Rotate = Reader.NameTable.Add(@"Rotate");
            id15_Item = Reader.NameTable.Add(@"VideoSourceConfigurationExtension2");
            id11_Bounds = Reader.NameTable.Add(@"Bounds");
            id19_IntRectangle = Reader.NameTable.Add(@"IntRectangle");
            id5_VideoSourceConfiguration = Reader.NameTable.Add(@"VideoSourceConfiguration");
            id1_Item = Reader.NameTable.Add(@"GetVideoSourceConfigurationsResponse");
            id10_SourceToken = Reader.NameTable.Add(@"SourceToken");
            id6_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
        }
    }
    
    /// <summary>
    /// Abstract base that ties XmlSerializer to this file's reader and to the matching writer
    /// class; the casts in the subclass below succeed only because CreateReader and CreateWriter
    /// return these concrete types.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetVideoSourceConfigurationsResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetVideoSourceConfigurationsResponse();
        }
    }
    
    /// <summary>
    /// Concrete serializer for GetVideoSourceConfigurationsResponse only.
    /// </summary>
    public sealed class GetVideoSourceConfigurationsResponseSerializer : XmlSerializer1 {
        
        /// <summary>
        /// Checks only the next start element's local name and namespace; IsStartElement moves past
        /// leading non-content nodes but does not consume the element.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"GetVideoSourceConfigurationsResponse", @"http://www.onvif.org/ver10/media/wsdl");
        }
        
        /// <summary>
        /// The cast relies on CreateWriter above; a writer of any other type would throw
        /// InvalidCastException.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetVideoSourceConfigurationsResponse)(writer)).Write75_Item(objectToSerialize);
        }
        
        /// <summary>
        /// Same pairing with CreateReader; the result can be null when the input has no root
        /// element.
        /// </summary>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetVideoSourceConfigurationsResponse)(reader)).Read75_Item();
        }
    }
    
    /// <summary>
    /// Lookup tables XmlSerializer consults to find a reader, writer, read and write method names,
    /// or a typed serializer for a type, each keyed by one string combining the type name and
    /// namespace. Only GetVideoSourceConfigurationsResponse is registered.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods = null;
        
        private System.Collections.Hashtable writeMethods = null;
        
        private System.Collections.Hashtable typedSerializers = null;
        
        /// <summary>
        /// Returns a fresh reader on every access, so reader instances are never shared between
        /// calls.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetVideoSourceConfigurationsResponse();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetVideoSourceConfigurationsResponse();
            }
        }
        
        /// <summary>
        /// Built on first access and then reused; the table is filled in a local and only then
        /// stored in the field.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                if (readMethods == null) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // The same key string appears in WriteMethods and TypedSerializers, tying the
                    // read method, write method and serializer to one type mapping.
                    _tmp[@"Ion.Services.Web.OnVif.Media.GetVideoSourceConfigurationsResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Read75_Item";
                    if (readMethods == null) {
                        readMethods = _tmp;
                    }
                }
                return readMethods;
            }
        }
        
        public override System.Collections.Hashtable WriteMethods {
            get {
                if (writeMethods == null) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Media.GetVideoSourceConfigurationsResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Write75_Item";
                    if (writeMethods == null) {
                        writeMethods = _tmp;
                    }
                }
                return writeMethods;
            }
        }
        
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if (typedSerializers == null) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // The value is a serializer instance created once with the table and returned
                    // on every later lookup.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Media.GetVideoSourceConfigurationsResponse:http://www.onvif.org/ver10/media/wsdl::False:", new GetVideoSourceConfigurationsResponseSerializer());
                    if (typedSerializers == null) {
                        typedSerializers = _tmp;
                    }
                }
                return typedSerializers;
            }
        }
        
        /// <summary>
        /// Exact type test: a subclass of GetVideoSourceConfigurationsResponse returns false here
        /// and gets null from GetSerializer.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media.GetVideoSourceConfigurationsResponse))) {
                return true;
            }
            return false;
        }
        
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media.GetVideoSourceConfigurationsResponse))) {
                // A new serializer instance per call, unlike the single instance held in
                // TypedSerializers.
                return new GetVideoSourceConfigurationsResponseSerializer();
            }
            return null;
        }
    }
}
