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
