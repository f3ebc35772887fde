/*
 * Parses a SetSerialPortConfiguration request from XML into objects. Read7 is the entry point: it
 * checks the root element and calls Read6. Read6 reads the SerialPortConfiguration child through
 * Read5, plus a boolean ForcePersistance. Read5 reads the token and type attributes and four
 * numeric and enum children, and it keeps every other attribute and child element in the AnyAttr
 * and Any arrays. Names are compared by reference against strings interned in InitIDs, so InitIDs
 * must have filled the id fields from this reader's name table before any Read method runs.
 */
#pragma warning disable 1591

namespace Ion.Services.Web.OnVif.DeviceIO.Serializers.SetSerialPortConfiguration
{
    using System.Xml;
    using System.Xml.Serialization;

    /// <remarks/>
    public class XmlSerializationReaderSetSerialPortConfiguration : System.Xml.Serialization.XmlSerializationReader
    {
        /// <remarks/>
        public object Read7_SetSerialPortConfiguration()
        {
            object o = null;
            // MoveToContent skips the declaration, comments and whitespace so that the check below
            // sees the root.
            Reader.MoveToContent();
            if (Reader.NodeType == System.Xml.XmlNodeType.Element)
            {
                // Reference comparison works only because the reader atomizes names through the
                // same name table that InitIDs used. A root with any other name or namespace
                // throws.
                if (((object)Reader.LocalName == (object)id1_SetSerialPortConfiguration) && ((object)Reader.NamespaceURI == (object)id2_Item))
                {
                    o = Read6_SetSerialPortConfiguration(false, false);
                }
                else
                {
                    throw CreateUnknownNodeException();
                }
            }
            else
            {
                // When the content is not an element, for example at the end of input, the node is
                // reported as unknown and null is returned.
                UnknownNode(null, @"http://www.onvif.org/ver10/deviceIO/wsdl:SetSerialPortConfiguration");
            }
            return (object)o;
        }

        private Ion.Services.Web.OnVif.DeviceIO.SetSerialPortConfiguration Read6_SetSerialPortConfiguration(bool isNullable, bool checkType)
        {
            // Read7 passes both flags as false, so neither xsi:type nor xsi:nil is read for the
            // root. With checkType set, an xsi:type naming anything other than the expected type
            // would throw.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType && !(xsiType == null) && !((object)xsiType.Name == (object)id3_Item && (object)xsiType.Namespace == (object)id2_Item))
                throw CreateUnknownTypeException(xsiType);
            if (isNull) return null;

            Ion.Services.Web.OnVif.DeviceIO.SetSerialPortConfiguration o;
            o = new Ion.Services.Web.OnVif.DeviceIO.SetSerialPortConfiguration();
            // There is one flag per known child, so each child is taken at most once. A second
            // ForcePersistance, like any unexpected child, goes to UnknownNode instead of
            // overwriting the first.
            bool[] paramsRead = new bool[2];
            // The root carries no mapped attributes, so every attribute other than a namespace
            // declaration is reported as unknown.
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            // A self-closing element yields an object whose members keep whatever the constructor
            // set.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            // ReaderCount is sampled so that CheckReaderCount can detect a pass through the loop
            // that leaves the reader where it was.
            int readerCount0 = ReaderCount;
            // Children are accepted in any order. The loop ends at the closing tag or at the end
            // of input.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id4_SerialPortConfiguration) && ((object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        o.@SerialPortConfiguration = Read5_SerialPortConfiguration(false, false);
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id5_ForcePersistance) && ((object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        // XmlConvert.ToBoolean accepts true, false, 1 or 0, so "1" gives true; any
                        // other text throws FormatException.
                        o.@ForcePersistance = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else
                    {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/deviceIO/wsdl:SerialPortConfiguration, http://www.onvif.org/ver10/deviceIO/wsdl:ForcePersistance");
                    }
                }
                else
                {
                    // Text and other non-element content inside the element is also reported as
                    // unknown.
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/deviceIO/wsdl:SerialPortConfiguration, http://www.onvif.org/ver10/deviceIO/wsdl:ForcePersistance");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            ReadEndElement();
            return o;
        }

        private Ion.Services.Web.OnVif.DeviceIO.SerialPortConfiguration Read5_SerialPortConfiguration(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            // Read6 calls this with both flags false, so ReadNull and the xsi:type check are
            // skipped on this path.
            if (isNullable) isNull = ReadNull();
            if (checkType && !(xsiType == null) && !((object)xsiType.Name == (object)id4_SerialPortConfiguration && (object)xsiType.Namespace == (object)id2_Item))
                throw CreateUnknownTypeException(xsiType);
            if (isNull) return null;

            Ion.Services.Web.OnVif.DeviceIO.SerialPortConfiguration o;
            o = new Ion.Services.Web.OnVif.DeviceIO.SerialPortConfiguration();
            // a_5 and ca_5 collect unmatched child elements, and a_8 and ca_8 collect unmatched
            // attributes. EnsureArrayIndex grows each array as needed, and each ca_ counter counts
            // the slots actually filled.
            System.Xml.XmlElement[] a_5 = null;
            int ca_5 = 0;
            System.Xml.XmlAttribute[] a_8 = null;
            int ca_8 = 0;
            // Slots 0 to 3 track the four child elements, and slots 5 and 6 track the two
            // attributes; the remaining slots are never set.
            bool[] paramsRead = new bool[8];
            while (Reader.MoveToNextAttribute())
            {
                // token and type are matched by local name and by the namespace interned as
                // id3_Item. Any other attribute that is not an xmlns declaration is read into an
                // XmlAttribute and kept for AnyAttr.
                if (!paramsRead[5] && ((object)Reader.LocalName == (object)id6_token) && ((object)Reader.NamespaceURI == (object)id3_Item))
                {
                    o.@token = Reader.Value;
                    paramsRead[5] = true;
                }
                else if (!paramsRead[6] && ((object)Reader.LocalName == (object)id7_type) && ((object)Reader.NamespaceURI == (object)id3_Item))
                {
                    // The attribute value must be exactly one of the six SerialPortType names;
                    // anything else throws.
                    o.@type = Read4_SerialPortType(Reader.Value);
                    paramsRead[6] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute attr;
                    attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    // ParseWsdlArrayType examines the attribute for a WSDL arrayType annotation
                    // before the attribute is stored.
                    ParseWsdlArrayType(attr);
                    a_8 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_8, ca_8, typeof(System.Xml.XmlAttribute)); a_8[ca_8++] = attr;
                }
            }
            // ShrinkArray with isNullable true trims each array to its count and leaves the
            // property null when nothing was collected. This early assignment covers the
            // attributes, and the later calls replace it once child elements are known.
            o.@Any = (System.Xml.XmlElement[])ShrinkArray(a_5, ca_5, typeof(System.Xml.XmlElement), true);
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_8, ca_8, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                // For a self-closing element only attributes were read, so the numeric fields and
                // ParityBit keep their defaults.
                Reader.Skip();
                o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_8, ca_8, typeof(System.Xml.XmlAttribute), true);
                o.@Any = (System.Xml.XmlElement[])ShrinkArray(a_5, ca_5, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // Each known child is matched once by name and deviceIO namespace. A repeat of
                    // a child already read, like any other element, falls to the Any branch.
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id8_BaudRate) && ((object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        // "9600" gives 9600, while non-numeric or out-of-range text makes
                        // XmlConvert.ToInt32 throw.
                        o.@BaudRate = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id9_ParityBit) && ((object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        o.@ParityBit = Read3_ParityBit(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)Reader.LocalName == (object)id10_CharacterLength) && ((object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        o.@CharacterLength = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else if (!paramsRead[3] && ((object)Reader.LocalName == (object)id11_StopBit) && ((object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        // StopBit is parsed as a float with invariant formatting, so "1.5" yields
                        // 1.5f while "1,5" throws.
                        o.@StopBit = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
                        paramsRead[3] = true;
                    }
                    else
                    {
                        // ReadXmlNode(false) consumes the whole unmatched element into an
                        // XmlElement. That element is kept in Any so the writer can emit it again.
                        a_5 = (System.Xml.XmlElement[])EnsureArrayIndex(a_5, ca_5, typeof(System.Xml.XmlElement)); a_5[ca_5++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else
                {
                    // Non-element content, such as text between children, is reported through
                    // UnknownNode.
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/deviceIO/wsdl:BaudRate, http://www.onvif.org/ver10/deviceIO/wsdl:ParityBit, http://www.onvif.org/ver10/deviceIO/wsdl:CharacterLength, http://www.onvif.org/ver10/deviceIO/wsdl:StopBit");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            // This final trim runs after the body, so Any now holds every unmatched child element.
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_8, ca_8, typeof(System.Xml.XmlAttribute), true);
            o.@Any = (System.Xml.XmlElement[])ShrinkArray(a_5, ca_5, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Matching is case-sensitive: "Even" maps to ParityBit.Even, while "even" throws.
        /// </summary>
        private Ion.Services.Web.OnVif.DeviceIO.ParityBit Read3_ParityBit(string s)
        {
            switch (s)
            {
                case @"None": return Ion.Services.Web.OnVif.DeviceIO.ParityBit.None;
                case @"Even": return Ion.Services.Web.OnVif.DeviceIO.ParityBit.Even;
                case @"Odd": return Ion.Services.Web.OnVif.DeviceIO.ParityBit.Odd;
                case @"Mark": return Ion.Services.Web.OnVif.DeviceIO.ParityBit.Mark;
                case @"Space": return Ion.Services.Web.OnVif.DeviceIO.ParityBit.Space;
                case @"Extended": return Ion.Services.Web.OnVif.DeviceIO.ParityBit.Extended;
                default: throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.DeviceIO.ParityBit));
            }
        }

        /// <summary>
        /// The port type attribute follows the same exact-match rule: "RS485HalfDuplex" maps to its
        /// member, while "RS-485" throws.
        /// </summary>
        private Ion.Services.Web.OnVif.DeviceIO.SerialPortType Read4_SerialPortType(string s)
        {
            switch (s)
            {
                case @"RS232": return Ion.Services.Web.OnVif.DeviceIO.SerialPortType.RS232;
                case @"RS422HalfDuplex": return Ion.Services.Web.OnVif.DeviceIO.SerialPortType.RS422HalfDuplex;
                case @"RS422FullDuplex": return Ion.Services.Web.OnVif.DeviceIO.SerialPortType.RS422FullDuplex;
                case @"RS485HalfDuplex": return Ion.Services.Web.OnVif.DeviceIO.SerialPortType.RS485HalfDuplex;
                case @"RS485FullDuplex": return Ion.Services.Web.OnVif.DeviceIO.SerialPortType.RS485FullDuplex;
                case @"Generic": return Ion.Services.Web.OnVif.DeviceIO.SerialPortType.Generic;
                default: throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.DeviceIO.SerialPortType));
            }
        }

        protected override void InitCallbacks()
        {
        }

        /// <summary>
        /// Each id field holds the name-table instance of one element, attribute or namespace name,
        /// and this is what makes the reference comparisons above valid.
        /// </summary>
        private string id1_SetSerialPortConfiguration;
        private string id11_StopBit;
        private string id10_CharacterLength;
        private string id2_Item;
        private string id4_SerialPortConfiguration;
        private string id7_type;
        private string id8_BaudRate;
        private string id6_token;
        private string id9_ParityBit;
        private string id3_Item;
        private string id5_ForcePersistance;

        /// <summary>
        /// Adding a string to the name table returns the shared instance, so when the text matches,
        /// the reader's names and these fields are the same objects.
        /// </summary>
        protected override void InitIDs()
        {
            id1_SetSerialPortConfiguration = Reader.NameTable.Add(@"SetSerialPortConfiguration");
            id11_StopBit = Reader.NameTable.Add(@"StopBit");
            id10_CharacterLength = Reader.NameTable.Add(@"CharacterLength");
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/deviceIO/wsdl");
            id4_SerialPortConfiguration = Reader.NameTable.Add(@"SerialPortConfiguration");
            id7_type = Reader.NameTable.Add(@"type");
            id8_BaudRate = Reader.NameTable.Add(@"BaudRate");
            id6_token = Reader.NameTable.Add(@"token");
            id9_ParityBit = Reader.NameTable.Add(@"ParityBit");
            id3_Item = Reader.NameTable.Add(@"");
            id5_ForcePersistance = Reader.NameTable.Add(@"ForcePersistance");
        }
    }
}
