/*
 * Serializes a SetSystemDateAndTime request into XML in the ONVIF device namespace by walking the
 * object from the top down. The public entry point starts the document, then writes an empty root
 * tag for null or passes the object to the element writer. That writer emits DateTimeType,
 * DaylightSavings, TimeZone and UTCDateTime, and descends into helpers that write the time zone,
 * date-time, time and date parts in the ONVIF schema namespace. Every element helper follows the
 * same rules: a null object writes nothing unless it is nullable, and a derived type is rejected
 * unless an xsi:type is requested.
 */
using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Device.Serializers.SetSystemDateAndTime
{
    public class XmlSerializationWriterSetSystemDateAndTime : System.Xml.Serialization.XmlSerializationWriter
    {
        /// <summary>
        /// A null argument produces an empty SetSystemDateAndTime element rather than an exception.
        /// </summary>
        public void Write9_SetSystemDateAndTime(object o)
        {
            WriteStartDocument();
            if (o == null)
            {
                WriteEmptyTag(@"SetSystemDateAndTime", @"http://www.onvif.org/ver10/device/wsdl");
                return;
            }
            TopLevelElement();
            Write8_SetSystemDateAndTime(@"SetSystemDateAndTime", @"http://www.onvif.org/ver10/device/wsdl", ((global::Ion.Services.Web.OnVif.Device.SetSystemDateAndTime)o), false, false);
        }

        void Write8_SetSystemDateAndTime(string n, string ns, global::Ion.Services.Web.OnVif.Device.SetSystemDateAndTime o, bool isNullable, bool needType)
        {
            // Every call in this class passes isNullable as false, so a null object produces no
            // element at all.
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }

            // The exact-type check throws for an instance of a derived class unless needType is
            // set, and every call here passes false.
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Device.SetSystemDateAndTime)) throw CreateUnknownTypeException(o);

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/device/wsdl");
            // The order of these calls fixes the element order in the XML. The enum helper maps
            // DateTimeType to its text and throws for any value other than Manual or NTP.
            WriteElementString(@"DateTimeType", @"http://www.onvif.org/ver10/device/wsdl", Write3_SetDateTimeType(((global::Ion.Services.Web.OnVif.Common.SetDateTimeType)o.@DateTimeType)));
            // XmlConvert writes booleans as lowercase true or false, not the .NET forms True and
            // False.
            WriteElementStringRaw(@"DaylightSavings", @"http://www.onvif.org/ver10/device/wsdl", System.Xml.XmlConvert.ToString((System.Boolean)((System.Boolean)o.@DaylightSavings)));
            // A null TimeZone or UTCDateTime is left out, because both are written with isNullable
            // false.
            Write4_TimeZone(@"TimeZone", @"http://www.onvif.org/ver10/device/wsdl", ((global::Ion.Services.Web.OnVif.Common.TimeZone)o.@TimeZone), false, false);
            Write7_DateTime(@"UTCDateTime", @"http://www.onvif.org/ver10/device/wsdl", ((global::Ion.Services.Web.OnVif.Common.DateTime)o.@UTCDateTime), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes a Time child and then a Date child, both in the ONVIF schema namespace rather
        /// than the device namespace.
        /// </summary>
        void Write7_DateTime(string n, string ns, global::Ion.Services.Web.OnVif.Common.DateTime o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }

            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.DateTime)) throw CreateUnknownTypeException(o);

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"DateTime", @"http://www.onvif.org/ver10/schema");
            Write5_Time(@"Time", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Time)o.@Time), false, false);
            Write6_Date(@"Date", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Date)o.@Date), false, false);
            WriteEndElement(o);
        }

        void Write6_Date(string n, string ns, global::Ion.Services.Web.OnVif.Common.Date o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }

            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.Date)) throw CreateUnknownTypeException(o);

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"Date", @"http://www.onvif.org/ver10/schema");
            WriteElementStringRaw(@"Year", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((System.Int32)((System.Int32)o.@Year)));
            WriteElementStringRaw(@"Month", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((System.Int32)((System.Int32)o.@Month)));
            WriteElementStringRaw(@"Day", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((System.Int32)((System.Int32)o.@Day)));
            WriteEndElement(o);
        }

        void Write5_Time(string n, string ns, global::Ion.Services.Web.OnVif.Common.Time o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }

            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.Time)) throw CreateUnknownTypeException(o);

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"Time", @"http://www.onvif.org/ver10/schema");
            // Integers go through XmlConvert, so the output is culture-invariant and unpadded:
            // Hour 7, Minute 5 and Second 0 are written as 7, 5 and 0.
            WriteElementStringRaw(@"Hour", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((System.Int32)((System.Int32)o.@Hour)));
            WriteElementStringRaw(@"Minute", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((System.Int32)((System.Int32)o.@Minute)));
            WriteElementStringRaw(@"Second", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((System.Int32)((System.Int32)o.@Second)));
            WriteEndElement(o);
        }

        void Write4_TimeZone(string n, string ns, global::Ion.Services.Web.OnVif.Common.TimeZone o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }

            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.TimeZone)) throw CreateUnknownTypeException(o);

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"TimeZone", @"http://www.onvif.org/ver10/schema");
            // WriteElementString writes nothing for a null TZ, which leaves the TimeZone element
            // empty.
            WriteElementString(@"TZ", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@TZ));
            WriteEndElement(o);
        }

        /// <summary>
        /// Maps the enum to its schema text, so NTP becomes "NTP". Any other value, such as a cast
        /// integer 5, throws an exception that names the number and the enum type.
        /// </summary>
        string Write3_SetDateTimeType(global::Ion.Services.Web.OnVif.Common.SetDateTimeType v)
        {
            string s = null;
            switch (v)
            {
                case global::Ion.Services.Web.OnVif.Common.SetDateTimeType.Manual: s = @"Manual"; break;
                case global::Ion.Services.Web.OnVif.Common.SetDateTimeType.NTP: s = @"NTP"; break;
                default: throw CreateInvalidEnumValueException(((long)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.SetDateTimeType");
            }
            return s;
        }

        protected override void InitCallbacks()
        {
        }
    }
}
