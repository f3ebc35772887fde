using System;
using System.Globalization;
using System.IO;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;

namespace Ion.BranoZo.Client
{
    /// <summary>
    /// Native entry points used by the client and by the organization protocol
    /// (Ion.BranoZo.Client.Protocol).
    /// </summary>
    public static class LibWrap
    {
        [DllImport("kernel32.dll", EntryPoint = "GetTickCount64")]
        private static extern ulong Kernel32GetTickCount64();

        /// <summary>
        /// Milliseconds since the system started: GetTickCount64 on Windows, the first field of
        /// /proc/uptime (seconds) elsewhere.
        /// </summary>
        public static ulong GetTickCount64()
        {
            if (Helpers.IsWindowsPlatform())
            {
                return Kernel32GetTickCount64();
            }
            string uptime = File.ReadAllText("/proc/uptime").Split(' ')[0];
            return (ulong)(double.Parse(uptime, CultureInfo.InvariantCulture) * 1000);
        }
    }
}
