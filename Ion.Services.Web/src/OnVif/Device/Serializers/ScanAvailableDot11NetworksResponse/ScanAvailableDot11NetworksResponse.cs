/*
 * Converts ScanAvailableDot11NetworksResponse objects to and from XML in the ONVIF device and
 * schema namespaces. The writer goes from the response to each Networks entry and then to its
 * fields and optional Extension, turning the three enum types into fixed text tokens. The reader
 * follows the same path back, collecting repeated elements in growable buffers that are trimmed
 * once the closing tag is reached. It compares names by reference against strings that InitIDs
 * puts into the reader's name table. XmlSerializer1 pairs the writer and reader,
 * ScanAvailableDot11NetworksResponseSerializer routes calls to their entry methods, and
 * XmlSerializerContract exposes them under one shared type key.
 */
using System;
using System.Xml.Serialization;

#pragma warning disable 1591

namespace Ion.Services.Web.OnVif.Device.Serializers.ScanAvailableDot11NetworksResponse
{
    public class XmlSerializationWriterScanAvailableDot11NetworksResponse : System.Xml.Serialization.XmlSerializationWriter
    {
        /// <summary>
        /// This is the entry point. It opens the document, and a null input produces only an empty
        /// response element. Any other input is cast to ScanAvailableDot11NetworksResponse, so an
        /// object of an unrelated type fails at the cast.
        /// </summary>
        public void Write8_Item(object o)
        {
            WriteStartDocument();
            if (o == null)
            {
                WriteEmptyTag(@"ScanAvailableDot11NetworksResponse", @"http://www.onvif.org/ver10/device/wsdl");
                return;
            }
            TopLevelElement();
            Write7_Item(@"ScanAvailableDot11NetworksResponse", @"http://www.onvif.org/ver10/device/wsdl", ((global::Ion.Services.Web.OnVif.Device.ScanAvailableDot11NetworksResponse)o), false, false);
        }

        /// <summary>
        /// Writes one response element. The caller passes isNullable as false, so a null object
        /// writes nothing. Because needType is false, the runtime type must match exactly; a
        /// derived instance throws instead of being written with an xsi:type.
        /// </summary>
        void Write7_Item(string n, string ns, global::Ion.Services.Web.OnVif.Device.ScanAvailableDot11NetworksResponse o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Device.ScanAvailableDot11NetworksResponse)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/device/wsdl");
            // Each Networks entry becomes its own Networks element, in array order. A null array
            // writes no Networks elements and leaves the response element empty. A null entry
            // writes nothing, because Write6_Dot11AvailableNetworks is called with isNullable
            // false.
            global::Ion.Services.Web.OnVif.Common.Dot11AvailableNetworks[] a = ((global::Ion.Services.Web.OnVif.Common.Dot11AvailableNetworks[])o.@Networks);
            if (a != null) {
                for (int ia = 0; ia < a.Length; ia++) {
                    Write6_Dot11AvailableNetworks(@"Networks", @"http://www.onvif.org/ver10/device/wsdl", ((global::Ion.Services.Web.OnVif.Common.Dot11AvailableNetworks)a[ia]), false, false);
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes one network. Its extra attributes come first. The child elements then follow in a
        /// fixed order: SSID, BSSID, AuthAndMangementSuite, PairCipher, GroupCipher, SignalStrength
        /// and Extension. That order is the order they appear in the output.
        /// </summary>
        void Write6_Dot11AvailableNetworks(string n, string ns, global::Ion.Services.Web.OnVif.Common.Dot11AvailableNetworks o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.Dot11AvailableNetworks)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"Dot11AvailableNetworks", @"http://www.onvif.org/ver10/schema");
            // Attributes have to be written straight after the start tag, before any child
            // element. That is why AnyAttr is handled before everything else.
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])o.@AnyAttr);
            if (a != null) {
                for (int ia = 0; ia < a.Length; ia++) {
                    System.Xml.XmlAttribute ca = ((System.Xml.XmlAttribute)a[ia]);
                    WriteXmlAttribute(ca, o);
                }
            }
            // The SSID bytes are written as hexadecimal text, two characters per byte, so {0x12,
            // 0x34} becomes "1234". The raw write is used because hex digits need no escaping.
            WriteElementStringRaw(@"SSID", @"http://www.onvif.org/ver10/schema", FromByteArrayHex(((byte[])o.@SSID)));
            WriteElementString(@"BSSID", @"http://www.onvif.org/ver10/schema", ((string)o.@BSSID));
            // Each suite value becomes one AuthAndMangementSuite element holding the token from
            // Write1_Dot11AuthAndMangementSuite. The PairCipher and GroupCipher loops below work
            // the same way through Write2_Dot11Cipher. A null array in any of the three writes no
            // elements.
            global::Ion.Services.Web.OnVif.Common.Dot11AuthAndMangementSuite[] b2 = ((global::Ion.Services.Web.OnVif.Common.Dot11AuthAndMangementSuite[])o.@AuthAndMangementSuite);
            if (b2 != null) {
                for (int ib = 0; ib < b2.Length; ib++) {
                    WriteElementString(@"AuthAndMangementSuite", @"http://www.onvif.org/ver10/schema", Write1_Dot11AuthAndMangementSuite(((global::Ion.Services.Web.OnVif.Common.Dot11AuthAndMangementSuite)b2[ib])));
                }
            }
            global::Ion.Services.Web.OnVif.Common.Dot11Cipher[] c = ((global::Ion.Services.Web.OnVif.Common.Dot11Cipher[])o.@PairCipher);
            if (c != null) {
                for (int ic = 0; ic < c.Length; ic++) {
                    WriteElementString(@"PairCipher", @"http://www.onvif.org/ver10/schema", Write2_Dot11Cipher(((global::Ion.Services.Web.OnVif.Common.Dot11Cipher)c[ic])));
                }
            }
            global::Ion.Services.Web.OnVif.Common.Dot11Cipher[] d = ((global::Ion.Services.Web.OnVif.Common.Dot11Cipher[])o.@GroupCipher);
            if (d != null) {
                for (int id = 0; id < d.Length; id++) {
                    WriteElementString(@"GroupCipher", @"http://www.onvif.org/ver10/schema", Write2_Dot11Cipher(((global::Ion.Services.Web.OnVif.Common.Dot11Cipher)d[id])));
                }
            }
            // SignalStrength is a value type, so whether it is present is carried by
            // SignalStrengthSpecified. When the flag is false nothing is written, whatever
            // SignalStrength holds. The reader sets the flag to true when it meets the element.
            if (((bool)o.@SignalStrengthSpecified)) {
                WriteElementString(@"SignalStrength", @"http://www.onvif.org/ver10/schema", Write3_Dot11SignalStrength(((global::Ion.Services.Web.OnVif.Common.Dot11SignalStrength)o.@SignalStrength)));
            }
            // Extension is passed with isNullable false, so a null Extension writes no element at
            // all rather than an xsi:nil element.
            Write5_Item(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Dot11AvailableNetworksExtension)o.@Extension), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the extension wrapper. Its only content is the Any array of arbitrary XML
        /// elements, each written out literally in array order. The elements' own names and
        /// namespaces decide what appears inside Extension.
        /// </summary>
        void Write5_Item(string n, string ns, global::Ion.Services.Web.OnVif.Common.Dot11AvailableNetworksExtension o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.Dot11AvailableNetworksExtension)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"Dot11AvailableNetworksExtension", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlElement[] a = ((System.Xml.XmlElement[])o.@Any);
            if (a != null) {
                for (int ia = 0; ia < a.Length; ia++) {
                    // Entries that are XmlNode instances or null go on to WriteElementLiteral.
                    // Anything else raises an invalid-any-type exception, which stops the whole
                    // write.
                    if ((a[ia]) is System.Xml.XmlNode || a[ia] == null) {
                        WriteElementLiteral(((System.Xml.XmlElement)a[ia]), @"", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a[ia]);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Maps each signal strength to its schema text. VeryBad and VeryGood map to "Very Bad" and
        /// "Very Good" with a space, and Read3_Dot11SignalStrength must match those spellings
        /// exactly. A value with no case throws, with its number formatted in the invariant culture
        /// so the message does not change with the locale.
        /// </summary>
        string Write3_Dot11SignalStrength(global::Ion.Services.Web.OnVif.Common.Dot11SignalStrength v)
        {
            string s = null;
            switch (v)
            {
                case global::Ion.Services.Web.OnVif.Common.Dot11SignalStrength.None: s = @"None"; break;
                case global::Ion.Services.Web.OnVif.Common.Dot11SignalStrength.VeryBad: s = @"Very Bad"; break;
                case global::Ion.Services.Web.OnVif.Common.Dot11SignalStrength.Bad: s = @"Bad"; break;
                case global::Ion.Services.Web.OnVif.Common.Dot11SignalStrength.Good: s = @"Good"; break;
                case global::Ion.Services.Web.OnVif.Common.Dot11SignalStrength.VeryGood: s = @"Very Good"; break;
                case global::Ion.Services.Web.OnVif.Common.Dot11SignalStrength.Extended: s = @"Extended"; break;
                default: throw CreateInvalidEnumValueException(((long)v).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.Dot11SignalStrength");
            }
            return s;
        }

        /// <summary>
        /// Cipher tokens are the member names spelled exactly. The default branch throws rather
        /// than writing an unknown token, so every PairCipher or GroupCipher value that is written
        /// can be read back by Read2_Dot11Cipher.
        /// </summary>
        string Write2_Dot11Cipher(global::Ion.Services.Web.OnVif.Common.Dot11Cipher v)
        {
            string s = null;
            switch (v)
            {
                case global::Ion.Services.Web.OnVif.Common.Dot11Cipher.CCMP: s = @"CCMP"; break;
                case global::Ion.Services.Web.OnVif.Common.Dot11Cipher.TKIP: s = @"TKIP"; break;
                case global::Ion.Services.Web.OnVif.Common.Dot11Cipher.Any: s = @"Any"; break;
                case global::Ion.Services.Web.OnVif.Common.Dot11Cipher.Extended: s = @"Extended"; break;
                default: throw CreateInvalidEnumValueException(((long)v).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.Dot11Cipher");
            }
            return s;
        }

        /// <summary>
        /// The same mapping for management suites, one token per listed member.
        /// Read1_Dot11AuthAndMangementSuite accepts exactly these four strings.
        /// </summary>
        string Write1_Dot11AuthAndMangementSuite(global::Ion.Services.Web.OnVif.Common.Dot11AuthAndMangementSuite v)
        {
            string s = null;
            switch (v)
            {
                case global::Ion.Services.Web.OnVif.Common.Dot11AuthAndMangementSuite.None: s = @"None"; break;
                case global::Ion.Services.Web.OnVif.Common.Dot11AuthAndMangementSuite.Dot1X: s = @"Dot1X"; break;
                case global::Ion.Services.Web.OnVif.Common.Dot11AuthAndMangementSuite.PSK: s = @"PSK"; break;
                case global::Ion.Services.Web.OnVif.Common.Dot11AuthAndMangementSuite.Extended: s = @"Extended"; break;
                default: throw CreateInvalidEnumValueException(((long)v).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.Dot11AuthAndMangementSuite");
            }
            return s;
        }

        /// <summary>
        /// Left empty: every type here is written by its own method above, so there is nothing to
        /// register.
        /// </summary>
        protected override void InitCallbacks()
        {
        }
    }

    public class XmlSerializationReaderScanAvailableDot11NetworksResponse : System.Xml.Serialization.XmlSerializationReader
    {
        /// <summary>
        /// This is the entry point. After moving to the first content node, it accepts only a
        /// ScanAvailableDot11NetworksResponse element in the device namespace, and any other
        /// element throws. A node that is not an element is passed to UnknownNode, and the method
        /// then returns null.
        /// </summary>
        public object Read8_Item()
        {
            object o = null;
            Reader.MoveToContent();
            if (Reader.NodeType == System.Xml.XmlNodeType.Element)
            {
                // The names are compared by reference, not by value. That is correct only because
                // the reader's names and the id fields both come from the same name table that
                // InitIDs filled.
                if (((object)Reader.LocalName == (object)id1_Item) && ((object)Reader.NamespaceURI == (object)id2_Item))
                {
                    o = Read7_Item(false, true);
                }
                else
                {
                    throw CreateUnknownNodeException();
                }
            }
            else
            {
                UnknownNode((object)null, @"http://www.onvif.org/ver10/device/wsdl:ScanAvailableDot11NetworksResponse");
            }
            return (object)o;
        }

        /// <summary>
        /// Reads the response element. The caller passes checkType as true, so an xsi:type, if
        /// present, must match id3_Item in the device namespace or the read throws. Attributes
        /// other than namespace declarations are reported to UnknownNode and are not stored.
        /// </summary>
        global::Ion.Services.Web.OnVif.Device.ScanAvailableDot11NetworksResponse Read7_Item(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id3_Item && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Device.ScanAvailableDot11NetworksResponse o = new global::Ion.Services.Web.OnVif.Device.ScanAvailableDot11NetworksResponse();
            // c0 is a growable buffer and c0ca counts its filled slots. EnsureArrayIndex enlarges
            // c0 when c0ca reaches its length, and ShrinkArray trims it to c0ca entries. For
            // example, three Networks children leave c0ca at 3, and Networks becomes an array of
            // length 3.
            global::Ion.Services.Web.OnVif.Common.Dot11AvailableNetworks[] c0 = null;
            int c0ca = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            // A self-closing element has no children and no end tag. The reader is moved past it
            // and the method returns at once, because ReadStartElement and ReadEndElement would
            // have no separate tags to consume.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.@Networks = (global::Ion.Services.Web.OnVif.Common.Dot11AvailableNetworks[])ShrinkArray(c0, c0ca, typeof(global::Ion.Services.Web.OnVif.Common.Dot11AvailableNetworks), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations = 0;
            int readerCount = ReaderCount;
            // Loops until the closing tag or the end of the input. Networks children in the device
            // namespace are appended in document order. Anything else, including text or elements
            // from another namespace, goes to UnknownNode.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (((object)Reader.LocalName == (object)id4_Networks) && ((object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        c0 = (global::Ion.Services.Web.OnVif.Common.Dot11AvailableNetworks[])EnsureArrayIndex(c0, c0ca, typeof(global::Ion.Services.Web.OnVif.Common.Dot11AvailableNetworks)); c0[c0ca++] = Read6_Dot11AvailableNetworks(false, true);
                    }
                    else {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/device/wsdl:Networks");
                    }
                }
                else
                {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/device/wsdl:Networks");
                }
                Reader.MoveToContent();
                // CheckReaderCount checks whether each pass moved the reader forward. It stops a
                // pass that leaves the reader in place from repeating forever.
                CheckReaderCount(ref whileIterations, ref readerCount);
            }
            // The array is assigned only after the loop, so Networks holds exactly the elements
            // read. ReadEndElement then consumes the closing tag, leaving the caller positioned
            // after this element.
            o.@Networks = (global::Ion.Services.Web.OnVif.Common.Dot11AvailableNetworks[])ShrinkArray(c0, c0ca, typeof(global::Ion.Services.Web.OnVif.Common.Dot11AvailableNetworks), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads one network. Every attribute that is not a namespace declaration is kept in
        /// AnyAttr. Child elements may come in any order, because each pass of the loop tests every
        /// expected name.
        /// </summary>
        global::Ion.Services.Web.OnVif.Common.Dot11AvailableNetworks Read6_Dot11AvailableNetworks(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id5_Dot11AvailableNetworks && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id6_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Common.Dot11AvailableNetworks o = new global::Ion.Services.Web.OnVif.Common.Dot11AvailableNetworks();
            global::Ion.Services.Web.OnVif.Common.Dot11AuthAndMangementSuite[] c0 = null;
            int c0ca = 0;
            global::Ion.Services.Web.OnVif.Common.Dot11Cipher[] c1 = null;
            int c1ca = 0;
            global::Ion.Services.Web.OnVif.Common.Dot11Cipher[] c2 = null;
            int c2ca = 0;
            System.Xml.XmlAttribute[] c8 = null;
            int c8ca = 0;
            bool[] paramsRead = new bool[8];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    // Each attribute is loaded as an XmlAttribute of the serializer's document. It
                    // is then kept whole in c8, which the writer later emits through
                    // WriteXmlAttribute.
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    c8 = (System.Xml.XmlAttribute[])EnsureArrayIndex(c8, c8ca, typeof(System.Xml.XmlAttribute)); c8[c8ca++] = attr;
                }
            }
            // The arrays are set here as well as after the loop, so the early return for an empty
            // element below still leaves every array property assigned.
            o.@AuthAndMangementSuite = (global::Ion.Services.Web.OnVif.Common.Dot11AuthAndMangementSuite[])ShrinkArray(c0, c0ca, typeof(global::Ion.Services.Web.OnVif.Common.Dot11AuthAndMangementSuite), true);
            o.@PairCipher = (global::Ion.Services.Web.OnVif.Common.Dot11Cipher[])ShrinkArray(c1, c1ca, typeof(global::Ion.Services.Web.OnVif.Common.Dot11Cipher), true);
            o.@GroupCipher = (global::Ion.Services.Web.OnVif.Common.Dot11Cipher[])ShrinkArray(c2, c2ca, typeof(global::Ion.Services.Web.OnVif.Common.Dot11Cipher), true);
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(c8, c8ca, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.@AuthAndMangementSuite = (global::Ion.Services.Web.OnVif.Common.Dot11AuthAndMangementSuite[])ShrinkArray(c0, c0ca, typeof(global::Ion.Services.Web.OnVif.Common.Dot11AuthAndMangementSuite), true);
                o.@PairCipher = (global::Ion.Services.Web.OnVif.Common.Dot11Cipher[])ShrinkArray(c1, c1ca, typeof(global::Ion.Services.Web.OnVif.Common.Dot11Cipher), true);
                o.@GroupCipher = (global::Ion.Services.Web.OnVif.Common.Dot11Cipher[])ShrinkArray(c2, c2ca, typeof(global::Ion.Services.Web.OnVif.Common.Dot11Cipher), true);
                o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(c8, c8ca, typeof(System.Xml.XmlAttribute), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations = 0;
            int readerCount = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // paramsRead marks the single-valued elements already taken: index 0 for SSID,
                    // 1 for BSSID, 5 for SignalStrength and 6 for Extension. A second SSID fails
                    // this test and falls through to UnknownNode, so the first occurrence wins.
                    // The three list elements have no flag and collect every occurrence.
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id7_SSID) && ((object)Reader.NamespaceURI == (object)id6_Item))
                    {
                        // The element text is parsed as hexadecimal, two characters per byte, so
                        // "1234" becomes {0x12, 0x34}. This reverses FromByteArrayHex in the
                        // writer.
                        o.@SSID = ToByteArrayHex(false);
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id8_BSSID) && ((object)Reader.NamespaceURI == (object)id6_Item))
                    {
                        o.@BSSID = Reader.ReadElementString();
                        paramsRead[1] = true;
                    }
                    else if (((object)Reader.LocalName == (object)id9_AuthAndMangementSuite) && ((object)Reader.NamespaceURI == (object)id6_Item))
                    {
                        // Each suite token is converted as soon as it is read, so a single
                        // unrecognized token ends the whole read with an exception. PairCipher and
                        // GroupCipher below follow the same rule.
                        c0 = (global::Ion.Services.Web.OnVif.Common.Dot11AuthAndMangementSuite[])EnsureArrayIndex(c0, c0ca, typeof(global::Ion.Services.Web.OnVif.Common.Dot11AuthAndMangementSuite)); c0[c0ca++] = Read1_Dot11AuthAndMangementSuite(Reader.ReadElementString());
                    }
                    else if (((object)Reader.LocalName == (object)id10_PairCipher) && ((object)Reader.NamespaceURI == (object)id6_Item))
                    {
                        c1 = (global::Ion.Services.Web.OnVif.Common.Dot11Cipher[])EnsureArrayIndex(c1, c1ca, typeof(global::Ion.Services.Web.OnVif.Common.Dot11Cipher)); c1[c1ca++] = Read2_Dot11Cipher(Reader.ReadElementString());
                    }
                    else if (((object)Reader.LocalName == (object)id11_GroupCipher) && ((object)Reader.NamespaceURI == (object)id6_Item))
                    {
                        c2 = (global::Ion.Services.Web.OnVif.Common.Dot11Cipher[])EnsureArrayIndex(c2, c2ca, typeof(global::Ion.Services.Web.OnVif.Common.Dot11Cipher)); c2[c2ca++] = Read2_Dot11Cipher(Reader.ReadElementString());
                    }
                    else if (!paramsRead[5] && ((object)Reader.LocalName == (object)id12_SignalStrength) && ((object)Reader.NamespaceURI == (object)id6_Item))
                    {
                        // Setting SignalStrengthSpecified is what makes the writer emit
                        // SignalStrength again on a round trip. Without this element the flag
                        // stays false and SignalStrength keeps its default value.
                        o.@SignalStrengthSpecified = true;
                        o.@SignalStrength = Read3_Dot11SignalStrength(Reader.ReadElementString());
                        paramsRead[5] = true;
                    }
                    else if (!paramsRead[6] && ((object)Reader.LocalName == (object)id13_Extension) && ((object)Reader.NamespaceURI == (object)id6_Item))
                    {
                        // Extension is read with type checking, so an xsi:type on it must match
                        // id14_Item in the schema namespace or the read throws.
                        o.@Extension = Read5_Item(false, true);
                        paramsRead[6] = true;
                    }
                    else {
                        // UnknownNode reports the unexpected element and skips it, so the read
                        // carries on. The comma-separated list names the elements that were
                        // expected at this point.
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:SSID, http://www.onvif.org/ver10/schema:BSSID, http://www.onvif.org/ver10/schema:AuthAndMangementSuite, http://www.onvif.org/ver10/schema:PairCipher, http://www.onvif.org/ver10/schema:GroupCipher, http://www.onvif.org/ver10/schema:SignalStrength, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else
                {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:SSID, http://www.onvif.org/ver10/schema:BSSID, http://www.onvif.org/ver10/schema:AuthAndMangementSuite, http://www.onvif.org/ver10/schema:PairCipher, http://www.onvif.org/ver10/schema:GroupCipher, http://www.onvif.org/ver10/schema:SignalStrength, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations, ref readerCount);
            }
            // Trims each buffer to its count. For example, two PairCipher children give PairCipher
            // an array of length 2, in document order.
            o.@AuthAndMangementSuite = (global::Ion.Services.Web.OnVif.Common.Dot11AuthAndMangementSuite[])ShrinkArray(c0, c0ca, typeof(global::Ion.Services.Web.OnVif.Common.Dot11AuthAndMangementSuite), true);
            o.@PairCipher = (global::Ion.Services.Web.OnVif.Common.Dot11Cipher[])ShrinkArray(c1, c1ca, typeof(global::Ion.Services.Web.OnVif.Common.Dot11Cipher), true);
            o.@GroupCipher = (global::Ion.Services.Web.OnVif.Common.Dot11Cipher[])ShrinkArray(c2, c2ca, typeof(global::Ion.Services.Web.OnVif.Common.Dot11Cipher), true);
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(c8, c8ca, typeof(System.Xml.XmlAttribute), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads an extension. Every child element, whatever its name or namespace, is captured
        /// whole and stored in Any in document order. Attributes on the Extension element itself
        /// are not kept; they go to UnknownNode.
        /// </summary>
        global::Ion.Services.Web.OnVif.Common.Dot11AvailableNetworksExtension Read5_Item(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id14_Item && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id6_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Common.Dot11AvailableNetworksExtension o = new global::Ion.Services.Web.OnVif.Common.Dot11AvailableNetworksExtension();
            System.Xml.XmlElement[] c0 = null;
            int c0ca = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.@Any = (System.Xml.XmlElement[])ShrinkArray(c0, c0ca, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations = 0;
            int readerCount = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // ReadXmlNode consumes the child's whole subtree, so the next pass of the loop
                    // starts at the following sibling.
                    c0 = (System.Xml.XmlElement[])EnsureArrayIndex(c0, c0ca, typeof(System.Xml.XmlElement)); c0[c0ca++] = (System.Xml.XmlElement)ReadXmlNode(false);
                }
                else {
                    UnknownNode((object)o, @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations, ref readerCount);
            }
            o.@Any = (System.Xml.XmlElement[])ShrinkArray(c0, c0ca, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// The reverse of Write3_Dot11SignalStrength. The match is exact and case-sensitive, so
        /// "Very Bad" is accepted but "VeryBad" or "very bad" throws an unknown-constant exception
        /// that names the enum type.
        /// </summary>
        global::Ion.Services.Web.OnVif.Common.Dot11SignalStrength Read3_Dot11SignalStrength(string s)
        {
            switch (s)
            {
                case @"None": return global::Ion.Services.Web.OnVif.Common.Dot11SignalStrength.None;
                case @"Very Bad": return global::Ion.Services.Web.OnVif.Common.Dot11SignalStrength.VeryBad;
                case @"Bad": return global::Ion.Services.Web.OnVif.Common.Dot11SignalStrength.Bad;
                case @"Good": return global::Ion.Services.Web.OnVif.Common.Dot11SignalStrength.Good;
                case @"Very Good": return global::Ion.Services.Web.OnVif.Common.Dot11SignalStrength.VeryGood;
                case @"Extended": return global::Ion.Services.Web.OnVif.Common.Dot11SignalStrength.Extended;
                default: throw CreateUnknownConstantException(s, typeof(global::Ion.Services.Web.OnVif.Common.Dot11SignalStrength));
            }
        }

        /// <summary>
        /// Accepts exactly the four cipher tokens the writer produces. Any other text, including a
        /// token with surrounding whitespace, throws.
        /// </summary>
        global::Ion.Services.Web.OnVif.Common.Dot11Cipher Read2_Dot11Cipher(string s)
        {
            switch (s)
            {
                case @"CCMP": return global::Ion.Services.Web.OnVif.Common.Dot11Cipher.CCMP;
                case @"TKIP": return global::Ion.Services.Web.OnVif.Common.Dot11Cipher.TKIP;
                case @"Any": return global::Ion.Services.Web.OnVif.Common.Dot11Cipher.Any;
                case @"Extended": return global::Ion.Services.Web.OnVif.Common.Dot11Cipher.Extended;
                default: throw CreateUnknownConstantException(s, typeof(global::Ion.Services.Web.OnVif.Common.Dot11Cipher));
            }
        }

        /// <summary>
        /// The same rule for management suites: only the four listed tokens map to members, and
        /// anything else throws.
        /// </summary>
        global::Ion.Services.Web.OnVif.Common.Dot11AuthAndMangementSuite Read1_Dot11AuthAndMangementSuite(string s)
        {
            switch (s)
            {
                case @"None": return global::Ion.Services.Web.OnVif.Common.Dot11AuthAndMangementSuite.None;
                case @"Dot1X": return global::Ion.Services.Web.OnVif.Common.Dot11AuthAndMangementSuite.Dot1X;
                case @"PSK": return global::Ion.Services.Web.OnVif.Common.Dot11AuthAndMangementSuite.PSK;
                case @"Extended": return global::Ion.Services.Web.OnVif.Common.Dot11AuthAndMangementSuite.Extended;
                default: throw CreateUnknownConstantException(s, typeof(global::Ion.Services.Web.OnVif.Common.Dot11AuthAndMangementSuite));
            }
        }

        protected override void InitCallbacks()
        {
        }

        /// <summary>
        /// Adds every name and namespace the reader compares against to the reader's name table and
        /// keeps the returned instances. This is what makes the reference comparisons above work,
        /// so it must run before any Read method.
        /// </summary>
        protected override void InitIDs()
        {
            id3_Item = Reader.NameTable.Add(@"");
            id4_Networks = Reader.NameTable.Add(@"Networks");
            id7_SSID = Reader.NameTable.Add(@"SSID");
            id5_Dot11AvailableNetworks = Reader.NameTable.Add(@"Dot11AvailableNetworks");
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/device/wsdl");
            id1_Item = Reader.NameTable.Add(@"ScanAvailableDot11NetworksResponse");
            id12_SignalStrength = Reader.NameTable.Add(@"SignalStrength");
            id14_Item = Reader.NameTable.Add(@"Dot11AvailableNetworksExtension");
            id11_GroupCipher = Reader.NameTable.Add(@"GroupCipher");
            id13_Extension = Reader.NameTable.Add(@"Extension");
            id6_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            id10_PairCipher = Reader.NameTable.Add(@"PairCipher");
            id8_BSSID = Reader.NameTable.Add(@"BSSID");
            id9_AuthAndMangementSuite = Reader.NameTable.Add(@"AuthAndMangementSuite");
        }

        /// <summary>
        /// Each id field holds the name-table instance of one string added in InitIDs, and stays
        /// null until InitIDs runs.
        /// </summary>
        string id3_Item;

        string id4_Networks;

        string id7_SSID;

        string id5_Dot11AvailableNetworks;

        string id2_Item;

        string id1_Item;

        string id12_SignalStrength;

        string id14_Item;

        string id11_GroupCipher;

        string id13_Extension;

        string id6_Item;

        string id10_PairCipher;

        string id8_BSSID;

        string id9_AuthAndMangementSuite;
    }

    /// <summary>
    /// Gives the base serializer a new reader and writer of this file's types. The derived
    /// serializer relies on this when it casts them to those types.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer
    {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
        {
            return new XmlSerializationReaderScanAvailableDot11NetworksResponse();
        }
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterScanAvailableDot11NetworksResponse();
        }
    }

    public sealed class ScanAvailableDot11NetworksResponseSerializer : XmlSerializer1
    {

        /// <summary>
        /// Returns true only when the reader is at the start of a
        /// ScanAvailableDot11NetworksResponse element in the device namespace. This is the same
        /// test that Read8_Item applies.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader)
        {
            return xmlReader.IsStartElement(@"ScanAvailableDot11NetworksResponse", @"http://www.onvif.org/ver10/device/wsdl");
        }

        /// <summary>
        /// The cast holds because CreateWriter in XmlSerializer1 supplies this writer type.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterScanAvailableDot11NetworksResponse)writer).Write8_Item(objectToSerialize);
        }

        /// <summary>
        /// The cast holds because CreateReader in XmlSerializer1 supplies this reader type.
        /// </summary>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
        {
            return ((XmlSerializationReaderScanAvailableDot11NetworksResponse)reader).Read8_Item();
        }
    }

    /// <summary>
    /// Gives a lookup surface for this single response type: method names and a typed serializer,
    /// all keyed by the same type key string.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation
    {
        /// <summary>
        /// Each get returns a new instance, so callers never share reader or writer state.
        /// </summary>
        public override global::System.Xml.Serialization.XmlSerializationReader Reader { get { return new XmlSerializationReaderScanAvailableDot11NetworksResponse(); } }
        public override global::System.Xml.Serialization.XmlSerializationWriter Writer { get { return new XmlSerializationWriterScanAvailableDot11NetworksResponse(); } }
        public override global::System.Collections.Hashtable ReadMethods
        {
            get
            {
                // Builds the table on first use and caches it. The null test is repeated before
                // storing, so a table that is already stored is not replaced, although two callers
                // racing can each build one.
                if (readMethods == null)
                {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    // This key must match the keys in WriteMethods and TypedSerializers, so that
                    // one type resolves to Read8_Item, Write8_Item and the typed serializer.
                    _tmp[@"Ion.Services.Web.OnVif.Device.ScanAvailableDot11NetworksResponse:http://www.onvif.org/ver10/device/wsdl::False:"] = @"Read8_Item";
                    if (readMethods == null) readMethods = _tmp;
                }
                return readMethods;
            }
        }
        public override global::System.Collections.Hashtable WriteMethods
        {
            get
            {
                if (writeMethods == null)
                {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Device.ScanAvailableDot11NetworksResponse:http://www.onvif.org/ver10/device/wsdl::False:"] = @"Write8_Item";
                    if (writeMethods == null) writeMethods = _tmp;
                }
                return writeMethods;
            }
        }
        public override global::System.Collections.Hashtable TypedSerializers
        {
            get
            {
                if (typedSerializers == null)
                {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp.Add(@"Ion.Services.Web.OnVif.Device.ScanAvailableDot11NetworksResponse:http://www.onvif.org/ver10/device/wsdl::False:", new ScanAvailableDot11NetworksResponseSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }
                return typedSerializers;
            }
        }
        /// <summary>
        /// Only the exact response type is supported. Derived or other types return false here, and
        /// GetSerializer returns null for them.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type)
        {
            if (type == typeof(global::Ion.Services.Web.OnVif.Device.ScanAvailableDot11NetworksResponse)) return true;
            return false;
        }

        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type)
        {
            // Returns a new serializer on each call rather than a cached one.
            if (type == typeof(global::Ion.Services.Web.OnVif.Device.ScanAvailableDot11NetworksResponse)) return new ScanAvailableDot11NetworksResponseSerializer();
            return null;
        }

        System.Collections.Hashtable readMethods = null;
        System.Collections.Hashtable writeMethods = null;
        System.Collections.Hashtable typedSerializers = null;
    }
}
#pragma warning restore 1591
