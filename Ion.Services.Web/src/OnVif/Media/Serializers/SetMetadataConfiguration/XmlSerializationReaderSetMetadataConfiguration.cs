/*
 * Deserializes a SetMetadataConfiguration request from the base class's XmlReader into an
 * Ion.Services.Web.OnVif.Media.SetMetadataConfiguration and the Common types nested inside it.
 * Read75 is the entry point. It hands off to a tree of private ReadNN methods, each of which
 * builds one object, walks that object's attributes, then loops over its child elements and calls
 * the method for each known child type. Every method shares the base Reader, the Document used to
 * keep unrecognized XML, and the name fields that InitIDs fills. Names are matched by comparing
 * references to those atomized strings, so InitIDs must have run before any Read method is called.
 * Unrecognized attributes and elements are either kept in Any and AnyAttr arrays or skipped
 * through UnknownNode, and which one happens depends on the type being read.
 */
using Ion.Services.Web.OnVif.Common;
using Ion.Services.Web.OnVif.Media;

namespace Ion.Services.Web.OnVif.Media.Serializers.SetMetadataConfiguration {

    /// <summary>
    /// Holds one name field for each element name, attribute name, type name and namespace it
    /// recognizes, plus one ReadNN method for each type in the request. Apart from those fields,
    /// the only state the methods share is the base class's Reader position, which each method
    /// leaves just past the element it consumed.
    /// </summary>
    public class XmlSerializationReaderSetMetadataConfiguration : global::System.Xml.Serialization.XmlSerializationReader {

        /// <summary>
        /// Each idNN field holds the instance that InitIDs got back from the reader's name table.
        /// XmlReader reports LocalName and NamespaceURI as instances from that same table, so the
        /// Read methods compare names by reference instead of by string content.
        /// </summary>
        private string id34_IPAddress;

        private string id19_AnalyticsModule;

        /// <summary>
        /// Serves as the namespace that the token, Name, Type and Value attributes must carry. It
        /// is also the xsi:type name accepted by the SetMetadataConfiguration, ItemListElementItem,
        /// ItemListSimpleItem and SubscriptionPolicy readers.
        /// </summary>
        private string id3_Item;

        private string id4_Configuration;

        private string id35_IPv4Address;

        private string id8_token;

        private string id38_Filter;

        private string id31_Port;

        private string id45_Position;

        /// <summary>
        /// Namespace paired only with id40_FilterType. An xsi:type naming FilterType is accepted in
        /// this namespace, and not in id7_Item.
        /// </summary>
        private string id41_Item;

        private string id42_EventFilter;

        private string id33_AutoStart;

        private string id14_Multicast;

        private string id20_Item;

        private string id17_Extension;

        private string id29_MulticastConfiguration;

        /// <summary>
        /// Namespace of the request wrapper and of its direct Configuration and ForcePersistence
        /// children. It is kept apart from id7_Item, which qualifies the elements below
        /// Configuration.
        /// </summary>
        private string id2_Item;

        private string id32_TTL;

        private string id5_ForcePersistence;

        private string id21_Config;

        private string id36_IPv6Address;

        private string id9_Name;

        private string id37_EventSubscription;

        private string id1_SetMetadataConfiguration;

        private string id43_PTZFilter;

        private string id16_AnalyticsEngineConfiguration;

        private string id23_Parameters;

        private string id24_ItemList;

        private string id44_Status;

        private string id39_SubscriptionPolicy;

        private string id11_PTZStatus;

        private string id13_Analytics;

        private string id25_SimpleItem;

        private string id15_SessionTimeout;

        private string id22_Type;

        private string id28_Value;

        /// <summary>
        /// Namespace that every element below Configuration must carry, and the namespace of most
        /// accepted xsi:type names. An element with the right local name in any other namespace is
        /// treated as unknown.
        /// </summary>
        private string id7_Item;

        private string id12_Events;

        private string id27_ItemListExtension;

        private string id10_UseCount;

        private string id6_MetadataConfiguration;

        private string id40_FilterType;

        private string id30_Address;

        private string id26_ElementItem;

        private string id18_MetadataConfigurationExtension;

        /// <summary>
        /// Public entry point. Returns the deserialized request typed as object, or null when the
        /// first content node is not an element.
        /// </summary>
        public object Read75_SetMetadataConfiguration() {
            object o = null;
            // MoveToContent skips the declaration, comments, processing instructions and
            // whitespace, so the check below sees the root node itself.
            this.Reader.MoveToContent();
            if ((this.Reader.NodeType == global::System.Xml.XmlNodeType.Element)) {
                // The root must be SetMetadataConfiguration in the id2_Item namespace. The right
                // local name in another namespace, such as id7_Item, throws just as a wrong name
                // does.
                if (((object)(this.Reader.LocalName) == (object)(this.id1_SetMetadataConfiguration) 
                            && (object)(this.Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    // Both flags are false here, so the root gets neither xsi:nil handling nor an
                    // xsi:type check.
                    o = this.Read74_SetMetadataConfiguration(false, false);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                // A non-element first node, such as end of input, is passed to UnknownNode with
                // the expected qualified name, and o stays null.
                this.UnknownNode(null, @"http://www.onvif.org/ver10/media/wsdl:SetMetadataConfiguration");
            }
            return ((object)(o));
        }
        
        /// <summary>
        /// Builds the request wrapper. Configuration is delegated to Read73 and ForcePersistence is
        /// parsed as a boolean. Every other attribute, element or text node is skipped through
        /// UnknownNode.
        /// </summary>
        private Ion.Services.Web.OnVif.Media.SetMetadataConfiguration Read74_SetMetadataConfiguration(bool isNullable, bool checkType) {
            // Every ReadNN method opens with this prologue. With checkType set, the xsi:type
            // attribute is read, and with isNullable set, xsi:nil is checked. Both happen before
            // the attribute loop moves the reader off the element.
            global::System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && ((object)(xsiType) != null))) {
                // An xsi:type is accepted only if both its name and its namespace match. A
                // matching name in a different namespace still throws.
                if ((((object)(xsiType.Name) != (object)(this.id3_Item)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id2_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            // The null return comes after the type check, so a nil element carrying a wrong
            // xsi:type throws instead of yielding null.
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Media.SetMetadataConfiguration o;
            o = new Ion.Services.Web.OnVif.Media.SetMetadataConfiguration();
            // One flag per member. Index 0 is Configuration and 1 is ForcePersistence, so each
            // member is taken at most once.
            bool[] paramsRead = new bool[2];
            // No attributes are kept on the wrapper. Namespace declarations are passed over
            // silently, and any other attribute goes to UnknownNode.
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                    }
            }
            // Returns from the attributes to the element node so that IsEmptyElement and
            // ReadStartElement act on the element.
            this.Reader.MoveToElement();
            // A self-closing wrapper yields an object with Configuration unset and
            // ForcePersistence at its default value. Skip moves past the element so the caller
            // continues at the next sibling.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                return o;
            }
            // Consumes the start tag, so the reader then sits on the first child or on whitespace
            // before it.
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            // The iteration counter and the reader position captured here are handed to
            // CheckReaderCount at the end of each pass, so the base reader can check that the loop
            // is making progress.
            int whileIterations0 = 0;
            int readerCount0 = this.ReaderCount;
            // Runs until the wrapper's end tag, or until input is exhausted and NodeType is None.
            while ((this.Reader.NodeType != global::System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != global::System.Xml.XmlNodeType.None)) {
                if ((this.Reader.NodeType == global::System.Xml.XmlNodeType.Element)) {
                    // Children may appear in any order. A match needs the local name, the
                    // namespace and an unset flag, so a second Configuration element fails this
                    // test and ends up in UnknownNode instead of replacing the first.
                    if (((!paramsRead[0] 
                                && ((object)(this.Reader.LocalName) == (object)(this.id4_Configuration)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item))))) {
                        o.Configuration = this.Read73_MetadataConfiguration(false, false);
                        paramsRead[0] = true;
                    }
                    else {
                        if (((!paramsRead[1] 
                                    && ((object)(this.Reader.LocalName) == (object)(this.id5_ForcePersistence)) 
                                    && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item))))) {
                            // XmlConvert.ToBoolean accepts true, false, 1 and 0, so '1' gives
                            // true. Text such as 'yes' throws a FormatException that ends
                            // deserialization.
                            o.ForcePersistence = global::System.Xml.XmlConvert.ToBoolean(this.Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else {
                            // An element with an unexpected name or namespace, or a repeat of a
                            // member already read, is skipped. UnknownNode receives the list of
                            // expected names.
                            this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/media/wsdl:Configuration, http://www.onvif.org/ver10/media/wsdl:ForcePersistence");
                        }
                    }
                }
                else {
                    // Text, CDATA and other non-element nodes between the children go the same
                    // way.
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/media/wsdl:Configuration, http://www.onvif.org/ver10/media/wsdl:ForcePersistence");
                }
                // Moves to the next content node so the loop test sees an element or the end tag
                // rather than whitespace.
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Consumes the wrapper's end tag. The caller relies on the reader sitting just past
            // this element.
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds a MetadataConfiguration from a token attribute, the simple children Name,
        /// UseCount, Analytics and SessionTimeout, and nested objects read by Read67, Read71,
        /// Read5, Read28 and Read72. Unmatched child elements are kept in Any and unmatched
        /// attributes in AnyAttr, so little is lost.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.MetadataConfiguration Read73_MetadataConfiguration(bool isNullable, bool checkType) {
            global::System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && ((object)(xsiType) != null))) {
                if ((((object)(xsiType.Name) != (object)(this.id6_MetadataConfiguration)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id7_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.MetadataConfiguration o;
            o = new Ion.Services.Web.OnVif.Common.MetadataConfiguration();
            // a_6 with count ca_6 buffers unmatched child elements for Any, and a_12 with count
            // ca_12 buffers unmatched attributes for AnyAttr. Each count is the number of slots
            // filled so far, which ShrinkArray later uses to trim the buffer.
            global::System.Xml.XmlElement[] a_6 = null;
            int ca_6 = 0;
            global::System.Xml.XmlAttribute[] a_12 = null;
            int ca_12 = 0;
            bool[] paramsRead = new bool[12];
            while (this.Reader.MoveToNextAttribute()) {
                // token is taken only from an attribute whose local name and namespace both match.
                // Every other non-xmlns attribute is kept whole.
                if ((!paramsRead[2] 
                            && ((object)(this.Reader.LocalName) == (object)(this.id8_token)) 
                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                    o.token = this.Reader.Value;
                    paramsRead[2] = true;
                }
                else {
                    if (!this.IsXmlnsAttribute(Reader.Name)) {
                        // Document.ReadNode turns the current attribute into a standalone
                        // XmlAttribute, so it can outlive the reader's position.
                        global::System.Xml.XmlAttribute attr = ((global::System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                        // Gives the base reader a chance to handle the attribute when it is a WSDL
                        // array-type annotation, before the attribute is stored.
                        this.ParseWsdlArrayType(attr);
                        // EnsureArrayIndex returns a buffer with room at index ca_12, growing it
                        // when needed. After three extra attributes, ca_12 is 3 and the buffer
                        // holds at least three.
                        a_12 = ((global::System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_12, ca_12, typeof(global::System.Xml.XmlAttribute))));
                        a_12[ca_12++] = attr;
                    }
                }
            }
            // The arrays are published before the empty-element check. a_6 has collected nothing
            // yet, so Any holds no elements at this point.
            o.Any = ((global::System.Xml.XmlElement[])(this.ShrinkArray(a_6, ca_6, typeof(global::System.Xml.XmlElement), true)));
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(this.ShrinkArray(a_12, ca_12, typeof(global::System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            // For a self-closing element only attributes can exist. The arrays are assigned again,
            // unchanged, before the early return.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((global::System.Xml.XmlAttribute[])(this.ShrinkArray(a_12, ca_12, typeof(global::System.Xml.XmlAttribute), true)));
                o.Any = ((global::System.Xml.XmlElement[])(this.ShrinkArray(a_6, ca_6, typeof(global::System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = this.ReaderCount;
            while ((this.Reader.NodeType != global::System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != global::System.Xml.XmlNodeType.None)) {
                if ((this.Reader.NodeType == global::System.Xml.XmlNodeType.Element)) {
                    // The known children are tested in a fixed order, and the first branch whose
                    // name, id7_Item namespace and unset flag all match wins. Flag indexes follow
                    // the member order: 0 Name, 1 UseCount, 3 PTZStatus, 4 Events, 5 Analytics, 6
                    // Multicast, 7 SessionTimeout, 9 AnalyticsEngineConfiguration, 10 Extension.
                    if (((!paramsRead[0] 
                                && ((object)(this.Reader.LocalName) == (object)(this.id9_Name)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id7_Item))))) {
                        // Name is kept as the raw element text.
                        o.Name = this.Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else {
                        if (((!paramsRead[1] 
                                    && ((object)(this.Reader.LocalName) == (object)(this.id10_UseCount)) 
                                    && ((object)(this.Reader.NamespaceURI) == (object)(this.id7_Item))))) {
                            // UseCount is parsed with XmlConvert.ToInt32, so '3' gives 3.
                            // Non-numeric text throws a FormatException, and a value above
                            // 2147483647 throws an OverflowException.
                            o.UseCount = global::System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else {
                            if (((!paramsRead[3] 
                                        && ((object)(this.Reader.LocalName) == (object)(this.id11_PTZStatus)) 
                                        && ((object)(this.Reader.NamespaceURI) == (object)(this.id7_Item))))) {
                                // The element named PTZStatus is read with the PTZFilter reader,
                                // so its content follows the Status and Position layout.
                                o.PTZStatus = this.Read67_PTZFilter(false, false);
                                paramsRead[3] = true;
                            }
                            else {
                                if (((!paramsRead[4] 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id12_Events)) 
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id7_Item))))) {
                                    o.Events = this.Read71_EventSubscription(false, false);
                                    paramsRead[4] = true;
                                }
                                else {
                                    if (((!paramsRead[5] 
                                                && ((object)(this.Reader.LocalName) == (object)(this.id13_Analytics)) 
                                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id7_Item))))) {
                                        // AnalyticsSpecified records that an Analytics element was
                                        // present, so a parsed false can be told apart from an
                                        // absent element.
                                        o.AnalyticsSpecified = true;
                                        o.Analytics = global::System.Xml.XmlConvert.ToBoolean(this.Reader.ReadElementString());
                                        paramsRead[5] = true;
                                    }
                                    else {
                                        if (((!paramsRead[6] 
                                                    && ((object)(this.Reader.LocalName) == (object)(this.id14_Multicast)) 
                                                    && ((object)(this.Reader.NamespaceURI) == (object)(this.id7_Item))))) {
                                            o.Multicast = this.Read5_MulticastConfiguration(false, false);
                                            paramsRead[6] = true;
                                        }
                                        else {
                                            if (((!paramsRead[7] 
                                                        && ((object)(this.Reader.LocalName) == (object)(this.id15_SessionTimeout)) 
                                                        && ((object)(this.Reader.NamespaceURI) == (object)(this.id7_Item))))) {
                                                // SessionTimeout stays a string with its surrounding
                                                // whitespace stripped, so ' PT10S ' becomes 'PT10S'.
                                                // The duration is not parsed or checked here.
                                                o.SessionTimeout = this.CollapseWhitespace(this.Reader.ReadElementString());
                                                paramsRead[7] = true;
                                            }
                                            else {
                                                if (((!paramsRead[9] 
                                                            && ((object)(this.Reader.LocalName) == (object)(this.id16_AnalyticsEngineConfiguration)) 
                                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id7_Item))))) {
                                                    o.AnalyticsEngineConfiguration = this.Read28_AnalyticsEngineConfiguration(false, false);
                                                    paramsRead[9] = true;
                                                }
                                                else {
                                                    if (((!paramsRead[10] 
                                                                && ((object)(this.Reader.LocalName) == (object)(this.id17_Extension)) 
                                                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id7_Item))))) {
                                                        o.Extension = this.Read72_MetadataConfigurationExtension(false, false);
                                                        paramsRead[10] = true;
                                                    }
                                                    else {
                                                        // An element that matches no branch is stored whole
                                                        // in the Any buffer instead of being skipped. That
                                                        // includes a repeat of a member already read, such
                                                        // as a second Name.
                                                        a_6 = ((global::System.Xml.XmlElement[])(this.EnsureArrayIndex(a_6, ca_6, typeof(global::System.Xml.XmlElement))));
                                                        a_6[ca_6++] = ((global::System.Xml.XmlElement)(this.ReadXmlNode(false)));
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
                    // Only non-element content, such as stray text, reaches UnknownNode here,
                    // because every element is either matched or captured.
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:UseCount, http://www.onvif.org/ver10/schema:PTZStatus, http://www.onvif.org/ver10/schema:Events, http://www.onvif.org/ver10/schema:Analytics, http://www.onvif.org/ver10/schema:Multicast, http://www.onvif.org/ver10/schema:SessionTimeout, http://www.onvif.org/ver10/schema:AnalyticsEngineConfiguration, http://www.onvif.org/ver10/schema:Extension");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // The arrays are reassigned after the loop so that Any includes every element captured
            // while reading children. AnyAttr is rebuilt from the same attribute buffer.
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(this.ShrinkArray(a_12, ca_12, typeof(global::System.Xml.XmlAttribute), true)));
            o.Any = ((global::System.Xml.XmlElement[])(this.ShrinkArray(a_6, ca_6, typeof(global::System.Xml.XmlElement), true)));
            // Consumes this element's end tag and leaves the reader at the next sibling in the
            // parent's loop.
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds a MetadataConfigurationExtension whose only stored content is the Any array.
        /// Every child element is kept whole, while each attribute other than a namespace
        /// declaration is passed to UnknownNode and not kept.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.MetadataConfigurationExtension Read72_MetadataConfigurationExtension(bool isNullable, bool checkType) {
            global::System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && ((object)(xsiType) != null))) {
                if ((((object)(xsiType.Name) != (object)(this.id18_MetadataConfigurationExtension)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id7_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.MetadataConfigurationExtension o;
            o = new Ion.Services.Web.OnVif.Common.MetadataConfigurationExtension();
            global::System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            while (this.Reader.MoveToNextAttribute()) {
                // This type stores no attributes, so each one other than a namespace declaration
                // is skipped.
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                    }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                // A self-closing extension returns with Any assigned from an empty buffer.
                o.Any = ((global::System.Xml.XmlElement[])(this.ShrinkArray(a_0, ca_0, typeof(global::System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = this.ReaderCount;
            while ((this.Reader.NodeType != global::System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != global::System.Xml.XmlNodeType.None)) {
                if ((this.Reader.NodeType == global::System.Xml.XmlNodeType.Element)) {
                    // Every child element is appended whatever its name or namespace, so three
                    // children give Any three entries in document order.
                    a_0 = ((global::System.Xml.XmlElement[])(this.EnsureArrayIndex(a_0, ca_0, typeof(global::System.Xml.XmlElement))));
                    a_0[ca_0++] = ((global::System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    // Text and other non-element nodes are skipped. The empty expected-name list
                    // passed here reflects that any element is accepted.
                    this.UnknownNode(((object)(o)), @"");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            o.Any = ((global::System.Xml.XmlElement[])(this.ShrinkArray(a_0, ca_0, typeof(global::System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds an AnalyticsEngineConfiguration from any number of AnalyticsModule children read
        /// by Read11_Config, an optional single Extension read by Read27_Item, and extra attributes
        /// kept in AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration Read28_AnalyticsEngineConfiguration(bool isNullable, bool checkType) {
            global::System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && ((object)(xsiType) != null))) {
                if ((((object)(xsiType.Name) != (object)(this.id16_AnalyticsEngineConfiguration)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id7_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration o;
            o = new Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration();
            // a_0 with count ca_0 buffers the AnalyticsModule entries, and a_2 with count ca_2
            // buffers the extra attributes.
            Ion.Services.Web.OnVif.Common.Config[] a_0 = null;
            int ca_0 = 0;
            global::System.Xml.XmlAttribute[] a_2 = null;
            int ca_2 = 0;
            bool[] paramsRead = new bool[3];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    global::System.Xml.XmlAttribute attr = ((global::System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_2 = ((global::System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_2, ca_2, typeof(global::System.Xml.XmlAttribute))));
                    a_2[ca_2++] = attr;
                }
            }
            // AnalyticsModule is assigned from a still-empty buffer here. The real list is
            // assigned after the child loop.
            o.AnalyticsModule = ((Ion.Services.Web.OnVif.Common.Config[])(this.ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.Config), true)));
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(this.ShrinkArray(a_2, ca_2, typeof(global::System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnalyticsModule = ((Ion.Services.Web.OnVif.Common.Config[])(this.ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.Config), true)));
                o.AnyAttr = ((global::System.Xml.XmlAttribute[])(this.ShrinkArray(a_2, ca_2, typeof(global::System.Xml.XmlAttribute), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = this.ReaderCount;
            while ((this.Reader.NodeType != global::System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != global::System.Xml.XmlNodeType.None)) {
                if ((this.Reader.NodeType == global::System.Xml.XmlNodeType.Element)) {
                    // AnalyticsModule has no read flag, so every occurrence is appended. Two
                    // modules give an array of length two, in document order.
                    if ((((object)(this.Reader.LocalName) == (object)(this.id19_AnalyticsModule)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        a_0 = ((Ion.Services.Web.OnVif.Common.Config[])(this.EnsureArrayIndex(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.Config))));
                        a_0[ca_0++] = this.Read11_Config(false, false);
                    }
                    else {
                        // Extension is accepted only once. A second Extension, or any unlisted
                        // element, is skipped through UnknownNode instead of being kept.
                        if (((!paramsRead[1] 
                                    && ((object)(this.Reader.LocalName) == (object)(this.id17_Extension)) 
                                    && ((object)(this.Reader.NamespaceURI) == (object)(this.id7_Item))))) {
                            o.Extension = this.Read27_Item(false, false);
                            paramsRead[1] = true;
                        }
                        else {
                            this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:AnalyticsModule, http://www.onvif.org/ver10/schema:Extension");
                        }
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:AnalyticsModule, http://www.onvif.org/ver10/schema:Extension");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            // After the loop, the final arrays replace the earlier assignments now that every
            // child has been seen.
            o.AnalyticsModule = ((Ion.Services.Web.OnVif.Common.Config[])(this.ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.Config), true)));
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(this.ShrinkArray(a_2, ca_2, typeof(global::System.Xml.XmlAttribute), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds an AnalyticsEngineConfigurationExtension by keeping every child element in Any.
        /// Attributes other than namespace declarations go to UnknownNode. Its xsi:type check
        /// expects the name in id20_Item.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension Read27_Item(bool isNullable, bool checkType) {
            global::System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && ((object)(xsiType) != null))) {
                if ((((object)(xsiType.Name) != (object)(this.id20_Item)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id7_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension o;
            o = new Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension();
            global::System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                    }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.Any = ((global::System.Xml.XmlElement[])(this.ShrinkArray(a_0, ca_0, typeof(global::System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations4 = 0;
            int readerCount4 = this.ReaderCount;
            while ((this.Reader.NodeType != global::System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != global::System.Xml.XmlNodeType.None)) {
                if ((this.Reader.NodeType == global::System.Xml.XmlNodeType.Element)) {
                    a_0 = ((global::System.Xml.XmlElement[])(this.EnsureArrayIndex(a_0, ca_0, typeof(global::System.Xml.XmlElement))));
                    // ReadXmlNode loads the whole child subtree into an XmlElement owned by the
                    // base reader's Document and moves past it, so the loop resumes at the next
                    // sibling.
                    a_0[ca_0++] = ((global::System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    this.UnknownNode(((object)(o)), @"");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            o.Any = ((global::System.Xml.XmlElement[])(this.ShrinkArray(a_0, ca_0, typeof(global::System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds one Config from Name and Type attributes in the id3_Item namespace, plus a single
        /// Parameters child read by Read10_ItemList.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Config Read11_Config(bool isNullable, bool checkType) {
            global::System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && ((object)(xsiType) != null))) {
                if ((((object)(xsiType.Name) != (object)(this.id21_Config)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id7_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.Config o;
            o = new Ion.Services.Web.OnVif.Common.Config();
            // Index 0 is Parameters, 1 is Name and 2 is Type.
            bool[] paramsRead = new bool[3];
            while (this.Reader.MoveToNextAttribute()) {
                if ((!paramsRead[1] 
                            && ((object)(this.Reader.LocalName) == (object)(this.id9_Name)) 
                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                    o.Name = this.Reader.Value;
                    paramsRead[1] = true;
                }
                else {
                    if (((!paramsRead[2] 
                                && ((object)(this.Reader.LocalName) == (object)(this.id22_Type)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id3_Item))))) {
                        // Type is resolved as a qualified name against the namespace prefixes in
                        // scope at this element. For 'x:Motion', the name is Motion and the
                        // namespace is whatever x is bound to here. A prefix with no binding
                        // throws.
                        o.Type = this.ToXmlQualifiedName(this.Reader.Value);
                        paramsRead[2] = true;
                    }
                    else {
                        if (!this.IsXmlnsAttribute(Reader.Name)) {
                            // Attributes other than Name, Type and namespace declarations are not
                            // stored. They are reported with the expected names.
                            this.UnknownNode(((object)(o)), @":Name, :Type");
                            }
                    }
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations5 = 0;
            int readerCount5 = this.ReaderCount;
            while ((this.Reader.NodeType != global::System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != global::System.Xml.XmlNodeType.None)) {
                if ((this.Reader.NodeType == global::System.Xml.XmlNodeType.Element)) {
                    if (((!paramsRead[0] 
                                && ((object)(this.Reader.LocalName) == (object)(this.id23_Parameters)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id7_Item))))) {
                        o.Parameters = this.Read10_ItemList(false, false);
                        paramsRead[0] = true;
                    }
                    else {
                        // Any element other than the first Parameters is skipped, and that
                        // includes a second Parameters.
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Parameters");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Parameters");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations5, ref readerCount5);
            }
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds an ItemList from repeated SimpleItem and ElementItem children, an optional single
        /// Extension, and extra attributes kept in AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ItemList Read10_ItemList(bool isNullable, bool checkType) {
            global::System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && ((object)(xsiType) != null))) {
                if ((((object)(xsiType.Name) != (object)(this.id24_ItemList)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id7_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.ItemList o;
            o = new Ion.Services.Web.OnVif.Common.ItemList();
            // There are three buffers: a_0 for SimpleItem, a_1 for ElementItem and a_2 for
            // attributes. Each one is paired with a count of filled slots.
            Ion.Services.Web.OnVif.Common.ItemListSimpleItem[] a_0 = null;
            int ca_0 = 0;
            Ion.Services.Web.OnVif.Common.ItemListElementItem[] a_1 = null;
            int ca_1 = 0;
            global::System.Xml.XmlAttribute[] a_2 = null;
            int ca_2 = 0;
            bool[] paramsRead = new bool[4];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    global::System.Xml.XmlAttribute attr = ((global::System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_2 = ((global::System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_2, ca_2, typeof(global::System.Xml.XmlAttribute))));
                    a_2[ca_2++] = attr;
                }
            }
            // These assignments cover the attribute-only state. All three are assigned again after
            // the child loop.
            o.SimpleItem = ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(this.ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem), true)));
            o.ElementItem = ((Ion.Services.Web.OnVif.Common.ItemListElementItem[])(this.ShrinkArray(a_1, ca_1, typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem), true)));
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(this.ShrinkArray(a_2, ca_2, typeof(global::System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.SimpleItem = ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(this.ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem), true)));
                o.ElementItem = ((Ion.Services.Web.OnVif.Common.ItemListElementItem[])(this.ShrinkArray(a_1, ca_1, typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem), true)));
                o.AnyAttr = ((global::System.Xml.XmlAttribute[])(this.ShrinkArray(a_2, ca_2, typeof(global::System.Xml.XmlAttribute), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations6 = 0;
            int readerCount6 = this.ReaderCount;
            while ((this.Reader.NodeType != global::System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != global::System.Xml.XmlNodeType.None)) {
                if ((this.Reader.NodeType == global::System.Xml.XmlNodeType.Element)) {
                    // SimpleItem and ElementItem carry no read flags and are appended on every
                    // match. Children SimpleItem, ElementItem, SimpleItem give SimpleItem two
                    // entries and ElementItem one. Order is kept within each kind, but not across
                    // the two arrays.
                    if ((((object)(this.Reader.LocalName) == (object)(this.id25_SimpleItem)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        a_0 = ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(this.EnsureArrayIndex(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem))));
                        a_0[ca_0++] = this.Read7_ItemListSimpleItem(false, false);
                    }
                    else {
                        if ((((object)(this.Reader.LocalName) == (object)(this.id26_ElementItem)) 
                                    && ((object)(this.Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                            a_1 = ((Ion.Services.Web.OnVif.Common.ItemListElementItem[])(this.EnsureArrayIndex(a_1, ca_1, typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem))));
                            a_1[ca_1++] = this.Read8_ItemListElementItem(false, false);
                        }
                        else {
                            // Only the first Extension is read. Later ones, and any element not
                            // listed, are skipped through UnknownNode.
                            if (((!paramsRead[2] 
                                        && ((object)(this.Reader.LocalName) == (object)(this.id17_Extension)) 
                                        && ((object)(this.Reader.NamespaceURI) == (object)(this.id7_Item))))) {
                                o.Extension = this.Read9_ItemListExtension(false, false);
                                paramsRead[2] = true;
                            }
                            else {
                                this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:SimpleItem, http://www.onvif.org/ver10/schema:ElementItem, http://www.onvif.org/ver10/schema:Extension");
                            }
                        }
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:SimpleItem, http://www.onvif.org/ver10/schema:ElementItem, http://www.onvif.org/ver10/schema:Extension");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations6, ref readerCount6);
            }
            // The final arrays are taken from the buffers once every child has been read.
            o.SimpleItem = ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(this.ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem), true)));
            o.ElementItem = ((Ion.Services.Web.OnVif.Common.ItemListElementItem[])(this.ShrinkArray(a_1, ca_1, typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem), true)));
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(this.ShrinkArray(a_2, ca_2, typeof(global::System.Xml.XmlAttribute), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds an ItemListExtension that keeps every child element in Any. Attributes other than
        /// namespace declarations are reported and not kept.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ItemListExtension Read9_ItemListExtension(bool isNullable, bool checkType) {
            global::System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && ((object)(xsiType) != null))) {
                if ((((object)(xsiType.Name) != (object)(this.id27_ItemListExtension)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id7_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.ItemListExtension o;
            o = new Ion.Services.Web.OnVif.Common.ItemListExtension();
            global::System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                    }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.Any = ((global::System.Xml.XmlElement[])(this.ShrinkArray(a_0, ca_0, typeof(global::System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations7 = 0;
            int readerCount7 = this.ReaderCount;
            while ((this.Reader.NodeType != global::System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != global::System.Xml.XmlNodeType.None)) {
                if ((this.Reader.NodeType == global::System.Xml.XmlNodeType.Element)) {
                    a_0 = ((global::System.Xml.XmlElement[])(this.EnsureArrayIndex(a_0, ca_0, typeof(global::System.Xml.XmlElement))));
                    // Each child element is read whole and appended in document order.
                    a_0[ca_0++] = ((global::System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    this.UnknownNode(((object)(o)), @"");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations7, ref readerCount7);
            }
            o.Any = ((global::System.Xml.XmlElement[])(this.ShrinkArray(a_0, ca_0, typeof(global::System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds an ItemListElementItem from its Name attribute and its child XML. That child is
        /// stored as a single XmlElement in Any, not as an array.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ItemListElementItem Read8_ItemListElementItem(bool isNullable, bool checkType) {
            global::System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && ((object)(xsiType) != null))) {
                if ((((object)(xsiType.Name) != (object)(this.id3_Item)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id7_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.ItemListElementItem o;
            o = new Ion.Services.Web.OnVif.Common.ItemListElementItem();
            bool[] paramsRead = new bool[2];
            while (this.Reader.MoveToNextAttribute()) {
                // Name comes from the attribute whose local name and namespace match. Other
                // attributes go to UnknownNode.
                if ((!paramsRead[1] 
                            && ((object)(this.Reader.LocalName) == (object)(this.id9_Name)) 
                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                    o.Name = this.Reader.Value;
                    paramsRead[1] = true;
                }
                else {
                    if (!this.IsXmlnsAttribute(Reader.Name)) {
                        this.UnknownNode(((object)(o)), @":Name");
                        }
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations8 = 0;
            int readerCount8 = this.ReaderCount;
            while ((this.Reader.NodeType != global::System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != global::System.Xml.XmlNodeType.None)) {
                if ((this.Reader.NodeType == global::System.Xml.XmlNodeType.Element)) {
                    // The child element is read whole, with its subtree, and assigned to Any.
                    o.Any = ((global::System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    this.UnknownNode(((object)(o)), @"");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations8, ref readerCount8);
            }
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds an ItemListSimpleItem entirely from its Name and Value attributes. Nothing inside
        /// the element is stored.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ItemListSimpleItem Read7_ItemListSimpleItem(bool isNullable, bool checkType) {
            global::System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && ((object)(xsiType) != null))) {
                if ((((object)(xsiType.Name) != (object)(this.id3_Item)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id7_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.ItemListSimpleItem o;
            o = new Ion.Services.Web.OnVif.Common.ItemListSimpleItem();
            bool[] paramsRead = new bool[2];
            while (this.Reader.MoveToNextAttribute()) {
                if ((!paramsRead[0] 
                            && ((object)(this.Reader.LocalName) == (object)(this.id9_Name)) 
                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                    o.Name = this.Reader.Value;
                    paramsRead[0] = true;
                }
                else {
                    if (((!paramsRead[1] 
                                && ((object)(this.Reader.LocalName) == (object)(this.id28_Value)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id3_Item))))) {
                        // Value is kept as the raw attribute string, with no type conversion or
                        // trimming.
                        o.Value = this.Reader.Value;
                        paramsRead[1] = true;
                    }
                    else {
                        if (!this.IsXmlnsAttribute(Reader.Name)) {
                            this.UnknownNode(((object)(o)), @":Name, :Value");
                            }
                    }
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations9 = 0;
            int readerCount9 = this.ReaderCount;
            while ((this.Reader.NodeType != global::System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != global::System.Xml.XmlNodeType.None)) {
                if ((this.Reader.NodeType == global::System.Xml.XmlNodeType.Element)) {
                    // Child elements and text both go to UnknownNode, so any content inside a
                    // SimpleItem is skipped and never stored.
                    this.UnknownNode(((object)(o)), @"");
                }
                else {
                    this.UnknownNode(((object)(o)), @"");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations9, ref readerCount9);
            }
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds a MulticastConfiguration from an Address read by Read4_IPAddress, integer Port
        /// and TTL, and boolean AutoStart. Leftover child elements go to Any and extra attributes
        /// to AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.MulticastConfiguration Read5_MulticastConfiguration(bool isNullable, bool checkType) {
            global::System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && ((object)(xsiType) != null))) {
                if ((((object)(xsiType.Name) != (object)(this.id29_MulticastConfiguration)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id7_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.MulticastConfiguration o;
            o = new Ion.Services.Web.OnVif.Common.MulticastConfiguration();
            // a_8 buffers unmatched child elements for Any, and a_14 buffers extra attributes for
            // AnyAttr. Each has its own fill count.
            global::System.Xml.XmlElement[] a_8 = null;
            int ca_8 = 0;
            global::System.Xml.XmlAttribute[] a_14 = null;
            int ca_14 = 0;
            bool[] paramsRead = new bool[6];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    global::System.Xml.XmlAttribute attr = ((global::System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_14 = ((global::System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_14, ca_14, typeof(global::System.Xml.XmlAttribute))));
                    a_14[ca_14++] = attr;
                }
            }
            o.Any = ((global::System.Xml.XmlElement[])(this.ShrinkArray(a_8, ca_8, typeof(global::System.Xml.XmlElement), true)));
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(this.ShrinkArray(a_14, ca_14, typeof(global::System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((global::System.Xml.XmlAttribute[])(this.ShrinkArray(a_14, ca_14, typeof(global::System.Xml.XmlAttribute), true)));
                o.Any = ((global::System.Xml.XmlElement[])(this.ShrinkArray(a_8, ca_8, typeof(global::System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations10 = 0;
            int readerCount10 = this.ReaderCount;
            while ((this.Reader.NodeType != global::System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != global::System.Xml.XmlNodeType.None)) {
                if ((this.Reader.NodeType == global::System.Xml.XmlNodeType.Element)) {
                    if (((!paramsRead[0] 
                                && ((object)(this.Reader.LocalName) == (object)(this.id30_Address)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id7_Item))))) {
                        o.Address = this.Read4_IPAddress(false, false);
                        paramsRead[0] = true;
                    }
                    else {
                        if (((!paramsRead[1] 
                                    && ((object)(this.Reader.LocalName) == (object)(this.id31_Port)) 
                                    && ((object)(this.Reader.NamespaceURI) == (object)(this.id7_Item))))) {
                            // Port is parsed as a 32-bit integer with no range check here, so
                            // '65536' is stored as 65536 and '-1' as -1.
                            o.Port = global::System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else {
                            if (((!paramsRead[2] 
                                        && ((object)(this.Reader.LocalName) == (object)(this.id32_TTL)) 
                                        && ((object)(this.Reader.NamespaceURI) == (object)(this.id7_Item))))) {
                                // TTL is parsed the same way. Text such as '1.5' throws a
                                // FormatException.
                                o.TTL = global::System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                                paramsRead[2] = true;
                            }
                            else {
                                if (((!paramsRead[3] 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id33_AutoStart)) 
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id7_Item))))) {
                                    // AutoStart accepts the XML boolean forms, so '0' gives false.
                                    o.AutoStart = global::System.Xml.XmlConvert.ToBoolean(this.Reader.ReadElementString());
                                    paramsRead[3] = true;
                                }
                                else {
                                    // An unmatched element, or a repeat such as a second Port, is
                                    // stored whole in Any instead of overwriting the first value.
                                    a_8 = ((global::System.Xml.XmlElement[])(this.EnsureArrayIndex(a_8, ca_8, typeof(global::System.Xml.XmlElement))));
                                    a_8[ca_8++] = ((global::System.Xml.XmlElement)(this.ReadXmlNode(false)));
                                }
                            }
                        }
                    }
                }
                else {
                    // Only non-element nodes reach UnknownNode here, because every element is
                    // either matched or captured.
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Address, http://www.onvif.org/ver10/schema:Port, http://www.onvif.org/ver10/schema:TTL, http://www.onvif.org/ver10/schema:AutoStart");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations10, ref readerCount10);
            }
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(this.ShrinkArray(a_14, ca_14, typeof(global::System.Xml.XmlAttribute), true)));
            o.Any = ((global::System.Xml.XmlElement[])(this.ShrinkArray(a_8, ca_8, typeof(global::System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds an IPAddress from Type, IPv4Address and IPv6Address children. The addresses stay
        /// strings and are not checked as addresses here. Attributes other than namespace
        /// declarations are reported and not kept.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.IPAddress Read4_IPAddress(bool isNullable, bool checkType) {
            global::System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && ((object)(xsiType) != null))) {
                if ((((object)(xsiType.Name) != (object)(this.id34_IPAddress)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id7_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.IPAddress o;
            o = new Ion.Services.Web.OnVif.Common.IPAddress();
            bool[] paramsRead = new bool[3];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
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
            int whileIterations11 = 0;
            int readerCount11 = this.ReaderCount;
            while ((this.Reader.NodeType != global::System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != global::System.Xml.XmlNodeType.None)) {
                if ((this.Reader.NodeType == global::System.Xml.XmlNodeType.Element)) {
                    if (((!paramsRead[0] 
                                && ((object)(this.Reader.LocalName) == (object)(this.id22_Type)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id7_Item))))) {
                        // The Type text is mapped to the enum by Read3_IPType, which throws on
                        // anything other than its two exact spellings.
                        o.Type = this.Read3_IPType(this.Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else {
                        if (((!paramsRead[1] 
                                    && ((object)(this.Reader.LocalName) == (object)(this.id35_IPv4Address)) 
                                    && ((object)(this.Reader.NamespaceURI) == (object)(this.id7_Item))))) {
                            o.IPv4Address = this.CollapseWhitespace(this.Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else {
                            if (((!paramsRead[2] 
                                        && ((object)(this.Reader.LocalName) == (object)(this.id36_IPv6Address)) 
                                        && ((object)(this.Reader.NamespaceURI) == (object)(this.id7_Item))))) {
                                o.IPv6Address = this.CollapseWhitespace(this.Reader.ReadElementString());
                                paramsRead[2] = true;
                            }
                            else {
                                // Unknown or repeated elements are skipped here, not kept, because
                                // IPAddress has no Any member.
                                this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:IPv4Address, http://www.onvif.org/ver10/schema:IPv6Address");
                            }
                        }
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:IPv4Address, http://www.onvif.org/ver10/schema:IPv6Address");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations11, ref readerCount11);
            }
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Maps the element text to IPType by exact, case-sensitive comparison. 'IPv6' gives
        /// IPType.IPv6, while 'ipv6', or ' IPv6' with a leading space, falls to the default branch,
        /// because ReadElementString does not trim.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.IPType Read3_IPType(string s) {
            switch (s) {
                case @"IPv4":
                    return Ion.Services.Web.OnVif.Common.IPType.IPv4;
                case @"IPv6":
                    return Ion.Services.Web.OnVif.Common.IPType.IPv6;
                default:
                    // The exception names both the rejected text and the enum type. Throwing it
                    // ends deserialization of the whole request.
                    throw this.CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.IPType));
            }
        }
        
        /// <summary>
        /// Builds an EventSubscription from a single Filter read by Read69_FilterType with type
        /// checking on and a single SubscriptionPolicy read by Read70_Item. Any other child element
        /// goes to Any and extra attributes to AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.EventSubscription Read71_EventSubscription(bool isNullable, bool checkType) {
            global::System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && ((object)(xsiType) != null))) {
                if ((((object)(xsiType.Name) != (object)(this.id37_EventSubscription)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id7_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.EventSubscription o;
            o = new Ion.Services.Web.OnVif.Common.EventSubscription();
            // a_6 buffers unmatched child elements, and a_12 buffers extra attributes.
            global::System.Xml.XmlElement[] a_6 = null;
            int ca_6 = 0;
            global::System.Xml.XmlAttribute[] a_12 = null;
            int ca_12 = 0;
            bool[] paramsRead = new bool[4];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    global::System.Xml.XmlAttribute attr = ((global::System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_12 = ((global::System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_12, ca_12, typeof(global::System.Xml.XmlAttribute))));
                    a_12[ca_12++] = attr;
                }
            }
            o.Any = ((global::System.Xml.XmlElement[])(this.ShrinkArray(a_6, ca_6, typeof(global::System.Xml.XmlElement), true)));
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(this.ShrinkArray(a_12, ca_12, typeof(global::System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((global::System.Xml.XmlAttribute[])(this.ShrinkArray(a_12, ca_12, typeof(global::System.Xml.XmlAttribute), true)));
                o.Any = ((global::System.Xml.XmlElement[])(this.ShrinkArray(a_6, ca_6, typeof(global::System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations12 = 0;
            int readerCount12 = this.ReaderCount;
            while ((this.Reader.NodeType != global::System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != global::System.Xml.XmlNodeType.None)) {
                if ((this.Reader.NodeType == global::System.Xml.XmlNodeType.Element)) {
                    if (((!paramsRead[0] 
                                && ((object)(this.Reader.LocalName) == (object)(this.id38_Filter)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id7_Item))))) {
                        // An xsi:type naming EventFilter on the Filter element reads it as that type.
                        o.Filter = this.Read69_FilterType(false, true);
                        paramsRead[0] = true;
                    }
                    else {
                        if (((!paramsRead[1] 
                                    && ((object)(this.Reader.LocalName) == (object)(this.id39_SubscriptionPolicy)) 
                                    && ((object)(this.Reader.NamespaceURI) == (object)(this.id7_Item))))) {
                            // SubscriptionPolicy is read without an xsi:type check, so its
                            // contents always land in the plain policy type.
                            o.SubscriptionPolicy = this.Read70_Item(false, false);
                            paramsRead[1] = true;
                        }
                        else {
                            // Any other element, including a second Filter or SubscriptionPolicy,
                            // is kept whole in Any.
                            a_6 = ((global::System.Xml.XmlElement[])(this.EnsureArrayIndex(a_6, ca_6, typeof(global::System.Xml.XmlElement))));
                            a_6[ca_6++] = ((global::System.Xml.XmlElement)(this.ReadXmlNode(false)));
                        }
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Filter, http://www.onvif.org/ver10/schema:SubscriptionPolicy");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations12, ref readerCount12);
            }
            // Final arrays are assigned once all children are consumed and before the end tag is
            // read.
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(this.ShrinkArray(a_12, ca_12, typeof(global::System.Xml.XmlAttribute), true)));
            o.Any = ((global::System.Xml.XmlElement[])(this.ShrinkArray(a_6, ca_6, typeof(global::System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds an EventSubscriptionSubscriptionPolicy whose only stored content is the Any array
        /// of child elements. Attributes other than namespace declarations are reported and not
        /// kept.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.EventSubscriptionSubscriptionPolicy Read70_Item(bool isNullable, bool checkType) {
            global::System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && ((object)(xsiType) != null))) {
                if ((((object)(xsiType.Name) != (object)(this.id3_Item)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id7_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.EventSubscriptionSubscriptionPolicy o;
            o = new Ion.Services.Web.OnVif.Common.EventSubscriptionSubscriptionPolicy();
            global::System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                    }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.Any = ((global::System.Xml.XmlElement[])(this.ShrinkArray(a_0, ca_0, typeof(global::System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations13 = 0;
            int readerCount13 = this.ReaderCount;
            while ((this.Reader.NodeType != global::System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != global::System.Xml.XmlNodeType.None)) {
                if ((this.Reader.NodeType == global::System.Xml.XmlNodeType.Element)) {
                    a_0 = ((global::System.Xml.XmlElement[])(this.EnsureArrayIndex(a_0, ca_0, typeof(global::System.Xml.XmlElement))));
                    // Each child element is read whole and appended in document order.
                    a_0[ca_0++] = ((global::System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    this.UnknownNode(((object)(o)), @"");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations13, ref readerCount13);
            }
            o.Any = ((global::System.Xml.XmlElement[])(this.ShrinkArray(a_0, ca_0, typeof(global::System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a Filter element as a FilterType, or as an EventFilter when the element's xsi:type
        /// names EventFilter in id7_Item. In that case the EventFilter is returned through the
        /// FilterType return type.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.FilterType Read69_FilterType(bool isNullable, bool checkType) {
            global::System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && ((object)(xsiType) != null))) {
                // When there is no xsi:type, or it names FilterType in id41_Item, a plain
                // FilterType is built below. When it names EventFilter in id7_Item, reading passes
                // to Read68. Anything else throws. An xsi:type resolving to FilterType in id7_Item
                // throws, because only id41_Item is accepted for that name.
                if ((((object)(xsiType.Name) != (object)(this.id40_FilterType)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id41_Item)))) {
                    if ((((object)(xsiType.Name) != (object)(this.id42_EventFilter)) 
                                || ((object)(xsiType.Namespace) != (object)(this.id7_Item)))) {
                        throw this.CreateUnknownTypeException(xsiType);
                    }
                    else {
                        // The type has already been checked, so Read68 is called with checkType
                        // false, and isNullable is passed on unchanged.
                        return this.Read68_EventFilter(isNullable, false);
                    }
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.FilterType o;
            // A plain FilterType keeps every child element in Any and reports attributes other
            // than namespace declarations.
            o = new Ion.Services.Web.OnVif.Common.FilterType();
            global::System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                    }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.Any = ((global::System.Xml.XmlElement[])(this.ShrinkArray(a_0, ca_0, typeof(global::System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations14 = 0;
            int readerCount14 = this.ReaderCount;
            while ((this.Reader.NodeType != global::System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != global::System.Xml.XmlNodeType.None)) {
                if ((this.Reader.NodeType == global::System.Xml.XmlNodeType.Element)) {
                    a_0 = ((global::System.Xml.XmlElement[])(this.EnsureArrayIndex(a_0, ca_0, typeof(global::System.Xml.XmlElement))));
                    // Each child element is read whole and appended in document order.
                    a_0[ca_0++] = ((global::System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    this.UnknownNode(((object)(o)), @"");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations14, ref readerCount14);
            }
            o.Any = ((global::System.Xml.XmlElement[])(this.ShrinkArray(a_0, ca_0, typeof(global::System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds an EventFilter with no named members. Every child element is kept in Any and
        /// every extra attribute in AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.EventFilter Read68_EventFilter(bool isNullable, bool checkType) {
            global::System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && ((object)(xsiType) != null))) {
                if ((((object)(xsiType.Name) != (object)(this.id42_EventFilter)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id7_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.EventFilter o;
            o = new Ion.Services.Web.OnVif.Common.EventFilter();
            global::System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            global::System.Xml.XmlAttribute[] a_6 = null;
            int ca_6 = 0;
            bool[] paramsRead = new bool[2];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    // Each attribute other than a namespace declaration is copied into an
                    // XmlAttribute and appended to the a_6 buffer.
                    global::System.Xml.XmlAttribute attr = ((global::System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_6 = ((global::System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_6, ca_6, typeof(global::System.Xml.XmlAttribute))));
                    a_6[ca_6++] = attr;
                }
            }
            o.Any = ((global::System.Xml.XmlElement[])(this.ShrinkArray(a_0, ca_0, typeof(global::System.Xml.XmlElement), true)));
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(this.ShrinkArray(a_6, ca_6, typeof(global::System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((global::System.Xml.XmlAttribute[])(this.ShrinkArray(a_6, ca_6, typeof(global::System.Xml.XmlAttribute), true)));
                o.Any = ((global::System.Xml.XmlElement[])(this.ShrinkArray(a_0, ca_0, typeof(global::System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations15 = 0;
            int readerCount15 = this.ReaderCount;
            while ((this.Reader.NodeType != global::System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != global::System.Xml.XmlNodeType.None)) {
                if ((this.Reader.NodeType == global::System.Xml.XmlNodeType.Element)) {
                    a_0 = ((global::System.Xml.XmlElement[])(this.EnsureArrayIndex(a_0, ca_0, typeof(global::System.Xml.XmlElement))));
                    // Every child element is kept, whatever its name or namespace.
                    a_0[ca_0++] = ((global::System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    this.UnknownNode(((object)(o)), @"");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations15, ref readerCount15);
            }
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(this.ShrinkArray(a_6, ca_6, typeof(global::System.Xml.XmlAttribute), true)));
            o.Any = ((global::System.Xml.XmlElement[])(this.ShrinkArray(a_0, ca_0, typeof(global::System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds a PTZFilter from boolean Status and Position children, keeping extra attributes
        /// in AnyAttr. Unknown or repeated child elements are skipped rather than kept, because
        /// this type has no element catch-all.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.PTZFilter Read67_PTZFilter(bool isNullable, bool checkType) {
            global::System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && ((object)(xsiType) != null))) {
                if ((((object)(xsiType.Name) != (object)(this.id43_PTZFilter)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id7_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.PTZFilter o;
            o = new Ion.Services.Web.OnVif.Common.PTZFilter();
            // a_0 buffers extra attributes only. Index 0 of paramsRead is Status and 1 is
            // Position.
            global::System.Xml.XmlAttribute[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[3];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    global::System.Xml.XmlAttribute attr = ((global::System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_0 = ((global::System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_0, ca_0, typeof(global::System.Xml.XmlAttribute))));
                    a_0[ca_0++] = attr;
                }
            }
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(this.ShrinkArray(a_0, ca_0, typeof(global::System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((global::System.Xml.XmlAttribute[])(this.ShrinkArray(a_0, ca_0, typeof(global::System.Xml.XmlAttribute), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations16 = 0;
            int readerCount16 = this.ReaderCount;
            while ((this.Reader.NodeType != global::System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != global::System.Xml.XmlNodeType.None)) {
                if ((this.Reader.NodeType == global::System.Xml.XmlNodeType.Element)) {
                    if (((!paramsRead[0] 
                                && ((object)(this.Reader.LocalName) == (object)(this.id44_Status)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id7_Item))))) {
                        // Status uses XmlConvert.ToBoolean, so 'true' or '1' gives true, and any
                        // other text throws.
                        o.Status = global::System.Xml.XmlConvert.ToBoolean(this.Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else {
                        if (((!paramsRead[1] 
                                    && ((object)(this.Reader.LocalName) == (object)(this.id45_Position)) 
                                    && ((object)(this.Reader.NamespaceURI) == (object)(this.id7_Item))))) {
                            // Position is parsed the same way, and a second Position element is
                            // skipped.
                            o.Position = global::System.Xml.XmlConvert.ToBoolean(this.Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else {
                            this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Status, http://www.onvif.org/ver10/schema:Position");
                        }
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Status, http://www.onvif.org/ver10/schema:Position");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations16, ref readerCount16);
            }
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(this.ShrinkArray(a_0, ca_0, typeof(global::System.Xml.XmlAttribute), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Empty override. This reader registers no callbacks with the base class.
        /// </summary>
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Adds every name and namespace string the Read methods compare against to the reader's
        /// name table, and keeps the returned instances. XmlReader hands back those same instances
        /// for matching names, which makes the reference comparisons valid. Each string is added
        /// once, even when several methods use it; id9_Name, for example, serves both Name elements
        /// and Name attributes.
        /// </summary>
        protected override void InitIDs() {
            this.id34_IPAddress = Reader.NameTable.Add(@"IPAddress");
            this.id19_AnalyticsModule = Reader.NameTable.Add(@"AnalyticsModule");
            this.id3_Item = Reader.NameTable.Add(@"");
            this.id4_Configuration = Reader.NameTable.Add(@"Configuration");
            this.id35_IPv4Address = Reader.NameTable.Add(@"IPv4Address");
            this.id8_token = Reader.NameTable.Add(@"token");
            this.id38_Filter = Reader.NameTable.Add(@"Filter");
            this.id31_Port = Reader.NameTable.Add(@"Port");
            this.id45_Position = Reader.NameTable.Add(@"Position");
            // id41_Item is consulted only when Read69 checks an xsi:type of FilterType.
            this.id41_Item = Reader.NameTable.Add(@"http://docs.oasis-open.org/wsn/b-2");
            this.id42_EventFilter = Reader.NameTable.Add(@"EventFilter");
            this.id33_AutoStart = Reader.NameTable.Add(@"AutoStart");
            this.id14_Multicast = Reader.NameTable.Add(@"Multicast");
            this.id20_Item = Reader.NameTable.Add(@"AnalyticsEngineConfigurationExtension");
            this.id17_Extension = Reader.NameTable.Add(@"Extension");
            this.id29_MulticastConfiguration = Reader.NameTable.Add(@"MulticastConfiguration");
            this.id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/media/wsdl");
            this.id32_TTL = Reader.NameTable.Add(@"TTL");
            this.id5_ForcePersistence = Reader.NameTable.Add(@"ForcePersistence");
            this.id21_Config = Reader.NameTable.Add(@"Config");
            this.id36_IPv6Address = Reader.NameTable.Add(@"IPv6Address");
            this.id9_Name = Reader.NameTable.Add(@"Name");
            this.id37_EventSubscription = Reader.NameTable.Add(@"EventSubscription");
            this.id1_SetMetadataConfiguration = Reader.NameTable.Add(@"SetMetadataConfiguration");
            this.id43_PTZFilter = Reader.NameTable.Add(@"PTZFilter");
            this.id16_AnalyticsEngineConfiguration = Reader.NameTable.Add(@"AnalyticsEngineConfiguration");
            this.id23_Parameters = Reader.NameTable.Add(@"Parameters");
            this.id24_ItemList = Reader.NameTable.Add(@"ItemList");
            this.id44_Status = Reader.NameTable.Add(@"Status");
            this.id39_SubscriptionPolicy = Reader.NameTable.Add(@"SubscriptionPolicy");
            this.id11_PTZStatus = Reader.NameTable.Add(@"PTZStatus");
            this.id13_Analytics = Reader.NameTable.Add(@"Analytics");
            this.id25_SimpleItem = Reader.NameTable.Add(@"SimpleItem");
            this.id15_SessionTimeout = Reader.NameTable.Add(@"SessionTimeout");
            this.id22_Type = Reader.NameTable.Add(@"Type");
            this.id28_Value = Reader.NameTable.Add(@"Value");
            // id7_Item is the namespace checked for almost every element below Configuration, so
            // it must be set before any nested read.
            this.id7_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            this.id12_Events = Reader.NameTable.Add(@"Events");
            this.id27_ItemListExtension = Reader.NameTable.Add(@"ItemListExtension");
            this.id10_UseCount = Reader.NameTable.Add(@"UseCount");
            this.id6_MetadataConfiguration = Reader.NameTable.Add(@"MetadataConfiguration");
            this.id40_FilterType = Reader.NameTable.Add(@"FilterType");
            this.id30_Address = Reader.NameTable.Add(@"Address");
            this.id26_ElementItem = Reader.NameTable.Add(@"ElementItem");
            this.id18_MetadataConfigurationExtension = Reader.NameTable.Add(@"MetadataConfigurationExtension");
        }
    }
}
