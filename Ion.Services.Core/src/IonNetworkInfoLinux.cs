/*
 * Keeps the device-wide host name and NTP client settings in small files and pushes the NTP
 * settings to systemd-timesyncd. The constructor loads the saved address, mode and poll interval
 * into the base class fields. After each change the base class calls SaveNtpSettings under its
 * lock, then ApplyNtpSettings unless restarts are suspended. The DHCP server list comes from the
 * interfaces' event handlers first and falls back to the per-interface lease files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Services.Core.Common;

namespace Ion.Services.Core
{
    /// <summary>
    /// Network settings of a Linux device, kept in files beside the interface files of
    /// IonNetInterfaceLinux (../../iondata/etc, relative to the bin folder). The NTP servers go to
    /// systemd-timesyncd; the host name is taken by the DHCP client and by the system at the next
    /// start.
    /// </summary>
    public class IonNetworkInfoLinux : IonNetworkInfo
    {
        #region Constants
        /// <summary>
        /// Relative paths resolve against the process's current directory when read or written.
        /// </summary>
        public const string FILENAME_HOSTNAME = @"../../iondata/etc/hostname";
        public const string FILENAME_NTP_MANUAL = @"../../iondata/etc/ntp.manual.conf";
        public const string FILENAME_NTP_MODE_MANUAL = @"../../iondata/etc/ntp.mode.manual";
        /// <summary>NTP servers of the DHCP lease of one interface ({0} = device name), one a line.</summary>
        public const string FILENAME_NTP_DHCP = @"../../iondata/etc/ntp.{0}.dhcp.conf";
        public const string FILENAME_NTP_POLL = @"../../iondata/etc/ntp.poll.conf";
        public const string FILENAME_TIMESYNCD = @"/etc/systemd/timesyncd.conf.d/ion.conf";
        #endregion

        /// <summary>
        /// A missing file leaves the base class default in place, so a fresh device starts with an
        /// empty address and a 60-minute poll.
        /// </summary>
        public IonNetworkInfoLinux()
        {
            if (File.Exists(FILENAME_NTP_MANUAL))
            {
                m_NtpServerAddress = File.ReadAllText(FILENAME_NTP_MANUAL).Trim();
            }
            // The DHCP servers are used unless the manual mode was chosen.
            m_NtpServerMode = File.Exists(FILENAME_NTP_MODE_MANUAL) ? NtpServerMode.manual : NtpServerMode.fromdhcp;
            uint poll;
            // Unreadable or non-numeric content is ignored and the interval stays at its default.
            if (File.Exists(FILENAME_NTP_POLL) && uint.TryParse(File.ReadAllText(FILENAME_NTP_POLL).Trim(), out poll))
            {
                m_NtpPollInterval = poll;
            }
        }

        public override string HostName
        {
            // An absent, empty or whitespace-only file falls back to the machine name.
            get
            {
                if (File.Exists(FILENAME_HOSTNAME))
                {
                    var name = File.ReadAllText(FILENAME_HOSTNAME).Trim();
                    if (name.Length > 0)
                    {
                        return name;
                    }
                }
                return Environment.MachineName;
            }
            set
            {
                // Writing null or an empty string therefore makes the getter report the machine
                // name again.
                WriteFile(FILENAME_HOSTNAME, value ?? string.Empty);
            }
        }

        protected override List<string> GetDhcpNtpServerList()
        {
            // The interfaces' handlers are asked first; the lease files are only scanned when no
            // handler gave a server.
            var servers = base.GetDhcpNtpServerList();
            var directory = Path.GetDirectoryName(FILENAME_NTP_DHCP);
            if (servers.Count == 0 && Directory.Exists(directory))
            {
                // Formatting with "*" gives the file pattern "ntp.*.dhcp.conf", which matches
                // every interface's lease file.
                var pattern = Path.GetFileName(string.Format(FILENAME_NTP_DHCP, "*"));
                foreach (var file in Directory.GetFiles(directory, pattern))
                {
                    servers.AddRange(File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l.Length > 0));
                }
            }
            // A server listed in two lease files is kept once.
            return servers.Distinct().ToList();
        }

        /// <summary>
        /// The address and interval are rewritten on every change, whichever setting changed.
        /// </summary>
        protected override void SaveNtpSettings()
        {
            WriteFile(FILENAME_NTP_MANUAL, m_NtpServerAddress);
            WriteFile(FILENAME_NTP_POLL, m_NtpPollInterval.ToString());
            // The mode is stored as the presence of an empty marker file, which the constructor
            // checks.
            if (m_NtpServerMode == NtpServerMode.manual)
            {
                WriteFile(FILENAME_NTP_MODE_MANUAL, string.Empty);
            }
            else if (File.Exists(FILENAME_NTP_MODE_MANUAL))
            {
                File.Delete(FILENAME_NTP_MODE_MANUAL);
            }
        }

        protected override void ApplyNtpSettings()
        {
            var helper = new SystemdNtpConfigFileWriteHelper
            {
                IsNtpDhcp = NtpServerMode == NtpServerMode.fromdhcp,
                Ntp = GetActiveNtpServers()
            };
            // The interval is kept in minutes and timesyncd takes seconds, so the default 60
            // becomes PollIntervalMaxSec=3600.
            var content = helper.GenerateFile() + string.Format("PollIntervalMaxSec={0}\n", NTPPollInterval * 60);
            // Write and restart failures are logged rather than thrown, so the setter that
            // triggered the restart still completes.
            try
            {
                WriteFile(FILENAME_TIMESYNCD, content);
                LinuxHelper.ExecuteLinuxCommand("systemctl restart systemd-timesyncd");
            }
            catch (Exception ex)
            {
                IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Error, "NTP settings not applied: " + ex.Message);
            }
        }

        private static void WriteFile(string path, string content)
        {
            // Creates the folder first so the first save on a new device does not fail for a
            // missing directory.
            var directory = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(directory))
            {
                Directory.CreateDirectory(directory);
            }
            File.WriteAllText(path, content);
        }
    }
}
