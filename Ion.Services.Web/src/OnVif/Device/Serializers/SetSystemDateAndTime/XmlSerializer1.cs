/*
 * Maps the SetSystemDateAndTime request between XML and objects. The top-level element is in the
 * ONVIF device namespace, while the nested time zone and date-time parts use names in the ONVIF
 * schema namespace. XmlSerializerContract registers the type, and the read, write and serializer
 * entries for it, with the serialization infrastructure. The reader descends through a chain of
 * Read methods (request, then DateTime, Date, Time and TimeZone) and fills each object from child
 * elements. Those children may appear in any order, each at most once. InitIDs atomizes every name
 * and namespace the Read methods compare against, so it has to run before reading starts.
 */
#pragma warning disable 1591

namespace Ion.Services.Web.OnVif.Device.Serializers.SetSystemDateAndTime
{
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <remarks/>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation
    {
        /// <summary>
        /// A new reader or writer is returned on each access, so no parsing state carries over
        /// between calls.
        /// </summary>
        public override global::System.Xml.Serialization.XmlSerializationReader Reader { get { return new XmlSerializationReaderSetSystemDateAndTime(); } }
        
        public override global::System.Xml.Serialization.XmlSerializationWriter Writer { get { return new XmlSerializationWriterSetSystemDateAndTime(); } }
        
        System.Collections.Hashtable readMethods = null;
        
        public override global::System.Collections.Hashtable ReadMethods {
            get {
                if (this.readMethods == null) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    // Built once on first access and cached; the repeated null check stops a table
                    // already stored from being overwritten.
                    _tmp[@"Ion.Services.Web.OnVif.Device.SetSystemDateAndTime:http://www.onvif.org/ver10/device/wsdl::False:"] = @"Read9_SetSystemDateAndTime";
                    if ((this.readMethods == null)) {
                        this.readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }
        
        System.Collections.Hashtable writeMethods = null;
        
        public override global::System.Collections.Hashtable WriteMethods {
            get {
                if (this.writeMethods == null) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Device.SetSystemDateAndTime:http://www.onvif.org/ver10/device/wsdl::False:"] = @"Write9_SetSystemDateAndTime";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }
        
        System.Collections.Hashtable typedSerializers = null;
        
        public override global::System.Collections.Hashtable TypedSerializers {
            get {
                if (this.typedSerializers == null) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    // The serializer stored here is created once, when the table is first built,
                    // and is returned for this type key from then on.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Device.SetSystemDateAndTime:http://www.onvif.org/ver10/device/wsdl::False:", new SetSystemDateAndTimeSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Only the exact SetSystemDateAndTime type is accepted; a derived type returns false.
        /// </summary>
        public override System.Boolean CanSerialize(global::System.Type type) {
            if ((type == typeof(global::Ion.Services.Web.OnVif.Device.SetSystemDateAndTime))) { return true; }
            return false;
        }
        
        public override global::System.Xml.Serialization.XmlSerializer GetSerializer(global::System.Type type) {
            // Returns a new serializer for each call with the matching type, and null for any
            // other type.
            if ((type == typeof(global::Ion.Services.Web.OnVif.Device.SetSystemDateAndTime))) { return new SetSystemDateAndTimeSerializer(); }
            return null;
        }
    }

    /// <remarks/>
    public class XmlSerializationReaderSetSystemDateAndTime : System.Xml.Serialization.XmlSerializationReader
    {
        /// <remarks/>
        public object Read9_SetSystemDateAndTime()
        {
            object o = null;
            Reader.MoveToContent();
            if (Reader.NodeType == System.Xml.XmlNodeType.Element)
            {
                // The reference comparison relies on Reader.LocalName and NamespaceURI being
                // atomized in the same name table that InitIDs filled.
                if (((object)Reader.LocalName == (object)id1_SetSystemDateAndTime) && ((object)Reader.NamespaceURI == (object)id2_Item))
                {
                    o = Read8_SetSystemDateAndTime(false, false);
                }
                else
                {
                    throw CreateUnknownNodeException();
                }
            }
            else
            {
                // When the reader is not on an element, the node goes to UnknownNode and the
                // method returns null.
                UnknownNode(null, @"http://www.onvif.org/ver10/device/wsdl:SetSystemDateAndTime");
            }
            return (object)o;
        }

        global::Ion.Services.Web.OnVif.Device.SetSystemDateAndTime Read8_SetSystemDateAndTime(bool isNullable, bool checkType)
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
            global::Ion.Services.Web.OnVif.Device.SetSystemDateAndTime o;
            o = new global::Ion.Services.Web.OnVif.Device.SetSystemDateAndTime();
            // One flag per member (DateTimeType, DaylightSavings, TimeZone, UTCDateTime), in that
            // order; a flag set to true makes a repeat of that element fall through to
            // UnknownNode.
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            // A self-closing element returns an object whose members all keep their default
            // values.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            // The loop runs until the closing tag or the end of input. Children may come in any
            // order, and members with no matching child keep their defaults.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id4_DateTimeType && (object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        // The element text goes through Read3_SetDateTimeType, so any value other
                        // than the two known names throws instead of being stored.
                        o.DateTimeType = Read3_SetDateTimeType(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id5_DaylightSavings && (object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        // XmlConvert.ToBoolean accepts "true", "false", "1" and "0" after
                        // trimming, and throws on any other text.
                        o.DaylightSavings = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)Reader.LocalName == (object)id6_TimeZone && (object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        // TimeZone is matched in the device namespace here, but its own children
                        // are read by Read4_TimeZone in the schema namespace.
                        o.TimeZone = Read4_TimeZone(false, false);
                        paramsRead[2] = true;
                    }
                    else if (!paramsRead[3] && ((object)Reader.LocalName == (object)id7_UTCDateTime && (object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        // The nested DateTime is read with both flags false, so no xsi:nil or
                        // xsi:type handling takes place for it.
                        o.UTCDateTime = Read7_DateTime(false, false);
                        paramsRead[3] = true;
                    }
                    else
                    {
                        // The message lists the members expected at this point, for reporting the
                        // unexpected element.
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/device/wsdl:DateTimeType, http://www.onvif.org/ver10/device/wsdl:DaylightSavings, http://www.onvif.org/ver10/device/wsdl:TimeZone, http://www.onvif.org/ver10/device/wsdl:UTCDateTime");
                    }
                }
                else
                {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/device/wsdl:DateTimeType, http://www.onvif.org/ver10/device/wsdl:DaylightSavings, http://www.onvif.org/ver10/device/wsdl:TimeZone, http://www.onvif.org/ver10/device/wsdl:UTCDateTime");
                }
                Reader.MoveToContent();
                // Throws if the reader fails to advance over several passes, which guards against
                // an endless loop on content that is never consumed.
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads the nested date-time: a Time child and a Date child in the schema namespace, in
        /// either order, each at most once, and each parsed by its own Read method.
        /// </summary>
        global::Ion.Services.Web.OnVif.Common.DateTime Read7_DateTime(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                // With checkType true, a missing xsi:type is accepted, and a present one must name
                // DateTime in the schema namespace or the method throws.
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id8_DateTime && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id9_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Common.DateTime o;
            o = new global::Ion.Services.Web.OnVif.Common.DateTime();
            bool[] paramsRead = new bool[2];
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
                // An empty DateTime element leaves Time and Date at their defaults instead of
                // creating child objects.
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
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id10_Time && (object)Reader.NamespaceURI == (object)id9_Item))
                    {
                        // Time is the first flag and Date the second, so a second Time element is
                        // skipped through UnknownNode rather than overwriting the first.
                        o.Time = Read5_Time(false, false);
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id11_Date && (object)Reader.NamespaceURI == (object)id9_Item))
                    {
                        o.Date = Read6_Date(false, false);
                        paramsRead[1] = true;
                    }
                    else
                    {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Time, http://www.onvif.org/ver10/schema:Date");
                    }
                }
                else
                {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Time, http://www.onvif.org/ver10/schema:Date");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a Date from Year, Month and Day children in the schema namespace, each parsed as
        /// an integer and accepted in any order.
        /// </summary>
        global::Ion.Services.Web.OnVif.Common.Date Read6_Date(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id11_Date && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id9_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Common.Date o;
            o = new global::Ion.Services.Web.OnVif.Common.Date();
            bool[] paramsRead = new bool[3];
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
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id12_Year && (object)Reader.NamespaceURI == (object)id9_Item))
                    {
                        // XmlConvert.ToInt32 throws on text that is not an integer or that lies
                        // outside the Int32 range, and applies no calendar check; for example,
                        // Month 13 or Day 0 is stored as given.
                        o.Year = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id13_Month && (object)Reader.NamespaceURI == (object)id9_Item))
                    {
                        o.Month = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)Reader.LocalName == (object)id14_Day && (object)Reader.NamespaceURI == (object)id9_Item))
                    {
                        // A Date with a missing Day child keeps Day at its default, because only
                        // the matched children are assigned.
                        o.Day = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else
                    {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Year, http://www.onvif.org/ver10/schema:Month, http://www.onvif.org/ver10/schema:Day");
                    }
                }
                else
                {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Year, http://www.onvif.org/ver10/schema:Month, http://www.onvif.org/ver10/schema:Day");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a Time from Hour, Minute and Second children in the schema namespace, in the same
        /// way as Read6_Date: integer parsing, any order, each at most once.
        /// </summary>
        global::Ion.Services.Web.OnVif.Common.Time Read5_Time(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id10_Time && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id9_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Common.Time o;
            o = new global::Ion.Services.Web.OnVif.Common.Time();
            bool[] paramsRead = new bool[3];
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
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id15_Hour && (object)Reader.NamespaceURI == (object)id9_Item))
                    {
                        // The value is stored exactly as parsed, so Hour 25 or Second 60 passes
                        // through without a range check; text that is not an integer throws.
                        o.Hour = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id16_Minute && (object)Reader.NamespaceURI == (object)id9_Item))
                    {
                        o.Minute = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)Reader.LocalName == (object)id17_Second && (object)Reader.NamespaceURI == (object)id9_Item))
                    {
                        o.Second = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else
                    {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Hour, http://www.onvif.org/ver10/schema:Minute, http://www.onvif.org/ver10/schema:Second");
                    }
                }
                else
                {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Hour, http://www.onvif.org/ver10/schema:Minute, http://www.onvif.org/ver10/schema:Second");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a TimeZone whose only known child is TZ in the schema namespace; any other child
        /// goes to UnknownNode.
        /// </summary>
        global::Ion.Services.Web.OnVif.Common.TimeZone Read4_TimeZone(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                // The xsi:type check applies only when checkType is true, and it reuses the
                // TimeZone name with the schema namespace.
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id6_TimeZone && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id9_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Common.TimeZone o;
            o = new global::Ion.Services.Web.OnVif.Common.TimeZone();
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
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations4 = 0;
            int readerCount4 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id18_TZ && (object)Reader.NamespaceURI == (object)id9_Item))
                    {
                        // CollapseWhitespace trims the value and reduces inner whitespace runs to
                        // one space, so " a   b " becomes "a b".
                        o.TZ = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else
                    {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:TZ");
                    }
                }
                else
                {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:TZ");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Maps the DateTimeType text to the enum by exact, case-sensitive match: "Manual" and
        /// "NTP" are the only accepted values.
        /// </summary>
        global::Ion.Services.Web.OnVif.Common.SetDateTimeType Read3_SetDateTimeType(string s)
        {
            switch (s)
            {
                case @"Manual": return global::Ion.Services.Web.OnVif.Common.SetDateTimeType.Manual;
                case @"NTP": return global::Ion.Services.Web.OnVif.Common.SetDateTimeType.NTP;
                // Any other text, including a different case such as "ntp" or an empty value,
                // throws instead of falling back to a default.
                default: throw CreateUnknownConstantException(s, typeof(global::Ion.Services.Web.OnVif.Common.SetDateTimeType));
            }
        }

        protected override void InitCallbacks()
        {
        }

        string id16_Minute;

        string id11_Date;

        string id17_Second;

        string id10_Time;

        string id13_Month;

        string id2_Item;

        string id3_Item;

        string id18_TZ;

        string id12_Year;

        string id5_DaylightSavings;

        string id15_Hour;

        string id8_DateTime;

        string id4_DateTimeType;

        string id1_SetSystemDateAndTime;

        string id14_Day;

        string id7_UTCDateTime;

        string id6_TimeZone;

        string id9_Item;

        /// <summary>
        /// Every name and namespace that a Read method compares against is added here; a name
        /// missing from this list would be a null field that never matches.
        /// </summary>
        protected override void InitIDs()
        {
            id16_Minute = Reader.NameTable.Add(@"Minute");
            id11_Date = Reader.NameTable.Add(@"Date");
            id17_Second = Reader.NameTable.Add(@"Second");
            id10_Time = Reader.NameTable.Add(@"Time");
            id13_Month = Reader.NameTable.Add(@"Month");
            // The device namespace is used for the request element and its four members, while
            // id9_Item below holds the schema namespace used by the nested parts.
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/device/wsdl");
            id3_Item = Reader.NameTable.Add(@"");
            id18_TZ = Reader.NameTable.Add(@"TZ");
            id12_Year = Reader.NameTable.Add(@"Year");
            id5_DaylightSavings = Reader.NameTable.Add(@"DaylightSavings");
            id15_Hour = Reader.NameTable.Add(@"Hour");
            id8_DateTime = Reader.NameTable.Add(@"DateTime");
            id4_DateTimeType = Reader.NameTable.Add(@"DateTimeType");
            id1_SetSystemDateAndTime = Reader.NameTable.Add(@"SetSystemDateAndTime");
            id14_Day = Reader.NameTable.Add(@"Day");
            id7_UTCDateTime = Reader.NameTable.Add(@"UTCDateTime");
            id6_TimeZone = Reader.NameTable.Add(@"TimeZone");
            id9_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
        }
    }

    /// <remarks/>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer
    {
        /// <summary>
        /// Pairs the SetSystemDateAndTime reader and writer, so the casts in the derived
        /// serializer's Serialize and Deserialize succeed.
        /// </summary>
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
        {
            return new XmlSerializationReaderSetSystemDateAndTime();
        }

        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterSetSystemDateAndTime();
        }
    }

    /// <remarks/>
    public sealed class SetSystemDateAndTimeSerializer : XmlSerializer1
    {
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader)
        {
            // True only when the reader is on a SetSystemDateAndTime start element in the device
            // namespace.
            return xmlReader.IsStartElement(@"SetSystemDateAndTime", @"http://www.onvif.org/ver10/device/wsdl");
        }

        /// <summary>
        /// Casts the given writer to the SetSystemDateAndTime writer type, so it must be the one
        /// created by CreateWriter.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterSetSystemDateAndTime)writer).Write9_SetSystemDateAndTime(objectToSerialize);
        }

        /// <summary>
        /// Returns null when no element is found, and throws when the top element has the wrong
        /// name, on a bad enum, boolean or integer value, or on a wrong xsi:type.
        /// </summary>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
        {
            return ((XmlSerializationReaderSetSystemDateAndTime)reader).Read9_SetSystemDateAndTime();
        }
    }
}

#pragma warning restore 1591
