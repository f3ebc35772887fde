/*
 * Carries the settings for one discovery run as public fields that are set on construction.
 */
using System;

namespace Ion.OnVif.Discovery.Protocol
{
    internal class OnVifDiscoveryInfo : IDisposable
    {
        /// <summary>
        /// Each instance gets its own identifier.
        /// </summary>
        public string UniqueId = Guid.NewGuid().ToString();
        public int Timeout = 60 * 1000;
        public string Filter = string.Empty;

        public string Username = "admin";
        public string Password = "admin";

        /// <summary>
        /// This is captured in UTC when the object is constructed, not when discovery starts.
        /// </summary>
        public DateTime StartDiscoveryTime = DateTime.UtcNow;

        public void Dispose()
        {
        }
    }
}
