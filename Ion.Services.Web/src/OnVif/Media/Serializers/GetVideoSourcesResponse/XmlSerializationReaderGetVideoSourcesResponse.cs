/*
 * Turns a GetVideoSourcesResponse XML message into a GetVideoSourcesResponse object that holds its
 * VideoSource entries and their nested imaging settings. Read83_GetVideoSourcesResponse is the
 * entry point. It checks the root element and hands off to a tree of private element readers, each
 * of which consumes one element from the shared Reader and returns the object built from it. Names
 * are matched by reference against strings that InitIDs places in the reader's NameTable, so
 * InitIDs must run on the same reader before any read. Unrecognised content is either kept as raw
 * nodes in Any or AnyAttr arrays, or passed to the base class's unknown-node handling;
 * unrecognised enumeration text throws.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetVideoSourcesResponse {
    
    
    /// <summary>
    /// Holds one string field per XML name or namespace the readers compare against, one private
    /// method per element type in the message, and one per enumeration. The element readers share a
    /// shape: optional xsi:nil and xsi:type handling, a pass over the attributes, an early return
    /// for a self-closing element, then a loop over child nodes that dispatches on name and
    /// namespace until the matching end tag. They all read from and advance the single Reader held
    /// by the base class.
    /// </summary>
    public class XmlSerializationReaderGetVideoSourcesResponse : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Each idNN field holds the NameTable instance of one element, attribute or type name, or
        /// of a namespace URI, set by InitIDs. The readers compare these to Reader.LocalName and
        /// Reader.NamespaceURI through object casts, so by reference. That is correct only because
        /// both sides come from the same NameTable. A field that was never set stays null, never
        /// matches, and its element would fall into unknown-node handling.
        /// </summary>
        private string id27_ImagingSettingsExtension202;
        
        private string id38_DefaultSpeed;
        
        private string id41_FocusConfiguration20Extension;
        
        private string id26_ImageStabilization;
        
        /// <summary>
        /// Namespace that the VideoSource token attribute and the four Rectangle attributes must
        /// carry to be matched, and the xsi:type name that Read82_GetVideoSourcesResponse accepts
        /// when type checking is on.
        /// </summary>
        private string id3_Item;
        
        private string id19_Exposure;
        
        private string id57_right;
        
        private string id9_Resolution;
        
        private string id7_token;
        
        private string id64_Width;
        
        private string id23_WideDynamicRange;
        
        private string id24_WhiteBalance;
        
        private string id52_Gain;
        
        private string id51_ExposureTime;
        
        private string id46_MaxExposureTime;
        
        private string id34_WhiteBalance20Extension;
        
        private string id13_VideoSourceExtension2;
        
        private string id17_ColorSaturation;
        
        /// <summary>
        /// Extension is matched by many readers, and each maps it to a different type. The same
        /// element name yields a VideoSourceExtension under VideoSource, a VideoSourceExtension2
        /// under VideoSourceExtension, and an ImagingSettingsExtension202 under
        /// ImagingSettingsExtension20.
        /// </summary>
        private string id11_Extension;
        
        private string id4_VideoSources;
        
        private string id60_ImagingSettings;
        
        /// <summary>
        /// Mode is matched by the readers for image stabilization, white balance, wide dynamic
        /// range, exposure and backlight compensation. Each reader parses the text with its own
        /// enumeration reader. Sharing one atom works because what Mode means depends on which
        /// reader is running when it is seen.
        /// </summary>
        private string id28_Mode;
        
        private string id25_ImagingSettingsExtension20;
        
        private string id31_WhiteBalance20;
        
        private string id39_NearLimit;
        
        private string id21_IrCutFilter;
        
        /// <summary>
        /// Local name the root element must have for Read83_GetVideoSourcesResponse to accept it; a
        /// root with any other name throws.
        /// </summary>
        private string id1_GetVideoSourcesResponse;
        
        private string id29_Level;
        
        private string id30_ImageStabilizationExtension;
        
        private string id16_Brightness;
        
        private string id33_CbGain;
        
        private string id55_bottom;
        
        private string id44_Window;
        
        private string id42_Exposure20;
        
        private string id8_Framerate;
        
        private string id62_FocusConfiguration;
        
        private string id18_Contrast;
        
        private string id47_MinGain;
        
        private string id32_CrGain;
        
        private string id36_FocusConfiguration20;
        
        private string id50_MaxIris;
        
        private string id22_Sharpness;
        
        private string id15_BacklightCompensation;
        
        private string id61_ImagingSettingsExtension;
        
        private string id65_Height;
        
        private string id63_VideoResolution;
        
        private string id53_Iris;
        
        private string id14_ImagingSettings20;
        
        private string id37_AutoFocusMode;
        
        private string id58_left;
        
        private string id5_VideoSource;
        
        /// <summary>
        /// Holds the schema namespace URI assigned in InitIDs. Every child element matched below
        /// VideoSources, and every xsi:type checked by the nested readers, must be in this
        /// namespace to match.
        /// </summary>
        private string id6_Item;
        
        private string id54_Rectangle;
        
        private string id40_FarLimit;
        
        private string id35_WideDynamicRange20;
        
        private string id48_MaxGain;
        
        /// <summary>
        /// Holds the media WSDL namespace URI. Only the root element and its VideoSources children
        /// are matched against it, so a VideoSources element written in the schema namespace would
        /// not be recognised.
        /// </summary>
        private string id2_Item;
        
        private string id12_VideoSourceExtension;
        
        private string id56_top;
        
        private string id59_BacklightCompensation20;
        
        private string id45_MinExposureTime;
        
        private string id49_MinIris;
        
        private string id10_Imaging;
        
        private string id43_Priority;
        
        private string id20_Focus;
        
        /// <summary>
        /// Entry point. It positions on the first content node and, if that is an element named
        /// id1_GetVideoSourcesResponse in namespace id2_Item, returns the parsed response typed as
        /// object; callers cast it. A root element with another name or namespace throws the base
        /// class's unknown-node exception. A non-element, such as a reader already at end of input,
        /// is passed to UnknownNode, and the method returns null.
        /// </summary>
        public object Read83_GetVideoSourcesResponse() {
            object o = null;
            // MoveToContent skips whitespace, comments, processing instructions and the XML
            // declaration, so a leading prolog is not mistaken for the root.
            this.Reader.MoveToContent();
            if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // LocalName and NamespaceURI come back atomized from the reader's NameTable, the
                // same table InitIDs filled, so equal names are the same string instance and a
                // reference comparison is enough. A root named GetVideoSourcesResponse but
                // declared in the schema namespace fails the namespace half and throws below.
                if (((object)(this.Reader.LocalName) == (object)(this.id1_GetVideoSourcesResponse) 
                            && (object)(this.Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    // Both flags are false, so the root is never treated as nil and its xsi:type
                    // is not inspected.
                    o = this.Read82_GetVideoSourcesResponse(false, false);
                }
                else {
                    // A wrong root element is fatal here rather than skipped, because nothing
                    // useful could be returned for it.
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                // Non-element content at the top is reported with the expected qualified name as
                // the diagnostic text. o stays null, so the caller gets null instead of an
                // exception.
                this.UnknownNode(null, "http://www.onvif.org/ver10/media/wsdl:GetVideoSourcesResponse");
            }
            return o;
        }
        
        /// <summary>
        /// Builds the response. Attributes other than namespace declarations are reported as
        /// unknown, then each VideoSources child element becomes one VideoSource, appended in
        /// document order. The returned object has VideoSources null when there were no such
        /// children, because the buffer is never allocated in that case.
        /// </summary>
        private Ion.Services.Web.OnVif.Media.GetVideoSourcesResponse Read82_GetVideoSourcesResponse(bool isNullable, bool checkType) {
            // GetXsiType is consulted only when checkType is true. Every reader call in this class
            // passes false for both flags, so the nil and type branches here and in the other
            // element readers do not run on these paths.
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            // With type checking on, an xsi:type whose name or namespace differs from the expected
            // atoms throws instead of building the wrong type; a missing xsi:type is accepted.
            if ((checkType && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id3_Item) 
                            || (object)(xsiType.Namespace) != (object)(this.id2_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            // A nil element yields null only after the type check, so a nil element with a wrong
            // xsi:type still throws.
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Media.GetVideoSourcesResponse o = new Ion.Services.Web.OnVif.Media.GetVideoSourcesResponse();
            // a_0 is a growable buffer and ca_0 the number of slots filled; the buffer can be
            // longer than ca_0 until ShrinkArray trims it at the end.
            Ion.Services.Web.OnVif.Common.VideoSource[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            // Walks every attribute. xmlns declarations can appear on any element and are skipped;
            // anything else goes to UnknownNode, which reports it without failing the read.
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            // Moves back from the last attribute to the element node. IsEmptyElement and
            // ReadStartElement only give the right answer when the reader sits on the element
            // itself.
            this.Reader.MoveToElement();
            // A self-closing element has no separate end tag, while the loop and ReadEndElement
            // below expect one. Skip consumes the whole element and the method returns early.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                // ShrinkArray with a null buffer and the nullable flag set gives null, so an empty
                // response ends with VideoSources null rather than an empty array.
                o.VideoSources = ((Ion.Services.Web.OnVif.Common.VideoSource[])(this.ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.VideoSource), true)));
                return o;
            }
            // Consumes the start tag so that the reader is on the first child node.
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            // whileIterations0 and readerCount0 are bookkeeping for CheckReaderCount at the bottom
            // of the loop, which lets the base class notice iterations that stop consuming
            // anything from the reader.
            int whileIterations0 = 0;
            int readerCount0 = this.ReaderCount;
            // Stops at this element's own end tag or at end of input (NodeType None). Nested end
            // tags never reach this test, because each child reader consumes through its own end
            // tag.
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Only a VideoSources element in the WSDL namespace is collected. There is no
                    // paramsRead guard on it, so any number of them may appear.
                    if (((object)(this.Reader.LocalName) == (object)(this.id4_VideoSources) 
                                && (object)(this.Reader.NamespaceURI) == (object)(this.id2_Item))) {
                        // EnsureArrayIndex returns the same buffer while ca_0 is below its length,
                        // and a larger copy with the old contents when it is not, so the store
                        // that follows stays in range.
                        a_0 = ((Ion.Services.Web.OnVif.Common.VideoSource[])(this.EnsureArrayIndex(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.VideoSource))));
                        // ca_0 is incremented after the store, so three VideoSources children
                        // leave ca_0 at 3 with slots 0 to 2 filled, in document order.
                        a_0[ca_0++] = this.Read81_VideoSource(false, false);
                    }
                    else {
                        // Elements with other names, or VideoSources in another namespace, are
                        // reported with the expected name as diagnostic text and consumed, and the
                        // loop continues with the next sibling.
                        this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/media/wsdl:VideoSources");
                    }
                }
                else {
                    // Text or CDATA between children also goes to UnknownNode, which consumes it
                    // so the loop can advance.
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/media/wsdl:VideoSources");
                }
                // Skips whitespace and comments so that the loop test sees the next element or the
                // end tag.
                this.Reader.MoveToContent();
                // Must stay at the end of the body, after the node has been consumed, so the check
                // compares read counts across a full iteration.
                this.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Trims the buffer to exactly ca_0 entries; a larger buffer holding 3 VideoSource
            // objects becomes an array of length 3.
            o.VideoSources = ((Ion.Services.Web.OnVif.Common.VideoSource[])(this.ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.VideoSource), true)));
            // Consumes the closing tag so the caller's reader is positioned after this element.
            // Without it, a parent loop would take this end tag as its own and stop early.
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads one VideoSource: the token attribute, any other non-namespace attributes kept as
        /// XmlAttribute nodes in AnyAttr, and the Framerate, Resolution, Imaging and Extension
        /// children. Each named child is accepted at most once; a repeat falls to UnknownNode, so
        /// the first occurrence wins. Child order is not enforced, so Imaging before Framerate is
        /// read the same way.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.VideoSource Read81_VideoSource(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id5_VideoSource) 
                            || (object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.VideoSource o = new Ion.Services.Web.OnVif.Common.VideoSource();
            System.Xml.XmlAttribute[] a_3_0 = null;
            int ca_3_0 = 0;
            // Flags record which attribute or child has already been taken: index 0 token, 1
            // Framerate, 2 Resolution, 3 Imaging, 4 Extension.
            bool[] paramsRead = new bool[6];
            while (this.Reader.MoveToNextAttribute()) {
                // token is matched only once and only in namespace id3_Item. A token attribute in
                // another namespace falls to the else branch and is captured into AnyAttr instead.
                if (((paramsRead[0] == false) 
                            && ((object)(this.Reader.LocalName) == (object)(this.id7_token) 
                            && (object)(this.Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                    // The attribute text is stored as read, with no conversion, so token keeps
                    // whatever characters the message sent.
                    o.token = this.Reader.Value;
                    paramsRead[0] = true;
                }
                else {
                    // Namespace declarations are skipped. Every other attribute is kept, not
                    // reported, unlike the root element, where such attributes go to UnknownNode.
                    if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                        // Document.ReadNode builds an XmlAttribute, owned by the base class's
                        // Document, from the attribute the reader is on, so the stored node keeps
                        // its name, namespace and value.
                        System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                        // Each captured attribute goes through the base class's WSDL arrayType
                        // handling before it is stored.
                        this.ParseWsdlArrayType(attr);
                        // The same grow-then-store pattern as the VideoSources buffer: a_3_0 grows
                        // on demand and ca_3_0 counts the stored attributes.
                        a_3_0 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_3_0, ca_3_0, typeof(System.Xml.XmlAttribute))));
                        a_3_0[ca_3_0++] = attr;
                    }
                }
            }
            // AnyAttr is set before the empty-element check, because a self-closing VideoSource
            // can still carry extra attributes. The later assignments rebuild an array with the
            // same contents, since nothing is added to a_3_0 after the attribute loop. With no
            // extra attributes, AnyAttr is null.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_3_0, ca_3_0, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_3_0, ca_3_0, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // If Framerate is absent, o.Framerate keeps the value it had when constructed.
                    // This reader sets no flag to tell an absent Framerate from a sent zero.
                    if (((paramsRead[1] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id8_Framerate) 
                                && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // ReadElementString reads text-only content and leaves the reader after
                        // the end tag. Framerate text 25 gives 25f. A self-closing Framerate
                        // yields an empty string, which XmlConvert.ToSingle rejects with a
                        // FormatException. Child elements inside Framerate make ReadElementString
                        // throw.
                        o.Framerate = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else {
                        if (((paramsRead[2] == false) 
                                    && ((object)(this.Reader.LocalName) == (object)(this.id9_Resolution) 
                                    && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                            // Resolution is read by its own reader, which consumes through its end
                            // tag, so control comes back here positioned on the next sibling.
                            o.Resolution = this.Read48_VideoResolution(false, false);
                            paramsRead[2] = true;
                        }
                        else {
                            if (((paramsRead[3] == false) 
                                        && ((object)(this.Reader.LocalName) == (object)(this.id10_Imaging) 
                                        && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                // The Imaging child of VideoSource is read as the version-1
                                // ImagingSettings. The Imaging child inside VideoSourceExtension
                                // is read as ImagingSettings20 instead.
                                o.Imaging = this.Read65_ImagingSettings(false, false);
                                paramsRead[3] = true;
                            }
                            else {
                                if (((paramsRead[4] == false) 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id11_Extension) 
                                            && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                    // Extension recurses into VideoSourceExtension, which can hold
                                    // a newer Imaging block and a further Extension.
                                    o.Extension = this.Read80_VideoSourceExtension(false, false);
                                    paramsRead[4] = true;
                                }
                                else {
                                    // Anything unmatched, including a second Framerate,
                                    // Resolution, Imaging or Extension, is reported with the list
                                    // of expected names and consumed. Unlike the extension
                                    // readers, VideoSource keeps no unknown elements.
                                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Framerate, http://www.onvif.org/ver10/schema:Resolution, h" +
                                            "ttp://www.onvif.org/ver10/schema:Imaging, http://www.onvif.org/ver10/schema:Extensi" +
                                            "on");
                                }
                            }
                        }
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Framerate, http://www.onvif.org/ver10/schema:Resolution, h" +
                            "ttp://www.onvif.org/ver10/schema:Imaging, http://www.onvif.org/ver10/schema:Extensi" +
                            "on");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_3_0, ca_3_0, typeof(System.Xml.XmlAttribute), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a VideoSourceExtension: an optional ImagingSettings20 under the Imaging name, an
        /// optional VideoSourceExtension2 under Extension, and every other child element kept as an
        /// XmlElement in Any. Attributes other than namespace declarations are reported, not kept.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.VideoSourceExtension Read80_VideoSourceExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id12_VideoSourceExtension) 
                            || (object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.VideoSourceExtension o = new Ion.Services.Web.OnVif.Common.VideoSourceExtension();
            System.Xml.XmlElement[] a_2_0 = null;
            int ca_2_0 = 0;
            // Slots 1 and 2 track Imaging and Extension. A repeated Imaging is not rejected but
            // lands in Any as raw XML.
            bool[] paramsRead = new bool[3];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2_0, ca_2_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Imaging is matched only in the schema namespace; an Imaging element in
                    // another namespace goes to Any below.
                    if (((paramsRead[1] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id10_Imaging) 
                                && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        o.Imaging = this.Read78_ImagingSettings20(false, false);
                        paramsRead[1] = true;
                    }
                    else {
                        if (((paramsRead[2] == false) 
                                    && ((object)(this.Reader.LocalName) == (object)(this.id11_Extension) 
                                    && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                            o.Extension = this.Read79_VideoSourceExtension2(false, false);
                            paramsRead[2] = true;
                        }
                        else {
                            // Any unmatched element, whatever its name or namespace, is copied
                            // whole by ReadXmlNode into the Any buffer, so extra data survives
                            // deserialization instead of being dropped.
                            a_2_0 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_2_0, ca_2_0, typeof(System.Xml.XmlElement))));
                            a_2_0[ca_2_0++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                        }
                    }
                }
                else {
                    // Only non-element nodes such as stray text reach UnknownNode here, since
                    // every element is either matched or collected.
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Imaging, http://www.onvif.org/ver10/schema:Extension");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            // Any is null when no unmatched elements appeared, following the same nullable
            // ShrinkArray rule as the other buffers.
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2_0, ca_2_0, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a VideoSourceExtension2, which has no named members. Every child element is kept
        /// as raw XML in Any, and every non-namespace attribute is reported as unknown. A
        /// self-closing element gives an object with Any null.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.VideoSourceExtension2 Read79_VideoSourceExtension2(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id13_VideoSourceExtension2) 
                            || (object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.VideoSourceExtension2 o = new Ion.Services.Web.OnVif.Common.VideoSourceExtension2();
            System.Xml.XmlElement[] a_2_0 = null;
            int ca_2_0 = 0;
            bool[] paramsRead = new bool[1];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2_0, ca_2_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // There is no name test at all: every element, whatever its name or namespace,
                    // is appended, so no child element is dropped.
                    a_2_0 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_2_0, ca_2_0, typeof(System.Xml.XmlElement))));
                    a_2_0[ca_2_0++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    // The empty expected-names string means no particular element is expected
                    // here; text content is reported and consumed.
                    this.UnknownNode(((object)(o)), "");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2_0, ca_2_0, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads ImagingSettings20, the imaging block found under VideoSourceExtension.
        /// Non-namespace attributes are kept in AnyAttr. The eleven recognised children are matched
        /// in any order, each at most once, and anything else is reported. Scalar children set a
        /// matching Specified flag so callers can tell a sent 0 from an absent value. Complex
        /// children go to the version-2 readers for backlight compensation, exposure, focus, wide
        /// dynamic range and white balance, and to the extension reader.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ImagingSettings20 Read78_ImagingSettings20(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id14_ImagingSettings20) 
                            || (object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.ImagingSettings20 o = new Ion.Services.Web.OnVif.Common.ImagingSettings20();
            System.Xml.XmlAttribute[] a_11_0 = null;
            int ca_11_0 = 0;
            // Flags 0 to 10 cover the eleven children in the order they are tested below.
            bool[] paramsRead = new bool[12];
            // This reader matches no attribute by name, so every non-namespace attribute is
            // captured into AnyAttr.
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_11_0 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_11_0, ca_11_0, typeof(System.Xml.XmlAttribute))));
                    a_11_0[ca_11_0++] = attr;
                }
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_11_0, ca_11_0, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_11_0, ca_11_0, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations4 = 0;
            int readerCount4 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id15_BacklightCompensation) 
                                && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // Version-2 backlight compensation: its Level gets a LevelSpecified flag,
                        // unlike the version-1 reader used by ImagingSettings.
                        o.BacklightCompensation = this.Read66_BacklightCompensation20(false, false);
                        paramsRead[0] = true;
                    }
                    else {
                        if (((paramsRead[1] == false) 
                                    && ((object)(this.Reader.LocalName) == (object)(this.id16_Brightness) 
                                    && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                            // BrightnessSpecified is set before the text is parsed. If ToSingle
                            // throws, the exception ends the whole read and the partly built
                            // object is never returned. ColorSaturation, Contrast and Sharpness
                            // follow the same order.
                            o.BrightnessSpecified = true;
                            o.Brightness = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else {
                            if (((paramsRead[2] == false) 
                                        && ((object)(this.Reader.LocalName) == (object)(this.id17_ColorSaturation) 
                                        && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                o.ColorSaturationSpecified = true;
                                o.ColorSaturation = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                                paramsRead[2] = true;
                            }
                            else {
                                if (((paramsRead[3] == false) 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id18_Contrast) 
                                            && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                    o.ContrastSpecified = true;
                                    o.Contrast = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                                    paramsRead[3] = true;
                                }
                                else {
                                    if (((paramsRead[4] == false) 
                                                && ((object)(this.Reader.LocalName) == (object)(this.id19_Exposure) 
                                                && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                        o.Exposure = this.Read67_Exposure20(false, false);
                                        paramsRead[4] = true;
                                    }
                                    else {
                                        if (((paramsRead[5] == false) 
                                                    && ((object)(this.Reader.LocalName) == (object)(this.id20_Focus) 
                                                    && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                            o.Focus = this.Read69_FocusConfiguration20(false, false);
                                            paramsRead[5] = true;
                                        }
                                        else {
                                            if (((paramsRead[6] == false) 
                                                        && ((object)(this.Reader.LocalName) == (object)(this.id21_IrCutFilter) 
                                                        && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                                o.IrCutFilterSpecified = true;
                                                // IrCutFilter text goes through
                                                // Read59_IrCutFilterMode, which accepts only ON, OFF
                                                // and AUTO exactly as written, so the text Auto
                                                // throws.
                                                o.IrCutFilter = this.Read59_IrCutFilterMode(this.Reader.ReadElementString());
                                                paramsRead[6] = true;
                                            }
                                            else {
                                                if (((paramsRead[7] == false) 
                                                            && ((object)(this.Reader.LocalName) == (object)(this.id22_Sharpness) 
                                                            && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                                    o.SharpnessSpecified = true;
                                                    o.Sharpness = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                                                    paramsRead[7] = true;
                                                }
                                                else {
                                                    if (((paramsRead[8] == false) 
                                                                && ((object)(this.Reader.LocalName) == (object)(this.id23_WideDynamicRange) 
                                                                && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                                        // Wide dynamic range and white balance use the
                                                        // version-2 readers here, which set LevelSpecified,
                                                        // CrGainSpecified and CbGainSpecified.
                                                        o.WideDynamicRange = this.Read70_WideDynamicRange20(false, false);
                                                        paramsRead[8] = true;
                                                    }
                                                    else {
                                                        if (((paramsRead[9] == false) 
                                                                    && ((object)(this.Reader.LocalName) == (object)(this.id24_WhiteBalance) 
                                                                    && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                                            o.WhiteBalance = this.Read72_WhiteBalance20(false, false);
                                                            paramsRead[9] = true;
                                                        }
                                                        else {
                                                            if (((paramsRead[10] == false) 
                                                                        && ((object)(this.Reader.LocalName) == (object)(this.id11_Extension) 
                                                                        && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                                                // Extension maps to ImagingSettingsExtension20,
                                                                // which can carry image stabilization.
                                                                o.Extension = this.Read77_ImagingSettingsExtension20(false, false);
                                                                paramsRead[10] = true;
                                                            }
                                                            else {
                                                                // Any other element, or a repeat of one already
                                                                // read, is reported with the full expected list and
                                                                // consumed, not kept.
                                                                this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:BacklightCompensation, http://www.onvif.o" +
                                                                        "rg/ver10/schema:Brightness, http://www.onvif.org/ver10/schema:ColorSaturation, h" +
                                                                        "ttp://www.onvif.org/ver10/schema:Contrast, http://www.onvif.org/ver10/schema:Expo" +
                                                                        "sure, http://www.onvif.org/ver10/schema:Focus, http://www.onvif.org/ver10/schema:" +
                                                                        "IrCutFilter, http://www.onvif.org/ver10/schema:Sharpness, http://www.onvif.org/ve" +
                                                                        "r10/schema:WideDynamicRange, http://www.onvif.org/ver10/schema:WhiteBalance, http" +
                                                                        "://www.onvif.org/ver10/schema:Extension");
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:BacklightCompensation, http://www.onvif.org/ver10/schema:Brightness, http" +
                            "://www.onvif.org/ver10/schema:ColorSaturation, http://www.onvif.org/ver10/schema:Con" +
                            "trast, http://www.onvif.org/ver10/schema:Exposure, http://www.onvif.org/ver10/schema:F" +
                            "ocus, http://www.onvif.org/ver10/schema:IrCutFilter, http://www.onvif.org/ver10/schema" +
                            ":Sharpness, http://www.onvif.org/ver10/schema:WideDynamicRange, http://www.onvif.org/ver" +
                            "10/schema:WhiteBalance, http://www.onvif.org/ver10/schema:Extension");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_11_0, ca_11_0, typeof(System.Xml.XmlAttribute), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads ImagingSettingsExtension20: an optional ImageStabilization, an optional
        /// ImagingSettingsExtension202 under the Extension name, and all other child elements as
        /// raw XML in Any. Attributes other than namespace declarations are reported, not kept.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ImagingSettingsExtension20 Read77_ImagingSettingsExtension20(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id25_ImagingSettingsExtension20) 
                            || (object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.ImagingSettingsExtension20 o = new Ion.Services.Web.OnVif.Common.ImagingSettingsExtension20();
            System.Xml.XmlElement[] a_2_0 = null;
            int ca_2_0 = 0;
            bool[] paramsRead = new bool[3];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2_0, ca_2_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations5 = 0;
            int readerCount5 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Slot 1 guards ImageStabilization and slot 2 guards Extension; slot 0 is not
                    // consulted by this reader.
                    if (((paramsRead[1] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id26_ImageStabilization) 
                                && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        o.ImageStabilization = this.Read75_ImageStabilization(false, false);
                        paramsRead[1] = true;
                    }
                    else {
                        if (((paramsRead[2] == false) 
                                    && ((object)(this.Reader.LocalName) == (object)(this.id11_Extension) 
                                    && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                            o.Extension = this.Read76_ImagingSettingsExtension202(false, false);
                            paramsRead[2] = true;
                        }
                        else {
                            // A second ImageStabilization or Extension is not reported but
                            // captured here like any other unknown element.
                            a_2_0 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_2_0, ca_2_0, typeof(System.Xml.XmlElement))));
                            a_2_0[ca_2_0++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                        }
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:ImageStabilization, http://www.onvif.org/ver10/schema:" +
                            "Extension");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations5, ref readerCount5);
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2_0, ca_2_0, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads ImagingSettingsExtension202, whose content is open: every child element goes to
        /// Any, no element is matched by name, and unexpected attributes are reported.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ImagingSettingsExtension202 Read76_ImagingSettingsExtension202(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id27_ImagingSettingsExtension202) 
                            || (object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.ImagingSettingsExtension202 o = new Ion.Services.Web.OnVif.Common.ImagingSettingsExtension202();
            System.Xml.XmlElement[] a_2_0 = null;
            int ca_2_0 = 0;
            bool[] paramsRead = new bool[1];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2_0, ca_2_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations6 = 0;
            int readerCount6 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_2_0 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_2_0, ca_2_0, typeof(System.Xml.XmlElement))));
                    a_2_0[ca_2_0++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    this.UnknownNode(((object)(o)), "");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations6, ref readerCount6);
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2_0, ca_2_0, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads ImageStabilization: extra attributes into AnyAttr, then Mode, Level and Extension
        /// children in any order, each accepted once. Unknown children are reported, not kept.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ImageStabilization Read75_ImageStabilization(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id26_ImageStabilization) 
                            || (object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.ImageStabilization o = new Ion.Services.Web.OnVif.Common.ImageStabilization();
            System.Xml.XmlAttribute[] a_3_0 = null;
            int ca_3_0 = 0;
            bool[] paramsRead = new bool[4];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_3_0 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_3_0, ca_3_0, typeof(System.Xml.XmlAttribute))));
                    a_3_0[ca_3_0++] = attr;
                }
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_3_0, ca_3_0, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_3_0, ca_3_0, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations7 = 0;
            int readerCount7 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id28_Mode) 
                                && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // Mode is parsed with Read73_ImageStabilizationMode, and no Specified flag
                        // is set, so a missing Mode leaves the property at the value it had when
                        // constructed.
                        o.Mode = this.Read73_ImageStabilizationMode(this.Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else {
                        if (((paramsRead[1] == false) 
                                    && ((object)(this.Reader.LocalName) == (object)(this.id29_Level) 
                                    && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                            // Level text 0 gives Level 0 with LevelSpecified true, while an absent
                            // Level leaves LevelSpecified untouched by this reader.
                            o.LevelSpecified = true;
                            o.Level = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else {
                            if (((paramsRead[2] == false) 
                                        && ((object)(this.Reader.LocalName) == (object)(this.id11_Extension) 
                                        && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                o.Extension = this.Read74_ImageStabilizationExtension(false, false);
                                paramsRead[2] = true;
                            }
                            else {
                                this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Level, h" +
                                        "ttp://www.onvif.org/ver10/schema:Extension");
                            }
                        }
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Level, h" +
                            "ttp://www.onvif.org/ver10/schema:Extension");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations7, ref readerCount7);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_3_0, ca_3_0, typeof(System.Xml.XmlAttribute), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads ImageStabilizationExtension as an open container: all child elements are kept in
        /// Any, and attributes other than namespace declarations are reported.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ImageStabilizationExtension Read74_ImageStabilizationExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id30_ImageStabilizationExtension) 
                            || (object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.ImageStabilizationExtension o = new Ion.Services.Web.OnVif.Common.ImageStabilizationExtension();
            System.Xml.XmlElement[] a_2_0 = null;
            int ca_2_0 = 0;
            bool[] paramsRead = new bool[1];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2_0, ca_2_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations8 = 0;
            int readerCount8 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_2_0 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_2_0, ca_2_0, typeof(System.Xml.XmlElement))));
                    a_2_0[ca_2_0++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    this.UnknownNode(((object)(o)), "");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations8, ref readerCount8);
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2_0, ca_2_0, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Maps ImageStabilization Mode text to the enumeration by an exact, case-sensitive match
        /// on OFF, ON, AUTO or Extended. The text Auto, for example, does not match.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ImageStabilizationMode Read73_ImageStabilizationMode(string s) {
            switch (s) {
                case "OFF":
                    return Ion.Services.Web.OnVif.Common.ImageStabilizationMode.OFF;
                case "ON":
                    return Ion.Services.Web.OnVif.Common.ImageStabilizationMode.ON;
                case "AUTO":
                    return Ion.Services.Web.OnVif.Common.ImageStabilizationMode.AUTO;
                case "Extended":
                    return Ion.Services.Web.OnVif.Common.ImageStabilizationMode.Extended;
                default:
                    // Any other text, including the empty string from a self-closing Mode, throws
                    // the base class's unknown-constant exception, which aborts the whole response
                    // read.
                    throw this.CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.ImageStabilizationMode));
            }
        }
        
        /// <summary>
        /// Reads WhiteBalance20: extra attributes into AnyAttr, then Mode, CrGain, CbGain and
        /// Extension in any order. The gains set CrGainSpecified and CbGainSpecified. Unknown
        /// children are reported, not kept, unlike the version-1 WhiteBalance reader, which
        /// collects them into Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.WhiteBalance20 Read72_WhiteBalance20(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id31_WhiteBalance20) 
                            || (object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.WhiteBalance20 o = new Ion.Services.Web.OnVif.Common.WhiteBalance20();
            System.Xml.XmlAttribute[] a_5_0 = null;
            int ca_5_0 = 0;
            bool[] paramsRead = new bool[5];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_5_0 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_5_0, ca_5_0, typeof(System.Xml.XmlAttribute))));
                    a_5_0[ca_5_0++] = attr;
                }
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_5_0, ca_5_0, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_5_0, ca_5_0, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations9 = 0;
            int readerCount9 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id28_Mode) 
                                && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // Shares Read62_WhiteBalanceMode with the version-1 reader, so both accept
                        // exactly AUTO or MANUAL.
                        o.Mode = this.Read62_WhiteBalanceMode(this.Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else {
                        if (((paramsRead[1] == false) 
                                    && ((object)(this.Reader.LocalName) == (object)(this.id32_CrGain) 
                                    && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                            // CrGain text 1.5 gives CrGain 1.5f with CrGainSpecified true; CbGain
                            // follows the same rule with its own flag.
                            o.CrGainSpecified = true;
                            o.CrGain = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else {
                            if (((paramsRead[2] == false) 
                                        && ((object)(this.Reader.LocalName) == (object)(this.id33_CbGain) 
                                        && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                o.CbGainSpecified = true;
                                o.CbGain = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                                paramsRead[2] = true;
                            }
                            else {
                                if (((paramsRead[3] == false) 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id11_Extension) 
                                            && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                    // Extension maps to WhiteBalance20Extension, an open container
                                    // read by Read71_WhiteBalance20Extension.
                                    o.Extension = this.Read71_WhiteBalance20Extension(false, false);
                                    paramsRead[3] = true;
                                }
                                else {
                                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:CrGai" +
                                            "n, http://www.onvif.org/ver10/schema:CbGain, http://www.onvif.org/ver10/schema:Ex" +
                                            "tension");
                                }
                            }
                        }
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:CrGai" +
                            "n, http://www.onvif.org/ver10/schema:CbGain, http://www.onvif.org/ver10/schema:Ex" +
                            "tension");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations9, ref readerCount9);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_5_0, ca_5_0, typeof(System.Xml.XmlAttribute), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads WhiteBalance20Extension: open content, every child element kept in Any, and
        /// unexpected attributes reported.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.WhiteBalance20Extension Read71_WhiteBalance20Extension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id34_WhiteBalance20Extension) 
                            || (object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.WhiteBalance20Extension o = new Ion.Services.Web.OnVif.Common.WhiteBalance20Extension();
            System.Xml.XmlElement[] a_2_0 = null;
            int ca_2_0 = 0;
            bool[] paramsRead = new bool[1];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2_0, ca_2_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations10 = 0;
            int readerCount10 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_2_0 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_2_0, ca_2_0, typeof(System.Xml.XmlElement))));
                    a_2_0[ca_2_0++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    this.UnknownNode(((object)(o)), "");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations10, ref readerCount10);
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2_0, ca_2_0, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Case-sensitive mapping used by both white balance readers. AUTO and MANUAL are the only
        /// accepted texts; anything else throws an unknown-constant exception naming
        /// WhiteBalanceMode.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.WhiteBalanceMode Read62_WhiteBalanceMode(string s) {
            switch (s) {
                case "AUTO":
                    return Ion.Services.Web.OnVif.Common.WhiteBalanceMode.AUTO;
                case "MANUAL":
                    return Ion.Services.Web.OnVif.Common.WhiteBalanceMode.MANUAL;
                default:
                    throw this.CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.WhiteBalanceMode));
            }
        }
        
        /// <summary>
        /// Reads WideDynamicRange20 with Mode and Level children. Nothing is captured: unexpected
        /// attributes and elements are reported through UnknownNode and discarded.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.WideDynamicRange20 Read70_WideDynamicRange20(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id35_WideDynamicRange20) 
                            || (object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.WideDynamicRange20 o = new Ion.Services.Web.OnVif.Common.WideDynamicRange20();
            bool[] paramsRead = new bool[2];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            // A self-closing element returns the new object without any member set by this reader.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations11 = 0;
            int readerCount11 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id28_Mode) 
                                && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // Mode goes through Read60_WideDynamicMode, which accepts only ON or OFF.
                        o.Mode = this.Read60_WideDynamicMode(this.Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else {
                        if (((paramsRead[1] == false) 
                                    && ((object)(this.Reader.LocalName) == (object)(this.id29_Level) 
                                    && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                            // Only this version-2 reader sets LevelSpecified;
                            // Read61_WideDynamicRange assigns Level alone.
                            o.LevelSpecified = true;
                            o.Level = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else {
                            this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Level");
                        }
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Level");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations11, ref readerCount11);
            }
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Accepts ON and OFF exactly; shared by the version-1 and version-2 wide dynamic range
        /// readers, so both reject other text the same way.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.WideDynamicMode Read60_WideDynamicMode(string s) {
            switch (s) {
                case "OFF":
                    return Ion.Services.Web.OnVif.Common.WideDynamicMode.OFF;
                case "ON":
                    return Ion.Services.Web.OnVif.Common.WideDynamicMode.ON;
                default:
                    throw this.CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.WideDynamicMode));
            }
        }
        
        /// <summary>
        /// Shared by both imaging settings readers for the IrCutFilter child. Only ON, OFF and AUTO
        /// map; other text throws an unknown-constant exception naming IrCutFilterMode.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.IrCutFilterMode Read59_IrCutFilterMode(string s) {
            switch (s) {
                case "ON":
                    return Ion.Services.Web.OnVif.Common.IrCutFilterMode.ON;
                case "OFF":
                    return Ion.Services.Web.OnVif.Common.IrCutFilterMode.OFF;
                case "AUTO":
                    return Ion.Services.Web.OnVif.Common.IrCutFilterMode.AUTO;
                default:
                    throw this.CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.IrCutFilterMode));
            }
        }
        
        /// <summary>
        /// Reads FocusConfiguration20: extra attributes into AnyAttr, then AutoFocusMode,
        /// DefaultSpeed, NearLimit, FarLimit and Extension in any order. Each float child sets its
        /// Specified flag; AutoFocusMode sets none. Unknown children are reported, not kept, in
        /// contrast with Read58_FocusConfiguration, which keeps them in Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.FocusConfiguration20 Read69_FocusConfiguration20(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id36_FocusConfiguration20) 
                            || (object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.FocusConfiguration20 o = new Ion.Services.Web.OnVif.Common.FocusConfiguration20();
            System.Xml.XmlAttribute[] a_5_0 = null;
            int ca_5_0 = 0;
            bool[] paramsRead = new bool[6];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_5_0 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_5_0, ca_5_0, typeof(System.Xml.XmlAttribute))));
                    a_5_0[ca_5_0++] = attr;
                }
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_5_0, ca_5_0, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_5_0, ca_5_0, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations12 = 0;
            int readerCount12 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id37_AutoFocusMode) 
                                && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // AutoFocusMode text AUTO maps to AutoFocusMode.AUTO through
                        // Read57_AutoFocusMode; lowercase text throws.
                        o.AutoFocusMode = this.Read57_AutoFocusMode(this.Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else {
                        if (((paramsRead[1] == false) 
                                    && ((object)(this.Reader.LocalName) == (object)(this.id38_DefaultSpeed) 
                                    && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                            // DefaultSpeed text 0.5 gives DefaultSpeed 0.5f with
                            // DefaultSpeedSpecified true; NearLimit and FarLimit follow the same
                            // rule.
                            o.DefaultSpeedSpecified = true;
                            o.DefaultSpeed = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else {
                            if (((paramsRead[2] == false) 
                                        && ((object)(this.Reader.LocalName) == (object)(this.id39_NearLimit) 
                                        && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                o.NearLimitSpecified = true;
                                o.NearLimit = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                                paramsRead[2] = true;
                            }
                            else {
                                if (((paramsRead[3] == false) 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id40_FarLimit) 
                                            && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                    o.FarLimitSpecified = true;
                                    o.FarLimit = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                                    paramsRead[3] = true;
                                }
                                else {
                                    if (((paramsRead[4] == false) 
                                                && ((object)(this.Reader.LocalName) == (object)(this.id11_Extension) 
                                                && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                        // Extension maps to FocusConfiguration20Extension, an open
                                        // container.
                                        o.Extension = this.Read68_FocusConfiguration20Extension(false, false);
                                        paramsRead[4] = true;
                                    }
                                    else {
                                        this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:AutoFocusMode, http://www.o" +
                                                "nvif.org/ver10/schema:DefaultSpeed, http://www.onvif.org/ver10/schema:NearLimit" +
                                                ", http://www.onvif.org/ver10/schema:FarLimit, http://www.onvif.org/ver10/schema:" +
                                                "Extension");
                                    }
                                }
                            }
                        }
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:AutoFocusMode, http://www.onvif.org/ver10/schema:D" +
                            "efaultSpeed, http://www.onvif.org/ver10/schema:NearLimit, http://www.onvif.org/ve" +
                            "r10/schema:FarLimit, http://www.onvif.org/ver10/schema:Extension");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations12, ref readerCount12);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_5_0, ca_5_0, typeof(System.Xml.XmlAttribute), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads FocusConfiguration20Extension: open content, kept as raw elements in Any, with
        /// unexpected attributes reported.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.FocusConfiguration20Extension Read68_FocusConfiguration20Extension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id41_FocusConfiguration20Extension) 
                            || (object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.FocusConfiguration20Extension o = new Ion.Services.Web.OnVif.Common.FocusConfiguration20Extension();
            System.Xml.XmlElement[] a_2_0 = null;
            int ca_2_0 = 0;
            bool[] paramsRead = new bool[1];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2_0, ca_2_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations13 = 0;
            int readerCount13 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_2_0 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_2_0, ca_2_0, typeof(System.Xml.XmlElement))));
                    a_2_0[ca_2_0++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    this.UnknownNode(((object)(o)), "");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations13, ref readerCount13);
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2_0, ca_2_0, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Maps AutoFocusMode text for both focus readers: AUTO or MANUAL only, anything else
        /// throws.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.AutoFocusMode Read57_AutoFocusMode(string s) {
            switch (s) {
                case "AUTO":
                    return Ion.Services.Web.OnVif.Common.AutoFocusMode.AUTO;
                case "MANUAL":
                    return Ion.Services.Web.OnVif.Common.AutoFocusMode.MANUAL;
                default:
                    throw this.CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.AutoFocusMode));
            }
        }
        
        /// <summary>
        /// Reads Exposure20 with twelve possible children: Mode, Priority, Window and nine float
        /// limits and values. Mode has no Specified flag, while Priority and every float set
        /// theirs, so a consumer can tell which values the device actually sent. Nothing is
        /// captured, so unknown attributes and elements are reported and lost.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Exposure20 Read67_Exposure20(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id42_Exposure20) 
                            || (object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.Exposure20 o = new Ion.Services.Web.OnVif.Common.Exposure20();
            // One flag per child in test order, from index 0 for Mode to index 11 for Iris.
            bool[] paramsRead = new bool[12];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations14 = 0;
            int readerCount14 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id28_Mode) 
                                && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // Mode goes through Read54_ExposureMode; a missing Mode leaves the
                        // property at the value it had when constructed.
                        o.Mode = this.Read54_ExposureMode(this.Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else {
                        if (((paramsRead[1] == false) 
                                    && ((object)(this.Reader.LocalName) == (object)(this.id43_Priority) 
                                    && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                            // PrioritySpecified is set before parsing. Read55_ExposurePriority
                            // accepts only LowNoise and FrameRate.
                            o.PrioritySpecified = true;
                            o.Priority = this.Read55_ExposurePriority(this.Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else {
                            if (((paramsRead[2] == false) 
                                        && ((object)(this.Reader.LocalName) == (object)(this.id44_Window) 
                                        && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                // Window is a Rectangle whose bounds come from attributes. It is
                                // read by Read44_Rectangle, which the version-1 Exposure reader
                                // shares.
                                o.Window = this.Read44_Rectangle(false, false);
                                paramsRead[2] = true;
                            }
                            else {
                                if (((paramsRead[3] == false) 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id45_MinExposureTime) 
                                            && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                    // Each of the nine float children has this shape: set the
                                    // Specified flag, convert with XmlConvert.ToSingle, mark the
                                    // slot as read. MinExposureTime text 10 gives 10f.
                                    o.MinExposureTimeSpecified = true;
                                    o.MinExposureTime = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                                    paramsRead[3] = true;
                                }
                                else {
                                    if (((paramsRead[4] == false) 
                                                && ((object)(this.Reader.LocalName) == (object)(this.id46_MaxExposureTime) 
                                                && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                        o.MaxExposureTimeSpecified = true;
                                        o.MaxExposureTime = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                                        paramsRead[4] = true;
                                    }
                                    else {
                                        if (((paramsRead[5] == false) 
                                                    && ((object)(this.Reader.LocalName) == (object)(this.id47_MinGain) 
                                                    && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                            // XML Schema float text allows INF, so MinGain text
                                            // -INF gives negative infinity rather than an
                                            // exception.
                                            o.MinGainSpecified = true;
                                            o.MinGain = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                                            paramsRead[5] = true;
                                        }
                                        else {
                                            if (((paramsRead[6] == false) 
                                                        && ((object)(this.Reader.LocalName) == (object)(this.id48_MaxGain) 
                                                        && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                                o.MaxGainSpecified = true;
                                                o.MaxGain = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                                                paramsRead[6] = true;
                                            }
                                            else {
                                                if (((paramsRead[7] == false) 
                                                            && ((object)(this.Reader.LocalName) == (object)(this.id49_MinIris) 
                                                            && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                                    o.MinIrisSpecified = true;
                                                    o.MinIris = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                                                    paramsRead[7] = true;
                                                }
                                                else {
                                                    if (((paramsRead[8] == false) 
                                                                && ((object)(this.Reader.LocalName) == (object)(this.id50_MaxIris) 
                                                                && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                                        o.MaxIrisSpecified = true;
                                                        o.MaxIris = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                                                        paramsRead[8] = true;
                                                    }
                                                    else {
                                                        if (((paramsRead[9] == false) 
                                                                    && ((object)(this.Reader.LocalName) == (object)(this.id51_ExposureTime) 
                                                                    && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                                            o.ExposureTimeSpecified = true;
                                                            o.ExposureTime = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                                                            paramsRead[9] = true;
                                                        }
                                                        else {
                                                            if (((paramsRead[10] == false) 
                                                                        && ((object)(this.Reader.LocalName) == (object)(this.id52_Gain) 
                                                                        && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                                                o.GainSpecified = true;
                                                                o.Gain = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                                                                paramsRead[10] = true;
                                                            }
                                                            else {
                                                                if (((paramsRead[11] == false) 
                                                                            && ((object)(this.Reader.LocalName) == (object)(this.id53_Iris) 
                                                                            && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                                                    o.IrisSpecified = true;
                                                                    o.Iris = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                                                                    paramsRead[11] = true;
                                                                }
                                                                else {
                                                                    // Second occurrences land here too: a second Gain is
                                                                    // reported and consumed, and the first value stays.
                                                                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Pr" +
                                                                            "iority, http://www.onvif.org/ver10/schema:Window, http://www.onvif.org/ver10/sch" +
                                                                            "ema:MinExposureTime, http://www.onvif.org/ver10/schema:MaxExposureTime, http://w" +
                                                                            "ww.onvif.org/ver10/schema:MinGain, http://www.onvif.org/ver10/schema:MaxGain, ht" +
                                                                            "tp://www.onvif.org/ver10/schema:MinIris, http://www.onvif.org/ver10/schema:MaxIr" +
                                                                            "is, http://www.onvif.org/ver10/schema:ExposureTime, http://www.onvif.org/ver10/sc" +
                                                                            "hema:Gain, http://www.onvif.org/ver10/schema:Iris");
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Priori" +
                            "ty, http://www.onvif.org/ver10/schema:Window, http://www.onvif.org/ver10/schema:M" +
                            "inExposureTime, http://www.onvif.org/ver10/schema:MaxExposureTime, http://www.onvif" +
                            ".org/ver10/schema:MinGain, http://www.onvif.org/ver10/schema:MaxGain, http://www.onv" +
                            "if.org/ver10/schema:MinIris, http://www.onvif.org/ver10/schema:MaxIris, http://www" +
                            ".onvif.org/ver10/schema:ExposureTime, http://www.onvif.org/ver10/schema:Gain, http://" +
                            "www.onvif.org/ver10/schema:Iris");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations14, ref readerCount14);
            }
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a Rectangle whose four float bounds are attributes, not child elements. Each
        /// recognised attribute sets its Specified flag after a successful conversion. Other
        /// non-namespace attributes are reported, and any child content is reported and skipped.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Rectangle Read44_Rectangle(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id54_Rectangle) 
                            || (object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.Rectangle o = new Ion.Services.Web.OnVif.Common.Rectangle();
            bool[] paramsRead = new bool[4];
            // Attribute names match only in namespace id3_Item, so a bottom attribute in another
            // namespace goes to UnknownNode.
            while (this.Reader.MoveToNextAttribute()) {
                if (((paramsRead[0] == false) 
                            && ((object)(this.Reader.LocalName) == (object)(this.id55_bottom) 
                            && (object)(this.Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                    // A Window element with bottom 0.9 and top 0.1 sets bottom 0.9f and top 0.1f
                    // with their flags, leaving right, left and their flags untouched by this
                    // reader. Non-numeric attribute text throws a FormatException before any flag
                    // is set.
                    o.bottom = System.Xml.XmlConvert.ToSingle(this.Reader.Value);
                    o.bottomSpecified = true;
                    paramsRead[0] = true;
                }
                else {
                    if (((paramsRead[1] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id56_top) 
                                && (object)(this.Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                        o.top = System.Xml.XmlConvert.ToSingle(this.Reader.Value);
                        o.topSpecified = true;
                        paramsRead[1] = true;
                    }
                    else {
                        if (((paramsRead[2] == false) 
                                    && ((object)(this.Reader.LocalName) == (object)(this.id57_right) 
                                    && (object)(this.Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                            o.right = System.Xml.XmlConvert.ToSingle(this.Reader.Value);
                            o.rightSpecified = true;
                            paramsRead[2] = true;
                        }
                        else {
                            if (((paramsRead[3] == false) 
                                        && ((object)(this.Reader.LocalName) == (object)(this.id58_left) 
                                        && (object)(this.Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                                o.left = System.Xml.XmlConvert.ToSingle(this.Reader.Value);
                                o.leftSpecified = true;
                                paramsRead[3] = true;
                            }
                            else {
                                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                                    // Unknown attributes are reported with the four expected
                                    // attribute names as diagnostic text rather than kept.
                                    this.UnknownNode(((object)(o)), ":bottom, :top, :right, :left");
                                }
                            }
                        }
                    }
                }
            }
            this.Reader.MoveToElement();
            // A self-closing Rectangle, the usual form, returns here once its attributes are read.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations15 = 0;
            int readerCount15 = this.ReaderCount;
            // A Rectangle takes no child content: every element or text node inside is passed to
            // UnknownNode and consumed until the end tag.
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    this.UnknownNode(((object)(o)), "");
                }
                else {
                    this.UnknownNode(((object)(o)), "");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations15, ref readerCount15);
            }
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Maps exposure Priority text for both exposure readers. LowNoise and FrameRate must match
        /// exactly, including case.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ExposurePriority Read55_ExposurePriority(string s) {
            switch (s) {
                case "LowNoise":
                    return Ion.Services.Web.OnVif.Common.ExposurePriority.LowNoise;
                case "FrameRate":
                    return Ion.Services.Web.OnVif.Common.ExposurePriority.FrameRate;
                default:
                    throw this.CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.ExposurePriority));
            }
        }
        
        /// <summary>
        /// Maps exposure Mode text for both exposure readers: AUTO or MANUAL only, otherwise an
        /// unknown-constant exception.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ExposureMode Read54_ExposureMode(string s) {
            switch (s) {
                case "AUTO":
                    return Ion.Services.Web.OnVif.Common.ExposureMode.AUTO;
                case "MANUAL":
                    return Ion.Services.Web.OnVif.Common.ExposureMode.MANUAL;
                default:
                    throw this.CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.ExposureMode));
            }
        }
        
        /// <summary>
        /// Reads BacklightCompensation20: a Mode and an optional Level with LevelSpecified. Unknown
        /// attributes and children are reported, and nothing is kept.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.BacklightCompensation20 Read66_BacklightCompensation20(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id59_BacklightCompensation20) 
                            || (object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.BacklightCompensation20 o = new Ion.Services.Web.OnVif.Common.BacklightCompensation20();
            bool[] paramsRead = new bool[2];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations16 = 0;
            int readerCount16 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id28_Mode) 
                                && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // Read52_BacklightCompensationMode accepts ON or OFF; no flag marks Mode
                        // as present.
                        o.Mode = this.Read52_BacklightCompensationMode(this.Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else {
                        if (((paramsRead[1] == false) 
                                    && ((object)(this.Reader.LocalName) == (object)(this.id29_Level) 
                                    && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                            o.LevelSpecified = true;
                            o.Level = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else {
                            this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Level");
                        }
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Level");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations16, ref readerCount16);
            }
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// ON and OFF are the only accepted backlight compensation texts. Shared by
        /// Read66_BacklightCompensation20 and Read53_BacklightCompensation.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.BacklightCompensationMode Read52_BacklightCompensationMode(string s) {
            switch (s) {
                case "OFF":
                    return Ion.Services.Web.OnVif.Common.BacklightCompensationMode.OFF;
                case "ON":
                    return Ion.Services.Web.OnVif.Common.BacklightCompensationMode.ON;
                default:
                    throw this.CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.BacklightCompensationMode));
            }
        }
        
        /// <summary>
        /// Reads the version-1 ImagingSettings used directly under VideoSource. Its shape matches
        /// Read78_ImagingSettings20: attributes go into AnyAttr, and the same eleven children are
        /// each accepted once. The complex children go to the version-1 readers, which set no
        /// Specified flags for Level, gains, focus values or exposure values.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ImagingSettings Read65_ImagingSettings(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id60_ImagingSettings) 
                            || (object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.ImagingSettings o = new Ion.Services.Web.OnVif.Common.ImagingSettings();
            System.Xml.XmlAttribute[] a_9_0 = null;
            int ca_9_0 = 0;
            bool[] paramsRead = new bool[12];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_9_0 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_9_0, ca_9_0, typeof(System.Xml.XmlAttribute))));
                    a_9_0[ca_9_0++] = attr;
                }
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_9_0, ca_9_0, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_9_0, ca_9_0, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations17 = 0;
            int readerCount17 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id15_BacklightCompensation) 
                                && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // Version-1 backlight compensation: Level is assigned without a
                        // LevelSpecified flag.
                        o.BacklightCompensation = this.Read53_BacklightCompensation(false, false);
                        paramsRead[0] = true;
                    }
                    else {
                        if (((paramsRead[1] == false) 
                                    && ((object)(this.Reader.LocalName) == (object)(this.id16_Brightness) 
                                    && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                            // ImagingSettings itself still sets Specified flags for its own scalar
                            // children: Brightness, ColorSaturation, Contrast, IrCutFilter and
                            // Sharpness.
                            o.BrightnessSpecified = true;
                            o.Brightness = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else {
                            if (((paramsRead[2] == false) 
                                        && ((object)(this.Reader.LocalName) == (object)(this.id17_ColorSaturation) 
                                        && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                o.ColorSaturationSpecified = true;
                                o.ColorSaturation = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                                paramsRead[2] = true;
                            }
                            else {
                                if (((paramsRead[3] == false) 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id18_Contrast) 
                                            && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                    o.ContrastSpecified = true;
                                    o.Contrast = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                                    paramsRead[3] = true;
                                }
                                else {
                                    if (((paramsRead[4] == false) 
                                                && ((object)(this.Reader.LocalName) == (object)(this.id19_Exposure) 
                                                && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                        // Version-1 exposure reader: it takes the same twelve
                                        // children as Exposure20, but none of them sets a
                                        // Specified flag.
                                        o.Exposure = this.Read56_Exposure(false, false);
                                        paramsRead[4] = true;
                                    }
                                    else {
                                        if (((paramsRead[5] == false) 
                                                    && ((object)(this.Reader.LocalName) == (object)(this.id20_Focus) 
                                                    && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                            // Version-1 focus: unknown children are kept in Any
                                            // instead of being reported.
                                            o.Focus = this.Read58_FocusConfiguration(false, false);
                                            paramsRead[5] = true;
                                        }
                                        else {
                                            if (((paramsRead[6] == false) 
                                                        && ((object)(this.Reader.LocalName) == (object)(this.id21_IrCutFilter) 
                                                        && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                                o.IrCutFilterSpecified = true;
                                                o.IrCutFilter = this.Read59_IrCutFilterMode(this.Reader.ReadElementString());
                                                paramsRead[6] = true;
                                            }
                                            else {
                                                if (((paramsRead[7] == false) 
                                                            && ((object)(this.Reader.LocalName) == (object)(this.id22_Sharpness) 
                                                            && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                                    o.SharpnessSpecified = true;
                                                    o.Sharpness = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                                                    paramsRead[7] = true;
                                                }
                                                else {
                                                    if (((paramsRead[8] == false) 
                                                                && ((object)(this.Reader.LocalName) == (object)(this.id23_WideDynamicRange) 
                                                                && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                                        // Version-1 wide dynamic range: Level is assigned
                                                        // without a flag.
                                                        o.WideDynamicRange = this.Read61_WideDynamicRange(false, false);
                                                        paramsRead[8] = true;
                                                    }
                                                    else {
                                                        if (((paramsRead[9] == false) 
                                                                    && ((object)(this.Reader.LocalName) == (object)(this.id24_WhiteBalance) 
                                                                    && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                                            // Version-1 white balance: CrGain and CbGain are
                                                            // assigned without Specified flags, and extra
                                                            // children are kept in Any.
                                                            o.WhiteBalance = this.Read63_WhiteBalance(false, false);
                                                            paramsRead[9] = true;
                                                        }
                                                        else {
                                                            if (((paramsRead[10] == false) 
                                                                        && ((object)(this.Reader.LocalName) == (object)(this.id11_Extension) 
                                                                        && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                                                // Extension maps to ImagingSettingsExtension, an
                                                                // open container, not to ImagingSettingsExtension20.
                                                                o.Extension = this.Read64_ImagingSettingsExtension(false, false);
                                                                paramsRead[10] = true;
                                                            }
                                                            else {
                                                                this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:BacklightCompensation, http://www.onvif.o" +
                                                                        "rg/ver10/schema:Brightness, http://www.onvif.org/ver10/schema:ColorSaturation, h" +
                                                                        "ttp://www.onvif.org/ver10/schema:Contrast, http://www.onvif.org/ver10/schema:Expo" +
                                                                        "sure, http://www.onvif.org/ver10/schema:Focus, http://www.onvif.org/ver10/schema:" +
                                                                        "IrCutFilter, http://www.onvif.org/ver10/schema:Sharpness, http://www.onvif.org/ve" +
                                                                        "r10/schema:WideDynamicRange, http://www.onvif.org/ver10/schema:WhiteBalance, http" +
                                                                        "://www.onvif.org/ver10/schema:Extension");
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:BacklightCompensation, http://www.onvif.org/ver10/schema:Brightness, http" +
                            "://www.onvif.org/ver10/schema:ColorSaturation, http://www.onvif.org/ver10/schema:Con" +
                            "trast, http://www.onvif.org/ver10/schema:Exposure, http://www.onvif.org/ver10/schema:F" +
                            "ocus, http://www.onvif.org/ver10/schema:IrCutFilter, http://www.onvif.org/ver10/schema" +
                            ":Sharpness, http://www.onvif.org/ver10/schema:WideDynamicRange, http://www.onvif.org/ver" +
                            "10/schema:WhiteBalance, http://www.onvif.org/ver10/schema:Extension");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations17, ref readerCount17);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_9_0, ca_9_0, typeof(System.Xml.XmlAttribute), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads ImagingSettingsExtension as open content: every child element is kept in Any, and
        /// unexpected attributes are reported.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ImagingSettingsExtension Read64_ImagingSettingsExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id61_ImagingSettingsExtension) 
                            || (object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.ImagingSettingsExtension o = new Ion.Services.Web.OnVif.Common.ImagingSettingsExtension();
            System.Xml.XmlElement[] a_2_0 = null;
            int ca_2_0 = 0;
            bool[] paramsRead = new bool[1];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2_0, ca_2_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations18 = 0;
            int readerCount18 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_2_0 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_2_0, ca_2_0, typeof(System.Xml.XmlElement))));
                    a_2_0[ca_2_0++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    this.UnknownNode(((object)(o)), "");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations18, ref readerCount18);
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2_0, ca_2_0, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads version-1 WhiteBalance: extra attributes are kept in AnyAttr, Mode, CrGain and
        /// CbGain are matched by name, and every other element, including a repeat of one already
        /// read, is kept as raw XML in Any. Two buffers are tracked at once: a_2_0 and ca_2_0 for
        /// elements, a_3_0 and ca_3_0 for attributes.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.WhiteBalance Read63_WhiteBalance(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id24_WhiteBalance) 
                            || (object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.WhiteBalance o = new Ion.Services.Web.OnVif.Common.WhiteBalance();
            System.Xml.XmlElement[] a_2_0 = null;
            int ca_2_0 = 0;
            System.Xml.XmlAttribute[] a_3_0 = null;
            int ca_3_0 = 0;
            bool[] paramsRead = new bool[5];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_3_0 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_3_0, ca_3_0, typeof(System.Xml.XmlAttribute))));
                    a_3_0[ca_3_0++] = attr;
                }
            }
            // Any is assigned here while a_2_0 is still null, so it is null at this point; it is
            // computed again after the children are read.
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2_0, ca_2_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_3_0, ca_3_0, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_3_0, ca_3_0, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2_0, ca_2_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations19 = 0;
            int readerCount19 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id28_Mode) 
                                && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        o.Mode = this.Read62_WhiteBalanceMode(this.Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else {
                        if (((paramsRead[1] == false) 
                                    && ((object)(this.Reader.LocalName) == (object)(this.id32_CrGain) 
                                    && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                            // CrGain is stored without a Specified flag, so through this reader a
                            // sent CrGain of 0 cannot be told apart from a missing one. CbGain
                            // behaves the same.
                            o.CrGain = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else {
                            if (((paramsRead[2] == false) 
                                        && ((object)(this.Reader.LocalName) == (object)(this.id33_CbGain) 
                                        && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                o.CbGain = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                                paramsRead[2] = true;
                            }
                            else {
                                // Unmatched and repeated children are appended in document order.
                                a_2_0 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_2_0, ca_2_0, typeof(System.Xml.XmlElement))));
                                a_2_0[ca_2_0++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                            }
                        }
                    }
                }
                else {
                    // Only non-element nodes reach UnknownNode here; every element is matched or
                    // collected.
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:CrGai" +
                            "n, http://www.onvif.org/ver10/schema:CbGain");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations19, ref readerCount19);
            }
            // Both arrays are finished before the end tag. One extra attribute and two extra
            // elements give AnyAttr length 1 and Any length 2.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_3_0, ca_3_0, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2_0, ca_2_0, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads version-1 WideDynamicRange: Mode and Level, with no Specified flag for Level and
        /// no capture of unknown content. A self-closing element returns the object with no member
        /// set by this reader.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.WideDynamicRange Read61_WideDynamicRange(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id23_WideDynamicRange) 
                            || (object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.WideDynamicRange o = new Ion.Services.Web.OnVif.Common.WideDynamicRange();
            bool[] paramsRead = new bool[2];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations20 = 0;
            int readerCount20 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id28_Mode) 
                                && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        o.Mode = this.Read60_WideDynamicMode(this.Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else {
                        if (((paramsRead[1] == false) 
                                    && ((object)(this.Reader.LocalName) == (object)(this.id29_Level) 
                                    && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                            o.Level = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else {
                            this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Level");
                        }
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Level");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations20, ref readerCount20);
            }
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads version-1 FocusConfiguration: attributes go into AnyAttr, AutoFocusMode and three
        /// float children are read without Specified flags, and every other child element is kept
        /// in Any. This reader matches no Extension, so an Extension child is kept in Any like any
        /// other unmatched element.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.FocusConfiguration Read58_FocusConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id62_FocusConfiguration) 
                            || (object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.FocusConfiguration o = new Ion.Services.Web.OnVif.Common.FocusConfiguration();
            System.Xml.XmlElement[] a_2_0 = null;
            int ca_2_0 = 0;
            System.Xml.XmlAttribute[] a_3_0 = null;
            int ca_3_0 = 0;
            bool[] paramsRead = new bool[6];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_3_0 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_3_0, ca_3_0, typeof(System.Xml.XmlAttribute))));
                    a_3_0[ca_3_0++] = attr;
                }
            }
            // As in Read63_WhiteBalance, Any is set while its buffer is still null and computed
            // again at the end.
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2_0, ca_2_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_3_0, ca_3_0, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_3_0, ca_3_0, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2_0, ca_2_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations21 = 0;
            int readerCount21 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id37_AutoFocusMode) 
                                && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        o.AutoFocusMode = this.Read57_AutoFocusMode(this.Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else {
                        if (((paramsRead[1] == false) 
                                    && ((object)(this.Reader.LocalName) == (object)(this.id38_DefaultSpeed) 
                                    && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                            // DefaultSpeed, NearLimit and FarLimit are assigned directly; an
                            // absent one keeps the value it had when constructed.
                            o.DefaultSpeed = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else {
                            if (((paramsRead[2] == false) 
                                        && ((object)(this.Reader.LocalName) == (object)(this.id39_NearLimit) 
                                        && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                o.NearLimit = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                                paramsRead[2] = true;
                            }
                            else {
                                if (((paramsRead[3] == false) 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id40_FarLimit) 
                                            && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                    o.FarLimit = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                                    paramsRead[3] = true;
                                }
                                else {
                                    // Unmatched and repeated children are kept here in document
                                    // order.
                                    a_2_0 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_2_0, ca_2_0, typeof(System.Xml.XmlElement))));
                                    a_2_0[ca_2_0++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                                }
                            }
                        }
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:AutoFocusMode, http://www.onvif.org/ver10/schema:D" +
                            "efaultSpeed, http://www.onvif.org/ver10/schema:NearLimit, http://www.onvif.org/ve" +
                            "r10/schema:FarLimit");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations21, ref readerCount21);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_3_0, ca_3_0, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2_0, ca_2_0, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads version-1 Exposure with the same twelve child names and test order as
        /// Read67_Exposure20, but assigns every value without a Specified flag. Unknown attributes
        /// and elements are reported and discarded.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Exposure Read56_Exposure(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id19_Exposure) 
                            || (object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.Exposure o = new Ion.Services.Web.OnVif.Common.Exposure();
            bool[] paramsRead = new bool[12];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations22 = 0;
            int readerCount22 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id28_Mode) 
                                && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        o.Mode = this.Read54_ExposureMode(this.Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else {
                        if (((paramsRead[1] == false) 
                                    && ((object)(this.Reader.LocalName) == (object)(this.id43_Priority) 
                                    && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                            // Priority is assigned directly, so an exposure block without Priority
                            // cannot be told apart, through this reader, from one that sent the
                            // default value.
                            o.Priority = this.Read55_ExposurePriority(this.Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else {
                            if (((paramsRead[2] == false) 
                                        && ((object)(this.Reader.LocalName) == (object)(this.id44_Window) 
                                        && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                // Window reuses Read44_Rectangle, so its bounds carry Specified
                                // flags even on the version-1 path.
                                o.Window = this.Read44_Rectangle(false, false);
                                paramsRead[2] = true;
                            }
                            else {
                                if (((paramsRead[3] == false) 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id45_MinExposureTime) 
                                            && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                    o.MinExposureTime = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                                    paramsRead[3] = true;
                                }
                                else {
                                    if (((paramsRead[4] == false) 
                                                && ((object)(this.Reader.LocalName) == (object)(this.id46_MaxExposureTime) 
                                                && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                        o.MaxExposureTime = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                                        paramsRead[4] = true;
                                    }
                                    else {
                                        if (((paramsRead[5] == false) 
                                                    && ((object)(this.Reader.LocalName) == (object)(this.id47_MinGain) 
                                                    && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                            o.MinGain = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                                            paramsRead[5] = true;
                                        }
                                        else {
                                            if (((paramsRead[6] == false) 
                                                        && ((object)(this.Reader.LocalName) == (object)(this.id48_MaxGain) 
                                                        && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                                o.MaxGain = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                                                paramsRead[6] = true;
                                            }
                                            else {
                                                if (((paramsRead[7] == false) 
                                                            && ((object)(this.Reader.LocalName) == (object)(this.id49_MinIris) 
                                                            && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                                    o.MinIris = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                                                    paramsRead[7] = true;
                                                }
                                                else {
                                                    if (((paramsRead[8] == false) 
                                                                && ((object)(this.Reader.LocalName) == (object)(this.id50_MaxIris) 
                                                                && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                                        o.MaxIris = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                                                        paramsRead[8] = true;
                                                    }
                                                    else {
                                                        if (((paramsRead[9] == false) 
                                                                    && ((object)(this.Reader.LocalName) == (object)(this.id51_ExposureTime) 
                                                                    && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                                            o.ExposureTime = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                                                            paramsRead[9] = true;
                                                        }
                                                        else {
                                                            if (((paramsRead[10] == false) 
                                                                        && ((object)(this.Reader.LocalName) == (object)(this.id52_Gain) 
                                                                        && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                                                o.Gain = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                                                                paramsRead[10] = true;
                                                            }
                                                            else {
                                                                if (((paramsRead[11] == false) 
                                                                            && ((object)(this.Reader.LocalName) == (object)(this.id53_Iris) 
                                                                            && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                                                    o.Iris = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                                                                    paramsRead[11] = true;
                                                                }
                                                                else {
                                                                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Pr" +
                                                                            "iority, http://www.onvif.org/ver10/schema:Window, http://www.onvif.org/ver10/sch" +
                                                                            "ema:MinExposureTime, http://www.onvif.org/ver10/schema:MaxExposureTime, http://w" +
                                                                            "ww.onvif.org/ver10/schema:MinGain, http://www.onvif.org/ver10/schema:MaxGain, ht" +
                                                                            "tp://www.onvif.org/ver10/schema:MinIris, http://www.onvif.org/ver10/schema:MaxIr" +
                                                                            "is, http://www.onvif.org/ver10/schema:ExposureTime, http://www.onvif.org/ver10/sc" +
                                                                            "hema:Gain, http://www.onvif.org/ver10/schema:Iris");
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Priori" +
                            "ty, http://www.onvif.org/ver10/schema:Window, http://www.onvif.org/ver10/schema:M" +
                            "inExposureTime, http://www.onvif.org/ver10/schema:MaxExposureTime, http://www.onvif" +
                            ".org/ver10/schema:MinGain, http://www.onvif.org/ver10/schema:MaxGain, http://www.onv" +
                            "if.org/ver10/schema:MinIris, http://www.onvif.org/ver10/schema:MaxIris, http://www" +
                            ".onvif.org/ver10/schema:ExposureTime, http://www.onvif.org/ver10/schema:Gain, http://" +
                            "www.onvif.org/ver10/schema:Iris");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations22, ref readerCount22);
            }
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads version-1 BacklightCompensation: Mode and Level children, Level without a
        /// Specified flag, and nothing kept for unknown content.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.BacklightCompensation Read53_BacklightCompensation(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id15_BacklightCompensation) 
                            || (object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.BacklightCompensation o = new Ion.Services.Web.OnVif.Common.BacklightCompensation();
            bool[] paramsRead = new bool[2];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations23 = 0;
            int readerCount23 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id28_Mode) 
                                && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        o.Mode = this.Read52_BacklightCompensationMode(this.Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else {
                        if (((paramsRead[1] == false) 
                                    && ((object)(this.Reader.LocalName) == (object)(this.id29_Level) 
                                    && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                            o.Level = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else {
                            this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Level");
                        }
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Level");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations23, ref readerCount23);
            }
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads VideoResolution as two integer children, Width and Height, without Specified
        /// flags. Unknown attributes and children are reported and discarded.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.VideoResolution Read48_VideoResolution(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id63_VideoResolution) 
                            || (object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.VideoResolution o = new Ion.Services.Web.OnVif.Common.VideoResolution();
            bool[] paramsRead = new bool[2];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations24 = 0;
            int readerCount24 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id64_Width) 
                                && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // XmlConvert.ToInt32 accepts only integer text. Width text 1920 gives
                        // 1920, 1920.0 throws a FormatException, and a value beyond the Int32
                        // range throws an OverflowException. Height follows the same rule.
                        o.Width = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else {
                        if (((paramsRead[1] == false) 
                                    && ((object)(this.Reader.LocalName) == (object)(this.id65_Height) 
                                    && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                            o.Height = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else {
                            this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Width, http://www.onvif.org/ver10/schema:Height");
                        }
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Width, http://www.onvif.org/ver10/schema:Height");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations24, ref readerCount24);
            }
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Registers nothing: every element reader is reached by direct calls from its parent
        /// reader.
        /// </summary>
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Adds every name and namespace the readers compare against to the reader's NameTable and
        /// keeps the returned instance. Add returns the existing entry when the string is already
        /// present, and that is what makes the reference comparisons elsewhere valid. It must run
        /// against the same reader that is read afterwards, before any element reader.
        /// </summary>
        protected override void InitIDs() {
            this.id27_ImagingSettingsExtension202 = this.Reader.NameTable.Add("ImagingSettingsExtension202");
            this.id38_DefaultSpeed = this.Reader.NameTable.Add("DefaultSpeed");
            this.id41_FocusConfiguration20Extension = this.Reader.NameTable.Add("FocusConfiguration20Extension");
            this.id26_ImageStabilization = this.Reader.NameTable.Add("ImageStabilization");
            this.id3_Item = this.Reader.NameTable.Add("");
            this.id19_Exposure = this.Reader.NameTable.Add("Exposure");
            this.id57_right = this.Reader.NameTable.Add("right");
            this.id9_Resolution = this.Reader.NameTable.Add("Resolution");
            this.id7_token = this.Reader.NameTable.Add("token");
            this.id64_Width = this.Reader.NameTable.Add("Width");
            this.id23_WideDynamicRange = this.Reader.NameTable.Add("WideDynamicRange");
            this.id24_WhiteBalance = this.Reader.NameTable.Add("WhiteBalance");
            this.id52_Gain = this.Reader.NameTable.Add("Gain");
            this.id51_ExposureTime = this.Reader.NameTable.Add("ExposureTime");
            this.id46_MaxExposureTime = this.Reader.NameTable.Add("MaxExposureTime");
            this.id34_WhiteBalance20Extension = this.Reader.NameTable.Add("WhiteBalance20Extension");
            this.id13_VideoSourceExtension2 = this.Reader.NameTable.Add("VideoSourceExtension2");
            this.id17_ColorSaturation = this.Reader.NameTable.Add("ColorSaturation");
            this.id11_Extension = this.Reader.NameTable.Add("Extension");
            this.id4_VideoSources = this.Reader.NameTable.Add("VideoSources");
            this.id60_ImagingSettings = this.Reader.NameTable.Add("ImagingSettings");
            this.id28_Mode = this.Reader.NameTable.Add("Mode");
            this.id25_ImagingSettingsExtension20 = this.Reader.NameTable.Add("ImagingSettingsExtension20");
            this.id31_WhiteBalance20 = this.Reader.NameTable.Add("WhiteBalance20");
            this.id39_NearLimit = this.Reader.NameTable.Add("NearLimit");
            this.id21_IrCutFilter = this.Reader.NameTable.Add("IrCutFilter");
            this.id1_GetVideoSourcesResponse = this.Reader.NameTable.Add("GetVideoSourcesResponse");
            this.id29_Level = this.Reader.NameTable.Add("Level");
            this.id30_ImageStabilizationExtension = this.Reader.NameTable.Add("ImageStabilizationExtension");
            this.id16_Brightness = this.Reader.NameTable.Add("Brightness");
            this.id33_CbGain = this.Reader.NameTable.Add("CbGain");
            this.id55_bottom = this.Reader.NameTable.Add("bottom");
            this.id44_Window = this.Reader.NameTable.Add("Window");
            this.id42_Exposure20 = this.Reader.NameTable.Add("Exposure20");
            this.id8_Framerate = this.Reader.NameTable.Add("Framerate");
            this.id62_FocusConfiguration = this.Reader.NameTable.Add("FocusConfiguration");
            this.id18_Contrast = this.Reader.NameTable.Add("Contrast");
            this.id47_MinGain = this.Reader.NameTable.Add("MinGain");
            this.id32_CrGain = this.Reader.NameTable.Add("CrGain");
            this.id36_FocusConfiguration20 = this.Reader.NameTable.Add("FocusConfiguration20");
            this.id50_MaxIris = this.Reader.NameTable.Add("MaxIris");
            this.id22_Sharpness = this.Reader.NameTable.Add("Sharpness");
            this.id15_BacklightCompensation = this.Reader.NameTable.Add("BacklightCompensation");
            this.id61_ImagingSettingsExtension = this.Reader.NameTable.Add("ImagingSettingsExtension");
            this.id65_Height = this.Reader.NameTable.Add("Height");
            this.id63_VideoResolution = this.Reader.NameTable.Add("VideoResolution");
            this.id53_Iris = this.Reader.NameTable.Add("Iris");
            this.id14_ImagingSettings20 = this.Reader.NameTable.Add("ImagingSettings20");
            this.id37_AutoFocusMode = this.Reader.NameTable.Add("AutoFocusMode");
            this.id58_left = this.Reader.NameTable.Add("left");
            this.id5_VideoSource = this.Reader.NameTable.Add("VideoSource");
            // Schema namespace shared by the contents of VideoSource and all the nested types
            // below it.
            this.id6_Item = this.Reader.NameTable.Add("http://www.onvif.org/ver10/schema");
            this.id54_Rectangle = this.Reader.NameTable.Add("Rectangle");
            this.id40_FarLimit = this.Reader.NameTable.Add("FarLimit");
            this.id35_WideDynamicRange20 = this.Reader.NameTable.Add("WideDynamicRange20");
            this.id48_MaxGain = this.Reader.NameTable.Add("MaxGain");
            // Media WSDL namespace, used only for the root element and its VideoSources children.
            this.id2_Item = this.Reader.NameTable.Add("http://www.onvif.org/ver10/media/wsdl");
            this.id12_VideoSourceExtension = this.Reader.NameTable.Add("VideoSourceExtension");
            this.id56_top = this.Reader.NameTable.Add("top");
            this.id59_BacklightCompensation20 = this.Reader.NameTable.Add("BacklightCompensation20");
            this.id45_MinExposureTime = this.Reader.NameTable.Add("MinExposureTime");
            this.id49_MinIris = this.Reader.NameTable.Add("MinIris");
            this.id10_Imaging = this.Reader.NameTable.Add("Imaging");
            this.id43_Priority = this.Reader.NameTable.Add("Priority");
            this.id20_Focus = this.Reader.NameTable.Add("Focus");
        }
    }
}
