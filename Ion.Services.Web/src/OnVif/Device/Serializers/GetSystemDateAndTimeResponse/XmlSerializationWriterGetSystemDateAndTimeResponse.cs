/*
 * Writes an ONVIF GetSystemDateAndTimeResponse object graph as XML through the
 * XmlSerializationWriter base, using one private method for each nested type. The public entry
 * opens the document and passes the object to the response writer. That writer descends to
 * SystemDateTime, then to its time zone, two date-time values and extension, and each date-time
 * goes on to its time and date parts. Every caller passes isNullable and needType as false, so a
 * null child produces no element and an instance of a derived type throws. The order of calls
 * inside each method sets the order of the child elements in the output.
 */
using Ion.Services.Web.OnVif.Common;
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Device.Serializers.GetSystemDateAndTimeResponse
{
    public class XmlSerializationWriterGetSystemDateAndTimeResponse : XmlSerializationWriter
    {
        /// <summary>
        /// Entry point. For a null object it writes an empty GetSystemDateAndTimeResponse element
        /// in the device namespace, so the output still has a root element. Otherwise it passes the
        /// cast object down with both flags false, and a non-null argument of another type makes
        /// the cast throw InvalidCastException.
        /// </summary>
        public void Write10_GetSystemDateAndTimeResponse(object o)
        {
            WriteStartDocument();
            if (o == null)
            {
                WriteEmptyTag("GetSystemDateAndTimeResponse", "http://www.onvif.org/ver10/device/wsdl");
            }
            else
            {
                TopLevelElement();
                Write9_GetSystemDateAndTimeResponse("GetSystemDateAndTimeResponse", "http://www.onvif.org/ver10/device/wsdl", (Device.GetSystemDateAndTimeResponse)o, false, false);
            }
        }

        /// <summary>
        /// A null object writes xsi:nil only when isNullable is true and otherwise writes nothing.
        /// With needType false, the runtime type must equal the declared type exactly, so a derived
        /// instance throws. Every private writer below follows this same pattern.
        /// </summary>
        private void Write9_GetSystemDateAndTimeResponse(string n, string ns, Device.GetSystemDateAndTimeResponse o, bool isNullable, bool needType)
        {
            if (o == null)
            {
                if (isNullable)
                {
                    WriteNullTagLiteral(n, ns);
                }
            }
            else
            {
                if (!needType && !(o.GetType() == typeof(Device.GetSystemDateAndTimeResponse)))
                {
                    throw CreateUnknownTypeException(o);
                }
                WriteStartElement(n, ns, o, false, null);
                if (needType)
                {
                    WriteXsiType(null, "http://www.onvif.org/ver10/device/wsdl");
                }
                // SystemDateAndTime is the only child. Because isNullable is false, a null value
                // leaves the response element empty.
                Write8_SystemDateTime("SystemDateAndTime", "http://www.onvif.org/ver10/device/wsdl", o.SystemDateAndTime, false, false);
                WriteEndElement(o);
            }
        }

        /// <summary>
        /// Writes SystemDateTime in the schema namespace. Extra attributes from AnyAttr are written
        /// first, while the start tag is still open. The children follow in a fixed order:
        /// DateTimeType, DaylightSavings, TimeZone, UTCDateTime, LocalDateTime, Extension.
        /// </summary>
        private void Write8_SystemDateTime(string n, string ns, SystemDateTime o, bool isNullable, bool needType)
        {
            if (o == null)
            {
                if (isNullable)
                {
                    WriteNullTagLiteral(n, ns);
                }
            }
            else
            {
                if (!needType && !(o.GetType() == typeof(SystemDateTime)))
                {
                    throw CreateUnknownTypeException(o);
                }
                WriteStartElement(n, ns, o, false, null);
                if (needType)
                {
                    WriteXsiType("SystemDateTime", "http://www.onvif.org/ver10/schema");
                }
                // A null AnyAttr array adds no attributes. Otherwise each entry is written onto
                // the current element in array order.
                XmlAttribute[] anyAttr = o.AnyAttr;
                if (anyAttr != null)
                {
                    for (int i = 0; i < anyAttr.Length; i++)
                    {
                        XmlAttribute attr = anyAttr[i];
                        WriteXmlAttribute(attr, o);
                    }
                }
                // DateTimeType is always written. The enum switch below turns it into text and
                // throws for any value other than Manual or NTP.
                WriteElementString("DateTimeType", "http://www.onvif.org/ver10/schema", Write1_SetDateTimeType(o.DateTimeType));
                // XmlConvert renders the bool in its lowercase xsd:boolean form, true or false,
                // and that text needs no escaping.
                WriteElementStringRaw("DaylightSavings", "http://www.onvif.org/ver10/schema", XmlConvert.ToString(o.DaylightSavings));
                // TimeZone, both date-times and Extension are optional: each nested writer writes
                // nothing when its value is null.
                Write3_TimeZone("TimeZone", "http://www.onvif.org/ver10/schema", o.TimeZone, false, false);
                Write6_DateTime("UTCDateTime", "http://www.onvif.org/ver10/schema", o.UTCDateTime, false, false);
                Write6_DateTime("LocalDateTime", "http://www.onvif.org/ver10/schema", o.LocalDateTime, false, false);
                Write7_SystemDateTimeExtension("Extension", "http://www.onvif.org/ver10/schema", o.Extension, false, false);
                WriteEndElement(o);
            }
        }

        /// <summary>
        /// Writes Extension, whose content is only the arbitrary XML elements in Any, each written
        /// as a literal node. A null or empty array yields an empty Extension element.
        /// </summary>
        private void Write7_SystemDateTimeExtension(string n, string ns, SystemDateTimeExtension o, bool isNullable, bool needType)
        {
            if (o == null)
            {
                if (isNullable)
                {
                    WriteNullTagLiteral(n, ns);
                }
            }
            else
            {
                if (!needType && !(o.GetType() == typeof(SystemDateTimeExtension)))
                {
                    throw CreateUnknownTypeException(o);
                }
                WriteStartElement(n, ns, o, false, null);
                if (needType)
                {
                    WriteXsiType("SystemDateTimeExtension", "http://www.onvif.org/ver10/schema");
                }
                XmlElement[] any = o.Any;
                if (any != null)
                {
                    for (int i = 0; i < any.Length; i++)
                    {
                        WriteElementLiteral(any[i], "", null, isNullable: false, any: true);
                    }
                }
                WriteEndElement(o);
            }
        }

        /// <summary>
        /// Writes Time before Date. A null Time or Date leaves that child out, so the element may
        /// carry only one of them.
        /// </summary>
        private void Write6_DateTime(string n, string ns, Common.DateTime o, bool isNullable, bool needType)
        {
            if (o == null)
            {
                if (isNullable)
                {
                    WriteNullTagLiteral(n, ns);
                }
            }
            else
            {
                if (!needType && !(o.GetType() == typeof(Common.DateTime)))
                {
                    throw CreateUnknownTypeException(o);
                }
                WriteStartElement(n, ns, o, false, null);
                if (needType)
                {
                    WriteXsiType("DateTime", "http://www.onvif.org/ver10/schema");
                }
                Write4_Time("Time", "http://www.onvif.org/ver10/schema", o.Time, false, false);
                Write5_Date("Date", "http://www.onvif.org/ver10/schema", o.Date, false, false);
                WriteEndElement(o);
            }
        }

        /// <summary>
        /// Writes Year, Month and Day as separate number elements in that order. The values are not
        /// checked against calendar ranges here.
        /// </summary>
        private void Write5_Date(string n, string ns, Date o, bool isNullable, bool needType)
        {
            if (o == null)
            {
                if (isNullable)
                {
                    WriteNullTagLiteral(n, ns);
                }
            }
            else
            {
                if (!needType && !(o.GetType() == typeof(Date)))
                {
                    throw CreateUnknownTypeException(o);
                }
                WriteStartElement(n, ns, o, false, null);
                if (needType)
                {
                    WriteXsiType("Date", "http://www.onvif.org/ver10/schema");
                }
                WriteElementStringRaw("Year", "http://www.onvif.org/ver10/schema", XmlConvert.ToString(o.Year));
                WriteElementStringRaw("Month", "http://www.onvif.org/ver10/schema", XmlConvert.ToString(o.Month));
                WriteElementStringRaw("Day", "http://www.onvif.org/ver10/schema", XmlConvert.ToString(o.Day));
                WriteEndElement(o);
            }
        }

        private void Write4_Time(string n, string ns, Time o, bool isNullable, bool needType)
        {
            if (o == null)
            {
                if (isNullable)
                {
                    WriteNullTagLiteral(n, ns);
                }
            }
            else
            {
                if (!needType && !(o.GetType() == typeof(Time)))
                {
                    throw CreateUnknownTypeException(o);
                }
                WriteStartElement(n, ns, o, false, null);
                if (needType)
                {
                    WriteXsiType("Time", "http://www.onvif.org/ver10/schema");
                }
                // XmlConvert gives culture-invariant digits with no padding, so Hour 9, Minute 5
                // and Second 0 are written as 9, 5 and 0.
                WriteElementStringRaw("Hour", "http://www.onvif.org/ver10/schema", XmlConvert.ToString(o.Hour));
                WriteElementStringRaw("Minute", "http://www.onvif.org/ver10/schema", XmlConvert.ToString(o.Minute));
                WriteElementStringRaw("Second", "http://www.onvif.org/ver10/schema", XmlConvert.ToString(o.Second));
                WriteEndElement(o);
            }
        }

        /// <summary>
        /// Writes TimeZone with a single TZ child holding the string as given.
        /// </summary>
        private void Write3_TimeZone(string n, string ns, Common.TimeZone o, bool isNullable, bool needType)
        {
            if (o == null)
            {
                if (isNullable)
                {
                    WriteNullTagLiteral(n, ns);
                }
            }
            else
            {
                if (!needType && !(o.GetType() == typeof(Common.TimeZone)))
                {
                    throw CreateUnknownTypeException(o);
                }
                WriteStartElement(n, ns, o, false, null);
                if (needType)
                {
                    WriteXsiType("TimeZone", "http://www.onvif.org/ver10/schema");
                }
                WriteElementString("TZ", "http://www.onvif.org/ver10/schema", o.TZ);
                WriteEndElement(o);
            }
        }

        /// <summary>
        /// Maps the enum to its schema spelling. A numeric value that is neither Manual nor NTP,
        /// such as one cast from an int, throws an invalid-enum exception that carries the number
        /// in invariant form and the enum's full name.
        /// </summary>
        private string Write1_SetDateTimeType(SetDateTimeType v)
        {
            string result = null;
            switch (v)
            {
                case SetDateTimeType.Manual:
                    result = "Manual";
                    break;
                case SetDateTimeType.NTP:
                    result = "NTP";
                    break;
                default:
                    throw CreateInvalidEnumValueException(((long)v).ToString(CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.SetDateTimeType");
            }
            return result;
        }

        /// <summary>
        /// No callbacks are registered, because every type here is written by the explicit methods
        /// above.
        /// </summary>
        protected override void InitCallbacks()
        {
        }
    }
}
