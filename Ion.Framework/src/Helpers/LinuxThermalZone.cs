/*
 * Locates Linux thermal zones under /sys/class/thermal, either by the text in each zone's type
 * file or by zone number, and wraps the temp file of each zone found so its temperature can be
 * read on demand. Instances are created only through the static lookups, which return null or an
 * empty list when nothing matches.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;

namespace Ion.Framework.Helpers
{
    /// <summary>
    /// Access a Linux thermal zone device, which can provide temperature information.
    /// Available devices can be found as subdirectories of /sys/class/thermal.
    /// </summary>
    public class LinuxThermalZone
    {
        #region Constants

        private const String BASE_PATH = "/sys/class/thermal";

        #endregion

        #region Attributes



        /// <summary>
        /// Full path of the zone's temp file, which is read again on each Temperature access.
        /// </summary>
        private string m_ValueFile;

        #endregion

        #region Methods
        public static LinuxThermalZone FindZone(string type)
        {
            LinuxThermalZone foundZone = null;
            // The type file of every thermal_zone* directory is read, trimmed and matched
            // case-sensitively against type; a directory without a type file makes
            // File.ReadAllText throw out of this method. Only the first match in the returned
            // directory order is used.
            List<string> candidates = Directory.GetDirectories(BASE_PATH, "thermal_zone*").Where(x => String.Compare(File.ReadAllText(Path.Combine(x, "type")).Trim(), type) == 0).ToList();
            if (candidates.Count > 0)
            {
                foundZone = new LinuxThermalZone(Path.Combine(candidates[0], "temp"));
            }

            return foundZone;
        }

        /// <summary>
        /// Uses the same matching as FindZone but wraps every match, returning an empty list when
        /// none match.
        /// </summary>
        public static List<LinuxThermalZone> FindZones(string type)
        {
            List<LinuxThermalZone> foundZones = new List<LinuxThermalZone>();

            List<string> candidates = Directory.GetDirectories(BASE_PATH, "thermal_zone*").Where(x => String.Compare(File.ReadAllText(Path.Combine(x, "type")).Trim(), type) == 0).ToList();
            if (candidates.Count > 0)
            {
                candidates.ForEach(x => foundZones.Add(new LinuxThermalZone(Path.Combine(x, "temp"))));
            }

            return foundZones;
        }

        public static LinuxThermalZone GetZone(int zoneId)
        {
            LinuxThermalZone zone = null;

            // For zoneId 3 the path is /sys/class/thermal/thermal_zone3/temp; only the existence
            // of that file is checked.
            string file = Path.Combine(Path.Combine(BASE_PATH, String.Format("thermal_zone{0}", zoneId)), "temp");
            if (File.Exists(file))
            {
                zone = new LinuxThermalZone(file);
            }

            return zone;
        }

        private LinuxThermalZone(string valueFile)
        {
            m_ValueFile = valueFile;
        }
        #endregion

        /// <summary>
        /// Read the current temperature of the thermal zone in degrees Celsius.
        /// </summary>
        /// <returns>temperature in Celsius, or -273 if the zone was unavailable</returns>
        public Double Temperature
        {
            get
            {
                Double temp = -273;

                int value;
                // The file holds millidegrees, so 45500 gives 45.5. Content that is not an integer
                // leaves -273, while a missing file makes File.ReadAllText throw.
                if (Int32.TryParse(File.ReadAllText(m_ValueFile).Trim(), out value))
                    {
                    temp = value / 1000.0;
                }

                return temp;
            }
        }

    }
}
