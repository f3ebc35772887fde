/*
 * Turns a GetProfilesResponse XML document into a tree of objects in one forward pass over the
 * inherited XmlReader. The public entry point checks the root element and hands off to a chain of
 * private readers: response, then a list of MediaProfile, then ConfigurationSet, then one reader
 * per configuration kind. Each reader checks any xsi:type, collects attributes, loops over child
 * elements and sends each known name to the matching child reader. It then consumes its own end
 * tag. Every method shares the one reader position, so each must leave the reader just past its
 * own element before returning.
 */
namespace Ion.Services.Web.OnVif.Media2.Common.Serializers.GetProfilesResponse {
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.Xml;
    
    
    public partial class XmlSerializationReaderGetProfilesResponse : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Every read method compares these name fields with Reader.LocalName and
        /// Reader.NamespaceURI by reference, not by string equality. A match therefore needs a
        /// field to hold the same atomized instance the reader's name table returns. A field
        /// holding an equal but separate string would fail every comparison, and those elements
        /// would be sent to the unknown-node or Any paths.
        /// </summary>
        private string id30_Events;
        
        private string id113_Resolution;
        
        private string id18_AudioOutput;
        
        private string id118_FrameRateLimit;
        
        private string id108_Bitrate;
        
        private string id141_LensOffset;
        
        private string id44_ItemListExtension;
        
        private string id35_MetadataConfigurationExtension;
        
        private string id115_Quality;
        
        private string id97_Vector1D;
        
        private string id12_AudioSource;
        
        private string id125_VideoSourceConfiguration;
        
        private string id103_RuleEngineConfiguration;
        
        private string id1_GetProfilesResponse;
        
        private string id60_PTZFilter;
        
        private string id63_PTZConfiguration;
        
        private string id26_OutputLevel;
        
        private string id21_Item;
        
        private string id70_Item;
        
        private string id55_Filter;
        
        private string id56_SubscriptionPolicy;
        
        private string id119_BitrateLimit;
        
        private string id36_AnalyticsModule;
        
        private string id121_Width;
        
        private string id24_OutputToken;
        
        private string id20_AudioDecoderConfiguration;
        
        private string id92_Space2DDescription;
        
        private string id11_VideoSource;
        
        private string id37_Item;
        
        private string id58_Item;
        
        private string id46_MulticastConfiguration;
        
        private string id109_SampleRate;
        
        private string id133_FocalLength;
        
        private string id50_AutoStart;
        
        private string id34_Extension;
        
        private string id140_Transmittance;
        
        private string id100_Vector2D;
        
        private string id136_XFactor;
        
        private string id2_Item;
        
        private string id96_Zoom;
        
        private string id61_Status;
        
        private string id75_DefaultPTZTimeout;
        
        private string id91_Max;
        
        private string id77_ZoomLimits;
        
        private string id51_IPAddress;
        
        private string id134_Offset;
        
        private string id112_Profile;
        
        private string id38_Config;
        
        private string id4_Profiles;
        
        private string id42_SimpleItem;
        
        private string id45_Value;
        
        private string id79_PTControlDirection;
        
        private string id64_MoveRamp;
        
        private string id120_VideoResolution2;
        
        private string id69_Item;
        
        private string id95_PanTilt;
        
        private string id94_PTZSpeed;
        
        private string id65_PresetRamp;
        
        private string id68_Item;
        
        private string id126_Bounds;
        
        private string id23_AudioOutputConfiguration;
        
        private string id28_CompressionType;
        
        private string id82_Reverse;
        
        private string id137_LensProjection;
        
        private string id19_AudioDecoder;
        
        private string id9_Configurations;
        
        private string id130_LensDescription;
        
        private string id128_Rotate;
        
        private string id80_PTZConfigurationExtension2;
        
        private string id5_MediaProfile;
        
        private string id17_Metadata;
        
        private string id129_Item;
        
        private string id99_space;
        
        private string id48_Port;
        
        private string id142_Degree;
        
        private string id71_Item;
        
        private string id15_Analytics;
        
        private string id143_RotateExtension;
        
        private string id57_FilterType;
        
        private string id16_PTZ;
        
        private string id22_UseCount;
        
        private string id14_AudioEncoder;
        
        private string id131_SceneOrientation;
        
        private string id52_IPv4Address;
        
        private string id87_URI;
        
        private string id123_AudioSourceConfiguration;
        
        private string id31_Multicast;
        
        private string id67_NodeToken;
        
        private string id43_ElementItem;
        
        private string id7_fixed;
        
        private string id122_Height;
        
        private string id84_Mode;
        
        private string id138_Angle;
        
        private string id62_Position;
        
        private string id3_Item;
        
        private string id49_TTL;
        
        private string id25_SendPrimacy;
        
        private string id145_width;
        
        private string id76_PanTiltLimits;
        
        private string id72_Item;
        
        private string id81_EFlip;
        
        private string id139_Radius;
        
        private string id110_VideoEncoder2Configuration;
        
        private string id90_Min;
        
        private string id78_PTZConfigurationExtension;
        
        private string id41_ItemList;
        
        private string id127_Item;
        
        private string id8_Name;
        
        private string id33_AnalyticsEngineConfiguration;
        
        private string id116_VideoRateControl2;
        
        private string id13_VideoEncoder;
        
        private string id105_Item;
        
        private string id59_EventFilter;
        
        private string id39_Type;
        
        private string id102_VideoAnalyticsConfiguration;
        
        private string id85_Range;
        
        private string id104_Rule;
        
        private string id111_GovLength;
        
        private string id107_Encoding;
        
        private string id53_IPv6Address;
        
        private string id66_PresetTourRamp;
        
        private string id40_Parameters;
        
        private string id47_Address;
        
        private string id144_IntRectangle;
        
        private string id89_FloatRange;
        
        private string id114_RateControl;
        
        private string id74_DefaultPTZSpeed;
        
        private string id32_SessionTimeout;
        
        private string id124_SourceToken;
        
        private string id86_Space1DDescription;
        
        private string id98_x;
        
        private string id101_y;
        
        private string id93_YRange;
        
        private string id146_height;
        
        private string id83_PTControlDirectionExtension;
        
        private string id117_ConstantBitRate;
        
        private string id73_Item;
        
        private string id6_token;
        
        private string id54_EventSubscription;
        
        private string id27_MetadataConfiguration;
        
        private string id10_ConfigurationSet;
        
        private string id135_Projection;
        
        private string id29_PTZStatus;
        
        private string id106_AudioEncoder2Configuration;
        
        private string id88_XRange;
        
        private string id132_Orientation;
        
        /// <summary>
        /// Returns the deserialized response as object. It returns null when the first content node
        /// is not an element, for example at end of input.
        /// </summary>
        public object Read86_GetProfilesResponse() {
            object o = null;
            // MoveToContent skips the XML declaration, whitespace, comments and processing
            // instructions, so the check below sees the real root.
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // The root must match both local name and namespace. A GetProfilesResponse root in
                // some other namespace throws rather than being read.
                if (((object)(Reader.LocalName) == (object)(id1_GetProfilesResponse) 
                            && (object)(Reader.NamespaceURI) == (object)(id2_Item))) {
                    // With isNullable false, xsi:nil on the root is not checked. With checkType
                    // true, an xsi:type on the root is still checked.
                    o = Read85_GetProfilesResponse(false, true);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                // Non-element content is passed to UnknownNode with no owning object. The quoted
                // name only appears in reports about what was expected, and o stays null.
                UnknownNode(null, "http://www.onvif.org/ver20/media/wsdl:GetProfilesResponse");
            }
            return (object)o;
        }
        
        /// <summary>
        /// The caller must have the reader on this element's start tag. On return the reader is
        /// past the matching end tag. Null is returned only when isNullable is true and the element
        /// carries xsi:nil.
        /// </summary>
        private Ion.Services.Web.OnVif.Media2.GetProfilesResponse Read85_GetProfilesResponse(bool isNullable, bool checkType) {
            // GetXsiType reads the xsi:type attribute if present. An absent attribute yields null,
            // which passes the check below.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
                // A declared type must match this exact name and namespace. Any other xsi:type
                // value, including a derived type, throws.
                if (!(xsiType == null)) {
                    if ((((object)(xsiType.Name) != (object)(id3_Item)) 
                                || ((object)(xsiType.Namespace) != (object)(id2_Item)))) {
                        throw CreateUnknownTypeException(xsiType);
                    }
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Media2.GetProfilesResponse o = new Ion.Services.Web.OnVif.Media2.GetProfilesResponse();
            // a_0 is a growing buffer and ca_0 its fill count. EnsureArrayIndex allocates 32 slots
            // on first use and doubles the array when full. ShrinkArray trims it to the count.
            // With 40 profiles, the buffer starts at 32, grows to 64 at the 33rd profile and ends
            // as a 40-element array.
            MediaProfile[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            // The response element has no known attributes. Anything other than a namespace
            // declaration goes to UnknownNode and is not stored.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            // MoveToElement brings the reader back from its last attribute to the element itself.
            // IsEmptyElement and ReadStartElement need the reader on the element.
            Reader.MoveToElement();
            // For <GetProfilesResponse/>, Skip consumes the element. a_0 is still null, and
            // ShrinkArray with isNullable true returns null rather than an empty array, so
            // Profiles is null when there are no profiles.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Profiles = ((MediaProfile[])(ShrinkArray(a_0, ca_0, typeof(MediaProfile), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            // The loop ends at this element's end tag. The None test also ends it on truncated
            // input instead of reading past the end.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((object)(Reader.LocalName) == (object)(id4_Profiles)) 
                                && ((object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                        // Each Profiles child is appended in document order with no upper limit.
                        // Later profiles never replace earlier ones.
                        a_0 = ((MediaProfile[])(EnsureArrayIndex(a_0, ca_0, typeof(MediaProfile))));
                        a_0[ca_0++] = Read84_MediaProfile(false, true);
                    }
                    else {
                        // UnknownNode consumes the unexpected element. It raises the serializer's
                        // unknown-node events when handlers are attached, and otherwise skips.
                        // Either way the loop keeps advancing, and the element's content is
                        // dropped.
                        UnknownNode((object)o, "http://www.onvif.org/ver20/media/wsdl:Profiles");
                    }
                }
                else {
                    // Stray non-element nodes, such as text between profiles, are reported and
                    // consumed the same way.
                    UnknownNode((object)o, "http://www.onvif.org/ver20/media/wsdl:Profiles");
                }
                // MoveToContent skips whitespace and comments between siblings, so the loop test
                // sees the next element or the end tag.
                Reader.MoveToContent();
                // CheckReaderCount tracks reader progress across iterations. A loop body that
                // stopped moving the reader fails instead of spinning forever.
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // An element with content but no Profiles children also ends with Profiles set to
            // null, because a_0 was never allocated.
            o.Profiles = ((MediaProfile[])(ShrinkArray(a_0, ca_0, typeof(MediaProfile), true)));
            // ReadEndElement consumes this element's end tag, so the caller resumes at whatever
            // follows.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads one MediaProfile element: the token and fixed attributes, then the Name and
        /// Configurations children. Extra attributes are preserved in AnyAttr, but unknown child
        /// elements are discarded.
        /// </summary>
        private MediaProfile Read84_MediaProfile(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
                if (!(xsiType == null)) {
                    if ((((object)(xsiType.Name) != (object)(id5_MediaProfile)) 
                                || ((object)(xsiType.Namespace) != (object)(id2_Item)))) {
                        throw CreateUnknownTypeException(xsiType);
                    }
                }
            }
            if (isNull) {
                return null;
            }
            MediaProfile o = new MediaProfile();
            System.Xml.XmlAttribute[] a_3 = null;
            int ca_3 = 0;
            // Slots 0 and 1 mark the Name and Configurations elements as read, and slots 2 and 3
            // mark the token and fixed attributes. After the first match, a repeated <Name> fails
            // its test and falls through to the unknown branch, so the first value wins.
            bool[] paramsRead = new bool[5];
            while (Reader.MoveToNextAttribute()) {
                if ((!paramsRead[2] 
                            && ((object)(Reader.LocalName) == (object)(id6_token) 
                            && (object)(Reader.NamespaceURI) == (object)(id3_Item)))) {
                    // The token value is stored exactly as written, with no whitespace
                    // normalization.
                    o.token = Reader.Value;
                    paramsRead[2] = true;
                }
                else if ((!paramsRead[3] 
                            && ((object)(Reader.LocalName) == (object)(id7_fixed) 
                            && (object)(Reader.NamespaceURI) == (object)(id3_Item)))) {
                    // XmlConvert.ToBoolean accepts true, false, 1 or 0, allowing surrounding
                    // whitespace. A value such as yes throws FormatException and aborts the whole
                    // deserialization.
                    o.@fixed = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    // fixedSpecified records that the attribute was present, so an absent
                    // attribute can be told apart from fixed="false".
                    o.fixedSpecified = true;
                    paramsRead[3] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    // Any other non-namespace attribute is built into an XmlAttribute through
                    // Document.ReadNode and kept, so extension attributes survive.
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    a_3 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_3, ca_3, typeof(System.Xml.XmlAttribute))));
                    a_3[ca_3++] = attr;
                }
            }
            // AnyAttr is set before the empty-element return, so an attribute-only <Profiles .../>
            // keeps its extra attributes. No attributes are read after this point, so the later
            // assignments store the same contents.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(id8_Name) 
                                && (object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                        // ReadElementString returns the text content and moves past the end tag.
                        // An element with child elements inside would throw instead.
                        o.Name = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if ((!paramsRead[1] 
                                && ((object)(Reader.LocalName) == (object)(id9_Configurations) 
                                && (object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                        // Read83_ConfigurationSet reads the whole nested subtree and returns with
                        // the reader past </Configurations>.
                        o.Configurations = Read83_ConfigurationSet(false, true);
                        paramsRead[1] = true;
                    }
                    else {
                        // Unknown or repeated child elements are consumed here and lost.
                        // ConfigurationSet instead keeps them as raw XML.
                        UnknownNode((object)o, "http://www.onvif.org/ver20/media/wsdl:Name, http://www.onvif.org/" +
                                "ver20/media/wsdl:Configurations");
                    }
                }
                else {
                    UnknownNode((object)o, "http://www.onvif.org/ver20/media/wsdl:Name, http://www.onvif.org/" +
                            "ver20/media/wsdl:Configurations");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a configuration set. Each recognized child goes into its own property, and every
        /// unrecognized child element and every attribute is kept as raw XML.
        /// </summary>
        private ConfigurationSet Read83_ConfigurationSet(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
                if (!(xsiType == null)) {
                    if ((((object)(xsiType.Name) != (object)(id10_ConfigurationSet)) 
                                || ((object)(xsiType.Namespace) != (object)(id2_Item)))) {
                        throw CreateUnknownTypeException(xsiType);
                    }
                }
            }
            if (isNull) {
                return null;
            }
            ConfigurationSet o = new ConfigurationSet();
            // a_11 collects unrecognized child elements for Any, and a_13 collects attributes for
            // AnyAttr. Both use the same grow-then-trim buffering as the profile list.
            System.Xml.XmlElement[] a_11 = null;
            int ca_11 = 0;
            System.Xml.XmlAttribute[] a_13 = null;
            int ca_13 = 0;
            bool[] paramsRead = new bool[11];
            // This type defines no attributes of its own, so every attribute except namespace
            // declarations is captured.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    a_13 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_13, ca_13, typeof(System.Xml.XmlAttribute))));
                    a_13[ca_13++] = attr;
                }
            }
            // Any is set while a_11 is still null. An empty <Configurations/> therefore leaves Any
            // null rather than an empty array.
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_11, ca_11, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_13, ca_13, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_13, ca_13, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_11, ca_11, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Child order is not enforced; AudioSource before VideoSource is accepted.
                    // Each slot allows one occurrence. Given two <VideoSource> children, the first
                    // fills VideoSource and the second reaches the final else and is stored in
                    // Any.
                    if ((!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(id11_VideoSource) 
                                && (object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                        // Child readers are called with isNullable false, so xsi:nil on a child is
                        // not read as a null value.
                        o.VideoSource = Read82_VideoSourceConfiguration(false, true);
                        paramsRead[0] = true;
                    }
                    else if ((!paramsRead[1] 
                                && ((object)(Reader.LocalName) == (object)(id12_AudioSource) 
                                && (object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                        o.AudioSource = Read66_AudioSourceConfiguration(false, true);
                        paramsRead[1] = true;
                    }
                    else if ((!paramsRead[2] 
                                && ((object)(Reader.LocalName) == (object)(id13_VideoEncoder) 
                                && (object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                        o.VideoEncoder = Read69_VideoEncoder2Configuration(false, true);
                        paramsRead[2] = true;
                    }
                    else if ((!paramsRead[3] 
                                && ((object)(Reader.LocalName) == (object)(id14_AudioEncoder) 
                                && (object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                        o.AudioEncoder = Read63_AudioEncoder2Configuration(false, true);
                        paramsRead[3] = true;
                    }
                    else if ((!paramsRead[4] 
                                && ((object)(Reader.LocalName) == (object)(id15_Analytics) 
                                && (object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                        o.Analytics = Read29_VideoAnalyticsConfiguration(false, true);
                        paramsRead[4] = true;
                    }
                    else if ((!paramsRead[5] 
                                && ((object)(Reader.LocalName) == (object)(id16_PTZ) 
                                && (object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                        o.PTZ = Read52_PTZConfiguration(false, true);
                        paramsRead[5] = true;
                    }
                    else if ((!paramsRead[6] 
                                && ((object)(Reader.LocalName) == (object)(id17_Metadata) 
                                && (object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                        o.Metadata = Read62_MetadataConfiguration(false, true);
                        paramsRead[6] = true;
                    }
                    else if ((!paramsRead[7] 
                                && ((object)(Reader.LocalName) == (object)(id18_AudioOutput) 
                                && (object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                        o.AudioOutput = Read54_AudioOutputConfiguration(false, true);
                        paramsRead[7] = true;
                    }
                    else if ((!paramsRead[8] 
                                && ((object)(Reader.LocalName) == (object)(id19_AudioDecoder) 
                                && (object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                        o.AudioDecoder = Read53_AudioDecoderConfiguration(false, true);
                        paramsRead[8] = true;
                    }
                    else {
                        // ReadXmlNode(false) reads the whole subtree, descendants included, into
                        // an XmlElement and moves past it. Known names in another namespace also
                        // end up here.
                        a_11 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_11, ca_11, typeof(System.Xml.XmlElement))));
                        a_11[ca_11++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    // Only non-element nodes such as stray text reach UnknownNode here, because
                    // every element is handled by a branch above.
                    UnknownNode((object)o, "http://www.onvif.org/ver20/media/wsdl:VideoSource, http://www.onvif" +
                            ".org/ver20/media/wsdl:AudioSource, http://www.onvif.org/ver20/media/wsdl:Video" +
                            "Encoder, http://www.onvif.org/ver20/media/wsdl:AudioEncoder, http://www.onvif" +
                            ".org/ver20/media/wsdl:Analytics, http://www.onvif.org/ver20/media/wsdl:PTZ, ht" +
                            "tp://www.onvif.org/ver20/media/wsdl:Metadata, http://www.onvif.org/ver20/media" +
                            "/wsdl:AudioOutput, http://www.onvif.org/ver20/media/wsdl:AudioDecoder");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            // The final arrays are trimmed to their exact counts. For example, three unrecognized
            // children give a three-element Any.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_13, ca_13, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_11, ca_11, typeof(System.Xml.XmlElement), true)));
            // The end tag is consumed only after both arrays are stored, so the set is complete
            // when control returns to the profile reader.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an audio decoder configuration: a token attribute and Name and UseCount children,
        /// with all other attributes and elements kept in AnyAttr and Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.AudioDecoderConfiguration Read53_AudioDecoderConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
                if (!(xsiType == null)) {
                    // The type check and child elements here use the id21_Item namespace, while
                    // the token attribute is matched against id3_Item.
                    if ((((object)(xsiType.Name) != (object)(id20_AudioDecoderConfiguration)) 
                                || ((object)(xsiType.Namespace) != (object)(id21_Item)))) {
                        throw CreateUnknownTypeException(xsiType);
                    }
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.AudioDecoderConfiguration o = new Ion.Services.Web.OnVif.Common.AudioDecoderConfiguration();
            System.Xml.XmlElement[] a_8 = null;
            int ca_8 = 0;
            System.Xml.XmlAttribute[] a_9 = null;
            int ca_9 = 0;
            // Slot 0 marks Name, slot 1 UseCount and slot 2 the token attribute. A second
            // occurrence of any of them is captured as raw XML rather than overwriting the first.
            bool[] paramsRead = new bool[5];
            while (Reader.MoveToNextAttribute()) {
                if ((!paramsRead[2] 
                            && ((object)(Reader.LocalName) == (object)(id6_token) 
                            && (object)(Reader.NamespaceURI) == (object)(id3_Item)))) {
                    o.token = Reader.Value;
                    paramsRead[2] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    a_9 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_9, ca_9, typeof(System.Xml.XmlAttribute))));
                    a_9[ca_9++] = attr;
                }
            }
            // Setting Any and AnyAttr before the empty check means a childless element still
            // returns with both arrays in place. Any is null and AnyAttr holds whatever attributes
            // were collected.
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_8, ca_8, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_9, ca_9, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_9, ca_9, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_8, ca_8, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(id8_Name) 
                                && (object)(Reader.NamespaceURI) == (object)(id21_Item)))) {
                        o.Name = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if ((!paramsRead[1] 
                                && ((object)(Reader.LocalName) == (object)(id22_UseCount) 
                                && (object)(Reader.NamespaceURI) == (object)(id21_Item)))) {
                        // XmlConvert.ToInt32 allows surrounding whitespace and a sign, so " 7 "
                        // gives 7. A value of 3.5 throws FormatException, and 2147483648 throws
                        // OverflowException, ending deserialization.
                        o.UseCount = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else {
                        a_8 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_8, ca_8, typeof(System.Xml.XmlElement))));
                        // Unknown and repeated children are preserved in document order in Any,
                        // not dropped.
                        a_8[ca_8++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    // Only non-element nodes reach this report; the listed names just describe
                    // what was expected.
                    UnknownNode((object)o, "http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/" +
                            "schema:UseCount");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_9, ca_9, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_8, ca_8, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an audio output configuration: a token attribute and Name, UseCount, OutputToken,
        /// SendPrimacy and OutputLevel children. The extra-content handling is the same as in the
        /// decoder reader.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.AudioOutputConfiguration Read54_AudioOutputConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
                if (!(xsiType == null)) {
                    if ((((object)(xsiType.Name) != (object)(id23_AudioOutputConfiguration)) 
                                || ((object)(xsiType.Namespace) != (object)(id21_Item)))) {
                        throw CreateUnknownTypeException(xsiType);
                    }
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.AudioOutputConfiguration o = new Ion.Services.Web.OnVif.Common.AudioOutputConfiguration();
            System.Xml.XmlElement[] a_11 = null;
            int ca_11 = 0;
            System.Xml.XmlAttribute[] a_12 = null;
            int ca_12 = 0;
            // Slots 0 and 1 mark Name and UseCount, slot 2 the token attribute, and slots 3 to 5
            // OutputToken, SendPrimacy and OutputLevel. Each child is accepted once, and later
            // duplicates go to Any.
            bool[] paramsRead = new bool[8];
            while (Reader.MoveToNextAttribute()) {
                if ((!paramsRead[2] 
                            && ((object)(Reader.LocalName) == (object)(id6_token) 
                            && (object)(Reader.NamespaceURI) == (object)(id3_Item)))) {
                    o.token = Reader.Value;
                    paramsRead[2] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    a_12 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_12, ca_12, typeof(System.Xml.XmlAttribute))));
                    a_12[ca_12++] = attr;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_11, ca_11, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_12, ca_12, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_12, ca_12, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_11, ca_11, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations4 = 0;
            int readerCount4 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(id8_Name) 
                                && (object)(Reader.NamespaceURI) == (object)(id21_Item)))) {
                        o.Name = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if ((!paramsRead[1] 
                                && ((object)(Reader.LocalName) == (object)(id22_UseCount) 
                                && (object)(Reader.NamespaceURI) == (object)(id21_Item)))) {
                        o.UseCount = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if ((!paramsRead[3] 
                                && ((object)(Reader.LocalName) == (object)(id24_OutputToken) 
                                && (object)(Reader.NamespaceURI) == (object)(id21_Item)))) {
                        // OutputToken is kept verbatim, unlike SendPrimacy below.
                        o.OutputToken = Reader.ReadElementString();
                        paramsRead[3] = true;
                    }
                    else if ((!paramsRead[4] 
                                && ((object)(Reader.LocalName) == (object)(id25_SendPrimacy) 
                                && (object)(Reader.NamespaceURI) == (object)(id21_Item)))) {
                        // CollapseWhitespace normalizes the element text, so surrounding spaces in
                        // "  value  " do not reach SendPrimacy.
                        o.SendPrimacy = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[4] = true;
                    }
                    else if ((!paramsRead[5] 
                                && ((object)(Reader.LocalName) == (object)(id26_OutputLevel) 
                                && (object)(Reader.NamespaceURI) == (object)(id21_Item)))) {
                        // OutputLevel follows the same integer rules as UseCount. Non-numeric or
                        // out-of-range text throws and aborts the read.
                        o.OutputLevel = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[5] = true;
                    }
                    else {
                        a_11 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_11, ca_11, typeof(System.Xml.XmlElement))));
                        // Any element not matched above, such as a second OutputLevel, is stored
                        // whole as an XmlElement.
                        a_11[ca_11++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    UnknownNode((object)o, "http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/" +
                            "schema:UseCount, http://www.onvif.org/ver10/schema:OutputToken, http://www.onv" +
                            "if.org/ver10/schema:SendPrimacy, http://www.onvif.org/ver10/schema:OutputLevel" +
                            "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            // Both buffers are trimmed to their counts before the end tag is consumed. The caller
            // then resumes after </AudioOutput> with a fully populated object.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_12, ca_12, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_11, ca_11, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
    }
}
