/*
 * Builds the GetSystemDateAndTime answer from four system properties. The clock text is parsed as
 * UTC and converted to local time, and ToOnVifDateTime splits both values into ONVIF date and time
 * parts. Mode, daylight flag and time-zone text are copied across.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;
using Ion.Framework.Core;
using Ion.Services.Web.Core;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Device
{
    /// <summary>
    /// Returns the date and time mode, time zone and the UTC and local clocks of the device.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&params=system.datetimemode,system.timezone,system.daylight,system.datetime&format=noformat", false)]
    public class GetSystemDateAndTime : OnVifBase
    {
        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.preauth; }
        }

        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            IServiceManager sm = ServiceManager.GetInstance();
            System.DateTime utc;
            // Text without an offset is taken as UTC, and text with an offset is shifted to UTC,
            // e.g. 12:00+02:00 becomes 10:00. Missing or unparsable text falls back to the current
            // UTC clock.
            if (!System.DateTime.TryParse(Convert.ToString(sm.GetPropertyDescription("system.datetime")?.Value), CultureInfo.InvariantCulture,
                DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out utc))
            {
                utc = System.DateTime.UtcNow;
            }
            // Local time follows the time zone of the running process, not the system.timezone
            // text reported below.
            System.DateTime local = utc.ToLocalTime();

            SystemDateTime systemDateTime = new SystemDateTime();
            // Only "manual", in any case, selects Manual; any other value, or none, reports NTP.
            systemDateTime.DateTimeType = string.Compare(Convert.ToString(sm.GetPropertyDescription("system.datetimemode")?.Value), "manual", true) == 0 ? SetDateTimeType.Manual : SetDateTimeType.NTP;
            // An absent property reports no daylight saving; a present value goes through
            // Convert.ToBoolean.
            systemDateTime.DaylightSavings = Convert.ToBoolean(sm.GetPropertyDescription("system.daylight")?.Value ?? false);
            string timeZone = Convert.ToString(sm.GetPropertyDescription("system.timezone")?.Value);
            // The TimeZone element is left out when no zone text is set.
            if (!string.IsNullOrEmpty(timeZone))
            {
                systemDateTime.TimeZone = new Ion.Services.Web.OnVif.Common.TimeZone { TZ = timeZone };
            }
            systemDateTime.UTCDateTime = ToOnVifDateTime(utc);
            systemDateTime.LocalDateTime = ToOnVifDateTime(local);

            return OnVifService.Serialize(new GetSystemDateAndTimeResponse { SystemDateAndTime = systemDateTime });
        }

        /// <summary>
        /// Copies calendar fields only; milliseconds and the DateTimeKind are dropped, so the
        /// caller decides whether the value is UTC or local.
        /// </summary>
        private static Ion.Services.Web.OnVif.Common.DateTime ToOnVifDateTime(System.DateTime value)
        {
            return new Ion.Services.Web.OnVif.Common.DateTime
            {
                Date = new Date { Year = value.Year, Month = value.Month, Day = value.Day },
                Time = new Time { Hour = value.Hour, Minute = value.Minute, Second = value.Second }
            };
        }
    }
}
