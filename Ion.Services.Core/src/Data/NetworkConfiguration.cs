/*
 * Describes one network interface's settings, read from its XML file. The constructor passes the
 * Wi-Fi, access point, 802.1X, VPN and certificate keys to the guard. Secrets go through a
 * separate encrypted guard that is given no value. IsMatch later lets callers find the entry whose
 * stored GUID or physical address equals the one supplied.
 */
using Ion.Framework;
using Ion.Framework.Service;
using System.Transactions;

namespace Ion.Services.Core.Data
{
    /// <summary>
    /// Controls the Network interfaces.
    /// </summary>
    [XmlDataProvider("NetworkConfiguration.xml", "configuration.xsd")]
    public sealed class NetworkConfiguration : Framework.Service.Configuration
    {
        public NetworkConfiguration(ConfigurationCreateInfo info)
            : base(info)
        {
            base.GenericConfigurationGuard("PassKey", string.Empty);
            base.GenericConfigurationGuard("SSID", string.Empty);
            base.GenericConfigurationGuard("InterfaceDescription", string.Empty);
            base.GenericConfigurationGuard("Authentication", "WPA2-Personal/AES");
            base.GenericConfigurationGuard("Username", string.Empty);

            base.GenericConfigurationGuard("AccessPointMode", false);
            // The channel is stored as the integer value of the enum member, so code that reads it
            // gets a number, not a name.
            base.GenericConfigurationGuard("AccessPointChannel", (int)IonNetInterface.AccessPointChan.CHAN_1);
            base.GenericConfigurationGuard("DHCPServerEnabled", false);

            base.GenericConfigurationGuard("Use8021X", false);

            base.GenericConfigurationGuard("EapMethod", "eap-peap");

            base.GenericConfigurationGuard("Enabled", true);

            // Now the VPN part. L2TP_IPSEC_PSK
            base.GenericConfigurationGuard("VpnProfileType", "L2TP_IPSEC_PSK");
            base.GenericConfigurationGuard("VpnServer", string.Empty);
            // Secret keys use EncryptedConfigurationGuard instead of the generic guard, and no
            // initial value is supplied for them here.
            base.EncryptedConfigurationGuard("L2TPSecret");

            // IPSEC stuff
            base.GenericConfigurationGuard("IpsecIdentifier", string.Empty);
            base.EncryptedConfigurationGuard("IpsecSecret");

            base.GenericConfigurationGuard("VpnUsername", string.Empty);
            base.EncryptedConfigurationGuard("VpnPassword");

            // Now the VPN part. OVPN
            base.EncryptedConfigurationGuard("OvpnVpnProfile");
            base.GenericConfigurationGuard("OpenVpnUsername", string.Empty);
            base.EncryptedConfigurationGuard("OpenVpnPassword");

            //
            // Access point parameters.
            //
            base.GenericConfigurationGuard("AccessPointSSID", string.Empty);
            base.EncryptedConfigurationGuard("AccessPointPassKey");
            base.GenericConfigurationGuard("AccessPointHidden", false);
            // Unlike the channel above, the band is passed as the enum value itself and is not
            // cast to int.
            base.GenericConfigurationGuard("AccessPointBand", IonNetInterface.AccessPointBandsCfg.BAND_5GHZ);

            //
            // Wifi interface certificate files
            //
            base.GenericConfigurationGuard<string>("PathNameCaCert", string.Empty);
            base.GenericConfigurationGuard<string>("PathNamePrivClientCert", string.Empty);

            base.GenericConfigurationGuard<string>("PhysicalAddress", string.Empty);
            base.GenericConfigurationGuard<string>("InterfaceGUID", string.Empty);
        }

        /// <summary>
        /// Returns true when either identifier matches, so a matching MAC alone is enough even when
        /// the GUID differs.
        /// </summary>
        public bool IsMatch(string guid, string mac)
        {
            // Both comparisons use string ==, which is ordinal and case-sensitive: "AA:BB" does
            // not match "aa:bb".
            return guid == this["InterfaceGUID"].ToString() || mac == this["PhysicalAddress"].ToString();
        }
    }
}
