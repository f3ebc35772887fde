/*
 * Drives wpa_supplicant through wpa_cli shell commands. It lists SSIDs by scanning and reading the
 * results. It writes a per-interface configuration, made of the base file plus at most one network
 * block, and then tells wpa_cli to reconfigure. Interface names, the SSID and the passkey reach
 * the shell only through QuoteShellArgument.
 */
using Ion.Framework;
using Ion.Framework.Helpers;
using System;
using System.IO;
using System.Text;
using System.Threading;

namespace Ion.Services.Core
{
    public class WpaSupplicantHelper : LinuxWifiHelper
    {
        private const string c_CfgBaseWirelessNetworkCfg = "/etc/wpa_supplicant.conf";
        /// <summary>
        /// Output path per interface: interface wlan0 writes
        /// /iondata/etc/wpa_supplicant.wlan0.conf.
        /// </summary>
        private const string c_CfgWirelessNetworkCfg = "/iondata/etc/wpa_supplicant.{0}.conf";

        public string ListSSIDs(string ifName)
        {
            string ssidList = string.Empty;
            LinuxHelper.ExecuteLinuxCommand("wpa_cli -i " + QuoteShellArgument(ifName) + " scan");
            // The scan runs asynchronously in wpa_supplicant, so results are read after a fixed
            // 1.5 s wait.
            Thread.Sleep(1500);
            // grep keeps rows containing ":" (BSSID rows, not the header), and cut takes the fifth
            // tab-separated field (the SSID). sort -u removes duplicates. The output "a\nb\n"
            // becomes "a,b", and empty output gives an empty string.
            string rawValues = LinuxHelper.ExecuteLinuxCommand("wpa_cli -i " + QuoteShellArgument(ifName) + " scan_results | grep : | cut -f 5 | sort -u");
            if (!string.IsNullOrWhiteSpace(rawValues))
            {
                string[] ssids = rawValues.Split("\n\r".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                StringBuilder sb = new StringBuilder();
                for (int x = 0; x < ssids.Length; x++)
                {
                    if (x != 0)
                    {
                        sb.Append(',');
                    }
                    sb.Append(ssids[x]);
                }
                ssidList = sb.ToString();
            }
            return ssidList;

        }

        public void ApplyConfig(ref LinuxWifiConfig Config)
        {
            var wpaConf = new StringBuilder(File.ReadAllText(c_CfgBaseWirelessNetworkCfg));
            // With an empty or whitespace SSID only the base file is written, with no network
            // block, and reconfigure still runs.
            if (!string.IsNullOrWhiteSpace(Config.SSID))
            {
                // A raw PSK is used as is. Otherwise wpa_passphrase derives one, and grep and sed
                // extract the hex value from its uncommented psk line.
                string key = IonNetInterface.IsRawWpaPsk(Config.Passkey)
                    ? Config.Passkey
                    : LinuxHelper.ExecuteLinuxCommand(string.Format(
                        "wpa_passphrase {0} {1} | grep [^#]psk | sed 's|^\\tpsk=\\([0-9a-z]*\\)|\\1|'",
                        QuoteShellArgument(Config.SSID),
                        QuoteShellArgument(Config.Passkey)));
                wpaConf.AppendLine();
                wpaConf.AppendLine("network={");
                wpaConf.AppendLine(string.Format("\tssid=\"{0}\"", Config.SSID));
                // Mode 2 is access point and 0 is station. Only WPA2Personal_AES gets WPA-PSK and
                // a psk line; any other mode gets NONE.
                wpaConf.AppendLine(string.Format("\tmode={0}", (Config.Mode == WifiMode.AccessPoint) ? 2 : 0));
                wpaConf.AppendLine(string.Format("\tkey_mgmt={0}", (Config.Auth == IonNetInterface.AuthenticationMode.WPA2Personal_AES) ? "WPA-PSK" : "NONE"));
                if (Config.Auth == IonNetInterface.AuthenticationMode.WPA2Personal_AES)
                {
                    wpaConf.AppendLine(string.Format("\tpsk={0}", key));
                }
                if (Config.Mode == WifiMode.AccessPoint)
                {
                    wpaConf.AppendLine(string.Format("\tfrequency={0}", IonNetInterface.m_ChannelFrequencies[Config.Channel]));
                }
                wpaConf.AppendLine("}");
            }
            File.WriteAllText(string.Format(c_CfgWirelessNetworkCfg, Config.Interface), wpaConf.ToString());
            LinuxHelper.ExecuteLinuxCommand("wpa_cli -i " + QuoteShellArgument(Config.Interface) + " reconfigure");
        }

        /// <summary>
        /// Wraps the value in single quotes and replaces each embedded quote with '\''. For
        /// example, it's becomes 'it'\''s', and null becomes ''.
        /// </summary>
        internal static string QuoteShellArgument(string value)
        {
            return "'" + (value ?? string.Empty).Replace("'", "'\\''") + "'";
        }
    }
}
