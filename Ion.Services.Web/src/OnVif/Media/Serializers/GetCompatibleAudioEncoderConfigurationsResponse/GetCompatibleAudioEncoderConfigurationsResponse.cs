/*
 * Reads a GetCompatibleAudioEncoderConfigurationsResponse from XML and wraps that reader in
 * serializer classes. Read75_Item checks the root element and passes it to Read74_Item. That
 * method collects each Configurations child through Read73_AudioEncoderConfiguration, which goes
 * on to Read4_MulticastConfiguration and Read3_IPAddress, and maps enum text with
 * Read72_AudioEncoding and Read2_IPType. Every name test compares string references against fields
 * that InitIDs fills from the reader's NameTable, so InitIDs must run before any Read method.
 * XmlSerializerContract and GetCompatibleAudioEncoderConfigurationsResponseSerializer tie this
 * reader, and a matching writer class, to the single supported type.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetCompatibleAudioEncoderConfigurationsResponse {
    
    public class XmlSerializationReaderGetCompatibleAudioEncoderConfigurationsResponse : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// The id fields hold name and namespace strings atomized in the reader's NameTable. This
        /// lets the Read methods compare them with == on references instead of comparing
        /// characters.
        /// </summary>
        private string id13_Multicast;
        
        private string id17_Port;
        
        private string id5_AudioEncoderConfiguration;
        
        private string id20_IPAddress;
        
        private string id16_Address;
        
        private string id14_SessionTimeout;
        
        private string id15_MulticastConfiguration;
        
        private string id21_Type;
        
        private string id10_Encoding;
        
        private string id7_token;
        
        private string id3_Item;
        
        private string id2_Item;
        
        private string id4_Configurations;
        
        private string id12_SampleRate;
        
        private string id11_Bitrate;
        
        private string id1_Item;
        
        private string id8_Name;
        
        private string id9_UseCount;
        
        private string id22_IPv4Address;
        
        private string id18_TTL;
        
        private string id19_AutoStart;
        
        private string id23_IPv6Address;

        private string id6_Item;

        /// <summary>
        /// Returns null without throwing when the reader is not on an element, for example at end
        /// of input. In that case the node goes to UnknownNode.
        /// </summary>
        public object Read75_Item() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // The root must be a GetCompatibleAudioEncoderConfigurationsResponse element in
                // the media WSDL namespace. Any other element name throws.
                if (((object)(Reader.LocalName) == (object)this.id1_Item) && ((object)(Reader.NamespaceURI) == (object)this.id2_Item)) {
                    o = this.Read74_Item(false, false);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                this.UnknownNode(null, @"http://www.onvif.org/ver10/media/wsdl:GetCompatibleAudioEncoderConfigurationsResponse");
            }
            return (object)o;
        }

        /// <summary>
        /// Called with both flags false, so xsi:nil and xsi:type are not checked at the root. The
        /// flags only matter if another caller passes true.
        /// </summary>
        private Ion.Services.Web.OnVif.Media.GetCompatibleAudioEncoderConfigurationsResponse Read74_Item(bool isNullable, bool checkType) {
            // The type test passes when no xsi:type is present. If one is present, its name must
            // be id3_Item in namespace id2_Item, or reading stops with an exception.
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                if (((object)(xsiType) == null)) {
                }
                else {
                    if ((((object)(xsiType.Name) != (object)this.id3_Item) 
                                || ((object)(xsiType.Namespace) != (object)this.id2_Item))) {
                        throw this.CreateUnknownTypeException(xsiType);
                    }
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Media.GetCompatibleAudioEncoderConfigurationsResponse o = new Ion.Services.Web.OnVif.Media.GetCompatibleAudioEncoderConfigurationsResponse();
            Ion.Services.Web.OnVif.Common.AudioEncoderConfiguration[] a_0 = null;
            int ca_0 = 0;
            // The one flag in paramsRead is never set here. Configurations may repeat, so nothing
            // limits it to one read.
            bool[] paramsRead = new bool[1];
            // The root accepts no attributes of its own. Namespace declarations are ignored, and
            // every other attribute goes to UnknownNode.
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            // For an empty root such as <GetCompatibleAudioEncoderConfigurationsResponse/>, no
            // configurations were gathered, so ShrinkArray with its last argument true leaves
            // Configurations null rather than an empty array.
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                o.Configurations = ((Ion.Services.Web.OnVif.Common.AudioEncoderConfiguration[])(this.ShrinkArray(((System.Array)(a_0)), ca_0, typeof(Ion.Services.Web.OnVif.Common.AudioEncoderConfiguration), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = this.ReaderCount;
            // The loop ends at the root's end tag, or at None if the input ends first.
            while ((Reader.NodeType != System.Xml.XmlNodeType.EndElement) && (Reader.NodeType != System.Xml.XmlNodeType.None)) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Each matching child is added to a buffer that EnsureArrayIndex grows when
                    // ca_0 reaches its length. For example, three Configurations children leave
                    // ca_0 at 3.
                    if (((object)(Reader.LocalName) == (object)this.id4_Configurations) && ((object)(Reader.NamespaceURI) == (object)this.id2_Item)) {
                        a_0 = ((Ion.Services.Web.OnVif.Common.AudioEncoderConfiguration[])(this.EnsureArrayIndex(((System.Array)(a_0)), ca_0, typeof(Ion.Services.Web.OnVif.Common.AudioEncoderConfiguration))));
                        a_0[ca_0++] = this.Read73_AudioEncoderConfiguration(false, false);
                    }
                    else {
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/media/wsdl:Configurations");
                    }
                }
                else {
                    // Text, comments and other non-element nodes between children are passed to
                    // UnknownNode, not stored.
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/media/wsdl:Configurations");
                }
                Reader.MoveToContent();
                // CheckReaderCount stops the loop if an iteration leaves the reader where it was,
                // so a node no branch consumes cannot loop forever.
                this.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // ShrinkArray trims the buffer to exactly ca_0 entries. With three children,
            // Configurations gets an array of length 3 whatever the buffer's capacity.
            o.Configurations = ((Ion.Services.Web.OnVif.Common.AudioEncoderConfiguration[])(this.ShrinkArray(((System.Array)(a_0)), ca_0, typeof(Ion.Services.Web.OnVif.Common.AudioEncoderConfiguration), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds one AudioEncoderConfiguration. Child elements are matched in the ONVIF schema
        /// namespace held by id6_Item, even though the enclosing Configurations element sits in the
        /// media namespace.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.AudioEncoderConfiguration Read73_AudioEncoderConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                if (((object)(xsiType) == null)) {
                }
                else {
                    if ((((object)(xsiType.Name) != (object)this.id5_AudioEncoderConfiguration) 
                                || ((object)(xsiType.Namespace) != (object)this.id6_Item))) {
                        throw this.CreateUnknownTypeException(xsiType);
                    }
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.AudioEncoderConfiguration o = new Ion.Services.Web.OnVif.Common.AudioEncoderConfiguration();
            System.Xml.XmlElement[] a_11 = null;
            int ca_11 = 0;
            System.Xml.XmlAttribute[] a_14 = null;
            int ca_14 = 0;
            bool[] paramsRead = new bool[10];
            // The token attribute is matched in the namespace held by id3_Item. Every other
            // attribute that is not a namespace declaration is read as an XmlAttribute node and
            // kept, so it can be written back later.
            while (this.Reader.MoveToNextAttribute()) {
                if ((!paramsRead[2]
                            && ((object)(Reader.LocalName) == (object)this.id7_token))
                            && ((object)(Reader.NamespaceURI) == (object)this.id3_Item)) {
                    o.token = Reader.Value;
                    paramsRead[2] = true;
                }
                else {
                    if (!this.IsXmlnsAttribute(Reader.Name)) {
                        // Document.ReadNode copies the current attribute into the serializer's
                        // XmlDocument, so the stored node stays valid after the reader moves on.
                        System.Xml.XmlAttribute attr31 = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                        this.ParseWsdlArrayType(attr31);
                        a_14 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(((System.Array)(a_14)), ca_14, typeof(System.Xml.XmlAttribute))));
                        a_14[ca_14++] = attr31;
                    }
                }
            }
            // At this point only attributes have been read. AnyAttr holds the extra attributes,
            // and Any is null because no child elements have been seen yet.
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_11)), ca_11, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_14)), ca_14, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            // A self-closing element keeps only what its attributes supplied. Name, UseCount and
            // the other child-based members stay at their defaults.
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_14)), ca_14, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_11)), ca_11, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations11 = 0;
            int readerCount11 = this.ReaderCount;
            // The elements are not checked for order. Each known child is matched by name wherever
            // it appears, and paramsRead keeps each one to its first occurrence.
            while ((Reader.NodeType != System.Xml.XmlNodeType.EndElement) && (Reader.NodeType != System.Xml.XmlNodeType.None)) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Because of paramsRead, a second <Name> does not overwrite the first. It
                    // fails this test, drops through the other tests and ends up in Any. The same
                    // holds for each known element.
                    if (((!paramsRead[0]
                                && ((object)(Reader.LocalName) == (object)this.id8_Name))
                                && ((object)(Reader.NamespaceURI) == (object)this.id6_Item))) {
                        o.Name = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else {
                        if (((!paramsRead[1]
                                    && ((object)(Reader.LocalName) == (object)this.id9_UseCount))
                                    && ((object)(Reader.NamespaceURI) == (object)this.id6_Item))) {
                            // XmlConvert.ToInt32 needs xsd:int text. "64" gives 64, while "abc"
                            // throws a FormatException and "3000000000" throws an
                            // OverflowException, which ends the whole read.
                            o.UseCount = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else {
                            if (((!paramsRead[3]
                                        && ((object)(Reader.LocalName) == (object)this.id10_Encoding))
                                        && ((object)(Reader.NamespaceURI) == (object)this.id6_Item))) {
                                // The encoding text must match a case exactly. For example, "G711"
                                // maps to G711 and "g711" throws.
                                o.Encoding = this.Read72_AudioEncoding(Reader.ReadElementString());
                                paramsRead[3] = true;
                            }
                            else {
                                if (((!paramsRead[4]
                                            && ((object)(Reader.LocalName) == (object)this.id11_Bitrate))
                                            && ((object)(Reader.NamespaceURI) == (object)this.id6_Item))) {
                                    o.Bitrate = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                                    paramsRead[4] = true;
                                }
                                else {
                                    if (((!paramsRead[5]
                                                && ((object)(Reader.LocalName) == (object)this.id12_SampleRate))
                                                && ((object)(Reader.NamespaceURI) == (object)this.id6_Item))) {
                                        o.SampleRate = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                                        paramsRead[5] = true;
                                    }
                                    else {
                                        if (((!paramsRead[6]
                                                    && ((object)(Reader.LocalName) == (object)this.id13_Multicast))
                                                    && ((object)(Reader.NamespaceURI) == (object)this.id6_Item))) {
                                            // Multicast is read recursively with both flags false.
                                            // The nested reader consumes the whole Multicast
                                            // element, including its end tag.
                                            o.Multicast = this.Read4_MulticastConfiguration(false, false);
                                            paramsRead[6] = true;
                                        }
                                        else {
                                            if (((!paramsRead[7]
                                                        && ((object)(Reader.LocalName) == (object)this.id14_SessionTimeout))
                                                        && ((object)(Reader.NamespaceURI) == (object)this.id6_Item))) {
                                                // SessionTimeout is kept as a string after
                                                // CollapseWhitespace. It is not parsed as a duration
                                                // here.
                                                o.SessionTimeout = CollapseWhitespace(Reader.ReadElementString());
                                                paramsRead[7] = true;
                                            }
                                            else {
                                                // Any element not taken above, from any namespace,
                                                // is read whole by ReadXmlNode and kept in Any, so
                                                // extension content survives a read.
                                                a_11 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(((System.Array)(a_11)), ca_11, typeof(System.Xml.XmlElement))));
                                                a_11[ca_11++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else {
                    // Non-element nodes go to UnknownNode. The string lists the expected elements
                    // for reporting only.
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:UseCount, http://www.onvif.org/ver10/schema:Encoding, http://www.onvif.org/ver10/schema:Bitrate, http://www.onvif.org/ver10/schema:SampleRate, http://www.onvif.org/ver10/schema:Multicast, http://www.onvif.org/ver10/schema:SessionTimeout");
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations11, ref readerCount11);
            }
            // ShrinkArray runs again after the loop, so Any now also holds the extra child
            // elements collected in the loop.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_14)), ca_14, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_11)), ca_11, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Follows the same pattern as Read73_AudioEncoderConfiguration, except that it has no
        /// named attribute. Every attribute other than a namespace declaration goes to AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.MulticastConfiguration Read4_MulticastConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                if (((object)(xsiType) == null)) {
                }
                else {
                    if ((((object)(xsiType.Name) != (object)this.id15_MulticastConfiguration) 
                                || ((object)(xsiType.Namespace) != (object)this.id6_Item))) {
                        throw this.CreateUnknownTypeException(xsiType);
                    }
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.MulticastConfiguration o = new Ion.Services.Web.OnVif.Common.MulticastConfiguration();
            System.Xml.XmlElement[] a_3 = null;
            int ca_3 = 0;
            System.Xml.XmlAttribute[] a_6 = null;
            int ca_6 = 0;
            bool[] paramsRead = new bool[6];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr7 = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr7);
                    a_6 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(((System.Array)(a_6)), ca_6, typeof(System.Xml.XmlAttribute))));
                    a_6[ca_6++] = attr7;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_3)), ca_3, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_6)), ca_6, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_6)), ca_6, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_3)), ca_3, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = this.ReaderCount;
            while ((Reader.NodeType != System.Xml.XmlNodeType.EndElement) && (Reader.NodeType != System.Xml.XmlNodeType.None)) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Address, Port, TTL and AutoStart are each taken once. Repeats and unknown
                    // elements fall through to Any.
                    if (((!paramsRead[0]
                                && ((object)(Reader.LocalName) == (object)this.id16_Address))
                                && ((object)(Reader.NamespaceURI) == (object)this.id6_Item))) {
                        o.Address = this.Read3_IPAddress(false, false);
                        paramsRead[0] = true;
                    }
                    else {
                        if (((!paramsRead[1]
                                    && ((object)(Reader.LocalName) == (object)this.id17_Port))
                                    && ((object)(Reader.NamespaceURI) == (object)this.id6_Item))) {
                            // Port and TTL are parsed as xsd:int, so text outside the Int32 range
                            // throws an OverflowException.
                            o.Port = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else {
                            if (((!paramsRead[2]
                                        && ((object)(Reader.LocalName) == (object)this.id18_TTL))
                                        && ((object)(Reader.NamespaceURI) == (object)this.id6_Item))) {
                                o.TTL = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                                paramsRead[2] = true;
                            }
                            else {
                                if (((!paramsRead[3]
                                            && ((object)(Reader.LocalName) == (object)this.id19_AutoStart))
                                            && ((object)(Reader.NamespaceURI) == (object)this.id6_Item))) {
                                    // XmlConvert.ToBoolean accepts the xsd:boolean forms "true",
                                    // "false", "1" and "0". Other text such as "yes" throws.
                                    o.AutoStart = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                                    paramsRead[3] = true;
                                }
                                else {
                                    a_3 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(((System.Array)(a_3)), ca_3, typeof(System.Xml.XmlElement))));
                                    a_3[ca_3++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                                }
                            }
                        }
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Address, http://www.onvif.org/ver10/schema:Port, http://www.onvif.org/ver10/schema:TTL, http://www.onvif.org/ver10/schema:AutoStart");
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_6)), ca_6, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_3)), ca_3, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Unlike the two readers above, IPAddress keeps no extension content. Its extra attributes
        /// and unmatched or repeated elements all go to UnknownNode and are dropped.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.IPAddress Read3_IPAddress(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                if (((object)(xsiType) == null)) {
                }
                else {
                    if ((((object)(xsiType.Name) != (object)this.id20_IPAddress) 
                                || ((object)(xsiType.Namespace) != (object)this.id6_Item))) {
                        throw this.CreateUnknownTypeException(xsiType);
                    }
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.IPAddress o = new Ion.Services.Web.OnVif.Common.IPAddress();
            bool[] paramsRead = new bool[3];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            // For an empty <Address/>, an IPAddress with default Type and null addresses is
            // returned.
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = this.ReaderCount;
            while ((Reader.NodeType != System.Xml.XmlNodeType.EndElement) && (Reader.NodeType != System.Xml.XmlNodeType.None)) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((!paramsRead[0]
                                && ((object)(Reader.LocalName) == (object)this.id21_Type))
                                && ((object)(Reader.NamespaceURI) == (object)this.id6_Item))) {
                        // Type is read before the address strings only if it appears first in the
                        // XML. The address fields are stored whatever Type says, and they are not
                        // checked against it.
                        o.Type = this.Read2_IPType(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else {
                        if (((!paramsRead[1]
                                    && ((object)(Reader.LocalName) == (object)this.id22_IPv4Address))
                                    && ((object)(Reader.NamespaceURI) == (object)this.id6_Item))) {
                            o.IPv4Address = CollapseWhitespace(Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else {
                            if (((!paramsRead[2]
                                        && ((object)(Reader.LocalName) == (object)this.id23_IPv6Address))
                                        && ((object)(Reader.NamespaceURI) == (object)this.id6_Item))) {
                                o.IPv6Address = CollapseWhitespace(Reader.ReadElementString());
                                paramsRead[2] = true;
                            }
                            else {
                                // A second Type, IPv4Address or IPv6Address also reaches this
                                // branch, because its paramsRead flag is already set.
                                this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:IPv4Address, http://www.onvif.org/ver10/schema:IPv6Address");
                            }
                        }
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:IPv4Address, http://www.onvif.org/ver10/schema:IPv6Address");
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Exact, case-sensitive text match. Any other value, including the empty string, throws an
        /// exception from CreateUnknownConstantException.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.IPType Read2_IPType(string s) {
            switch (s) {
                case "IPv4":
                    return Ion.Services.Web.OnVif.Common.IPType.IPv4;
                case "IPv6":
                    return Ion.Services.Web.OnVif.Common.IPType.IPv6;
                default:
                    throw this.CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.IPType));
            }
        }
        
        /// <summary>
        /// Only the three listed encodings are accepted. Any other text throws while the
        /// AudioEncoderConfiguration is being read.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.AudioEncoding Read72_AudioEncoding(string s) {
            switch (s) {
                case "G711":
                    return Ion.Services.Web.OnVif.Common.AudioEncoding.G711;
                case "G726":
                    return Ion.Services.Web.OnVif.Common.AudioEncoding.G726;
                case "AAC":
                    return Ion.Services.Web.OnVif.Common.AudioEncoding.AAC;
                default:
                    throw this.CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.AudioEncoding));
            }
        }
        
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Adding each name to the reader's NameTable returns the atomized instance that the reader
        /// also returns for matching names. The reference comparisons in every Read method depend
        /// on this.
        /// </summary>
        protected override void InitIDs() {
            this.id13_Multicast = Reader.NameTable.Add(@"Multicast");
            this.id17_Port = Reader.NameTable.Add(@"Port");
            this.id5_AudioEncoderConfiguration = Reader.NameTable.Add(@"AudioEncoderConfiguration");
            this.id20_IPAddress = Reader.NameTable.Add(@"IPAddress");
            this.id16_Address = Reader.NameTable.Add(@"Address");
            this.id14_SessionTimeout = Reader.NameTable.Add(@"SessionTimeout");
            this.id15_MulticastConfiguration = Reader.NameTable.Add(@"MulticastConfiguration");
            this.id21_Type = Reader.NameTable.Add(@"Type");
            this.id10_Encoding = Reader.NameTable.Add(@"Encoding");
            this.id7_token = Reader.NameTable.Add(@"token");
            this.id3_Item = Reader.NameTable.Add(@"");
            this.id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/media/wsdl");
            this.id4_Configurations = Reader.NameTable.Add(@"Configurations");
            this.id12_SampleRate = Reader.NameTable.Add(@"SampleRate");
            this.id11_Bitrate = Reader.NameTable.Add(@"Bitrate");
            this.id1_Item = Reader.NameTable.Add(@"GetCompatibleAudioEncoderConfigurationsResponse");
            this.id8_Name = Reader.NameTable.Add(@"Name");
            this.id9_UseCount = Reader.NameTable.Add(@"UseCount");
            this.id22_IPv4Address = Reader.NameTable.Add(@"IPv4Address");
            this.id18_TTL = Reader.NameTable.Add(@"TTL");
            this.id19_AutoStart = Reader.NameTable.Add(@"AutoStart");
            this.id23_IPv6Address = Reader.NameTable.Add(@"IPv6Address");
            this.id6_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
        }
    }
    
    /// <summary>
    /// Gives the typed serializer below its reader and writer. A new reader or writer is created on
    /// each call, so they hold no state between calls.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetCompatibleAudioEncoderConfigurationsResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetCompatibleAudioEncoderConfigurationsResponse();
        }
    }
    
    public sealed class GetCompatibleAudioEncoderConfigurationsResponseSerializer : XmlSerializer1 {
        
        /// <summary>
        /// IsStartElement moves past leading whitespace and comments, then checks for this element
        /// name in the media WSDL namespace. An input that passes can be read by Read75_Item.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"GetCompatibleAudioEncoderConfigurationsResponse", @"http://www.onvif.org/ver10/media/wsdl");
        }
        
        /// <summary>
        /// The writer is cast to the concrete writer class, so a writer of any other type throws
        /// InvalidCastException before anything is written.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetCompatibleAudioEncoderConfigurationsResponse)(writer)).Write75_Item(objectToSerialize);
        }
        
        /// <summary>
        /// The cast expects the reader made by CreateReader. The result is a
        /// GetCompatibleAudioEncoderConfigurationsResponse, or null when the input has no root
        /// element.
        /// </summary>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetCompatibleAudioEncoderConfigurationsResponse)(reader)).Read75_Item();
        }
    }
    
    /// <summary>
    /// Lists what this code supports for XmlSerializer: one type, keyed by the same string in all
    /// three tables, with its read method, its write method and its serializer.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods;
        
        private System.Collections.Hashtable writeMethods;
        
        private System.Collections.Hashtable typedSerializers;
        
        /// <summary>
        /// Each get returns a new reader, so callers never share reader state.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetCompatibleAudioEncoderConfigurationsResponse();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetCompatibleAudioEncoderConfigurationsResponse();
            }
        }
        
        /// <summary>
        /// The table is built on first access and cached. The key joins the type's full name with
        /// the media WSDL namespace and a False flag.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Media.GetCompatibleAudioEncoderConfigurationsResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Read75_Item";
                    // The built table is stored only if no other table has been stored since the
                    // first check. Until then each getter returns the stored table.
                    if ((readMethods == null)) {
                        readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }
        
        public override System.Collections.Hashtable WriteMethods {
            get {
                if ((this.writeMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Media.GetCompatibleAudioEncoderConfigurationsResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Write75_Item";
                    if ((writeMethods == null)) {
                        writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }
        
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // Add, unlike the indexer used in the other two tables, throws if a key is
                    // already present. Here the table is new, so there is only one entry.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Media.GetCompatibleAudioEncoderConfigurationsResponse:http://www.onvif.org/ver10/media/wsdl::False:", new GetCompatibleAudioEncoderConfigurationsResponseSerializer());
                    if ((typedSerializers == null)) {
                        typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Only the exact type is accepted. Derived types return false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media.GetCompatibleAudioEncoderConfigurationsResponse))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a new serializer for each call with the supported type, and null for every other
        /// type.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media.GetCompatibleAudioEncoderConfigurationsResponse))) {
                return new GetCompatibleAudioEncoderConfigurationsResponseSerializer();
            }
            return null;
        }
    }
}
