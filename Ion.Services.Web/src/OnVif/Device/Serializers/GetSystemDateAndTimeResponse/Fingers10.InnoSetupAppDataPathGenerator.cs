/*
 * Turns ONVIF GetSystemDateAndTimeResponse XML into object graphs and builds GetServicesResponse
 * XML from objects, on top of the XmlSerializer runtime base classes. On the read side, Read10
 * checks the root element and hands off to a chain of ReadN methods, each of which builds one
 * object and calls the next method for its nested elements: response, SystemDateTime, TimeZone,
 * DateTime, Time/Date and Extension. Every element and namespace comparison uses object identity
 * against strings that InitIDs atomizes in the reader's NameTable, so InitIDs must run before any
 * ReadN call. The serializer and contract classes route the runtime to these reader and writer
 * classes, and the GetServicesResponse writer emits Service and OnvifVersion elements in a fixed
 * order.
 */
using System;

#nullable enable
namespace Ion.Services.Web.OnVif.Device.Serializers.GetSystemDateAndTimeResponse
{
    /// <summary>
    /// Reader for the response; the base class supplies Reader, the NameTable, UnknownNode and the
    /// array helpers, and its callers receive a boxed response or null.
    /// </summary>
    public class XmlSerializationReaderGetSystemDateAndTimeResponse : System.Xml.Serialization.XmlSerializationReader
    {
        /// <summary>
        /// Entry point called by Deserialize; returns null when the reader is not on an element,
        /// for example at the end of an empty stream where NodeType is None.
        /// </summary>
        public object? Read10_GetSystemDateAndTimeResponse()
        {
            object? o = null;
            // Skips the XML declaration, comments and whitespace so the NodeType test sees the
            // first real node.
            Reader.MoveToContent();
            if (Reader.NodeType == System.Xml.XmlNodeType.Element)
            {
                // A root element with any other name or namespace throws rather than being
                // skipped, so a wrong document fails loudly instead of yielding an empty object.
                if ((object)Reader.LocalName == (object)id1_GetSystemDateAndTimeResponse && (object)Reader.NamespaceURI == (object)id2_Item) o = Read9_GetSystemDateAndTimeResponse(false, false);
                else throw CreateUnknownNodeException();
            }
            else UnknownNode(null, "http://www.onvif.org/ver10/device/wsdl:GetSystemDateAndTimeResponse");
            // o is still null here when the root was not an element and UnknownNode handled it.
            return (object?)o;
        }

        /// <summary>
        /// Builds one response object from the current element; the only caller passes false,
        /// false, so the xsi:type and xsi:nil checks are skipped and the result is never null.
        /// </summary>
        global::Ion.Services.Web.OnVif.Device.GetSystemDateAndTimeResponse? Read9_GetSystemDateAndTimeResponse(bool isNullable, bool checkType)
        {
            // When checkType is true, an xsi:type attribute is read so a mismatched declared type
            // can be rejected before any content is consumed.
            System.Xml.XmlQualifiedName? xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            // ReadNull is consulted only when the element may be nil; a nil element returns null
            // at the check below without creating an object.
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                // A missing xsi:type or one matching the expected qualified name passes; any other
                // type name throws CreateUnknownTypeException.
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id3_Item && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item)) { }
                else throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            // Returns before any attributes or children are touched, leaving the reader positioned
            // for the caller.
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Device.GetSystemDateAndTimeResponse o;
            // One flag per known child element; once SystemDateAndTime has been read, a second
            // occurrence is no longer matched and goes to UnknownNode.
            bool[] paramsRead = new bool[1];
            o = new global::Ion.Services.Web.OnVif.Device.GetSystemDateAndTimeResponse();
            while (Reader.MoveToNextAttribute()) if (!IsXmlnsAttribute(Reader.Name)) UnknownNode(o);
            // Moves back from the last attribute to the element itself; IsEmptyElement and
            // ReadStartElement need the reader on the element node.
            Reader.MoveToElement();
            // A self-closing element yields a response whose SystemDateAndTime was never assigned;
            // Skip consumes the tag so the caller resumes after it.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                return (global::Ion.Services.Web.OnVif.Device.GetSystemDateAndTimeResponse?)o;
            }
            // Consumes the start tag so the loop below starts at the first child node.
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            // Snapshot of the reader's progress counter; CheckReaderCount compares against it to
            // detect a pass that consumed no input and would otherwise loop forever.
            int readerCount1 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // The identity comparison works only because LocalName and NamespaceURI come
                    // from the same NameTable that InitIDs filled.
                    if (!paramsRead[0] && (object)Reader.LocalName == (object)id4_SystemDateAndTime && (object)Reader.NamespaceURI == (object)id2_Item)
                    {
                        // Called with isNullable false, so Read8 cannot return null and the !
                        // operator only silences the compiler.
                        o.SystemDateAndTime = Read8_SystemDateTime(false, false)!;
                        paramsRead[0] = true;
                    }
                    else
                    {
                        // Any other element, including a repeated SystemDateAndTime, is handed to
                        // UnknownNode, which reports it and moves past it; the string lists the
                        // names that were expected.
                        UnknownNode(o, "http://www.onvif.org/ver10/device/wsdl:SystemDateAndTime");
                    }
                }
                else
                {
                    // Text, CDATA or other non-element nodes between children are also reported
                    // and skipped.
                    UnknownNode(o, "http://www.onvif.org/ver10/device/wsdl:SystemDateAndTime");
                }
                Reader.MoveToContent();
                // Must run after every pass; it advances the iteration count and updates the
                // snapshot of the reader's progress.
                CheckReaderCount(ref whileIterations0, ref readerCount1);
            }
            // Consumes the closing tag of the response so the reader ends just past this element.
            ReadEndElement();
            return (global::Ion.Services.Web.OnVif.Device.GetSystemDateAndTimeResponse?)o;
        }

        /// <summary>
        /// Builds a SystemDateTime; unlike the other types, it keeps every non-xmlns attribute as
        /// an XmlAttribute in AnyAttr instead of rejecting it.
        /// </summary>
        Ion.Services.Web.OnVif.Common.SystemDateTime? Read8_SystemDateTime(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName? xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id5_SystemDateTime && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id6_Item)) { }
                else throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.SystemDateTime o;
            // Growable buffer for captured attributes; it stays null until the first non-xmlns
            // attribute arrives.
            System.Xml.XmlAttribute[]? attributes = null;
            int attributeCount = 0;
            bool[] paramsRead = new bool[7];
            o = new Ion.Services.Web.OnVif.Common.SystemDateTime();
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    // Document.ReadNode copies the attribute the reader is on into an XmlAttribute
                    // detached from any tree, owned by the base class's XmlDocument.
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    // EnsureArrayIndex returns an array long enough to hold index attributeCount,
                    // allocating or enlarging it as needed, so the store on the next line stays in
                    // range.
                    attributes = (System.Xml.XmlAttribute[])EnsureArrayIndex(attributes!, attributeCount, typeof(System.Xml.XmlAttribute));
                    attributes[attributeCount++] = attr;
                }
            }
            // ShrinkArray trims the buffer to exactly attributeCount entries; with no attributes
            // the buffer is still null, and because isNullable is true AnyAttr becomes null rather
            // than an empty array.
            o.AnyAttr = (System.Xml.XmlAttribute[]?)ShrinkArray(attributes!, attributeCount, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                // Same trimming as above; an empty element still keeps any attributes it carried.
                o.AnyAttr = (System.Xml.XmlAttribute[]?)ShrinkArray(attributes!, attributeCount, typeof(System.Xml.XmlAttribute), true);
                return (Ion.Services.Web.OnVif.Common.SystemDateTime?)o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount1 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // Six optional children, each accepted at most once and in any order; the flag
                    // index matches the order of the branches below.
                    if (!paramsRead[0] && (object)Reader.LocalName == (object)id7_DateTimeType && (object)Reader.NamespaceURI == (object)id6_Item)
                    {
                        // The element text is mapped by exact, case-sensitive match, so "Manual"
                        // and "NTP" are accepted and "ntp" throws.
                        o.DateTimeType = Read1_SetDateTimeType(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && (object)Reader.LocalName == (object)id8_DaylightSavings && (object)Reader.NamespaceURI == (object)id6_Item)
                    {
                        // XmlConvert.ToBoolean accepts "true", "false", "1" and "0" after trimming
                        // whitespace, and throws FormatException for anything else.
                        o.DaylightSavings = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && (object)Reader.LocalName == (object)id9_TimeZone && (object)Reader.NamespaceURI == (object)id6_Item)
                    {
                        // Read3 is called with isNullable false, so its result is never null here.
                        o.TimeZone = Read3_TimeZone(false, false)!;
                        paramsRead[2] = true;
                    }
                    else if (!paramsRead[3] && (object)Reader.LocalName == (object)id10_UTCDateTime && (object)Reader.NamespaceURI == (object)id6_Item)
                    {
                        // UTCDateTime and LocalDateTime share one parser; they differ only in the
                        // element name matched.
                        o.UTCDateTime = Read6_DateTime(false, false);
                        paramsRead[3] = true;
                    }
                    else if (!paramsRead[4] && (object)Reader.LocalName == (object)id11_LocalDateTime && (object)Reader.NamespaceURI == (object)id6_Item)
                    {
                        o.LocalDateTime = Read6_DateTime(false, false);
                        paramsRead[4] = true;
                    }
                    else if (!paramsRead[5] && (object)Reader.LocalName == (object)id12_Extension && (object)Reader.NamespaceURI == (object)id6_Item)
                    {
                        // An Extension element is read as a container of arbitrary child elements.
                        o.Extension = Read7_SystemDateTimeExtension(false, false);
                        paramsRead[5] = true;
                    }
                    else
                    {
                        // The expected-names list passed to UnknownNode covers all six children in
                        // both branches, since either kind of node is unexpected at this point.
                        UnknownNode(o, "http://www.onvif.org/ver10/schema:DateTimeType, http://www.onvif.org/ver10/schema:DaylightSavings, http://www.onvif.org/ver10/schema:TimeZone, http://www.onvif.org/ver10/schema:UTCDateTime, http://www.onvif.org/ver10/schema:LocalDateTime, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else
                {
                    UnknownNode(o, "http://www.onvif.org/ver10/schema:DateTimeType, http://www.onvif.org/ver10/schema:DaylightSavings, http://www.onvif.org/ver10/schema:TimeZone, http://www.onvif.org/ver10/schema:UTCDateTime, http://www.onvif.org/ver10/schema:LocalDateTime, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount1);
            }
            // Recomputed after the loop; the child handling above does not touch the attribute
            // buffer, so this yields the same array as the earlier assignment.
            o.AnyAttr = (System.Xml.XmlAttribute[]?)ShrinkArray(attributes!, attributeCount, typeof(System.Xml.XmlAttribute), true);
            ReadEndElement();
            return (Ion.Services.Web.OnVif.Common.SystemDateTime?)o;
        }

        /// <summary>
        /// Extension holder: every child element of any name or namespace is captured whole into
        /// Any, while stray attributes are reported and dropped.
        /// </summary>
        Ion.Services.Web.OnVif.Common.SystemDateTimeExtension? Read7_SystemDateTimeExtension(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName? xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id13_SystemDateTimeExtension && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id6_Item)) { }
                else throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.SystemDateTimeExtension o;
            // Same grow-then-trim buffering as the attribute capture in Read8, applied to child
            // elements.
            System.Xml.XmlElement[]? anyElements = null;
            int anyElementsCount = 0;
            bool[] paramsRead = new bool[1];
            o = new Ion.Services.Web.OnVif.Common.SystemDateTimeExtension();
            while (Reader.MoveToNextAttribute()) if (!IsXmlnsAttribute(Reader.Name)) UnknownNode(o);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.Any = (System.Xml.XmlElement[]?)ShrinkArray(anyElements!, anyElementsCount, typeof(System.Xml.XmlElement), true);
                return (Ion.Services.Web.OnVif.Common.SystemDateTimeExtension?)o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount1 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // Grows the buffer before the indexed store, for example from 0 entries to
                    // room for index 0 on the first child.
                    anyElements = (System.Xml.XmlElement[])EnsureArrayIndex(anyElements!, anyElementsCount, typeof(System.Xml.XmlElement));
                    // ReadXmlNode(false) reads the whole element subtree as a node and moves past
                    // it; the cast assumes an element, which the NodeType test above ensures.
                    anyElements[anyElementsCount++] = (System.Xml.XmlElement)ReadXmlNode(false)!;
                }
                else
                {
                    // Non-element content has no slot in Any, so it is reported with an empty
                    // expected-names list.
                    UnknownNode(o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount1);
            }
            // With no child elements the buffer is still null, so Any becomes null.
            o.Any = (System.Xml.XmlElement[]?)ShrinkArray(anyElements!, anyElementsCount, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return (Ion.Services.Web.OnVif.Common.SystemDateTimeExtension?)o;
        }

        /// <summary>
        /// Reads a date-and-time pair; Time and Date are each optional and accepted once, in either
        /// order.
        /// </summary>
        Ion.Services.Web.OnVif.Common.DateTime? Read6_DateTime(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName? xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id14_DateTime && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id6_Item)) { }
                else throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.DateTime o;
            // Index 0 tracks Time and index 1 tracks Date, matching the branch order below.
            bool[] paramsRead = new bool[2];
            o = new Ion.Services.Web.OnVif.Common.DateTime();
            while (Reader.MoveToNextAttribute()) if (!IsXmlnsAttribute(Reader.Name)) UnknownNode(o);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                return (Ion.Services.Web.OnVif.Common.DateTime?)o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount1 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && (object)Reader.LocalName == (object)id15_Time && (object)Reader.NamespaceURI == (object)id6_Item)
                    {
                        // Both nested reads pass isNullable false, so the ! operators never cover
                        // a real null.
                        o.Time = Read4_Time(false, false)!;
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && (object)Reader.LocalName == (object)id16_Date && (object)Reader.NamespaceURI == (object)id6_Item)
                    {
                        o.Date = Read5_Date(false, false)!;
                        paramsRead[1] = true;
                    }
                    else
                    {
                        UnknownNode(o, "http://www.onvif.org/ver10/schema:Time, http://www.onvif.org/ver10/schema:Date");
                    }
                }
                else
                {
                    UnknownNode(o, "http://www.onvif.org/ver10/schema:Time, http://www.onvif.org/ver10/schema:Date");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount1);
            }
            ReadEndElement();
            return (Ion.Services.Web.OnVif.Common.DateTime?)o;
        }

        /// <summary>
        /// Reads Year, Month and Day as xs:int values; the numbers are not range-checked, so Month
        /// 13 is stored as is.
        /// </summary>
        Ion.Services.Web.OnVif.Common.Date? Read5_Date(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName? xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id16_Date && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id6_Item)) { }
                else throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.Date o;
            bool[] paramsRead = new bool[3];
            o = new Ion.Services.Web.OnVif.Common.Date();
            while (Reader.MoveToNextAttribute()) if (!IsXmlnsAttribute(Reader.Name)) UnknownNode(o);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                return (Ion.Services.Web.OnVif.Common.Date?)o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount1 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && (object)Reader.LocalName == (object)id17_Year && (object)Reader.NamespaceURI == (object)id6_Item)
                    {
                        // XmlConvert.ToInt32 throws FormatException for text such as "12a" and
                        // OverflowException for values outside the Int32 range.
                        o.Year = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && (object)Reader.LocalName == (object)id18_Month && (object)Reader.NamespaceURI == (object)id6_Item)
                    {
                        o.Month = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && (object)Reader.LocalName == (object)id19_Day && (object)Reader.NamespaceURI == (object)id6_Item)
                    {
                        o.Day = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else
                    {
                        UnknownNode(o, "http://www.onvif.org/ver10/schema:Year, http://www.onvif.org/ver10/schema:Month, http://www.onvif.org/ver10/schema:Day");
                    }
                }
                else
                {
                    UnknownNode(o, "http://www.onvif.org/ver10/schema:Year, http://www.onvif.org/ver10/schema:Month, http://www.onvif.org/ver10/schema:Day");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount1);
            }
            ReadEndElement();
            return (Ion.Services.Web.OnVif.Common.Date?)o;
        }

        /// <summary>
        /// Reads Hour, Minute and Second exactly like Read5 reads date parts, with no range check
        /// on the values.
        /// </summary>
        Ion.Services.Web.OnVif.Common.Time? Read4_Time(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName? xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id15_Time && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id6_Item)) { }
                else throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.Time o;
            bool[] paramsRead = new bool[3];
            o = new Ion.Services.Web.OnVif.Common.Time();
            while (Reader.MoveToNextAttribute()) if (!IsXmlnsAttribute(Reader.Name)) UnknownNode(o);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                return (Ion.Services.Web.OnVif.Common.Time?)o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount1 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && (object)Reader.LocalName == (object)id20_Hour && (object)Reader.NamespaceURI == (object)id6_Item)
                    {
                        // A value such as "7" becomes 7; empty text throws FormatException.
                        o.Hour = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && (object)Reader.LocalName == (object)id21_Minute && (object)Reader.NamespaceURI == (object)id6_Item)
                    {
                        o.Minute = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && (object)Reader.LocalName == (object)id22_Second && (object)Reader.NamespaceURI == (object)id6_Item)
                    {
                        o.Second = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else
                    {
                        UnknownNode(o, "http://www.onvif.org/ver10/schema:Hour, http://www.onvif.org/ver10/schema:Minute, http://www.onvif.org/ver10/schema:Second");
                    }
                }
                else
                {
                    UnknownNode(o, "http://www.onvif.org/ver10/schema:Hour, http://www.onvif.org/ver10/schema:Minute, http://www.onvif.org/ver10/schema:Second");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount1);
            }
            ReadEndElement();
            return (Ion.Services.Web.OnVif.Common.Time?)o;
        }

        /// <summary>
        /// Reads a TimeZone whose only recognised child is TZ; an empty element leaves TZ
        /// unassigned.
        /// </summary>
        Ion.Services.Web.OnVif.Common.TimeZone? Read3_TimeZone(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName? xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id9_TimeZone && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id6_Item)) { }
                else throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.TimeZone o;
            bool[] paramsRead = new bool[1];
            o = new Ion.Services.Web.OnVif.Common.TimeZone();
            while (Reader.MoveToNextAttribute()) if (!IsXmlnsAttribute(Reader.Name)) UnknownNode(o);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                return (Ion.Services.Web.OnVif.Common.TimeZone?)o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount1 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && (object)Reader.LocalName == (object)id23_TZ && (object)Reader.NamespaceURI == (object)id6_Item)
                    {
                        // CollapseWhitespace trims the ends and folds internal whitespace runs to
                        // single spaces, so " x  y " is stored as "x y".
                        o.TZ = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else
                    {
                        UnknownNode(o, "http://www.onvif.org/ver10/schema:TZ");
                    }
                }
                else
                {
                    UnknownNode(o, "http://www.onvif.org/ver10/schema:TZ");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount1);
            }
            ReadEndElement();
            return (Ion.Services.Web.OnVif.Common.TimeZone?)o;
        }

        /// <summary>
        /// Maps enumeration text to SetDateTimeType; a null string falls through to the default
        /// branch and throws as well.
        /// </summary>
        Ion.Services.Web.OnVif.Common.SetDateTimeType Read1_SetDateTimeType(string? s)
        {
            switch (s)
            {
                case "Manual": return Ion.Services.Web.OnVif.Common.SetDateTimeType.Manual;
                case "NTP": return Ion.Services.Web.OnVif.Common.SetDateTimeType.NTP;
                // CreateUnknownConstantException yields an exception naming both the rejected text
                // and the target enum type.
                default: throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.SetDateTimeType));
            }
        }

        /// <summary>
        /// Left empty: every type here is read by direct calls, so no read callbacks are
        /// registered.
        /// </summary>
        protected override void InitCallbacks()
        {
        }

        /// <summary>
        /// Atomized names and namespace URIs, assigned in InitIDs and compared by reference
        /// throughout the ReadN methods; they hold no usable value before InitIDs runs.
        /// </summary>
        string id11_LocalDateTime = null!;
        string id2_Item = null!;
        string id21_Minute = null!;
        string id16_Date = null!;
        string id22_Second = null!;
        string id15_Time = null!;
        string id12_Extension = null!;
        string id3_Item = null!;
        string id13_SystemDateTimeExtension = null!;
        string id18_Month = null!;
        string id5_SystemDateTime = null!;
        string id23_TZ = null!;
        string id17_Year = null!;
        string id8_DaylightSavings = null!;
        string id20_Hour = null!;
        string id14_DateTime = null!;
        string id7_DateTimeType = null!;
        string id1_GetSystemDateAndTimeResponse = null!;
        string id4_SystemDateAndTime = null!;
        string id19_Day = null!;
        string id10_UTCDateTime = null!;
        string id9_TimeZone = null!;
        string id6_Item = null!;

        /// <summary>
        /// Adds each element name and namespace to the reader's NameTable, which returns the shared
        /// atomized instance; the base reader calls this during initialisation, before any ReadN
        /// call.
        /// </summary>
        protected override void InitIDs()
        {
            id11_LocalDateTime = Reader.NameTable.Add("LocalDateTime");
            id2_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/device/wsdl");
            id21_Minute = Reader.NameTable.Add("Minute");
            id16_Date = Reader.NameTable.Add("Date");
            id22_Second = Reader.NameTable.Add("Second");
            id15_Time = Reader.NameTable.Add("Time");
            id12_Extension = Reader.NameTable.Add("Extension");
            id3_Item = Reader.NameTable.Add("");
            id13_SystemDateTimeExtension = Reader.NameTable.Add("SystemDateTimeExtension");
            id18_Month = Reader.NameTable.Add("Month");
            id5_SystemDateTime = Reader.NameTable.Add("SystemDateTime");
            id23_TZ = Reader.NameTable.Add("TZ");
            id17_Year = Reader.NameTable.Add("Year");
            id8_DaylightSavings = Reader.NameTable.Add("DaylightSavings");
            id20_Hour = Reader.NameTable.Add("Hour");
            id14_DateTime = Reader.NameTable.Add("DateTime");
            id7_DateTimeType = Reader.NameTable.Add("DateTimeType");
            id1_GetSystemDateAndTimeResponse = Reader.NameTable.Add("GetSystemDateAndTimeResponse");
            id4_SystemDateAndTime = Reader.NameTable.Add("SystemDateAndTime");
            id19_Day = Reader.NameTable.Add("Day");
            id10_UTCDateTime = Reader.NameTable.Add("UTCDateTime");
            id9_TimeZone = Reader.NameTable.Add("TimeZone");
            id6_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/schema");
        }
    }

    /// <summary>
    /// Common base supplying fresh reader and writer instances for the response serializer below;
    /// the runtime calls these factories for each operation.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer
    {
        /// <summary>
        /// A new reader per call, so the atomized ids are initialised against whichever XmlReader
        /// the runtime attaches.
        /// </summary>
        protected override System.Xml.Serialization.XmlSerializationReader? CreateReader()
        {
            return new XmlSerializationReaderGetSystemDateAndTimeResponse();
        }
        /// <summary>
        /// The matching writer is created the same way, with no state shared between calls.
        /// </summary>
        protected override System.Xml.Serialization.XmlSerializationWriter? CreateWriter()
        {
            return new XmlSerializationWriterGetSystemDateAndTimeResponse();
        }
    }

    /// <summary>
    /// Type-specific serializer that links the runtime's generic Serialize and Deserialize calls to
    /// the generated top-level read and write methods.
    /// </summary>
    public sealed class GetSystemDateAndTimeResponseSerializer : XmlSerializer1
    {

        /// <summary>
        /// IsStartElement moves to content first and then requires both the local name and the
        /// device namespace, so a same-named root in another namespace returns false.
        /// </summary>
        public override bool CanDeserialize(System.Xml.XmlReader xmlReader)
        {
            return xmlReader.IsStartElement("GetSystemDateAndTimeResponse", "http://www.onvif.org/ver10/device/wsdl");
        }

        /// <summary>
        /// The runtime passes the writer made by CreateWriter, so the cast matches; the ! operator
        /// only silences the nullable warning.
        /// </summary>
        protected override void Serialize(object? objectToSerialize, System.Xml.Serialization.XmlSerializationWriter? writer)
        {
            ((XmlSerializationWriterGetSystemDateAndTimeResponse?)writer)!.Write10_GetSystemDateAndTimeResponse(objectToSerialize);
        }

        /// <summary>
        /// Relies on the reader coming from CreateReader; a reader of another type makes the cast
        /// throw InvalidCastException.
        /// </summary>
        protected override object? Deserialize(System.Xml.Serialization.XmlSerializationReader? reader)
        {
            // Returns null when the input holds no element; a wrong root throws inside Read10.
            return ((XmlSerializationReaderGetSystemDateAndTimeResponse?)reader)!.Read10_GetSystemDateAndTimeResponse();
        }
    }

    /// <summary>
    /// Lookup tables the XmlSerializer runtime uses to find these generated readers, writers and
    /// serializers, keyed by a composite string of type name and namespace.
    /// </summary>
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation
    {
        /// <summary>
        /// Built on first access and cached; every later access returns the same table.
        /// </summary>
        private System.Collections.Hashtable? readMethods = null;
        public override System.Collections.Hashtable ReadMethods
        {
            get
            {
                // The second null test below keeps the first assigned table if another assignment
                // happened while this one was being built.
                if (readMethods == null)
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Device.GetSystemDateAndTimeResponse:http://www.onvif.org/ver10/device/wsdl::False:"] = "Read10_GetSystemDateAndTimeResponse";
                    // The single entry maps the response type key to the name of its top-level
                    // read method.
                    if (readMethods == null) readMethods = _tmp;
                }
                return readMethods;
            }
        }

        /// <summary>
        /// Cached the same way as readMethods and keyed identically, pointing at the top-level
        /// write method.
        /// </summary>
        private System.Collections.Hashtable? writeMethods = null;
        public override System.Collections.Hashtable WriteMethods
        {
            get
            {
                if (writeMethods == null)
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Device.GetSystemDateAndTimeResponse:http://www.onvif.org/ver10/device/wsdl::False:"] = "Write10_GetSystemDateAndTimeResponse";
                    if (writeMethods == null) writeMethods = _tmp;
                }
                return writeMethods;
            }
        }

        /// <summary>
        /// Cached map from the same type key to a ready serializer instance.
        /// </summary>
        private System.Collections.Hashtable? typedSerializers = null;

        public override System.Collections.Hashtable TypedSerializers
        {
            get
            {
                if (typedSerializers == null)
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // Add is used here rather than the indexer; it is called only on a new local
                    // table, so the key cannot already be present.
                    _tmp.Add("Ion.Services.Web.OnVif.Device.GetSystemDateAndTimeResponse:http://www.onvif.org/ver10/device/wsdl::False:", new GetSystemDateAndTimeResponseSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }
                return typedSerializers;
            }
        }

        /// <summary>
        /// Exact type match only: a subclass of the response returns false.
        /// </summary>
        public override bool CanSerialize(System.Type type)
        {
            if (type == typeof(global::Ion.Services.Web.OnVif.Device.GetSystemDateAndTimeResponse)) return true;
            return false;
        }

        /// <summary>
        /// Hands out a new serializer per call, and null for any type other than the response type.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer? GetSerializer(Type type)
        {
            if (type == typeof(global::Ion.Services.Web.OnVif.Device.GetSystemDateAndTimeResponse)) return new GetSystemDateAndTimeResponseSerializer();
            return null;
        }

        /// <summary>
        /// Each property read creates a new reader, so no instance is shared between callers.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader => new XmlSerializationReaderGetSystemDateAndTimeResponse();

        /// <summary>
        /// Likewise, a new writer on every access.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationWriter Writer => new XmlSerializationWriterGetSystemDateAndTimeResponse();
    }
}

namespace Ion.Services.Web.OnVif.Device.Serializers.GetServicesResponse
{
    /// <summary>
    /// Writes a GetServicesResponse as XML: the response element wraps one Service element per
    /// array entry, and each Service holds its attributes, fixed children, version and extension
    /// elements.
    /// </summary>
    public class XmlSerializationWriterGetServicesResponse : System.Xml.Serialization.XmlSerializationWriter
    {
        /// <summary>
        /// Top-level entry: starts the document, writes an empty response tag for a null object,
        /// and otherwise writes the full element tree.
        /// </summary>
        public void Write5_GetServicesResponse(object? o)
        {
            // Must come before any element, so the document starts correctly on the underlying
            // XmlWriter.
            WriteStartDocument();
            // A null object still produces a well-formed document holding one empty response
            // element.
            if (o == null)
            {
                WriteEmptyTag(@"GetServicesResponse", @"http://www.onvif.org/ver10/device/wsdl");
                return;
            }
            // Marks the next element as the document root for the base writer before the nested
            // writes begin.
            TopLevelElement();
            Write4_GetServicesResponse(@"GetServicesResponse", @"http://www.onvif.org/ver10/device/wsdl", ((global::Ion.Services.Web.OnVif.Device.GetServicesResponse)o), false, false);
        }

        /// <summary>
        /// Nested writer for the response; with isNullable false, a null object writes nothing at
        /// all.
        /// </summary>
        void Write4_GetServicesResponse(string n, string ns, global::Ion.Services.Web.OnVif.Device.GetServicesResponse? o, bool isNullable, bool needType)
        {
            // With isNullable true, a null object becomes an xsi:nil element instead of being
            // omitted.
            if (o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // Unless an xsi:type is being written, the object must be exactly this type; a
            // subclass throws rather than being written under the base element name.
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Device.GetServicesResponse)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/device/wsdl");
            {
                // A null Service array writes no Service elements; an empty one writes none
                // either.
                global::Ion.Services.Web.OnVif.Device.Service[] a = (global::Ion.Services.Web.OnVif.Device.Service[])o.Service;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        // Each entry becomes a Service element in the device namespace, in array
                        // order; null entries are skipped because isNullable is false.
                        Write3_Service(@"Service", @"http://www.onvif.org/ver10/device/wsdl", ((global::Ion.Services.Web.OnVif.Device.Service)a[ia]), false, false);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes one Service; the order of steps below fixes the order of children in the output.
        /// </summary>
        void Write3_Service(string n, string ns, global::Ion.Services.Web.OnVif.Device.Service? o, bool isNullable, bool needType)
        {
            if (o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Device.Service)) throw CreateUnknownTypeException(o);
            // Starts the element; the extra attributes must be written next, before any child
            // content, because attributes can't follow child elements.
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"Service", @"http://www.onvif.org/ver10/device/wsdl");
            {
                // Each captured XmlAttribute is written back onto the Service element as it
                // stands.
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.AnyAttr;
                if (a != null)
                {
                    for (int i = 0; i < a.Length; i++)
                    {
                        global::System.Xml.XmlAttribute attr = (global::System.Xml.XmlAttribute)a[i];
                        WriteXmlAttribute(attr, o);
                    }
                }
            }
            // Namespace and then XAddr, written as plain string elements in the device namespace,
            // in that order.
            WriteElementString(@"Namespace", @"http://www.onvif.org/ver10/device/wsdl", ((global::System.String)o.Namespace));
            WriteElementString(@"XAddr", @"http://www.onvif.org/ver10/device/wsdl", ((global::System.String)o.XAddr));
            // Capabilities is written as a literal element whenever this point is reached; the
            // else branch below is never taken.
            if (o.Capabilities != null || o.Capabilities == null)
                WriteElementLiteral(o.Capabilities, @"Capabilities", @"http://www.onvif.org/ver10/device/wsdl", false, false);
            else throw CreateInvalidAnyTypeException(o.Capabilities);
            // Version is written through its own element writer, after Capabilities and before the
            // extension elements.
            Write2_OnvifVersion(@"Version", @"http://www.onvif.org/ver10/device/wsdl", ((global::Ion.Services.Web.OnVif.Common.OnvifVersion)o.Version), false, false);
            {
                // Extension elements come last, each written as it stands under its own name and
                // namespace.
                global::System.Xml.XmlElement[] a0 = (global::System.Xml.XmlElement[])o.Any;
                if (a0 != null)
                {
                    for (int ia0 = 0; ia0 < a0.Length; ia0++)
                    {
                        // As with Capabilities, each entry goes to WriteElementLiteral and the
                        // throwing branch is never reached.
                        if (a0[ia0] != null || a0[ia0] == null)
                            WriteElementLiteral((global::System.Xml.XmlNode)a0[ia0], @"", null, false, true);
                        else throw CreateInvalidAnyTypeException(a0[ia0]);
                    }
                }
            }
            // Closes the Service element opened by WriteStartElement above.
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes an OnvifVersion as Major and Minor child elements in the schema namespace.
        /// </summary>
        void Write2_OnvifVersion(string n, string ns, global::Ion.Services.Web.OnVif.Common.OnvifVersion? o, bool isNullable, bool needType)
        {
            if (o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.OnvifVersion)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"OnvifVersion", @"http://www.onvif.org/ver10/schema");
            // XmlConvert.ToString gives the invariant xs:int form, for example 2 becomes "2", so
            // the raw write needs no escaping.
            WriteElementStringRaw(@"Major", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((global::System.Int32)o.Major)));
            WriteElementStringRaw(@"Minor", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((global::System.Int32)o.Minor)));
            WriteEndElement(o);
        }

        /// <summary>
        /// Left empty: this writer has no write callbacks to register.
        /// </summary>
        protected override void InitCallbacks()
        {
        }
    }
}
#nullable disable
