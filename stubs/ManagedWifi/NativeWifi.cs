// Stand-in for the Managed Wifi API (namespace NativeWifi), a wrapper of the Windows WLAN service
// (wlanapi.dll) that no registry serves. It holds only the members Ion.Services.Core's
// IonNetInterfaceWindows calls. The WLAN service is a Windows device service that this agent does
// not rebuild: the client finds no wireless interface, so the calls on an interface are never
// reached.
using System;

namespace NativeWifi
{
    /// <summary>
    /// Client of the WLAN service: the wireless interfaces of the machine.
    /// </summary>
    public class WlanClient
    {
        /// <summary>
        /// The wireless interfaces the WLAN service manages: none here.
        /// </summary>
        public WlanInterface[] Interfaces { get; } = new WlanInterface[0];

        /// <summary>
        /// One wireless interface of the WLAN service.
        /// </summary>
        public class WlanInterface
        {
            public Guid InterfaceGuid { get; private set; }

            /// <summary>
            /// Received signal strength of the current connection, in dBm.
            /// </summary>
            public int RSSI { get; private set; }

            public Wlan.WlanAvailableNetwork[] GetAvailableNetworkList(Wlan.WlanGetAvailableNetworkFlags flags)
            {
                return new Wlan.WlanAvailableNetwork[0];
            }

            public Wlan.WlanBssEntry[] GetNetworkBssList(Wlan.Dot11Ssid ssid, Wlan.Dot11BssType bssType, bool securityEnabled)
            {
                return new Wlan.WlanBssEntry[0];
            }

            public void Scan()
            {
            }

            public Wlan.WlanReasonCode SetProfile(Wlan.WlanProfileFlags flags, string profileXml, bool overwrite)
            {
                return Wlan.WlanReasonCode.Success;
            }

            public void SetUserInfo(string profileName, string userXml)
            {
            }

            public void Connect(Wlan.WlanConnectionMode connectionMode, Wlan.Dot11BssType bssType, string profile)
            {
            }

            public void Connect(Wlan.WlanConnectionMode connectionMode, Wlan.Dot11BssType bssType, string profile, Wlan.Dot11Ssid ssid)
            {
            }

            public void Disconnect()
            {
            }
        }
    }

    /// <summary>
    /// Types of the WLAN service API.
    /// </summary>
    public static class Wlan
    {
        [Flags]
        public enum WlanGetAvailableNetworkFlags
        {
            IncludeAllAdhocProfiles = 0x00000001,
            IncludeAllManualHiddenProfiles = 0x00000002
        }

        [Flags]
        public enum WlanProfileFlags
        {
            AllUser = 0,
            GroupPolicy = 1,
            User = 2
        }

        public enum WlanConnectionMode
        {
            Profile = 0,
            TemporaryProfile,
            DiscoverySecure,
            DiscoveryUnsecure,
            Auto,
            Invalid
        }

        public enum Dot11BssType
        {
            Infrastructure = 1,
            Independent = 2,
            Any = 3
        }

        public enum Dot11AuthAlgorithm : uint
        {
            IEEE80211_Open = 1,
            IEEE80211_SharedKey = 2,
            WPA = 3,
            WPA_PSK = 4,
            WPA_None = 5,
            RSNA = 6,
            RSNA_PSK = 7
        }

        public enum Dot11CipherAlgorithm : uint
        {
            None = 0x00,
            WEP40 = 0x01,
            TKIP = 0x02,
            CCMP = 0x04,
            WEP104 = 0x05,
            WEP = 0x101
        }

        public enum WlanReasonCode
        {
            Success = 0
        }

        public struct Dot11Ssid
        {
            public uint SSIDLength;
            public byte[] SSID;
        }

        public struct WlanAvailableNetwork
        {
            public string profileName;
            public Dot11Ssid dot11Ssid;
            public Dot11BssType dot11BssType;
            public bool networkConnectable;
            public uint wlanSignalQuality;
            public bool securityEnabled;
            public Dot11AuthAlgorithm dot11DefaultAuthAlgorithm;
            public Dot11CipherAlgorithm dot11DefaultCipherAlgorithm;
        }

        public struct WlanBssEntry
        {
            public Dot11Ssid dot11Ssid;
            public int rssi;
            public uint linkQuality;
            /// <summary>Centre frequency of the channel, in kHz.</summary>
            public uint chCenterFrequency;
        }
    }
}
