using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Ion.Framework;

namespace Ion.Services.Core
{
    /// <summary>
    /// Reads and drives the mobile broadband (cellular) modems of a Windows device through the
    /// Windows mobile broadband service, as "netsh mbn" shows it: every "show" command prints
    /// "Name : value" lines, one block per interface, and the getters read those fields.
    /// </summary>
    public static class WindowsMbnHelper
    {
        #region Interfaces

        /// <summary>
        /// Names of the mobile broadband interfaces.
        /// </summary>
        public static List<string> GetInterfaceNames()
        {
            // Each list is filtered on its own, so index i lines up with GetInterfaceModels only
            // when every block has both fields.
            return ShowBlocks("show interfaces").Select(b => Field(b, "Name")).Where(n => n.Length > 0).ToList();
        }

        /// <summary>
        /// Model of each modem ("Sierra Wireless EM7411 Qualcomm", ...).
        /// </summary>
        public static List<string> GetInterfaceModels()
        {
            return ShowBlocks("show interfaces").Select(b => Field(b, "Model")).Where(n => n.Length > 0).ToList();
        }

        public static string GetInterfaceGuid(string interfaceName)
        {
            var guid = InterfaceField("show interfaces", interfaceName, "GUID");
            // A GUID without braces is wrapped, so "1234-..." becomes "{1234-...}". A missing
            // field gives "{}".
            return guid.StartsWith("{") ? guid : "{" + guid + "}";
        }

        public static string GetInterfaceMacAddress(string interfaceName)
        {
            return InterfaceField("show interfaces", interfaceName, "Physical Address");
        }

        public static string GetInterfaceImei(string interfaceName)
        {
            return InterfaceField("show interfaces", interfaceName, "Device Id");
        }

        public static CellType GetInterfaceCellType(string interfaceName)
        {
            var cellular = InterfaceField("show interfaces", interfaceName, "Cellular class").ToUpperInvariant();
            var dataClass = InterfaceField("show interfaces", interfaceName, "Data class").ToUpperInvariant();
            // The data class is checked before the cellular class, so an LTE-capable GSM modem
            // reports Lte.
            if (dataClass.Contains("LTE"))
            {
                return CellType.Lte;
            }
            if (dataClass.Contains("UMTS") || dataClass.Contains("HSPA"))
            {
                return CellType.Wcdma;
            }
            if (cellular.Contains("CDMA"))
            {
                return CellType.Cdma;
            }
            return cellular.Contains("GSM") ? CellType.Gsm : CellType.Unknown;
        }

        /// <summary>
        /// Signal level in percent (0 to 100).
        /// </summary>
        public static int GetInterfaceSignalLevel(string interfaceName)
        {
            int level;
            // "80%" parses to 80. A missing or unparsable field leaves level at 0, because
            // TryParse sets its out value to 0 on failure.
            int.TryParse(InterfaceField("show interfaces", interfaceName, "Signal").TrimEnd('%', ' '), out level);
            return level;
        }

        public static SignalQuality GetInterfaceSignalQuality(string interfaceName)
        {
            var level = GetInterfaceSignalLevel(interfaceName);
            // The bands are: 0 or less None, 1-24 Poor, 25-49 Moderate, 50-74 Good, 75 and above
            // Great.
            if (level <= 0)
            {
                return SignalQuality.None;
            }
            if (level < 25)
            {
                return SignalQuality.Poor;
            }
            if (level < 50)
            {
                return SignalQuality.Moderate;
            }
            return level < 75 ? SignalQuality.Good : SignalQuality.Great;
        }

        public static string GetInterfaceOperator(string interfaceName)
        {
            return InterfaceField("show interfaces", interfaceName, "Provider Name");
        }

        #endregion

        #region SIM

        public static string GetInterfaceSimNumber(string interfaceName)
        {
            return InterfaceField("show readyinfo", interfaceName, "SIM ICC Id");
        }

        public static string GetInterfaceImsi(string interfaceName, string profileName)
        {
            return InterfaceField("show readyinfo", interfaceName, "Subscriber Id");
        }

        /// <summary>
        /// Home provider id: the mobile country code is its first three digits.
        /// </summary>
        public static string GetInterfaceMcc(string interfaceName)
        {
            var id = InterfaceField("show homeprovider", interfaceName, "Home provider ID");
            // For a provider id of "310260", the MCC is "310" and the MNC is "260". An id shorter
            // than three characters gives "0" here and an empty MNC.
            return id.Length >= 3 ? id.Substring(0, 3) : "0";
        }

        /// <summary>
        /// Home provider id: the mobile network code follows the country code.
        /// </summary>
        public static string GetInterfaceMnc(string interfaceName)
        {
            var id = InterfaceField("show homeprovider", interfaceName, "Home provider ID");
            return id.Length > 3 ? id.Substring(3) : string.Empty;
        }

        public static string GetInterfaceCarrier(string interfaceName)
        {
            return InterfaceField("show homeprovider", interfaceName, "Home provider name");
        }

        #endregion

        #region Profiles

        /// <summary>
        /// Name of the first connection profile of the interface.
        /// </summary>
        public static string GetInterfaceDefaultProfileName(string interfaceName)
        {
            var output = Netsh(string.Format("show profiles interface=\"{0}\"", interfaceName));
            // The profile name is the first non-blank line that is neither a "Name : value" line
            // nor a dashed rule. Returns empty when no such line exists.
            return output.Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.Length > 0 && !l.Contains(":") && !l.StartsWith("-")) ?? string.Empty;
        }

        /// <summary>
        /// Access point names of the profile.
        /// </summary>
        public static List<string> GetInterfaceApns(string interfaceName, string profileName)
        {
            var output = Netsh(string.Format("show profiles name=\"{0}\" interface=\"{1}\"", profileName, interfaceName));
            // Distinct keeps the first occurrence, so the preferred APN is the first one listed.
            return ParseBlocks(output).Select(b => Field(b, "Access Point Name")).Where(a => a.Length > 0).Distinct().ToList();
        }

        public static string GetInterfacePreferredApn(string interfaceName, string profileName)
        {
            return GetInterfaceApns(interfaceName, profileName).FirstOrDefault() ?? string.Empty;
        }

        public static void SetInterfaceRoaming(string interfaceName, string dataClass, string roaming)
        {
            // dataClass and roaming are passed without quotes, so neither may contain spaces.
            Netsh(string.Format("set dataroamcontrol interface=\"{0}\" profileset={1} state={2}", interfaceName, dataClass, roaming));
        }

        public static void Connect(string interfaceName, string profileName)
        {
            Netsh(string.Format("connect interface=\"{0}\" connmode=name name=\"{1}\"", interfaceName, profileName));
        }

        public static void Disconnect(string interfaceName)
        {
            Netsh(string.Format("disconnect interface=\"{0}\"", interfaceName));
        }

        #endregion

        #region netsh

        private static string InterfaceField(string command, string interfaceName, string field)
        {
            // The command is filtered by interface, so only the first block is read.
            var block = ShowBlocks(string.Format("{0} interface=\"{1}\"", command, interfaceName)).FirstOrDefault();
            return block == null ? string.Empty : Field(block, field);
        }

        private static List<Dictionary<string, string>> ShowBlocks(string command)
        {
            return ParseBlocks(Netsh(command));
        }

        /// <summary>
        /// Splits "Name : value" lines into blocks; a new block starts when a name repeats.
        /// </summary>
        private static List<Dictionary<string, string>> ParseBlocks(string output)
        {
            var blocks = new List<Dictionary<string, string>>();
            Dictionary<string, string> current = null;
            foreach (var line in output.Split('\n'))
            {
                // The separator is " : " with spaces, so colons inside values such as MAC
                // addresses do not split the line. Lines without the separator, or starting with
                // it, are skipped.
                var separator = line.IndexOf(" : ", StringComparison.Ordinal);
                if (separator <= 0)
                {
                    continue;
                }
                var name = line.Substring(0, separator).Trim();
                // A repeated field name begins the next interface's block. This relies on no field
                // appearing twice within one block.
                if (current == null || current.ContainsKey(name))
                {
                    current = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    blocks.Add(current);
                }
                current[name] = line.Substring(separator + 3).Trim();
            }
            return blocks;
        }

        private static string Field(Dictionary<string, string> block, string name)
        {
            string value;
            return block.TryGetValue(name, out value) ? value : string.Empty;
        }

        private static string Netsh(string arguments)
        {
            try
            {
                var info = new ProcessStartInfo("netsh", "mbn " + arguments)
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    CreateNoWindow = true
                };
                using (var process = Process.Start(info))
                {
                    // Output is read to the end before waiting, so netsh cannot stall on a full
                    // pipe. Carriage returns are removed so that splitting on '\n' leaves clean
                    // lines.
                    var output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit(10000);
                    return output.Replace("\r", string.Empty);
                }
            }
            catch (Exception)
            {
                // A failure to run netsh yields empty text, which the getters turn into empty
                // strings, 0 or Unknown.
                return string.Empty;
            }
        }

        #endregion
    }
}
