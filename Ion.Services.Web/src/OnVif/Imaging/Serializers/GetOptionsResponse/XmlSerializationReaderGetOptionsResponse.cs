/*
 * Turns an XML reader positioned on a GetOptionsResponse message into a GetOptionsResponse object
 * graph by recursive descent, with one read method per schema type. The public entry method checks
 * the root element and hands off to the response reader, which reads the nested ImagingOptions20
 * element, and that in turn calls readers for each option group, the shared float-range reader,
 * and string-to-enum converters. All methods share the base class's Reader and the interned name
 * strings set in InitIDs, and element names are matched by reference against those strings.
 * InitIDs must therefore have filled the id fields from the same reader's name table before any
 * read method runs.
 */
namespace Ion.Services.Web.OnVif.Imaging.Serializers.GetOptionsResponse {
    using System.Xml.Serialization;
    
    /// <remarks/>
    public class XmlSerializationReaderGetOptionsResponse : System.Xml.Serialization.XmlSerializationReader {
        
        /// <remarks/>
        public object Read24_GetOptionsResponse() {
            // Stays null unless the reader is on the expected root element, so a caller can get
            // null back instead of an exception when the input has no element at all.
            object o = null;
            // Skips whitespace, comments, processing instructions and the XML declaration, so the
            // NodeType test below sees the first real node.
            Reader.MoveToContent();
            if (((System.Xml.XmlNodeType)(Reader.NodeType) == System.Xml.XmlNodeType.Element)) {
                // Compares by reference, not by string content. This works because the reader
                // hands out name-table instances for LocalName and NamespaceURI, and InitIDs
                // stored the same instances. A GetOptionsResponse element in any other namespace
                // does not match and reaches the throw.
                if (((object) (Reader.LocalName) == (object)this.id1_GetOptionsResponse) && ((object) (Reader.NamespaceURI) == (object)this.id2_Item)) {
                    // Passes false for both flags, so xsi:nil and xsi:type on the root are not
                    // looked at. Every nested call in this class also passes false, false, so
                    // neither check ever runs on any element read here.
                    o = Read23_GetOptionsResponse(false, false);
                }
                else {
                    // A wrong root element ends the whole read with an exception, so the caller
                    // never gets a partly filled object.
                    throw CreateUnknownNodeException();
                }
            }
            else {
                // Reached when the first content node is not an element, for example at end of
                // input. The node goes to the base class's unknown-node handling, and the method
                // returns null.
                UnknownNode(null, @"http://www.onvif.org/ver20/imaging/wsdl:GetOptionsResponse");
            }
            // The result is typed as object so the caller can cast it. It is either null or a
            // fully read GetOptionsResponse.
            return (object)o;
        }
        
        /// <summary>
        /// Reads the response wrapper, whose only known child is ImagingOptions. Unlike the nested
        /// types below, that child is matched in the imaging WSDL namespace (id2_Item), not the
        /// schema namespace (id6_Item).
        /// </summary>
        Ion.Services.Web.OnVif.Imaging.GetOptionsResponse Read23_GetOptionsResponse(bool isNullable, bool checkType) {
            // The xsi:type lookup and the nil check only run when the matching flag is true. An
            // xsi:type naming any other type makes CreateUnknownTypeException throw. Callers here
            // always pass false, so in practice this block is skipped.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)xsiType).Name == (object)id3_Item && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item)) {
            }
            else
                throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            // An element marked nil yields null before any object is created. This can only happen
            // when isNullable is true.
            if (isNull) return null;
            Ion.Services.Web.OnVif.Imaging.GetOptionsResponse o;
            o = new Ion.Services.Web.OnVif.Imaging.GetOptionsResponse();
            // One flag per known child. Once a flag is set, a second element with the same name no
            // longer matches and is treated as unknown.
            bool[] paramsRead = new bool[1];
            // Attributes on the wrapper are not stored. Any attribute that is not a namespace
            // declaration is reported through UnknownNode and otherwise ignored.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            // Moves the reader back from the attribute list to the element, so the IsEmptyElement
            // test and ReadStartElement below act on the element itself.
            Reader.MoveToElement();
            // For a self-closing element such as <GetOptionsResponse/>, Skip moves past it. The
            // object comes back with ImagingOptions left null.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            // Consumes the start tag, so the loop begins on the first child or on the end tag.
            Reader.ReadStartElement();
            Reader.MoveToContent();

            // The iteration count and a snapshot of the reader's position feed CheckReaderCount.
            // This lets the base class notice when the loop has stopped moving the reader forward.
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            // Ends on this element's end tag, or on None if the input runs out before the end tag.
            // In the second case ReadEndElement below reports the truncation.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // The match is by reference on both name and namespace, and only while the
                    // once-only flag is clear.
                    if (!paramsRead[0] && ((object) Reader.LocalName == (object)id4_ImagingOptions && (object) Reader.NamespaceURI == (object)id2_Item)) {
                        // Reads the whole ImagingOptions subtree and returns with the reader just
                        // past its end tag.
                        o.ImagingOptions = Read22_ImagingOptions20(false, false);
                        paramsRead[0] = true;
                    }
                    else {
                        // Any other element, including a second ImagingOptions, is handed to
                        // UnknownNode. The string lists the expected element for reporting.
                        UnknownNode((object)o, @"http://www.onvif.org/ver20/imaging/wsdl:ImagingOptions");
                    }
                }
                else {
                    // Text or other non-element content inside the wrapper is reported the same
                    // way as an unexpected element.
                    UnknownNode((object)o, @"http://www.onvif.org/ver20/imaging/wsdl:ImagingOptions");
                }
                // Steps over whitespace and comments between children, so the loop condition sees
                // the next element or the end tag.
                Reader.MoveToContent();
                // Lets the base class detect a loop that no longer advances the reader, for
                // example when a node is reported but not consumed.
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Consumes the end tag, leaving the reader after the whole element for the caller.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads the central ImagingOptions20 element. Its children carry the option ranges and
        /// mode lists for each imaging feature, and unlike most readers here it keeps its own
        /// attributes in AnyAttr. Each child is dispatched to its own reader, and the Extension
        /// child leads to the nested extension readers.
        /// </summary>
        Ion.Services.Web.OnVif.Common.ImagingOptions20 Read22_ImagingOptions20(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)xsiType).Name == (object)id5_ImagingOptions20 && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id6_Item)) {
            }
            else
                throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.ImagingOptions20 o;
            o = new Ion.Services.Web.OnVif.Common.ImagingOptions20();
            // a_11 is a growable buffer for IrCutFilterModes values and ca_11 is how many entries
            // are used. a_12 and ca_12 do the same for captured attributes. The buffers are
            // trimmed into the object's array properties when reading finishes.
            Ion.Services.Web.OnVif.Common.IrCutFilterMode[] a_11 = null;
            int ca_11 = 0;
            System.Xml.XmlAttribute[] a_12 = null;
            int ca_12 = 0;
            // Each once-only child has its own flag index, so a repeated single-valued child is
            // caught by that index. IrCutFilterModes is a list, so it never checks or sets a flag.
            bool[] paramsRead = new bool[12];
            // Unlike the wrapper, this element keeps its extra attributes: every attribute that is
            // not a namespace declaration becomes an XmlAttribute in the a_12 buffer.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    // Document.ReadNode builds a detached XmlAttribute from the attribute the
                    // reader is currently on. The reader stays in the attribute list, so
                    // MoveToNextAttribute keeps working.
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    // Hands the attribute to the base class's array-type handling before storing
                    // it, so an array-type attribute is processed as well as kept.
                    ParseWsdlArrayType(attr);
                    // EnsureArrayIndex returns a buffer with room at index ca_12, growing it when
                    // full. The post-increment then records one more stored attribute. For
                    // example, two extra attributes leave ca_12 at 2.
                    a_12 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_12, ca_12, typeof(System.Xml.XmlAttribute)); a_12[ca_12++] = attr;
                }
            }
            o.IrCutFilterModes = (Ion.Services.Web.OnVif.Common.IrCutFilterMode[])ShrinkArray(a_11, ca_11, typeof(Ion.Services.Web.OnVif.Common.IrCutFilterMode), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_12, ca_12, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            // A self-closing ImagingOptions20 still keeps its captured attributes. Every
            // child-based property stays null, and the two arrays are trimmed from whatever was
            // collected.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.IrCutFilterModes = (Ion.Services.Web.OnVif.Common.IrCutFilterMode[])ShrinkArray(a_11, ca_11, typeof(Ion.Services.Web.OnVif.Common.IrCutFilterMode), true);
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_12, ca_12, typeof(System.Xml.XmlAttribute), true);    
                return o;
            }
            // Consumes the start tag, so the loop starts on the first child element.
            Reader.ReadStartElement();
            Reader.MoveToContent();

            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            // Every branch is tested on every pass, so children are accepted in any order. For
            // example, Focus before Brightness reads the same as the reverse.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // Backlight compensation options are a nested structure with a mode list and a
                    // level range, so they go to their own reader rather than the float-range
                    // reader.
                    if (!paramsRead[0] && ((object) Reader.LocalName == (object)id7_BacklightCompensation && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.BacklightCompensation = Read4_BacklightCompensationOptions20(false, false);
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id8_Brightness && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        // Brightness, ColorSaturation, Contrast and Sharpness share the same
                        // float-range reader and differ only in which property receives the result
                        // and which flag is set.
                        o.Brightness = Read3_FloatRange(false, false);
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object) Reader.LocalName == (object)id9_ColorSaturation && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.ColorSaturation = Read3_FloatRange(false, false);
                        paramsRead[2] = true;
                    }
                    else if (!paramsRead[3] && ((object) Reader.LocalName == (object)id10_Contrast && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.Contrast = Read3_FloatRange(false, false);
                        paramsRead[3] = true;
                    }
                    else if (!paramsRead[4] && ((object) Reader.LocalName == (object)id11_Exposure && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        // Exposure options contain two mode-style lists and nine ranges, all read
                        // by the exposure reader.
                        o.Exposure = Read7_ExposureOptions20(false, false);
                        paramsRead[4] = true;
                    }
                    else if (!paramsRead[5] && ((object) Reader.LocalName == (object)id12_Focus && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        // Focus options carry a list of auto-focus modes plus speed and near and
                        // far limit ranges.
                        o.Focus = Read10_FocusOptions20(false, false);
                        paramsRead[5] = true;
                    }
                    else if (((object) Reader.LocalName == (object)id13_IrCutFilterModes && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        // ReadElementString returns the element's text and moves past it. The text
                        // must exactly match a known constant, otherwise the enum converter throws
                        // and the whole read fails.
                        a_11 = (Ion.Services.Web.OnVif.Common.IrCutFilterMode[])EnsureArrayIndex(a_11, ca_11, typeof(Ion.Services.Web.OnVif.Common.IrCutFilterMode)); a_11[ca_11++] = Read11_IrCutFilterMode(Reader.ReadElementString());
                    }
                    else if (!paramsRead[7] && ((object) Reader.LocalName == (object)id14_Sharpness && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.Sharpness = Read3_FloatRange(false, false);
                        paramsRead[7] = true;
                    }
                    else if (!paramsRead[8] && ((object) Reader.LocalName == (object)id15_WideDynamicRange && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        // Wide dynamic range options are read as a mode list plus an optional
                        // level range.
                        o.WideDynamicRange = Read13_WideDynamicRangeOptions20(false, false);
                        paramsRead[8] = true;
                    }
                    else if (!paramsRead[9] && ((object) Reader.LocalName == (object)id16_WhiteBalance && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        // White balance options are read as a mode list, two gain ranges and an
                        // optional extension.
                        o.WhiteBalance = Read16_WhiteBalanceOptions20(false, false);
                        paramsRead[9] = true;
                    }
                    else if (!paramsRead[10] && ((object) Reader.LocalName == (object)id17_Extension && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        // The Extension child starts the nested extension chain, where unknown
                        // elements are kept instead of being reported.
                        o.Extension = Read21_ImagingOptions20Extension(false, false);
                        paramsRead[10] = true;
                    }
                    else {
                        // Reached for elements outside the known set and for a second copy of any
                        // once-only child, such as a repeated Brightness. The list names every
                        // expected element for reporting.
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:BacklightCompensation, http://www.onvif.org/ver10/schema:Brightness, http://www.onvif.org/ver10/schema:ColorSaturation, http://www.onvif.org/ver10/schema:Contrast, http://www.onvif.org/ver10/schema:Exposure, http://www.onvif.org/ver10/schema:Focus, http://www.onvif.org/ver10/schema:IrCutFilterModes, http://www.onvif.org/ver10/schema:Sharpness, http://www.onvif.org/ver10/schema:WideDynamicRange, http://www.onvif.org/ver10/schema:WhiteBalance, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    // Text directly inside ImagingOptions20 is reported the same way as an
                    // unexpected element.
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:BacklightCompensation, http://www.onvif.org/ver10/schema:Brightness, http://www.onvif.org/ver10/schema:ColorSaturation, http://www.onvif.org/ver10/schema:Contrast, http://www.onvif.org/ver10/schema:Exposure, http://www.onvif.org/ver10/schema:Focus, http://www.onvif.org/ver10/schema:IrCutFilterModes, http://www.onvif.org/ver10/schema:Sharpness, http://www.onvif.org/ver10/schema:WideDynamicRange, http://www.onvif.org/ver10/schema:WhiteBalance, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // Trims each buffer to its used count. For example, if the buffer grew larger than
            // needed while ca_11 is 2, IrCutFilterModes ends with exactly two entries. With no
            // entries the buffer is still null, so the property ends up null rather than an empty
            // array.
            o.IrCutFilterModes = (Ion.Services.Web.OnVif.Common.IrCutFilterMode[])ShrinkArray(a_11, ca_11, typeof(Ion.Services.Web.OnVif.Common.IrCutFilterMode), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_12, ca_12, typeof(System.Xml.XmlAttribute), true);
            // Consumes the closing tag of ImagingOptions20, so the wrapper's loop continues with
            // the next sibling.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads the first extension level under ImagingOptions20. ImageStabilization and a further
        /// Extension are known children, and any other child element is kept as raw XML in Any
        /// instead of being reported.
        /// </summary>
        Ion.Services.Web.OnVif.Common.ImagingOptions20Extension Read21_ImagingOptions20Extension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)xsiType).Name == (object)id18_ImagingOptions20Extension && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id6_Item)) {
            }
            else
                throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.ImagingOptions20Extension o;
            o = new Ion.Services.Web.OnVif.Common.ImagingOptions20Extension();
            // Buffer and count for the raw XmlElement children that end up in Any.
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            // Only indices 1 and 2 are set, for ImageStabilization and Extension. Captured
            // elements need no flag because any number of them may appear.
            bool[] paramsRead = new bool[3];
            // This extension type has no attribute property, so extra attributes are reported and
            // dropped rather than collected.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            // An empty extension element still gets Any assigned from the buffer, which is null
            // because nothing was collected.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);    
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();

            int whileIterations2 = 0;
            int readerCount2 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // Only the first ImageStabilization element is read as structured options.
                    // Once the flag is set, a later one fails this test and falls through to the
                    // raw-XML branch.
                    if (!paramsRead[1] && ((object) Reader.LocalName == (object)id19_ImageStabilization && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.ImageStabilization = Read19_ImageStabilizationOptions(false, false);
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object) Reader.LocalName == (object)id17_Extension && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.Extension = Read20_ImagingOptions20Extension2(false, false);
                        paramsRead[2] = true;
                    }
                    else {
                        // Every element that no branch above matched is read whole by
                        // ReadXmlNode(false) and appended to Any. This includes a duplicate
                        // ImageStabilization or Extension. For example, two vendor elements leave
                        // ca_0 at 2 with both subtrees preserved.
                        a_0 = (System.Xml.XmlElement[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement)); a_0[ca_0++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else {
                    // Only non-element content reaches UnknownNode here, because every element is
                    // captured by the branch above.
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:ImageStabilization, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            // Trims the captured elements to their count before the end tag is consumed, so Any
            // holds exactly the elements seen, in document order.
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads the innermost imaging extension, which has no named children. Every child element
        /// is kept as raw XML in Any.
        /// </summary>
        Ion.Services.Web.OnVif.Common.ImagingOptions20Extension2 Read20_ImagingOptions20Extension2(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)xsiType).Name == (object)id20_ImagingOptions20Extension2 && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id6_Item)) {
            }
            else
                throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.ImagingOptions20Extension2 o;
            o = new Ion.Services.Web.OnVif.Common.ImagingOptions20Extension2();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            // The flag array is allocated but never indexed, because this type has no once-only
            // children.
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            // Returns to the element after the attribute pass, which only reported extra
            // attributes.
            Reader.MoveToElement();
            // A self-closing extension yields an object whose Any comes from the empty buffer, so
            // it is null.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);    
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();

            int whileIterations3 = 0;
            int readerCount3 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    {
                        // Each child element becomes an XmlElement subtree, and ReadXmlNode moves
                        // the reader past it. Nothing is matched by name, so elements from any
                        // namespace are accepted.
                        a_0 = (System.Xml.XmlElement[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement)); a_0[ca_0++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else {
                    // The expected-element list is empty because no named child is defined. Stray
                    // text is still reported.
                    UnknownNode((object)o, @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            // Any keeps the captured elements in the order they appeared.
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads image stabilization options: a repeatable Mode list, a Level range and an optional
        /// Extension. Like ImagingOptions20, it keeps its extra attributes in AnyAttr.
        /// </summary>
        Ion.Services.Web.OnVif.Common.ImageStabilizationOptions Read19_ImageStabilizationOptions(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)xsiType).Name == (object)id21_ImageStabilizationOptions && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id6_Item)) {
            }
            else
                throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.ImageStabilizationOptions o;
            o = new Ion.Services.Web.OnVif.Common.ImageStabilizationOptions();
            // a_0 buffers the Mode values and a_1 buffers the captured attributes. Each has its
            // own count of used slots.
            Ion.Services.Web.OnVif.Common.ImageStabilizationMode[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] a_1 = null;
            int ca_1 = 0;
            bool[] paramsRead = new bool[4];
            // Same attribute capture as in the ImagingOptions20 reader: namespace declarations are
            // skipped, and every other attribute becomes an XmlAttribute in AnyAttr.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_1 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_1, ca_1, typeof(System.Xml.XmlAttribute)); a_1[ca_1++] = attr;
                }
            }
            o.Mode = (Ion.Services.Web.OnVif.Common.ImageStabilizationMode[])ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.ImageStabilizationMode), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            // An empty element keeps its attributes, while Mode, Level and Extension stay unset.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Mode = (Ion.Services.Web.OnVif.Common.ImageStabilizationMode[])ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.ImageStabilizationMode), true);
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);    
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();

            int whileIterations4 = 0;
            int readerCount4 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // Mode is a list, so it has no once-only flag. For example, three Mode
                    // elements with OFF, ON and AUTO give ca_0 of 3 and a Mode array in that
                    // order.
                    if (((object) Reader.LocalName == (object)id22_Mode && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        // The mode text goes through the image stabilization converter. Any text
                        // outside its four constants throws.
                        a_0 = (Ion.Services.Web.OnVif.Common.ImageStabilizationMode[])EnsureArrayIndex(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.ImageStabilizationMode)); a_0[ca_0++] = Read17_ImageStabilizationMode(Reader.ReadElementString());
                    }
                    else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id23_Level && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        // Level reuses the float-range reader. Only the first Level is taken, and
                        // a second one is reported as unknown.
                        o.Level = Read3_FloatRange(false, false);
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object) Reader.LocalName == (object)id17_Extension && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        // The extension is read by Read18_Item, which keeps every child element as
                        // raw XML.
                        o.Extension = Read18_Item(false, false);
                        paramsRead[2] = true;
                    }
                    else {
                        // Unlike the extension readers, unknown elements here are reported, not
                        // stored.
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Level, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Level, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            // Mode and AnyAttr are trimmed to the counts collected over the attribute pass and the
            // child loop.
            o.Mode = (Ion.Services.Web.OnVif.Common.ImageStabilizationMode[])ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.ImageStabilizationMode), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads the image stabilization extension. It has no named children, so every child
        /// element is kept as raw XML in Any and only text is reported.
        /// </summary>
        Ion.Services.Web.OnVif.Common.ImageStabilizationOptionsExtension Read18_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            // id24_Item holds this type's own name, so an explicit xsi:type would be checked
            // against it if checkType were ever true.
            if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)xsiType).Name == (object)id24_Item && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id6_Item)) {
            }
            else
                throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.ImageStabilizationOptionsExtension o;
            o = new Ion.Services.Web.OnVif.Common.ImageStabilizationOptionsExtension();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            // Extra attributes are reported and discarded, because this extension has no attribute
            // property.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);    
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();

            int whileIterations5 = 0;
            int readerCount5 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    {
                        // Each child element is read whole into an XmlElement and appended. The
                        // count grows by one per element.
                        a_0 = (System.Xml.XmlElement[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement)); a_0[ca_0++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else {
                    UnknownNode((object)o, @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations5, ref readerCount5);
            }
            // Any is null when the element had no child elements. Otherwise it holds exactly ca_0
            // entries.
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a FloatRange with optional Min and Max children, used for every numeric range in
        /// the options tree. A child that is absent leaves its property at the float default of 0.
        /// No ordering between Min and Max is enforced, so Min 10 with Max 5 is accepted as given.
        /// </summary>
        Ion.Services.Web.OnVif.Common.FloatRange Read3_FloatRange(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)xsiType).Name == (object)id25_FloatRange && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id6_Item)) {
            }
            else
                throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.FloatRange o;
            o = new Ion.Services.Web.OnVif.Common.FloatRange();
            // Flag 0 is for Min and flag 1 is for Max. A second Min or Max is reported as unknown,
            // and the first value is kept.
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            // A self-closing range such as <Brightness/> returns with both Min and Max at 0.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();

            int whileIterations6 = 0;
            int readerCount6 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (!paramsRead[0] && ((object) Reader.LocalName == (object)id26_Min && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        // XmlConvert.ToSingle parses the XML Schema float format regardless of
                        // culture. "0.5" gives 0.5f and "INF" gives positive infinity, while "1,5"
                        // or empty text throws FormatException and stops the whole read.
                        o.Min = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id27_Max && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        // Max is parsed the same way as Min. Its flag is separate, so <Max> may
                        // appear before <Min>.
                        o.Max = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else {
                        // Any element other than Min and Max is reported, including duplicates,
                        // and does not change the range.
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Min, http://www.onvif.org/ver10/schema:Max");
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Min, http://www.onvif.org/ver10/schema:Max");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations6, ref readerCount6);
            }
            // Consumes the range's end tag, so the calling reader sees its next sibling.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Maps Mode text to the enum with exact, case-sensitive matching. "AUTO" maps, but "Auto"
        /// or text with surrounding whitespace goes to the default case and throws.
        /// </summary>
        Ion.Services.Web.OnVif.Common.ImageStabilizationMode Read17_ImageStabilizationMode(string s) {
            switch (s) {
                case @"OFF": return Ion.Services.Web.OnVif.Common.ImageStabilizationMode.OFF;
                case @"ON": return Ion.Services.Web.OnVif.Common.ImageStabilizationMode.ON;
                case @"AUTO": return Ion.Services.Web.OnVif.Common.ImageStabilizationMode.AUTO;
                case @"Extended": return Ion.Services.Web.OnVif.Common.ImageStabilizationMode.Extended;
                default: throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.ImageStabilizationMode));
            }
        }
        
        /// <summary>
        /// Reads white balance options: a repeatable Mode list, the YrGain and YbGain ranges, and
        /// an optional Extension. Extra attributes are reported rather than kept.
        /// </summary>
        Ion.Services.Web.OnVif.Common.WhiteBalanceOptions20 Read16_WhiteBalanceOptions20(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)xsiType).Name == (object)id28_WhiteBalanceOptions20 && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id6_Item)) {
            }
            else
                throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.WhiteBalanceOptions20 o;
            o = new Ion.Services.Web.OnVif.Common.WhiteBalanceOptions20();
            // a_0 collects the white balance modes, and ca_0 counts them until the final trim.
            Ion.Services.Web.OnVif.Common.WhiteBalanceMode[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                // An empty element leaves Mode null, because the buffer was never allocated.
                o.Mode = (Ion.Services.Web.OnVif.Common.WhiteBalanceMode[])ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.WhiteBalanceMode), true);    
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();

            int whileIterations7 = 0;
            int readerCount7 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // Mode repeats freely. For example, AUTO followed by MANUAL gives ca_0 of 2
                    // and a Mode array [AUTO, MANUAL].
                    if (((object) Reader.LocalName == (object)id22_Mode && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        a_0 = (Ion.Services.Web.OnVif.Common.WhiteBalanceMode[])EnsureArrayIndex(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.WhiteBalanceMode)); a_0[ca_0++] = Read14_WhiteBalanceMode(Reader.ReadElementString());
                    }
                    else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id29_YrGain && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        // The two gain ranges each take only their first occurrence, using flags 1
                        // and 2.
                        o.YrGain = Read3_FloatRange(false, false);
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object) Reader.LocalName == (object)id30_YbGain && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.YbGain = Read3_FloatRange(false, false);
                        paramsRead[2] = true;
                    }
                    else if (!paramsRead[3] && ((object) Reader.LocalName == (object)id17_Extension && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        // The extension reader keeps every child element as raw XML.
                        o.Extension = Read15_WhiteBalanceOptions20Extension(false, false);
                        paramsRead[3] = true;
                    }
                    else {
                        // Reached for unknown names and for repeated YrGain, YbGain or Extension
                        // elements.
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:YrGain, http://www.onvif.org/ver10/schema:YbGain, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:YrGain, http://www.onvif.org/ver10/schema:YbGain, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations7, ref readerCount7);
            }
            // Trims the Mode buffer to the number of Mode elements read.
            o.Mode = (Ion.Services.Web.OnVif.Common.WhiteBalanceMode[])ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.WhiteBalanceMode), true);
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads the white balance extension. Every child element is stored as raw XML in Any, so
        /// no child is reported as unknown.
        /// </summary>
        Ion.Services.Web.OnVif.Common.WhiteBalanceOptions20Extension Read15_WhiteBalanceOptions20Extension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)xsiType).Name == (object)id31_WhiteBalanceOptions20Extension && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id6_Item)) {
            }
            else
                throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.WhiteBalanceOptions20Extension o;
            o = new Ion.Services.Web.OnVif.Common.WhiteBalanceOptions20Extension();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            // Attributes other than namespace declarations are reported and then dropped.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);    
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();

            int whileIterations8 = 0;
            int readerCount8 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    {
                        // ReadXmlNode reads the full subtree of each child and advances past it.
                        a_0 = (System.Xml.XmlElement[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement)); a_0[ca_0++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else {
                    // Only non-element content reaches this report, and the expected list is
                    // empty.
                    UnknownNode((object)o, @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations8, ref readerCount8);
            }
            // Any holds the captured elements in order, or is null if there were none.
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Maps white balance Mode text with exact matching on the two accepted constants. Anything
        /// else, such as "auto", throws.
        /// </summary>
        Ion.Services.Web.OnVif.Common.WhiteBalanceMode Read14_WhiteBalanceMode(string s) {
            switch (s) {
                case @"AUTO": return Ion.Services.Web.OnVif.Common.WhiteBalanceMode.AUTO;
                case @"MANUAL": return Ion.Services.Web.OnVif.Common.WhiteBalanceMode.MANUAL;
                default: throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.WhiteBalanceMode));
            }
        }
        
        /// <summary>
        /// Reads wide dynamic range options: a repeatable Mode list and a single Level range. Extra
        /// attributes are reported, not kept.
        /// </summary>
        Ion.Services.Web.OnVif.Common.WideDynamicRangeOptions20 Read13_WideDynamicRangeOptions20(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)xsiType).Name == (object)id32_WideDynamicRangeOptions20 && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id6_Item)) {
            }
            else
                throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.WideDynamicRangeOptions20 o;
            o = new Ion.Services.Web.OnVif.Common.WideDynamicRangeOptions20();
            Ion.Services.Web.OnVif.Common.WideDynamicMode[] a_0 = null;
            int ca_0 = 0;
            // Flag 1 belongs to Level. Index 0 is never set, because Mode is a list.
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                // A self-closing element leaves Mode null and Level unset.
                o.Mode = (Ion.Services.Web.OnVif.Common.WideDynamicMode[])ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.WideDynamicMode), true);    
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();

            int whileIterations9 = 0;
            int readerCount9 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // Each Mode element adds one value through the wide dynamic range converter.
                    if (((object) Reader.LocalName == (object)id22_Mode && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        a_0 = (Ion.Services.Web.OnVif.Common.WideDynamicMode[])EnsureArrayIndex(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.WideDynamicMode)); a_0[ca_0++] = Read12_WideDynamicMode(Reader.ReadElementString());
                    }
                    else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id23_Level && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        // Only the first Level is kept. A later one falls through to UnknownNode.
                        o.Level = Read3_FloatRange(false, false);
                        paramsRead[1] = true;
                    }
                    else {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Level");
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Level");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations9, ref readerCount9);
            }
            // Trims the mode buffer to ca_0 entries before the end tag is consumed.
            o.Mode = (Ion.Services.Web.OnVif.Common.WideDynamicMode[])ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.WideDynamicMode), true);
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Accepts exactly the two constants shown, case-sensitively. Any other text throws.
        /// </summary>
        Ion.Services.Web.OnVif.Common.WideDynamicMode Read12_WideDynamicMode(string s) {
            switch (s) {
                case @"OFF": return Ion.Services.Web.OnVif.Common.WideDynamicMode.OFF;
                case @"ON": return Ion.Services.Web.OnVif.Common.WideDynamicMode.ON;
                default: throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.WideDynamicMode));
            }
        }
        
        /// <summary>
        /// Maps IR cut filter mode text for the list in ImagingOptions20. There are three exact
        /// constants, and anything else throws, which fails the whole options read.
        /// </summary>
        Ion.Services.Web.OnVif.Common.IrCutFilterMode Read11_IrCutFilterMode(string s) {
            switch (s) {
                case @"ON": return Ion.Services.Web.OnVif.Common.IrCutFilterMode.ON;
                case @"OFF": return Ion.Services.Web.OnVif.Common.IrCutFilterMode.OFF;
                case @"AUTO": return Ion.Services.Web.OnVif.Common.IrCutFilterMode.AUTO;
                default: throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.IrCutFilterMode));
            }
        }
        
        /// <summary>
        /// Reads focus options: a repeatable AutoFocusModes list, the DefaultSpeed, NearLimit and
        /// FarLimit ranges, and an optional Extension.
        /// </summary>
        Ion.Services.Web.OnVif.Common.FocusOptions20 Read10_FocusOptions20(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)xsiType).Name == (object)id33_FocusOptions20 && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id6_Item)) {
            }
            else
                throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.FocusOptions20 o;
            o = new Ion.Services.Web.OnVif.Common.FocusOptions20();
            // a_0 collects auto-focus modes, and ca_0 counts them until the final trim into
            // AutoFocusModes.
            Ion.Services.Web.OnVif.Common.AutoFocusMode[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[5];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                // An empty Focus element leaves AutoFocusModes null and every range unset.
                o.AutoFocusModes = (Ion.Services.Web.OnVif.Common.AutoFocusMode[])ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.AutoFocusMode), true);    
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();

            int whileIterations10 = 0;
            int readerCount10 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // AutoFocusModes has no once-only flag. For example,
                    // <AutoFocusModes>AUTO</AutoFocusModes><AutoFocusModes>MANUAL</AutoFocusModes>
                    // yields two entries.
                    if (((object) Reader.LocalName == (object)id34_AutoFocusModes && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        a_0 = (Ion.Services.Web.OnVif.Common.AutoFocusMode[])EnsureArrayIndex(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.AutoFocusMode)); a_0[ca_0++] = Read8_AutoFocusMode(Reader.ReadElementString());
                    }
                    else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id35_DefaultSpeed && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        // DefaultSpeed, NearLimit and FarLimit all use the float-range reader,
                        // each guarded by its own flag from 1 to 3.
                        o.DefaultSpeed = Read3_FloatRange(false, false);
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object) Reader.LocalName == (object)id36_NearLimit && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.NearLimit = Read3_FloatRange(false, false);
                        paramsRead[2] = true;
                    }
                    else if (!paramsRead[3] && ((object) Reader.LocalName == (object)id37_FarLimit && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.FarLimit = Read3_FloatRange(false, false);
                        paramsRead[3] = true;
                    }
                    else if (!paramsRead[4] && ((object) Reader.LocalName == (object)id17_Extension && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        // The extension keeps every child element as raw XML, so it reports
                        // nothing unknown except text.
                        o.Extension = Read9_FocusOptions20Extension(false, false);
                        paramsRead[4] = true;
                    }
                    else {
                        // Reached for unknown elements and for repeats of any single-valued child.
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:AutoFocusModes, http://www.onvif.org/ver10/schema:DefaultSpeed, http://www.onvif.org/ver10/schema:NearLimit, http://www.onvif.org/ver10/schema:FarLimit, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:AutoFocusModes, http://www.onvif.org/ver10/schema:DefaultSpeed, http://www.onvif.org/ver10/schema:NearLimit, http://www.onvif.org/ver10/schema:FarLimit, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations10, ref readerCount10);
            }
            // Assigns the trimmed mode list. If no mode elements were seen it stays null.
            o.AutoFocusModes = (Ion.Services.Web.OnVif.Common.AutoFocusMode[])ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.AutoFocusMode), true);
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads the focus extension. Every child element is captured as raw XML in Any.
        /// </summary>
        Ion.Services.Web.OnVif.Common.FocusOptions20Extension Read9_FocusOptions20Extension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)xsiType).Name == (object)id38_FocusOptions20Extension && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id6_Item)) {
            }
            else
                throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.FocusOptions20Extension o;
            o = new Ion.Services.Web.OnVif.Common.FocusOptions20Extension();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                // Extra attributes are reported and not stored.
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);    
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();

            int whileIterations11 = 0;
            int readerCount11 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    {
                        // Each child becomes an XmlElement, and the reader moves past its end tag.
                        a_0 = (System.Xml.XmlElement[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement)); a_0[ca_0++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else {
                    UnknownNode((object)o, @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations11, ref readerCount11);
            }
            // Trims the captured elements to the number read.
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Maps auto-focus mode text, accepting only the two exact constants. Other text throws.
        /// </summary>
        Ion.Services.Web.OnVif.Common.AutoFocusMode Read8_AutoFocusMode(string s) {
            switch (s) {
                case @"AUTO": return Ion.Services.Web.OnVif.Common.AutoFocusMode.AUTO;
                case @"MANUAL": return Ion.Services.Web.OnVif.Common.AutoFocusMode.MANUAL;
                default: throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.AutoFocusMode));
            }
        }
        
        /// <summary>
        /// Reads exposure options. There are two repeatable lists, Mode and Priority, and nine
        /// once-only ranges for exposure time, gain and iris limits and values.
        /// </summary>
        Ion.Services.Web.OnVif.Common.ExposureOptions20 Read7_ExposureOptions20(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)xsiType).Name == (object)id39_ExposureOptions20 && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id6_Item)) {
            }
            else
                throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.ExposureOptions20 o;
            o = new Ion.Services.Web.OnVif.Common.ExposureOptions20();
            // a_0 collects exposure modes and a_1 collects priorities. Each has its own count.
            Ion.Services.Web.OnVif.Common.ExposureMode[] a_0 = null;
            int ca_0 = 0;
            Ion.Services.Web.OnVif.Common.ExposurePriority[] a_1 = null;
            int ca_1 = 0;
            // Flags 2 to 10 guard the nine ranges. Indices 0 and 1 stay unused, because Mode and
            // Priority accumulate.
            bool[] paramsRead = new bool[11];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                // A self-closing Exposure element leaves both lists null and every range unset.
                o.Mode = (Ion.Services.Web.OnVif.Common.ExposureMode[])ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.ExposureMode), true);
                o.Priority = (Ion.Services.Web.OnVif.Common.ExposurePriority[])ShrinkArray(a_1, ca_1, typeof(Ion.Services.Web.OnVif.Common.ExposurePriority), true);    
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();

            int whileIterations12 = 0;
            int readerCount12 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // Each Mode element appends one exposure mode. Repeats are expected, and the
                    // values keep document order.
                    if (((object) Reader.LocalName == (object)id22_Mode && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        a_0 = (Ion.Services.Web.OnVif.Common.ExposureMode[])EnsureArrayIndex(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.ExposureMode)); a_0[ca_0++] = Read5_ExposureMode(Reader.ReadElementString());
                    }
                    else if (((object) Reader.LocalName == (object)id40_Priority && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        // Priority is collected the same way as Mode, through its own converter,
                        // which throws on text it does not know.
                        a_1 = (Ion.Services.Web.OnVif.Common.ExposurePriority[])EnsureArrayIndex(a_1, ca_1, typeof(Ion.Services.Web.OnVif.Common.ExposurePriority)); a_1[ca_1++] = Read6_ExposurePriority(Reader.ReadElementString());
                    }
                    else if (!paramsRead[2] && ((object) Reader.LocalName == (object)id41_MinExposureTime && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        // Each range below is read by the float-range reader into its own
                        // property. For example, <MinGain><Min>0</Min><Max>10</Max></MinGain> sets
                        // MinGain to 0 to 10.
                        o.MinExposureTime = Read3_FloatRange(false, false);
                        paramsRead[2] = true;
                    }
                    else if (!paramsRead[3] && ((object) Reader.LocalName == (object)id42_MaxExposureTime && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.MaxExposureTime = Read3_FloatRange(false, false);
                        paramsRead[3] = true;
                    }
                    else if (!paramsRead[4] && ((object) Reader.LocalName == (object)id43_MinGain && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.MinGain = Read3_FloatRange(false, false);
                        paramsRead[4] = true;
                    }
                    else if (!paramsRead[5] && ((object) Reader.LocalName == (object)id44_MaxGain && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.MaxGain = Read3_FloatRange(false, false);
                        paramsRead[5] = true;
                    }
                    else if (!paramsRead[6] && ((object) Reader.LocalName == (object)id45_MinIris && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.MinIris = Read3_FloatRange(false, false);
                        paramsRead[6] = true;
                    }
                    else if (!paramsRead[7] && ((object) Reader.LocalName == (object)id46_MaxIris && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.MaxIris = Read3_FloatRange(false, false);
                        paramsRead[7] = true;
                    }
                    else if (!paramsRead[8] && ((object) Reader.LocalName == (object)id47_ExposureTime && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.ExposureTime = Read3_FloatRange(false, false);
                        paramsRead[8] = true;
                    }
                    else if (!paramsRead[9] && ((object) Reader.LocalName == (object)id48_Gain && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.Gain = Read3_FloatRange(false, false);
                        paramsRead[9] = true;
                    }
                    else if (!paramsRead[10] && ((object) Reader.LocalName == (object)id49_Iris && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.Iris = Read3_FloatRange(false, false);
                        paramsRead[10] = true;
                    }
                    else {
                        // Reached for names outside the eleven known children and for a repeat of
                        // any range, which is reported while the first value is kept.
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Priority, http://www.onvif.org/ver10/schema:MinExposureTime, http://www.onvif.org/ver10/schema:MaxExposureTime, http://www.onvif.org/ver10/schema:MinGain, http://www.onvif.org/ver10/schema:MaxGain, http://www.onvif.org/ver10/schema:MinIris, http://www.onvif.org/ver10/schema:MaxIris, http://www.onvif.org/ver10/schema:ExposureTime, http://www.onvif.org/ver10/schema:Gain, http://www.onvif.org/ver10/schema:Iris");
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Priority, http://www.onvif.org/ver10/schema:MinExposureTime, http://www.onvif.org/ver10/schema:MaxExposureTime, http://www.onvif.org/ver10/schema:MinGain, http://www.onvif.org/ver10/schema:MaxGain, http://www.onvif.org/ver10/schema:MinIris, http://www.onvif.org/ver10/schema:MaxIris, http://www.onvif.org/ver10/schema:ExposureTime, http://www.onvif.org/ver10/schema:Gain, http://www.onvif.org/ver10/schema:Iris");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations12, ref readerCount12);
            }
            // Both lists are trimmed to their counts just before the end tag is consumed.
            o.Mode = (Ion.Services.Web.OnVif.Common.ExposureMode[])ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.ExposureMode), true);
            o.Priority = (Ion.Services.Web.OnVif.Common.ExposurePriority[])ShrinkArray(a_1, ca_1, typeof(Ion.Services.Web.OnVif.Common.ExposurePriority), true);
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Maps priority text with exact, case-sensitive matching on the two constants. "lownoise"
        /// throws.
        /// </summary>
        Ion.Services.Web.OnVif.Common.ExposurePriority Read6_ExposurePriority(string s) {
            switch (s) {
                case @"LowNoise": return Ion.Services.Web.OnVif.Common.ExposurePriority.LowNoise;
                case @"FrameRate": return Ion.Services.Web.OnVif.Common.ExposurePriority.FrameRate;
                default: throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.ExposurePriority));
            }
        }
        
        /// <summary>
        /// Maps exposure mode text. Only the two constants shown are accepted.
        /// </summary>
        Ion.Services.Web.OnVif.Common.ExposureMode Read5_ExposureMode(string s) {
            switch (s) {
                case @"AUTO": return Ion.Services.Web.OnVif.Common.ExposureMode.AUTO;
                case @"MANUAL": return Ion.Services.Web.OnVif.Common.ExposureMode.MANUAL;
                default: throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.ExposureMode));
            }
        }
        
        /// <summary>
        /// Reads backlight compensation options: a repeatable Mode list and one Level range. Extra
        /// attributes are reported and dropped.
        /// </summary>
        Ion.Services.Web.OnVif.Common.BacklightCompensationOptions20 Read4_BacklightCompensationOptions20(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)xsiType).Name == (object)id50_BacklightCompensationOptions20 && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id6_Item)) {
            }
            else
                throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.BacklightCompensationOptions20 o;
            o = new Ion.Services.Web.OnVif.Common.BacklightCompensationOptions20();
            // a_0 buffers the backlight modes until the trim into Mode at the end.
            Ion.Services.Web.OnVif.Common.BacklightCompensationMode[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                // An empty element leaves Mode null, because nothing was collected.
                o.Mode = (Ion.Services.Web.OnVif.Common.BacklightCompensationMode[])ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.BacklightCompensationMode), true);    
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();

            int whileIterations13 = 0;
            int readerCount13 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // Each Mode element appends one converted value. For example, OFF then ON
                    // gives a two-entry Mode array.
                    if (((object) Reader.LocalName == (object)id22_Mode && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        a_0 = (Ion.Services.Web.OnVif.Common.BacklightCompensationMode[])EnsureArrayIndex(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.BacklightCompensationMode)); a_0[ca_0++] = Read1_BacklightCompensationMode(Reader.ReadElementString());
                    }
                    else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id23_Level && (object) Reader.NamespaceURI == (object)id6_Item)) {
                        // Level is taken once. A second Level is reported as unknown.
                        o.Level = Read3_FloatRange(false, false);
                        paramsRead[1] = true;
                    }
                    else {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Level");
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Level");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations13, ref readerCount13);
            }
            // Trims the mode buffer so that Mode has exactly ca_0 entries.
            o.Mode = (Ion.Services.Web.OnVif.Common.BacklightCompensationMode[])ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.BacklightCompensationMode), true);
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Accepts only the two exact constants. Any other text, including lowercase forms, throws.
        /// </summary>
        Ion.Services.Web.OnVif.Common.BacklightCompensationMode Read1_BacklightCompensationMode(string s) {
            switch (s) {
                case @"OFF": return Ion.Services.Web.OnVif.Common.BacklightCompensationMode.OFF;
                case @"ON": return Ion.Services.Web.OnVif.Common.BacklightCompensationMode.ON;
                default: throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.BacklightCompensationMode));
            }
        }
        
        /// <summary>
        /// No per-type read callbacks are registered, so every type in the tree is read by the
        /// methods in this class.
        /// </summary>
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Adds each element name, type name and namespace to the reader's name table and keeps the
        /// returned instance. NameTable.Add returns the one shared instance for equal strings,
        /// which is what makes the reference comparisons in the read methods work. The order of the
        /// Add calls does not matter.
        /// </summary>
        protected override void InitIDs() {
            this.id5_ImagingOptions20 = Reader.NameTable.Add(@"ImagingOptions20");
            this.id3_Item = Reader.NameTable.Add(@"");
            this.id11_Exposure = Reader.NameTable.Add(@"Exposure");
            this.id38_FocusOptions20Extension = Reader.NameTable.Add(@"FocusOptions20Extension");
            this.id7_BacklightCompensation = Reader.NameTable.Add(@"BacklightCompensation");
            this.id18_ImagingOptions20Extension = Reader.NameTable.Add(@"ImagingOptions20Extension");
            this.id15_WideDynamicRange = Reader.NameTable.Add(@"WideDynamicRange");
            this.id16_WhiteBalance = Reader.NameTable.Add(@"WhiteBalance");
            this.id48_Gain = Reader.NameTable.Add(@"Gain");
            this.id33_FocusOptions20 = Reader.NameTable.Add(@"FocusOptions20");
            this.id30_YbGain = Reader.NameTable.Add(@"YbGain");
            this.id42_MaxExposureTime = Reader.NameTable.Add(@"MaxExposureTime");
            this.id9_ColorSaturation = Reader.NameTable.Add(@"ColorSaturation");
            this.id17_Extension = Reader.NameTable.Add(@"Extension");
            this.id29_YrGain = Reader.NameTable.Add(@"YrGain");
            this.id22_Mode = Reader.NameTable.Add(@"Mode");
            this.id39_ExposureOptions20 = Reader.NameTable.Add(@"ExposureOptions20");
            this.id23_Level = Reader.NameTable.Add(@"Level");
            this.id32_WideDynamicRangeOptions20 = Reader.NameTable.Add(@"WideDynamicRangeOptions20");
            this.id1_GetOptionsResponse = Reader.NameTable.Add(@"GetOptionsResponse");
            this.id8_Brightness = Reader.NameTable.Add(@"Brightness");
            this.id20_ImagingOptions20Extension2 = Reader.NameTable.Add(@"ImagingOptions20Extension2");
            this.id41_MinExposureTime = Reader.NameTable.Add(@"MinExposureTime");
            // id24_Item holds the type name of the image stabilization extension and is used only
            // in that reader's xsi:type check.
            this.id24_Item = Reader.NameTable.Add(@"ImageStabilizationOptionsExtension");
            this.id19_ImageStabilization = Reader.NameTable.Add(@"ImageStabilization");
            this.id10_Contrast = Reader.NameTable.Add(@"Contrast");
            this.id43_MinGain = Reader.NameTable.Add(@"MinGain");
            this.id44_MaxGain = Reader.NameTable.Add(@"MaxGain");
            this.id31_WhiteBalanceOptions20Extension = Reader.NameTable.Add(@"WhiteBalanceOptions20Extension");
            this.id40_Priority = Reader.NameTable.Add(@"Priority");
            this.id13_IrCutFilterModes = Reader.NameTable.Add(@"IrCutFilterModes");
            this.id35_DefaultSpeed = Reader.NameTable.Add(@"DefaultSpeed");
            this.id34_AutoFocusModes = Reader.NameTable.Add(@"AutoFocusModes");
            this.id14_Sharpness = Reader.NameTable.Add(@"Sharpness");
            this.id46_MaxIris = Reader.NameTable.Add(@"MaxIris");
            this.id50_BacklightCompensationOptions20 = Reader.NameTable.Add(@"BacklightCompensationOptions20");
            this.id28_WhiteBalanceOptions20 = Reader.NameTable.Add(@"WhiteBalanceOptions20");
            this.id49_Iris = Reader.NameTable.Add(@"Iris");
            this.id27_Max = Reader.NameTable.Add(@"Max");
            // id6_Item holds the schema namespace. Every element below ImagingOptions, and every
            // nested type check, compares against it.
            this.id6_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            this.id37_FarLimit = Reader.NameTable.Add(@"FarLimit");
            this.id45_MinIris = Reader.NameTable.Add(@"MinIris");
            this.id21_ImageStabilizationOptions = Reader.NameTable.Add(@"ImageStabilizationOptions");
            this.id25_FloatRange = Reader.NameTable.Add(@"FloatRange");
            this.id4_ImagingOptions = Reader.NameTable.Add(@"ImagingOptions");
            this.id47_ExposureTime = Reader.NameTable.Add(@"ExposureTime");
            this.id36_NearLimit = Reader.NameTable.Add(@"NearLimit");
            this.id26_Min = Reader.NameTable.Add(@"Min");
            // id2_Item holds the imaging WSDL namespace. Only the root element, the ImagingOptions
            // child and the wrapper's type check use it.
            this.id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver20/imaging/wsdl");
            this.id12_Focus = Reader.NameTable.Add(@"Focus");
        }
        /// <summary>
        /// Each id field holds the name-table instance of one name or namespace. Until InitIDs sets
        /// them they are null, and then no element comparison in this class can match.
        /// </summary>
        private string id5_ImagingOptions20;
        
        private string id3_Item;
        
        private string id11_Exposure;
        
        private string id38_FocusOptions20Extension;
        
        private string id7_BacklightCompensation;
        
        private string id18_ImagingOptions20Extension;
        
        private string id15_WideDynamicRange;
        
        private string id16_WhiteBalance;
        
        private string id48_Gain;
        
        private string id33_FocusOptions20;
        
        private string id30_YbGain;
        
        private string id42_MaxExposureTime;
        
        private string id9_ColorSaturation;
        
        private string id17_Extension;
        
        private string id29_YrGain;
        
        private string id22_Mode;
        
        private string id39_ExposureOptions20;
        
        private string id23_Level;
        
        private string id32_WideDynamicRangeOptions20;
        
        private string id1_GetOptionsResponse;
        
        private string id8_Brightness;
        
        private string id20_ImagingOptions20Extension2;
        
        private string id41_MinExposureTime;
        
        private string id24_Item;
        
        private string id19_ImageStabilization;
        
        private string id10_Contrast;
        
        private string id43_MinGain;
        
        private string id44_MaxGain;
        
        private string id31_WhiteBalanceOptions20Extension;
        
        private string id40_Priority;
        
        private string id13_IrCutFilterModes;
        
        private string id35_DefaultSpeed;
        
        private string id34_AutoFocusModes;
        
        private string id14_Sharpness;
        
        private string id46_MaxIris;
        
        private string id50_BacklightCompensationOptions20;
        
        private string id28_WhiteBalanceOptions20;
        
        private string id49_Iris;
        
        private string id27_Max;
        
        private string id6_Item;
        
        private string id37_FarLimit;
        
        private string id45_MinIris;
        
        private string id21_ImageStabilizationOptions;
        
        private string id25_FloatRange;
        
        private string id4_ImagingOptions;
        
        private string id47_ExposureTime;
        
        private string id36_NearLimit;
        
        private string id26_Min;
        
        private string id2_Item;
        
        private string id12_Focus;
    }
}
