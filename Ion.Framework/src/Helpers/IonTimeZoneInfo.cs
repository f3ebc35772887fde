using System;
using System.Collections.Generic;

namespace Ion.Framework.Helpers
{
    /// <summary>
    /// A time zone of the system's time zone database: its display name, its identifier (the
    /// Olson name on Linux) and its bias, the minutes to add to local standard time to get UTC
    /// (UTC-05:00 has a bias of 300).
    /// </summary>
    public partial class IonTimeZoneInfo
    {
        private readonly TimeZoneInfo m_TimeZone;

        public IonTimeZoneInfo(TimeZoneInfo timeZone)
        {
            if (timeZone == null)
                throw new ArgumentNullException("timeZone");
            m_TimeZone = timeZone;
        }

        public string DisplayName
        {
            get { return m_TimeZone.DisplayName; }
        }

        public string StandardName
        {
            get { return m_TimeZone.StandardName; }
        }

        /// <summary>
        /// The system identifier of the zone (the Olson name on Linux).
        /// </summary>
        public string Id
        {
            get { return m_TimeZone.Id; }
        }

        /// <summary>
        /// Minutes between local standard time and UTC: UTC = local + bias.
        /// </summary>
        public int Bias
        {
            get { return -(int)m_TimeZone.BaseUtcOffset.TotalMinutes; }
        }

        public bool SupportsDaylightSavingTime
        {
            get { return m_TimeZone.SupportsDaylightSavingTime; }
        }

        /// <summary>
        /// True when the zone has daylight saving time.
        /// </summary>
        public bool IsDSTSupported
        {
            get { return m_TimeZone.SupportsDaylightSavingTime; }
        }

        /// <summary>
        /// Bias in effect during standard time (UTC = local + bias), in minutes.
        /// </summary>
        public int StandardBias
        {
            get { return Bias; }
        }

        /// <summary>
        /// Bias in effect during daylight saving time (UTC = local + bias), in minutes: the standard
        /// bias less the daylight delta of the zone's rule for the current year (UTC-05:00 with a
        /// one-hour delta gives 240). Equal to StandardBias when the zone has no such rule.
        /// </summary>
        public int DaylightBias
        {
            get
            {
                DateTime today = DateTime.UtcNow.Date;
                foreach (TimeZoneInfo.AdjustmentRule rule in m_TimeZone.GetAdjustmentRules())
                {
                    if (rule.DateStart <= today && today <= rule.DateEnd)
                    {
                        return Bias - (int)rule.DaylightDelta.TotalMinutes;
                    }
                }

                return Bias;
            }
        }

        /// <summary>
        /// True when daylight saving time is in effect in this zone at the given time (a UTC time
        /// when its Kind is Utc, a time of this zone otherwise).
        /// </summary>
        public bool IsDateTimeIsDST(DateTime dateTime)
        {
            if (dateTime.Kind == DateTimeKind.Utc)
            {
                return m_TimeZone.IsDaylightSavingTime(TimeZoneInfo.ConvertTimeFromUtc(dateTime, m_TimeZone));
            }

            return m_TimeZone.IsDaylightSavingTime(DateTime.SpecifyKind(dateTime, DateTimeKind.Unspecified));
        }

        /// <summary>
        /// The system's time zones, by bias then display name.
        /// </summary>
        public static List<IonTimeZoneInfo> GetTimeZones()
        {
            List<IonTimeZoneInfo> list = new List<IonTimeZoneInfo>();
            foreach (TimeZoneInfo timeZone in TimeZoneInfo.GetSystemTimeZones())
            {
                list.Add(new IonTimeZoneInfo(timeZone));
            }
            list.Sort(new IonTimeZoneInfoComparer());
            return list;
        }

        /// <summary>
        /// The zone whose display name or identifier is the given one; null when none is.
        /// </summary>
        public static IonTimeZoneInfo GetTimeZoneInfo(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            foreach (IonTimeZoneInfo info in GetTimeZones())
            {
                if (string.Compare(info.DisplayName, name, StringComparison.OrdinalIgnoreCase) == 0 ||
                    string.Compare(info.Id, name, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return info;
                }
            }
            return null;
        }

        public override string ToString()
        {
            return DisplayName;
        }
    }
}
