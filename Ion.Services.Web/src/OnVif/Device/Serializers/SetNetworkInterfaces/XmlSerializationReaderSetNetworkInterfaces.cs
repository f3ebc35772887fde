/*
 * Turns a SetNetworkInterfaces request document into an object graph by walking an XmlReader
 * forward once, with one private reader method per schema type. Read23_SetNetworkInterfaces is the
 * entry point. It calls Read22, which passes the NetworkInterface child to Read21_Item, and
 * control then descends into the link, IPv4, IPv6 and extension readers, each of which returns a
 * filled object to its parent. The element readers share the base class Reader and the interned
 * names that InitIDs stores in the idN fields, so names are compared by reference and InitIDs must
 * run before any read. Unrecognized nodes either go to UnknownNode or, in types with Any slots,
 * are kept as raw XmlElement or XmlAttribute objects.
 */
namespace Ion.Services.Web.OnVif.Device.Serializers.SetNetworkInterfaces {
    using System.Xml.Serialization;
    using System.Xml;
    
    
    /// <summary>
    /// Every element reader expects Reader to sit on its element's start tag and returns with
    /// Reader just past that element's end tag, so a parent can continue its loop with the next
    /// sibling.
    /// </summary>
    public class XmlSerializationReaderSetNetworkInterfaces : System.Xml.Serialization.XmlSerializationReader {
        /// <summary>
        /// Holds the name-table instance of the Link element name; like every idN field it stays
        /// null until InitIDs fills it from Reader.NameTable, and it only matches names produced by
        /// that same reader.
        /// </summary>
        private string id9_Link;
        private string id41_Item;
        private string id3_Item;
        /// <summary>
        /// Shared by the Read21, Read9 and Read6 readers, which all match an Enabled child against
        /// this one instance.
        /// </summary>
        private string id8_Enabled;
        private string id30_Key;
        private string id15_Dot3;
        private string id42_PrefixedIPv4Address;
        private string id25_Algorithm;
        private string id36_Manual;
        private string id29_Dot11PSKSet;
        private string id40_PrefixLength;
        /// <summary>
        /// Shared by Read21, Read20, Read17 and Read15, so each of those types recognizes its own
        /// Extension child through the same interned name.
        /// </summary>
        private string id13_Extension;
        /// <summary>
        /// Used both for the station Mode in Read18 and for the security Mode in Read17; the two
        /// are parsed into different enums.
        /// </summary>
        private string id46_Duplex;
        private string id20_Mode;
        private string id16_Dot11;
        private string id31_Passphrase;
        private string id38_PrefixedIPv6Address;
        private string id43_Item;
        private string id1_SetNetworkInterfaces;
        private string id12_IPv6;
        private string id27_Dot1X;
        private string id4_InterfaceToken;
        private string id33_Dot3Configuration;
        private string id11_IPv4;
        private string id44_AutoNegotiation;
        private string id28_Item;
        private string id23_Security;
        private string id18_Dot11Configuration;
        /// <summary>
        /// The same Manual name is used by the IPv4 and IPv6 readers, which build different address
        /// arrays from it.
        /// </summary>
        private string id17_Item;
        private string id37_DHCP;
        private string id32_Dot11PSKSetExtension;
        private string id5_NetworkInterface;
        private string id24_Dot11SecurityConfiguration;
        private string id26_PSK;
        /// <summary>
        /// Namespace that the root element and its two direct children must carry; a child with the
        /// right local name but another namespace is treated as unknown.
        /// </summary>
        private string id2_Item;
        /// <summary>
        /// Namespace that every nested element and nested type name is compared against, from
        /// NetworkInterface's children downward.
        /// </summary>
        private string id7_Item;
        private string id14_Item;
        private string id6_Item;
        private string id45_Speed;
        private string id19_SSID;
        private string id39_Address;
        private string id21_Alias;
        private string id10_MTU;
        private string id22_Priority;
        private string id35_AcceptRouterAdvert;
        private string id34_Item;
        
        /// <summary>
        /// Entry point. MoveToContent skips the XML declaration, comments and whitespace so that
        /// the test below sees the first real node.
        /// </summary>
        public object Read23_SetNetworkInterfaces() {
            object o = null;
            Reader.MoveToContent();
            // A root element with another name or namespace throws. If no element is found at this
            // position, the node goes to UnknownNode and the method returns null instead of
            // throwing.
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // The reference comparison works because Reader returns names atomized in the same
                // NameTable that InitIDs filled; a string with the same text built elsewhere would
                // not compare equal here.
                if (((object)(Reader.LocalName) == (object)id1_SetNetworkInterfaces) && ((object)(Reader.NamespaceURI) == (object)id2_Item)) {
                    o = Read22_SetNetworkInterfaces(false, false);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                // An input that holds nothing after the prolog reaches this branch, and o stays
                // null for the caller.
                UnknownNode(null, @"http://www.onvif.org/ver10/device/wsdl:SetNetworkInterfaces");
            }
            return o;
        }
        
        /// <summary>
        /// Builds the request object from its InterfaceToken and NetworkInterface children. It
        /// accepts them in either order, but each at most once.
        /// </summary>
        private Ion.Services.Web.OnVif.Device.SetNetworkInterfaces Read22_SetNetworkInterfaces(bool isNullable, bool checkType) {
            // The isNullable and checkType flags come from the caller. Every call in this file
            // passes false for both, so the xsi:nil and xsi:type branches below do not run on
            // these paths.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            // When type checking is on, an xsi:type whose name or namespace differs from the
            // expected pair stops the read with an exception instead of returning a partial
            // object.
            if (((checkType && (xsiType != null)) 
                        && (((object)(xsiType.Name) != (object)id3_Item) 
                        || ((object)(xsiType.Namespace) != (object)id2_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            // A nil element returns null only after the type test, so a nil element that carries a
            // mismatched xsi:type still throws.
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Device.SetNetworkInterfaces o = new Ion.Services.Web.OnVif.Device.SetNetworkInterfaces();
            // One flag per single-valued child. Once a flag is set, a repeat of that child fails
            // its branch and falls to UnknownNode, so the first occurrence's value is the one
            // kept.
            bool[] paramsRead = new bool[2];
            // This type keeps no extra attributes. Each attribute that is not a namespace
            // declaration is reported to UnknownNode, while xmlns declarations are passed over
            // silently.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            // MoveToElement returns from the last attribute to the element node, so IsEmptyElement
            // and ReadStartElement act on the element and not on an attribute.
            Reader.MoveToElement();
            // A self-closing element has no end tag to consume. Skip moves past it, and the object
            // comes back with neither child set.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            // ReadStartElement consumes the start tag, and MoveToContent then skips whitespace and
            // comments so that the loop begins on the first child.
            Reader.ReadStartElement();
            Reader.MoveToContent();
            // These counters feed CheckReaderCount, which lets the base class detect a loop pass
            // that made no progress through the input instead of spinning forever.
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            // Runs until the closing tag of this element, or until input ends and NodeType becomes
            // None.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)id4_InterfaceToken) 
                                && ((object)(Reader.NamespaceURI) == (object)id2_Item))) {
                        // ReadElementString returns the element's text and moves past its end tag.
                        // It throws if the element contains child elements.
                        o.InterfaceToken = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (((paramsRead[1] == false) 
                                && ((object)(Reader.LocalName) == (object)id5_NetworkInterface) 
                                && ((object)(Reader.NamespaceURI) == (object)id2_Item))) {
                        // Read21_Item consumes the whole NetworkInterface subtree and returns with
                        // the reader after its end tag, which is why this loop can resume with
                        // MoveToContent.
                        o.NetworkInterface = Read21_Item(false, false);
                        paramsRead[1] = true;
                    }
                    else {
                        // An unknown name, a name in the wrong namespace, or a second
                        // InterfaceToken or NetworkInterface ends up here. The string lists the
                        // expected children for the unknown-node report.
                        UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/device/wsdl:InterfaceToken, http://www.onvif.org/ver10/device/wsdl:NetworkInterface");
                    }
                }
                else {
                    // Non-element content between children, such as stray text, is also reported
                    // and not stored.
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/device/wsdl:InterfaceToken, http://www.onvif.org/ver10/device/wsdl:NetworkInterface");
                }
                Reader.MoveToContent();
                // Called once per pass, after the reader has moved on, with this loop's own
                // iteration counter and ReaderCount snapshot.
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Consumes this element's closing tag, so the caller continues at the node after it.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads the interface settings: Enabled, Link, MTU, IPv4, IPv6 and Extension, each at most
        /// once and in any order. Attributes other than namespace declarations are captured in
        /// AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.NetworkInterfaceSetConfiguration Read21_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType && (xsiType != null)) 
                        && (((object)(xsiType.Name) != (object)id6_Item) 
                        || ((object)(xsiType.Namespace) != (object)id7_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.NetworkInterfaceSetConfiguration o = new Ion.Services.Web.OnVif.Common.NetworkInterfaceSetConfiguration();
            // p_0 is a growable attribute buffer and ip_0 is its fill count. EnsureArrayIndex
            // grows p_0 before each store, and ShrinkArray later trims it to exactly ip_0 entries.
            System.Xml.XmlAttribute[] p_0 = null;
            int ip_0 = 0;
            // Flag indices 0 to 5 follow the branch order Enabled, Link, MTU, IPv4, IPv6,
            // Extension.
            bool[] paramsRead = new bool[7];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    // Document.ReadNode turns the current attribute into a standalone
                    // XmlAttribute, so it survives after the reader moves on. ParseWsdlArrayType
                    // then lets the base class interpret a wsdl array-type attribute before the
                    // attribute is stored.
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    p_0 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(p_0, ip_0, typeof(System.Xml.XmlAttribute))));
                    // Example: attributes a="1" and b="2" land in p_0[0] and p_0[1], leaving ip_0
                    // at 2.
                    p_0[ip_0++] = attr;
                }
            }
            // Because the nullable argument is true, ShrinkArray returns null when nothing was
            // captured and otherwise an array of exactly ip_0 entries. An element with no extra
            // attributes therefore gets a null AnyAttr, not an empty one.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(p_0, ip_0, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // A self-closing element returns with only AnyAttr filled. Every child value stays
            // unset, and each Specified flag stays false.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
        o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(p_0, ip_0, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)id8_Enabled) 
                                && ((object)(Reader.NamespaceURI) == (object)id7_Item))) {
                        // EnabledSpecified records that the element was present, so an explicit
                        // false can be told apart from an absent Enabled element.
                        o.EnabledSpecified = true;
                        // XmlConvert.ToBoolean accepts true, false, 1 and 0. Other text, such as
                        // yes, throws a FormatException that ends the whole read.
                        o.Enabled = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (((paramsRead[1] == false) 
                                && ((object)(Reader.LocalName) == (object)id9_Link) 
                                && ((object)(Reader.NamespaceURI) == (object)id7_Item))) {
                        // Link has no Specified flag; a null Link after the read means the element
                        // was absent.
                        o.Link = Read4_Item(false, false);
                        paramsRead[1] = true;
                    }
                    else if (((paramsRead[2] == false) 
                                && ((object)(Reader.LocalName) == (object)id10_MTU) 
                                && ((object)(Reader.NamespaceURI) == (object)id7_Item))) {
                        // MTUSpecified is set before parsing, just as EnabledSpecified is for
                        // Enabled.
                        o.MTUSpecified = true;
                        // Parsed as a 32-bit integer, so the text 1500 becomes 1500. Text such as
                        // 1500.0, or a value beyond the Int32 range, throws from
                        // XmlConvert.ToInt32.
                        o.MTU = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else if (((paramsRead[3] == false) 
                                && ((object)(Reader.LocalName) == (object)id11_IPv4) 
                                && ((object)(Reader.NamespaceURI) == (object)id7_Item))) {
                        // IPv4 and IPv6 are separate subtrees, each read by its own method. Either
                        // may be absent and then stays null.
                        o.IPv4 = Read6_Item(false, false);
                        paramsRead[3] = true;
                    }
                    else if (((paramsRead[4] == false) 
                                && ((object)(Reader.LocalName) == (object)id12_IPv6) 
                                && ((object)(Reader.NamespaceURI) == (object)id7_Item))) {
                        o.IPv6 = Read9_Item(false, false);
                        paramsRead[4] = true;
                    }
                    else if (((paramsRead[5] == false) 
                                && ((object)(Reader.LocalName) == (object)id13_Extension) 
                                && ((object)(Reader.NamespaceURI) == (object)id7_Item))) {
                        // Extension leads into Read20_Item, which holds the Dot3 and Dot11 lists
                        // and a further nested extension.
                        o.Extension = Read20_Item(false, false);
                        paramsRead[5] = true;
                    }
                    else {
                        // Reached for unknown names, wrong namespaces and repeats of any of the
                        // six children.
                        UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Enabled, http://www.onvif.org/ver10/schema:Link, http://www.onvif.org/ver10/schema:MTU, http://www.onvif.org/ver10/schema:IPv4, http://www.onvif.org/ver10/schema:IPv6, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    // Non-element nodes between children are reported with the same list of
                    // expected names.
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Enabled, http://www.onvif.org/ver10/schema:Link, http://www.onvif.org/ver10/schema:MTU, http://www.onvif.org/ver10/schema:IPv4, http://www.onvif.org/ver10/schema:IPv6, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                // Each reader has its own counter pair (here whileIterations1 and readerCount1),
                // so nested reads do not disturb this loop's progress check.
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
        o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(p_0, ip_0, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads the extension block: any number of Dot3 and Dot11 entries, one optional nested
        /// Extension, and any other child element kept unchanged in Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.NetworkInterfaceSetConfigurationExtension Read20_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType && (xsiType != null)) 
                        && (((object)(xsiType.Name) != (object)id14_Item) 
                        || ((object)(xsiType.Namespace) != (object)id7_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.NetworkInterfaceSetConfigurationExtension o = new Ion.Services.Web.OnVif.Common.NetworkInterfaceSetConfigurationExtension();
            // Three buffer and count pairs: p_0 holds unrecognized elements, p_1 holds Dot3
            // entries, and p_2 holds Dot11 entries.
            System.Xml.XmlElement[] p_0 = null;
            int ip_0 = 0;
            Ion.Services.Web.OnVif.Common.Dot3Configuration[] p_1 = null;
            int ip_1 = 0;
            Ion.Services.Web.OnVif.Common.Dot11Configuration[] p_2 = null;
            int ip_2 = 0;
            // Only index 3 is used, for the nested Extension. Dot3 and Dot11 have no flag because
            // they may repeat.
            bool[] paramsRead = new bool[4];
            // This type has no attribute slot, so extra attributes are reported to UnknownNode and
            // dropped.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
        // On a self-closing element nothing was stored, so all three ShrinkArray calls return null
        // and the three lists are null rather than empty.
        o.Dot3 = ((Ion.Services.Web.OnVif.Common.Dot3Configuration[])(ShrinkArray(p_1, ip_1, typeof(Ion.Services.Web.OnVif.Common.Dot3Configuration), true)));
        o.Dot11 = ((Ion.Services.Web.OnVif.Common.Dot11Configuration[])(ShrinkArray(p_2, ip_2, typeof(Ion.Services.Web.OnVif.Common.Dot11Configuration), true)));
        o.Any = ((System.Xml.XmlElement[])(ShrinkArray(p_0, ip_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Dot3 and Dot11 are matched without a paramsRead flag, so each occurrence is
                    // appended. For example, two Dot3 children and one Dot11 child give a
                    // two-element Dot3 array and a one-element Dot11 array, each in document
                    // order.
                    if (((object)(Reader.LocalName) == (object)id15_Dot3) 
                                && ((object)(Reader.NamespaceURI) == (object)id7_Item)) {
                        // EnsureArrayIndex may return a larger copy, which is why p_1 is
                        // reassigned before the store at index ip_1.
                        p_1 = ((Ion.Services.Web.OnVif.Common.Dot3Configuration[])(EnsureArrayIndex(p_1, ip_1, typeof(Ion.Services.Web.OnVif.Common.Dot3Configuration))));
                        p_1[ip_1++] = Read10_Dot3Configuration(false, false);
                    }
                    else if (((object)(Reader.LocalName) == (object)id16_Dot11) 
                                && ((object)(Reader.NamespaceURI) == (object)id7_Item)) {
                        p_2 = ((Ion.Services.Web.OnVif.Common.Dot11Configuration[])(EnsureArrayIndex(p_2, ip_2, typeof(Ion.Services.Web.OnVif.Common.Dot11Configuration))));
                        p_2[ip_2++] = Read18_Dot11Configuration(false, false);
                    }
                    else {
                        // Only the first Extension in the schema namespace is parsed as the nested
                        // extension. A second Extension, or any other element, falls to the else
                        // branch.
                        if (((paramsRead[3] == false) 
                                    && ((object)(Reader.LocalName) == (object)id13_Extension) 
                                    && ((object)(Reader.NamespaceURI) == (object)id7_Item))) {
                            o.Extension = Read19_Item(false, false);
                            paramsRead[3] = true;
                        }
                        else {
                            p_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(p_0, ip_0, typeof(System.Xml.XmlElement))));
                            // ReadXmlNode(false) reads the whole current element into an
                            // XmlElement and moves past it. The cast holds because the NodeType
                            // test above ensures the node is an element.
                            p_0[ip_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                        }
                    }
                }
                else {
                    // In this method only non-element nodes reach UnknownNode; every element is
                    // either parsed or kept in Any.
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Dot3, http://www.onvif.org/ver10/schema:Dot11, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
        // Example: with no Dot11 children p_2 stays null, so Dot11 ends up null while Dot3 holds
        // whatever was appended.
        o.Dot3 = ((Ion.Services.Web.OnVif.Common.Dot3Configuration[])(ShrinkArray(p_1, ip_1, typeof(Ion.Services.Web.OnVif.Common.Dot3Configuration), true)));
        o.Dot11 = ((Ion.Services.Web.OnVif.Common.Dot11Configuration[])(ShrinkArray(p_2, ip_2, typeof(Ion.Services.Web.OnVif.Common.Dot11Configuration), true)));
        o.Any = ((System.Xml.XmlElement[])(ShrinkArray(p_0, ip_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an open-content block: every child element is kept in Any in document order and
        /// none is interpreted.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.NetworkInterfaceSetConfigurationExtension2 Read19_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType && (xsiType != null)) 
                        && (((object)(xsiType.Name) != (object)id17_Item) 
                        || ((object)(xsiType.Namespace) != (object)id7_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.NetworkInterfaceSetConfigurationExtension2 o = new Ion.Services.Web.OnVif.Common.NetworkInterfaceSetConfigurationExtension2();
            System.Xml.XmlElement[] p_0 = null;
            int ip_0 = 0;
            bool[] paramsRead = new bool[1];
            // Attributes are not stored here; any attribute other than a namespace declaration
            // goes to UnknownNode.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
        // A self-closing element leaves p_0 null, so Any is null.
        o.Any = ((System.Xml.XmlElement[])(ShrinkArray(p_0, ip_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                // Any element is appended, whatever its name or namespace, so three children give
                // a three-element Any array.
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    p_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(p_0, ip_0, typeof(System.Xml.XmlElement))));
                    p_0[ip_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    // Text or other non-element nodes between children go to UnknownNode with an
                    // empty list of expected names.
                    UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
        o.Any = ((System.Xml.XmlElement[])(ShrinkArray(p_0, ip_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads one Dot11 configuration entry: SSID, Mode, Alias, Priority and Security, each at
        /// most once. Unrecognized child elements are kept in Any and extra attributes in AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Dot11Configuration Read18_Dot11Configuration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType && (xsiType != null)) 
                        && (((object)(xsiType.Name) != (object)id18_Dot11Configuration) 
                        || ((object)(xsiType.Namespace) != (object)id7_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.Dot11Configuration o = new Ion.Services.Web.OnVif.Common.Dot11Configuration();
            // p_0 collects unrecognized child elements and p_1 collects extra attributes. Each has
            // its own count, ip_0 or ip_1.
            System.Xml.XmlElement[] p_0 = null;
            int ip_0 = 0;
            System.Xml.XmlAttribute[] p_1 = null;
            int ip_1 = 0;
            bool[] paramsRead = new bool[7];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    p_1 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(p_1, ip_1, typeof(System.Xml.XmlAttribute))));
                    p_1[ip_1++] = attr;
                }
            }
            // At this point p_0 is still null, so Any starts as null. Both lists are written again
            // on the empty-element path or after the loop.
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(p_0, ip_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(p_1, ip_1, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
        o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(p_1, ip_1, typeof(System.Xml.XmlAttribute), true)));
        o.Any = ((System.Xml.XmlElement[])(ShrinkArray(p_0, ip_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations4 = 0;
            int readerCount4 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)id19_SSID) 
                                && ((object)(Reader.NamespaceURI) == (object)id7_Item))) {
                        // ToByteArrayHex(false) reads the element text as hexadecimal and returns
                        // the bytes, so SSID holds binary data and not text. Two hex digits make
                        // one byte; for example, six digits give a three-byte array.
                        o.SSID = ToByteArrayHex(false);
                        paramsRead[0] = true;
                    }
                    else if (((paramsRead[1] == false) 
                                && ((object)(Reader.LocalName) == (object)id20_Mode) 
                                && ((object)(Reader.NamespaceURI) == (object)id7_Item))) {
                        // The text goes through Read11_Dot11StationMode, and an unlisted value
                        // throws. Mode has no Specified flag here.
                        o.Mode = Read11_Dot11StationMode(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (((paramsRead[2] == false) 
                                && ((object)(Reader.LocalName) == (object)id21_Alias) 
                                && ((object)(Reader.NamespaceURI) == (object)id7_Item))) {
                        // Alias is stored exactly as read, without whitespace handling.
                        o.Alias = Reader.ReadElementString();
                        paramsRead[2] = true;
                    }
                    else if (((paramsRead[3] == false) 
                                && ((object)(Reader.LocalName) == (object)id22_Priority) 
                                && ((object)(Reader.NamespaceURI) == (object)id7_Item))) {
                        // Priority is kept as text, with whitespace normalized by
                        // CollapseWhitespace, and is not converted to a number.
                        o.Priority = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[3] = true;
                    }
                    else if (((paramsRead[4] == false) 
                                && ((object)(Reader.LocalName) == (object)id23_Security) 
                                && ((object)(Reader.NamespaceURI) == (object)id7_Item))) {
                        // Security is its own subtree; Read17 returns with the reader after its
                        // end tag.
                        o.Security = Read17_Dot11SecurityConfiguration(false, false);
                        paramsRead[4] = true;
                    }
                    else {
                        // Here an unrecognized child element, or a repeat of a child already read,
                        // is kept in Any instead of being reported. Only non-element nodes reach
                        // UnknownNode below.
                        p_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(p_0, ip_0, typeof(System.Xml.XmlElement))));
                        p_0[ip_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:SSID, http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Alias, http://www.onvif.org/ver10/schema:Priority, http://www.onvif.org/ver10/schema:Security");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
        o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(p_1, ip_1, typeof(System.Xml.XmlAttribute), true)));
        o.Any = ((System.Xml.XmlElement[])(ShrinkArray(p_0, ip_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads the security block: Mode, Algorithm, PSK, Dot1X and Extension, each at most once.
        /// Extra attributes go to AnyAttr, while unrecognized elements are reported and not kept.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Dot11SecurityConfiguration Read17_Dot11SecurityConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType && (xsiType != null)) 
                        && (((object)(xsiType.Name) != (object)id24_Dot11SecurityConfiguration) 
                        || ((object)(xsiType.Namespace) != (object)id7_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.Dot11SecurityConfiguration o = new Ion.Services.Web.OnVif.Common.Dot11SecurityConfiguration();
            System.Xml.XmlAttribute[] p_0 = null;
            int ip_0 = 0;
            bool[] paramsRead = new bool[6];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    p_0 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(p_0, ip_0, typeof(System.Xml.XmlAttribute))));
                    p_0[ip_0++] = attr;
                }
            }
            // No attributes were read when AnyAttr is first set here, so AnyAttr is null at this
            // point unless the loop above captured some.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(p_0, ip_0, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
        o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(p_0, ip_0, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations5 = 0;
            int readerCount5 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)id20_Mode) 
                                && ((object)(Reader.NamespaceURI) == (object)id7_Item))) {
                        // Mapped by Read12_Dot11SecurityMode. Mode has no Specified flag, so an
                        // absent Mode leaves the property as the new object had it.
                        o.Mode = Read12_Dot11SecurityMode(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (((paramsRead[1] == false) 
                                && ((object)(Reader.LocalName) == (object)id25_Algorithm) 
                                && ((object)(Reader.NamespaceURI) == (object)id7_Item))) {
                        // AlgorithmSpecified is set before the text is mapped. An unlisted cipher
                        // name throws from Read13_Dot11Cipher.
                        o.AlgorithmSpecified = true;
                        o.Algorithm = Read13_Dot11Cipher(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (((paramsRead[2] == false) 
                                && ((object)(Reader.LocalName) == (object)id26_PSK) 
                                && ((object)(Reader.NamespaceURI) == (object)id7_Item))) {
                        // PSK is a nested subtree that holds the key data; Read15 consumes it
                        // through its end tag.
                        o.PSK = Read15_Dot11PSKSet(false, false);
                        paramsRead[2] = true;
                    }
                    else if (((paramsRead[3] == false) 
                                && ((object)(Reader.LocalName) == (object)id27_Dot1X) 
                                && ((object)(Reader.NamespaceURI) == (object)id7_Item))) {
                        // Dot1X is kept as the element's raw text.
                        o.Dot1X = Reader.ReadElementString();
                        paramsRead[3] = true;
                    }
                    else if (((paramsRead[4] == false) 
                                && ((object)(Reader.LocalName) == (object)id13_Extension) 
                                && ((object)(Reader.NamespaceURI) == (object)id7_Item))) {
                        // The nested Extension is read by Read16_Item, which keeps all of its
                        // content in Any and AnyAttr.
                        o.Extension = Read16_Item(false, false);
                        paramsRead[4] = true;
                    }
                    else {
                        UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Algorithm, http://www.onvif.org/ver10/schema:PSK, http://www.onvif.org/ver10/schema:Dot1X, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Algorithm, http://www.onvif.org/ver10/schema:PSK, http://www.onvif.org/ver10/schema:Dot1X, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations5, ref readerCount5);
            }
        o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(p_0, ip_0, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads the security extension: extra attributes go into AnyAttr, and every child element,
        /// in order, goes into Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Dot11SecurityConfigurationExtension Read16_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType && (xsiType != null)) 
                        && (((object)(xsiType.Name) != (object)id28_Item) 
                        || ((object)(xsiType.Namespace) != (object)id7_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.Dot11SecurityConfigurationExtension o = new Ion.Services.Web.OnVif.Common.Dot11SecurityConfigurationExtension();
            System.Xml.XmlElement[] p_0 = null;
            int ip_0 = 0;
            System.Xml.XmlAttribute[] p_1 = null;
            int ip_1 = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    p_1 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(p_1, ip_1, typeof(System.Xml.XmlAttribute))));
                    p_1[ip_1++] = attr;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(p_0, ip_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(p_1, ip_1, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
        o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(p_1, ip_1, typeof(System.Xml.XmlAttribute), true)));
        o.Any = ((System.Xml.XmlElement[])(ShrinkArray(p_0, ip_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations6 = 0;
            int readerCount6 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Every child element is appended whatever its name, so nothing inside this
                    // extension is ever rejected.
                    p_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(p_0, ip_0, typeof(System.Xml.XmlElement))));
                    p_0[ip_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    // Only non-element nodes are reported, with an empty list of expected names.
                    UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations6, ref readerCount6);
            }
        o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(p_1, ip_1, typeof(System.Xml.XmlAttribute), true)));
        o.Any = ((System.Xml.XmlElement[])(ShrinkArray(p_0, ip_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads the pre-shared key set: Key as hex-decoded bytes, Passphrase as text, and an
        /// optional Extension. Both Key and Passphrase may appear, and this method requires
        /// neither.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Dot11PSKSet Read15_Dot11PSKSet(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType && (xsiType != null)) 
                        && (((object)(xsiType.Name) != (object)id29_Dot11PSKSet) 
                        || ((object)(xsiType.Namespace) != (object)id7_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.Dot11PSKSet o = new Ion.Services.Web.OnVif.Common.Dot11PSKSet();
            System.Xml.XmlAttribute[] p_0 = null;
            int ip_0 = 0;
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    p_0 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(p_0, ip_0, typeof(System.Xml.XmlAttribute))));
                    p_0[ip_0++] = attr;
                }
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(p_0, ip_0, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
        o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(p_0, ip_0, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations7 = 0;
            int readerCount7 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)id30_Key) 
                                && ((object)(Reader.NamespaceURI) == (object)id7_Item))) {
                        // Key goes through ToByteArrayHex, as SSID does, so the element text must
                        // be hexadecimal. For example, 64 hex digits give a 32-byte array, and
                        // malformed hex stops the read.
                        o.Key = ToByteArrayHex(false);
                        paramsRead[0] = true;
                    }
                    else if (((paramsRead[1] == false) 
                                && ((object)(Reader.LocalName) == (object)id31_Passphrase) 
                                && ((object)(Reader.NamespaceURI) == (object)id7_Item))) {
                        // Passphrase is stored exactly as read, without whitespace normalization.
                        o.Passphrase = Reader.ReadElementString();
                        paramsRead[1] = true;
                    }
                    else if (((paramsRead[2] == false) 
                                && ((object)(Reader.LocalName) == (object)id13_Extension) 
                                && ((object)(Reader.NamespaceURI) == (object)id7_Item))) {
                        // Only the first Extension is read; a second one falls to UnknownNode.
                        o.Extension = Read14_Dot11PSKSetExtension(false, false);
                        paramsRead[2] = true;
                    }
                    else {
                        // Reached for unknown names and for repeats of Key, Passphrase or
                        // Extension.
                        UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Key, http://www.onvif.org/ver10/schema:Passphrase, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Key, http://www.onvif.org/ver10/schema:Passphrase, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations7, ref readerCount7);
            }
        o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(p_0, ip_0, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads the PSK-set extension: every child element goes to Any, and attributes are
        /// reported instead of kept.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Dot11PSKSetExtension Read14_Dot11PSKSetExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType && (xsiType != null)) 
                        && (((object)(xsiType.Name) != (object)id32_Dot11PSKSetExtension) 
                        || ((object)(xsiType.Namespace) != (object)id7_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.Dot11PSKSetExtension o = new Ion.Services.Web.OnVif.Common.Dot11PSKSetExtension();
            System.Xml.XmlElement[] p_0 = null;
            int ip_0 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
        o.Any = ((System.Xml.XmlElement[])(ShrinkArray(p_0, ip_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations8 = 0;
            int readerCount8 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Appends each child element in document order, growing p_0 as needed.
                    p_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(p_0, ip_0, typeof(System.Xml.XmlElement))));
                    p_0[ip_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations8, ref readerCount8);
            }
        o.Any = ((System.Xml.XmlElement[])(ShrinkArray(p_0, ip_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Maps cipher text to Dot11Cipher by exact, case-sensitive match. For example, ccmp in
        /// lower case, or CCMP with surrounding spaces, throws.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Dot11Cipher Read13_Dot11Cipher(string s) {
            switch (s) {
                case @"CCMP":
                    return Ion.Services.Web.OnVif.Common.Dot11Cipher.CCMP;
                case @"TKIP":
                    return Ion.Services.Web.OnVif.Common.Dot11Cipher.TKIP;
                case @"Any":
                    return Ion.Services.Web.OnVif.Common.Dot11Cipher.Any;
                case @"Extended":
                    return Ion.Services.Web.OnVif.Common.Dot11Cipher.Extended;
                default:
                    // The exception carries the rejected text and the target enum type, so the
                    // failure names the bad value.
                    throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.Dot11Cipher));
            }
        }
        
        /// <summary>
        /// Maps security mode text to Dot11SecurityMode. Five exact spellings are accepted, and
        /// anything else throws.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Dot11SecurityMode Read12_Dot11SecurityMode(string s) {
            switch (s) {
                case @"None":
                    return Ion.Services.Web.OnVif.Common.Dot11SecurityMode.None;
                case @"WEP":
                    return Ion.Services.Web.OnVif.Common.Dot11SecurityMode.WEP;
                case @"PSK":
                    return Ion.Services.Web.OnVif.Common.Dot11SecurityMode.PSK;
                case @"Dot1X":
                    return Ion.Services.Web.OnVif.Common.Dot11SecurityMode.Dot1X;
                case @"Extended":
                    return Ion.Services.Web.OnVif.Common.Dot11SecurityMode.Extended;
                default:
                    throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.Dot11SecurityMode));
            }
        }
        
        /// <summary>
        /// Maps station mode text to Dot11StationMode. The hyphenated Ad-hoc is the one value in
        /// this file whose XML spelling differs from its member name.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Dot11StationMode Read11_Dot11StationMode(string s) {
            switch (s) {
                // Only the hyphenated form matches, so the text Adhoc without a hyphen throws.
                case @"Ad-hoc":
                    return Ion.Services.Web.OnVif.Common.Dot11StationMode.Adhoc;
                case @"Infrastructure":
                    return Ion.Services.Web.OnVif.Common.Dot11StationMode.Infrastructure;
                case @"Extended":
                    return Ion.Services.Web.OnVif.Common.Dot11StationMode.Extended;
                default:
                    throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.Dot11StationMode));
            }
        }
        
        /// <summary>
        /// Reads one Dot3 entry, which has no named children. Extra attributes go to AnyAttr, and
        /// every child element goes to Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Dot3Configuration Read10_Dot3Configuration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType && (xsiType != null)) 
                        && (((object)(xsiType.Name) != (object)id33_Dot3Configuration) 
                        || ((object)(xsiType.Namespace) != (object)id7_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.Dot3Configuration o = new Ion.Services.Web.OnVif.Common.Dot3Configuration();
            System.Xml.XmlElement[] p_0 = null;
            int ip_0 = 0;
            System.Xml.XmlAttribute[] p_1 = null;
            int ip_1 = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    p_1 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(p_1, ip_1, typeof(System.Xml.XmlAttribute))));
                    p_1[ip_1++] = attr;
                }
            }
            // Any and AnyAttr are set before the content is read; Any is written again after the
            // loop once p_0 holds the children.
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(p_0, ip_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(p_1, ip_1, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
        o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(p_1, ip_1, typeof(System.Xml.XmlAttribute), true)));
        o.Any = ((System.Xml.XmlElement[])(ShrinkArray(p_0, ip_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations9 = 0;
            int readerCount9 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    p_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(p_0, ip_0, typeof(System.Xml.XmlElement))));
                    // Each child element, whatever its name, is stored as an XmlElement in
                    // document order.
                    p_0[ip_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations9, ref readerCount9);
            }
        o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(p_1, ip_1, typeof(System.Xml.XmlAttribute), true)));
        o.Any = ((System.Xml.XmlElement[])(ShrinkArray(p_0, ip_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads IPv6 settings: optional Enabled, AcceptRouterAdvert and DHCP, plus any number of
        /// Manual addresses. Attributes are reported, not kept.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.IPv6NetworkInterfaceSetConfiguration Read9_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType && (xsiType != null)) 
                        && (((object)(xsiType.Name) != (object)id34_Item) 
                        || ((object)(xsiType.Namespace) != (object)id7_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.IPv6NetworkInterfaceSetConfiguration o = new Ion.Services.Web.OnVif.Common.IPv6NetworkInterfaceSetConfiguration();
            Ion.Services.Web.OnVif.Common.PrefixedIPv6Address[] p_0 = null;
            int ip_0 = 0;
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
        // A self-closing IPv6 element leaves Manual null and every Specified flag false.
        o.Manual = ((Ion.Services.Web.OnVif.Common.PrefixedIPv6Address[])(ShrinkArray(p_0, ip_0, typeof(Ion.Services.Web.OnVif.Common.PrefixedIPv6Address), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations10 = 0;
            int readerCount10 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)id8_Enabled) 
                                && ((object)(Reader.NamespaceURI) == (object)id7_Item))) {
                        o.EnabledSpecified = true;
                        o.Enabled = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (((paramsRead[1] == false) 
                                && ((object)(Reader.LocalName) == (object)id35_AcceptRouterAdvert) 
                                && ((object)(Reader.NamespaceURI) == (object)id7_Item))) {
                        // AcceptRouterAdvertSpecified follows the same present-or-absent rule as
                        // EnabledSpecified.
                        o.AcceptRouterAdvertSpecified = true;
                        // Parsed with XmlConvert.ToBoolean, so only true, false, 1 and 0 are
                        // accepted.
                        o.AcceptRouterAdvert = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (((object)(Reader.LocalName) == (object)id36_Manual) 
                                && ((object)(Reader.NamespaceURI) == (object)id7_Item)) {
                        // Manual has no flag and appends on every occurrence. Two Manual children
                        // give a two-element array in document order.
                        p_0 = ((Ion.Services.Web.OnVif.Common.PrefixedIPv6Address[])(EnsureArrayIndex(p_0, ip_0, typeof(Ion.Services.Web.OnVif.Common.PrefixedIPv6Address))));
                        p_0[ip_0++] = Read7_PrefixedIPv6Address(false, false);
                    }
                    else if (((paramsRead[3] == false) 
                                && ((object)(Reader.LocalName) == (object)id37_DHCP) 
                                && ((object)(Reader.NamespaceURI) == (object)id7_Item))) {
                        o.DHCPSpecified = true;
                        // DHCP here is an enum mapped by Read8_IPv6DHCPConfiguration, while the
                        // IPv4 reader parses its own DHCP element as a boolean; the same interned
                        // name serves both.
                        o.DHCP = Read8_IPv6DHCPConfiguration(Reader.ReadElementString());
                        paramsRead[3] = true;
                    }
                    else {
                        UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Enabled, http://www.onvif.org/ver10/schema:AcceptRouterAdvert, http://www.onvif.org/ver10/schema:Manual, http://www.onvif.org/ver10/schema:DHCP");
                    }
                }
                else {
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Enabled, http://www.onvif.org/ver10/schema:AcceptRouterAdvert, http://www.onvif.org/ver10/schema:Manual, http://www.onvif.org/ver10/schema:DHCP");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations10, ref readerCount10);
            }
        // With no Manual children, p_0 stays null and Manual is null.
        o.Manual = ((Ion.Services.Web.OnVif.Common.PrefixedIPv6Address[])(ShrinkArray(p_0, ip_0, typeof(Ion.Services.Web.OnVif.Common.PrefixedIPv6Address), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Maps DHCP mode text to IPv6DHCPConfiguration. Auto, Stateful, Stateless and Off are
        /// accepted with exact case, and anything else throws.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.IPv6DHCPConfiguration Read8_IPv6DHCPConfiguration(string s) {
            switch (s) {
                case @"Auto":
                    return Ion.Services.Web.OnVif.Common.IPv6DHCPConfiguration.Auto;
                case @"Stateful":
                    return Ion.Services.Web.OnVif.Common.IPv6DHCPConfiguration.Stateful;
                case @"Stateless":
                    return Ion.Services.Web.OnVif.Common.IPv6DHCPConfiguration.Stateless;
                case @"Off":
                    return Ion.Services.Web.OnVif.Common.IPv6DHCPConfiguration.Off;
                default:
                    throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.IPv6DHCPConfiguration));
            }
        }
        
        /// <summary>
        /// Reads one IPv6 address with its prefix length. The address is kept as text, and this
        /// method does not check its IPv6 syntax.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.PrefixedIPv6Address Read7_PrefixedIPv6Address(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType && (xsiType != null)) 
                        && (((object)(xsiType.Name) != (object)id38_PrefixedIPv6Address) 
                        || ((object)(xsiType.Namespace) != (object)id7_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.PrefixedIPv6Address o = new Ion.Services.Web.OnVif.Common.PrefixedIPv6Address();
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            // A self-closing address element returns the new object without setting Address or
            // PrefixLength.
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
                    if (((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)id39_Address) 
                                && ((object)(Reader.NamespaceURI) == (object)id7_Item))) {
                        // Address is passed through CollapseWhitespace, so padding around the text
                        // is not kept.
                        o.Address = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (((paramsRead[1] == false) 
                                && ((object)(Reader.LocalName) == (object)id40_PrefixLength) 
                                && ((object)(Reader.NamespaceURI) == (object)id7_Item))) {
                        // Parsed as an Int32, so the text 64 becomes 64. Text that is not an
                        // integer throws.
                        o.PrefixLength = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else {
                        // A repeated Address or PrefixLength, or any other element, is reported
                        // here; the first value read is kept.
                        UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Address, http://www.onvif.org/ver10/schema:PrefixLength");
                    }
                }
                else {
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Address, http://www.onvif.org/ver10/schema:PrefixLength");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations11, ref readerCount11);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads IPv4 settings: optional Enabled and DHCP booleans, and any number of Manual
        /// addresses. Attributes are reported, not kept.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.IPv4NetworkInterfaceSetConfiguration Read6_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType && (xsiType != null)) 
                        && (((object)(xsiType.Name) != (object)id41_Item) 
                        || ((object)(xsiType.Namespace) != (object)id7_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.IPv4NetworkInterfaceSetConfiguration o = new Ion.Services.Web.OnVif.Common.IPv4NetworkInterfaceSetConfiguration();
            Ion.Services.Web.OnVif.Common.PrefixedIPv4Address[] p_0 = null;
            int ip_0 = 0;
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
        // A self-closing IPv4 element leaves Manual null and both Specified flags false.
        o.Manual = ((Ion.Services.Web.OnVif.Common.PrefixedIPv4Address[])(ShrinkArray(p_0, ip_0, typeof(Ion.Services.Web.OnVif.Common.PrefixedIPv4Address), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations12 = 0;
            int readerCount12 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)id8_Enabled) 
                                && ((object)(Reader.NamespaceURI) == (object)id7_Item))) {
                        o.EnabledSpecified = true;
                        o.Enabled = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (((object)(Reader.LocalName) == (object)id36_Manual) 
                                && ((object)(Reader.NamespaceURI) == (object)id7_Item)) {
                        // Manual appends on every occurrence, just as in the IPv6 reader. Three
                        // Manual children give three PrefixedIPv4Address entries in document
                        // order.
                        p_0 = ((Ion.Services.Web.OnVif.Common.PrefixedIPv4Address[])(EnsureArrayIndex(p_0, ip_0, typeof(Ion.Services.Web.OnVif.Common.PrefixedIPv4Address))));
                        p_0[ip_0++] = Read5_PrefixedIPv4Address(false, false);
                    }
                    else if (((paramsRead[2] == false) 
                                && ((object)(Reader.LocalName) == (object)id37_DHCP) 
                                && ((object)(Reader.NamespaceURI) == (object)id7_Item))) {
                        // DHCPSpecified records that the element was present, so an explicit false
                        // can be told apart from an absent DHCP element.
                        o.DHCPSpecified = true;
                        // DHCP is a boolean here, so 1 and true both turn it on, and other text
                        // throws.
                        o.DHCP = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else {
                        UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Enabled, http://www.onvif.org/ver10/schema:Manual, http://www.onvif.org/ver10/schema:DHCP");
                    }
                }
                else {
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Enabled, http://www.onvif.org/ver10/schema:Manual, http://www.onvif.org/ver10/schema:DHCP");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations12, ref readerCount12);
            }
        // ShrinkArray trims the buffer to ip_0 entries, or returns null when no Manual child was
        // seen.
        o.Manual = ((Ion.Services.Web.OnVif.Common.PrefixedIPv4Address[])(ShrinkArray(p_0, ip_0, typeof(Ion.Services.Web.OnVif.Common.PrefixedIPv4Address), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads one IPv4 address with its prefix length, following the same steps as the IPv6
        /// address reader, including whitespace handling and Int32 parsing.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.PrefixedIPv4Address Read5_PrefixedIPv4Address(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType && (xsiType != null)) 
                        && (((object)(xsiType.Name) != (object)id42_PrefixedIPv4Address) 
                        || ((object)(xsiType.Namespace) != (object)id7_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.PrefixedIPv4Address o = new Ion.Services.Web.OnVif.Common.PrefixedIPv4Address();
            bool[] paramsRead = new bool[2];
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
            int whileIterations13 = 0;
            int readerCount13 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)id39_Address) 
                                && ((object)(Reader.NamespaceURI) == (object)id7_Item))) {
                        // Address text is passed through CollapseWhitespace and is otherwise kept
                        // as is; this method does not check its IPv4 syntax.
                        o.Address = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (((paramsRead[1] == false) 
                                && ((object)(Reader.LocalName) == (object)id40_PrefixLength) 
                                && ((object)(Reader.NamespaceURI) == (object)id7_Item))) {
                        // The text 24 becomes 24. Decimal or non-numeric text throws from
                        // XmlConvert.ToInt32.
                        o.PrefixLength = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else {
                        UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Address, http://www.onvif.org/ver10/schema:PrefixLength");
                    }
                }
                else {
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Address, http://www.onvif.org/ver10/schema:PrefixLength");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations13, ref readerCount13);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads link settings: AutoNegotiation, Speed and Duplex, each at most once. None has a
        /// Specified flag, so an absent child leaves its property as the new object had it.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.NetworkInterfaceConnectionSetting Read4_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType && (xsiType != null)) 
                        && (((object)(xsiType.Name) != (object)id43_Item) 
                        || ((object)(xsiType.Namespace) != (object)id7_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.NetworkInterfaceConnectionSetting o = new Ion.Services.Web.OnVif.Common.NetworkInterfaceConnectionSetting();
            bool[] paramsRead = new bool[3];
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
            int whileIterations14 = 0;
            int readerCount14 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)id44_AutoNegotiation) 
                                && ((object)(Reader.NamespaceURI) == (object)id7_Item))) {
                        // Only true, false, 1 and 0 are accepted.
                        o.AutoNegotiation = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (((paramsRead[1] == false) 
                                && ((object)(Reader.LocalName) == (object)id45_Speed) 
                                && ((object)(Reader.NamespaceURI) == (object)id7_Item))) {
                        // Speed is parsed as an Int32; for example, 100 becomes 100, and text
                        // outside the Int32 range throws.
                        o.Speed = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (((paramsRead[2] == false) 
                                && ((object)(Reader.LocalName) == (object)id46_Duplex) 
                                && ((object)(Reader.NamespaceURI) == (object)id7_Item))) {
                        // The text is mapped by Read3_Duplex, which throws on anything but its two
                        // spellings.
                        o.Duplex = Read3_Duplex(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else {
                        UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:AutoNegotiation, http://www.onvif.org/ver10/schema:Speed, http://www.onvif.org/ver10/schema:Duplex");
                    }
                }
                else {
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:AutoNegotiation, http://www.onvif.org/ver10/schema:Speed, http://www.onvif.org/ver10/schema:Duplex");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations14, ref readerCount14);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Accepts only Full and Half with exact case; half, or Full with surrounding spaces,
        /// throws.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Duplex Read3_Duplex(string s) {
            switch (s) {
                case @"Full":
                    return Ion.Services.Web.OnVif.Common.Duplex.Full;
                case @"Half":
                    return Ion.Services.Web.OnVif.Common.Duplex.Half;
                default:
                    throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.Duplex));
            }
        }
        
        /// <summary>
        /// No read callbacks are registered; each type is read by a direct call from its parent's
        /// method.
        /// </summary>
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Adds each name the readers compare against to Reader.NameTable and stores the returned
        /// instance. The base class runs this before reading, and because comparisons are by
        /// reference, each text here must match the XML spelling exactly.
        /// </summary>
        protected override void InitIDs() {
            id9_Link = Reader.NameTable.Add(@"Link");
            id41_Item = Reader.NameTable.Add(@"IPv4NetworkInterfaceSetConfiguration");
            id3_Item = Reader.NameTable.Add(@"");
            id8_Enabled = Reader.NameTable.Add(@"Enabled");
            id30_Key = Reader.NameTable.Add(@"Key");
            id15_Dot3 = Reader.NameTable.Add(@"Dot3");
            id42_PrefixedIPv4Address = Reader.NameTable.Add(@"PrefixedIPv4Address");
            id25_Algorithm = Reader.NameTable.Add(@"Algorithm");
            id36_Manual = Reader.NameTable.Add(@"Manual");
            id29_Dot11PSKSet = Reader.NameTable.Add(@"Dot11PSKSet");
            id40_PrefixLength = Reader.NameTable.Add(@"PrefixLength");
            id13_Extension = Reader.NameTable.Add(@"Extension");
            id46_Duplex = Reader.NameTable.Add(@"Duplex");
            id20_Mode = Reader.NameTable.Add(@"Mode");
            id16_Dot11 = Reader.NameTable.Add(@"Dot11");
            id31_Passphrase = Reader.NameTable.Add(@"Passphrase");
            id38_PrefixedIPv6Address = Reader.NameTable.Add(@"PrefixedIPv6Address");
            id43_Item = Reader.NameTable.Add(@"NetworkInterfaceConnectionSetting");
            id1_SetNetworkInterfaces = Reader.NameTable.Add(@"SetNetworkInterfaces");
            id12_IPv6 = Reader.NameTable.Add(@"IPv6");
            id27_Dot1X = Reader.NameTable.Add(@"Dot1X");
            id4_InterfaceToken = Reader.NameTable.Add(@"InterfaceToken");
            id33_Dot3Configuration = Reader.NameTable.Add(@"Dot3Configuration");
            id11_IPv4 = Reader.NameTable.Add(@"IPv4");
            id44_AutoNegotiation = Reader.NameTable.Add(@"AutoNegotiation");
            id28_Item = Reader.NameTable.Add(@"Dot11SecurityConfigurationExtension");
            id23_Security = Reader.NameTable.Add(@"Security");
            id18_Dot11Configuration = Reader.NameTable.Add(@"Dot11Configuration");
            id17_Item = Reader.NameTable.Add(@"NetworkInterfaceSetConfigurationExtension2");
            id37_DHCP = Reader.NameTable.Add(@"DHCP");
            id32_Dot11PSKSetExtension = Reader.NameTable.Add(@"Dot11PSKSetExtension");
            id5_NetworkInterface = Reader.NameTable.Add(@"NetworkInterface");
            id24_Dot11SecurityConfiguration = Reader.NameTable.Add(@"Dot11SecurityConfiguration");
            id26_PSK = Reader.NameTable.Add(@"PSK");
            // The two namespace names: id2_Item is checked on the root and its direct children,
            // and id7_Item on every nested element and type name.
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/device/wsdl");
            id7_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            id14_Item = Reader.NameTable.Add(@"NetworkInterfaceSetConfigurationExtension");
            id6_Item = Reader.NameTable.Add(@"NetworkInterfaceSetConfiguration");
            id45_Speed = Reader.NameTable.Add(@"Speed");
            id19_SSID = Reader.NameTable.Add(@"SSID");
            id39_Address = Reader.NameTable.Add(@"Address");
            id21_Alias = Reader.NameTable.Add(@"Alias");
            id10_MTU = Reader.NameTable.Add(@"MTU");
            id22_Priority = Reader.NameTable.Add(@"Priority");
            id35_AcceptRouterAdvert = Reader.NameTable.Add(@"AcceptRouterAdvert");
            id34_Item = Reader.NameTable.Add(@"IPv6NetworkInterfaceSetConfiguration");
        }
    }
}
