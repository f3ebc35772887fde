/*
 * Holds the polling state for one discovery address: the IP, when it was last and next refreshed,
 * the pending HTTP request and its deadline, and a Next link so instances can be chained.
 */
using System;
using System.Net;

namespace Ion.Framework.UnitDiscovery
{
    public class UnitDiscoveryAddress
    {
        public UnitDiscoveryAddress(IPAddress address)
        {
            IpAddress = address;
            LastRefresh = DateTime.MinValue;
            NextRefresh = DateTime.Now;
            DiscoveryClient = null;
            DiscoveryTimeout = DateTime.Now;
            Next = null;
        }

        public IPAddress IpAddress { get; set; }

        public DateTime LastRefresh { get; set; }

        public DateTime NextRefresh { get; set; }

        public System.Net.HttpWebRequest DiscoveryClient { get; set; }

        public DateTime DiscoveryTimeout { get; set; }

        public UnitDiscoveryAddress Next { get; set; }
    }
}
