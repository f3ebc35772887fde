using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Ion.Framework.Helpers
{
    /// <summary>
    /// Conversions between the zone names the settings hold (display names), the Olson
    /// identifiers and the POSIX TZ rules ("EST5EDT,M3.2.0,M11.1.0"). The POSIX rule of a zone is
    /// the footer of its TZif file (version 2 and later) in the zoneinfo directory.
    /// </summary>
    public partial class IonTimeZoneInfo
    {
        /// <summary>
        /// std name, std offset, then optionally dst name, dst offset and the two transitions with
        /// their times. Offsets count hours west of UTC, so "EST5" is UTC-05:00.
        /// </summary>
        private static readonly Regex s_PosixRule = new Regex(
            @"^(?<std><[^>]+>|[A-Za-z]+)(?<soff>[+-]?\d+(?::\d+){0,2})" +
            @"(?:(?<dst><[^>]+>|[A-Za-z]+)(?<doff>[+-]?\d+(?::\d+){0,2})?" +
            @"(?:,(?<start>[^,/]+)(?:/(?<stime>[+-]?\d+(?::\d+){0,2}))?,(?<end>[^,/]+)(?:/(?<etime>[+-]?\d+(?::\d+){0,2}))?)?)?$",
            RegexOptions.Compiled);

        /// <summary>
        /// Directory of the TZif files, TZDIR when set.
        /// </summary>
        private static string ZoneInfoDirectory
        {
            get { return Environment.GetEnvironmentVariable("TZDIR") ?? "/usr/share/zoneinfo"; }
        }

        /// <summary>
        /// The zone the system runs in.
        /// </summary>
        public static IonTimeZoneInfo CurrentTimeZone
        {
            get { return new IonTimeZoneInfo(TimeZoneInfo.Local); }
        }

        /// <summary>
        /// The names of every zone, separated by ';', in GetTimeZones order.
        /// </summary>
        public static string EnumZonesString
        {
            get
            {
                List<IonTimeZoneInfo> zones = GetTimeZones();
                List<string> names = new List<string>(zones.Count);
                foreach (IonTimeZoneInfo zone in zones)
                {
                    names.Add(NameOf(zone, zones));
                }
                return string.Join(";", names.ToArray());
            }
        }

        /// <summary>
        /// Makes the zone the system's: its TZif file becomes /etc/localtime and its identifier is
        /// written to /etc/timezone.
        /// </summary>
        public static void SetTimeZoneInfo(IonTimeZoneInfo timeZone)
        {
            if (timeZone == null)
                throw new ArgumentNullException("timeZone");
            string zoneFile = Path.Combine(ZoneInfoDirectory, timeZone.Id);
            // /etc/localtime is often a link into the zoneinfo directory: it is replaced, not
            // written through (which would overwrite the zone file it points at).
            File.Copy(zoneFile, "/etc/localtime.new", true);
            File.Delete("/etc/localtime");
            File.Move("/etc/localtime.new", "/etc/localtime");
            File.WriteAllText("/etc/timezone", timeZone.Id + "\n");
            TimeZoneInfo.ClearCachedData();
        }

        /// <summary>
        /// The Olson identifier of the zone of that name; null when no zone has it.
        /// </summary>
        public static string DisplayNameToOlson(string displayName)
        {
            IonTimeZoneInfo info = GetTimeZoneInfo(displayName);
            return info == null ? null : info.Id;
        }

        /// <summary>
        /// The name of the zone with that Olson identifier, one that GetTimeZoneInfo finds again;
        /// null when no zone has the identifier.
        /// </summary>
        public static string OlsonToDisplayName(string olson, bool ignoreCase)
        {
            if (string.IsNullOrEmpty(olson))
                return null;
            List<IonTimeZoneInfo> zones = GetTimeZones();
            foreach (IonTimeZoneInfo zone in zones)
            {
                if (string.Compare(zone.Id, olson, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal) == 0)
                {
                    return NameOf(zone, zones);
                }
            }
            return null;
        }

        /// <summary>
        /// The POSIX TZ rule of the zone of that name ("CET-1CEST,M3.5.0,M10.5.0/3"); null when the
        /// zone is unknown or its file carries no rule.
        /// </summary>
        public static string DisplayNameToPosix(string displayName)
        {
            IonTimeZoneInfo info = GetTimeZoneInfo(displayName);
            return info == null ? null : ReadPosixRule(info.Id);
        }

        /// <summary>
        /// The POSIX rule with every optional part written out: signed hh:mm:ss offsets, the
        /// daylight offset and both transition times ("EST+05:00:00EDT+04:00:00,M3.2.0/02:00:00,
        /// M11.1.0/02:00:00").
        /// </summary>
        public static string DisplayNameToPosixExpanded(string displayName)
        {
            return ExpandPosix(DisplayNameToPosix(displayName));
        }

        /// <summary>
        /// The name of the first zone (in GetTimeZones order) whose standard offset is the POSIX
        /// offset given (hours west of UTC, "04:00:00" or "-01:00") and that keeps no daylight
        /// time; null when none does.
        /// </summary>
        public static string PosixToDisplayName(string offset)
        {
            return PosixToDisplayName(offset, null, null);
        }

        /// <summary>
        /// As above, for a zone whose daylight time starts and ends by the POSIX transitions given
        /// ("M3.5.0/2", "M10.5.0/3"; a transition without a time is at 02:00).
        /// </summary>
        public static string PosixToDisplayName(string offset, string dstStart, string dstEnd)
        {
            int west;
            if (!TryParsePosixTime(offset, out west))
                return null;
            bool daylight = !string.IsNullOrEmpty(dstStart) && !string.IsNullOrEmpty(dstEnd);
            string start = daylight ? ExpandTransition(dstStart) : null;
            string end = daylight ? ExpandTransition(dstEnd) : null;

            List<IonTimeZoneInfo> zones = GetTimeZones();
            foreach (IonTimeZoneInfo zone in zones)
            {
                Match m = MatchPosix(ReadPosixRule(zone.Id));
                int zoneWest;
                if (m == null || !TryParsePosixTime(m.Groups["soff"].Value, out zoneWest) || zoneWest != west)
                    continue;
                if (m.Groups["start"].Success != daylight)
                    continue;
                if (daylight &&
                    (ExpandTransition(m.Groups["start"].Value + TimeSuffix(m.Groups["stime"])) != start ||
                     ExpandTransition(m.Groups["end"].Value + TimeSuffix(m.Groups["etime"])) != end))
                    continue;
                return NameOf(zone, zones);
            }
            return null;
        }

        /// <summary>
        /// The display name when it leads GetTimeZoneInfo back to this zone, else the identifier
        /// (display names such as "EST" are shared by several zones).
        /// </summary>
        private static string NameOf(IonTimeZoneInfo zone, List<IonTimeZoneInfo> zones)
        {
            foreach (IonTimeZoneInfo other in zones)
            {
                if (string.Compare(other.DisplayName, zone.DisplayName, StringComparison.OrdinalIgnoreCase) == 0 ||
                    string.Compare(other.Id, zone.DisplayName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return other.Id == zone.Id ? zone.DisplayName : zone.Id;
                }
            }
            return zone.Id;
        }

        /// <summary>
        /// The footer of a TZif file of version 2 or later: the POSIX rule between the last two
        /// newlines.
        /// </summary>
        private static string ReadPosixRule(string olson)
        {
            string path = Path.Combine(ZoneInfoDirectory, olson);
            if (!File.Exists(path))
                return null;
            byte[] data = File.ReadAllBytes(path);
            if (data.Length < 6 || Encoding.ASCII.GetString(data, 0, 4) != "TZif" || data[4] < (byte)'2' || data[data.Length - 1] != (byte)'\n')
                return null;
            int start = Array.LastIndexOf(data, (byte)'\n', data.Length - 2);
            if (start < 0)
                return null;
            string rule = Encoding.ASCII.GetString(data, start + 1, data.Length - start - 2);
            return rule.Length == 0 ? null : rule;
        }

        private static Match MatchPosix(string rule)
        {
            if (string.IsNullOrEmpty(rule))
                return null;
            Match m = s_PosixRule.Match(rule);
            return m.Success ? m : null;
        }

        private static string ExpandPosix(string rule)
        {
            Match m = MatchPosix(rule);
            if (m == null)
                return rule;
            int stdWest;
            TryParsePosixTime(m.Groups["soff"].Value, out stdWest);
            StringBuilder sb = new StringBuilder();
            sb.Append(m.Groups["std"].Value).Append(FormatPosixTime(stdWest, true));
            if (m.Groups["dst"].Success)
            {
                int dstWest = stdWest - 3600;
                if (m.Groups["doff"].Success)
                    TryParsePosixTime(m.Groups["doff"].Value, out dstWest);
                sb.Append(m.Groups["dst"].Value).Append(FormatPosixTime(dstWest, true));
                if (m.Groups["start"].Success)
                {
                    sb.Append(',').Append(ExpandTransition(m.Groups["start"].Value + TimeSuffix(m.Groups["stime"])));
                    sb.Append(',').Append(ExpandTransition(m.Groups["end"].Value + TimeSuffix(m.Groups["etime"])));
                }
            }
            return sb.ToString();
        }

        private static string TimeSuffix(Group time)
        {
            return time.Success ? "/" + time.Value : string.Empty;
        }

        /// <summary>
        /// "M3.5.0" or "M3.5.0/3" gives "M3.5.0/03:00:00"; the default time is 02:00:00.
        /// </summary>
        private static string ExpandTransition(string transition)
        {
            string[] parts = transition.Trim().Split('/');
            int seconds = 2 * 3600;
            if (parts.Length > 1 && !TryParsePosixTime(parts[1], out seconds))
                return transition;
            return parts[0] + "/" + FormatPosixTime(seconds, false);
        }

        /// <summary>
        /// [+-]hh[:mm[:ss]] in seconds.
        /// </summary>
        private static bool TryParsePosixTime(string value, out int seconds)
        {
            seconds = 0;
            if (string.IsNullOrEmpty(value))
                return false;
            value = value.Trim();
            int sign = 1;
            if (value.StartsWith("-") || value.StartsWith("+"))
            {
                sign = value[0] == '-' ? -1 : 1;
                value = value.Substring(1);
            }
            string[] parts = value.Split(':');
            if (parts.Length > 3)
                return false;
            int total = 0;
            for (int i = 0; i < parts.Length; i++)
            {
                int part;
                if (!int.TryParse(parts[i], NumberStyles.None, CultureInfo.InvariantCulture, out part))
                    return false;
                total += part * (i == 0 ? 3600 : (i == 1 ? 60 : 1));
            }
            seconds = sign * total;
            return true;
        }

        private static string FormatPosixTime(int seconds, bool signed)
        {
            string sign = seconds < 0 ? "-" : (signed ? "+" : string.Empty);
            int abs = Math.Abs(seconds);
            return string.Format(CultureInfo.InvariantCulture, "{0}{1:00}:{2:00}:{3:00}", sign, abs / 3600, (abs / 60) % 60, abs % 60);
        }
    }
}
