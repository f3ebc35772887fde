/*
 * Reads XML elements of a profiles response into objects for multicast settings, IP addresses,
 * event subscriptions with their filters and policies, PTZ filters and PTZ configurations, as
 * members of a partial XmlSerializationReader. Each ReadN method follows one pattern. It checks
 * the optional xsi:type against the expected qualified name, honours xsi:nil, gathers attributes,
 * returns early for a self-closing element, then loops over child elements until the end tag,
 * matching each known child by reference against atomized names held in the id fields. All methods
 * share the base class Reader, so each must be called with the reader on its element's start tag
 * and leaves it just past the matching end tag. Nested types are read by calling the matching
 * ReadN method, which makes the methods a recursive descent over the document. Children that match
 * no field go to an Any buffer where the type has one, and otherwise to UnknownNode.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;
using Ion.Services.Web.OnVif.Common;
using Ion.Services.Web.OnVif.Media2.Common;
using Ion.Services.Web.OnVif.Media2.Common.Serializers.GetProfilesResponse;

namespace Ion.Services.Web.OnVif.Media2.Common.Serializers.GetProfilesResponse
{
    /// <remarks/>
    public partial class XmlSerializationReaderGetProfilesResponse : XmlSerializationReader
    {
        /// <remarks/>
        private MulticastConfiguration Read4_MulticastConfiguration(bool isNullable, bool checkType)
        {
            // The xsi:type attribute is only looked up when the caller asks for a type check. With
            // checkType false, the element is read as a MulticastConfiguration whatever type it
            // claims.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
            {
                // ReadNull reports whether the element carries xsi:nil set to true. The null
                // return comes only after the type check, so a nil element with a wrong xsi:type
                // still throws.
                isNull = ReadNull();
            }

            if (checkType)
            {
                // An absent xsi:type is accepted, and so is one whose name and namespace are the
                // same atomized string instances as the expected ones. Reference comparison works
                // because the reader's name table hands back one string instance per name. Any
                // other type name throws.
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id46_MulticastConfiguration && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id21_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }

            if (isNull) return null;
            // The object is created even for a self-closing element, so an empty but present
            // element yields an instance with default values, while a nil one yields null.
            Ion.Services.Web.OnVif.Common.MulticastConfiguration o = new Ion.Services.Web.OnVif.Common.MulticastConfiguration();
            // a49 and a49_ are a growable buffer and its count for child elements that match no
            // known field. They end up in Any.
            System.Xml.XmlElement[] a49 = null;
            int a49_ = 0;
            // This is the matching buffer and count for attributes, which end up in AnyAttr.
            System.Xml.XmlAttribute[] a3_anyAttribute0 = null;
            int ca3_anyAttribute0 = 0;
            // There is one flag per known child, so each is taken at most once. A repeated
            // Address, Port, TTL or AutoStart falls through to the Any branch instead of
            // overwriting the first value.
            bool[] paramsRead = new bool[6];
            // This type declares no named attributes, so every attribute other than a namespace
            // declaration is kept as an XmlAttribute.
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    // Document.ReadNode copies the current attribute into a node of the
                    // serializer's document. ParseWsdlArrayType then lets the base class handle it
                    // if it is a WSDL arrayType attribute.
                    System.Xml.XmlAttribute o0 = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(o0);
                    // EnsureArrayIndex returns an array with room at the current count, growing it
                    // when full. The count then serves as the next free slot and is incremented
                    // after the store.
                    a3_anyAttribute0 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a3_anyAttribute0, ca3_anyAttribute0, typeof(System.Xml.XmlAttribute)); a3_anyAttribute0[ca3_anyAttribute0++] = o0;
                }
            }
            // Any is set here from the element buffer, which is still empty at this point. It is
            // set again once the children have been read.
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a49, a49_, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a3_anyAttribute0, ca3_anyAttribute0, typeof(System.Xml.XmlAttribute), true);
            // This returns from the attributes to the element node, so that IsEmptyElement and
            // ReadStartElement look at the element itself.
            Reader.MoveToElement();

            // A self-closing tag has no children. Skip moves past it, and the object keeps only
            // what its attributes supplied.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a3_anyAttribute0, ca3_anyAttribute0, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a49, a49_, typeof(System.Xml.XmlElement), true);
                return o;
            }
            // ReadStartElement consumes the start tag. MoveToContent then skips whitespace,
            // comments and processing instructions, so the loop begins on the first child or on
            // the end tag.
            Reader.ReadStartElement();
            Reader.MoveToContent();

            // The iteration counter and the saved reader count let CheckReaderCount detect a loop
            // in which the reader has stopped advancing.
            int whileIterations50 = 0;
            int readerCount50 = ReaderCount;
            // The loop ends at this element's end tag, or at None when the input runs out.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // Children may arrive in any order. Each branch compares local name and
                    // namespace by reference and applies only while its flag is unset.
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id47_Address && (object)Reader.NamespaceURI == (object)id21_Item))
                    {
                        // Address is a nested complex element, read recursively with a type check.
                        // That call leaves the reader after the Address end tag.
                        o.Address = Read3_IPAddress(false, true);
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id48_Port && (object)Reader.NamespaceURI == (object)id21_Item))
                    {
                        // ReadElementString returns the element's text and moves past it.
                        // XmlConvert.ToInt32 throws on text that is not a valid 32-bit integer or
                        // is out of range.
                        o.Port = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)Reader.LocalName == (object)id49_TTL && (object)Reader.NamespaceURI == (object)id21_Item))
                    {
                        // TTL is parsed the same way as Port, so non-numeric text throws here as
                        // well.
                        o.TTL = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else if (!paramsRead[3] && ((object)Reader.LocalName == (object)id50_AutoStart && (object)Reader.NamespaceURI == (object)id21_Item))
                    {
                        // XmlConvert.ToBoolean accepts true, false, 1 and 0, so
                        // <AutoStart>1</AutoStart> sets AutoStart to true. Text such as True
                        // throws, because the match is case-sensitive.
                        o.AutoStart = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[3] = true;
                    }
                    else
                    {
                        // Any other child element, including a repeat of a known one, is read
                        // whole as an XmlElement into the Any buffer rather than rejected.
                        a49 = (System.Xml.XmlElement[])EnsureArrayIndex(a49, a49_, typeof(System.Xml.XmlElement)); a49[a49_++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else
                {
                    // Non-element content, such as stray text between children, goes to
                    // UnknownNode along with the list of expected names.
                    UnknownNode((object)o, "http://www.onvif.org/ver10/schema:Address, http://www.onvif.org/ver10/schema:Port, http://www.onvif.org/ver10/schema:TTL, http://www.onvif.org/ver10/schema:AutoStart");
                }
                // The reader moves on to the next child or the end tag before the progress check
                // runs.
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations50, ref readerCount50);
            }
            // Both buffers are trimmed to their counts. ShrinkArray with isNullable true returns
            // null when nothing was collected, so the properties stay null rather than becoming
            // empty arrays.
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a3_anyAttribute0, ca3_anyAttribute0, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a49, a49_, typeof(System.Xml.XmlElement), true);
            // ReadEndElement consumes this element's end tag, so the caller resumes at the next
            // sibling.
            ReadEndElement();
            return o;
        }
        /// <remarks/>
        private Ion.Services.Web.OnVif.Common.IPAddress Read3_IPAddress(bool isNullable, bool checkType)
        {
            // This uses the same prologue as the multicast reader, but expects the IPAddress type
            // name.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
            {
                isNull = ReadNull();
            }

            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id51_IPAddress && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id21_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }

            if (isNull) return null;
            // IPAddress has neither an Any nor an AnyAttr buffer, so nothing unknown is stored for
            // it.
            Ion.Services.Web.OnVif.Common.IPAddress o = new Ion.Services.Web.OnVif.Common.IPAddress();
            // The three flags track Type, IPv4Address and IPv6Address.
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    // Each non-namespace attribute is handed to UnknownNode with no expected
                    // names, so it is reported and dropped.
                    UnknownNode((object)o, null);
                }
            }
            Reader.MoveToElement();

            // An empty <Address/> yields an IPAddress with default field values.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();

            int whileIterations14 = 0;
            int readerCount14 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id39_Type && (object)Reader.NamespaceURI == (object)id21_Item))
                    {
                        // The Type text is mapped to the enum by Read2_IPType, which throws on any
                        // value it does not know.
                        o.Type = Read2_IPType(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id52_IPv4Address && (object)Reader.NamespaceURI == (object)id21_Item))
                    {
                        // CollapseWhitespace trims the text before storing it, so spaces or line
                        // breaks around the address are dropped. The address itself is not
                        // validated here.
                        o.IPv4Address = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)Reader.LocalName == (object)id53_IPv6Address && (object)Reader.NamespaceURI == (object)id21_Item))
                    {
                        o.IPv6Address = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else
                    {
                        // Unknown or repeated children are reported through UnknownNode and
                        // skipped, so they do not stop the read.
                        UnknownNode((object)o, "http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:IPv4Address, http://www.onvif.org/ver10/schema:IPv6Address");
                    }
                }
                else
                {
                    // Text or other non-element content is reported the same way.
                    UnknownNode((object)o, "http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:IPv4Address, http://www.onvif.org/ver10/schema:IPv6Address");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations14, ref readerCount14);
            }
            // Consuming the end tag returns control to the caller, positioned after the Address
            // element.
            ReadEndElement();
            return o;
        }
        /// <remarks/>
        private Ion.Services.Web.OnVif.Common.IPType Read2_IPType(string s)
        {
            // Matching is exact and case-sensitive. "IPv4" maps to IPv4, while "ipv4" reaches the
            // default branch and throws from CreateUnknownConstantException.
            switch (s)
            {
                case @"IPv4": return Ion.Services.Web.OnVif.Common.IPType.IPv4;
                case @"IPv6": return Ion.Services.Web.OnVif.Common.IPType.IPv6;
                default: throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.IPType));
            }
        }
        /// <remarks/>
        private Ion.Services.Web.OnVif.Common.EventSubscription Read60_EventSubscription(bool isNullable, bool checkType)
        {
            // This uses the same prologue, expecting the EventSubscription type name.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
            {
                isNull = ReadNull();
            }

            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id54_EventSubscription && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id21_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }

            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.EventSubscription o = new Ion.Services.Web.OnVif.Common.EventSubscription();
            // The element buffer collects children other than Filter and SubscriptionPolicy, and
            // the attribute buffer collects all non-namespace attributes.
            System.Xml.XmlElement[] a37 = null;
            int a37_ = 0;
            System.Xml.XmlAttribute[] a2_anyAttribute0 = null;
            int ca2_anyAttribute0 = 0;
            // Filter and SubscriptionPolicy are each taken once. A second occurrence of either
            // lands in Any.
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute o0 = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(o0);
                    a2_anyAttribute0 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a2_anyAttribute0, ca2_anyAttribute0, typeof(System.Xml.XmlAttribute)); a2_anyAttribute0[ca2_anyAttribute0++] = o0;
                }
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a37, a37_, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a2_anyAttribute0, ca2_anyAttribute0, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();

            // A self-closing subscription returns with only its attributes filled in, and with
            // Filter and SubscriptionPolicy left unset.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a2_anyAttribute0, ca2_anyAttribute0, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a37, a37_, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();

            int whileIterations38 = 0;
            int readerCount38 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id55_Filter && (object)Reader.NamespaceURI == (object)id21_Item))
                    {
                        // Filter is read through Read58_FilterType, which returns an EventFilter
                        // instead when the element's xsi:type names one.
                        o.Filter = Read58_FilterType(false, true);
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id56_SubscriptionPolicy && (object)Reader.NamespaceURI == (object)id21_Item))
                    {
                        // SubscriptionPolicy carries only arbitrary child elements, which
                        // Read59_Item collects.
                        o.SubscriptionPolicy = Read59_Item(false, true);
                        paramsRead[1] = true;
                    }
                    else
                    {
                        // Unmatched children are kept as raw XmlElements so their content is not
                        // lost.
                        a37 = (System.Xml.XmlElement[])EnsureArrayIndex(a37, a37_, typeof(System.Xml.XmlElement)); a37[a37_++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else
                {
                    UnknownNode((object)o, "http://www.onvif.org/ver10/schema:Filter, http://www.onvif.org/ver10/schema:SubscriptionPolicy");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations38, ref readerCount38);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a2_anyAttribute0, ca2_anyAttribute0, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a37, a37_, typeof(System.Xml.XmlElement), true);
            // This consumes the EventSubscription end tag after both buffers have been assigned.
            ReadEndElement();
            return o;
        }
        /// <remarks/>
        private Ion.Services.Web.OnVif.Common.EventSubscriptionSubscriptionPolicy Read59_Item(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
            {
                isNull = ReadNull();
            }

            if (checkType)
            {
                // The expected type name here is the id3_Item atom in the id21_Item namespace.
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id3_Item && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id21_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }

            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.EventSubscriptionSubscriptionPolicy o = new Ion.Services.Web.OnVif.Common.EventSubscriptionSubscriptionPolicy();
            System.Xml.XmlElement[] a51 = null;
            int a51_ = 0;
            // This type has no named children, so every child element is kept whole in Any,
            // whatever its name.
            bool[] paramsRead = new bool[1];
            // The type has no AnyAttr, so attributes are reported to UnknownNode rather than
            // stored.
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode((object)o, null);
                }
            }
            Reader.MoveToElement();

            // An empty policy element returns with Any left null.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a51, a51_, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();

            int whileIterations52 = 0;
            int readerCount52 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // Each child element is copied as an XmlElement, and the buffer grows as
                    // needed.
                    a51 = (System.Xml.XmlElement[])EnsureArrayIndex(a51, a51_, typeof(System.Xml.XmlElement)); a51[a51_++] = (System.Xml.XmlElement)ReadXmlNode(false);
                }
                else
                {
                    // Non-element content gets an empty expected-name list, since the type has no
                    // named children.
                    UnknownNode((object)o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations52, ref readerCount52);
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a51, a51_, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }
        /// <remarks/>
        private FilterType Read58_FilterType(bool isNullable, bool checkType)
        {
            // Reading a filter can end in one of three ways, decided by the xsi:type check below.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
            {
                isNull = ReadNull();
            }

            if (checkType)
            {
                // With no xsi:type, or with the base FilterType name in the id58_Item namespace, a
                // plain FilterType is read. With the EventFilter name in the id21_Item namespace,
                // reading is handed to Read57_EventFilter with checkType false, since the type is
                // already matched. Any other name throws.
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id57_FilterType && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id58_Item))
                {
                }
                else if ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id59_EventFilter && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id21_Item)
                    return Read57_EventFilter(isNullable, false);
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }

            if (isNull) return null;
            // A plain FilterType keeps all its children as raw elements in Any.
            Ion.Services.Web.OnVif.Common.FilterType o = new Ion.Services.Web.OnVif.Common.FilterType();
            System.Xml.XmlElement[] a57 = null;
            int a57_ = 0;
            bool[] paramsRead = new bool[1];
            // Attributes on a plain FilterType are reported to UnknownNode and not kept.
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode((object)o, null);
                }
            }
            Reader.MoveToElement();

            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a57, a57_, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();

            int whileIterations58 = 0;
            int readerCount58 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // Every child element of the filter goes into the buffer, whatever its name.
                    a57 = (System.Xml.XmlElement[])EnsureArrayIndex(a57, a57_, typeof(System.Xml.XmlElement)); a57[a57_++] = (System.Xml.XmlElement)ReadXmlNode(false);
                }
                else
                {
                    // Text and other non-element content are reported with an empty expected-name
                    // list.
                    UnknownNode((object)o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations58, ref readerCount58);
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a57, a57_, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }
        /// <remarks/>
        private Ion.Services.Web.OnVif.Common.EventFilter Read57_EventFilter(bool isNullable, bool checkType)
        {
            // EventFilter is accepted only under its own type name. It is reached directly, or
            // from Read58_FilterType with checkType false.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
            {
                isNull = ReadNull();
            }

            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id59_EventFilter && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id21_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }

            if (isNull) return null;
            // EventFilter has no named children. Child elements go to Any, and attributes other
            // than namespace declarations go to AnyAttr.
            Ion.Services.Web.OnVif.Common.EventFilter o = new Ion.Services.Web.OnVif.Common.EventFilter();
            System.Xml.XmlElement[] a55 = null;
            int a55_ = 0;
            System.Xml.XmlAttribute[] a1_anyAttribute0 = null;
            int ca1_anyAttribute0 = 0;
            bool[] paramsRead = new bool[2];
            // Non-namespace attributes are copied and kept, unlike on a plain FilterType.
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute o0 = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(o0);
                    a1_anyAttribute0 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a1_anyAttribute0, ca1_anyAttribute0, typeof(System.Xml.XmlAttribute)); a1_anyAttribute0[ca1_anyAttribute0++] = o0;
                }
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a55, a55_, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a1_anyAttribute0, ca1_anyAttribute0, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();

            // A self-closing EventFilter returns with only its collected attributes.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a1_anyAttribute0, ca1_anyAttribute0, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a55, a55_, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();

            int whileIterations56 = 0;
            int readerCount56 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // Each child element is stored whole in Any.
                    a55 = (System.Xml.XmlElement[])EnsureArrayIndex(a55, a55_, typeof(System.Xml.XmlElement)); a55[a55_++] = (System.Xml.XmlElement)ReadXmlNode(false);
                }
                else
                {
                    UnknownNode((object)o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations56, ref readerCount56);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a1_anyAttribute0, ca1_anyAttribute0, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a55, a55_, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }
        /// <remarks/>
        private Ion.Services.Web.OnVif.Common.PTZFilter Read56_PTZFilter(bool isNullable, bool checkType)
        {
            // This uses the same prologue, expecting the PTZFilter type name.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
            {
                isNull = ReadNull();
            }

            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id60_PTZFilter && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id21_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }

            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.PTZFilter o = new Ion.Services.Web.OnVif.Common.PTZFilter();
            // PTZFilter keeps unknown attributes in AnyAttr but has no Any buffer, so unknown
            // child elements are reported and skipped.
            System.Xml.XmlAttribute[] a0_anyAttribute0 = null;
            int ca0_anyAttribute0 = 0;
            // Flags 0 and 1 track Status and Position.
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute o0 = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(o0);
                    a0_anyAttribute0 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a0_anyAttribute0, ca0_anyAttribute0, typeof(System.Xml.XmlAttribute)); a0_anyAttribute0[ca0_anyAttribute0++] = o0;
                }
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a0_anyAttribute0, ca0_anyAttribute0, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();

            // For a self-closing element, Status and Position keep their default values.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a0_anyAttribute0, ca0_anyAttribute0, typeof(System.Xml.XmlAttribute), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();

            int whileIterations64 = 0;
            int readerCount64 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id61_Status && (object)Reader.NamespaceURI == (object)id21_Item))
                    {
                        // Status and Position are read as xs:boolean text, so "0" becomes false
                        // and "true" becomes true.
                        o.Status = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id62_Position && (object)Reader.NamespaceURI == (object)id21_Item))
                    {
                        o.Position = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else
                    {
                        // A repeated Status or Position is reported to UnknownNode instead of
                        // overwriting the first value.
                        UnknownNode((object)o, "http://www.onvif.org/ver10/schema:Status, http://www.onvif.org/ver10/schema:Position");
                    }
                }
                else
                {
                    UnknownNode((object)o, "http://www.onvif.org/ver10/schema:Status, http://www.onvif.org/ver10/schema:Position");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations64, ref readerCount64);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a0_anyAttribute0, ca0_anyAttribute0, typeof(System.Xml.XmlAttribute), true);
            ReadEndElement();
            return o;
        }
        /// <remarks/>
        private Ion.Services.Web.OnVif.Common.PTZConfiguration Read52_PTZConfiguration(bool isNullable, bool checkType)
        {
            // This uses the same prologue, expecting the PTZConfiguration type name.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
            {
                isNull = ReadNull();
            }

            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id63_PTZConfiguration && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id21_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }

            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.PTZConfiguration o = new Ion.Services.Web.OnVif.Common.PTZConfiguration();
            // The attribute buffer collects attributes other than token, the three ramp attributes
            // and namespace declarations.
            System.Xml.XmlAttribute[] a14_anyAttribute0 = null;
            int ca14_anyAttribute0 = 0;
            // Flags are indexed by field. Index 2 belongs to the token attribute and 15 to 17 to
            // the ramp attributes, so element slots and attribute slots share one array.
            bool[] paramsRead = new bool[19];
            // Known attributes are matched in the id3_Item namespace, and the first of each is
            // used. A repeat falls to the last branch and is kept in AnyAttr.
            while (Reader.MoveToNextAttribute())
            {
                if (!paramsRead[2] && ((object)Reader.LocalName == (object)id6_token && (object)Reader.NamespaceURI == (object)id3_Item))
                {
                    // The token is stored as the raw attribute value, without whitespace
                    // collapsing.
                    o.token = Reader.Value;
                    paramsRead[2] = true;
                }
                else if (!paramsRead[15] && ((object)Reader.LocalName == (object)id64_MoveRamp && (object)Reader.NamespaceURI == (object)id3_Item))
                {
                    // Each ramp attribute is parsed as an int and its Specified flag is set, which
                    // tells a present value of 0 apart from an absent one. For example,
                    // MoveRamp="3" gives MoveRamp 3 and MoveRampSpecified true. Non-numeric text
                    // throws.
                    o.MoveRamp = System.Xml.XmlConvert.ToInt32(Reader.Value);
                    o.MoveRampSpecified = true;
                    paramsRead[15] = true;
                }
                else if (!paramsRead[16] && ((object)Reader.LocalName == (object)id65_PresetRamp && (object)Reader.NamespaceURI == (object)id3_Item))
                {
                    o.PresetRamp = System.Xml.XmlConvert.ToInt32(Reader.Value);
                    o.PresetRampSpecified = true;
                    paramsRead[16] = true;
                }
                else if (!paramsRead[17] && ((object)Reader.LocalName == (object)id66_PresetTourRamp && (object)Reader.NamespaceURI == (object)id3_Item))
                {
                    o.PresetTourRamp = System.Xml.XmlConvert.ToInt32(Reader.Value);
                    o.PresetTourRampSpecified = true;
                    paramsRead[17] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name))
                {
                    // Any other attribute that is not a namespace declaration is copied into the
                    // AnyAttr buffer.
                    System.Xml.XmlAttribute o0 = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(o0);
                    a14_anyAttribute0 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a14_anyAttribute0, ca14_anyAttribute0, typeof(System.Xml.XmlAttribute)); a14_anyAttribute0[ca14_anyAttribute0++] = o0;
                }
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a14_anyAttribute0, ca14_anyAttribute0, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();

            // A self-closing configuration returns with attribute values only, and no child field
            // is set.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a14_anyAttribute0, ca14_anyAttribute0, typeof(System.Xml.XmlAttribute), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();

            int whileIterations15 = 0;
            int readerCount15 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // Each child field can be set once and in any order. Flags 0, 1 and 3 to 14
                    // follow the order of the branches.
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id8_Name && (object)Reader.NamespaceURI == (object)id21_Item))
                    {
                        // Name and NodeToken are taken verbatim, while the space and timeout
                        // strings below are trimmed by CollapseWhitespace.
                        o.Name = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id22_UseCount && (object)Reader.NamespaceURI == (object)id21_Item))
                    {
                        // UseCount must be valid integer text, or XmlConvert throws.
                        o.UseCount = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[3] && ((object)Reader.LocalName == (object)id67_NodeToken && (object)Reader.NamespaceURI == (object)id21_Item))
                    {
                        o.NodeToken = Reader.ReadElementString();
                        paramsRead[3] = true;
                    }
                    else if (!paramsRead[4] && ((object)Reader.LocalName == (object)id68_Item && (object)Reader.NamespaceURI == (object)id21_Item))
                    {
                        // The Default...Space children are stored as trimmed strings and are not
                        // parsed any further here.
                        o.DefaultAbsolutePantTiltPositionSpace = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[4] = true;
                    }
                    else if (!paramsRead[5] && ((object)Reader.LocalName == (object)id69_Item && (object)Reader.NamespaceURI == (object)id21_Item))
                    {
                        o.DefaultAbsoluteZoomPositionSpace = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[5] = true;
                    }
                    else if (!paramsRead[6] && ((object)Reader.LocalName == (object)id70_Item && (object)Reader.NamespaceURI == (object)id21_Item))
                    {
                        o.DefaultRelativePanTiltTranslationSpace = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[6] = true;
                    }
                    else if (!paramsRead[7] && ((object)Reader.LocalName == (object)id71_Item && (object)Reader.NamespaceURI == (object)id21_Item))
                    {
                        o.DefaultRelativeZoomTranslationSpace = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[7] = true;
                    }
                    else if (!paramsRead[8] && ((object)Reader.LocalName == (object)id72_Item && (object)Reader.NamespaceURI == (object)id21_Item))
                    {
                        o.DefaultContinuousPanTiltVelocitySpace = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[8] = true;
                    }
                    else if (!paramsRead[9] && ((object)Reader.LocalName == (object)id73_Item && (object)Reader.NamespaceURI == (object)id21_Item))
                    {
                        o.DefaultContinuousZoomVelocitySpace = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[9] = true;
                    }
                    else if (!paramsRead[10] && ((object)Reader.LocalName == (object)id74_DefaultPTZSpeed && (object)Reader.NamespaceURI == (object)id21_Item))
                    {
                        // DefaultPTZSpeed, PanTiltLimits, ZoomLimits and Extension are nested
                        // complex elements. Each is read by its own ReadN method, called with the
                        // reader on that element's start tag.
                        o.DefaultPTZSpeed = Read38_PTZSpeed(false, true);
                        paramsRead[10] = true;
                    }
                    else if (!paramsRead[11] && ((object)Reader.LocalName == (object)id75_DefaultPTZTimeout && (object)Reader.NamespaceURI == (object)id21_Item))
                    {
                        // DefaultPTZTimeout stays a trimmed string, and no duration parsing
                        // happens here.
                        o.DefaultPTZTimeout = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[11] = true;
                    }
                    else if (!paramsRead[12] && ((object)Reader.LocalName == (object)id76_PanTiltLimits && (object)Reader.NamespaceURI == (object)id21_Item))
                    {
                        o.PanTiltLimits = Read41_PanTiltLimits(false, true);
                        paramsRead[12] = true;
                    }
                    else if (!paramsRead[13] && ((object)Reader.LocalName == (object)id77_ZoomLimits && (object)Reader.NamespaceURI == (object)id21_Item))
                    {
                        o.ZoomLimits = Read43_ZoomLimits(false, true);
                        paramsRead[13] = true;
                    }
                    else if (!paramsRead[14] && ((object)Reader.LocalName == (object)id34_Extension && (object)Reader.NamespaceURI == (object)id21_Item))
                    {
                        o.Extension = Read51_PTZConfigurationExtension(false, true);
                        paramsRead[14] = true;
                    }
                    else
                    {
                        // PTZConfiguration has no Any buffer, so unknown or repeated children are
                        // reported with the full expected list and skipped.
                        UnknownNode((object)o, "http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:UseCount, http://www.onvif.org/ver10/schema:NodeToken, http://www.onvif.org/ver10/schema:DefaultAbsolutePantTiltPositionSpace, http://www.onvif.org/ver10/schema:DefaultAbsoluteZoomPositionSpace, http://www.onvif.org/ver10/schema:DefaultRelativePanTiltTranslationSpace, http://www.onvif.org/ver10/schema:DefaultRelativeZoomTranslationSpace, http://www.onvif.org/ver10/schema:DefaultContinuousPanTiltVelocitySpace, http://www.onvif.org/ver10/schema:DefaultContinuousZoomVelocitySpace, http://www.onvif.org/ver10/schema:DefaultPTZSpeed, http://www.onvif.org/ver10/schema:DefaultPTZTimeout, http://www.onvif.org/ver10/schema:PanTiltLimits, http://www.onvif.org/ver10/schema:ZoomLimits, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else
                {
                    UnknownNode((object)o, "http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:UseCount, http://www.onvif.org/ver10/schema:NodeToken, http://www.onvif.org/ver10/schema:DefaultAbsolutePantTiltPositionSpace, http://www.onvif.org/ver10/schema:DefaultAbsoluteZoomPositionSpace, http://www.onvif.org/ver10/schema:DefaultRelativePanTiltTranslationSpace, http://www.onvif.org/ver10/schema:DefaultRelativeZoomTranslationSpace, http://www.onvif.org/ver10/schema:DefaultContinuousPanTiltVelocitySpace, http://www.onvif.org/ver10/schema:DefaultContinuousZoomVelocitySpace, http://www.onvif.org/ver10/schema:DefaultPTZSpeed, http://www.onvif.org/ver10/schema:DefaultPTZTimeout, http://www.onvif.org/ver10/schema:PanTiltLimits, http://www.onvif.org/ver10/schema:ZoomLimits, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations15, ref readerCount15);
            }
            // Only the attribute buffer needs trimming, since it is the only buffer this type has.
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a14_anyAttribute0, ca14_anyAttribute0, typeof(System.Xml.XmlAttribute), true);
            // Consuming the end tag leaves the reader after the PTZConfiguration element for the
            // caller.
            ReadEndElement();
            return o;
        }
    }
}
