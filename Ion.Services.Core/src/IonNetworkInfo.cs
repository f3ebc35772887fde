using System;
using System.Collections.Generic;
using System.Linq;
using Ion.Services.Core.Common;

namespace Ion.Services.Core
{
    /// <summary>
    /// Network settings shared by all the interfaces of the device: the host name and the NTP
    /// client (server address, manual or DHCP mode, poll interval). SystemService reads and writes
    /// them, and the interfaces follow the NTP mode (NtpServerModeChanged) and report the servers
    /// their DHCP lease holds (GetDhcpNtpServers). IonNetworkInfoFactory creates the one that fits
    /// the board.
    /// </summary>
    public abstract class IonNetworkInfo
    {
        #region Members
        private readonly object m_Lock = new object();
        private int m_NtpRestartSuspended;
        private bool m_NtpRestartPending;
        protected string m_NtpServerAddress = string.Empty;
        protected NtpServerMode m_NtpServerMode = NtpServerMode.manual;
        protected uint m_NtpPollInterval = 60;
        #endregion

        #region Events
        /// <summary>
        /// Raised when the NTP server mode changes, so each interface applies its NTP settings.
        /// </summary>
        public event Action NtpServerModeChanged;

        /// <summary>
        /// Asks the interfaces for the NTP servers their DHCP lease holds; each handler adds its
        /// servers to the list.
        /// </summary>
        public event Action<List<string>> GetDhcpNtpServers;
        #endregion

        #region Properties
        /// <summary>
        /// Host name of the device.
        /// </summary>
        public abstract string HostName { get; set; }

        /// <summary>
        /// NTP server used in manual mode.
        /// </summary>
        public virtual string NTPServerAddress
        {
            get
            {
                lock (m_Lock)
                {
                    return m_NtpServerAddress;
                }
            }
            set
            {
                lock (m_Lock)
                {
                    m_NtpServerAddress = value ?? string.Empty;
                    SaveNtpSettings();
                }
                RestartNtp();
            }
        }

        /// <summary>
        /// Whether the NTP server is the one set by hand or the ones given by DHCP.
        /// </summary>
        public virtual NtpServerMode NtpServerMode
        {
            get
            {
                lock (m_Lock)
                {
                    return m_NtpServerMode;
                }
            }
            set
            {
                lock (m_Lock)
                {
                    if (m_NtpServerMode == value)
                    {
                        return;
                    }
                    m_NtpServerMode = value;
                    SaveNtpSettings();
                }
                NtpServerModeChanged?.Invoke();
                RestartNtp();
            }
        }

        /// <summary>
        /// NTP servers given by DHCP, separated by commas; empty when there is none.
        /// </summary>
        public virtual string DhcpNTPServerAddress
        {
            get
            {
                return string.Join(",", GetDhcpNtpServerList());
            }
        }

        /// <summary>
        /// Interval between two NTP polls, in minutes (1 to 1440).
        /// </summary>
        public virtual uint NTPPollInterval
        {
            get
            {
                lock (m_Lock)
                {
                    return m_NtpPollInterval;
                }
            }
            set
            {
                lock (m_Lock)
                {
                    m_NtpPollInterval = value;
                    SaveNtpSettings();
                }
                RestartNtp();
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Holds back the NTP client restarts while several settings change together.
        /// </summary>
        public void SuspendNtpRestart()
        {
            lock (m_Lock)
            {
                m_NtpRestartSuspended++;
            }
        }

        /// <summary>
        /// Ends a SuspendNtpRestart; the NTP client restarts once if a setting changed meanwhile.
        /// </summary>
        public void ResumeNtpRestart()
        {
            bool restart;
            lock (m_Lock)
            {
                if (m_NtpRestartSuspended > 0)
                {
                    m_NtpRestartSuspended--;
                }
                restart = m_NtpRestartSuspended == 0 && m_NtpRestartPending;
                if (restart)
                {
                    m_NtpRestartPending = false;
                }
            }
            if (restart)
            {
                ApplyNtpSettings();
            }
        }

        /// <summary>
        /// The NTP servers the client must use in the current mode.
        /// </summary>
        protected List<string> GetActiveNtpServers()
        {
            if (NtpServerMode == NtpServerMode.fromdhcp)
            {
                return GetDhcpNtpServerList();
            }
            return string.IsNullOrEmpty(NTPServerAddress) ? new List<string>() : new List<string> { NTPServerAddress };
        }

        protected virtual List<string> GetDhcpNtpServerList()
        {
            var servers = new List<string>();
            GetDhcpNtpServers?.Invoke(servers);
            return servers.Where(s => !string.IsNullOrWhiteSpace(s)).Distinct().ToList();
        }

        private void RestartNtp()
        {
            lock (m_Lock)
            {
                if (m_NtpRestartSuspended > 0)
                {
                    m_NtpRestartPending = true;
                    return;
                }
            }
            ApplyNtpSettings();
        }

        /// <summary>
        /// Keeps the NTP settings across restarts.
        /// </summary>
        protected abstract void SaveNtpSettings();

        /// <summary>
        /// Hands the NTP settings to the system's NTP client.
        /// </summary>
        protected abstract void ApplyNtpSettings();
        #endregion
    }
}
