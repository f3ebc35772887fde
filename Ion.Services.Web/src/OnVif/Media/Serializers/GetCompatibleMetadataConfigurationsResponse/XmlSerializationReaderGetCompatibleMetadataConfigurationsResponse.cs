/*
 * Builds a GetCompatibleMetadataConfigurationsResponse object graph from XML by reading an
 * XmlReader forward once. Read75_Item is the public entry: it checks the root element and hands
 * off to Read74_Item, which reads each Configurations child through Read73_MetadataConfiguration.
 * That method then descends into the PTZ, event, multicast, analytics and extension readers. The
 * readers share one shape: optional nil and xsi:type checks, a pass over attributes, an early
 * return for a self-closing element, then a loop over children that stops at the matching end tag.
 * Names are compared by reference against strings that InitIDs adds to Reader.NameTable, so
 * InitIDs must run on the same reader before any Read method.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetCompatibleMetadataConfigurationsResponse {
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Derives from XmlSerializationReader. Its Reader property supplies the XmlReader being
    /// consumed, and its Document property builds the raw XmlElement and XmlAttribute nodes kept as
    /// open content. The only state this class adds is the set of name strings held in the id
    /// fields, and every Read method depends on them.
    /// </summary>
    public class XmlSerializationReaderGetCompatibleMetadataConfigurationsResponse : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Each id field holds the string returned by Reader.NameTable.Add in InitIDs. The reader
        /// hands back those same instances for matching names, so the Read methods compare
        /// LocalName and NamespaceURI after a cast to object, which tests identity rather than
        /// characters. A field that is still null, or that came from another NameTable, never
        /// matches.
        /// </summary>
        private string id33_IPAddress;
        
        private string id40_Item;
        
        /// <summary>
        /// id3_Item is the namespace compared against for the token, Name, Type and Value
        /// attributes in Read73, Read11, Read8 and Read7.
        /// </summary>
        private string id3_Item;
        
        private string id1_Item;
        
        private string id12_Analytics;
        
        private string id34_IPv4Address;
        
        private string id7_token;
        
        private string id37_Filter;
        
        private string id30_Port;
        
        private string id44_Position;
        
        private string id4_Configurations;
        
        private string id41_EventFilter;
        
        private string id18_AnalyticsModule;
        
        private string id13_Multicast;
        
        private string id19_Item;
        
        private string id16_Extension;
        
        private string id28_MulticastConfiguration;
        
        /// <summary>
        /// id2_Item is the namespace required of the root response element and of its
        /// Configurations children; the nested readers use id6_Item instead.
        /// </summary>
        private string id2_Item;
        
        private string id31_TTL;
        
        private string id20_Config;
        
        private string id35_IPv6Address;
        
        private string id8_Name;
        
        private string id36_EventSubscription;
        
        private string id43_Status;
        
        private string id42_PTZFilter;
        
        private string id15_AnalyticsEngineConfiguration;
        
        private string id22_Parameters;
        
        private string id23_ItemList;
        
        private string id38_SubscriptionPolicy;
        
        private string id10_PTZStatus;
        
        private string id24_SimpleItem;
        
        private string id14_SessionTimeout;
        
        private string id21_Type;
        
        private string id27_Value;
        
        /// <summary>
        /// id6_Item is the namespace required of every child element matched below a
        /// MetadataConfiguration, and of most of the xsi:type names the readers test.
        /// </summary>
        private string id6_Item;
        
        private string id11_Events;
        
        private string id26_ItemListExtension;
        
        private string id9_UseCount;
        
        private string id5_MetadataConfiguration;
        
        private string id32_AutoStart;
        
        private string id39_FilterType;
        
        private string id29_Address;
        
        private string id25_ElementItem;
        
        private string id17_MetadataConfigurationExtension;
        
        /// <summary>
        /// Public entry point. It returns the response typed as object, or null when no element is
        /// found after the prolog.
        /// </summary>
        public object Read75_Item() {
            object o = null;
            // MoveToContent skips the XML declaration, whitespace, comments and processing
            // instructions, so the test below sees the first real node, which is normally the root
            // element.
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // The root must match both name id1_Item and namespace id2_Item. A root with the
                // right local name in any other namespace fails this test.
                if (((object)(Reader.LocalName) == (object)(this.id1_Item) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    // The root is read as non-nullable and with no xsi:type check, so this branch
                    // always yields an object. An xsi:nil attribute on the root is treated like
                    // any other attribute.
                    o = Read74_Item(false, false);
                }
                else {
                    // Any other root element aborts the whole read with an exception instead of
                    // being skipped, so callers see a failure rather than a null result.
                    throw CreateUnknownNodeException();
                }
            }
            else {
                // This branch is reached when the content holds no element at all, such as an
                // empty stream. The node goes to UnknownNode with the expected qualified name as a
                // hint, and o stays null.
                UnknownNode(null, @"http://www.onvif.org/ver10/media/wsdl:GetCompatibleMetadataConfigurationsResponse");
            }
            return ((object)(o));
        }
        
        /// <summary>
        /// Builds the response object. Its only content is a sequence of Configurations elements,
        /// which are collected into an array.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Media.GetCompatibleMetadataConfigurationsResponse Read74_Item(bool isNullable, bool checkType) {
            // xsiType is read only when checkType is true. Read75_Item passes false, so for the
            // root neither the lookup nor the type test below takes place.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            // When isNullable is set, ReadNull looks for an xsi:nil marker on the element.
            // Otherwise isNull stays false and an object is always built.
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id3_Item) 
                        || (object)(xsiType.Namespace) != (object)(this.id2_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            // The type test runs before this check. So with checkType on, a nil element that
            // carries an unknown xsi:type throws instead of returning null.
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Media.GetCompatibleMetadataConfigurationsResponse o;
            o = new global::Ion.Services.Web.OnVif.Media.GetCompatibleMetadataConfigurationsResponse();
            // a_0 is a growable buffer and ca_0 counts its filled slots. Both start empty, so a
            // response with no children ends with Configurations set to null.
            global::Ion.Services.Web.OnVif.Common.MetadataConfiguration[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            // The response element keeps no attributes of its own. Every attribute other than a
            // namespace declaration is reported to UnknownNode and dropped.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            // MoveToElement brings the reader back from the last attribute to the element node.
            // IsEmptyElement and ReadStartElement both need the reader on that node.
            Reader.MoveToElement();
            // A self-closing element has no content and no end tag. Skip consumes it and the
            // method returns at once, because ReadStartElement and ReadEndElement would otherwise
            // step into nodes that belong to the parent.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                // ShrinkArray with a null buffer and isNullable true returns null. So an empty
                // response element produces a null Configurations array, not a zero-length one.
                o.Configurations = ((global::Ion.Services.Web.OnVif.Common.MetadataConfiguration[])(ShrinkArray(a_0, ca_0, typeof(global::Ion.Services.Web.OnVif.Common.MetadataConfiguration), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            // readerCount0 takes a snapshot of ReaderCount. CheckReaderCount later compares
            // against it so the base class can tell whether a pass of the loop consumed any input.
            int readerCount0 = ReaderCount;
            // The loop stops at the response's end tag, or at NodeType None if the input ends
            // before that tag.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Configurations has no paramsRead guard, so any number of these children are
                    // appended in document order.
                    if (((object)(Reader.LocalName) == (object)(this.id4_Configurations) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                        // EnsureArrayIndex returns a buffer with room at index ca_0, growing it
                        // when it is full. With three Configurations children, ca_0 goes from 0 to
                        // 3.
                        a_0 = ((global::Ion.Services.Web.OnVif.Common.MetadataConfiguration[])(EnsureArrayIndex(a_0, ca_0, typeof(global::Ion.Services.Web.OnVif.Common.MetadataConfiguration))));
                        a_0[ca_0++] = Read73_MetadataConfiguration(false, false);
                    }
                    else {
                        // Elements with another name or namespace go to UnknownNode and are
                        // dropped, and reading continues with the next child.
                        UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/media/wsdl:Configurations");
                    }
                }
                else {
                    // Non-element nodes, such as stray text between the children, take the same
                    // route to UnknownNode.
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/media/wsdl:Configurations");
                }
                // MoveToContent skips whitespace and comments between siblings, so the loop test
                // sees either the next element or the end tag.
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Trims the buffer to exactly ca_0 entries. With three Configurations children the
            // array has length 3, whatever the buffer's capacity was.
            o.Configurations = ((global::Ion.Services.Web.OnVif.Common.MetadataConfiguration[])(ShrinkArray(a_0, ca_0, typeof(global::Ion.Services.Web.OnVif.Common.MetadataConfiguration), true)));
            // Consumes the response's end tag, which leaves the caller's reader positioned after
            // the element.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads one MetadataConfiguration. It takes a token attribute and nine known child
        /// elements, each at most once. Everything else goes into the open-content arrays Any and
        /// AnyAttr.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.MetadataConfiguration Read73_MetadataConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id5_MetadataConfiguration) 
                        || (object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.MetadataConfiguration o;
            o = new global::Ion.Services.Web.OnVif.Common.MetadataConfiguration();
            // a_8 gathers child elements that match no known member, and a_9 gathers unmatched
            // attributes. Each buffer is paired with its own count.
            System.Xml.XmlElement[] a_8 = null;
            int ca_8 = 0;
            System.Xml.XmlAttribute[] a_9 = null;
            int ca_9 = 0;
            // paramsRead marks which single-valued members have been filled. Indices 0, 1, 3 to 7,
            // 9 and 10 track child elements, and index 2 tracks the token attribute.
            bool[] paramsRead = new bool[12];
            while (Reader.MoveToNextAttribute()) {
                // token is matched by name id7_token in namespace id3_Item and is taken only once.
                // A second token attribute fails this test and falls through to AnyAttr.
                if ((!paramsRead[2] 
                            && ((object)(Reader.LocalName) == (object)(this.id7_token) && (object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                    o.token = Reader.Value;
                    paramsRead[2] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    // Any other attribute is copied into Document as an XmlAttribute and kept in
                    // AnyAttr rather than dropped, so foreign attributes survive the read.
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    a_9 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_9, ca_9, typeof(System.Xml.XmlAttribute))));
                    a_9[ca_9++] = attr;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_8, ca_8, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_9, ca_9, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // For a self-closing MetadataConfiguration only token and AnyAttr can be set. Name,
            // UseCount and the other child-backed members keep whatever values the new object
            // starts with.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_9, ca_9, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_8, ca_8, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Each known child is accepted only while its paramsRead flag is clear. A
                    // second Name element fails this test and every later one, so it ends up in
                    // Any as a raw XmlElement.
                    if ((!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(this.id8_Name) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // ReadElementString returns the element's text and advances past its end
                        // tag. It throws if the element contains child elements.
                        o.Name = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if ((!paramsRead[1] 
                                && ((object)(Reader.LocalName) == (object)(this.id9_UseCount) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // XmlConvert.ToInt32 parses XSD integer text independent of culture. For
                        // example, "12" gives 12, while "12.0" or a value beyond the Int32 range
                        // throws and ends the whole read.
                        o.UseCount = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if ((!paramsRead[3] 
                                && ((object)(Reader.LocalName) == (object)(this.id10_PTZStatus) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // The PTZStatus element is read by the PTZFilter reader, so its Status and
                        // Position children become booleans on that object.
                        o.PTZStatus = Read67_PTZFilter(false, false);
                        paramsRead[3] = true;
                    }
                    else if ((!paramsRead[4] 
                                && ((object)(Reader.LocalName) == (object)(this.id11_Events) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // Events is read as an EventSubscription, which can in turn hold a Filter
                        // and a SubscriptionPolicy.
                        o.Events = Read71_EventSubscription(false, false);
                        paramsRead[4] = true;
                    }
                    else if ((!paramsRead[5] 
                                && ((object)(Reader.LocalName) == (object)(this.id12_Analytics) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // AnalyticsSpecified records that the element was present. A bool alone
                        // cannot show this, since false is also its default.
                        o.AnalyticsSpecified = true;
                        // XmlConvert.ToBoolean accepts true, false, 1 and 0. So "1" stores true,
                        // and "yes" throws.
                        o.Analytics = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[5] = true;
                    }
                    else if ((!paramsRead[6] 
                                && ((object)(Reader.LocalName) == (object)(this.id13_Multicast) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // Multicast holds the address, port, TTL and auto-start settings read by
                        // Read5_MulticastConfiguration.
                        o.Multicast = Read5_MulticastConfiguration(false, false);
                        paramsRead[6] = true;
                    }
                    else if ((!paramsRead[7] 
                                && ((object)(Reader.LocalName) == (object)(this.id14_SessionTimeout) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // SessionTimeout is stored as text after CollapseWhitespace. No duration
                        // parsing happens here, so whatever text the element holds is kept.
                        o.SessionTimeout = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[7] = true;
                    }
                    else if ((!paramsRead[9] 
                                && ((object)(Reader.LocalName) == (object)(this.id15_AnalyticsEngineConfiguration) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // AnalyticsEngineConfiguration carries the analytics modules and their
                        // parameter lists, read through Read28_AnalyticsEngineConfiguration.
                        o.AnalyticsEngineConfiguration = Read28_AnalyticsEngineConfiguration(false, false);
                        paramsRead[9] = true;
                    }
                    else if ((!paramsRead[10] 
                                && ((object)(Reader.LocalName) == (object)(this.id16_Extension) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // Extension is read as a MetadataConfigurationExtension, which keeps all
                        // of its children as raw elements.
                        o.Extension = Read72_MetadataConfigurationExtension(false, false);
                        paramsRead[10] = true;
                    }
                    else {
                        // Unmatched elements in any namespace, including repeats of known ones,
                        // are read whole by ReadXmlNode and kept in Any in document order.
                        a_8 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_8, ca_8, typeof(System.Xml.XmlElement))));
                        a_8[ca_8++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    // Text and other non-element nodes between children go to UnknownNode, with
                    // the list of expected child names passed as a hint.
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:UseCount, http://www.onvif.org/ver10/schema:PTZStatus, http://www.onvif.org/ver10/schema:Events, http://www.onvif.org/ver10/schema:Analytics, http://www.onvif.org/ver10/schema:Multicast, http://www.onvif.org/ver10/schema:SessionTimeout, http://www.onvif.org/ver10/schema:AnalyticsEngineConfiguration, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // These assignments replace the ones made after the attribute pass and carry every
            // collected element and attribute. With no extras present, both arrays are null.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_9, ca_9, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_8, ca_8, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a MetadataConfigurationExtension, whose only member filled here is Any. Every
        /// child element, whatever its name or namespace, is kept as an XmlElement.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.MetadataConfigurationExtension Read72_MetadataConfigurationExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id17_MetadataConfigurationExtension) 
                        || (object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.MetadataConfigurationExtension o;
            o = new global::Ion.Services.Web.OnVif.Common.MetadataConfigurationExtension();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            // This type keeps no attributes. Every attribute other than a namespace declaration is
            // reported to UnknownNode.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            // A self-closing Extension element yields an object whose Any is null.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                // There is no name test, so every child element is accepted. An extension holding
                // two child elements ends with Any of length 2.
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement))));
                    a_0[ca_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            // ShrinkArray turns the count into the final array length, or null when ca_0 is still
            // 0.
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an AnalyticsEngineConfiguration. It takes any number of AnalyticsModule children,
        /// one optional Extension, and open attributes.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration Read28_AnalyticsEngineConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id15_AnalyticsEngineConfiguration) 
                        || (object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration o;
            o = new global::Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration();
            global::Ion.Services.Web.OnVif.Common.Config[] a_8 = null;
            int ca_8 = 0;
            // Unlike the extension readers, this method keeps extra attributes in AnyAttr. The
            // AnalyticsModule list uses the a_8 buffer.
            System.Xml.XmlAttribute[] a_9 = null;
            int ca_9 = 0;
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    a_9 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_9, ca_9, typeof(System.Xml.XmlAttribute))));
                    a_9[ca_9++] = attr;
                }
            }
            // This sets provisional arrays from the attribute pass. Both the early return and the
            // normal end assign them again with the final counts.
            o.AnalyticsModule = ((global::Ion.Services.Web.OnVif.Common.Config[])(ShrinkArray(a_8, ca_8, typeof(global::Ion.Services.Web.OnVif.Common.Config), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_9, ca_9, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnalyticsModule = ((global::Ion.Services.Web.OnVif.Common.Config[])(ShrinkArray(a_8, ca_8, typeof(global::Ion.Services.Web.OnVif.Common.Config), true)));
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_9, ca_9, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // AnalyticsModule has no paramsRead guard, so every occurrence appends a
                    // Config. Two modules give an AnalyticsModule array of length 2.
                    if (((object)(Reader.LocalName) == (object)(this.id18_AnalyticsModule) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                        a_8 = ((global::Ion.Services.Web.OnVif.Common.Config[])(EnsureArrayIndex(a_8, ca_8, typeof(global::Ion.Services.Web.OnVif.Common.Config))));
                        a_8[ca_8++] = Read11_Config(false, false);
                    }
                    else if ((!paramsRead[1] 
                                && ((object)(Reader.LocalName) == (object)(this.id16_Extension) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        o.Extension = Read27_Item(false, false);
                        paramsRead[1] = true;
                    }
                    else {
                        // Unknown child elements are dropped here, unlike in
                        // Read73_MetadataConfiguration, where they are kept in Any.
                        UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:AnalyticsModule, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:AnalyticsModule, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            // AnalyticsModule is null when no module element appeared, and AnyAttr is null when
            // there were no foreign attributes.
            o.AnalyticsModule = ((global::Ion.Services.Web.OnVif.Common.Config[])(ShrinkArray(a_8, ca_8, typeof(global::Ion.Services.Web.OnVif.Common.Config), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_9, ca_9, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an AnalyticsEngineConfigurationExtension with the same open shape as
        /// Read72_MetadataConfigurationExtension. Attributes are reported and not kept, and every
        /// child element is collected into Any.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension Read27_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id19_Item) 
                        || (object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension o;
            o = new global::Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            // An empty element returns with Any null, because no child was buffered.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations4 = 0;
            int readerCount4 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                // Every child element is read whole with ReadXmlNode, which also moves the reader
                // past that element.
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement))));
                    a_0[ca_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads one Config. Name and Type come from attributes, and Parameters comes from the
        /// single child element this type allows.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.Config Read11_Config(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id20_Config) 
                        || (object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.Config o;
            o = new global::Ion.Services.Web.OnVif.Common.Config();
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                // Here Name is an attribute in namespace id3_Item, not the child element Name that
                // MetadataConfiguration reads. A repeated Name attribute goes to UnknownNode.
                if ((!paramsRead[1] 
                            && ((object)(Reader.LocalName) == (object)(this.id8_Name) && (object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                    o.Name = Reader.Value;
                    paramsRead[1] = true;
                }
                else if ((!paramsRead[2] 
                            && ((object)(Reader.LocalName) == (object)(this.id21_Type) && (object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                    // ToXmlQualifiedName splits the attribute text at its prefix and resolves that
                    // prefix against the namespace declarations in scope at this element. The
                    // namespace of the result comes from the matching xmlns declaration, not from
                    // the text.
                    o.Type = ToXmlQualifiedName(Reader.Value);
                    paramsRead[2] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    // Other attributes are reported and dropped, with the two expected attribute
                    // names passed as a hint.
                    UnknownNode(((object)(o)), @":Name, :Type");
                }
            }
            Reader.MoveToElement();
            // A self-closing Config returns with Parameters unset and only its attributes applied.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations5 = 0;
            int readerCount5 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Only the first Parameters element is read. A second one goes to UnknownNode
                    // and is dropped, not merged into the first.
                    if ((!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(this.id22_Parameters) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        o.Parameters = Read10_ItemList(false, false);
                        paramsRead[0] = true;
                    }
                    else {
                        UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Parameters");
                    }
                }
                else {
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Parameters");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations5, ref readerCount5);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an ItemList. Repeated SimpleItem and ElementItem children go into separate arrays,
        /// alongside an optional Extension, and any attributes go into AnyAttr.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.ItemList Read10_ItemList(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id23_ItemList) 
                        || (object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.ItemList o;
            o = new global::Ion.Services.Web.OnVif.Common.ItemList();
            global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem[] a_0 = null;
            int ca_0 = 0;
            // Three buffers run side by side, one for each array member, and each has its own
            // count.
            global::Ion.Services.Web.OnVif.Common.ItemListElementItem[] a_1 = null;
            int ca_1 = 0;
            System.Xml.XmlAttribute[] a_2 = null;
            int ca_2 = 0;
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    a_2 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlAttribute))));
                    a_2[ca_2++] = attr;
                }
            }
            o.SimpleItem = ((global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(ShrinkArray(a_0, ca_0, typeof(global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem), true)));
            o.ElementItem = ((global::Ion.Services.Web.OnVif.Common.ItemListElementItem[])(ShrinkArray(a_1, ca_1, typeof(global::Ion.Services.Web.OnVif.Common.ItemListElementItem), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.SimpleItem = ((global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(ShrinkArray(a_0, ca_0, typeof(global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem), true)));
                o.ElementItem = ((global::Ion.Services.Web.OnVif.Common.ItemListElementItem[])(ShrinkArray(a_1, ca_1, typeof(global::Ion.Services.Web.OnVif.Common.ItemListElementItem), true)));
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations6 = 0;
            int readerCount6 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // SimpleItem and ElementItem may appear in any interleaved order, and each
                    // goes to its own array. The sequence Simple, Element, Simple gives a
                    // SimpleItem array of length 2 and an ElementItem array of length 1, with
                    // order kept within each array.
                    if (((object)(Reader.LocalName) == (object)(this.id24_SimpleItem) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                        a_0 = ((global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(EnsureArrayIndex(a_0, ca_0, typeof(global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem))));
                        a_0[ca_0++] = Read7_ItemListSimpleItem(false, false);
                    }
                    else if (((object)(Reader.LocalName) == (object)(this.id25_ElementItem) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                        a_1 = ((global::Ion.Services.Web.OnVif.Common.ItemListElementItem[])(EnsureArrayIndex(a_1, ca_1, typeof(global::Ion.Services.Web.OnVif.Common.ItemListElementItem))));
                        a_1[ca_1++] = Read8_ItemListElementItem(false, false);
                    }
                    else if ((!paramsRead[2] 
                                && ((object)(Reader.LocalName) == (object)(this.id16_Extension) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        o.Extension = Read9_ItemListExtension(false, false);
                        paramsRead[2] = true;
                    }
                    else {
                        // Children that are not SimpleItem, ElementItem or a first Extension are
                        // dropped, including any second Extension.
                        UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:SimpleItem, http://www.onvif.org/ver10/schema:ElementItem, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:SimpleItem, http://www.onvif.org/ver10/schema:ElementItem, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations6, ref readerCount6);
            }
            // Members with no occurrences end up null rather than empty, because ShrinkArray is
            // called with isNullable true.
            o.SimpleItem = ((global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(ShrinkArray(a_0, ca_0, typeof(global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem), true)));
            o.ElementItem = ((global::Ion.Services.Web.OnVif.Common.ItemListElementItem[])(ShrinkArray(a_1, ca_1, typeof(global::Ion.Services.Web.OnVif.Common.ItemListElementItem), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an ItemListExtension. Each child element is kept in Any, and attributes are
        /// reported to UnknownNode.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.ItemListExtension Read9_ItemListExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id26_ItemListExtension) 
                        || (object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.ItemListExtension o;
            o = new global::Ion.Services.Web.OnVif.Common.ItemListExtension();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            // A self-closing ItemListExtension produces an object whose Any is null.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations7 = 0;
            int readerCount7 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement))));
                    a_0[ca_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations7, ref readerCount7);
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an ElementItem: a Name attribute plus one arbitrary XML child, held in the
        /// single-valued Any member.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.ItemListElementItem Read8_ItemListElementItem(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id3_Item) 
                        || (object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.ItemListElementItem o;
            o = new global::Ion.Services.Web.OnVif.Common.ItemListElementItem();
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                // Name is read only once. Any other attribute, including a repeated Name, goes to
                // UnknownNode with Name as the expected hint.
                if ((!paramsRead[1] 
                            && ((object)(Reader.LocalName) == (object)(this.id8_Name) 
                            && (object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                    o.Name = Reader.Value;
                    paramsRead[1] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)), @":Name");
                }
            }
            Reader.MoveToElement();
            // A self-closing ElementItem leaves Any unset.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations8 = 0;
            int readerCount8 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Any holds a single XmlElement, not an array, so each child element replaces
                    // the one before it. With two children, only the second remains.
                    o.Any = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    // Text content of the ElementItem is not stored; it goes to UnknownNode.
                    UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations8, ref readerCount8);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a SimpleItem, whose data lives entirely in its Name and Value attributes.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem Read7_ItemListSimpleItem(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id3_Item) 
                        || (object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem o;
            o = new global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem();
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if ((!paramsRead[0] 
                            && ((object)(Reader.LocalName) == (object)(this.id8_Name) 
                            && (object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                    // Each attribute is taken once, so a duplicate Name or Value attribute goes to
                    // UnknownNode instead of overwriting the first.
                    o.Name = Reader.Value;
                    paramsRead[0] = true;
                }
                else if ((!paramsRead[1] 
                            && ((object)(Reader.LocalName) == (object)(this.id27_Value) 
                            && (object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                    // Value keeps the raw attribute text with no type conversion. Interpreting it
                    // is left to the code that consumes the ItemList.
                    o.Value = Reader.Value;
                    paramsRead[1] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)), @":Name, :Value");
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations9 = 0;
            int readerCount9 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                // No child content is kept. Elements and other nodes alike go to UnknownNode, so a
                // SimpleItem with nested markup still yields only its attributes.
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    UnknownNode(((object)(o)), "");
                }
                else {
                    UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations9, ref readerCount9);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a MulticastConfiguration. Address, Port, TTL and AutoStart are each taken once,
        /// and other elements and attributes are kept in Any and AnyAttr.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.MulticastConfiguration Read5_MulticastConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id28_MulticastConfiguration) 
                        || (object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.MulticastConfiguration o;
            o = new global::Ion.Services.Web.OnVif.Common.MulticastConfiguration();
            System.Xml.XmlElement[] a_4 = null;
            int ca_4 = 0;
            System.Xml.XmlAttribute[] a_5 = null;
            int ca_5 = 0;
            bool[] paramsRead = new bool[6];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    a_5 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_5, ca_5, typeof(System.Xml.XmlAttribute))));
                    a_5[ca_5++] = attr;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_5, ca_5, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_5, ca_5, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations10 = 0;
            int readerCount10 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(this.id29_Address) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // Address is read by Read4_IPAddress, which holds the address family
                        // together with its text form.
                        o.Address = Read4_IPAddress(false, false);
                        paramsRead[0] = true;
                    }
                    else if ((!paramsRead[1] 
                                && ((object)(Reader.LocalName) == (object)(this.id30_Port) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // Port and TTL both parse as Int32 with no range check in this method. Any
                        // Int32 text is stored, while text such as "abc" throws.
                        o.Port = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if ((!paramsRead[2] 
                                && ((object)(Reader.LocalName) == (object)(this.id31_TTL) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        o.TTL = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else if ((!paramsRead[3] 
                                && ((object)(Reader.LocalName) == (object)(this.id32_AutoStart) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // AutoStart uses the same XmlConvert boolean rules as Analytics, so "0"
                        // stores false.
                        o.AutoStart = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[3] = true;
                    }
                    else {
                        // Unrecognised or repeated children are kept in Any. A second Port
                        // element, for example, is preserved there and does not overwrite the
                        // first value.
                        a_4 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_4, ca_4, typeof(System.Xml.XmlElement))));
                        a_4[ca_4++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    // Only non-element nodes reach this branch, because every element is either
                    // matched above or kept in Any.
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Address, http://www.onvif.org/ver10/schema:Port, http://www.onvif.org/ver10/schema:TTL, http://www.onvif.org/ver10/schema:AutoStart");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations10, ref readerCount10);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_5, ca_5, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an IPAddress: the Type enum plus the address text for either family, with each
        /// child taken at most once.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.IPAddress Read4_IPAddress(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id33_IPAddress) 
                        || (object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.IPAddress o;
            o = new global::Ion.Services.Web.OnVif.Common.IPAddress();
            bool[] paramsRead = new bool[3];
            // IPAddress keeps no attributes. Each one other than a namespace declaration is
            // reported to UnknownNode.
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
            int whileIterations11 = 0;
            int readerCount11 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(this.id21_Type) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // The Type text is mapped to IPType by Read3_IPType, which throws for any
                        // text it does not know.
                        o.Type = Read3_IPType(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if ((!paramsRead[1] 
                                && ((object)(Reader.LocalName) == (object)(this.id34_IPv4Address) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // IPv4Address and IPv6Address are filled independently of Type. This
                        // method does not compare them, so the object holds whichever elements
                        // were present.
                        o.IPv4Address = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if ((!paramsRead[2] 
                                && ((object)(Reader.LocalName) == (object)(this.id35_IPv6Address) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        o.IPv6Address = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else {
                        // Unknown or repeated children are dropped, because this method keeps no
                        // buffer for them.
                        UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:IPv4Address, http://www.onvif.org/ver10/schema:IPv6Address");
                    }
                }
                else {
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:IPv4Address, http://www.onvif.org/ver10/schema:IPv6Address");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations11, ref readerCount11);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Maps IPType text by exact, case-sensitive comparison. "IPv4" and "IPv6" map to the
        /// members of the same name. Any other text, including "ipv4" or the value with surrounding
        /// spaces, throws through CreateUnknownConstantException.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.IPType Read3_IPType(string s) {
            switch (s) {
                case @"IPv4":
                    return global::Ion.Services.Web.OnVif.Common.IPType.IPv4;
                case @"IPv6":
                    return global::Ion.Services.Web.OnVif.Common.IPType.IPv6;
                default:
                    throw CreateUnknownConstantException(s, typeof(global::Ion.Services.Web.OnVif.Common.IPType));
            }
        }
        
        /// <summary>
        /// Reads an EventSubscription. It takes an optional Filter and an optional
        /// SubscriptionPolicy, each once, plus open elements and attributes.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.EventSubscription Read71_EventSubscription(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id36_EventSubscription) 
                        || (object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.EventSubscription o;
            o = new global::Ion.Services.Web.OnVif.Common.EventSubscription();
            System.Xml.XmlElement[] a_2 = null;
            int ca_2 = 0;
            System.Xml.XmlAttribute[] a_3 = null;
            int ca_3 = 0;
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    a_3 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_3, ca_3, typeof(System.Xml.XmlAttribute))));
                    a_3[ca_3++] = attr;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations12 = 0;
            int readerCount12 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(this.id37_Filter) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // Filter is read with checkType false, so it is always built as the base
                        // FilterType. An xsi:type attribute on it is handled as an ordinary
                        // attribute there.
                        o.Filter = Read69_FilterType(false, false);
                        paramsRead[0] = true;
                    }
                    else if ((!paramsRead[1] 
                                && ((object)(Reader.LocalName) == (object)(this.id38_SubscriptionPolicy) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // SubscriptionPolicy is read by Read70_Item, which keeps its content only
                        // as raw elements.
                        o.SubscriptionPolicy = Read70_Item(false, false);
                        paramsRead[1] = true;
                    }
                    else {
                        // Unrecognised or repeated children are kept whole in Any, in document
                        // order, next to the typed members.
                        a_2 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlElement))));
                        a_2[ca_2++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Filter, http://www.onvif.org/ver10/schema:SubscriptionPolicy");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations12, ref readerCount12);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads the SubscriptionPolicy. Every child element is stored in Any, and attributes other
        /// than namespace declarations are reported rather than kept.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.EventSubscriptionSubscriptionPolicy Read70_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id3_Item) 
                        || (object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.EventSubscriptionSubscriptionPolicy o;
            o = new global::Ion.Services.Web.OnVif.Common.EventSubscriptionSubscriptionPolicy();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            // An empty policy element produces an object whose Any is null.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations13 = 0;
            int readerCount13 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement))));
                    a_0[ca_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations13, ref readerCount13);
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a FilterType, whose content is entirely open: every child element is kept in Any.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.FilterType Read69_FilterType(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            // With checkType on, an xsi:type that does not name id39_FilterType in namespace
            // id40_Item gets one more test. EventFilter in id6_Item switches to
            // Read68_EventFilter, and any other type throws.
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id39_FilterType) 
                        || (object)(xsiType.Namespace) != (object)(this.id40_Item)))) {
                if (((object)(xsiType.Name) == (object)(this.id41_EventFilter) 
                            && (object)(xsiType.Namespace) == (object)(this.id6_Item))) {
                    // isNullable is passed on but checkType is false, so the EventFilter reader
                    // does not repeat the xsi:type test just made here.
                    return Read68_EventFilter(isNullable, false);
                }
                else {
                    throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.FilterType o;
            o = new global::Ion.Services.Web.OnVif.Common.FilterType();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            // FilterType keeps no attributes. Each non-namespace attribute is reported to
            // UnknownNode.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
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
            int whileIterations14 = 0;
            int readerCount14 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement))));
                    a_0[ca_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations14, ref readerCount14);
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an EventFilter. Unlike its base FilterType, it also keeps foreign attributes in
        /// AnyAttr, and every child element goes to Any.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.EventFilter Read68_EventFilter(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id41_EventFilter) 
                        || (object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.EventFilter o;
            o = new global::Ion.Services.Web.OnVif.Common.EventFilter();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] a_2 = null;
            int ca_2 = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    // Each attribute becomes an XmlAttribute owned by Document before it is
                    // buffered, so it can be stored after the reader moves on.
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    a_2 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlAttribute))));
                    a_2[ca_2++] = attr;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations15 = 0;
            int readerCount15 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                // There is no name test, so all child elements, in any namespace, are collected in
                // document order.
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement))));
                    a_0[ca_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations15, ref readerCount15);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a PTZFilter: two optional boolean children, Status and Position, plus any
        /// attributes in AnyAttr.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.PTZFilter Read67_PTZFilter(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id42_PTZFilter) 
                        || (object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.PTZFilter o;
            o = new global::Ion.Services.Web.OnVif.Common.PTZFilter();
            System.Xml.XmlAttribute[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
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
            int whileIterations16 = 0;
            int readerCount16 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(this.id43_Status) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // Status and Position are plain bools with no Specified flag. An absent
                        // element therefore cannot be told apart from one holding the object's
                        // starting value.
                        o.Status = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if ((!paramsRead[1] 
                                && ((object)(Reader.LocalName) == (object)(this.id44_Position) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        o.Position = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else {
                        // Other children are dropped. A repeated Status also lands here and does
                        // not overwrite the first value.
                        UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Status, http://www.onvif.org/ver10/schema:Position");
                    }
                }
                else {
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Status, http://www.onvif.org/ver10/schema:Position");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations16, ref readerCount16);
            }
            // AnyAttr is null when no foreign attributes were present.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Registers no callbacks. Every type is read directly by the Read methods above.
        /// </summary>
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Adds every element, attribute, type and namespace name to Reader.NameTable and stores
        /// the returned instances. Add returns the existing instance when a name is already
        /// present, which is what makes the identity comparisons in the Read methods succeed. This
        /// must run on the same reader before any Read method.
        /// </summary>
        protected override void InitIDs() {
            this.id33_IPAddress = Reader.NameTable.Add(@"IPAddress");
            this.id40_Item = Reader.NameTable.Add(@"http://docs.oasis-open.org/wsn/b-2");
            this.id3_Item = Reader.NameTable.Add(@"");
            this.id1_Item = Reader.NameTable.Add(@"GetCompatibleMetadataConfigurationsResponse");
            this.id12_Analytics = Reader.NameTable.Add(@"Analytics");
            this.id34_IPv4Address = Reader.NameTable.Add(@"IPv4Address");
            this.id7_token = Reader.NameTable.Add(@"token");
            this.id37_Filter = Reader.NameTable.Add(@"Filter");
            this.id30_Port = Reader.NameTable.Add(@"Port");
            this.id44_Position = Reader.NameTable.Add(@"Position");
            this.id4_Configurations = Reader.NameTable.Add(@"Configurations");
            this.id41_EventFilter = Reader.NameTable.Add(@"EventFilter");
            this.id18_AnalyticsModule = Reader.NameTable.Add(@"AnalyticsModule");
            this.id13_Multicast = Reader.NameTable.Add(@"Multicast");
            this.id19_Item = Reader.NameTable.Add(@"AnalyticsEngineConfigurationExtension");
            this.id16_Extension = Reader.NameTable.Add(@"Extension");
            this.id28_MulticastConfiguration = Reader.NameTable.Add(@"MulticastConfiguration");
            this.id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/media/wsdl");
            this.id31_TTL = Reader.NameTable.Add(@"TTL");
            this.id20_Config = Reader.NameTable.Add(@"Config");
            this.id35_IPv6Address = Reader.NameTable.Add(@"IPv6Address");
            this.id8_Name = Reader.NameTable.Add(@"Name");
            this.id36_EventSubscription = Reader.NameTable.Add(@"EventSubscription");
            this.id43_Status = Reader.NameTable.Add(@"Status");
            this.id42_PTZFilter = Reader.NameTable.Add(@"PTZFilter");
            this.id15_AnalyticsEngineConfiguration = Reader.NameTable.Add(@"AnalyticsEngineConfiguration");
            this.id22_Parameters = Reader.NameTable.Add(@"Parameters");
            this.id23_ItemList = Reader.NameTable.Add(@"ItemList");
            this.id38_SubscriptionPolicy = Reader.NameTable.Add(@"SubscriptionPolicy");
            this.id10_PTZStatus = Reader.NameTable.Add(@"PTZStatus");
            this.id24_SimpleItem = Reader.NameTable.Add(@"SimpleItem");
            this.id14_SessionTimeout = Reader.NameTable.Add(@"SessionTimeout");
            this.id21_Type = Reader.NameTable.Add(@"Type");
            this.id27_Value = Reader.NameTable.Add(@"Value");
            this.id6_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            this.id11_Events = Reader.NameTable.Add(@"Events");
            this.id26_ItemListExtension = Reader.NameTable.Add(@"ItemListExtension");
            this.id9_UseCount = Reader.NameTable.Add(@"UseCount");
            this.id5_MetadataConfiguration = Reader.NameTable.Add(@"MetadataConfiguration");
            this.id32_AutoStart = Reader.NameTable.Add(@"AutoStart");
            this.id39_FilterType = Reader.NameTable.Add(@"FilterType");
            this.id29_Address = Reader.NameTable.Add(@"Address");
            this.id25_ElementItem = Reader.NameTable.Add(@"ElementItem");
            this.id17_MetadataConfigurationExtension = Reader.NameTable.Add(@"MetadataConfigurationExtension");
        }
    }
}
