/*
 * Detects network adapters attached through USB and raises USBAdapterChanged when one appears or
 * disappears. EnableUsbAdapterEvents takes a first snapshot of adapter id to MAC and starts a
 * timer. Each tick takes a new snapshot and compares it with the previous one. All shared state
 * sits behind one lock, and the events are raised outside it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;

namespace Ion.Services.Core
{
    /// <summary>
    /// Finds the network adapters attached through USB (USB-to-Ethernet dongles and docks) and
    /// reports when one is plugged in or removed, by comparing the adapters every few seconds.
    /// </summary>
    public static class UsbNetworkAdapterHelper
    {
        /// <summary>
        /// The first poll also runs this long after enabling, not immediately.
        /// </summary>
        private const int c_PollIntervalMs = 5000;
        private static readonly object s_Lock = new object();
        private static Timer s_PollTimer;
        /// <summary>
        /// Interface id mapped to its MAC, as seen at the last poll.
        /// </summary>
        private static Dictionary<string, string> s_KnownAdapters = new Dictionary<string, string>();

        public static event EventHandler<UsbNetworkAdapterEventArgs> USBAdapterChanged;

        /// <summary>
        /// The USB network adapters of the given type that are present now.
        /// </summary>
        public static IEnumerable<NetworkInterface> ScanUsbAdapters(NetworkInterfaceType type)
        {
            return NetworkInterface.GetAllNetworkInterfaces().Where(n => n.NetworkInterfaceType == type && IsUsbAdapter(n)).ToList();
        }

        public static void EnableUsbAdapterEvents()
        {
            lock (s_Lock)
            {
                // A second call while polling is a no-op and keeps the existing snapshot.
                if (s_PollTimer != null)
                {
                    return;
                }
                // The baseline snapshot keeps adapters already present from being reported as
                // Created on the first tick.
                s_KnownAdapters = CurrentAdapters();
                s_PollTimer = new Timer(Poll, null, c_PollIntervalMs, c_PollIntervalMs);
            }
        }

        public static void DisableUsbAdapterEvents()
        {
            lock (s_Lock)
            {
                s_PollTimer?.Dispose();
                s_PollTimer = null;
            }
        }

        private static void Poll(object state)
        {
            Dictionary<string, string> previous, current;
            lock (s_Lock)
            {
                // A callback already queued when Disable ran sees the null timer here and does
                // nothing.
                if (s_PollTimer == null)
                {
                    return;
                }
                previous = s_KnownAdapters;
                current = CurrentAdapters();
                s_KnownAdapters = current;
            }

            // Only ids are compared, so an adapter removed and plugged back between two ticks
            // raises no event.
            foreach (var added in current.Where(a => !previous.ContainsKey(a.Key)))
            {
                USBAdapterChanged?.Invoke(null, new UsbNetworkAdapterEventArgs(UsbNetworkAdapterEventTopic.Created, added.Key, added.Value));
            }
            foreach (var removed in previous.Where(a => !current.ContainsKey(a.Key)))
            {
                USBAdapterChanged?.Invoke(null, new UsbNetworkAdapterEventArgs(UsbNetworkAdapterEventTopic.Deleted, removed.Key, removed.Value));
            }
        }

        private static Dictionary<string, string> CurrentAdapters()
        {
            // Only Ethernet-type adapters are tracked; the MAC reads like "00-1A-2B-3C-4D-5E".
            return ScanUsbAdapters(NetworkInterfaceType.Ethernet)
                .ToDictionary(n => n.Id, n => BitConverter.ToString(n.GetPhysicalAddress().GetAddressBytes()));
        }

        /// <summary>
        /// On Linux a USB adapter's device is a USB interface, whose parent device carries the USB
        /// vendor id. On Windows its Plug and Play id starts with USB.
        /// </summary>
        private static bool IsUsbAdapter(NetworkInterface adapter)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                // On Linux the interface id is its name, as in "eth1".
                return File.Exists(string.Format("/sys/class/net/{0}/device/../idVendor", adapter.Id));
            }

            // Any failure, including a platform without WMI, makes the adapter count as not USB.
            try
            {
                using (var searcher = new System.Management.ManagementObjectSearcher(
                    string.Format("SELECT PNPDeviceID FROM Win32_NetworkAdapter WHERE GUID = '{0}'", adapter.Id.Replace("'", string.Empty))))
                {
                    foreach (System.Management.ManagementObject item in searcher.Get())
                    {
                        var pnpId = item["PNPDeviceID"] as string;
                        if (pnpId != null && pnpId.StartsWith("USB", StringComparison.OrdinalIgnoreCase))
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return false;
        }
    }
}
