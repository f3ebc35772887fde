/*
 * Turns an ONVIF GetNetworkInterfacesResponse XML document into GetNetworkInterfacesResponse and
 * its nested NetworkInterface configuration objects, pulling nodes from the base class's
 * XmlReader. Read83_GetNetworkInterfacesResponse checks the root and starts a chain of private
 * ReadNN methods, one per schema type, each consuming its own element and returning the filled
 * object to its parent. Names are matched by reference against strings that InitIDs adds to the
 * reader's name table, so InitIDs must run before any read. Repeating children collect in growable
 * buffers trimmed by ShrinkArray, single members are guarded by paramsRead flags, and enum text
 * goes through small switch methods.
 */
namespace Ion.Services.Web.OnVif.Device.Serializers.GetNetworkInterfacesResponse
{
    using System;
    using System.Xml;
    using System.Xml.Serialization;
    using Ion.Services.Web.OnVif.Common;
    using Ion.Services.Web.OnVif.Device;
    using System.Xml.Serialization;

    /// <summary>
    /// Each ReadNN method expects the reader on the start tag of the element it parses and leaves
    /// it just past that element's end tag, or past the self-closing tag. That contract is what
    /// lets a parent loop call MoveToContent and go on with the next sibling. The only state is the
    /// reader position plus the id fields. Nothing is cached between calls.
    /// </summary>
    public class XmlSerializationReaderGetNetworkInterfacesResponse : System.Xml.Serialization.XmlSerializationReader
    {
        /// <summary>
        /// Each idNN field holds the name-table instance of one local name or namespace, assigned
        /// in InitIDs. XmlReader returns LocalName and NamespaceURI from that same table, so a
        /// match can be tested by comparing object references instead of string contents. A field
        /// left null never matches anything, and every element would then be treated as unknown.
        /// </summary>
        private string id10_Link;
        private string id56_Speed;
        private string id8_Enabled;
        private string id60_HwAddress;
        private string id53_OperSettings;
        private string id1_GetNetworkInterfacesResponse;
        private string id7_token;
        private string id41_LinkLocal;
        private string id37_IPv6Configuration;
        private string id31_Key;
        private string id16_Dot3;
        private string id50_PrefixedIPv4Address;
        private string id26_Algorithm;
        private string id4_NetworkInterfaces;
        private string id30_Dot11PSKSet;
        private string id47_PrefixLength;
        private string id13_Extension;
        private string id52_AdminSettings;
        private string id49_IPv4Configuration;
        private string id57_Duplex;
        private string id21_Mode;
        private string id17_Dot11;
        private string id9_Info;
        private string id36_Config;
        private string id32_Passphrase;
        private string id40_Manual;
        private string id3_Item;
        private string id54_Item;
        private string id12_IPv6;
        private string id45_PrefixedIPv6Address;
        private string id28_Dot1X;
        private string id59_Name;
        private string id34_Dot3Configuration;
        private string id11_IPv4;
        private string id55_AutoNegotiation;
        private string id29_Item;
        private string id24_Security;
        private string id19_Dot11Configuration;
        private string id48_IPv4NetworkInterface;
        private string id39_DHCP;
        private string id5_NetworkInterface;
        private string id44_IPv6ConfigurationExtension;
        private string id33_Dot11PSKSetExtension;
        private string id43_FromRA;
        private string id15_InterfaceType;
        private string id25_Dot11SecurityConfiguration;
        private string id58_NetworkInterfaceInfo;
        private string id27_PSK;
        /// <summary>
        /// InitIDs assigns this the device-service WSDL namespace. The root
        /// GetNetworkInterfacesResponse element and its NetworkInterfaces children are matched
        /// against it.
        /// </summary>
        private string id2_Item;
        /// <summary>
        /// InitIDs assigns this the common ONVIF schema namespace. Every element from
        /// NetworkInterface downward is compared against it, and so is every xsi:type check in the
        /// nested readers.
        /// </summary>
        private string id6_Item;
        private string id18_NetworkInterfaceExtension2;
        private string id51_NetworkInterfaceLink;
        private string id42_FromDHCP;
        private string id14_NetworkInterfaceExtension;
        private string id20_SSID;
        private string id46_Address;
        private string id22_Alias;
        private string id35_IPv6NetworkInterface;
        private string id61_MTU;
        private string id23_Priority;
        private string id38_AcceptRouterAdvert;

        /// <summary>
        /// Entry point for a whole response document. MoveToContent skips the XML declaration,
        /// whitespace, comments and processing instructions, so the test below sees the first real
        /// node. If that node is a non-element, such as end of input, it goes to UnknownNode and
        /// the method returns null. A wrong root element throws instead.
        /// </summary>
        public object Read83_GetNetworkInterfacesResponse()
        {
            object o = null;
            Reader.MoveToContent();
            if (Reader.NodeType == System.Xml.XmlNodeType.Element)
            {
                // Both the local name and the namespace must match. A root named
                // GetNetworkInterfacesResponse in any other namespace fails this test and throws
                // CreateUnknownNodeException.
                if (((object)Reader.LocalName == (object)this.id1_GetNetworkInterfacesResponse) && ((object)Reader.NamespaceURI == (object)this.id2_Item))
                    o = Read82_GetNetworkInterfacesResponse(false, false);
                else
                    throw CreateUnknownNodeException();
            }
            else
                UnknownNode(null, @"http://www.onvif.org/ver10/device/wsdl:GetNetworkInterfacesResponse");
            return (object)o;
        }

        /// <summary>
        /// Builds the response from its start tag. It rejects stray attributes and then collects
        /// every NetworkInterfaces child in document order. Every call in this class passes false
        /// for isNullable and checkType, so the xsi:nil and xsi:type branches below stay inactive
        /// on these paths. They only take effect if a caller passes true.
        /// </summary>
        private Ion.Services.Web.OnVif.Device.GetNetworkInterfacesResponse Read82_GetNetworkInterfacesResponse(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            #pragma warning disable 0618
            bool isNull = false;
            // ReadNull inspects xsi:nil. When it reports nil, the method still runs the type check
            // and then returns null before creating any object.
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                // An absent xsi:type is accepted, as is one whose name matches id3_Item and whose
                // namespace matches id2_Item. Any other declared type throws
                // CreateUnknownTypeException.
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)this.id3_Item && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)this.id2_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Device.GetNetworkInterfacesResponse o = new Ion.Services.Web.OnVif.Device.GetNetworkInterfacesResponse();
            // a_0 is a growable buffer and ca_0 counts the slots in use. They stay null and 0
            // until the first NetworkInterfaces child appears.
            Ion.Services.Web.OnVif.Common.NetworkInterface[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            // The response element takes no attributes of its own. Namespace declarations are
            // passed over, and any other attribute is reported through UnknownNode rather than
            // failing the parse.
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name)) { UnknownNode((object)o); }
            }
            // MoveToElement returns the reader from the last attribute to the element node.
            // IsEmptyElement and ReadStartElement below only give correct answers there.
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                // A self-closing response has no children. ShrinkArray with a null buffer and
                // nullable set to true yields null, so NetworkInterfaces ends up null rather than
                // an empty array.
                o.NetworkInterfaces = (Ion.Services.Web.OnVif.Common.NetworkInterface[])ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.NetworkInterface), true);
                return o;
            }
            // ReadStartElement consumes the start tag. MoveToContent then skips whitespace and
            // comments, so the loop condition sees either the first child element or the closing
            // tag.
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            // Loops until the matching end tag, or until input runs out. Every branch must advance
            // the reader past the node it handles, otherwise the same node would be seen again.
            // CheckReaderCount at the bottom lets the base class detect a loop in which the reader
            // stops advancing.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // NetworkInterfaces is matched in the device namespace, unlike the
                    // schema-namespace elements below it. Any other element, and stray text, goes
                    // to UnknownNode, which reports it and skips past it.
                    if (((object)Reader.LocalName == (object)this.id4_NetworkInterfaces) && ((object)Reader.NamespaceURI == (object)this.id2_Item))
                    {
                        // EnsureArrayIndex allocates the buffer on first use and returns a larger
                        // copy once ca_0 reaches its length. The new NetworkInterface is stored at
                        // slot ca_0 and the count then rises. With three children, ca_0 ends at 3.
                        a_0 = (Ion.Services.Web.OnVif.Common.NetworkInterface[])EnsureArrayIndex(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.NetworkInterface)); a_0[ca_0++] = Read81_NetworkInterface(false, false);
                    }
                    else { UnknownNode((object)o, @"http://www.onvif.org/ver10/device/wsdl:NetworkInterfaces"); }
                }
                else
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/device/wsdl:NetworkInterfaces");
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Trims the buffer to exactly ca_0 entries. Three children give a three-element array
            // in document order. A non-empty element with no NetworkInterfaces children still
            // gives null.
            o.NetworkInterfaces = (Ion.Services.Web.OnVif.Common.NetworkInterface[])ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.NetworkInterface), true);
            // ReadEndElement consumes the closing tag, leaving the caller's reader positioned
            // after the response element.
            ReadEndElement();
            return o;
            #pragma warning restore 0618
        }

        /// <summary>
        /// Parses one NetworkInterface: the token attribute, then at most one each of Enabled,
        /// Info, Link, IPv4, IPv6 and Extension, in any order, each handed to its own reader. Other
        /// attributes are kept as XmlAttribute nodes in AnyAttr. Unrecognised child elements are
        /// reported and skipped rather than stored.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.NetworkInterface Read81_NetworkInterface(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            #pragma warning disable 0618
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)this.id5_NetworkInterface && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)this.id6_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.NetworkInterface o = new Ion.Services.Web.OnVif.Common.NetworkInterface();
            System.Xml.XmlAttribute[] a_2 = null;
            int ca_2 = 0;
            // paramsRead records which single-valued members are already filled. A second Enabled,
            // for example, fails its !paramsRead check and falls through to UnknownNode, so the
            // first value is kept and the repeat is skipped.
            bool[] paramsRead = new bool[8];
            while (Reader.MoveToNextAttribute())
            {
                // token is taken only from an attribute whose local name is token and whose
                // namespace matches id3_Item. A token attribute in any other namespace falls into
                // the AnyAttr branch instead.
                if (!paramsRead[0] && ((object)Reader.LocalName == (object)this.id7_token) && ((object)Reader.NamespaceURI == (object)this.id3_Item))
                {
                    // The attribute value is stored as written. No trimming or format check is
                    // applied.
                    o.token = Reader.Value; paramsRead[0] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name))
                {
                    // Document.ReadNode copies the current attribute into an XmlAttribute built by
                    // the base class's helper document. ParseWsdlArrayType gives the base class a
                    // chance to process a WSDL arrayType attribute before the node is kept.
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_2 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlAttribute)); a_2[ca_2++] = attr;
                }
            }
            // Attributes are complete once the loop above ends, so this assignment already holds
            // the final AnyAttr. The later assignments on both exit paths use the same a_2 and
            // ca_2.
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            // A self-closing NetworkInterface still keeps its token and extra attributes. Every
            // child-backed member stays at its constructor value.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[1] && ((object)Reader.LocalName == (object)this.id8_Enabled) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        // XmlConvert.ToBoolean accepts true, false, 1 and 0, with surrounding
                        // whitespace allowed, and throws FormatException for other text such as
                        // True or yes. ReadElementString itself throws if Enabled contains child
                        // elements.
                        o.Enabled = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)Reader.LocalName == (object)this.id9_Info) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        // Info, Link, IPv4 and IPv6 are parsed by recursive calls. An exception
                        // from any of them, such as an unknown enum constant deep inside,
                        // propagates out and aborts the whole response.
                        o.Info = Read58_NetworkInterfaceInfo(false, false);
                        paramsRead[2] = true;
                    }
                    else if (!paramsRead[3] && ((object)Reader.LocalName == (object)this.id10_Link) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        o.Link = Read61_NetworkInterfaceLink(false, false);
                        paramsRead[3] = true;
                    }
                    else if (!paramsRead[4] && ((object)Reader.LocalName == (object)this.id11_IPv4) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        o.IPv4 = Read64_IPv4NetworkInterface(false, false);
                        paramsRead[4] = true;
                    }
                    else if (!paramsRead[5] && ((object)Reader.LocalName == (object)this.id12_IPv6) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        o.IPv6 = Read69_IPv6NetworkInterface(false, false);
                        paramsRead[5] = true;
                    }
                    else if (!paramsRead[6] && ((object)Reader.LocalName == (object)this.id13_Extension) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        // Extension is delegated to the NetworkInterfaceExtension reader. That
                        // reader keeps foreign child elements in Any, whereas this method only
                        // skips them.
                        o.Extension = Read80_NetworkInterfaceExtension(false, false);
                        paramsRead[6] = true;
                    }
                    else { UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Enabled, http://www.onvif.org/ver10/schema:Info, http://www.onvif.org/ver10/schema:Link, http://www.onvif.org/ver10/schema:IPv4, http://www.onvif.org/ver10/schema:IPv6, http://www.onvif.org/ver10/schema:Extension"); }
                }
                else
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Enabled, http://www.onvif.org/ver10/schema:Info, http://www.onvif.org/ver10/schema:Link, http://www.onvif.org/ver10/schema:IPv4, http://www.onvif.org/ver10/schema:IPv6, http://www.onvif.org/ver10/schema:Extension");
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true);
            ReadEndElement();
            return o;
            #pragma warning restore 0618
        }

        /// <summary>
        /// Parses NetworkInterfaceExtension: an optional InterfaceType, any number of Dot3 and
        /// Dot11 entries, and an optional nested Extension. Unlike the NetworkInterface reader, it
        /// keeps unrecognised child elements as XmlElement nodes in Any. Unknown attributes are
        /// still only reported and dropped.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.NetworkInterfaceExtension Read80_NetworkInterfaceExtension(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            #pragma warning disable 0618
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)this.id14_NetworkInterfaceExtension && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)this.id6_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.NetworkInterfaceExtension o = new Ion.Services.Web.OnVif.Common.NetworkInterfaceExtension();
            // There are three independent buffers with their own counts: a_0 for unrecognised
            // elements, a_1 for Dot3 and a_2 for Dot11. When Dot3 and Dot11 children are
            // interleaved, each list still keeps its own document order.
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            Ion.Services.Web.OnVif.Common.Dot3Configuration[] a_1 = null;
            int ca_1 = 0;
            Ion.Services.Web.OnVif.Common.Dot11Configuration[] a_2 = null;
            int ca_2 = 0;
            bool[] paramsRead = new bool[5];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name)) { UnknownNode((object)o); }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                // The element is self-closing, so all three buffers are still null, and Dot3,
                // Dot11 and Any all come out null.
                o.Dot3 = (Ion.Services.Web.OnVif.Common.Dot3Configuration[])ShrinkArray(a_1, ca_1, typeof(Ion.Services.Web.OnVif.Common.Dot3Configuration), true);
                o.Dot11 = (Ion.Services.Web.OnVif.Common.Dot11Configuration[])ShrinkArray(a_2, ca_2, typeof(Ion.Services.Web.OnVif.Common.Dot11Configuration), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[1] && ((object)Reader.LocalName == (object)this.id15_InterfaceType) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        // InterfaceType is parsed as a plain Int32, so text 6 gives 6. Non-numeric
                        // text throws FormatException, and a value beyond the Int32 range throws
                        // OverflowException.
                        o.InterfaceType = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (((object)Reader.LocalName == (object)this.id16_Dot3) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        a_1 = (Ion.Services.Web.OnVif.Common.Dot3Configuration[])EnsureArrayIndex(a_1, ca_1, typeof(Ion.Services.Web.OnVif.Common.Dot3Configuration)); a_1[ca_1++] = Read70_Dot3Configuration(false, false);
                    }
                    else if (((object)Reader.LocalName == (object)this.id17_Dot11) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        a_2 = (Ion.Services.Web.OnVif.Common.Dot11Configuration[])EnsureArrayIndex(a_2, ca_2, typeof(Ion.Services.Web.OnVif.Common.Dot11Configuration)); a_2[ca_2++] = Read78_Dot11Configuration(false, false);
                    }
                    else if (!paramsRead[4] && ((object)Reader.LocalName == (object)this.id13_Extension) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        // The nested Extension is read once. A second Extension element fails the
                        // paramsRead[4] guard and drops to the catch-all below.
                        o.Extension = Read79_NetworkInterfaceExtension2(false, false);
                        paramsRead[4] = true;
                    }
                    else
                    {
                        // This is the catch-all branch. Any element that matched nothing,
                        // including a repeated InterfaceType or Extension, is read whole by
                        // ReadXmlNode and stored in Any. Only non-element nodes, such as stray
                        // text, reach UnknownNode.
                        a_0 = (System.Xml.XmlElement[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement)); a_0[ca_0++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:InterfaceType, http://www.onvif.org/ver10/schema:Dot3, http://www.onvif.org/ver10/schema:Dot11, http://www.onvif.org/ver10/schema:Extension");
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // Trims each buffer to its count. Two Dot3 entries, no Dot11 entry and one foreign
            // element give arrays of length 2, null and 1.
            o.Dot3 = (Ion.Services.Web.OnVif.Common.Dot3Configuration[])ShrinkArray(a_1, ca_1, typeof(Ion.Services.Web.OnVif.Common.Dot3Configuration), true);
            o.Dot11 = (Ion.Services.Web.OnVif.Common.Dot11Configuration[])ShrinkArray(a_2, ca_2, typeof(Ion.Services.Web.OnVif.Common.Dot11Configuration), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
            #pragma warning restore 0618
        }

        /// <summary>
        /// Parses NetworkInterfaceExtension2, which has no named members. Every child element is
        /// captured in Any, whatever its name or namespace. Attributes other than namespace
        /// declarations are reported and dropped.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.NetworkInterfaceExtension2 Read79_NetworkInterfaceExtension2(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            #pragma warning disable 0618
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)this.id18_NetworkInterfaceExtension2 && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)this.id6_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.NetworkInterfaceExtension2 o = new Ion.Services.Web.OnVif.Common.NetworkInterfaceExtension2();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name)) { UnknownNode((object)o); }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    {
                        // ReadXmlNode consumes the entire child subtree, so nested markup is
                        // preserved as a DOM fragment instead of being lost.
                        a_0 = (System.Xml.XmlElement[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement)); a_0[ca_0++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else
                    UnknownNode((object)o, "");
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // With no child elements, Any is null rather than an empty array.
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
            #pragma warning restore 0618
        }

        /// <summary>
        /// Parses Dot11Configuration: SSID, Mode, Alias, Priority and Security, each at most once.
        /// Any other child element is kept in Any and every extra attribute in AnyAttr, so this
        /// type loses nothing it receives.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Dot11Configuration Read78_Dot11Configuration(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            #pragma warning disable 0618
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)this.id19_Dot11Configuration && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)this.id6_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.Dot11Configuration o = new Ion.Services.Web.OnVif.Common.Dot11Configuration();
            // a_0 gathers unmatched child elements and a_1 gathers extra attributes. Each is
            // trimmed into its property at the end.
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] a_1 = null;
            int ca_1 = 0;
            bool[] paramsRead = new bool[7];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_1 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_1, ca_1, typeof(System.Xml.XmlAttribute)); a_1[ca_1++] = attr;
                }
            }
            // At this point the element buffer is still null, so Any is null here. The final value
            // is set after the child loop, or on the empty-element path.
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)this.id20_SSID) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        // ToByteArrayHex reads the element text as hexadecimal and returns the
                        // decoded bytes. Passing false tells it the value is not nil. Two hex
                        // digits form one byte, so eight digits produce a four-byte SSID.
                        o.SSID = ToByteArrayHex(false);
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)this.id21_Mode) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        // The text goes through Read71_Dot11StationMode, so Mode here is a station
                        // mode. The same element name under Security maps to a different enum.
                        o.Mode = Read71_Dot11StationMode(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)Reader.LocalName == (object)this.id22_Alias) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        // Alias keeps its text verbatim, including surrounding spaces, unlike
                        // Priority below.
                        o.Alias = Reader.ReadElementString();
                        paramsRead[2] = true;
                    }
                    else if (!paramsRead[3] && ((object)Reader.LocalName == (object)this.id23_Priority) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        {
                            // CollapseWhitespace removes the surrounding whitespace before the
                            // value is stored. Priority remains a string, and no numeric check is
                            // made here.
                            o.Priority = CollapseWhitespace(Reader.ReadElementString());
                        }
                        paramsRead[3] = true;
                    }
                    else if (!paramsRead[4] && ((object)Reader.LocalName == (object)this.id24_Security) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        // Security is handled by Read77. That reader keeps extra attributes but
                        // skips unknown child elements instead of storing them.
                        o.Security = Read77_Dot11SecurityConfiguration(false, false);
                        paramsRead[4] = true;
                    }
                    else
                    {
                        // Unmatched elements, and repeats of any member already read, such as a
                        // second SSID, are stored whole in Any rather than overwriting the first
                        // value.
                        a_0 = (System.Xml.XmlElement[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement)); a_0[ca_0++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:SSID, http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Alias, http://www.onvif.org/ver10/schema:Priority, http://www.onvif.org/ver10/schema:Security");
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
            #pragma warning restore 0618
        }

        /// <summary>
        /// Parses Dot11SecurityConfiguration: Mode, Algorithm, PSK, Dot1X and Extension, each at
        /// most once. Extra attributes go to AnyAttr. Unrecognised or repeated child elements go to
        /// UnknownNode and are skipped.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Dot11SecurityConfiguration Read77_Dot11SecurityConfiguration(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            #pragma warning disable 0618
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)this.id25_Dot11SecurityConfiguration && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)this.id6_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.Dot11SecurityConfiguration o = new Ion.Services.Web.OnVif.Common.Dot11SecurityConfiguration();
            System.Xml.XmlAttribute[] a_2 = null;
            int ca_2 = 0;
            bool[] paramsRead = new bool[6];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_2 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlAttribute)); a_2[ca_2++] = attr;
                }
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)this.id21_Mode) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        // Mode here maps through Read72_Dot11SecurityMode. So a value that is
                        // valid as a station mode, such as Infrastructure, throws under Security.
                        o.Mode = Read72_Dot11SecurityMode(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)this.id26_Algorithm) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        // AlgorithmSpecified is raised only when the element is present, which
                        // lets consumers tell an absent Algorithm from the enum's default member.
                        // Because it is set before parsing, it is already true if Read73 then
                        // throws on the text.
                        o.AlgorithmSpecified = true;
                        o.Algorithm = Read73_Dot11Cipher(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)Reader.LocalName == (object)this.id27_PSK) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        // The PSK child is parsed by Read75_Dot11PSKSet. Its Key and Passphrase
                        // end up on the nested object, not on this one.
                        o.PSK = Read75_Dot11PSKSet(false, false);
                        paramsRead[2] = true;
                    }
                    else if (!paramsRead[3] && ((object)Reader.LocalName == (object)this.id28_Dot1X) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        {
                            // Dot1X is kept as the raw element text, with no trimming.
                            o.Dot1X = Reader.ReadElementString();
                        }
                        paramsRead[3] = true;
                    }
                    else if (!paramsRead[4] && ((object)Reader.LocalName == (object)this.id13_Extension) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        // Read76_Item builds the security extension, which keeps all of its
                        // content as raw XML.
                        o.Extension = Read76_Item(false, false);
                        paramsRead[4] = true;
                    }
                    else { UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Algorithm, http://www.onvif.org/ver10/schema:PSK, http://www.onvif.org/ver10/schema:Dot1X, http://www.onvif.org/ver10/schema:Extension"); }
                }
                else
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Algorithm, http://www.onvif.org/ver10/schema:PSK, http://www.onvif.org/ver10/schema:Dot1X, http://www.onvif.org/ver10/schema:Extension");
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true);
            ReadEndElement();
            return o;
            #pragma warning restore 0618
        }

        /// <summary>
        /// Parses Dot11SecurityConfigurationExtension, an open container with no named members.
        /// Every child element goes to Any and every attribute other than a namespace declaration
        /// goes to AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Dot11SecurityConfigurationExtension Read76_Item(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            #pragma warning disable 0618
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)this.id29_Item && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)this.id6_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.Dot11SecurityConfigurationExtension o = new Ion.Services.Web.OnVif.Common.Dot11SecurityConfigurationExtension();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] a_1 = null;
            int ca_1 = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_1 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_1, ca_1, typeof(System.Xml.XmlAttribute)); a_1[ca_1++] = attr;
                }
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            // The attributes are final here. For a self-closing element the same values are
            // assigned again just before returning.
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    {
                        // Every child element is stored whatever its name, so this loop never
                        // calls UnknownNode for elements. Only text or other non-element nodes
                        // reach that branch.
                        a_0 = (System.Xml.XmlElement[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement)); a_0[ca_0++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else
                    UnknownNode((object)o, "");
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
            #pragma warning restore 0618
        }

        /// <summary>
        /// Parses Dot11PSKSet with an optional Key (hex bytes), Passphrase (text) and Extension.
        /// Extra attributes are kept in AnyAttr. Unknown or repeated child elements are skipped
        /// through UnknownNode.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Dot11PSKSet Read75_Dot11PSKSet(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            #pragma warning disable 0618
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)this.id30_Dot11PSKSet && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)this.id6_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.Dot11PSKSet o = new Ion.Services.Web.OnVif.Common.Dot11PSKSet();
            System.Xml.XmlAttribute[] a_2 = null;
            int ca_2 = 0;
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_2 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlAttribute)); a_2[ca_2++] = attr;
                }
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)this.id31_Key) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        // Key uses the same hex decoding as SSID, so 64 hex digits give a 32-byte
                        // array. A self-closing Key is read by ToByteArrayHex as empty content.
                        o.Key = ToByteArrayHex(false);
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)this.id32_Passphrase) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        {
                            // Passphrase is stored exactly as written, spaces included, because no
                            // whitespace handling is applied.
                            o.Passphrase = Reader.ReadElementString();
                        }
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)Reader.LocalName == (object)this.id13_Extension) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        // The extension is parsed by Read74, which stores all its child elements
                        // as raw XML.
                        o.Extension = Read74_Dot11PSKSetExtension(false, false);
                        paramsRead[2] = true;
                    }
                    else { UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Key, http://www.onvif.org/ver10/schema:Passphrase, http://www.onvif.org/ver10/schema:Extension"); }
                }
                else
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Key, http://www.onvif.org/ver10/schema:Passphrase, http://www.onvif.org/ver10/schema:Extension");
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true);
            ReadEndElement();
            return o;
            #pragma warning restore 0618
        }

        /// <summary>
        /// Parses Dot11PSKSetExtension in the same way as Read79. All child elements go into Any,
        /// and attributes other than namespace declarations are reported and dropped.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Dot11PSKSetExtension Read74_Dot11PSKSetExtension(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            #pragma warning disable 0618
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)this.id33_Dot11PSKSetExtension && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)this.id6_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.Dot11PSKSetExtension o = new Ion.Services.Web.OnVif.Common.Dot11PSKSetExtension();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name)) { UnknownNode((object)o); }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    {
                        // Each child is appended in document order. Two children give an Any array
                        // of length 2 after trimming.
                        a_0 = (System.Xml.XmlElement[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement)); a_0[ca_0++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else
                    UnknownNode((object)o, "");
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
            #pragma warning restore 0618
        }

        /// <summary>
        /// Maps Algorithm text to Dot11Cipher by exact, case-sensitive comparison.
        /// ReadElementString does not trim, so " CCMP" or "ccmp" throws
        /// CreateUnknownConstantException, just like a name that is not listed.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Dot11Cipher Read73_Dot11Cipher(string s)
        {
            switch (s)
            {
                case @"CCMP": return Ion.Services.Web.OnVif.Common.Dot11Cipher.CCMP;
                case @"TKIP": return Ion.Services.Web.OnVif.Common.Dot11Cipher.TKIP;
                case @"Any": return Ion.Services.Web.OnVif.Common.Dot11Cipher.Any;
                case @"Extended": return Ion.Services.Web.OnVif.Common.Dot11Cipher.Extended;
                default: throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.Dot11Cipher));
            }
        }

        /// <summary>
        /// Maps security-mode text: None, WEP, PSK, Dot1X and Extended each map to the member of
        /// the same name. Any other text, including a different letter case, throws.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Dot11SecurityMode Read72_Dot11SecurityMode(string s)
        {
            switch (s)
            {
                case @"None": return Ion.Services.Web.OnVif.Common.Dot11SecurityMode.None;
                case @"WEP": return Ion.Services.Web.OnVif.Common.Dot11SecurityMode.WEP;
                case @"PSK": return Ion.Services.Web.OnVif.Common.Dot11SecurityMode.PSK;
                case @"Dot1X": return Ion.Services.Web.OnVif.Common.Dot11SecurityMode.Dot1X;
                case @"Extended": return Ion.Services.Web.OnVif.Common.Dot11SecurityMode.Extended;
                default: throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.Dot11SecurityMode));
            }
        }

        /// <summary>
        /// Maps station-mode text. The hyphenated "Ad-hoc" maps to the member Adhoc, so the XML
        /// text "Adhoc" without the hyphen is rejected.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Dot11StationMode Read71_Dot11StationMode(string s)
        {
            switch (s)
            {
                case @"Ad-hoc": return Ion.Services.Web.OnVif.Common.Dot11StationMode.Adhoc;
                case @"Infrastructure": return Ion.Services.Web.OnVif.Common.Dot11StationMode.Infrastructure;
                case @"Extended": return Ion.Services.Web.OnVif.Common.Dot11StationMode.Extended;
                default: throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.Dot11StationMode));
            }
        }

        /// <summary>
        /// Parses Dot3Configuration, which has no named members. All child elements are kept in Any
        /// and all attributes other than namespace declarations in AnyAttr. A self-closing Dot3
        /// therefore yields an object with both arrays null.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Dot3Configuration Read70_Dot3Configuration(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            #pragma warning disable 0618
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)this.id34_Dot3Configuration && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)this.id6_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.Dot3Configuration o = new Ion.Services.Web.OnVif.Common.Dot3Configuration();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] a_1 = null;
            int ca_1 = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_1 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_1, ca_1, typeof(System.Xml.XmlAttribute)); a_1[ca_1++] = attr;
                }
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    {
                        // No element name is tested here, so even a known ONVIF element inside
                        // Dot3 is kept as raw XML.
                        a_0 = (System.Xml.XmlElement[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement)); a_0[ca_0++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else
                    UnknownNode((object)o, "");
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
            #pragma warning restore 0618
        }

        /// <summary>
        /// Parses IPv6NetworkInterface: Enabled and Config, each at most once. Repeats, other
        /// elements and attributes are reported and skipped. There are no collection buffers, so an
        /// empty element returns the object as constructed.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.IPv6NetworkInterface Read69_IPv6NetworkInterface(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            #pragma warning disable 0618
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)this.id35_IPv6NetworkInterface && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)this.id6_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.IPv6NetworkInterface o = new Ion.Services.Web.OnVif.Common.IPv6NetworkInterface();
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name)) { UnknownNode((object)o); }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)this.id8_Enabled) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        o.Enabled = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)this.id36_Config) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        // Config is parsed by the IPv6Configuration reader, which holds the
                        // address lists.
                        o.Config = Read68_IPv6Configuration(false, false);
                        paramsRead[1] = true;
                    }
                    else { UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Enabled, http://www.onvif.org/ver10/schema:Config"); }
                }
                else
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Enabled, http://www.onvif.org/ver10/schema:Config");
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            ReadEndElement();
            return o;
            #pragma warning restore 0618
        }

        /// <summary>
        /// Parses IPv6Configuration: an optional AcceptRouterAdvert, DHCP mode and Extension, plus
        /// four repeating address lists (Manual, LinkLocal, FromDHCP and FromRA). All four lists
        /// use the same PrefixedIPv6Address reader but fill separate buffers.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.IPv6Configuration Read68_IPv6Configuration(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            #pragma warning disable 0618
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)this.id37_IPv6Configuration && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)this.id6_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.IPv6Configuration o = new Ion.Services.Web.OnVif.Common.IPv6Configuration();
            // a_0 to a_3 correspond, in order, to Manual, LinkLocal, FromDHCP and FromRA. a_5
            // holds extra attributes, and no a_4 is needed.
            Ion.Services.Web.OnVif.Common.PrefixedIPv6Address[] a_0 = null;
            int ca_0 = 0;
            Ion.Services.Web.OnVif.Common.PrefixedIPv6Address[] a_1 = null;
            int ca_1 = 0;
            Ion.Services.Web.OnVif.Common.PrefixedIPv6Address[] a_2 = null;
            int ca_2 = 0;
            Ion.Services.Web.OnVif.Common.PrefixedIPv6Address[] a_3 = null;
            int ca_3 = 0;
            System.Xml.XmlAttribute[] a_5 = null;
            int ca_5 = 0;
            bool[] paramsRead = new bool[8];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_5 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_5, ca_5, typeof(System.Xml.XmlAttribute)); a_5[ca_5++] = attr;
                }
            }
            // These are assigned before the empty-element check, so a self-closing element also
            // ends with the four lists null and AnyAttr holding any extra attributes.
            o.Manual = (Ion.Services.Web.OnVif.Common.PrefixedIPv6Address[])ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.PrefixedIPv6Address), true);
            o.LinkLocal = (Ion.Services.Web.OnVif.Common.PrefixedIPv6Address[])ShrinkArray(a_1, ca_1, typeof(Ion.Services.Web.OnVif.Common.PrefixedIPv6Address), true);
            o.FromDHCP = (Ion.Services.Web.OnVif.Common.PrefixedIPv6Address[])ShrinkArray(a_2, ca_2, typeof(Ion.Services.Web.OnVif.Common.PrefixedIPv6Address), true);
            o.FromRA = (Ion.Services.Web.OnVif.Common.PrefixedIPv6Address[])ShrinkArray(a_3, ca_3, typeof(Ion.Services.Web.OnVif.Common.PrefixedIPv6Address), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_5, ca_5, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.Manual = (Ion.Services.Web.OnVif.Common.PrefixedIPv6Address[])ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.PrefixedIPv6Address), true);
                o.LinkLocal = (Ion.Services.Web.OnVif.Common.PrefixedIPv6Address[])ShrinkArray(a_1, ca_1, typeof(Ion.Services.Web.OnVif.Common.PrefixedIPv6Address), true);
                o.FromDHCP = (Ion.Services.Web.OnVif.Common.PrefixedIPv6Address[])ShrinkArray(a_2, ca_2, typeof(Ion.Services.Web.OnVif.Common.PrefixedIPv6Address), true);
                o.FromRA = (Ion.Services.Web.OnVif.Common.PrefixedIPv6Address[])ShrinkArray(a_3, ca_3, typeof(Ion.Services.Web.OnVif.Common.PrefixedIPv6Address), true);
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_5, ca_5, typeof(System.Xml.XmlAttribute), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)this.id38_AcceptRouterAdvert) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        // AcceptRouterAdvertSpecified marks that the flag came from the XML, so an
                        // absent element can be told apart from an explicit false.
                        o.AcceptRouterAdvertSpecified = true;
                        o.AcceptRouterAdvert = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)this.id39_DHCP) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        {
                            // The DHCP text must be exactly Auto, Stateful, Stateless or Off.
                            // Anything else throws through Read65.
                            o.DHCP = Read65_IPv6DHCPConfiguration(Reader.ReadElementString());
                        }
                        paramsRead[1] = true;
                    }
                    else if (((object)Reader.LocalName == (object)this.id40_Manual) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        // Manual may appear any number of times and needs no paramsRead guard. For
                        // example, two Manual elements and one LinkLocal give ca_0 = 2 and ca_1 =
                        // 1, which are trimmed into arrays of 2 and 1 after the loop.
                        a_0 = (Ion.Services.Web.OnVif.Common.PrefixedIPv6Address[])EnsureArrayIndex(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.PrefixedIPv6Address)); a_0[ca_0++] = Read66_PrefixedIPv6Address(false, false);
                    }
                    else if (((object)Reader.LocalName == (object)this.id41_LinkLocal) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        a_1 = (Ion.Services.Web.OnVif.Common.PrefixedIPv6Address[])EnsureArrayIndex(a_1, ca_1, typeof(Ion.Services.Web.OnVif.Common.PrefixedIPv6Address)); a_1[ca_1++] = Read66_PrefixedIPv6Address(false, false);
                    }
                    else if (((object)Reader.LocalName == (object)this.id42_FromDHCP) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        a_2 = (Ion.Services.Web.OnVif.Common.PrefixedIPv6Address[])EnsureArrayIndex(a_2, ca_2, typeof(Ion.Services.Web.OnVif.Common.PrefixedIPv6Address)); a_2[ca_2++] = Read66_PrefixedIPv6Address(false, false);
                    }
                    else if (((object)Reader.LocalName == (object)this.id43_FromRA) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        a_3 = (Ion.Services.Web.OnVif.Common.PrefixedIPv6Address[])EnsureArrayIndex(a_3, ca_3, typeof(Ion.Services.Web.OnVif.Common.PrefixedIPv6Address)); a_3[ca_3++] = Read66_PrefixedIPv6Address(false, false);
                    }
                    else if (!paramsRead[6] && ((object)Reader.LocalName == (object)this.id13_Extension) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        // A second Extension fails the paramsRead[6] guard and is reported through
                        // UnknownNode, since this reader has no Any buffer.
                        o.Extension = Read67_IPv6ConfigurationExtension(false, false);
                        paramsRead[6] = true;
                    }
                    else { UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:AcceptRouterAdvert, http://www.onvif.org/ver10/schema:DHCP, http://www.onvif.org/ver10/schema:Manual, http://www.onvif.org/ver10/schema:LinkLocal, http://www.onvif.org/ver10/schema:FromDHCP, http://www.onvif.org/ver10/schema:FromRA, http://www.onvif.org/ver10/schema:Extension"); }
                }
                else
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:AcceptRouterAdvert, http://www.onvif.org/ver10/schema:DHCP, http://www.onvif.org/ver10/schema:Manual, http://www.onvif.org/ver10/schema:LinkLocal, http://www.onvif.org/ver10/schema:FromDHCP, http://www.onvif.org/ver10/schema:FromRA, http://www.onvif.org/ver10/schema:Extension");
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // All four lists are trimmed here. A list whose element never appeared stays null
            // rather than empty.
            o.Manual = (Ion.Services.Web.OnVif.Common.PrefixedIPv6Address[])ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.PrefixedIPv6Address), true);
            o.LinkLocal = (Ion.Services.Web.OnVif.Common.PrefixedIPv6Address[])ShrinkArray(a_1, ca_1, typeof(Ion.Services.Web.OnVif.Common.PrefixedIPv6Address), true);
            o.FromDHCP = (Ion.Services.Web.OnVif.Common.PrefixedIPv6Address[])ShrinkArray(a_2, ca_2, typeof(Ion.Services.Web.OnVif.Common.PrefixedIPv6Address), true);
            o.FromRA = (Ion.Services.Web.OnVif.Common.PrefixedIPv6Address[])ShrinkArray(a_3, ca_3, typeof(Ion.Services.Web.OnVif.Common.PrefixedIPv6Address), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_5, ca_5, typeof(System.Xml.XmlAttribute), true);
            ReadEndElement();
            return o;
            #pragma warning restore 0618
        }

        /// <summary>
        /// Parses IPv6ConfigurationExtension. Child elements are collected in Any, and attributes
        /// other than namespace declarations are reported and dropped.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.IPv6ConfigurationExtension Read67_IPv6ConfigurationExtension(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            #pragma warning disable 0618
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)this.id44_IPv6ConfigurationExtension && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)this.id6_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.IPv6ConfigurationExtension o = new Ion.Services.Web.OnVif.Common.IPv6ConfigurationExtension();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name)) { UnknownNode((object)o); }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    {
                        // Each child, whatever its name, is captured as an XmlElement with its
                        // subtree intact.
                        a_0 = (System.Xml.XmlElement[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement)); a_0[ca_0++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else
                    UnknownNode((object)o, "");
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
            #pragma warning restore 0618
        }

        /// <summary>
        /// Parses one PrefixedIPv6Address: Address as trimmed text and PrefixLength as an Int32.
        /// All four IPv6 lists share this reader, so the list a result lands in depends only on the
        /// element name its caller matched.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.PrefixedIPv6Address Read66_PrefixedIPv6Address(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            #pragma warning disable 0618
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)this.id45_PrefixedIPv6Address && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)this.id6_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.PrefixedIPv6Address o = new Ion.Services.Web.OnVif.Common.PrefixedIPv6Address();
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name)) { UnknownNode((object)o); }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)this.id46_Address) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        {
                            // Address is trimmed but otherwise kept as text. It is not parsed or
                            // checked as an IPv6 address here.
                            o.Address = CollapseWhitespace(Reader.ReadElementString());
                        }
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)this.id47_PrefixLength) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        // Any value that XmlConvert.ToInt32 accepts is stored, including a
                        // negative number such as -1. Non-numeric text throws FormatException.
                        o.PrefixLength = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else { UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Address, http://www.onvif.org/ver10/schema:PrefixLength"); }
                }
                else
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Address, http://www.onvif.org/ver10/schema:PrefixLength");
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            ReadEndElement();
            return o;
            #pragma warning restore 0618
        }

        /// <summary>
        /// Maps IPv6 DHCP text to IPv6DHCPConfiguration by exact, case-sensitive match. Any other
        /// value throws CreateUnknownConstantException.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.IPv6DHCPConfiguration Read65_IPv6DHCPConfiguration(string s)
        {
            switch (s)
            {
                case @"Auto": return Ion.Services.Web.OnVif.Common.IPv6DHCPConfiguration.Auto;
                case @"Stateful": return Ion.Services.Web.OnVif.Common.IPv6DHCPConfiguration.Stateful;
                case @"Stateless": return Ion.Services.Web.OnVif.Common.IPv6DHCPConfiguration.Stateless;
                case @"Off": return Ion.Services.Web.OnVif.Common.IPv6DHCPConfiguration.Off;
                default: throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.IPv6DHCPConfiguration));
            }
        }

        /// <summary>
        /// Parses IPv4NetworkInterface: Enabled and Config, each at most once. It mirrors the IPv6
        /// interface reader but sends Config to the IPv4 configuration reader.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.IPv4NetworkInterface Read64_IPv4NetworkInterface(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            #pragma warning disable 0618
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)this.id48_IPv4NetworkInterface && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)this.id6_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.IPv4NetworkInterface o = new Ion.Services.Web.OnVif.Common.IPv4NetworkInterface();
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name)) { UnknownNode((object)o); }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)this.id8_Enabled) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        o.Enabled = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)this.id36_Config) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        // Config is handled by Read63_IPv4Configuration.
                        o.Config = Read63_IPv4Configuration(false, false);
                        paramsRead[1] = true;
                    }
                    else { UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Enabled, http://www.onvif.org/ver10/schema:Config"); }
                }
                else
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Enabled, http://www.onvif.org/ver10/schema:Config");
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            ReadEndElement();
            return o;
            #pragma warning restore 0618
        }

        /// <summary>
        /// Parses IPv4Configuration: any number of Manual addresses and at most one each of
        /// LinkLocal, FromDHCP and DHCP. Unmatched or repeated elements are kept in Any, and extra
        /// attributes in AnyAttr. LinkLocal and FromDHCP are single objects here, whereas the IPv6
        /// reader collects them as lists.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.IPv4Configuration Read63_IPv4Configuration(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            #pragma warning disable 0618
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)this.id49_IPv4Configuration && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)this.id6_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.IPv4Configuration o = new Ion.Services.Web.OnVif.Common.IPv4Configuration();
            Ion.Services.Web.OnVif.Common.PrefixedIPv4Address[] a_0 = null;
            int ca_0 = 0;
            // Buffers are a_0 for Manual, a_3 for unmatched elements and a_4 for attributes.
            // LinkLocal and FromDHCP need no buffer because each is a single object.
            System.Xml.XmlElement[] a_3 = null;
            int ca_3 = 0;
            System.Xml.XmlAttribute[] a_4 = null;
            int ca_4 = 0;
            bool[] paramsRead = new bool[6];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_4 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_4, ca_4, typeof(System.Xml.XmlAttribute)); a_4[ca_4++] = attr;
                }
            }
            o.Manual = (Ion.Services.Web.OnVif.Common.PrefixedIPv4Address[])ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.PrefixedIPv4Address), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.Manual = (Ion.Services.Web.OnVif.Common.PrefixedIPv4Address[])ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.PrefixedIPv4Address), true);
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (((object)Reader.LocalName == (object)this.id40_Manual) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        // Manual entries accumulate without a guard. Three Manual elements leave
                        // ca_0 at 3 and produce a three-element array after the loop.
                        a_0 = (Ion.Services.Web.OnVif.Common.PrefixedIPv4Address[])EnsureArrayIndex(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.PrefixedIPv4Address)); a_0[ca_0++] = Read62_PrefixedIPv4Address(false, false);
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)this.id41_LinkLocal) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        // LinkLocal and FromDHCP share Read62 with Manual. A second LinkLocal
                        // fails the paramsRead guard and is stored in Any as raw XML instead of
                        // replacing the first.
                        o.LinkLocal = Read62_PrefixedIPv4Address(false, false);
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)Reader.LocalName == (object)this.id42_FromDHCP) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        o.FromDHCP = Read62_PrefixedIPv4Address(false, false);
                        paramsRead[2] = true;
                    }
                    else if (!paramsRead[3] && ((object)Reader.LocalName == (object)this.id39_DHCP) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        {
                            // DHCP is a boolean here, parsed with XmlConvert.ToBoolean, unlike the
                            // enum-valued DHCP of the IPv6 configuration.
                            o.DHCP = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        }
                        paramsRead[3] = true;
                    }
                    else
                    {
                        // The catch-all keeps unknown elements and repeats intact, in document
                        // order.
                        a_3 = (System.Xml.XmlElement[])EnsureArrayIndex(a_3, ca_3, typeof(System.Xml.XmlElement)); a_3[ca_3++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Manual, http://www.onvif.org/ver10/schema:LinkLocal, http://www.onvif.org/ver10/schema:FromDHCP, http://www.onvif.org/ver10/schema:DHCP");
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            o.Manual = (Ion.Services.Web.OnVif.Common.PrefixedIPv4Address[])ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.PrefixedIPv4Address), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
            #pragma warning restore 0618
        }

        /// <summary>
        /// Parses one PrefixedIPv4Address, shaped like the IPv6 variant: trimmed Address text and
        /// an Int32 PrefixLength. Repeats, other elements and attributes are reported and skipped.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.PrefixedIPv4Address Read62_PrefixedIPv4Address(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            #pragma warning disable 0618
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)this.id50_PrefixedIPv4Address && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)this.id6_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.PrefixedIPv4Address o = new Ion.Services.Web.OnVif.Common.PrefixedIPv4Address();
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name)) { UnknownNode((object)o); }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)this.id46_Address) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        {
                            // The address text is trimmed only. No IPv4 format check is made here.
                            o.Address = CollapseWhitespace(Reader.ReadElementString());
                        }
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)this.id47_PrefixLength) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        // PrefixLength text such as 24 becomes the integer 24. No range check is
                        // applied beyond what Int32 parsing enforces.
                        o.PrefixLength = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else { UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Address, http://www.onvif.org/ver10/schema:PrefixLength"); }
                }
                else
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Address, http://www.onvif.org/ver10/schema:PrefixLength");
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            ReadEndElement();
            return o;
            #pragma warning restore 0618
        }

        /// <summary>
        /// Parses NetworkInterfaceLink: AdminSettings and OperSettings, both built by Read60_Item,
        /// plus an Int32 InterfaceType. The two settings share one reader but land in separate
        /// properties according to element name.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.NetworkInterfaceLink Read61_NetworkInterfaceLink(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            #pragma warning disable 0618
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)this.id51_NetworkInterfaceLink && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)this.id6_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.NetworkInterfaceLink o = new Ion.Services.Web.OnVif.Common.NetworkInterfaceLink();
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name)) { UnknownNode((object)o); }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)this.id52_AdminSettings) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        // AdminSettings and OperSettings are parsed identically. Only the element
                        // name decides which property receives the result.
                        o.AdminSettings = Read60_Item(false, false);
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)this.id53_OperSettings) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        o.OperSettings = Read60_Item(false, false);
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)Reader.LocalName == (object)this.id15_InterfaceType) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        // This InterfaceType is parsed like the one in NetworkInterfaceExtension:
                        // plain Int32 text, with FormatException or OverflowException on bad
                        // input.
                        o.InterfaceType = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else { UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:AdminSettings, http://www.onvif.org/ver10/schema:OperSettings, http://www.onvif.org/ver10/schema:InterfaceType"); }
                }
                else
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:AdminSettings, http://www.onvif.org/ver10/schema:OperSettings, http://www.onvif.org/ver10/schema:InterfaceType");
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            ReadEndElement();
            return o;
            #pragma warning restore 0618
        }

        /// <summary>
        /// Parses NetworkInterfaceConnectionSetting: AutoNegotiation (boolean), Speed (Int32) and
        /// Duplex (enum via Read59), each at most once. Repeats and unknown elements are skipped
        /// via UnknownNode.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.NetworkInterfaceConnectionSetting Read60_Item(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            #pragma warning disable 0618
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)this.id54_Item && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)this.id6_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.NetworkInterfaceConnectionSetting o = new Ion.Services.Web.OnVif.Common.NetworkInterfaceConnectionSetting();
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name)) { UnknownNode((object)o); }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)this.id55_AutoNegotiation) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        o.AutoNegotiation = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)this.id56_Speed) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        // Speed is stored as the integer from the text, so 100 stays 100. No unit
                        // conversion or range check happens here.
                        o.Speed = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)Reader.LocalName == (object)this.id57_Duplex) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        // The Duplex text must be exactly Full or Half. Other text throws through
                        // Read59.
                        o.Duplex = Read59_Duplex(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else { UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:AutoNegotiation, http://www.onvif.org/ver10/schema:Speed, http://www.onvif.org/ver10/schema:Duplex"); }
                }
                else
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:AutoNegotiation, http://www.onvif.org/ver10/schema:Speed, http://www.onvif.org/ver10/schema:Duplex");
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            ReadEndElement();
            return o;
            #pragma warning restore 0618
        }

        /// <summary>
        /// Exact, case-sensitive mapping: "full" or "FULL" throws CreateUnknownConstantException.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Duplex Read59_Duplex(string s)
        {
            switch (s)
            {
                case @"Full": return Ion.Services.Web.OnVif.Common.Duplex.Full;
                case @"Half": return Ion.Services.Web.OnVif.Common.Duplex.Half;
                default: throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.Duplex));
            }
        }

        /// <summary>
        /// Parses NetworkInterfaceInfo: Name as verbatim text, HwAddress as trimmed text and an
        /// optional MTU as an Int32. Repeats and unknown elements are reported and skipped.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.NetworkInterfaceInfo Read58_NetworkInterfaceInfo(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            #pragma warning disable 0618
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)this.id58_NetworkInterfaceInfo && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)this.id6_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.NetworkInterfaceInfo o = new Ion.Services.Web.OnVif.Common.NetworkInterfaceInfo();
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name)) { UnknownNode((object)o); }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)this.id59_Name) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        // Name keeps surrounding whitespace, unlike HwAddress below.
                        o.Name = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)this.id60_HwAddress) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        {
                            // HwAddress is trimmed but its format is not checked.
                            o.HwAddress = CollapseWhitespace(Reader.ReadElementString());
                        }
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)Reader.LocalName == (object)this.id61_MTU) && ((object)Reader.NamespaceURI == (object)this.id6_Item))
                    {
                        // MTUSpecified marks that MTU came from the XML, which distinguishes an
                        // absent MTU from one sent as 0.
                        o.MTUSpecified = true;
                        o.MTU = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else { UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:HwAddress, http://www.onvif.org/ver10/schema:MTU"); }
                }
                else
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:HwAddress, http://www.onvif.org/ver10/schema:MTU");
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            ReadEndElement();
            return o;
            #pragma warning restore 0618
        }

        /// <summary>
        /// Required override of the base class. This reader registers no callbacks, because every
        /// type is handled by the direct ReadNN calls above.
        /// </summary>
        protected override void InitCallbacks()
        {
        }

        /// <summary>
        /// Fills every id field by adding its string to Reader.NameTable, which returns the one
        /// shared instance for that string. The base class runs this before reading begins. Without
        /// it, the reference comparisons in the ReadNN methods would never match. The order of the
        /// Add calls has no effect.
        /// </summary>
        protected override void InitIDs()
        {
            this.id10_Link = Reader.NameTable.Add(@"Link");
            this.id56_Speed = Reader.NameTable.Add(@"Speed");
            this.id8_Enabled = Reader.NameTable.Add(@"Enabled");
            this.id60_HwAddress = Reader.NameTable.Add(@"HwAddress");
            this.id53_OperSettings = Reader.NameTable.Add(@"OperSettings");
            this.id1_GetNetworkInterfacesResponse = Reader.NameTable.Add(@"GetNetworkInterfacesResponse");
            this.id7_token = Reader.NameTable.Add(@"token");
            this.id41_LinkLocal = Reader.NameTable.Add(@"LinkLocal");
            this.id37_IPv6Configuration = Reader.NameTable.Add(@"IPv6Configuration");
            this.id31_Key = Reader.NameTable.Add(@"Key");
            this.id16_Dot3 = Reader.NameTable.Add(@"Dot3");
            this.id50_PrefixedIPv4Address = Reader.NameTable.Add(@"PrefixedIPv4Address");
            this.id26_Algorithm = Reader.NameTable.Add(@"Algorithm");
            this.id4_NetworkInterfaces = Reader.NameTable.Add(@"NetworkInterfaces");
            this.id30_Dot11PSKSet = Reader.NameTable.Add(@"Dot11PSKSet");
            this.id47_PrefixLength = Reader.NameTable.Add(@"PrefixLength");
            this.id13_Extension = Reader.NameTable.Add(@"Extension");
            this.id52_AdminSettings = Reader.NameTable.Add(@"AdminSettings");
            this.id49_IPv4Configuration = Reader.NameTable.Add(@"IPv4Configuration");
            this.id57_Duplex = Reader.NameTable.Add(@"Duplex");
            this.id21_Mode = Reader.NameTable.Add(@"Mode");
            this.id17_Dot11 = Reader.NameTable.Add(@"Dot11");
            this.id9_Info = Reader.NameTable.Add(@"Info");
            this.id36_Config = Reader.NameTable.Add(@"Config");
            this.id32_Passphrase = Reader.NameTable.Add(@"Passphrase");
            this.id40_Manual = Reader.NameTable.Add(@"Manual");
            this.id3_Item = Reader.NameTable.Add(@"");
            this.id54_Item = Reader.NameTable.Add(@"NetworkInterfaceConnectionSetting");
            this.id12_IPv6 = Reader.NameTable.Add(@"IPv6");
            this.id45_PrefixedIPv6Address = Reader.NameTable.Add(@"PrefixedIPv6Address");
            this.id28_Dot1X = Reader.NameTable.Add(@"Dot1X");
            this.id59_Name = Reader.NameTable.Add(@"Name");
            this.id34_Dot3Configuration = Reader.NameTable.Add(@"Dot3Configuration");
            this.id11_IPv4 = Reader.NameTable.Add(@"IPv4");
            this.id55_AutoNegotiation = Reader.NameTable.Add(@"AutoNegotiation");
            this.id29_Item = Reader.NameTable.Add(@"Dot11SecurityConfigurationExtension");
            this.id24_Security = Reader.NameTable.Add(@"Security");
            this.id19_Dot11Configuration = Reader.NameTable.Add(@"Dot11Configuration");
            this.id48_IPv4NetworkInterface = Reader.NameTable.Add(@"IPv4NetworkInterface");
            this.id39_DHCP = Reader.NameTable.Add(@"DHCP");
            this.id5_NetworkInterface = Reader.NameTable.Add(@"NetworkInterface");
            this.id44_IPv6ConfigurationExtension = Reader.NameTable.Add(@"IPv6ConfigurationExtension");
            this.id33_Dot11PSKSetExtension = Reader.NameTable.Add(@"Dot11PSKSetExtension");
            this.id43_FromRA = Reader.NameTable.Add(@"FromRA");
            this.id15_InterfaceType = Reader.NameTable.Add(@"InterfaceType");
            this.id25_Dot11SecurityConfiguration = Reader.NameTable.Add(@"Dot11SecurityConfiguration");
            this.id58_NetworkInterfaceInfo = Reader.NameTable.Add(@"NetworkInterfaceInfo");
            this.id27_PSK = Reader.NameTable.Add(@"PSK");
            // The namespace strings are registered like local names, because XmlReader takes
            // NamespaceURI values from the same name table. That is what lets namespaces be
            // compared by reference too.
            this.id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/device/wsdl");
            this.id6_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            this.id18_NetworkInterfaceExtension2 = Reader.NameTable.Add(@"NetworkInterfaceExtension2");
            this.id51_NetworkInterfaceLink = Reader.NameTable.Add(@"NetworkInterfaceLink");
            this.id42_FromDHCP = Reader.NameTable.Add(@"FromDHCP");
            this.id14_NetworkInterfaceExtension = Reader.NameTable.Add(@"NetworkInterfaceExtension");
            this.id20_SSID = Reader.NameTable.Add(@"SSID");
            this.id46_Address = Reader.NameTable.Add(@"Address");
            this.id22_Alias = Reader.NameTable.Add(@"Alias");
            this.id35_IPv6NetworkInterface = Reader.NameTable.Add(@"IPv6NetworkInterface");
            this.id61_MTU = Reader.NameTable.Add(@"MTU");
            this.id23_Priority = Reader.NameTable.Add(@"Priority");
            this.id38_AcceptRouterAdvert = Reader.NameTable.Add(@"AcceptRouterAdvert");
        }
    }
}
