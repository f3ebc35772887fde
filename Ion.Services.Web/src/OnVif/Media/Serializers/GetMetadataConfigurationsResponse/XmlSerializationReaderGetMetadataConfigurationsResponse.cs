/*
 * Turns XML into a GetMetadataConfigurationsResponse object graph. There is one Read method per
 * schema type, and each calls the Read method of every child type it meets. Read75_Item checks the
 * root and passes it to Read74_Item, which collects MetadataConfiguration entries through Read73;
 * that method descends into the PTZ filter, event subscription, analytics, multicast and extension
 * readers. All methods share the inherited Reader and the atomized names that InitIDs stores in
 * the id fields, so InitIDs must run before any Read call. Repeated children grow through
 * EnsureArrayIndex and are trimmed by ShrinkArray. Unbound content goes to Any arrays or
 * UnknownNode, and malformed numbers, booleans or enum text throw.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetMetadataConfigurationsResponse {
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System;
    
    
    /// <summary>
    /// Every Read method uses the inherited Reader as one forward-only cursor. A method starts with
    /// the reader on its element's start tag and returns with the reader past that element, so the
    /// caller's loop resumes at the next sibling. Document supplies the XmlDocument that owns the
    /// captured Any elements and AnyAttr attributes.
    /// </summary>
    public class XmlSerializationReaderGetMetadataConfigurationsResponse : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// The id fields hold strings that InitIDs adds to the reader's NameTable. The table hands
        /// back one shared instance per distinct string, and the reader reports LocalName and
        /// NamespaceURI from that same table. That is why the Read methods can compare names by
        /// reference instead of by characters. Until InitIDs runs every field is null, and no
        /// element name would match.
        /// </summary>
        private string id33_IPAddress;
        private string id40_Item;
        private string id3_Item;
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
        private string id1_Item;
        private string id21_Type;
        private string id27_Value;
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
        /// Public entry point: reads exactly one GetMetadataConfigurationsResponse root element and
        /// returns it boxed as object. It returns null when the reader is not positioned on any
        /// element after skipping non-content nodes. The caller casts the result to the response
        /// type.
        /// </summary>
        public object Read75_Item() {
            object o = null;
            // Skips the XML declaration, whitespace, comments and processing instructions, so that
            // NodeType reflects the first real node.
            this.Reader.MoveToContent();
            if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // Both the local name and the namespace must be the atomized response strings. A
                // same-named element in another namespace fails this test just as a different name
                // does.
                if (((object)(this.Reader.LocalName) == (object)this.id1_Item) && ((object)(this.Reader.NamespaceURI) == (object)this.id2_Item)) {
                    o = this.Read74_Item(false, false);
                }
                else {
                    // A root element with any other name or namespace aborts deserialization with
                    // an exception instead of returning null, for example a fault body or a
                    // different response.
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                // Reached when the content holds no element at this point, such as text-only
                // input. The node goes to unknown-node handling and the method returns o, which is
                // still null.
                this.UnknownNode(null, @"http://www.onvif.org/ver10/media/wsdl:GetMetadataConfigurationsResponse");
            }
            return o;
        }
        
        /// <summary>
        /// Builds the response object from its element. Like every typed Read method here, it takes
        /// two flags. isNullable lets an xsi:nil element yield null, and checkType validates the
        /// xsi:type attribute against the expected type. Read75_Item passes false for both, so
        /// neither check runs on this path.
        /// </summary>
        private Ion.Services.Web.OnVif.Media.GetMetadataConfigurationsResponse Read74_Item(bool isNullable, bool checkType) {
            // GetXsiType reads the xsi:type attribute of the current element; it is consulted only
            // when checkType is set.
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType) {
            // The empty branch is the accepted case: no xsi:type, or one naming the expected type
            // in the expected namespace. Any other declared type is rejected with an exception
            // rather than read as this type.
            if ((xsiType == null) || (((object)(xsiType.Name) == (object)this.id3_Item) && ((object)(xsiType.Namespace) == (object)this.id2_Item))) {
            }
            else
                throw this.CreateUnknownTypeException(xsiType);
            }
            // An xsi:nil element yields null before any object is created; isNull can only be true
            // when isNullable was passed.
            if (isNull) return null;
            Ion.Services.Web.OnVif.Media.GetMetadataConfigurationsResponse o;
            o = new Ion.Services.Web.OnVif.Media.GetMetadataConfigurationsResponse();
            // a_0 is a growable buffer and ca_0 counts the entries actually filled. The buffer
            // starts null and is allocated on the first Configurations element.
            Ion.Services.Web.OnVif.Common.MetadataConfiguration[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            // Walks every attribute of the response element. Namespace declarations are passed
            // over; any other attribute is reported through UnknownNode because this type binds
            // none.
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            // Moves the reader from the last attribute back to the element itself, which
            // IsEmptyElement and ReadStartElement require.
            this.Reader.MoveToElement();
            // A self-closing element has no end tag to consume, so Skip moves past it and the
            // method returns with whatever the attribute pass produced.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                // With no entries read, ShrinkArray receives a null buffer and returns null
                // because its last argument is true. Configurations is therefore null rather than
                // an empty array.
                o.Configurations = ((Ion.Services.Web.OnVif.Common.MetadataConfiguration[])(this.ShrinkArray(((System.Array)(a_0)), ca_0, typeof(Ion.Services.Web.OnVif.Common.MetadataConfiguration), true)));
                return o;
            }
            // Consumes the start tag. MoveToContent then skips whitespace and comments, so the
            // loop begins on the first child element or on the end tag.
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations0 = 0;
            // whileIterations0 and readerCount0 feed CheckReaderCount, which can stop the loop
            // with an exception when passes keep going without the reader moving forward.
            int readerCount0 = this.ReaderCount;
            // Runs until the matching end tag or the end of input. Testing for None keeps a
            // truncated document from holding the loop at a node that can no longer advance.
            while ((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None)) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Configurations may repeat without limit, so unlike single-valued members
                    // this test carries no read-once flag.
                    if (((object)(this.Reader.LocalName) == (object)this.id4_Configurations) && ((object)(this.Reader.NamespaceURI) == (object)this.id2_Item)) {
                        // EnsureArrayIndex returns the buffer unchanged while index ca_0 fits, and
                        // otherwise returns a larger copy. For example, the 33rd configuration
                        // sits at index 32 and forces a buffer that started at 32 slots to grow.
                        // The final ShrinkArray then trims it to exactly 33.
                        a_0 = ((Ion.Services.Web.OnVif.Common.MetadataConfiguration[])(this.EnsureArrayIndex(((System.Array)(a_0)), ca_0, typeof(Ion.Services.Web.OnVif.Common.MetadataConfiguration))));
                        // The element is read with both flags false, so an xsi:type on a
                        // Configurations element is neither checked nor used to pick a derived
                        // type.
                        a_0[ca_0++] = this.Read73_MetadataConfiguration(false, false);
                    }
                    else {
                        // Any element other than Configurations, or Configurations in another
                        // namespace, goes to UnknownNode, which consumes it. The string names the
                        // expected element for the report.
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/media/wsdl:Configurations");
                    }
                }
                else {
                    // Text or CDATA between children lands here too; UnknownNode consumes it so
                    // the loop can advance.
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/media/wsdl:Configurations");
                }
                this.Reader.MoveToContent();
                // Called once per pass after the reader has moved, so a branch that fails to
                // consume its node can be caught instead of repeating forever.
                this.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Trims the buffer to ca_0 entries; for example, 3 configurations read into a 32-slot
            // buffer become a 3-element array.
            o.Configurations = ((Ion.Services.Web.OnVif.Common.MetadataConfiguration[])(this.ShrinkArray(((System.Array)(a_0)), ca_0, typeof(Ion.Services.Web.OnVif.Common.MetadataConfiguration), true)));
            // Consumes the response's end tag so the reader ends just past the element, as
            // Read75_Item expects.
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads one MetadataConfiguration: the token attribute, nine named child elements in any
        /// order, and open content. Unrecognised attributes are kept in AnyAttr and unrecognised
        /// child elements in Any, so extension data stays on the object.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.MetadataConfiguration Read73_MetadataConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType) {
            if ((xsiType == null) || (((object)(xsiType.Name) == (object)this.id5_MetadataConfiguration) && ((object)(xsiType.Namespace) == (object)this.id6_Item))) {
            }
            else
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.MetadataConfiguration o;
            o = new Ion.Services.Web.OnVif.Common.MetadataConfiguration();
            System.Xml.XmlElement[] a_1 = null;
            int ca_1 = 0;
            // The XmlAttribute array named paramsRead is the AnyAttr buffer, and pca is its fill
            // count. paramsRead0 holds one read-once flag per member; once a flag is set, a
            // repeated occurrence falls through to the next branch.
            System.Xml.XmlAttribute[] paramsRead = null;
            int pca = 0;
            bool[] paramsRead0 = new bool[12];
            while (this.Reader.MoveToNextAttribute()) {
                // token is the only attribute bound to a property. The match needs both its local
                // name and the namespace string held in id3_Item.
                if ((!paramsRead0[2] && ((object)(this.Reader.LocalName) == (object)this.id7_token)) && ((object)(this.Reader.NamespaceURI) == (object)this.id3_Item)) {
                    o.token = this.Reader.Value;
                    paramsRead0[2] = true;
                }
                else if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    // Document.ReadNode turns the attribute under the reader into an XmlAttribute
                    // owned by Document, so it stays usable after the reader moves on.
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    // ParseWsdlArrayType inspects the attribute for a WSDL arrayType annotation
                    // before it is stored.
                    this.ParseWsdlArrayType(attr);
                    // Same grow-and-count scheme as the element buffers: EnsureArrayIndex keeps
                    // pca in range, and pca counts the stored attributes.
                    paramsRead = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(((System.Array)(paramsRead)), pca, typeof(System.Xml.XmlAttribute))));
                    paramsRead[pca++] = attr;
                }
            }
            // All attributes have been read at this point, so AnyAttr is already complete. Any
            // stays null because a_1 has no entries yet.
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_1)), ca_1, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(paramsRead)), pca, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            // For a self-closing MetadataConfiguration, Name, UseCount and the nested objects keep
            // their defaults; only token and the open attributes can be set.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(paramsRead)), pca, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_1)), ca_1, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = this.ReaderCount;
            // Children are matched by name on each pass, not by position, so they are accepted in
            // any order.
            while ((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None)) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Each simple child is read with ReadElementString, which returns the
                    // element's text and moves past its end tag. It throws if the element has
                    // child elements.
                    if ((!paramsRead0[0] && ((object)(this.Reader.LocalName) == (object)this.id8_Name)) && ((object)(this.Reader.NamespaceURI) == (object)this.id6_Item)) {
                        o.Name = this.Reader.ReadElementString();
                        paramsRead0[0] = true;
                    }
                    else if ((!paramsRead0[1] && ((object)(this.Reader.LocalName) == (object)this.id9_UseCount)) && ((object)(this.Reader.NamespaceURI) == (object)this.id6_Item)) {
                        // XmlConvert.ToInt32 allows surrounding whitespace, so the text " 2 "
                        // yields 2. Text such as 2.0, or a value beyond the Int32 range, throws
                        // and ends deserialization.
                        o.UseCount = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                        paramsRead0[1] = true;
                    }
                    else if ((!paramsRead0[3] && ((object)(this.Reader.LocalName) == (object)this.id10_PTZStatus)) && ((object)(this.Reader.NamespaceURI) == (object)this.id6_Item)) {
                        // PTZStatus is read by Read67_PTZFilter, so the property holds a PTZFilter
                        // with Status and Position flags.
                        o.PTZStatus = this.Read67_PTZFilter(false, false);
                        paramsRead0[3] = true;
                    }
                    else if ((!paramsRead0[4] && ((object)(this.Reader.LocalName) == (object)this.id11_Events)) && ((object)(this.Reader.NamespaceURI) == (object)this.id6_Item)) {
                        // Events descends into Read71_EventSubscription, which in turn reads
                        // Filter and SubscriptionPolicy.
                        o.Events = this.Read71_EventSubscription(false, false);
                        paramsRead0[4] = true;
                    }
                    else if ((!paramsRead0[5] && ((object)(this.Reader.LocalName) == (object)this.id12_Analytics)) && ((object)(this.Reader.NamespaceURI) == (object)this.id6_Item)) {
                        // AnalyticsSpecified is set only on this branch, so it records that the
                        // element was present. When Analytics is absent, the flag stays false and
                        // Analytics keeps its default.
                        o.AnalyticsSpecified = true;
                        // XmlConvert.ToBoolean accepts true, false, 1 and 0 after trimming
                        // whitespace. For example, 1 gives true, while True or yes throws a
                        // FormatException.
                        o.Analytics = System.Xml.XmlConvert.ToBoolean(this.Reader.ReadElementString());
                        paramsRead0[5] = true;
                    }
                    else if ((!paramsRead0[6] && ((object)(this.Reader.LocalName) == (object)this.id13_Multicast)) && ((object)(this.Reader.NamespaceURI) == (object)this.id6_Item)) {
                        o.Multicast = this.Read5_MulticastConfiguration(false, false);
                        paramsRead0[6] = true;
                    }
                    else if ((!paramsRead0[7] && ((object)(this.Reader.LocalName) == (object)this.id14_SessionTimeout)) && ((object)(this.Reader.NamespaceURI) == (object)this.id6_Item)) {
                        // SessionTimeout stays a string. CollapseWhitespace trims surrounding
                        // whitespace, so " PT60S " is stored as PT60S, and no duration parsing
                        // takes place.
                        o.SessionTimeout = this.CollapseWhitespace(this.Reader.ReadElementString());
                        paramsRead0[7] = true;
                    }
                    else if ((!paramsRead0[9] && ((object)(this.Reader.LocalName) == (object)this.id15_AnalyticsEngineConfiguration)) && ((object)(this.Reader.NamespaceURI) == (object)this.id6_Item)) {
                        // AnalyticsEngineConfiguration holds repeated AnalyticsModule entries,
                        // read by Read28.
                        o.AnalyticsEngineConfiguration = this.Read28_AnalyticsEngineConfiguration(false, false);
                        paramsRead0[9] = true;
                    }
                    else if ((!paramsRead0[10] && ((object)(this.Reader.LocalName) == (object)this.id16_Extension)) && ((object)(this.Reader.NamespaceURI) == (object)this.id6_Item)) {
                        // Extension holds only open content, which Read72 collects.
                        o.Extension = this.Read72_MetadataConfigurationExtension(false, false);
                        paramsRead0[10] = true;
                    }
                    else {
                        // Any element not taken above is stored whole in Any: an unknown name, a
                        // known name in another namespace, or a second occurrence of a read-once
                        // member. For example, with two Name children, Name comes from the first
                        // and the second is added to Any.
                        a_1 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(((System.Array)(a_1)), ca_1, typeof(System.Xml.XmlElement))));
                        // ReadXmlNode(false) builds the element and its subtree in Document and
                        // advances the reader past it.
                        a_1[ca_1++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                    }
                }
                else {
                    // Only non-element content reaches UnknownNode here, since every element is
                    // either bound or captured in Any. The string lists the expected names for the
                    // report.
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:UseCount, http://www.onvif.org/ver10/schema:PTZStatus, http://www.onvif.org/ver10/schema:Events, http://www.onvif.org/ver10/schema:Analytics, http://www.onvif.org/ver10/schema:Multicast, http://www.onvif.org/ver10/schema:SessionTimeout, http://www.onvif.org/ver10/schema:AnalyticsEngineConfiguration, http://www.onvif.org/ver10/schema:Extension");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // Both open-content buffers are trimmed to their counts; with none collected, the
            // properties end up null.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(paramsRead)), pca, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_1)), ca_1, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an extension element that carries only open content. Attributes other than
        /// namespace declarations are reported as unknown. Every child element, whatever its name
        /// or namespace, is kept in Any in document order.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.MetadataConfigurationExtension Read72_MetadataConfigurationExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType) {
            // An xsi:type naming anything but MetadataConfigurationExtension is rejected when
            // checkType is set. Read73 passes false, so this check does not run on that path.
            if ((xsiType == null) || (((object)(xsiType.Name) == (object)this.id17_MetadataConfigurationExtension) && ((object)(xsiType.Namespace) == (object)this.id6_Item))) {
            }
            else
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.MetadataConfigurationExtension o;
            o = new Ion.Services.Web.OnVif.Common.MetadataConfigurationExtension();
            System.Xml.XmlElement[] a_4 = null;
            int ca_4 = 0;
            bool[] paramsRead = new bool[1];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_4)), ca_4, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations4 = 0;
            int readerCount4 = this.ReaderCount;
            while ((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None)) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // No name test is made, so each child element of the extension is kept.
                    a_4 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(((System.Array)(a_4)), ca_4, typeof(System.Xml.XmlElement))));
                    a_4[ca_4++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    // Text between children is consumed by UnknownNode so the loop advances.
                    this.UnknownNode(((object)(o)), @"");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_4)), ca_4, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an AnalyticsEngineConfiguration: repeated AnalyticsModule elements become Config
        /// objects, an optional Extension is read once, and extra attributes go to AnyAttr. Unlike
        /// Read73, this reader passes unknown child elements to UnknownNode instead of keeping
        /// them.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration Read28_AnalyticsEngineConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType) {
            if ((xsiType == null) || (((object)(xsiType.Name) == (object)this.id15_AnalyticsEngineConfiguration) && ((object)(xsiType.Namespace) == (object)this.id6_Item))) {
            }
            else
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration o;
            o = new Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration();
            Ion.Services.Web.OnVif.Common.Config[] a_2 = null;
            int ca_2 = 0;
            System.Xml.XmlAttribute[] paramsRead = null;
            int pca = 0;
            bool[] paramsRead0 = new bool[3];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    // No attribute is bound to a property here, so each attribute that is not a
                    // namespace declaration is captured for AnyAttr.
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr);
                    paramsRead = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(((System.Array)(paramsRead)), pca, typeof(System.Xml.XmlAttribute))));
                    paramsRead[pca++] = attr;
                }
            }
            // Published before the content is read, so a self-closing element returns with
            // AnalyticsModule null and AnyAttr complete.
            o.AnalyticsModule = ((Ion.Services.Web.OnVif.Common.Config[])(this.ShrinkArray(((System.Array)(a_2)), ca_2, typeof(Ion.Services.Web.OnVif.Common.Config), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(paramsRead)), pca, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnalyticsModule = ((Ion.Services.Web.OnVif.Common.Config[])(this.ShrinkArray(((System.Array)(a_2)), ca_2, typeof(Ion.Services.Web.OnVif.Common.Config), true)));
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(paramsRead)), pca, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = this.ReaderCount;
            while ((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None)) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // AnalyticsModule has no read-once flag and accepts any number of occurrences,
                    // each appended after the previous ones.
                    if (((object)(this.Reader.LocalName) == (object)this.id18_AnalyticsModule) && ((object)(this.Reader.NamespaceURI) == (object)this.id6_Item)) {
                        a_2 = ((Ion.Services.Web.OnVif.Common.Config[])(this.EnsureArrayIndex(((System.Array)(a_2)), ca_2, typeof(Ion.Services.Web.OnVif.Common.Config))));
                        a_2[ca_2++] = this.Read11_Config(false, false);
                    }
                    else if ((!paramsRead0[1] && ((object)(this.Reader.LocalName) == (object)this.id16_Extension)) && ((object)(this.Reader.NamespaceURI) == (object)this.id6_Item)) {
                        o.Extension = this.Read27_Item(false, false);
                        paramsRead0[1] = true;
                    }
                    else {
                        // There is no Any buffer here, so unknown elements are consumed and not
                        // kept on the returned object.
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:AnalyticsModule, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:AnalyticsModule, http://www.onvif.org/ver10/schema:Extension");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            o.AnalyticsModule = ((Ion.Services.Web.OnVif.Common.Config[])(this.ShrinkArray(((System.Array)(a_2)), ca_2, typeof(Ion.Services.Web.OnVif.Common.Config), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(paramsRead)), pca, typeof(System.Xml.XmlAttribute), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads the extension of an analytics engine configuration with the same pattern as
        /// Read72: no bound attributes, and each child element appended to Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension Read27_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType) {
            if ((xsiType == null) || (((object)(xsiType.Name) == (object)this.id19_Item) && ((object)(xsiType.Namespace) == (object)this.id6_Item))) {
            }
            else
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension o;
            o = new Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension();
            System.Xml.XmlElement[] a_3 = null;
            int ca_3 = 0;
            bool[] paramsRead = new bool[1];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_3)), ca_3, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = this.ReaderCount;
            while ((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None)) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_3 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(((System.Array)(a_3)), ca_3, typeof(System.Xml.XmlElement))));
                    a_3[ca_3++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    this.UnknownNode(((object)(o)), @"");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_3)), ca_3, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads one analytics module: Name and Type come from attributes, and Parameters from a
        /// child element. Unknown attributes and unknown children are reported to UnknownNode
        /// rather than kept.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Config Read11_Config(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType) {
            if ((xsiType == null) || (((object)(xsiType.Name) == (object)this.id20_Config) && ((object)(xsiType.Namespace) == (object)this.id6_Item))) {
            }
            else
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.Config o;
            o = new Ion.Services.Web.OnVif.Common.Config();
            bool[] paramsRead = new bool[3];
            while (this.Reader.MoveToNextAttribute()) {
                // Attribute names are matched against the namespace in id3_Item, while child
                // elements below use the schema namespace in id6_Item.
                if ((!paramsRead[1] && ((object)(this.Reader.LocalName) == (object)this.id8_Name)) && ((object)(this.Reader.NamespaceURI) == (object)this.id3_Item)) {
                    o.Name = this.Reader.Value;
                    paramsRead[1] = true;
                }
                else if ((!paramsRead[2] && ((object)(this.Reader.LocalName) == (object)this.id21_Type)) && ((object)(this.Reader.NamespaceURI) == (object)this.id3_Item)) {
                    // ToXmlQualifiedName resolves the prefix of a value such as tt:Foo against the
                    // namespace declarations in scope. It therefore has to run while the reader is
                    // still on this element's attributes, before the reader moves into the
                    // content.
                    o.Type = this.ToXmlQualifiedName(this.Reader.Value);
                    paramsRead[2] = true;
                }
                else if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    // Any other attribute that is not a namespace declaration is reported with the
                    // two expected attribute names.
                    this.UnknownNode(((object)(o)), @":Name, :Type");
                }
            }
            this.Reader.MoveToElement();
            // A self-closing Config returns with Parameters null.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations5 = 0;
            int readerCount5 = this.ReaderCount;
            while ((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None)) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Parameters is read once; a second Parameters element goes to UnknownNode.
                    if ((!paramsRead[0] && ((object)(this.Reader.LocalName) == (object)this.id22_Parameters)) && ((object)(this.Reader.NamespaceURI) == (object)this.id6_Item)) {
                        o.Parameters = this.Read10_ItemList(false, false);
                        paramsRead[0] = true;
                    }
                    else {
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
        /// Reads an ItemList. SimpleItem and ElementItem children may repeat and interleave in any
        /// order, and each kind is collected in its own buffer with its own count. Extension is
        /// read once, and unknown attributes are kept in AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ItemList Read10_ItemList(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType) {
            if ((xsiType == null) || (((object)(xsiType.Name) == (object)this.id23_ItemList) && ((object)(xsiType.Namespace) == (object)this.id6_Item))) {
            }
            else
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.ItemList o;
            o = new Ion.Services.Web.OnVif.Common.ItemList();
            Ion.Services.Web.OnVif.Common.ItemListSimpleItem[] a_5 = null;
            int ca_5 = 0;
            Ion.Services.Web.OnVif.Common.ItemListElementItem[] a_6 = null;
            int ca_6 = 0;
            System.Xml.XmlAttribute[] paramsRead = null;
            int pca = 0;
            bool[] paramsRead0 = new bool[4];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr);
                    paramsRead = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(((System.Array)(paramsRead)), pca, typeof(System.Xml.XmlAttribute))));
                    paramsRead[pca++] = attr;
                }
            }
            // All three arrays are published before the content is read, so an empty ItemList
            // returns with SimpleItem and ElementItem null.
            o.SimpleItem = ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(this.ShrinkArray(((System.Array)(a_5)), ca_5, typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem), true)));
            o.ElementItem = ((Ion.Services.Web.OnVif.Common.ItemListElementItem[])(this.ShrinkArray(((System.Array)(a_6)), ca_6, typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(paramsRead)), pca, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.SimpleItem = ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(this.ShrinkArray(((System.Array)(a_5)), ca_5, typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem), true)));
                o.ElementItem = ((Ion.Services.Web.OnVif.Common.ItemListElementItem[])(this.ShrinkArray(((System.Array)(a_6)), ca_6, typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem), true)));
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(paramsRead)), pca, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations6 = 0;
            int readerCount6 = this.ReaderCount;
            while ((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None)) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // For example, the sequence SimpleItem, ElementItem, SimpleItem leaves ca_5 at
                    // 2 and ca_6 at 1. Each array keeps its own document order, but the order
                    // between the two kinds is not recorded.
                    if (((object)(this.Reader.LocalName) == (object)this.id24_SimpleItem) && ((object)(this.Reader.NamespaceURI) == (object)this.id6_Item)) {
                        a_5 = ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(this.EnsureArrayIndex(((System.Array)(a_5)), ca_5, typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem))));
                        a_5[ca_5++] = this.Read7_ItemListSimpleItem(false, false);
                    }
                    else if (((object)(this.Reader.LocalName) == (object)this.id25_ElementItem) && ((object)(this.Reader.NamespaceURI) == (object)this.id6_Item)) {
                        a_6 = ((Ion.Services.Web.OnVif.Common.ItemListElementItem[])(this.EnsureArrayIndex(((System.Array)(a_6)), ca_6, typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem))));
                        a_6[ca_6++] = this.Read8_ItemListElementItem(false, false);
                    }
                    else if ((!paramsRead0[2] && ((object)(this.Reader.LocalName) == (object)this.id16_Extension)) && ((object)(this.Reader.NamespaceURI) == (object)this.id6_Item)) {
                        o.Extension = this.Read9_ItemListExtension(false, false);
                        paramsRead0[2] = true;
                    }
                    else {
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:SimpleItem, http://www.onvif.org/ver10/schema:ElementItem, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:SimpleItem, http://www.onvif.org/ver10/schema:ElementItem, http://www.onvif.org/ver10/schema:Extension");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations6, ref readerCount6);
            }
            // Trimming to ca_5 and ca_6 gives arrays of exactly the counts read, or null for a
            // kind that never appeared.
            o.SimpleItem = ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(this.ShrinkArray(((System.Array)(a_5)), ca_5, typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem), true)));
            o.ElementItem = ((Ion.Services.Web.OnVif.Common.ItemListElementItem[])(this.ShrinkArray(((System.Array)(a_6)), ca_6, typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(paramsRead)), pca, typeof(System.Xml.XmlAttribute), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an ItemList extension: attributes are reported as unknown and every child element
        /// is kept in Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ItemListExtension Read9_ItemListExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType) {
            if ((xsiType == null) || (((object)(xsiType.Name) == (object)this.id26_ItemListExtension) && ((object)(xsiType.Namespace) == (object)this.id6_Item))) {
            }
            else
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.ItemListExtension o;
            o = new Ion.Services.Web.OnVif.Common.ItemListExtension();
            System.Xml.XmlElement[] a_7 = null;
            int ca_7 = 0;
            bool[] paramsRead = new bool[1];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_7)), ca_7, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations7 = 0;
            int readerCount7 = this.ReaderCount;
            while ((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None)) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_7 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(((System.Array)(a_7)), ca_7, typeof(System.Xml.XmlElement))));
                    a_7[ca_7++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    this.UnknownNode(((object)(o)), @"");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations7, ref readerCount7);
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_7)), ca_7, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads one ElementItem: the Name attribute plus an element payload held in Any, which
        /// here is a single XmlElement rather than an array.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ItemListElementItem Read8_ItemListElementItem(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType) {
            if ((xsiType == null) || (((object)(xsiType.Name) == (object)this.id3_Item) && ((object)(xsiType.Namespace) == (object)this.id6_Item))) {
            }
            else
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.ItemListElementItem o;
            o = new Ion.Services.Web.OnVif.Common.ItemListElementItem();
            bool[] paramsRead = new bool[2];
            while (this.Reader.MoveToNextAttribute()) {
                // Name is the only recognised attribute; any other attribute is reported with Name
                // as the expected one.
                if ((!paramsRead[1] && ((object)(this.Reader.LocalName) == (object)this.id8_Name)) && ((object)(this.Reader.NamespaceURI) == (object)this.id3_Item)) {
                    o.Name = this.Reader.Value;
                    paramsRead[1] = true;
                }
                else if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)), @":Name");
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
            while ((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None)) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Each child element overwrites Any, so when several are present only the last
                    // remains. For example, children A then B leave Any holding B.
                    o.Any = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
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
        /// Reads one SimpleItem, whose data lives entirely in its Name and Value attributes. Both
        /// are stored as raw strings, with no trimming or conversion.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ItemListSimpleItem Read7_ItemListSimpleItem(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType) {
            if ((xsiType == null) || (((object)(xsiType.Name) == (object)this.id3_Item) && ((object)(xsiType.Namespace) == (object)this.id6_Item))) {
            }
            else
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.ItemListSimpleItem o;
            o = new Ion.Services.Web.OnVif.Common.ItemListSimpleItem();
            bool[] paramsRead = new bool[2];
            while (this.Reader.MoveToNextAttribute()) {
                // Name and Value are each guarded by their own flag in paramsRead.
                if ((!paramsRead[0] && ((object)(this.Reader.LocalName) == (object)this.id8_Name)) && ((object)(this.Reader.NamespaceURI) == (object)this.id3_Item)) {
                    o.Name = this.Reader.Value;
                    paramsRead[0] = true;
                }
                else if ((!paramsRead[1] && ((object)(this.Reader.LocalName) == (object)this.id27_Value)) && ((object)(this.Reader.NamespaceURI) == (object)this.id3_Item)) {
                    o.Value = this.Reader.Value;
                    paramsRead[1] = true;
                }
                else if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)), @":Name, :Value");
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
            while ((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None)) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // SimpleItem binds no child content, so each element and each text node inside
                    // it is passed to UnknownNode.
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
        /// Reads a MulticastConfiguration: Address, Port, TTL and AutoStart once each, in any
        /// order. Unknown child elements are kept in Any and unknown attributes in AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.MulticastConfiguration Read5_MulticastConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType) {
            if ((xsiType == null) || (((object)(xsiType.Name) == (object)this.id28_MulticastConfiguration) && ((object)(xsiType.Namespace) == (object)this.id6_Item))) {
            }
            else
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.MulticastConfiguration o;
            o = new Ion.Services.Web.OnVif.Common.MulticastConfiguration();
            System.Xml.XmlElement[] a_8 = null;
            int ca_8 = 0;
            System.Xml.XmlAttribute[] paramsRead = null;
            int pca = 0;
            bool[] paramsRead0 = new bool[6];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr);
                    paramsRead = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(((System.Array)(paramsRead)), pca, typeof(System.Xml.XmlAttribute))));
                    paramsRead[pca++] = attr;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_8)), ca_8, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(paramsRead)), pca, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(paramsRead)), pca, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_8)), ca_8, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations10 = 0;
            int readerCount10 = this.ReaderCount;
            while ((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None)) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((!paramsRead0[0] && ((object)(this.Reader.LocalName) == (object)this.id29_Address)) && ((object)(this.Reader.NamespaceURI) == (object)this.id6_Item)) {
                        // Address descends into Read4_IPAddress, which reads the address type and
                        // the address strings.
                        o.Address = this.Read4_IPAddress(false, false);
                        paramsRead0[0] = true;
                    }
                    else if ((!paramsRead0[1] && ((object)(this.Reader.LocalName) == (object)this.id30_Port)) && ((object)(this.Reader.NamespaceURI) == (object)this.id6_Item)) {
                        // Port is parsed with XmlConvert.ToInt32 and stored as parsed; text such
                        // as abc throws a FormatException.
                        o.Port = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                        paramsRead0[1] = true;
                    }
                    else if ((!paramsRead0[2] && ((object)(this.Reader.LocalName) == (object)this.id31_TTL)) && ((object)(this.Reader.NamespaceURI) == (object)this.id6_Item)) {
                        // TTL uses the same integer parsing, so surrounding whitespace is allowed
                        // and a fractional value throws.
                        o.TTL = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                        paramsRead0[2] = true;
                    }
                    else if ((!paramsRead0[3] && ((object)(this.Reader.LocalName) == (object)this.id32_AutoStart)) && ((object)(this.Reader.NamespaceURI) == (object)this.id6_Item)) {
                        // AutoStart follows the XML boolean rules and takes only true, false, 1 or
                        // 0.
                        o.AutoStart = System.Xml.XmlConvert.ToBoolean(this.Reader.ReadElementString());
                        paramsRead0[3] = true;
                    }
                    else {
                        // Elements not bound above, including repeats of Address, Port, TTL or
                        // AutoStart, are kept whole in Any.
                        a_8 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(((System.Array)(a_8)), ca_8, typeof(System.Xml.XmlElement))));
                        a_8[ca_8++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Address, http://www.onvif.org/ver10/schema:Port, http://www.onvif.org/ver10/schema:TTL, http://www.onvif.org/ver10/schema:AutoStart");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations10, ref readerCount10);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(paramsRead)), pca, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_8)), ca_8, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an IPAddress: a Type enumeration plus IPv4Address and IPv6Address strings. The
        /// three members are read independently, so the object can hold either address string, both
        /// or neither, whatever Type says.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.IPAddress Read4_IPAddress(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType) {
            if ((xsiType == null) || (((object)(xsiType.Name) == (object)this.id33_IPAddress) && ((object)(xsiType.Namespace) == (object)this.id6_Item))) {
            }
            else
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.IPAddress o;
            o = new Ion.Services.Web.OnVif.Common.IPAddress();
            bool[] paramsRead = new bool[3];
            while (this.Reader.MoveToNextAttribute()) {
                // IPAddress takes no attributes; each attribute that is not a namespace
                // declaration is reported as unknown.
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
            int whileIterations11 = 0;
            int readerCount11 = this.ReaderCount;
            while ((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None)) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((!paramsRead[0] && ((object)(this.Reader.LocalName) == (object)this.id21_Type)) && ((object)(this.Reader.NamespaceURI) == (object)this.id6_Item)) {
                        // The Type text goes unchanged to Read3_IPType, which requires an exact
                        // match.
                        o.Type = this.Read3_IPType(this.Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if ((!paramsRead[1] && ((object)(this.Reader.LocalName) == (object)this.id34_IPv4Address)) && ((object)(this.Reader.NamespaceURI) == (object)this.id6_Item)) {
                        // Address strings are kept as text after CollapseWhitespace, with no
                        // parsing into an address type.
                        o.IPv4Address = this.CollapseWhitespace(this.Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if ((!paramsRead[2] && ((object)(this.Reader.LocalName) == (object)this.id35_IPv6Address)) && ((object)(this.Reader.NamespaceURI) == (object)this.id6_Item)) {
                        o.IPv6Address = this.CollapseWhitespace(this.Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else {
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:IPv4Address, http://www.onvif.org/ver10/schema:IPv6Address");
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
        /// Maps element text to IPType by exact, case-sensitive comparison. For example, IPv4 gives
        /// IPType.IPv4, while ipv4, or IPv4 with a trailing space, reaches the default branch.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.IPType Read3_IPType(string s) {
            switch (s) {
                case @"IPv4":
                    return Ion.Services.Web.OnVif.Common.IPType.IPv4;
                case @"IPv6":
                    return Ion.Services.Web.OnVif.Common.IPType.IPv6;
                default:
                    // CreateUnknownConstantException builds an exception naming the rejected text
                    // and the enum type. It is thrown, so one bad Type value ends the whole
                    // deserialization.
                    throw this.CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.IPType));
            }
        }
        
        /// <summary>
        /// Reads an EventSubscription: an optional Filter and an optional SubscriptionPolicy, each
        /// taken at most once. Unknown child elements go to Any and unknown attributes to AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.EventSubscription Read71_EventSubscription(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType) {
            if ((xsiType == null) || (((object)(xsiType.Name) == (object)this.id36_EventSubscription) && ((object)(xsiType.Namespace) == (object)this.id6_Item))) {
            }
            else
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.EventSubscription o;
            o = new Ion.Services.Web.OnVif.Common.EventSubscription();
            System.Xml.XmlElement[] a_9 = null;
            int ca_9 = 0;
            System.Xml.XmlAttribute[] paramsRead = null;
            int pca = 0;
            bool[] paramsRead0 = new bool[4];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr);
                    paramsRead = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(((System.Array)(paramsRead)), pca, typeof(System.Xml.XmlAttribute))));
                    paramsRead[pca++] = attr;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_9)), ca_9, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(paramsRead)), pca, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(paramsRead)), pca, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_9)), ca_9, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations12 = 0;
            int readerCount12 = this.ReaderCount;
            while ((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None)) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((!paramsRead0[0] && ((object)(this.Reader.LocalName) == (object)this.id37_Filter)) && ((object)(this.Reader.NamespaceURI) == (object)this.id6_Item)) {
                        // Filter is read with checkType false, so on this path Read69_FilterType
                        // builds a plain FilterType and never switches to EventFilter.
                        o.Filter = this.Read69_FilterType(false, false);
                        paramsRead0[0] = true;
                    }
                    else if ((!paramsRead0[1] && ((object)(this.Reader.LocalName) == (object)this.id38_SubscriptionPolicy)) && ((object)(this.Reader.NamespaceURI) == (object)this.id6_Item)) {
                        // SubscriptionPolicy content is open; Read70 captures its children into
                        // Any.
                        o.SubscriptionPolicy = this.Read70_Item(false, false);
                        paramsRead0[1] = true;
                    }
                    else {
                        // Any other child element, including a repeated Filter or
                        // SubscriptionPolicy, is kept in Any.
                        a_9 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(((System.Array)(a_9)), ca_9, typeof(System.Xml.XmlElement))));
                        a_9[ca_9++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Filter, http://www.onvif.org/ver10/schema:SubscriptionPolicy");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations12, ref readerCount12);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(paramsRead)), pca, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_9)), ca_9, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a subscription policy that contains only open content: attributes are reported as
        /// unknown and every child element is kept in Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.EventSubscriptionSubscriptionPolicy Read70_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType) {
            if ((xsiType == null) || (((object)(xsiType.Name) == (object)this.id3_Item) && ((object)(xsiType.Namespace) == (object)this.id6_Item))) {
            }
            else
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.EventSubscriptionSubscriptionPolicy o;
            o = new Ion.Services.Web.OnVif.Common.EventSubscriptionSubscriptionPolicy();
            System.Xml.XmlElement[] a_10 = null;
            int ca_10 = 0;
            bool[] paramsRead = new bool[1];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_10)), ca_10, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations13 = 0;
            int readerCount13 = this.ReaderCount;
            while ((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None)) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_10 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(((System.Array)(a_10)), ca_10, typeof(System.Xml.XmlElement))));
                    a_10[ca_10++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    this.UnknownNode(((object)(o)), @"");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations13, ref readerCount13);
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_10)), ca_10, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a FilterType. When type checking is requested, it also handles an xsi:type of
        /// EventFilter by delegating to Read68_EventFilter. The plain type keeps only open child
        /// elements.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.FilterType Read69_FilterType(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType) {
            // The plain type is matched in the namespace held in id40_Item, while the derived
            // EventFilter is matched in the schema namespace held in id6_Item.
            if ((xsiType == null) || (((object)(xsiType.Name) == (object)this.id39_FilterType) && ((object)(xsiType.Namespace) == (object)this.id40_Item))) {
            }
            else if ((((object)(xsiType.Name) == (object)this.id41_EventFilter) && ((object)(xsiType.Namespace) == (object)this.id6_Item))) {
                // isNullable is passed on, but checkType is false because the type has already
                // been checked. The returned EventFilter replaces the FilterType that would
                // otherwise be built.
                return this.Read68_EventFilter(isNullable, false);
            }
            else
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.FilterType o;
            o = new Ion.Services.Web.OnVif.Common.FilterType();
            System.Xml.XmlElement[] a_11 = null;
            int ca_11 = 0;
            bool[] paramsRead = new bool[1];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_11)), ca_11, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations14 = 0;
            int readerCount14 = this.ReaderCount;
            while ((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None)) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_11 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(((System.Array)(a_11)), ca_11, typeof(System.Xml.XmlElement))));
                    a_11[ca_11++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    this.UnknownNode(((object)(o)), @"");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations14, ref readerCount14);
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_11)), ca_11, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an EventFilter, which binds no named members: unknown attributes go to AnyAttr and
        /// every child element goes to Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.EventFilter Read68_EventFilter(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType) {
            if ((xsiType == null) || (((object)(xsiType.Name) == (object)this.id41_EventFilter) && ((object)(xsiType.Namespace) == (object)this.id6_Item))) {
            }
            else
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.EventFilter o;
            o = new Ion.Services.Web.OnVif.Common.EventFilter();
            System.Xml.XmlElement[] a_12 = null;
            int ca_12 = 0;
            System.Xml.XmlAttribute[] paramsRead = null;
            int pca = 0;
            bool[] paramsRead0 = new bool[2];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr);
                    paramsRead = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(((System.Array)(paramsRead)), pca, typeof(System.Xml.XmlAttribute))));
                    paramsRead[pca++] = attr;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_12)), ca_12, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(paramsRead)), pca, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(paramsRead)), pca, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_12)), ca_12, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations15 = 0;
            int readerCount15 = this.ReaderCount;
            while ((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None)) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_12 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(((System.Array)(a_12)), ca_12, typeof(System.Xml.XmlElement))));
                    a_12[ca_12++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    this.UnknownNode(((object)(o)), @"");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations15, ref readerCount15);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(paramsRead)), pca, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_12)), ca_12, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a PTZFilter with two boolean children, Status and Position, each read once. Extra
        /// attributes go to AnyAttr, while unknown child elements are not kept.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.PTZFilter Read67_PTZFilter(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType) {
            if ((xsiType == null) || (((object)(xsiType.Name) == (object)this.id42_PTZFilter) && ((object)(xsiType.Namespace) == (object)this.id6_Item))) {
            }
            else
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.PTZFilter o;
            o = new Ion.Services.Web.OnVif.Common.PTZFilter();
            System.Xml.XmlAttribute[] paramsRead = null;
            int pca = 0;
            bool[] paramsRead0 = new bool[3];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr);
                    paramsRead = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(((System.Array)(paramsRead)), pca, typeof(System.Xml.XmlAttribute))));
                    paramsRead[pca++] = attr;
                }
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(paramsRead)), pca, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(paramsRead)), pca, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations16 = 0;
            int readerCount16 = this.ReaderCount;
            while ((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None)) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((!paramsRead0[0] && ((object)(this.Reader.LocalName) == (object)this.id43_Status)) && ((object)(this.Reader.NamespaceURI) == (object)this.id6_Item)) {
                        // Status uses XmlConvert.ToBoolean, so 1 sets it true, and any text other
                        // than true, false, 1 or 0 throws.
                        o.Status = System.Xml.XmlConvert.ToBoolean(this.Reader.ReadElementString());
                        paramsRead0[0] = true;
                    }
                    else if ((!paramsRead0[1] && ((object)(this.Reader.LocalName) == (object)this.id44_Position)) && ((object)(this.Reader.NamespaceURI) == (object)this.id6_Item)) {
                        o.Position = System.Xml.XmlConvert.ToBoolean(this.Reader.ReadElementString());
                        paramsRead0[1] = true;
                    }
                    else {
                        // Unknown or repeated child elements are consumed by UnknownNode; this
                        // reader keeps no Any buffer for them.
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Status, http://www.onvif.org/ver10/schema:Position");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Status, http://www.onvif.org/ver10/schema:Position");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations16, ref readerCount16);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(paramsRead)), pca, typeof(System.Xml.XmlAttribute), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Registers no read callbacks; each type is handled directly by the Read methods of this
        /// class.
        /// </summary>
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Adds every name and namespace string to the reader's NameTable and stores the returned
        /// instances, which the reference comparisons in the Read methods depend on. It must run
        /// before reading starts, against the same NameTable the reader uses. A newly bound member
        /// needs its name added here and a field to hold it.
        /// </summary>
        protected override void InitIDs() {
            this.id33_IPAddress = this.Reader.NameTable.Add(@"IPAddress");
            // id40_Item holds the OASIS WS-BaseNotification namespace and is used only for the
            // FilterType xsi:type check.
            this.id40_Item = this.Reader.NameTable.Add(@"http://docs.oasis-open.org/wsn/b-2");
            this.id3_Item = this.Reader.NameTable.Add(@"");
            this.id12_Analytics = this.Reader.NameTable.Add(@"Analytics");
            this.id34_IPv4Address = this.Reader.NameTable.Add(@"IPv4Address");
            this.id7_token = this.Reader.NameTable.Add(@"token");
            this.id37_Filter = this.Reader.NameTable.Add(@"Filter");
            this.id30_Port = this.Reader.NameTable.Add(@"Port");
            this.id44_Position = this.Reader.NameTable.Add(@"Position");
            this.id4_Configurations = this.Reader.NameTable.Add(@"Configurations");
            this.id41_EventFilter = this.Reader.NameTable.Add(@"EventFilter");
            this.id18_AnalyticsModule = this.Reader.NameTable.Add(@"AnalyticsModule");
            this.id13_Multicast = this.Reader.NameTable.Add(@"Multicast");
            this.id19_Item = this.Reader.NameTable.Add(@"AnalyticsEngineConfigurationExtension");
            this.id16_Extension = this.Reader.NameTable.Add(@"Extension");
            this.id28_MulticastConfiguration = this.Reader.NameTable.Add(@"MulticastConfiguration");
            // id2_Item is the ONVIF media WSDL namespace, used for the response element and its
            // Configurations children.
            this.id2_Item = this.Reader.NameTable.Add(@"http://www.onvif.org/ver10/media/wsdl");
            this.id31_TTL = this.Reader.NameTable.Add(@"TTL");
            this.id20_Config = this.Reader.NameTable.Add(@"Config");
            this.id35_IPv6Address = this.Reader.NameTable.Add(@"IPv6Address");
            this.id8_Name = this.Reader.NameTable.Add(@"Name");
            this.id36_EventSubscription = this.Reader.NameTable.Add(@"EventSubscription");
            this.id43_Status = this.Reader.NameTable.Add(@"Status");
            this.id42_PTZFilter = this.Reader.NameTable.Add(@"PTZFilter");
            this.id15_AnalyticsEngineConfiguration = this.Reader.NameTable.Add(@"AnalyticsEngineConfiguration");
            this.id22_Parameters = this.Reader.NameTable.Add(@"Parameters");
            this.id23_ItemList = this.Reader.NameTable.Add(@"ItemList");
            this.id38_SubscriptionPolicy = this.Reader.NameTable.Add(@"SubscriptionPolicy");
            this.id10_PTZStatus = this.Reader.NameTable.Add(@"PTZStatus");
            this.id24_SimpleItem = this.Reader.NameTable.Add(@"SimpleItem");
            this.id14_SessionTimeout = this.Reader.NameTable.Add(@"SessionTimeout");
            this.id1_Item = this.Reader.NameTable.Add(@"GetMetadataConfigurationsResponse");
            this.id21_Type = this.Reader.NameTable.Add(@"Type");
            this.id27_Value = this.Reader.NameTable.Add(@"Value");
            // id6_Item is the ONVIF schema namespace that every named child element test below
            // Configurations uses.
            this.id6_Item = this.Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            this.id11_Events = this.Reader.NameTable.Add(@"Events");
            this.id26_ItemListExtension = this.Reader.NameTable.Add(@"ItemListExtension");
            this.id9_UseCount = this.Reader.NameTable.Add(@"UseCount");
            this.id5_MetadataConfiguration = this.Reader.NameTable.Add(@"MetadataConfiguration");
            this.id32_AutoStart = this.Reader.NameTable.Add(@"AutoStart");
            this.id39_FilterType = this.Reader.NameTable.Add(@"FilterType");
            this.id29_Address = this.Reader.NameTable.Add(@"Address");
            this.id25_ElementItem = this.Reader.NameTable.Add(@"ElementItem");
            this.id17_MetadataConfigurationExtension = this.Reader.NameTable.Add(@"MetadataConfigurationExtension");
        }
    }
}
