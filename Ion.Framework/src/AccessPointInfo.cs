/*
 * Carries one access point's details as public fields: its SSID, signal quality and strength, a
 * map from each security protocol to its ciphers, its bands, and two flags.
 */
using System;
using System.Collections.Generic;

namespace Ion.Framework
{
    public class AccessPointInfo
    {
        public string SSID;
        public SignalQuality SignalQuality;
        public Int32 SignalStrength;
        public Dictionary<AccessPointSecurityProtocol, AccessPointSecurityCiphers> Security;
        public AccessPointBands Bands;
        public bool IsSafe;
        public bool CanConnect;
    }
}
