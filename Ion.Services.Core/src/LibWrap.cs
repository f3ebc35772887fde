using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using Ion.Framework;

namespace Ion.Services.Core
{
    /// <summary>
    /// System calls of SystemService (Ion.Framework.Core.LibWrap is internal to Ion.Framework).
    /// </summary>
    internal static class LibWrap
    {
        [DllImport("kernel32.dll", EntryPoint = "GetTickCount64")]
        private static extern UInt64 Kernel32GetTickCount64();

        /// <summary>
        /// Milliseconds since the system started: GetTickCount64 on Windows, the first field of
        /// /proc/uptime (seconds) elsewhere.
        /// </summary>
        public static UInt64 GetTickCount64()
        {
            if (EnvironmentInfo.IsWindowsPlatform())
            {
                return Kernel32GetTickCount64();
            }
            string uptime = File.ReadAllText("/proc/uptime").Split(' ')[0];
            return (UInt64)(double.Parse(uptime, CultureInfo.InvariantCulture) * 1000);
        }
    }
}
