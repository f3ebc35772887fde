/*
 * Builds a GetMetadataConfigurationsResponse object graph from XML by walking an XmlReader with
 * the XmlSerializationReader helpers. Read84_Item checks the root element and passes control to
 * Read83_Item. Read83_Item collects each Configurations child through
 * Read82_MetadataConfiguration, which descends into one private reader per nested type: multicast,
 * event subscription, PTZ filter, analytics engine and extensions. All readers share the base
 * class's Reader, its Document and the name strings that InitIDs stores in the id fields, so
 * InitIDs must have run before any read. Each reader consumes its own element from start tag to
 * end tag, which leaves the reader on the next sibling and lets the calling loop continue.
 */
using System.Xml.Serialization;
namespace Ion.Services.Web.OnVif.Media2.Serializers.GetMetadataConfigurationsResponse
{
    /// <summary>
    /// Inherits the base reader so it can use Reader, Document, the array growth and trimming
    /// helpers and unknown-node reporting. Apart from the name strings below, the class keeps no
    /// state between calls; every object it builds is new and is returned to the caller.
    /// </summary>
    public class XmlSerializationReaderGetMetadataConfigurationsResponse
        : System.Xml.Serialization.XmlSerializationReader
    {
        /// <summary>
        /// Each id field holds a string that InitIDs adds to the reader's NameTable. The XmlReader
        /// returns its names from that same table, so the read methods compare LocalName and
        /// NamespaceURI to these fields by reference through (object) casts instead of by string
        /// contents. A field still null because InitIDs has not run would never match, and every
        /// element would then be treated as unknown.
        /// </summary>
        private string id45_Position;
        private string id5_MetadataConfiguration;
        private string id28_Value;
        private string id38_Filter;
        private string id15_SessionTimeout;
        private string id27_ItemListExtension;
        private string id40_FilterType;
        private string id31_Port;
        private string id23_Parameters;
        private string id20_Item;
        private string id26_ElementItem;
        private string id29_MulticastConfiguration;
        /// <summary>
        /// Used as the namespace of the response wrapper element and of its Configurations
        /// children, while id6_Item serves as the namespace of the nested configuration types.
        /// </summary>
        private string id2_Item;
        private string id16_AnalyticsEngineConfiguration;
        private string id35_IPv4Address;
        private string id24_ItemList;
        private string id33_AutoStart;
        private string id14_Multicast;
        private string id8_CompressionType;
        private string id25_SimpleItem;
        private string id39_SubscriptionPolicy;
        private string id17_Extension;
        private string id41_Item;
        private string id37_EventSubscription;
        private string id44_Status;
        private string id34_IPAddress;
        private string id43_PTZFilter;
        private string id7_token;
        private string id22_Type;
        private string id10_UseCount;
        private string id9_Name;
        private string id3_Item;
        private string id12_Events;
        private string id21_Config;
        private string id42_EventFilter;
        private string id6_Item;
        private string id30_Address;
        private string id1_Item;
        private string id36_IPv6Address;
        private string id32_TTL;
        private string id13_Analytics;
        private string id18_MetadataConfigurationExtension;
        private string id11_PTZStatus;
        private string id19_AnalyticsModule;
        private string id4_Configurations;
        /// <summary>
        /// Public entry point. It moves to the first content node and builds the response only when
        /// that node is an element whose local name matches id1_Item and whose namespace matches
        /// id2_Item. An element with any other name or namespace makes it throw the base class's
        /// unknown-node exception. Any non-element node, such as the end of an input holding no
        /// element, goes to UnknownNode instead, and the method then returns null.
        /// </summary>
        public object Read84_Item()
        {
            object o = null;
            // MoveToContent skips whitespace, comments, processing instructions and the XML
            // declaration. Without this step, the NodeType test below could see one of those nodes
            // instead of the root element and wrongly report it as unknown.
            this.Reader.MoveToContent();
            if (this.Reader.NodeType == System.Xml.XmlNodeType.Element)
            {
                if (((object)this.Reader.LocalName == (object)this.id1_Item) && ((object)this.Reader.NamespaceURI == (object)this.id2_Item))
                {
                    // isNullable is false, so an xsi:nil attribute on the root is not honoured.
                    // checkType is true, so an xsi:type attribute on the root is validated against
                    // the expected type before any content is read.
                    o = this.Read83_Item(false, true);
                }
                else
                {
                    throw this.CreateUnknownNodeException();
                }
            }
            else
            {
                // The second argument lists the qualified name that was expected, so the
                // unknown-node report can say what the reader wanted to find at this position.
                this.UnknownNode(((object)null), "http://www.onvif.org/ver20/media/wsdl:GetMetadataConfigurationsResponse");
            }
            return (object)o;
        }
        /// <summary>
        /// Reads one response element. It validates xsi:type, reports stray attributes, then
        /// gathers every Configurations child element into a growing array and stores the trimmed
        /// array in Configurations. Child elements with other names, and non-element content such
        /// as text, go to UnknownNode and do not change the result. An empty element, or one with
        /// no Configurations child, leaves Configurations null.
        /// </summary>
        private Ion.Services.Web.OnVif.Media2.GetMetadataConfigurationsResponse Read83_Item(bool isNullable, bool checkType)
        {
            // The xsi:type attribute is read only when checkType is set. A missing xsi:type is
            // accepted as the expected type. A present one must carry the name in id3_Item and the
            // namespace in id2_Item, otherwise the read stops with an unknown-type exception. The
            // same pattern opens every typed reader in this class, each with its own expected
            // name.
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            // Every call in this class passes false for isNullable, directly or through
            // Read78_FilterType, so ReadNull does not run and isNull stays false. The null return
            // below is reached only if a future caller passes true and the element carries
            // xsi:nil.
            if (isNullable)
                isNull = this.ReadNull();
            if (checkType)
            {
                if (xsiType == null)
                {
                }
                else
                {
                    if (((object)xsiType.Name != (object)this.id3_Item) || ((object)xsiType.Namespace != (object)this.id2_Item))
                        throw base.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull)
                return null;
            Ion.Services.Web.OnVif.Media2.GetMetadataConfigurationsResponse o;
            o = new Ion.Services.Web.OnVif.Media2.GetMetadataConfigurationsResponse();
            Ion.Services.Web.OnVif.Common.MetadataConfiguration[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            // Walks every attribute of the response element. Namespace declarations are skipped,
            // because they only bind prefixes. Any other attribute is handed to UnknownNode, since
            // this type defines no attributes of its own.
            while (this.Reader.MoveToNextAttribute())
            {
                if (!base.IsXmlnsAttribute(this.Reader.Name))
                {
                    this.UnknownNode((object)o);
                }
            }
            // The attribute loop leaves the reader on the last attribute. MoveToElement returns it
            // to the element node, which IsEmptyElement and ReadStartElement both require.
            this.Reader.MoveToElement();
            // A self-closing element such as <X/> has no end tag, so ReadStartElement followed by
            // ReadEndElement would fail. Skip consumes the whole element instead. a_0 is still
            // null here, so ShrinkArray with isNullable true leaves Configurations null rather
            // than an empty array.
            if (this.Reader.IsEmptyElement)
            {
                this.Reader.Skip();
                o.Configurations = (Ion.Services.Web.OnVif.Common.MetadataConfiguration[])this.ShrinkArray((System.Array)a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.MetadataConfiguration), true);
                return o;
            }
            // ReadStartElement consumes the start tag. The loop then handles child nodes until it
            // reaches this element's end tag, or until NodeType None signals that the input has
            // run out.
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations_0 = 0;
            // whileIterations_0 and readerCount_0 are the state that CheckReaderCount uses at the
            // bottom of the loop to let the base class detect a loop body that no longer advances
            // the reader.
            int readerCount_0 = this.ReaderCount;
            while (this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (this.Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (((object)this.Reader.LocalName == (object)this.id4_Configurations) && ((object)this.Reader.NamespaceURI == (object)this.id2_Item))
                    {
                        // Configurations may repeat, so no paramsRead flag guards this branch.
                        // EnsureArrayIndex makes sure slot ca_0 exists before the store, and ca_0
                        // counts the filled slots. Three Configurations children, for example,
                        // leave ca_0 at 3, and ShrinkArray then yields an array of exactly three
                        // entries.
                        a_0 = (Ion.Services.Web.OnVif.Common.MetadataConfiguration[])this.EnsureArrayIndex((System.Array)a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.MetadataConfiguration));
                        a_0[ca_0++] = this.Read82_MetadataConfiguration(false, true);
                    }
                    else
                    {
                        // A child element with any other name or namespace is reported, with the
                        // expected Configurations name, to the base class's unknown-node handling.
                        // The response object is left unchanged.
                        this.UnknownNode((object)o, "http://www.onvif.org/ver20/media/wsdl:Configurations");
                    }
                }
                else
                {
                    this.UnknownNode((object)o, "http://www.onvif.org/ver20/media/wsdl:Configurations");
                }
                // MoveToContent after each child skips whitespace and comments between siblings,
                // so the loop condition and the NodeType test always see a meaningful node.
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations_0, ref readerCount_0);
            }
            // Trims the working array down to the ca_0 entries actually filled. If no
            // Configurations child was seen, a_0 is still null and the result is null.
            o.Configurations = (Ion.Services.Web.OnVif.Common.MetadataConfiguration[])this.ShrinkArray((System.Array)a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.MetadataConfiguration), true);
            // Consumes the response element's end tag, which leaves the reader positioned after
            // the element for the caller.
            base.ReadEndElement();
            return o;
        }
        /// <summary>
        /// Reads one metadata configuration. The token and CompressionType attributes become
        /// properties, and every other non-namespace attribute is kept in AnyAttr. The known child
        /// elements are matched once each and converted to text, numbers, booleans or nested
        /// objects by the matching reader. Any child element that is not matched, including a
        /// second copy of an already-read element, is kept whole in Any, so extra content survives
        /// the read instead of being dropped.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.MetadataConfiguration Read82_MetadataConfiguration(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
                isNull = this.ReadNull();
            if (checkType)
            {
                if (xsiType == null)
                {
                }
                else
                {
                    if (((object)xsiType.Name != (object)this.id5_MetadataConfiguration) || ((object)xsiType.Namespace != (object)this.id6_Item))
                        throw base.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull)
                return null;
            Ion.Services.Web.OnVif.Common.MetadataConfiguration o;
            o = new Ion.Services.Web.OnVif.Common.MetadataConfiguration();
            System.Xml.XmlElement[] a_11 = null;
            int ca_11 = 0;
            // Collects attributes that match no known member. After trimming, they end up in
            // AnyAttr, in the order in which they appeared.
            System.Xml.XmlAttribute[] paramsReadCallbackOnly_11 = null;
            int cparamsReadCallbackOnly_11 = 0;
            // Each paramsRead slot marks a member already filled, so only the first occurrence of
            // a name is mapped to its property. Slots 2 and 11 belong to the token and
            // CompressionType attributes, and the other used slots belong to the child elements
            // matched in the loop further down.
            bool[] paramsRead = new bool[13];
            while (this.Reader.MoveToNextAttribute())
            {
                // The attribute's name must match id7_token and its namespace must match id3_Item.
                // An attribute with the same local name in a different namespace falls through to
                // the AnyAttr branch.
                if (!paramsRead[2] && (((object)this.Reader.LocalName == (object)this.id7_token)) && ((object)this.Reader.NamespaceURI == (object)this.id3_Item))
                {
                    o.token = this.Reader.Value;
                    paramsRead[2] = true;
                }
                else if (!paramsRead[11] && (((object)this.Reader.LocalName == (object)this.id8_CompressionType)) && ((object)this.Reader.NamespaceURI == (object)this.id3_Item))
                {
                    o.CompressionType = this.Reader.Value;
                    paramsRead[11] = true;
                }
                else if (!base.IsXmlnsAttribute(this.Reader.Name))
                {
                    // Document.ReadNode turns the current attribute into an XmlAttribute node
                    // created by the base class's Document. ParseWsdlArrayType lets the base class
                    // process a WSDL arrayType attribute before the node is stored.
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)this.Document.ReadNode(this.Reader);
                    this.ParseWsdlArrayType(attr);
                    paramsReadCallbackOnly_11 = (System.Xml.XmlAttribute[])this.EnsureArrayIndex((System.Array)paramsReadCallbackOnly_11, cparamsReadCallbackOnly_11, typeof(System.Xml.XmlAttribute));
                    paramsReadCallbackOnly_11[cparamsReadCallbackOnly_11++] = attr;
                }
            }
            // Any and AnyAttr are set before the empty-element check, so an element such as <X
            // a="1"/> that returns early still carries its extra attributes. On that path Any is
            // null, because no child elements exist.
            o.Any = (System.Xml.XmlElement[])this.ShrinkArray((System.Array)a_11, ca_11, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])this.ShrinkArray((System.Array)paramsReadCallbackOnly_11, cparamsReadCallbackOnly_11, typeof(System.Xml.XmlAttribute), true);
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement)
            {
                // Skip consumes the self-closing element. Every element-backed property keeps its
                // default, and Analytics stays unspecified.
                this.Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])this.ShrinkArray((System.Array)paramsReadCallbackOnly_11, cparamsReadCallbackOnly_11, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])this.ShrinkArray((System.Array)a_11, ca_11, typeof(System.Xml.XmlElement), true);
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations_11 = 0;
            int readerCount_11 = this.ReaderCount;
            while (this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (this.Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // ReadElementString returns the element's text content and moves past its end
                    // tag. It throws an XmlException if the element contains child elements, which
                    // aborts the whole read.
                    if (!paramsRead[0] && (((object)this.Reader.LocalName == (object)this.id9_Name)) && ((object)this.Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        o.Name = this.Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && (((object)this.Reader.LocalName == (object)this.id10_UseCount)) && ((object)this.Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        // The text must be a valid xsd:int. "12" becomes 12, and text that is not
                        // numeric or lies outside the Int32 range throws, which stops the read of
                        // the entire response.
                        o.UseCount = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[3] && (((object)this.Reader.LocalName == (object)this.id11_PTZStatus)) && ((object)this.Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        o.PTZStatus = this.Read76_PTZFilter(false, true);
                        paramsRead[3] = true;
                    }
                    else if (!paramsRead[4] && (((object)this.Reader.LocalName == (object)this.id12_Events)) && ((object)this.Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        o.Events = this.Read80_EventSubscription(false, true);
                        paramsRead[4] = true;
                    }
                    else if (!paramsRead[5] && (((object)this.Reader.LocalName == (object)this.id13_Analytics)) && ((object)this.Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        // AnalyticsSpecified marks that the optional Analytics element was
                        // present. Without this flag, a false Analytics value could not be told
                        // apart from a missing element.
                        o.AnalyticsSpecified = true;
                        // XmlConvert.ToBoolean accepts the xsd:boolean forms true, false, 1 and 0.
                        // So <Analytics>1</Analytics> sets true, and any other text throws.
                        o.Analytics = System.Xml.XmlConvert.ToBoolean(this.Reader.ReadElementString());
                        paramsRead[5] = true;
                    }
                    else if (!paramsRead[6] && (((object)this.Reader.LocalName == (object)this.id14_Multicast)) && ((object)this.Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        o.Multicast = this.Read4_MulticastConfiguration(false, true);
                        paramsRead[6] = true;
                    }
                    else if (!paramsRead[7] && (((object)this.Reader.LocalName == (object)this.id15_SessionTimeout)) && ((object)this.Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        // SessionTimeout is kept as text, not parsed as a duration.
                        // CollapseWhitespace only normalizes the whitespace around the value
                        // before it is stored.
                        o.SessionTimeout = base.CollapseWhitespace(this.Reader.ReadElementString());
                        paramsRead[7] = true;
                    }
                    else if (!paramsRead[9] && (((object)this.Reader.LocalName == (object)this.id16_AnalyticsEngineConfiguration)) && ((object)this.Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        o.AnalyticsEngineConfiguration = this.Read26_AnalyticsEngineConfiguration(false, true);
                        paramsRead[9] = true;
                    }
                    else if (!paramsRead[10] && (((object)this.Reader.LocalName == (object)this.id17_Extension)) && ((object)this.Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        o.Extension = this.Read81_MetadataConfigurationExtension(false, true);
                        paramsRead[10] = true;
                    }
                    else
                    {
                        // Reached for every element that matched none of the branches above,
                        // including a repeat of an element whose paramsRead slot is already set.
                        // ReadXmlNode reads the whole subtree into an XmlElement, so a second Name
                        // element, for example, ends up in Any instead of replacing the first.
                        a_11 = (System.Xml.XmlElement[])this.EnsureArrayIndex((System.Array)a_11, ca_11, typeof(System.Xml.XmlElement));
                        a_11[ca_11++] = (System.Xml.XmlElement)this.ReadXmlNode(false);
                    }
                }
                else
                {
                    // Only non-element content, such as stray text, reaches this branch. It is
                    // reported together with the list of element names this type expects.
                    this.UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:UseCount, http://www.onvif.org/ver10/schema:PTZStatus, http://www.onvif.org/ver10/schema:Events, http://www.onvif.org/ver10/schema:Analytics, http://www.onvif.org/ver10/schema:Multicast, http://www.onvif.org/ver10/schema:SessionTimeout, http://www.onvif.org/ver10/schema:AnalyticsEngineConfiguration, http://www.onvif.org/ver10/schema:Extension");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations_11, ref readerCount_11);
            }
            // The final assignments replace the values set before the empty check, so AnyAttr and
            // Any now reflect every attribute and unmatched child collected during the read.
            o.AnyAttr = (System.Xml.XmlAttribute[])this.ShrinkArray((System.Array)paramsReadCallbackOnly_11, cparamsReadCallbackOnly_11, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])this.ShrinkArray((System.Array)a_11, ca_11, typeof(System.Xml.XmlElement), true);
            base.ReadEndElement();
            return o;
        }
        /// <summary>
        /// Reads an extension element of a metadata configuration. Every child element is kept
        /// whole, in document order, in Any. Attributes other than namespace declarations are
        /// reported to UnknownNode. An empty element leaves Any null.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.MetadataConfigurationExtension Read81_MetadataConfigurationExtension(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
                isNull = this.ReadNull();
            if (checkType)
            {
                if (xsiType == null)
                {
                }
                else
                {
                    if (((object)xsiType.Name != (object)this.id18_MetadataConfigurationExtension) || ((object)xsiType.Namespace != (object)this.id6_Item))
                        throw base.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull)
                return null;
            Ion.Services.Web.OnVif.Common.MetadataConfigurationExtension o;
            o = new Ion.Services.Web.OnVif.Common.MetadataConfigurationExtension();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            while (this.Reader.MoveToNextAttribute())
            {
                if (!base.IsXmlnsAttribute(this.Reader.Name))
                {
                    this.UnknownNode((object)o);
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement)
            {
                this.Reader.Skip();
                o.Any = (System.Xml.XmlElement[])this.ShrinkArray((System.Array)a_0, ca_0, typeof(System.Xml.XmlElement), true);
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations_0 = 0;
            int readerCount_0 = this.ReaderCount;
            while (this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (this.Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    a_0 = (System.Xml.XmlElement[])this.EnsureArrayIndex((System.Array)a_0, ca_0, typeof(System.Xml.XmlElement));
                    a_0[ca_0++] = (System.Xml.XmlElement)this.ReadXmlNode(false);
                }
                else
                {
                    // Non-element content, such as text inside the extension, is reported with an
                    // empty list of expected names, because this type defines no named children.
                    this.UnknownNode((object)o, @"");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations_0, ref readerCount_0);
            }
            o.Any = (System.Xml.XmlElement[])this.ShrinkArray((System.Array)a_0, ca_0, typeof(System.Xml.XmlElement), true);
            base.ReadEndElement();
            return o;
        }
        /// <summary>
        /// Reads an analytics engine configuration. Unknown attributes are kept in AnyAttr.
        /// AnalyticsModule children may repeat and are gathered into an array, while a single
        /// Extension child is read through Read25_Item. Unlike MetadataConfiguration, this type has
        /// no Any collection, so any other element is reported and dropped rather than kept.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration Read26_AnalyticsEngineConfiguration(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
                isNull = this.ReadNull();
            if (checkType)
            {
                if (xsiType == null)
                {
                }
                else
                {
                    if (((object)xsiType.Name != (object)this.id16_AnalyticsEngineConfiguration) || ((object)xsiType.Namespace != (object)this.id6_Item))
                        throw base.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull)
                return null;
            Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration o;
            o = new Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration();
            Ion.Services.Web.OnVif.Common.Config[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] paramsReadCallbackOnly_0 = null;
            int cparamsReadCallbackOnly_0 = 0;
            bool[] paramsRead = new bool[3];
            while (this.Reader.MoveToNextAttribute())
            {
                if (!base.IsXmlnsAttribute(this.Reader.Name))
                {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)this.Document.ReadNode(this.Reader);
                    this.ParseWsdlArrayType(attr);
                    paramsReadCallbackOnly_0 = (System.Xml.XmlAttribute[])this.EnsureArrayIndex((System.Array)paramsReadCallbackOnly_0, cparamsReadCallbackOnly_0, typeof(System.Xml.XmlAttribute));
                    paramsReadCallbackOnly_0[cparamsReadCallbackOnly_0++] = attr;
                }
            }
            // AnalyticsModule and AnyAttr are assigned before the empty check, so an empty element
            // still returns with its collected attributes, and AnalyticsModule is null because no
            // child elements were read.
            o.AnalyticsModule = (Ion.Services.Web.OnVif.Common.Config[])this.ShrinkArray((System.Array)a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.Config), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])this.ShrinkArray((System.Array)paramsReadCallbackOnly_0, cparamsReadCallbackOnly_0, typeof(System.Xml.XmlAttribute), true);
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement)
            {
                this.Reader.Skip();
                o.AnalyticsModule = (Ion.Services.Web.OnVif.Common.Config[])this.ShrinkArray((System.Array)a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.Config), true);
                o.AnyAttr = (System.Xml.XmlAttribute[])this.ShrinkArray((System.Array)paramsReadCallbackOnly_0, cparamsReadCallbackOnly_0, typeof(System.Xml.XmlAttribute), true);
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations_0 = 0;
            int readerCount_0 = this.ReaderCount;
            while (this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (this.Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // No paramsRead flag guards this branch, so every AnalyticsModule child is
                    // appended, and the array keeps them in document order.
                    if (((object)this.Reader.LocalName == (object)this.id19_AnalyticsModule) && ((object)this.Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        a_0 = (Ion.Services.Web.OnVif.Common.Config[])this.EnsureArrayIndex((System.Array)a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.Config));
                        a_0[ca_0++] = this.Read9_Config(false, true);
                    }
                    else if (!paramsRead[1] && (((object)this.Reader.LocalName == (object)this.id17_Extension)) && ((object)this.Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        // Slot 1 stops a second Extension from overwriting the first. The repeat
                        // falls through to UnknownNode.
                        o.Extension = this.Read25_Item(false, true);
                        paramsRead[1] = true;
                    }
                    else
                    {
                        this.UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:AnalyticsModule, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else
                {
                    this.UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:AnalyticsModule, http://www.onvif.org/ver10/schema:Extension");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations_0, ref readerCount_0);
            }
            // Trims both working arrays to their counts. A missing AnalyticsModule child gives
            // null, not an empty array.
            o.AnalyticsModule = (Ion.Services.Web.OnVif.Common.Config[])this.ShrinkArray((System.Array)a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.Config), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])this.ShrinkArray((System.Array)paramsReadCallbackOnly_0, cparamsReadCallbackOnly_0, typeof(System.Xml.XmlAttribute), true);
            base.ReadEndElement();
            return o;
        }
        /// <summary>
        /// Reads the extension of an analytics engine configuration. It follows the same rules as
        /// the other extension readers: child elements are kept in Any, non-namespace attributes
        /// are reported, and the element's end tag is consumed before returning.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension Read25_Item(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
                isNull = this.ReadNull();
            if (checkType)
            {
                if (xsiType == null)
                {
                }
                else
                {
                    if (((object)xsiType.Name != (object)this.id20_Item) || ((object)xsiType.Namespace != (object)this.id6_Item))
                        throw base.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull)
                return null;
            Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension o;
            o = new Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            while (this.Reader.MoveToNextAttribute())
            {
                if (!base.IsXmlnsAttribute(this.Reader.Name))
                {
                    this.UnknownNode((object)o);
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement)
            {
                this.Reader.Skip();
                o.Any = (System.Xml.XmlElement[])this.ShrinkArray((System.Array)a_0, ca_0, typeof(System.Xml.XmlElement), true);
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations_0 = 0;
            int readerCount_0 = this.ReaderCount;
            while (this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (this.Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    a_0 = (System.Xml.XmlElement[])this.EnsureArrayIndex((System.Array)a_0, ca_0, typeof(System.Xml.XmlElement));
                    a_0[ca_0++] = (System.Xml.XmlElement)this.ReadXmlNode(false);
                }
                else
                {
                    this.UnknownNode((object)o, @"");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations_0, ref readerCount_0);
            }
            o.Any = (System.Xml.XmlElement[])this.ShrinkArray((System.Array)a_0, ca_0, typeof(System.Xml.XmlElement), true);
            base.ReadEndElement();
            return o;
        }
        /// <summary>
        /// Reads one analytics module entry. The Name attribute is stored as text and the Type
        /// attribute as a qualified name. The only child element it maps is Parameters, and
        /// everything else is reported to UnknownNode. A self-closing element returns with
        /// Parameters unset.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Config Read9_Config(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
                isNull = this.ReadNull();
            if (checkType)
            {
                if (xsiType == null)
                {
                }
                else
                {
                    if (((object)xsiType.Name != (object)this.id21_Config) || ((object)xsiType.Namespace != (object)this.id6_Item))
                        throw base.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull)
                return null;
            Ion.Services.Web.OnVif.Common.Config o;
            o = new Ion.Services.Web.OnVif.Common.Config();
            bool[] paramsRead = new bool[3];
            while (this.Reader.MoveToNextAttribute())
            {
                // Attributes are matched by local name and by the namespace in id3_Item.
                // paramsRead keeps the first Name and the first Type, and a repeated attribute is
                // reported rather than stored.
                if (!paramsRead[1] && (((object)this.Reader.LocalName == (object)this.id9_Name)) && ((object)this.Reader.NamespaceURI == (object)this.id3_Item))
                {
                    o.Name = this.Reader.Value;
                    paramsRead[1] = true;
                }
                else if (!paramsRead[2] && (((object)this.Reader.LocalName == (object)this.id22_Type)) && ((object)this.Reader.NamespaceURI == (object)this.id3_Item))
                {
                    // ToXmlQualifiedName resolves the prefix against the namespaces in scope at
                    // this element. With a declaration binding tt, the value "tt:Foo" becomes the
                    // name Foo in the namespace bound to tt. An unbound prefix makes the
                    // conversion fail.
                    o.Type = base.ToXmlQualifiedName(this.Reader.Value);
                    paramsRead[2] = true;
                }
                else if (!base.IsXmlnsAttribute(this.Reader.Name))
                {
                    // The expected list names the two attributes this type accepts, so the
                    // unknown-node report shows what would have matched.
                    this.UnknownNode((object)o, @":Name, :Type");
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement)
            {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations_0 = 0;
            int readerCount_0 = this.ReaderCount;
            while (this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (this.Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && (((object)this.Reader.LocalName == (object)this.id23_Parameters)) && ((object)this.Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        // Only the first Parameters element is mapped. A second one fails the
                        // paramsRead test and goes to UnknownNode.
                        o.Parameters = this.Read8_ItemList(false, true);
                        paramsRead[0] = true;
                    }
                    else
                    {
                        this.UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Parameters");
                    }
                }
                else
                {
                    this.UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Parameters");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations_0, ref readerCount_0);
            }
            base.ReadEndElement();
            return o;
        }
        /// <summary>
        /// Reads a list of parameters. SimpleItem and ElementItem children may repeat and are
        /// gathered into two separate arrays, so their interleaving in the document is not kept,
        /// though each array preserves the order of its own kind. A single Extension child is
        /// allowed, and non-namespace attributes are kept in AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ItemList Read8_ItemList(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
                isNull = this.ReadNull();
            if (checkType)
            {
                if (xsiType == null)
                {
                }
                else
                {
                    if (((object)xsiType.Name != (object)this.id24_ItemList) || ((object)xsiType.Namespace != (object)this.id6_Item))
                        throw base.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull)
                return null;
            Ion.Services.Web.OnVif.Common.ItemList o;
            o = new Ion.Services.Web.OnVif.Common.ItemList();
            Ion.Services.Web.OnVif.Common.ItemListSimpleItem[] a_0 = null;
            int ca_0 = 0;
            Ion.Services.Web.OnVif.Common.ItemListElementItem[] a_1 = null;
            int ca_1 = 0;
            System.Xml.XmlAttribute[] paramsReadCallbackOnly_1 = null;
            int cparamsReadCallbackOnly_1 = 0;
            bool[] paramsRead = new bool[4];
            while (this.Reader.MoveToNextAttribute())
            {
                if (!base.IsXmlnsAttribute(this.Reader.Name))
                {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)this.Document.ReadNode(this.Reader);
                    this.ParseWsdlArrayType(attr);
                    paramsReadCallbackOnly_1 = (System.Xml.XmlAttribute[])this.EnsureArrayIndex((System.Array)paramsReadCallbackOnly_1, cparamsReadCallbackOnly_1, typeof(System.Xml.XmlAttribute));
                    paramsReadCallbackOnly_1[cparamsReadCallbackOnly_1++] = attr;
                }
            }
            // All three arrays are trimmed before the empty check. An element with no children
            // returns SimpleItem and ElementItem as null and AnyAttr as whatever attributes were
            // collected.
            o.SimpleItem = (Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])this.ShrinkArray((System.Array)a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem), true);
            o.ElementItem = (Ion.Services.Web.OnVif.Common.ItemListElementItem[])this.ShrinkArray((System.Array)a_1, ca_1, typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])this.ShrinkArray((System.Array)paramsReadCallbackOnly_1, cparamsReadCallbackOnly_1, typeof(System.Xml.XmlAttribute), true);
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement)
            {
                this.Reader.Skip();
                o.SimpleItem = (Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])this.ShrinkArray((System.Array)a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem), true);
                o.ElementItem = (Ion.Services.Web.OnVif.Common.ItemListElementItem[])this.ShrinkArray((System.Array)a_1, ca_1, typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem), true);
                o.AnyAttr = (System.Xml.XmlAttribute[])this.ShrinkArray((System.Array)paramsReadCallbackOnly_1, cparamsReadCallbackOnly_1, typeof(System.Xml.XmlAttribute), true);
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations_0 = 0;
            int readerCount_0 = this.ReaderCount;
            while (this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (this.Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // Each SimpleItem grows a_0 and bumps ca_0. For example, two SimpleItem
                    // children and one ElementItem child end with ca_0 at 2 and ca_1 at 1.
                    if (((object)this.Reader.LocalName == (object)this.id25_SimpleItem) && ((object)this.Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        a_0 = (Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])this.EnsureArrayIndex((System.Array)a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem));
                        a_0[ca_0++] = this.Read5_ItemListSimpleItem(false, true);
                    }
                    else if (((object)this.Reader.LocalName == (object)this.id26_ElementItem) && ((object)this.Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        a_1 = (Ion.Services.Web.OnVif.Common.ItemListElementItem[])this.EnsureArrayIndex((System.Array)a_1, ca_1, typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem));
                        a_1[ca_1++] = this.Read6_ItemListElementItem(false, true);
                    }
                    else if (!paramsRead[2] && (((object)this.Reader.LocalName == (object)this.id17_Extension)) && ((object)this.Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        // Slot 2 limits Extension to its first occurrence. Any repeat, and any
                        // element with another name, is reported to UnknownNode.
                        o.Extension = this.Read7_ItemListExtension(false, true);
                        paramsRead[2] = true;
                    }
                    else
                    {
                        this.UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:SimpleItem, http://www.onvif.org/ver10/schema:ElementItem, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else
                {
                    this.UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:SimpleItem, http://www.onvif.org/ver10/schema:ElementItem, http://www.onvif.org/ver10/schema:Extension");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations_0, ref readerCount_0);
            }
            // Final trimming. A kind with no entries ends as null, otherwise as an array of
            // exactly its count.
            o.SimpleItem = (Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])this.ShrinkArray((System.Array)a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem), true);
            o.ElementItem = (Ion.Services.Web.OnVif.Common.ItemListElementItem[])this.ShrinkArray((System.Array)a_1, ca_1, typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])this.ShrinkArray((System.Array)paramsReadCallbackOnly_1, cparamsReadCallbackOnly_1, typeof(System.Xml.XmlAttribute), true);
            base.ReadEndElement();
            return o;
        }
        /// <summary>
        /// Reads a list extension. Every child element is kept in Any, in document order, and every
        /// non-namespace attribute is reported to UnknownNode.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ItemListExtension Read7_ItemListExtension(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
                isNull = this.ReadNull();
            if (checkType)
            {
                if (xsiType == null)
                {
                }
                else
                {
                    if (((object)xsiType.Name != (object)this.id27_ItemListExtension) || ((object)xsiType.Namespace != (object)this.id6_Item))
                        throw base.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull)
                return null;
            Ion.Services.Web.OnVif.Common.ItemListExtension o;
            o = new Ion.Services.Web.OnVif.Common.ItemListExtension();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            while (this.Reader.MoveToNextAttribute())
            {
                if (!base.IsXmlnsAttribute(this.Reader.Name))
                {
                    this.UnknownNode((object)o);
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement)
            {
                this.Reader.Skip();
                o.Any = (System.Xml.XmlElement[])this.ShrinkArray((System.Array)a_0, ca_0, typeof(System.Xml.XmlElement), true);
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations_0 = 0;
            int readerCount_0 = this.ReaderCount;
            while (this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (this.Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    a_0 = (System.Xml.XmlElement[])this.EnsureArrayIndex((System.Array)a_0, ca_0, typeof(System.Xml.XmlElement));
                    a_0[ca_0++] = (System.Xml.XmlElement)this.ReadXmlNode(false);
                }
                else
                {
                    this.UnknownNode((object)o, @"");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations_0, ref readerCount_0);
            }
            o.Any = (System.Xml.XmlElement[])this.ShrinkArray((System.Array)a_0, ca_0, typeof(System.Xml.XmlElement), true);
            base.ReadEndElement();
            return o;
        }
        /// <summary>
        /// Reads an element-valued item. The Name attribute is stored and other non-namespace
        /// attributes are reported. Each child element is read whole into the single Any property,
        /// so when several element children are present, the last one read is the value kept. A
        /// self-closing element returns with Any unset.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ItemListElementItem Read6_ItemListElementItem(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
                isNull = this.ReadNull();
            if (checkType)
            {
                if (xsiType == null)
                {
                }
                else
                {
                    if (((object)xsiType.Name != (object)this.id3_Item) || ((object)xsiType.Namespace != (object)this.id6_Item))
                        throw base.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull)
                return null;
            Ion.Services.Web.OnVif.Common.ItemListElementItem o;
            o = new Ion.Services.Web.OnVif.Common.ItemListElementItem();
            bool[] paramsRead = new bool[2];
            while (this.Reader.MoveToNextAttribute())
            {
                if (!paramsRead[1] && (((object)this.Reader.LocalName == (object)this.id9_Name)) && ((object)this.Reader.NamespaceURI == (object)this.id3_Item))
                {
                    o.Name = this.Reader.Value;
                    paramsRead[1] = true;
                }
                else if (!base.IsXmlnsAttribute(this.Reader.Name))
                {
                    this.UnknownNode((object)o, @":Name");
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement)
            {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations_0 = 0;
            int readerCount_0 = this.ReaderCount;
            while (this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (this.Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // Assignment rather than an append: each element child replaces whatever Any
                    // held before.
                    o.Any = (System.Xml.XmlElement)this.ReadXmlNode(false);
                }
                else
                {
                    this.UnknownNode((object)o, @"");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations_0, ref readerCount_0);
            }
            base.ReadEndElement();
            return o;
        }
        /// <summary>
        /// Reads a simple item whose content lives only in its Name and Value attributes, stored as
        /// the raw attribute text. Any child node, element or not, is reported to UnknownNode, so
        /// the object keeps only the two attribute values.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ItemListSimpleItem Read5_ItemListSimpleItem(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
                isNull = this.ReadNull();
            if (checkType)
            {
                if (xsiType == null)
                {
                }
                else
                {
                    if (((object)xsiType.Name != (object)this.id3_Item) || ((object)xsiType.Namespace != (object)this.id6_Item))
                        throw base.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull)
                return null;
            Ion.Services.Web.OnVif.Common.ItemListSimpleItem o;
            o = new Ion.Services.Web.OnVif.Common.ItemListSimpleItem();
            bool[] paramsRead = new bool[2];
            while (this.Reader.MoveToNextAttribute())
            {
                if (!paramsRead[0] && (((object)this.Reader.LocalName == (object)this.id9_Name)) && ((object)this.Reader.NamespaceURI == (object)this.id3_Item))
                {
                    o.Name = this.Reader.Value;
                    paramsRead[0] = true;
                }
                else if (!paramsRead[1] && (((object)this.Reader.LocalName == (object)this.id28_Value)) && ((object)this.Reader.NamespaceURI == (object)this.id3_Item))
                {
                    o.Value = this.Reader.Value;
                    paramsRead[1] = true;
                }
                else if (!base.IsXmlnsAttribute(this.Reader.Name))
                {
                    // Attributes other than namespace declarations, Name and Value are reported
                    // with the list of the two accepted names. A repeated Name or Value is
                    // reported rather than overwriting the first.
                    this.UnknownNode((object)o, @":Name, :Value");
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement)
            {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations_0 = 0;
            int readerCount_0 = this.ReaderCount;
            while (this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (this.Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    this.UnknownNode((object)o, @"");
                }
                else
                {
                    this.UnknownNode((object)o, @"");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations_0, ref readerCount_0);
            }
            base.ReadEndElement();
            return o;
        }
        /// <summary>
        /// Reads a multicast configuration. Address, Port, TTL and AutoStart are each mapped once,
        /// with Port and TTL parsed as xsd:int and AutoStart parsed as xsd:boolean. Other child
        /// elements, and repeats of mapped ones, are kept in Any, and unknown attributes are kept
        /// in AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.MulticastConfiguration Read4_MulticastConfiguration(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
                isNull = this.ReadNull();
            if (checkType)
            {
                if (xsiType == null)
                {
                }
                else
                {
                    if (((object)xsiType.Name != (object)this.id29_MulticastConfiguration) || ((object)xsiType.Namespace != (object)this.id6_Item))
                        throw base.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull)
                return null;
            Ion.Services.Web.OnVif.Common.MulticastConfiguration o;
            o = new Ion.Services.Web.OnVif.Common.MulticastConfiguration();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] paramsReadCallbackOnly_0 = null;
            int cparamsReadCallbackOnly_0 = 0;
            bool[] paramsRead = new bool[5];
            while (this.Reader.MoveToNextAttribute())
            {
                if (!base.IsXmlnsAttribute(this.Reader.Name))
                {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)this.Document.ReadNode(this.Reader);
                    this.ParseWsdlArrayType(attr);
                    paramsReadCallbackOnly_0 = (System.Xml.XmlAttribute[])this.EnsureArrayIndex((System.Array)paramsReadCallbackOnly_0, cparamsReadCallbackOnly_0, typeof(System.Xml.XmlAttribute));
                    paramsReadCallbackOnly_0[cparamsReadCallbackOnly_0++] = attr;
                }
            }
            o.Any = (System.Xml.XmlElement[])this.ShrinkArray((System.Array)a_0, ca_0, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])this.ShrinkArray((System.Array)paramsReadCallbackOnly_0, cparamsReadCallbackOnly_0, typeof(System.Xml.XmlAttribute), true);
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement)
            {
                this.Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])this.ShrinkArray((System.Array)paramsReadCallbackOnly_0, cparamsReadCallbackOnly_0, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])this.ShrinkArray((System.Array)a_0, ca_0, typeof(System.Xml.XmlElement), true);
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations_0 = 0;
            int readerCount_0 = this.ReaderCount;
            while (this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (this.Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && (((object)this.Reader.LocalName == (object)this.id30_Address)) && ((object)this.Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        // Read3_IPAddress consumes the whole Address element, including its end
                        // tag, before the flag is set.
                        o.Address = this.Read3_IPAddress(false, true);
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && (((object)this.Reader.LocalName == (object)this.id31_Port)) && ((object)this.Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        // Port and TTL use the same Int32 parsing. "554", for example, gives 554,
                        // while an empty or non-numeric value throws and aborts the read of the
                        // whole response.
                        o.Port = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && (((object)this.Reader.LocalName == (object)this.id32_TTL)) && ((object)this.Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        o.TTL = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else if (!paramsRead[3] && (((object)this.Reader.LocalName == (object)this.id33_AutoStart)) && ((object)this.Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        o.AutoStart = System.Xml.XmlConvert.ToBoolean(this.Reader.ReadElementString());
                        paramsRead[3] = true;
                    }
                    else
                    {
                        // A repeated Port, for example, fails its paramsRead test and is kept here
                        // as a raw XmlElement instead of replacing the first value.
                        a_0 = (System.Xml.XmlElement[])this.EnsureArrayIndex((System.Array)a_0, ca_0, typeof(System.Xml.XmlElement));
                        a_0[ca_0++] = (System.Xml.XmlElement)this.ReadXmlNode(false);
                    }
                }
                else
                {
                    this.UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Address, http://www.onvif.org/ver10/schema:Port, http://www.onvif.org/ver10/schema:TTL, http://www.onvif.org/ver10/schema:AutoStart");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations_0, ref readerCount_0);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])this.ShrinkArray((System.Array)paramsReadCallbackOnly_0, cparamsReadCallbackOnly_0, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])this.ShrinkArray((System.Array)a_0, ca_0, typeof(System.Xml.XmlElement), true);
            base.ReadEndElement();
            return o;
        }
        /// <summary>
        /// Reads an IP address. The Type child is mapped to the IPType enum, and the IPv4Address
        /// and IPv6Address children are stored as whitespace-normalized text without any format
        /// check. Attributes other than namespace declarations, and any other or repeated child
        /// element, are reported to UnknownNode.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.IPAddress Read3_IPAddress(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
                isNull = this.ReadNull();
            if (checkType)
            {
                if (xsiType == null)
                {
                }
                else
                {
                    if (((object)xsiType.Name != (object)this.id34_IPAddress) || ((object)xsiType.Namespace != (object)this.id6_Item))
                        throw base.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull)
                return null;
            Ion.Services.Web.OnVif.Common.IPAddress o;
            o = new Ion.Services.Web.OnVif.Common.IPAddress();
            bool[] paramsRead = new bool[3];
            while (this.Reader.MoveToNextAttribute())
            {
                if (!base.IsXmlnsAttribute(this.Reader.Name))
                {
                    this.UnknownNode((object)o);
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement)
            {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations_0 = 0;
            int readerCount_0 = this.ReaderCount;
            while (this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (this.Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && (((object)this.Reader.LocalName == (object)this.id22_Type)) && ((object)this.Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        // The raw element text is passed to Read2_IPType without normalization, so
                        // text with extra spaces does not match either constant and throws.
                        o.Type = this.Read2_IPType(this.Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && (((object)this.Reader.LocalName == (object)this.id35_IPv4Address)) && ((object)this.Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        o.IPv4Address = base.CollapseWhitespace(this.Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && (((object)this.Reader.LocalName == (object)this.id36_IPv6Address)) && ((object)this.Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        o.IPv6Address = base.CollapseWhitespace(this.Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else
                    {
                        this.UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:IPv4Address, http://www.onvif.org/ver10/schema:IPv6Address");
                    }
                }
                else
                {
                    this.UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:IPv4Address, http://www.onvif.org/ver10/schema:IPv6Address");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations_0, ref readerCount_0);
            }
            base.ReadEndElement();
            return o;
        }
        /// <summary>
        /// Maps the exact text of an IP type to the enum. The comparison is ordinal and
        /// case-sensitive: "IPv6" gives IPType.IPv6, while "ipv6" or any other text throws the base
        /// class's unknown-constant exception, naming the text and the enum type.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.IPType Read2_IPType(string s)
        {
            switch (s)
            {
                case @"IPv4":
                    return Ion.Services.Web.OnVif.Common.IPType.IPv4;
                case @"IPv6":
                    return Ion.Services.Web.OnVif.Common.IPType.IPv6;
                default:
                    throw base.CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.IPType));
            }
        }
        /// <summary>
        /// Reads an event subscription. The Filter and SubscriptionPolicy children are mapped once
        /// each through their own readers. Other or repeated child elements are kept in Any and
        /// unknown attributes in AnyAttr. Filter may come back as an EventFilter when the element's
        /// xsi:type selects it.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.EventSubscription Read80_EventSubscription(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
                isNull = this.ReadNull();
            if (checkType)
            {
                if (xsiType == null)
                {
                }
                else
                {
                    if (((object)xsiType.Name != (object)this.id37_EventSubscription) || ((object)xsiType.Namespace != (object)this.id6_Item))
                        throw base.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull)
                return null;
            Ion.Services.Web.OnVif.Common.EventSubscription o;
            o = new Ion.Services.Web.OnVif.Common.EventSubscription();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] paramsReadCallbackOnly_0 = null;
            int cparamsReadCallbackOnly_0 = 0;
            bool[] paramsRead = new bool[4];
            while (this.Reader.MoveToNextAttribute())
            {
                if (!base.IsXmlnsAttribute(this.Reader.Name))
                {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)this.Document.ReadNode(this.Reader);
                    this.ParseWsdlArrayType(attr);
                    paramsReadCallbackOnly_0 = (System.Xml.XmlAttribute[])this.EnsureArrayIndex((System.Array)paramsReadCallbackOnly_0, cparamsReadCallbackOnly_0, typeof(System.Xml.XmlAttribute));
                    paramsReadCallbackOnly_0[cparamsReadCallbackOnly_0++] = attr;
                }
            }
            o.Any = (System.Xml.XmlElement[])this.ShrinkArray((System.Array)a_0, ca_0, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])this.ShrinkArray((System.Array)paramsReadCallbackOnly_0, cparamsReadCallbackOnly_0, typeof(System.Xml.XmlAttribute), true);
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement)
            {
                this.Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])this.ShrinkArray((System.Array)paramsReadCallbackOnly_0, cparamsReadCallbackOnly_0, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])this.ShrinkArray((System.Array)a_0, ca_0, typeof(System.Xml.XmlElement), true);
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations_0 = 0;
            int readerCount_0 = this.ReaderCount;
            while (this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (this.Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && (((object)this.Reader.LocalName == (object)this.id38_Filter)) && ((object)this.Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        // The value returned here can be a FilterType or, through the xsi:type
                        // dispatch in Read78_FilterType, an EventFilter, which the assignment
                        // shows is a FilterType.
                        o.Filter = this.Read78_FilterType(false, true);
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && (((object)this.Reader.LocalName == (object)this.id39_SubscriptionPolicy)) && ((object)this.Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        o.SubscriptionPolicy = this.Read79_Item(false, true);
                        paramsRead[1] = true;
                    }
                    else
                    {
                        a_0 = (System.Xml.XmlElement[])this.EnsureArrayIndex((System.Array)a_0, ca_0, typeof(System.Xml.XmlElement));
                        a_0[ca_0++] = (System.Xml.XmlElement)this.ReadXmlNode(false);
                    }
                }
                else
                {
                    this.UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Filter, http://www.onvif.org/ver10/schema:SubscriptionPolicy");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations_0, ref readerCount_0);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])this.ShrinkArray((System.Array)paramsReadCallbackOnly_0, cparamsReadCallbackOnly_0, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])this.ShrinkArray((System.Array)a_0, ca_0, typeof(System.Xml.XmlElement), true);
            base.ReadEndElement();
            return o;
        }
        /// <summary>
        /// Reads a subscription policy. Its content is open: every child element is stored whole in
        /// Any, and non-namespace attributes are reported to UnknownNode.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.EventSubscriptionSubscriptionPolicy Read79_Item(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
                isNull = this.ReadNull();
            if (checkType)
            {
                if (xsiType == null)
                {
                }
                else
                {
                    if (((object)xsiType.Name != (object)this.id3_Item) || ((object)xsiType.Namespace != (object)this.id6_Item))
                        throw base.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull)
                return null;
            Ion.Services.Web.OnVif.Common.EventSubscriptionSubscriptionPolicy o;
            o = new Ion.Services.Web.OnVif.Common.EventSubscriptionSubscriptionPolicy();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            while (this.Reader.MoveToNextAttribute())
            {
                if (!base.IsXmlnsAttribute(this.Reader.Name))
                {
                    this.UnknownNode((object)o);
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement)
            {
                this.Reader.Skip();
                o.Any = (System.Xml.XmlElement[])this.ShrinkArray((System.Array)a_0, ca_0, typeof(System.Xml.XmlElement), true);
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations_0 = 0;
            int readerCount_0 = this.ReaderCount;
            while (this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (this.Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    a_0 = (System.Xml.XmlElement[])this.EnsureArrayIndex((System.Array)a_0, ca_0, typeof(System.Xml.XmlElement));
                    a_0[ca_0++] = (System.Xml.XmlElement)this.ReadXmlNode(false);
                }
                else
                {
                    this.UnknownNode((object)o, @"");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations_0, ref readerCount_0);
            }
            o.Any = (System.Xml.XmlElement[])this.ShrinkArray((System.Array)a_0, ca_0, typeof(System.Xml.XmlElement), true);
            base.ReadEndElement();
            return o;
        }
        /// <summary>
        /// Reads a filter element. It is the one reader here that switches types on xsi:type: a
        /// missing xsi:type, or one naming FilterType in the id41_Item namespace, builds a plain
        /// FilterType, and one naming EventFilter in the id6_Item namespace delegates to
        /// Read77_EventFilter. A plain FilterType keeps every child element in Any and reports
        /// every non-namespace attribute.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.FilterType Read78_FilterType(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
                isNull = this.ReadNull();
            if (checkType)
            {
                if (xsiType == null)
                {
                }
                else
                {
                    // FilterType is matched against the id41_Item namespace, unlike the other
                    // types here, which use id6_Item. An xsi:type naming FilterType in any other
                    // namespace therefore does not build a plain FilterType.
                    if (((object)xsiType.Name != (object)this.id40_FilterType) || ((object)xsiType.Namespace != (object)this.id41_Item))
                    {
                        // checkType is passed as false because the xsi:type attribute has already
                        // been read and checked here. isNullable is passed through unchanged. Any
                        // xsi:type naming neither FilterType nor EventFilter throws an
                        // unknown-type exception.
                        if (((object)xsiType.Name == (object)this.id42_EventFilter) && ((object)xsiType.Namespace == (object)this.id6_Item))
                            return this.Read77_EventFilter(isNullable, false);
                        else
                            throw base.CreateUnknownTypeException(xsiType);
                    }
                }
            }
            if (isNull)
                return null;
            Ion.Services.Web.OnVif.Common.FilterType o;
            o = new Ion.Services.Web.OnVif.Common.FilterType();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            while (this.Reader.MoveToNextAttribute())
            {
                if (!base.IsXmlnsAttribute(this.Reader.Name))
                {
                    this.UnknownNode((object)o);
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement)
            {
                this.Reader.Skip();
                o.Any = (System.Xml.XmlElement[])this.ShrinkArray((System.Array)a_0, ca_0, typeof(System.Xml.XmlElement), true);
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations_0 = 0;
            int readerCount_0 = this.ReaderCount;
            while (this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (this.Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    a_0 = (System.Xml.XmlElement[])this.EnsureArrayIndex((System.Array)a_0, ca_0, typeof(System.Xml.XmlElement));
                    a_0[ca_0++] = (System.Xml.XmlElement)this.ReadXmlNode(false);
                }
                else
                {
                    this.UnknownNode((object)o, @"");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations_0, ref readerCount_0);
            }
            o.Any = (System.Xml.XmlElement[])this.ShrinkArray((System.Array)a_0, ca_0, typeof(System.Xml.XmlElement), true);
            base.ReadEndElement();
            return o;
        }
        /// <summary>
        /// Reads an event filter, reached from Read78_FilterType or directly when called with
        /// checkType. It keeps every child element in Any and every non-namespace attribute in
        /// AnyAttr. An empty element returns AnyAttr filled and Any null.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.EventFilter Read77_EventFilter(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
                isNull = this.ReadNull();
            if (checkType)
            {
                if (xsiType == null)
                {
                }
                else
                {
                    if (((object)xsiType.Name != (object)this.id42_EventFilter) || ((object)xsiType.Namespace != (object)this.id6_Item))
                        throw base.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull)
                return null;
            Ion.Services.Web.OnVif.Common.EventFilter o;
            o = new Ion.Services.Web.OnVif.Common.EventFilter();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] paramsReadCallbackOnly_0 = null;
            int cparamsReadCallbackOnly_0 = 0;
            bool[] paramsRead = new bool[2];
            while (this.Reader.MoveToNextAttribute())
            {
                if (!base.IsXmlnsAttribute(this.Reader.Name))
                {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)this.Document.ReadNode(this.Reader);
                    this.ParseWsdlArrayType(attr);
                    paramsReadCallbackOnly_0 = (System.Xml.XmlAttribute[])this.EnsureArrayIndex((System.Array)paramsReadCallbackOnly_0, cparamsReadCallbackOnly_0, typeof(System.Xml.XmlAttribute));
                    paramsReadCallbackOnly_0[cparamsReadCallbackOnly_0++] = attr;
                }
            }
            o.Any = (System.Xml.XmlElement[])this.ShrinkArray((System.Array)a_0, ca_0, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])this.ShrinkArray((System.Array)paramsReadCallbackOnly_0, cparamsReadCallbackOnly_0, typeof(System.Xml.XmlAttribute), true);
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement)
            {
                this.Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])this.ShrinkArray((System.Array)paramsReadCallbackOnly_0, cparamsReadCallbackOnly_0, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])this.ShrinkArray((System.Array)a_0, ca_0, typeof(System.Xml.XmlElement), true);
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations_0 = 0;
            int readerCount_0 = this.ReaderCount;
            while (this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (this.Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    a_0 = (System.Xml.XmlElement[])this.EnsureArrayIndex((System.Array)a_0, ca_0, typeof(System.Xml.XmlElement));
                    a_0[ca_0++] = (System.Xml.XmlElement)this.ReadXmlNode(false);
                }
                else
                {
                    this.UnknownNode((object)o, @"");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations_0, ref readerCount_0);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])this.ShrinkArray((System.Array)paramsReadCallbackOnly_0, cparamsReadCallbackOnly_0, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])this.ShrinkArray((System.Array)a_0, ca_0, typeof(System.Xml.XmlElement), true);
            base.ReadEndElement();
            return o;
        }
        /// <summary>
        /// Reads a PTZ filter made of two xsd:boolean children, Status and Position. Unknown
        /// attributes are kept in AnyAttr. Unlike the other readers with AnyAttr, there is no Any
        /// collection here, so an unexpected or repeated child element goes to UnknownNode and is
        /// dropped. Missing children leave their booleans at false.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.PTZFilter Read76_PTZFilter(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
                isNull = this.ReadNull();
            if (checkType)
            {
                if (xsiType == null)
                {
                }
                else
                {
                    if (((object)xsiType.Name != (object)this.id43_PTZFilter) || ((object)xsiType.Namespace != (object)this.id6_Item))
                        throw base.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull)
                return null;
            Ion.Services.Web.OnVif.Common.PTZFilter o;
            o = new Ion.Services.Web.OnVif.Common.PTZFilter();
            System.Xml.XmlAttribute[] paramsReadCallbackOnly_0 = null;
            int cparamsReadCallbackOnly_0 = 0;
            bool[] paramsRead = new bool[3];
            while (this.Reader.MoveToNextAttribute())
            {
                if (!base.IsXmlnsAttribute(this.Reader.Name))
                {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)this.Document.ReadNode(this.Reader);
                    this.ParseWsdlArrayType(attr);
                    paramsReadCallbackOnly_0 = (System.Xml.XmlAttribute[])this.EnsureArrayIndex((System.Array)paramsReadCallbackOnly_0, cparamsReadCallbackOnly_0, typeof(System.Xml.XmlAttribute));
                    paramsReadCallbackOnly_0[cparamsReadCallbackOnly_0++] = attr;
                }
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])this.ShrinkArray((System.Array)paramsReadCallbackOnly_0, cparamsReadCallbackOnly_0, typeof(System.Xml.XmlAttribute), true);
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement)
            {
                this.Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])this.ShrinkArray((System.Array)paramsReadCallbackOnly_0, cparamsReadCallbackOnly_0, typeof(System.Xml.XmlAttribute), true);
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations_0 = 0;
            int readerCount_0 = this.ReaderCount;
            while (this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (this.Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && (((object)this.Reader.LocalName == (object)this.id44_Status)) && ((object)this.Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        // XmlConvert.ToBoolean accepts true, false, 1 and 0. "0", for example,
                        // sets Status to false, and any other text throws.
                        o.Status = System.Xml.XmlConvert.ToBoolean(this.Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && (((object)this.Reader.LocalName == (object)this.id45_Position)) && ((object)this.Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        o.Position = System.Xml.XmlConvert.ToBoolean(this.Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else
                    {
                        this.UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Status, http://www.onvif.org/ver10/schema:Position");
                    }
                }
                else
                {
                    this.UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Status, http://www.onvif.org/ver10/schema:Position");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations_0, ref readerCount_0);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])this.ShrinkArray((System.Array)paramsReadCallbackOnly_0, cparamsReadCallbackOnly_0, typeof(System.Xml.XmlAttribute), true);
            base.ReadEndElement();
            return o;
        }
        /// <summary>
        /// Required override of the base class. No read callbacks are registered, so every type in
        /// this graph is reached by the direct calls between the read methods above.
        /// </summary>
        protected override void InitCallbacks()
        {
        }
        /// <summary>
        /// Fills every id field with the NameTable's single instance of its name or namespace.
        /// These are the reference-equality keys used by all read methods, so this must run before
        /// any Read method. A name used in a comparison but not added here would leave its field
        /// null, and that element would never be recognized.
        /// </summary>
        protected override void InitIDs()
        {
            this.id45_Position = this.Reader.NameTable.Add(@"Position");
            this.id5_MetadataConfiguration = this.Reader.NameTable.Add(@"MetadataConfiguration");
            this.id28_Value = this.Reader.NameTable.Add(@"Value");
            this.id38_Filter = this.Reader.NameTable.Add(@"Filter");
            this.id15_SessionTimeout = this.Reader.NameTable.Add(@"SessionTimeout");
            this.id27_ItemListExtension = this.Reader.NameTable.Add(@"ItemListExtension");
            this.id40_FilterType = this.Reader.NameTable.Add(@"FilterType");
            this.id31_Port = this.Reader.NameTable.Add(@"Port");
            this.id23_Parameters = this.Reader.NameTable.Add(@"Parameters");
            this.id20_Item = this.Reader.NameTable.Add(@"AnalyticsEngineConfigurationExtension");
            this.id26_ElementItem = this.Reader.NameTable.Add(@"ElementItem");
            this.id29_MulticastConfiguration = this.Reader.NameTable.Add(@"MulticastConfiguration");
            this.id2_Item = this.Reader.NameTable.Add(@"http://www.onvif.org/ver20/media/wsdl");
            this.id16_AnalyticsEngineConfiguration = this.Reader.NameTable.Add(@"AnalyticsEngineConfiguration");
            this.id35_IPv4Address = this.Reader.NameTable.Add(@"IPv4Address");
            this.id24_ItemList = this.Reader.NameTable.Add(@"ItemList");
            this.id33_AutoStart = this.Reader.NameTable.Add(@"AutoStart");
            this.id14_Multicast = this.Reader.NameTable.Add(@"Multicast");
            this.id8_CompressionType = this.Reader.NameTable.Add(@"CompressionType");
            this.id25_SimpleItem = this.Reader.NameTable.Add(@"SimpleItem");
            this.id39_SubscriptionPolicy = this.Reader.NameTable.Add(@"SubscriptionPolicy");
            this.id17_Extension = this.Reader.NameTable.Add(@"Extension");
            this.id41_Item = this.Reader.NameTable.Add(@"http://docs.oasis-open.org/wsn/b-2");
            this.id37_EventSubscription = this.Reader.NameTable.Add(@"EventSubscription");
            this.id44_Status = this.Reader.NameTable.Add(@"Status");
            this.id34_IPAddress = this.Reader.NameTable.Add(@"IPAddress");
            this.id43_PTZFilter = this.Reader.NameTable.Add(@"PTZFilter");
            this.id7_token = this.Reader.NameTable.Add(@"token");
            this.id22_Type = this.Reader.NameTable.Add(@"Type");
            this.id10_UseCount = this.Reader.NameTable.Add(@"UseCount");
            this.id9_Name = this.Reader.NameTable.Add(@"Name");
            this.id3_Item = this.Reader.NameTable.Add(@"");
            this.id12_Events = this.Reader.NameTable.Add(@"Events");
            this.id21_Config = this.Reader.NameTable.Add(@"Config");
            this.id42_EventFilter = this.Reader.NameTable.Add(@"EventFilter");
            this.id6_Item = this.Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            this.id30_Address = this.Reader.NameTable.Add(@"Address");
            this.id1_Item = this.Reader.NameTable.Add(@"GetMetadataConfigurationsResponse");
            this.id36_IPv6Address = this.Reader.NameTable.Add(@"IPv6Address");
            this.id32_TTL = this.Reader.NameTable.Add(@"TTL");
            this.id13_Analytics = this.Reader.NameTable.Add(@"Analytics");
            this.id18_MetadataConfigurationExtension = this.Reader.NameTable.Add(@"MetadataConfigurationExtension");
            this.id11_PTZStatus = this.Reader.NameTable.Add(@"PTZStatus");
            this.id19_AnalyticsModule = this.Reader.NameTable.Add(@"AnalyticsModule");
            this.id4_Configurations = this.Reader.NameTable.Add(@"Configurations");
        }
        /// <summary>
        /// Does no setup of its own. The id fields stay null and Reader stays unusable until the
        /// base class is initialized with a reader and InitIDs has run.
        /// </summary>
        public XmlSerializationReaderGetMetadataConfigurationsResponse()
        {
        }
    }
}
