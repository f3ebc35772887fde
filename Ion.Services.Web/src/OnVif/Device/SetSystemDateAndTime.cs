/*
 * Builds set-params lines for the configuration service from the date-and-time device call. The
 * mode line is always written, and the time-zone and UTC lines depend on the request. Every
 * invalid input is turned into a sender fault before any payload is returned, and the reply is an
 * empty SetSystemDateAndTimeResponse.
 */
using System;
using System.Globalization;
using System.Text;
using System.Xml.Serialization;
using Ion.Services.Web.Core;
using Ion.Services.Web.OnVif.Common;
using Ion.Soap.Common;

namespace Ion.Services.Web.OnVif.Device
{
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "action=setparams&format=text", true)]
    public class SetSystemDateAndTime : OnVifBase
    {
        public SetDateTimeType DateTimeType { get; set; }

        public bool DaylightSavings { get; set; }

        public Ion.Services.Web.OnVif.Common.TimeZone TimeZone { get; set; }

        public Ion.Services.Web.OnVif.Common.DateTime UTCDateTime { get; set; }

        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.writesystem; }
        }

        /// <summary>
        /// Sets the date and time mode, the time zone when one is given and, in manual mode, the UTC clock.
        /// </summary>
        public override string TranslateRequest()
        {
            StringBuilder builder = new StringBuilder();
            m_MustSave = true;

            // Any DateTimeType other than Manual is written as ntp.
            builder.AppendFormat("{0}={1}{2}", "system.datetimemode", DateTimeType == SetDateTimeType.Manual ? "manual" : "ntp", Environment.NewLine);

            if (TimeZone != null && !string.IsNullOrEmpty(TimeZone.TZ))
            {
                // Each payload line is one key=value pair. A carriage return or line feed in TZ
                // would end the time-zone line early and start another parameter, so such a zone
                // is refused with InvalidTimeZone.
                if (TimeZone.TZ.IndexOfAny(new char[] { '\r', '\n' }) >= 0)
                {
                    throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.InvalidTimeZone, SoapFaultDetail.InvalidTimeZone);
                }
                builder.AppendFormat("{0}={1}{2}", "system.timezone", TimeZone.TZ, Environment.NewLine);
            }

            // In NTP mode UTCDateTime is never read, even when it is present.
            if (DateTimeType == SetDateTimeType.Manual)
            {
                // Missing Date or Time parts are refused here rather than dereferenced below.
                if (UTCDateTime == null || UTCDateTime.Date == null || UTCDateTime.Time == null)
                {
                    throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.InvalidDateTime, SoapFaultDetail.InvalidDateTime);
                }
                System.DateTime utc;
                try
                {
                    // Out-of-range parts, such as Month 13, Day 31 in a 30-day month or Hour 24,
                    // make this constructor throw ArgumentOutOfRangeException. That exception
                    // becomes the same InvalidDateTime fault.
                    utc = new System.DateTime(UTCDateTime.Date.Year, UTCDateTime.Date.Month, UTCDateTime.Date.Day,
                        UTCDateTime.Time.Hour, UTCDateTime.Time.Minute, UTCDateTime.Time.Second, DateTimeKind.Utc);
                }
                catch (ArgumentOutOfRangeException)
                {
                    throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.InvalidDateTime, SoapFaultDetail.InvalidDateTime);
                }
                // The invariant culture keeps the dash and colon separators fixed whatever the
                // server culture, and T and Z are written literally. The result is a four-digit
                // year followed by two-digit month, day, hour, minute and second.
                builder.AppendFormat("{0}={1}{2}", "system.datetime", utc.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture), Environment.NewLine);
            }

            return GenerateSetParamsPayload(builder.ToString());
        }

        public override string SerializeFromActionRequest(string ionApiPayload, HttpRequestArgs args)
        {
            return SerializeXmlResponse(new SetSystemDateAndTimeResponse());
        }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
    public class SetSystemDateAndTimeResponse
    {
    }
}
