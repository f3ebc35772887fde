/*
 * Builds a GetServiceCapabilitiesResponse object graph from XML by walking the base class's
 * XmlReader. Read8 is the public entry point: it checks the root element and hands it to Read7.
 * Read7 reads the single Capabilities child through Read6, and Read6 sends the Network, Security,
 * System and Misc children to Read2, Read3, Read4 and Read5. Those four leaf readers take all
 * their data from attributes, converting values with XmlConvert, setting the matching Specified
 * flags and gathering unrecognised attributes into AnyAttr, while any child content goes to
 * UnknownNode. Every name test uses the strings cached by InitIDs, so InitIDs must run against the
 * same reader before any Read method.
 */
namespace Ion.Services.Web.OnVif.Device.Serializers.GetServiceCapabilitiesResponse {
    using Ion.Services.Web.OnVif.Device;
    using System;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Derives from XmlSerializationReader, so Reader, Document, UnknownNode, ReadEndElement and
    /// the array helpers all come from the base class. Each Read method expects the reader to sit
    /// on the start tag of its element. It leaves the reader just past that element's end tag, or
    /// just past the tag itself when the element is self-closing.
    /// </summary>
    public class XmlSerializationReaderGetServiceCapabilitiesResponse : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Each idN_ field holds the copy of one XML local name or namespace that InitIDs added to
        /// the reader's NameTable. Every field is null until InitIDs runs, and any comparison made
        /// before then fails to match.
        /// </summary>
        private string id45_Dot1XConfigurations;
        
        private string id3_Item;
        
        private string id6_Network;
        
        private string id31_RemoteUserHandling;
        
        private string id38_SupportedEAPMethods;
        
        private string id30_Dot1X;
        
        private string id46_HostnameFromDHCP;
        
        private string id44_Dot11Configuration;
        
        private string id48_DHCPv6;
        
        private string id43_DynDNS;
        
        private string id14_DiscoveryBye;
        
        private string id9_Misc;
        
        private string id24_TLS10;
        
        private string id35_UsernameToken;
        
        private string id41_ZeroConfiguration;
        
        private string id34_KerberosToken;
        
        private string id33_SAMLToken;
        
        private string id15_RemoteDiscovery;
        
        private string id22_HttpSupportInformation;
        
        private string id22_GeoLocationEntries;
        
        private string id22_AutoGeo;
        
        private string id12_SystemCapabilities;
        
        private string id20_HttpSystemBackup;
        
        private string id32_X509Token;
        
        private string id27_OnboardKeyGeneration;
        
        private string id13_DiscoveryResolve;
        
        private string id28_AccessPolicyConfig;
        
        private string id7_Security;
        
        private string id1_GetServiceCapabilitiesResponse;
        
        private string id29_DefaultAccessPolicy;
        
        private string id37_RELToken;
        
        private string id10_MiscCapabilities;
        
        private string id11_AuxiliaryCommands;
        
        private string id39_NetworkCapabilities;
        
        private string id42_IPVersion6;
        
        private string id17_SystemLogging;
        
        private string id4_Capabilities;
        
        private string id2_Item;
        
        private string id5_DeviceServiceCapabilities;
        
        private string id16_SystemBackup;
        
        private string id21_HttpSystemLogging;
        
        private string id8_System;
        
        private string id23_SecurityCapabilities;
        
        private string id25_TLS11;
        
        private string id26_TLS12;
        
        private string id36_HttpDigest;
        
        private string id40_IPFilter;
        
        private string id47_NTP;
        
        private string id19_HttpFirmwareUpgrade;
        
        private string id18_FirmwareUpgrade;
        
        /// <summary>
        /// Entry point. It returns the parsed response as an object, or null when the reader is not
        /// on an element after skipping leading non-content nodes. A root element with the wrong
        /// name or namespace throws instead of returning.
        /// </summary>
        public object Read8_GetServiceCapabilitiesResponse() {
            object o = null;
            // Skips whitespace, comments and processing instructions so that the NodeType test
            // below sees the first real content node.
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // The root must match both the local name in id1_GetServiceCapabilitiesResponse
                // and the namespace in id2_Item. A matching local name in a different namespace
                // falls through to the throw.
                if (((Reader.LocalName == id1_GetServiceCapabilitiesResponse) 
                            && (Reader.NamespaceURI == id2_Item))) {
                    // Both flags are false, so Read7 skips the xsi:nil and xsi:type handling and
                    // reads the element directly.
                    o = Read7_GetServiceCapabilitiesResponse(false, false);
                }
                else {
                    // Unlike unexpected children further down, which are passed to UnknownNode, a
                    // wrong root element ends the read with an exception.
                    throw CreateUnknownNodeException();
                }
            }
            else {
                // Reached when MoveToContent lands on something other than an element, such as the
                // end of input. The node goes to UnknownNode together with the expected qualified
                // name, and o stays null, so the caller gets null back.
                UnknownNode(null, "http://www.onvif.org/ver10/device/wsdl:GetServiceCapabilitiesRespo" +
                        "nse");
            }
            return ((object)(o));
        }
        
        /// <summary>
        /// Reads one response element and fills its Capabilities property. Every call in this class
        /// passes false for both flags, so the nil and xsi:type branches below are never taken
        /// here. They only matter if a new caller passes true.
        /// </summary>
        private Ion.Services.Web.OnVif.Device.GetServiceCapabilitiesResponse Read7_GetServiceCapabilitiesResponse(bool isNullable, bool checkType) {
            // With checkType true, GetXsiType reads any xsi:type attribute on the current element.
            // With false, xsiType stays null and the type test is skipped.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            // An xsi:type that is present must match id3_Item in the id2_Item namespace, otherwise
            // an unknown-type exception is thrown before any object is created.
            if ((checkType && (xsiType != null))) {
                    if (((xsiType.Name != id3_Item) 
                                || (xsiType.Namespace != id2_Item))) {
                        throw CreateUnknownTypeException(xsiType);
                    }
                }
            // Only reachable when isNullable was true and ReadNull reported an xsi:nil element. In
            // that case no object is built.
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Device.GetServiceCapabilitiesResponse o;
            o = new Ion.Services.Web.OnVif.Device.GetServiceCapabilitiesResponse();
            // One slot per expected child. Slot 0 is set once Capabilities has been read, so a
            // second Capabilities element is treated as unknown and does not overwrite the first.
            bool[] paramsRead = new bool[1];
            // The response element defines no attributes of its own, so every attribute other than
            // a namespace declaration is reported to UnknownNode with o as the target object.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            // Moves back from the last attribute to the element node. IsEmptyElement and
            // ReadStartElement need this position to work on the element itself.
            Reader.MoveToElement();
            // A self-closing response, such as an empty GetServiceCapabilitiesResponse tag, has no
            // end tag. Skip moves past it and the object comes back with Capabilities left as the
            // constructor set it.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            // Consumes the start tag so the loop below starts on the first child. MoveToContent
            // then skips any whitespace between the tags.
            Reader.ReadStartElement();
            Reader.MoveToContent();
            // whileIterations0 and readerCount0 are the state that CheckReaderCount uses to detect
            // a loop pass that leaves the reader where it was.
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            // Runs until the element's closing tag, or until the reader reaches None at the end of
            // input, so truncated XML stops the loop instead of spinning.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // The Capabilities child is accepted only when its name and namespace match
                    // and it has not been read before.
                    if (((!paramsRead[0] 
                                && (Reader.LocalName == id4_Capabilities)) 
                                && (Reader.NamespaceURI == id2_Item))) {
                        o.Capabilities = Read6_DeviceServiceCapabilities(false, false);
                        paramsRead[0] = true;
                    }
                    else {
                        // Any other element, or a repeated Capabilities, is handed to UnknownNode
                        // with the expected name. UnknownNode consumes the node so the loop can
                        // advance.
                        UnknownNode(((object)(o)), "http://www.onvif.org/ver10/device/wsdl:Capabilities");
                    }
                }
                else {
                    // Text and other non-element nodes inside the response are treated like
                    // unknown elements.
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/device/wsdl:Capabilities");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Consumes the closing tag matched by the earlier ReadStartElement, leaving the reader
            // after the whole response.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads the capabilities container. Its four children may appear in any order, each at
        /// most once, and each goes to its own leaf reader. A missing child leaves that property as
        /// the constructor set it.
        /// </summary>
        private Ion.Services.Web.OnVif.Device.DeviceServiceCapabilities Read6_DeviceServiceCapabilities(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if ((checkType && (xsiType != null))) {
                    if (((xsiType.Name != id5_DeviceServiceCapabilities) 
                                || (xsiType.Namespace != id2_Item))) {
                        throw CreateUnknownTypeException(xsiType);
                    }
                }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Device.DeviceServiceCapabilities o;
            o = new Ion.Services.Web.OnVif.Device.DeviceServiceCapabilities();
            // paramsRead slots: 0 for Network, 1 for Security, 2 for System, 3 for Misc. A child
            // whose slot is already set falls through to UnknownNode.
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            // A self-closing container returns with all four properties unset and no end tag to
            // read.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // The whole if/else chain is checked again on every pass, which is why the
                    // order of the children does not matter. For example, Misc then Network fills
                    // slot 3 and then slot 0.
                    if (((!paramsRead[0] 
                                && (Reader.LocalName == id6_Network)) 
                                && (Reader.NamespaceURI == id2_Item))) {
                        o.Network = Read2_NetworkCapabilities1(false, false);
                        paramsRead[0] = true;
                    }
                    else if (((!paramsRead[1] 
                                && (Reader.LocalName == id7_Security)) 
                                && (Reader.NamespaceURI == id2_Item))) {
                        o.Security = Read3_SecurityCapabilities1(false, false);
                        paramsRead[1] = true;
                    }
                    else if (((!paramsRead[2] 
                                && (Reader.LocalName == id8_System)) 
                                && (Reader.NamespaceURI == id2_Item))) {
                        o.System = Read4_SystemCapabilities1(false, false);
                        paramsRead[2] = true;
                    }
                    else if (((!paramsRead[3] 
                                && (Reader.LocalName == id9_Misc)) 
                                && (Reader.NamespaceURI == id2_Item))) {
                        o.Misc = Read5_MiscCapabilities(false, false);
                        paramsRead[3] = true;
                    }
                    else {
                        // The expected-names list passed to UnknownNode covers all four children,
                        // whichever of them is already read.
                        UnknownNode(((object)(o)), "http://www.onvif.org/ver10/device/wsdl:Network, http://www.onvif.org/ver" +
                                "10/device/wsdl:Security, http://www.onvif.org/ver10/device/wsdl:System, http" +
                                "://www.onvif.org/ver10/device/wsdl:Misc");
                    }
                }
                else {
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/device/wsdl:Network, http://www.onvif.org/ver" +
                            "10/device/wsdl:Security, http://www.onvif.org/ver10/device/wsdl:System, http" +
                            "://www.onvif.org/ver10/device/wsdl:Misc");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads the Misc element. It takes its data only from attributes: AuxiliaryCommands
        /// becomes a string array, and every other attribute that is not a namespace declaration is
        /// stored in AnyAttr. Any child content is passed to UnknownNode.
        /// </summary>
        private Ion.Services.Web.OnVif.Device.MiscCapabilities Read5_MiscCapabilities(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if ((checkType && (xsiType != null))) {
                    if (((xsiType.Name != id10_MiscCapabilities) 
                                || (xsiType.Namespace != id2_Item))) {
                        throw CreateUnknownTypeException(xsiType);
                    }
                }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Device.MiscCapabilities o;
            o = new Ion.Services.Web.OnVif.Device.MiscCapabilities();
            // a_0 and ca_0 act as a growable buffer and its count for the command tokens. attrs
            // and attrCount do the same for leftover attributes.
            string[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] attrs = null;
            int attrCount = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                // This branch has no paramsRead check, so it appends tokens rather than marking
                // the attribute as read once.
                if (((Reader.LocalName == id11_AuxiliaryCommands) 
                            && (Reader.NamespaceURI == id3_Item))) {
                    // Split with a null separator breaks the value on whitespace. For
                    // AuxiliaryCommands="a b", p6_0 is {"a","b"}. EnsureArrayIndex grows a_0
                    // whenever index ca_0 would fall outside it, and ca_0 ends at 2.
                    string[] p6_0 = Reader.Value.Split(null);
                    for (int ip6_0 = 0; (ip6_0 < p6_0.Length); ip6_0 = (ip6_0 + 1)) {
                        a_0 = ((string[])(EnsureArrayIndex(a_0, ca_0, typeof(string))));
                        a_0[ca_0++] = p6_0[ip6_0];
                    }
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    // Document.ReadNode turns the current attribute into a standalone
                    // XmlAttribute. It is then passed through ParseWsdlArrayType and appended to
                    // attrs, which grows in the same way as a_0.
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    attrs = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(attrs, attrCount, typeof(System.Xml.XmlAttribute))));
                    attrs[attrCount++] = attr;
                }
            }
            // ShrinkArray trims each buffer to its count. With isNullable true, a buffer that was
            // never allocated stays null, so an element without such attributes leaves the
            // property null rather than holding an empty array.
            o.AuxiliaryCommands = ((string[])(ShrinkArray(a_0, ca_0, typeof(string), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrs, attrCount, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // The properties are assigned before this check so that the self-closing path returns
            // with them already filled.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AuxiliaryCommands = ((string[])(ShrinkArray(a_0, ca_0, typeof(string), true)));
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrs, attrCount, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = ReaderCount;
            // Misc defines no child elements. Every element or text node inside it goes to
            // UnknownNode with an empty expected-name list.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    UnknownNode(((object)(o)), "");
                }
                else {
                    UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            // Assigned again after the child loop, with the same buffers, just before the end tag
            // is consumed.
            o.AuxiliaryCommands = ((string[])(ShrinkArray(a_0, ca_0, typeof(string), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrs, attrCount, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads the System element, which is built entirely from its attributes: eleven booleans,
        /// one integer (GeoLocationEntries) and one string (AutoGeo). Unmatched attributes are
        /// gathered into AnyAttr, and any child content is passed to UnknownNode.
        /// </summary>
        private Ion.Services.Web.OnVif.Device.SystemCapabilities1 Read4_SystemCapabilities1(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if ((checkType && (xsiType != null))) {
                    if (((xsiType.Name != id12_SystemCapabilities) 
                                || (xsiType.Namespace != id2_Item))) {
                        throw CreateUnknownTypeException(xsiType);
                    }
                }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Device.SystemCapabilities1 o;
            o = new Ion.Services.Web.OnVif.Device.SystemCapabilities1();
            System.Xml.XmlAttribute[] attrs = null;
            int attrCount = 0;
            bool[] paramsRead = new bool[13];
            while (Reader.MoveToNextAttribute()) {
                // paramsRead slot N stands for the N-th attribute in this chain. An attribute is
                // accepted only when its local name matches and its namespace equals id3_Item.
                if (((!paramsRead[0] 
                            && (Reader.LocalName == id13_DiscoveryResolve)) 
                            && (Reader.NamespaceURI == id3_Item))) {
                    // XmlConvert.ToBoolean accepts "true", "false", "1" and "0" and throws
                    // FormatException on anything else. For example, DiscoveryResolve="1" gives
                    // true, and "yes" aborts the whole read.
                    o.DiscoveryResolve = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    // The Specified flag records that the attribute was present. Without it, an
                    // explicit false could not be told apart from an attribute that was missing. A
                    // missing attribute leaves both the value and the flag as the constructor set
                    // them.
                    o.DiscoveryResolveSpecified = true;
                    paramsRead[0] = true;
                }
                else if (((!paramsRead[1] 
                            && (Reader.LocalName == id14_DiscoveryBye)) 
                            && (Reader.NamespaceURI == id3_Item))) {
                    o.DiscoveryBye = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.DiscoveryByeSpecified = true;
                    paramsRead[1] = true;
                }
                else if (((!paramsRead[2] 
                            && (Reader.LocalName == id15_RemoteDiscovery)) 
                            && (Reader.NamespaceURI == id3_Item))) {
                    o.RemoteDiscovery = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.RemoteDiscoverySpecified = true;
                    paramsRead[2] = true;
                }
                else if (((!paramsRead[3] 
                            && (Reader.LocalName == id16_SystemBackup)) 
                            && (Reader.NamespaceURI == id3_Item))) {
                    o.SystemBackup = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.SystemBackupSpecified = true;
                    paramsRead[3] = true;
                }
                else if (((!paramsRead[4] 
                            && (Reader.LocalName == id17_SystemLogging)) 
                            && (Reader.NamespaceURI == id3_Item))) {
                    o.SystemLogging = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.SystemLoggingSpecified = true;
                    paramsRead[4] = true;
                }
                else if (((!paramsRead[5] 
                            && (Reader.LocalName == id18_FirmwareUpgrade)) 
                            && (Reader.NamespaceURI == id3_Item))) {
                    o.FirmwareUpgrade = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.FirmwareUpgradeSpecified = true;
                    paramsRead[5] = true;
                }
                else if (((!paramsRead[6] 
                            && (Reader.LocalName == id19_HttpFirmwareUpgrade)) 
                            && (Reader.NamespaceURI == id3_Item))) {
                    o.HttpFirmwareUpgrade = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.HttpFirmwareUpgradeSpecified = true;
                    paramsRead[6] = true;
                }
                else if (((!paramsRead[7] 
                            && (Reader.LocalName == id20_HttpSystemBackup)) 
                            && (Reader.NamespaceURI == id3_Item))) {
                    o.HttpSystemBackup = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.HttpSystemBackupSpecified = true;
                    paramsRead[7] = true;
                }
                else if (((!paramsRead[8] 
                            && (Reader.LocalName == id21_HttpSystemLogging)) 
                            && (Reader.NamespaceURI == id3_Item))) {
                    o.HttpSystemLogging = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.HttpSystemLoggingSpecified = true;
                    paramsRead[8] = true;
                }
                else if (((!paramsRead[9] 
                            && (Reader.LocalName == id22_HttpSupportInformation)) 
                            && (Reader.NamespaceURI == id3_Item))) {
                    o.HttpSupportInformation = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.HttpSupportInformationSpecified = true;
                    paramsRead[9] = true;
                }
                else if (((!paramsRead[10] 
                            && (Reader.LocalName == id22_GeoLocationEntries)) 
                            && (Reader.NamespaceURI == id3_Item))) {
                    // XmlConvert.ToInt32 parses an XML Schema int. A value outside the Int32
                    // range, or one with a fractional part, throws.
                    o.GeoLocationEntries = System.Xml.XmlConvert.ToInt32(Reader.Value);
                    o.GeoLocationEntriesSpecified = true;
                    paramsRead[10] = true;
                }
                else if (((!paramsRead[11] 
                            && (Reader.LocalName == id22_AutoGeo)) 
                            && (Reader.NamespaceURI == id3_Item))) {
                    // AutoGeo is kept as the raw attribute text without conversion, so any string,
                    // including an empty one, is accepted.
                    o.AutoGeo = Reader.Value;
                    o.AutoGeoSpecified = true;
                    paramsRead[11] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    // Unknown attributes are captured rather than rejected, so extra attributes
                    // from a newer schema are kept in AnyAttr.
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    attrs = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(attrs, attrCount, typeof(System.Xml.XmlAttribute))));
                    attrs[attrCount++] = attr;
                }
            }
            // With no unknown attributes, attrs was never allocated and AnyAttr stays null.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrs, attrCount, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrs, attrCount, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = ReaderCount;
            // Child content is not expected here either. Each node goes to UnknownNode and
            // CheckReaderCount guards against a pass that does not advance the reader.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    UnknownNode(((object)(o)), "");
                }
                else {
                    UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrs, attrCount, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads the Security element from its attributes: fourteen boolean flags, the
        /// SupportedEAPMethods integer list and unmatched attributes into AnyAttr. It follows the
        /// same attribute, empty-element and child-loop pattern as the other leaf readers.
        /// </summary>
        private Ion.Services.Web.OnVif.Device.SecurityCapabilities1 Read3_SecurityCapabilities1(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if ((checkType && (xsiType != null))) {
                    if (((xsiType.Name != id23_SecurityCapabilities) 
                                || (xsiType.Namespace != id2_Item))) {
                        throw CreateUnknownTypeException(xsiType);
                    }
                }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Device.SecurityCapabilities1 o;
            o = new Ion.Services.Web.OnVif.Device.SecurityCapabilities1();
            // a_x35_0 and ca_x35_0 are the buffer and count for the parsed EAP method numbers.
            // They are converted to a sized int array only after all attributes have been read.
            int[] a_x35_0 = null;
            int ca_x35_0 = 0;
            System.Xml.XmlAttribute[] attrs = null;
            int attrCount = 0;
            bool[] paramsRead = new bool[16];
            while (Reader.MoveToNextAttribute()) {
                // The XML attribute names here are the dotted forms stored in InitIDs, such as
                // "TLS1.0", while the properties use TLS10 and similar names. A renamed attribute
                // must be changed in InitIDs, not here.
                if (((!paramsRead[0] 
                            && (Reader.LocalName == id24_TLS10)) 
                            && (Reader.NamespaceURI == id3_Item))) {
                    o.TLS10 = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.TLS10Specified = true;
                    paramsRead[0] = true;
                }
                else if (((!paramsRead[1] 
                            && (Reader.LocalName == id25_TLS11)) 
                            && (Reader.NamespaceURI == id3_Item))) {
                    o.TLS11 = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.TLS11Specified = true;
                    paramsRead[1] = true;
                }
                else if (((!paramsRead[2] 
                            && (Reader.LocalName == id26_TLS12)) 
                            && (Reader.NamespaceURI == id3_Item))) {
                    o.TLS12 = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.TLS12Specified = true;
                    paramsRead[2] = true;
                }
                else if (((!paramsRead[3] 
                            && (Reader.LocalName == id27_OnboardKeyGeneration)) 
                            && (Reader.NamespaceURI == id3_Item))) {
                    o.OnboardKeyGeneration = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.OnboardKeyGenerationSpecified = true;
                    paramsRead[3] = true;
                }
                else if (((!paramsRead[4] 
                            && (Reader.LocalName == id28_AccessPolicyConfig)) 
                            && (Reader.NamespaceURI == id3_Item))) {
                    o.AccessPolicyConfig = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.AccessPolicyConfigSpecified = true;
                    paramsRead[4] = true;
                }
                else if (((!paramsRead[5] 
                            && (Reader.LocalName == id29_DefaultAccessPolicy)) 
                            && (Reader.NamespaceURI == id3_Item))) {
                    o.DefaultAccessPolicy = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.DefaultAccessPolicySpecified = true;
                    paramsRead[5] = true;
                }
                else if (((!paramsRead[6] 
                            && (Reader.LocalName == id30_Dot1X)) 
                            && (Reader.NamespaceURI == id3_Item))) {
                    o.Dot1X = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.Dot1XSpecified = true;
                    paramsRead[6] = true;
                }
                else if (((!paramsRead[7] 
                            && (Reader.LocalName == id31_RemoteUserHandling)) 
                            && (Reader.NamespaceURI == id3_Item))) {
                    o.RemoteUserHandling = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.RemoteUserHandlingSpecified = true;
                    paramsRead[7] = true;
                }
                else if (((!paramsRead[8] 
                            && (Reader.LocalName == id32_X509Token)) 
                            && (Reader.NamespaceURI == id3_Item))) {
                    o.X509Token = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.X509TokenSpecified = true;
                    paramsRead[8] = true;
                }
                else if (((!paramsRead[9] 
                            && (Reader.LocalName == id33_SAMLToken)) 
                            && (Reader.NamespaceURI == id3_Item))) {
                    o.SAMLToken = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.SAMLTokenSpecified = true;
                    paramsRead[9] = true;
                }
                else if (((!paramsRead[10] 
                            && (Reader.LocalName == id34_KerberosToken)) 
                            && (Reader.NamespaceURI == id3_Item))) {
                    o.KerberosToken = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.KerberosTokenSpecified = true;
                    paramsRead[10] = true;
                }
                else if (((!paramsRead[11] 
                            && (Reader.LocalName == id35_UsernameToken)) 
                            && (Reader.NamespaceURI == id3_Item))) {
                    o.UsernameToken = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.UsernameTokenSpecified = true;
                    paramsRead[11] = true;
                }
                else if (((!paramsRead[12] 
                            && (Reader.LocalName == id36_HttpDigest)) 
                            && (Reader.NamespaceURI == id3_Item))) {
                    o.HttpDigest = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.HttpDigestSpecified = true;
                    paramsRead[12] = true;
                }
                else if (((!paramsRead[13] 
                            && (Reader.LocalName == id37_RELToken)) 
                            && (Reader.NamespaceURI == id3_Item))) {
                    o.RELToken = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.RELTokenSpecified = true;
                    paramsRead[13] = true;
                }
                else if (((Reader.LocalName == id38_SupportedEAPMethods) 
                            && (Reader.NamespaceURI == id3_Item))) {
                    // SupportedEAPMethods has no paramsRead slot or Specified flag. The value is
                    // split on whitespace and each token is parsed as an int, so "13 25" gives
                    // a_x35_0 holding 13 and 25 with ca_x35_0 at 2. A non-numeric token throws
                    // FormatException.
                    string[] p6_x35_0 = Reader.Value.Split(null);
                    for (int ip6_x35_0 = 0; (ip6_x35_0 < p6_x35_0.Length); ip6_x35_0 = (ip6_x35_0 + 1)) {
                        a_x35_0 = ((int[])(EnsureArrayIndex(a_x35_0, ca_x35_0, typeof(int))));
                        a_x35_0[ca_x35_0++] = System.Xml.XmlConvert.ToInt32(p6_x35_0[ip6_x35_0]);
                    }
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    attrs = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(attrs, attrCount, typeof(System.Xml.XmlAttribute))));
                    attrs[attrCount++] = attr;
                }
            }
            // The int buffer is trimmed to ca_x35_0 entries. When the attribute was absent, the
            // property stays null.
            o.SupportedEAPMethods = ((int[])(ShrinkArray(a_x35_0, ca_x35_0, typeof(int), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrs, attrCount, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.SupportedEAPMethods = ((int[])(ShrinkArray(a_x35_0, ca_x35_0, typeof(int), true)));
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrs, attrCount, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations4 = 0;
            int readerCount4 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    UnknownNode(((object)(o)), "");
                }
                else {
                    UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            o.SupportedEAPMethods = ((int[])(ShrinkArray(a_x35_0, ca_x35_0, typeof(int), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrs, attrCount, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads the Network element from its attributes: seven booleans, plus Dot1XConfigurations
        /// and NTP as integers, and leftover attributes in AnyAttr. Any child content is passed to
        /// UnknownNode.
        /// </summary>
        private Ion.Services.Web.OnVif.Device.NetworkCapabilities1 Read2_NetworkCapabilities1(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if ((checkType && (xsiType != null))) {
                    if (((xsiType.Name != id39_NetworkCapabilities) 
                                || (xsiType.Namespace != id2_Item))) {
                        throw CreateUnknownTypeException(xsiType);
                    }
                }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Device.NetworkCapabilities1 o;
            o = new Ion.Services.Web.OnVif.Device.NetworkCapabilities1();
            System.Xml.XmlAttribute[] attrs = null;
            int attrCount = 0;
            bool[] paramsRead = new bool[10];
            while (Reader.MoveToNextAttribute()) {
                if (((!paramsRead[0] 
                            && (Reader.LocalName == id40_IPFilter)) 
                            && (Reader.NamespaceURI == id3_Item))) {
                    o.IPFilter = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.IPFilterSpecified = true;
                    paramsRead[0] = true;
                }
                else if (((!paramsRead[1] 
                            && (Reader.LocalName == id41_ZeroConfiguration)) 
                            && (Reader.NamespaceURI == id3_Item))) {
                    o.ZeroConfiguration = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.ZeroConfigurationSpecified = true;
                    paramsRead[1] = true;
                }
                else if (((!paramsRead[2] 
                            && (Reader.LocalName == id42_IPVersion6)) 
                            && (Reader.NamespaceURI == id3_Item))) {
                    o.IPVersion6 = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.IPVersion6Specified = true;
                    paramsRead[2] = true;
                }
                else if (((!paramsRead[3] 
                            && (Reader.LocalName == id43_DynDNS)) 
                            && (Reader.NamespaceURI == id3_Item))) {
                    o.DynDNS = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.DynDNSSpecified = true;
                    paramsRead[3] = true;
                }
                else if (((!paramsRead[4] 
                            && (Reader.LocalName == id44_Dot11Configuration)) 
                            && (Reader.NamespaceURI == id3_Item))) {
                    o.Dot11Configuration = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.Dot11ConfigurationSpecified = true;
                    paramsRead[4] = true;
                }
                else if (((!paramsRead[5] 
                            && (Reader.LocalName == id45_Dot1XConfigurations)) 
                            && (Reader.NamespaceURI == id3_Item))) {
                    // Parsed with XmlConvert.ToInt32, unlike the boolean flags around it. A
                    // boolean-looking value such as "true" throws here.
                    o.Dot1XConfigurations = System.Xml.XmlConvert.ToInt32(Reader.Value);
                    o.Dot1XConfigurationsSpecified = true;
                    paramsRead[5] = true;
                }
                else if (((!paramsRead[6] 
                            && (Reader.LocalName == id46_HostnameFromDHCP)) 
                            && (Reader.NamespaceURI == id3_Item))) {
                    o.HostnameFromDHCP = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.HostnameFromDHCPSpecified = true;
                    paramsRead[6] = true;
                }
                else if (((!paramsRead[7] 
                            && (Reader.LocalName == id47_NTP)) 
                            && (Reader.NamespaceURI == id3_Item))) {
                    // NTP is parsed as an integer, not a boolean, so "1" is accepted and "true"
                    // throws.
                    o.NTP = System.Xml.XmlConvert.ToInt32(Reader.Value);
                    o.NTPSpecified = true;
                    paramsRead[7] = true;
                }
                else if (((!paramsRead[8] 
                            && (Reader.LocalName == id48_DHCPv6)) 
                            && (Reader.NamespaceURI == id3_Item))) {
                    o.DHCPv6 = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.DHCPv6Specified = true;
                    paramsRead[8] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    // As in the other leaf readers, unmatched attributes are copied into
                    // XmlAttribute nodes and collected for AnyAttr.
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    attrs = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(attrs, attrCount, typeof(System.Xml.XmlAttribute))));
                    attrs[attrCount++] = attr;
                }
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrs, attrCount, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrs, attrCount, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations5 = 0;
            int readerCount5 = ReaderCount;
            // The same guarded loop as in the other leaf readers. Network has no recognised
            // children, so any element or text inside it is passed to UnknownNode.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    UnknownNode(((object)(o)), "");
                }
                else {
                    UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations5, ref readerCount5);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrs, attrCount, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Registers no type callbacks, so reading depends only on the Read methods in this class.
        /// </summary>
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Adds each name to the reader's NameTable and keeps the returned copy. LocalName and
        /// NamespaceURI come back from that same table, so the == tests in the Read methods usually
        /// succeed on the fast reference check. The base class calls this when it is bound to a
        /// reader, before any Read method is used.
        /// </summary>
        protected override void InitIDs() {
            id45_Dot1XConfigurations = Reader.NameTable.Add("Dot1XConfigurations");
            // id3_Item is the namespace every leaf attribute must carry. It is also the type name
            // Read7 accepts for xsi:type.
            id3_Item = Reader.NameTable.Add("");
            id6_Network = Reader.NameTable.Add("Network");
            id31_RemoteUserHandling = Reader.NameTable.Add("RemoteUserHandling");
            id38_SupportedEAPMethods = Reader.NameTable.Add("SupportedEAPMethods");
            id30_Dot1X = Reader.NameTable.Add("Dot1X");
            id46_HostnameFromDHCP = Reader.NameTable.Add("HostnameFromDHCP");
            id44_Dot11Configuration = Reader.NameTable.Add("Dot11Configuration");
            id48_DHCPv6 = Reader.NameTable.Add("DHCPv6");
            id43_DynDNS = Reader.NameTable.Add("DynDNS");
            id14_DiscoveryBye = Reader.NameTable.Add("DiscoveryBye");
            id9_Misc = Reader.NameTable.Add("Misc");
            // The stored names contain dots, as in "TLS1.0" and "X.509Token", and must match the
            // attribute names in the XML exactly, since comparison is by ordinal string equality.
            id24_TLS10 = Reader.NameTable.Add("TLS1.0");
            id35_UsernameToken = Reader.NameTable.Add("UsernameToken");
            id41_ZeroConfiguration = Reader.NameTable.Add("ZeroConfiguration");
            id34_KerberosToken = Reader.NameTable.Add("KerberosToken");
            id33_SAMLToken = Reader.NameTable.Add("SAMLToken");
            id15_RemoteDiscovery = Reader.NameTable.Add("RemoteDiscovery");
            id22_HttpSupportInformation = Reader.NameTable.Add("HttpSupportInformation");
            id22_GeoLocationEntries = Reader.NameTable.Add("GeoLocationEntries");
            id22_AutoGeo = Reader.NameTable.Add("AutoGeo");
            id12_SystemCapabilities = Reader.NameTable.Add("SystemCapabilities");
            id20_HttpSystemBackup = Reader.NameTable.Add("HttpSystemBackup");
            id32_X509Token = Reader.NameTable.Add("X.509Token");
            id27_OnboardKeyGeneration = Reader.NameTable.Add("OnboardKeyGeneration");
            id13_DiscoveryResolve = Reader.NameTable.Add("DiscoveryResolve");
            id28_AccessPolicyConfig = Reader.NameTable.Add("AccessPolicyConfig");
            id7_Security = Reader.NameTable.Add("Security");
            id1_GetServiceCapabilitiesResponse = Reader.NameTable.Add("GetServiceCapabilitiesResponse");
            id29_DefaultAccessPolicy = Reader.NameTable.Add("DefaultAccessPolicy");
            id37_RELToken = Reader.NameTable.Add("RELToken");
            id10_MiscCapabilities = Reader.NameTable.Add("MiscCapabilities");
            id11_AuxiliaryCommands = Reader.NameTable.Add("AuxiliaryCommands");
            id39_NetworkCapabilities = Reader.NameTable.Add("NetworkCapabilities");
            id42_IPVersion6 = Reader.NameTable.Add("IPVersion6");
            id17_SystemLogging = Reader.NameTable.Add("SystemLogging");
            id4_Capabilities = Reader.NameTable.Add("Capabilities");
            // id2_Item is the namespace that the root, Capabilities and the four container
            // elements must carry for their names to match.
            id2_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/device/wsdl");
            id5_DeviceServiceCapabilities = Reader.NameTable.Add("DeviceServiceCapabilities");
            id16_SystemBackup = Reader.NameTable.Add("SystemBackup");
            id21_HttpSystemLogging = Reader.NameTable.Add("HttpSystemLogging");
            id8_System = Reader.NameTable.Add("System");
            id23_SecurityCapabilities = Reader.NameTable.Add("SecurityCapabilities");
            id25_TLS11 = Reader.NameTable.Add("TLS1.1");
            id26_TLS12 = Reader.NameTable.Add("TLS1.2");
            id36_HttpDigest = Reader.NameTable.Add("HttpDigest");
            id40_IPFilter = Reader.NameTable.Add("IPFilter");
            id47_NTP = Reader.NameTable.Add("NTP");
            id19_HttpFirmwareUpgrade = Reader.NameTable.Add("HttpFirmwareUpgrade");
            id18_FirmwareUpgrade = Reader.NameTable.Add("FirmwareUpgrade");
        }
        
        /// <summary>
        /// The constructor does nothing. The instance has no reader until the base class is
        /// initialised with one, and the Read methods cannot be used before then.
        /// </summary>
        public XmlSerializationReaderGetServiceCapabilitiesResponse() {
        }
    }
}
