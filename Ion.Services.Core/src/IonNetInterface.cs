/*
 * Abstract base class for one network interface of the device, published as a DataObject whose
 * attribute-tagged properties can be read and written by name. The public constructor loads the
 * stored NetworkConfiguration for the interface id, or creates one from a template and applies
 * board-specific defaults. It then lets the derived class load its details and initialise, saves a
 * new configuration, and registers the public properties. Property setters only store the
 * requested value and OR a bit into m_ParamsChanged. ApplyAndSave tests those bits, hands the work
 * to the derived ApplyAndSaveInternal, then Save copies every differing value into the
 * configuration and persists it once. Load goes the other way, pushing stored values back through
 * the setters, and the wireless pass key is kept in clear text in memory but only as ciphertext
 * keyed from the interface GUID in the configuration.
 */
using System;
using System.Text;
using System.ServiceProcess;
using System.Collections.Generic;
using System.IO;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using Ion.Common;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Service;
using Ion.Framework.Helpers;
using Ion.Services.Core.Data;
using Ion.Framework.Logging;
using System.Linq;

namespace Ion.Services.Core
{
    /// <summary>
    /// Derived classes provide the platform work through the abstract members at the end: reading
    /// live addresses, applying settings, scanning Wi-Fi and running a watcher thread. This class
    /// keeps the requested values, the change bits and the configuration in step.
    /// </summary>
    public abstract class IonNetInterface : DataObject, IDisposable, INetworkInterface, INetworkInterfaceVpn
    {
        /// <summary>
        /// Interface types that IsVpn treats as VPN. UpdateVpnType assigns Ppp to L2TP/IPsec
        /// profiles and Tunnel to OpenVPN profiles, so the two stay inside this list when the
        /// profile type changes.
        /// </summary>
        private static readonly List<NetworkInterfaceType> m_IfTypeVpn = new List<NetworkInterfaceType>
        {
            NetworkInterfaceType.Ppp,
            NetworkInterfaceType.Tunnel
        };

        /// <summary>
        /// Display names of the authentication modes and the enum value each stands for. The
        /// Authentication getter searches the values to find a name, and the setter matches a name
        /// case-insensitively. The validators use TryGetValue, which is case-sensitive.
        /// WPA2Enterprise_MSCHAPv2 and OsLocked have no entry, so the getter returns an empty
        /// string for them and GetAuthenticationModeString returns "Unknown".
        /// </summary>
        private static readonly Dictionary<string, AuthenticationMode> m_AuthMode = new Dictionary<string, AuthenticationMode>()
        {
            {"None", AuthenticationMode.None},
            {"WPA2-Personal/AES", AuthenticationMode.WPA2Personal_AES},
            {"WPA2-Enterprise/EAP", AuthenticationMode.WPA2Enterprise_EAP},
            {"WPA2-Enterprise/TLS", AuthenticationMode.WPA2Enterprise_TLS}
        };
        
        /// <summary>
        /// Each 2.4 GHz Wi-Fi channel number maps to its centre frequency in MHz, 2407 plus 5 times
        /// the channel. For example, channel 6 gives 2407 + 30 = 2437. The keys 1 to 11 are the
        /// same range that the AccessPointChannel setter accepts.
        /// </summary>
        public static readonly Dictionary<int, int> m_ChannelFrequencies = new Dictionary <int, int>
        {
            {1, 2412},
            {2, 2417},
            {3, 2422},
            {4, 2427},
            {5, 2432},
            {6, 2437},
            {7, 2442},
            {8, 2447},
            {9, 2452},
            {10, 2457},
            {11, 2462}
        };

        /// <summary>
        /// Allowed SSID length in characters. IsValidWiFiSsid checks it, and
        /// AccessPointSSIDLengthStr publishes it as the possible-values hint of the AP SSID
        /// property.
        /// </summary>
        private static readonly Int32Range ms_AccessPointSSIDRange =
            new Int32Range { Min = 1, Max = 32 };

        /// <summary>
        /// Allowed WPA passphrase length. Min is the default lower bound, and Max caps every
        /// passphrase, including those checked against the OEM-specific minimum.
        /// </summary>
        private static readonly Int32Range ms_AccessPointPasskeyRange =
            new Int32Range { Min = 8, Max = 63 };

        /// <summary>
        /// Replaces the 8-character minimum for AP passphrases when m_Oem matches the OEM id tested
        /// in AccessPointPasskeyMinLength. AccessPointPassKeyLengthStr then reports "20:63" instead
        /// of "8:63".
        /// </summary>
        private const int c_GarsavikAccessPointPasskeyMinLength = 20;

        /// <summary>
        /// Exact length that IsRawWpaPsk requires. A 64-character all-hex value is taken as a raw
        /// pre-shared key instead of a passphrase.
        /// </summary>
        private const int c_RawWpaPskLength = 64;

        private const int c_WifiPasswordMaxLength = 64;

        /// <summary>
        /// The c_ strings are keys into m_Configuration, used by Load, Save, Reset and
        /// ImportOldConfiguration. Many are also passed to AddPropertyRegInfo as property names, so
        /// such a string must match both the configuration template and the property of the same
        /// name.
        /// </summary>
        protected const string c_InterfaceGUID = "InterfaceGUID";
        protected const string c_InterfaceDescription = "InterfaceDescription";
        protected const string c_PhysicalAddress = "PhysicalAddress";
        protected const string c_DHCPv4Enabled = "DHCPv4Enabled";
        protected const string c_DHCPv6Enabled = "DHCPv6Enabled";
        protected const string c_IPv4Address = "IPv4Address";
        protected const string c_IPv6Address = "IPv6Address";
        protected const string c_IPv4SubnetMask = "IPv4SubnetMask";
        protected const string c_IPv6SubnetMask = "IPv6SubnetMask";
        protected const string c_IPv4Gateway = "IPv4Gateway";
        protected const string c_IPv6Gateway = "IPv6Gateway";
        protected const string c_IPv4PrimaryDNS = "IPv4PrimaryDNS";
        protected const string c_IPv6PrimaryDNS = "IPv6PrimaryDNS";
        protected const string c_IPv4SecondaryDNS = "IPv4SecondaryDNS";
        protected const string c_IPv6SecondaryDNS = "IPv6SecondaryDNS";
        protected const string c_DefaultDomainName = "DefaultDomainName";
        protected const string c_NicSpeed = "NicSpeed";
        protected const string c_SSID = "SSID";
        protected const string c_PassKey = "PassKey";
        protected const string c_Authentication = "Authentication";
        protected const string c_Username = "Username";
        protected const string c_PathNameCaCert = "PathNameCaCert";
        protected const string c_PathNamePrivClientCert = "PathNamePrivClientCert";
        /// <summary>
        /// The stored key for access-point mode differs from the property it backs, AccessPoint.
        /// The constructor registers the literal "AccessPoint" instead of this constant.
        /// </summary>
        protected const string c_AccessPointMode = "AccessPointMode";
        protected const string c_AccessPointChannel = "AccessPointChannel";
        protected const string c_AccessPointHidden = "AccessPointHidden";
        protected const string c_DHCPServerEnabled = "DHCPServerEnabled";
        protected const string c_Use8021X = "Use8021X";
        protected const string c_EapMethod = "EapMethod";
        protected const string c_Enabled = "Enabled";
        protected const string c_VpnProfileType = "VpnProfileType";
        protected const string c_VpnServer = "VpnServer";
        protected const string c_L2TPSecret = "L2TPSecret";
        protected const string c_IpsecIdentifier = "IpsecIdentifier";
        protected const string c_IpsecSecret = "IpsecSecret";
        protected const string c_VpnUsername = "VpnUsername";
        protected const string c_VpnPassword = "VpnPassword";
        protected const string c_OvpnVpnProfile = "OvpnVpnProfile";
        protected const string c_OpenVpnUsername = "OpenVpnUsername";
        protected const string c_OpenVpnPassword = "OpenVpnPassword";
        protected const string c_AccessPointSSID = "AccessPointSSID";
        protected const string c_AccessPointPassKey = "AccessPointPassKey";
        protected const string c_AccessPointBand = "AccessPointBand";

        /// <summary>
        /// Handle returned by ThreadManager for the watcher thread. -1 means no watcher is running;
        /// StopNetWatcher puts it back to -1.
        /// </summary>
        protected int m_NetWatcherThreadId = -1;

        /// <summary>
        /// Stop signal for the watcher thread. Because it is a manual-reset event, once set it
        /// stays signalled for every waiter until StartNetWatcher resets it.
        /// </summary>
        protected ManualResetEvent m_NetWatcherStop = new ManualResetEvent(false);

        /// <summary>
        /// Interface id from the constructor. It appears in the data-object name, as the
        /// configuration name (its decimal string) and as the "id" argument of the state-changed
        /// event.
        /// </summary>
        protected int m_ConfigUniqueId = -1;
        
        /// <summary>
        /// Name passed to the constructor. InterfaceName and InternalName return it, thread names
        /// include it, and Load logs it when no description is stored.
        /// </summary>
        protected string m_InterfaceName = string.Empty;

        /// <summary>
        /// Starts as the type given to the constructor. For VPN interfaces UpdateVpnType can
        /// rewrite it to Ppp or Tunnel, and IsVpn, SSIDsExtAvailable and RssiAvailable read it on
        /// every call.
        /// </summary>
        protected NetworkInterfaceType m_InterfaceType = NetworkInterfaceType.Unknown;

        /// <summary>
        /// Returned by DeviceName. It stays "(Unknown)" unless a derived class assigns it.
        /// </summary>
        protected string m_DeviceName = "(Unknown)";

        /// <summary>
        /// MAC in dash-separated form. Save writes it as PhysicalAddress when non-empty, and
        /// ResetAccessPointCredentials builds the AP SSID suffix from it through the MacAddress
        /// getter.
        /// </summary>
        protected string m_MacAddress;

        /// <summary>
        /// Returned by InternalMacAddress. On Sign42 that getter refreshes it from another
        /// service's property; on other boards it holds whatever was last assigned.
        /// </summary>
        protected string m_InternalMacAddress;

        /// <summary>
        /// Decides in the constructor whether the properties are registered at all, and is returned
        /// by Public.
        /// </summary>
        protected bool m_IsPublic;

        /// <summary>
        /// Taken from the isIcc argument of the public constructor and forced to false by the
        /// protected one. IccEnabled returns it.
        /// </summary>
        protected bool m_IccEnabled;

        /// <summary>
        /// Taken from the constructor argument. IsRemovable returns it.
        /// </summary>
        protected bool m_IsRemovable;

        /// <summary>
        /// Shared network information. The constructor subscribes to its NtpServerModeChanged event
        /// and Dispose unsubscribes, and on IMX6 hardware ApplyAndSave reassigns its HostName.
        /// </summary>
        protected IonNetworkInfo m_NetInfo;

        // State variables
        protected bool m_IsWireless;
        /// <summary>
        /// Returned by Enabled and sent as the "state" argument of the state-changed event. Load's
        /// assignments to Enabled go to the base setter, not to this field.
        /// </summary>
        protected bool m_IsEnabled;
        /// <summary>
        /// Link state. IsConnected returns it and IsConnectedToInternet requires it.
        /// </summary>
        protected bool m_IsConnected;
        /// <summary>
        /// Reported only through IsConnectedToInternet, which ANDs it with m_IsConnected.
        /// </summary>
        protected bool m_IsConnectedToInternet;
        /// <summary>
        /// The fields from here to m_DefaultDomainName hold the values last requested through the
        /// setters. The matching getters call the abstract Get methods instead, so a getter may
        /// report the live value while its field still holds the requested one. Load's empty-field
        /// checks depend on that difference.
        /// </summary>
        protected bool m_DHCPv4Enabled;
        protected bool m_DHCPv6Enabled;
        protected string m_IPv4Address;
        protected string m_IPv6Address;
        protected string m_IPv4SubnetMask;
        protected string m_IPv6SubnetMask;
        protected string m_IPv4Gateway;
        protected string m_IPv6Gateway;
        protected string m_IPv4PrimaryDNS;
        protected string m_IPv6PrimaryDNS;
        protected string m_IPv4SecondaryDNS;
        protected string m_IPv6SecondaryDNS;
        protected string m_DefaultDomainName;
        /// <summary>
        /// Requested link speed. Save compares and stores this field directly, not the NicSpeed
        /// getter, so the stored speed is the requested one.
        /// </summary>
        protected string m_NicSpeed;
        /// <summary>
        /// Certificate file names, not full paths. The TLS validator compares them against the file
        /// names listed by m_UserCertManager for each role.
        /// </summary>
        protected string m_FilenameCaCert;
        protected string m_FilenamePrivClientCert;
        /// <summary>
        /// Obtained once per instance. It lists the installed certificate files per role for the
        /// possible-values strings and for the TLS check.
        /// </summary>
        protected IUserCertificateManager m_UserCertManager = CertManager.GetUserCertificateManager();
        protected bool m_AccessPoint;
        protected string m_WirelessProfile;
        protected string m_WirelessUserCredential;
        protected string m_LanProfile;
        protected string m_LanProfileUserCredential;
        protected bool m_DHCPServerEnabled;
        protected bool m_Use8021X;
        protected bool m_AccessPointHidden;
        /// <summary>
        /// Read-only through DisconnectCount and LastConnStatusChange; nothing in this class writes
        /// these two fields.
        /// </summary>
        protected int m_DisconnectCount;
        protected int m_LastConnStatusChange;

        // Configuration variables
        protected string m_InterfaceGuid = string.Empty;
        /// <summary>
        /// Interface description. Save writes it only when it is non-empty, and Load logs the
        /// stored value.
        /// </summary>
        protected string m_InterfaceDescription = string.Empty;
        /// <summary>
        /// SSID after XML decoding by the setter. Save compares the stored SSID against this field.
        /// </summary>
        protected string m_SSID = string.Empty;
        /// <summary>
        /// Clear-text pass key. Only LoadPassKey and the PassKey setter write it, and
        /// ValidateWiFiPersonalModeConfig reads it when no new key is given.
        /// </summary>
        protected string m_PassKey = string.Empty;
        /// <summary>
        /// Ciphertext of m_PassKey, or empty when m_PassKey is empty. The PassKey getter returns
        /// it, so this is the form compared and written by Save.
        /// </summary>
        protected string m_EncryptedPassKey = string.Empty;
        /// <summary>
        /// Mode used until a configuration value is loaded. The Authentication getter turns it back
        /// into its display name.
        /// </summary>
        protected AuthenticationMode m_Authentication = AuthenticationMode.WPA2Personal_AES;//Default
        protected string m_Username = string.Empty;
        /// <summary>
        /// Starting channel, inside the 1 to 11 range that the setter enforces.
        /// </summary>
        protected int m_AccessPointChannel = 1;//Default

        /// <summary>
        /// Wi-Fi channels of the access point mode (NetworkConfiguration's default is channel 1).
        /// </summary>
        public enum AccessPointChan
        {
            CHAN_1 = 1
        }
        /// <summary>
        /// Backing value of AutomaticDns. The setter raises only the AutomaticDns change bit, and
        /// the getter asks the derived class through GetAutomaticDns.
        /// </summary>
        protected bool m_AutomaticDns = true;
        protected bool m_AutomaticDefaultDomain = true;
        protected string m_EapMethod = string.Empty;
        /// <summary>
        /// True only when the public constructor had to build the configuration from a template.
        /// The protected constructor sets it to false.
        /// </summary>
        protected bool m_IsNewConfig;
        /// <summary>
        /// Overwritten by UpdateVpnType: VPN interfaces take the stored profile type, and all
        /// others become None.
        /// </summary>
        protected VpnTypes m_VpnProfileType = VpnTypes.L2TP_IPSEC_PSK;
        protected string m_VpnServer = string.Empty;
        protected string m_L2TPSecret = string.Empty;
        protected string m_IpsecIdentifier = string.Empty;
        protected string m_IpsecSecret = string.Empty;
        protected string m_VpnUsername = string.Empty;
        protected string m_VpnPassword = string.Empty;
        protected string m_OvpnVpnProfile = string.Empty;
        /// <summary>
        /// Remote derived from the OpenVPN profile by the OvpnVpnRemote setter. It holds "Not set"
        /// when the profile has no remote line.
        /// </summary>
        protected string m_OvpnRemote = string.Empty;
        protected string m_OpenVpnUsername = string.Empty;
        protected string m_OpenVpnPassword = string.Empty;
        /// <summary>
        /// AP credentials are kept and stored in plain text. They are checked only by
        /// ValidateAccessPointCredentials, never by their setters.
        /// </summary>
        protected string m_AccessPointSSID = string.Empty;
        protected string m_AccessPointPassKey = string.Empty;
        /// <summary>
        /// Initial band until Load parses a stored band name.
        /// </summary>
        protected AccessPointBandsCfg m_AccessPointBand = AccessPointBandsCfg.BAND_5GHZ; //Default

        /// <summary>
        /// Change bits raised by the setters. ApplyAndSave does nothing while this is None. Within
        /// this class it is set back to None only in the branch of ApplyAndSave where networking is
        /// not applied.
        /// </summary>
        protected IonNetInterface.ParamsChanged m_ParamsChanged;
        
        // Icc configuration Values
        protected const string c_IccAddress = "198.18.1.1";
        /// <summary>
        /// The constants for ICC addressing are used as they stand.
        /// </summary>
        protected const string c_IccStart = "198.18.0.0";
        protected const string c_IccSubnet = "255.255.0.0";
        protected const string c_IccGateway = "0.0.0.0";
        protected const int c_DisconnectThreshold = 25;

        /// <summary>
        /// -1 casts mark values not yet read. Both constructors overwrite the family, board and
        /// OEM, but only the public constructor reads m_BoardVersion and m_ProdId, so under the
        /// protected one these keep their initial values.
        /// </summary>
        protected BoardInfoBoardFamily m_BoardFamily = (BoardInfoBoardFamily)(-1);
        protected BoardInfoBoardType m_Board = (BoardInfoBoardType)(-1);
        protected IonVersion m_BoardVersion;
        protected BoardInfoOemId m_Oem = (BoardInfoOemId)(-1);
        protected BoardInfoProductId m_ProdId = (BoardInfoProductId)(-1);

        /// <summary>
        /// A null macAddress throws from the Replace call before any configuration is read. The
        /// data-object name is built from id, so id 3 gives "system.networkinterface_3".
        /// </summary>
        public IonNetInterface(IonNetworkInfo netInfo, int id, string interfaceName, string macAddress, bool isPublic, bool isIcc, NetworkInterfaceType interfaceType, bool removable = false)
            : base((String.Format("system.networkinterface_{0}", id)), false)
        {
            // The board facts are read once and cached. ResetAccessPointMode,
            // ResetAccessPointCredentials and several Export predicates compare against these
            // cached fields.
            m_BoardFamily = BoardInfoWrapper.GetBoardFamily(BoardInfoWrapper.MACHINE_REFERENCE);
            m_Board = BoardInfoWrapper.GetBoardType(BoardInfoWrapper.MACHINE_REFERENCE);
            m_BoardVersion = BoardInfoWrapper.GetBoardVersion(BoardInfoWrapper.MACHINE_REFERENCE);
            m_Oem = BoardInfoWrapper.GetOemId();
            m_ProdId = BoardInfoWrapper.GetProductId();

            m_NetInfo = netInfo;
            // This subscription is removed in Dispose. Until then, every NTP server mode change
            // runs NtpServerModeChanged, which applies the interface.
            m_NetInfo.NtpServerModeChanged += NtpServerModeChanged;
            m_Logger = IonLogger.GetInstance();
            m_ConfigUniqueId = id;
            m_InterfaceName = interfaceName;
            // MAC addresses are normalised to dash-separated form. ResetAccessPointCredentials
            // strips the dashes and Save compares against the stored PhysicalAddress in this form.
            m_MacAddress = macAddress.Replace(':', '-');
            // The remaining arguments are copied as given. m_IsWireless follows only from the
            // Wireless80211 type and does not change later.
            m_IsPublic = isPublic;
            m_IccEnabled = isIcc;
            m_IsWireless = interfaceType == NetworkInterfaceType.Wireless80211;
            m_InterfaceType = interfaceType;
            m_IsRemovable = removable;

            // The configuration is named by the decimal id, so id 3 retrieves and, if needed,
            // creates configuration "3".
            String name = System.Convert.ToString(m_ConfigUniqueId);

            // Load configuration.
            m_Configuration = (NetworkConfiguration)Configuration.Retrieve(name, "NetworkInterface", typeof(NetworkConfiguration), false);
            // If this is the case, we are creating a new network interface
            // so initialize its configuration from the template

            m_IsNewConfig = false;
            // No stored configuration for this id means a new interface. A template is used
            // instead: on Sign42 and Sign52 it lives in memory only, and everywhere else it is a
            // persistent configuration.
            if (m_Configuration == null)
            {
                // The board type checked here is the value cached a few lines above.
                if(m_Board == BoardInfoBoardType.Sign42 || m_Board == BoardInfoBoardType.Sign52)
                {
                    // Sign42 and Sign52 get a configuration built from template "-1" that is held
                    // in memory.
                    m_Configuration = MemoryConfiguration.CreateNewFromTemplate(name, "-1", "NetworkInterface", typeof(NetworkConfiguration));
                }
                else 
                {
                    // Other boards create the configuration from the same template "-1". The as
                    // cast gives null if the result is not a NetworkConfiguration.
                    m_Configuration = Configuration.CreateNewFromTemplate(name, "-1", "NetworkInterface", typeof(NetworkConfiguration)) as NetworkConfiguration;
                }
                
                m_IsNewConfig = true;
            }

            // LoadInterfaceInfo runs before OverrideDefaultValues and InitInternal because those
            // paths can set PassKey or call MacAddress, and both need the interface GUID and MAC
            // to be filled in.
            LoadInterfaceInfo();

            // Only a configuration that came from the template receives the model-specific
            // defaults.
            if (m_IsNewConfig)
            {
                OverrideDefaultValues();
            }

            // This must follow the configuration load, because it reads c_VpnProfileType from
            // m_Configuration to choose between Ppp and Tunnel.
            UpdateVpnType();

            // InitInternal is told whether the configuration is new, so the derived class can tell
            // first-time set-up from a reload.
            InitInternal(m_IsNewConfig);

            // A new configuration is saved only after the model defaults and InitInternal have
            // run, so the first persisted copy already holds those overrides.
            if (m_IsNewConfig)
                Save();

            // Properties are registered only for public interfaces. A non-public interface can
            // still be used in code but exposes none of these names.
            if (isPublic)
            {
                // Each name is registered with the property system. When a second argument is
                // given, it is one of this class's predicate methods, the same ones named by
                // IsAttributeActiveProperty on the attributes, and it decides whether the property
                // applies.
                AddPropertyRegInfo("InterfaceName");
                AddPropertyRegInfo("InterfaceType");
                AddPropertyRegInfo("InternalName");
                // The MAC address is hidden for VPN interfaces, which have no hardware address.
                AddPropertyRegInfo("MacAddress", () => !IsVpn());
                AddPropertyRegInfo(c_DHCPv4Enabled);
                AddPropertyRegInfo(c_DHCPv6Enabled);
                AddPropertyRegInfo(c_IPv4Address);
                AddPropertyRegInfo(c_IPv6Address);
                AddPropertyRegInfo(c_IPv4SubnetMask);
                AddPropertyRegInfo(c_IPv6SubnetMask);
                AddPropertyRegInfo(c_IPv4Gateway);
                AddPropertyRegInfo(c_IPv6Gateway);
                AddPropertyRegInfo("AutomaticDns");
                AddPropertyRegInfo(c_IPv4PrimaryDNS);
                AddPropertyRegInfo(c_IPv6PrimaryDNS);
                AddPropertyRegInfo(c_IPv4SecondaryDNS);
                AddPropertyRegInfo(c_IPv6SecondaryDNS);
                AddPropertyRegInfo("IPv4AutomaticPrimaryDNS");
                AddPropertyRegInfo("IPv6AutomaticPrimaryDNS");
                AddPropertyRegInfo("IPv4AutomaticSecondaryDNS");
                AddPropertyRegInfo("IPv6AutomaticSecondaryDNS");
                AddPropertyRegInfo("AutomaticDefaultDomain");
                AddPropertyRegInfo(c_DefaultDomainName);
                AddPropertyRegInfo("AutomaticDefaultDomainName");
                // NicSpeedAvailable holds only on the AM335x family, so the configurable speed is
                // offered only there.
                AddPropertyRegInfo(c_NicSpeed, NicSpeedAvailable);
                AddPropertyRegInfo("CurrentNicSpeed");
                AddPropertyRegInfo(c_SSID, ExportWireless);
                AddPropertyRegInfo("AvailableSSIDs", ExportWireless);
                AddPropertyRegInfo("AvailableSSIDsExt", SSIDsExtAvailable);
                AddPropertyRegInfo("SignalQuality", SSIDsExtAvailable);
                AddPropertyRegInfo("SignalRssi", RssiAvailable);
                AddPropertyRegInfo("Security", SSIDsExtAvailable);
                AddPropertyRegInfo("Bands", SSIDsExtAvailable);
                AddPropertyRegInfo(c_PassKey, ExportCredentials);
                AddPropertyRegInfo(c_Authentication, ExportWireless);
                AddPropertyRegInfo(c_Username, ExportCredentials);
                // The board and emulator check runs once, here. Certificate names are registered
                // only for IMX6 hardware that is not the emulator.
                if (m_BoardFamily == BoardInfoBoardFamily.IMX6 && !ConfigurationSettings.GetInstance().IsEmulator)
                {
                    AddPropertyRegInfo(c_PathNameCaCert, ExportCredentials);
                    AddPropertyRegInfo(c_PathNamePrivClientCert, ExportCredentials);
                }
                // Each AP entry depends on bits returned by the derived GetAccessPointModeinfo.
                // For example, the channel appears only when both Available and ChannelConfig are
                // set.
                AddPropertyRegInfo("AccessPoint", ExportAccessPoint);
                AddPropertyRegInfo(c_AccessPointChannel, ExportAccessPointChannel);
                AddPropertyRegInfo(c_AccessPointSSID, ExportAccessPointSSID);
                AddPropertyRegInfo(c_AccessPointPassKey, ExportAccessPointPassKey);
                AddPropertyRegInfo(c_AccessPointHidden, ExportAccessPointHidden);
                AddPropertyRegInfo(c_AccessPointBand, ExportAccessPointBand);
                AddPropertyRegInfo(c_DHCPServerEnabled, IsDHCPServerActive);
                AddPropertyRegInfo(c_Use8021X, Use8021XActive);
                AddPropertyRegInfo(c_EapMethod);
                AddPropertyRegInfo("Status8021X");
                AddPropertyRegInfo("IsConnected");
                AddPropertyRegInfo("IsConnectedToInternet");
                AddPropertyRegInfo(c_Enabled);
                AddPropertyRegInfo("InternalMacAddress");
                // IsVpn reads m_InterfaceType on each call, and switching the profile type only
                // moves between Ppp and Tunnel, so the VPN entries stay active for a VPN
                // interface.
                AddPropertyRegInfo(c_VpnProfileType, IsVpn);
                AddPropertyRegInfo(c_VpnServer, IsVpn);
                AddPropertyRegInfo(c_L2TPSecret, IsVpn);
                AddPropertyRegInfo(c_IpsecIdentifier, IsVpn);
                AddPropertyRegInfo(c_IpsecSecret, IsVpn);
                AddPropertyRegInfo(c_VpnUsername, IsVpn);
                AddPropertyRegInfo(c_VpnPassword, IsVpn);
                AddPropertyRegInfo("OvpnVpnRemote", IsVpn);
                AddPropertyRegInfo(c_OpenVpnUsername, IsVpn);
                AddPropertyRegInfo(c_OpenVpnPassword, IsVpn);
            }
        }

        /// <summary>
        /// This constructor does not load or create m_Configuration. UpdateVpnType reads
        /// m_Configuration only when IsVpn() is true, so a Ppp or Tunnel type passed here needs
        /// m_Configuration already set by the derived class, or the read will throw.
        /// </summary>
        protected IonNetInterface(IonNetworkInfo netInfo, int id, string interfaceName, bool isPublic, NetworkInterfaceType interfaceType, bool removable = false)
            : base((String.Format("system.networkinterface_{0}", id)), false)
        {
            // The board version and product id are not read here. Code that tests m_BoardVersion
            // or m_ProdId therefore sees the initial values of those fields on interfaces built
            // this way.
            m_BoardFamily = BoardInfoWrapper.GetBoardFamily(BoardInfoWrapper.MACHINE_REFERENCE);
            m_Board = BoardInfoWrapper.GetBoardType(BoardInfoWrapper.MACHINE_REFERENCE);
            m_Oem = BoardInfoWrapper.GetOemId();

            m_NetInfo = netInfo;
            m_NetInfo.NtpServerModeChanged += NtpServerModeChanged;
            m_Logger = IonLogger.GetInstance();
            m_ConfigUniqueId = id;
            m_InterfaceName = interfaceName;
            // All-zero MAC for interfaces built without hardware. The public registration hides
            // MacAddress for VPN types.
            m_MacAddress = "00-00-00-00-00-00";
            m_IsPublic = isPublic;
            m_IccEnabled = false;
            m_IsWireless = interfaceType == NetworkInterfaceType.Wireless80211;
            m_InterfaceType = interfaceType;
            m_IsRemovable = removable;

            // For a non-VPN type this only sets the profile type to None. For Ppp or Tunnel it
            // reads the configuration, as the summary above explains.
            UpdateVpnType();

            // This constructor does not call LoadInterfaceInfo, InitInternal or Save.
            m_IsNewConfig = false;
        }

        /// <summary>
        /// The NTP handler is removed first, so no NtpServerModeChanged call can reach
        /// ApplyAndSaveInternal while DisposeInternal is tearing the interface down. The base class
        /// is disposed last.
        /// </summary>
        public override void Dispose()
        {
            m_NetInfo.NtpServerModeChanged -= NtpServerModeChanged;
            DisposeInternal();
            base.Dispose();
        }

        /// <summary>
        /// Sets m_VpnProfileType and, for VPN interfaces, m_InterfaceType from the stored profile
        /// name. Both constructors call it after m_InterfaceType is set.
        /// </summary>
        private void UpdateVpnType()
        {
            // Non-VPN interfaces are forced to VpnTypes.NONE, which replaces the L2TP_IPSEC_PSK
            // field default.
            if (!IsVpn()) 
            {
                m_VpnProfileType = VpnTypes.None;
                return;
            }

            // The stored entry must exist. A null entry makes ToString throw, and from the public
            // constructor that exception ends construction.
            string vpnProfileType = m_Configuration[c_VpnProfileType].ToString();
            // Any stored value other than these two strings leaves both the profile type and the
            // interface type unchanged.
            switch (vpnProfileType) 
            {
                case "L2TP_IPSEC_PSK":
                    m_VpnProfileType = VpnTypes.L2TP_IPSEC_PSK;
                    m_InterfaceType = NetworkInterfaceType.Ppp;
                    break;
                
                case "OPEN_VPN":
                    m_VpnProfileType = VpnTypes.OPEN_VPN;
                    m_InterfaceType = NetworkInterfaceType.Tunnel;
                    break;
            }
        }

        /// <summary>
        /// Only m_InterfaceType is updated here; the caller sets m_VpnProfileType. Switching the
        /// type between Ppp and Tunnel also changes which names are exported through IsVpn.
        /// </summary>
        private void UpdateVpnType(VpnTypes vpnType) 
        {
            // VpnTypes.None and any other value leave m_InterfaceType as it is. For example,
            // setting None on a Ppp interface keeps it Ppp and still a VPN.
            switch (vpnType)
            {
                case VpnTypes.L2TP_IPSEC_PSK:
                    m_InterfaceType = NetworkInterfaceType.Ppp;
                    break;
                
                case VpnTypes.OPEN_VPN:
                    m_InterfaceType = NetworkInterfaceType.Tunnel;
                    break;
            }
        }

        /// <summary>
        /// IPv4 addressing group: bits 0, 2, 4 and 6, which is 1 + 4 + 16 + 64 = 85. Each IPv4
        /// addressing setter raises all four together, and ApplyAndSave tests the same four bits
        /// before firing System/PreIpChange.
        /// </summary>
        protected const ParamsChanged c_Addrv4Changed = ParamsChanged.DHCPv4Enabled |
                                                        ParamsChanged.IPv4Address |
                                                        ParamsChanged.IPv4SubnetMask |
                                                        ParamsChanged.IPv4Gateway;

        /// <summary>
        /// IPv6 addressing group: bits 1, 3, 5 and 7, which is 2 + 8 + 32 + 128 = 170. This is what
        /// each IPv6 addressing setter raises.
        /// </summary>
        protected const ParamsChanged c_Addrv6Changed = ParamsChanged.DHCPv6Enabled |
                                                        ParamsChanged.IPv6Address |
                                                        ParamsChanged.IPv6SubnetMask |
                                                        ParamsChanged.IPv6Gateway;
        
        /// <summary>
        /// IPv4 DNS bits 8 and 10, which is 256 + 1024 = 1280. Unlike the addressing group, each
        /// DNS setter raises only its own bit.
        /// </summary>
        protected const ParamsChanged c_Dnsv4Changed = ParamsChanged.IPv4PrimaryDNS |
                                                       ParamsChanged.IPv4SecondaryDNS;

        /// <summary>
        /// IPv6 DNS bits 9 and 11, which is 512 + 2048 = 2560.
        /// </summary>
        protected const ParamsChanged c_Dnsv6Changed = ParamsChanged.IPv6PrimaryDNS |
                                                       ParamsChanged.IPv6SecondaryDNS;


        /// <summary>
        /// Copies each listed key from oldCfg into newCfg one to one, with no conversion. The
        /// interface GUID and PhysicalAddress are not copied, so the new configuration keeps
        /// whatever identity Save writes for the current interface.
        /// </summary>
        public static void ImportOldConfiguration(Configuration oldCfg, Configuration newCfg)
        {
            // Values are copied as raw objects, so a key missing from oldCfg passes on whatever
            // the old indexer returns for it.
            newCfg[c_InterfaceDescription] = oldCfg[c_InterfaceDescription];
            newCfg[c_DHCPv4Enabled] = oldCfg[c_DHCPv4Enabled];
            newCfg[c_DHCPv6Enabled] = oldCfg[c_DHCPv6Enabled];
            newCfg[c_IPv4Address] = oldCfg[c_IPv4Address];
            newCfg[c_IPv6Address] = oldCfg[c_IPv6Address];
            newCfg[c_IPv4SubnetMask] = oldCfg[c_IPv4SubnetMask];
            newCfg[c_IPv6SubnetMask] = oldCfg[c_IPv6SubnetMask];
            newCfg[c_IPv4Gateway] = oldCfg[c_IPv4Gateway];
            newCfg[c_IPv6Gateway] = oldCfg[c_IPv6Gateway];
            newCfg[c_IPv4PrimaryDNS] = oldCfg[c_IPv4PrimaryDNS];
            newCfg[c_IPv6PrimaryDNS] = oldCfg[c_IPv6PrimaryDNS];
            newCfg[c_IPv4SecondaryDNS] = oldCfg[c_IPv4SecondaryDNS];
            newCfg[c_IPv6SecondaryDNS] = oldCfg[c_IPv6SecondaryDNS];
            newCfg[c_DefaultDomainName] = oldCfg[c_DefaultDomainName];
            newCfg[c_NicSpeed] = oldCfg[c_NicSpeed];
            newCfg[c_DHCPServerEnabled] = oldCfg[c_DHCPServerEnabled];
            newCfg[c_Enabled] = oldCfg[c_Enabled];
            newCfg[c_VpnProfileType] = oldCfg[c_VpnProfileType];
            newCfg[c_VpnServer] = oldCfg[c_VpnServer];
            newCfg[c_L2TPSecret] = oldCfg[c_L2TPSecret];
            newCfg[c_IpsecIdentifier] = oldCfg[c_IpsecIdentifier];
            newCfg[c_IpsecSecret] = oldCfg[c_IpsecSecret];
            newCfg[c_VpnUsername] = oldCfg[c_VpnUsername];
            newCfg[c_VpnPassword] = oldCfg[c_VpnPassword];
            newCfg[c_OvpnVpnProfile] = oldCfg[c_OvpnVpnProfile];
            newCfg[c_OpenVpnUsername] = oldCfg[c_OpenVpnUsername];
            newCfg[c_OpenVpnPassword] = oldCfg[c_OpenVpnPassword];
            newCfg[c_SSID] = oldCfg[c_SSID];
            newCfg[c_Authentication] = oldCfg[c_Authentication];
            newCfg[c_Username] = oldCfg[c_Username];
            newCfg[c_PathNameCaCert] = oldCfg[c_PathNameCaCert];
            newCfg[c_PathNamePrivClientCert] = oldCfg[c_PathNamePrivClientCert];
            newCfg[c_AccessPointMode] = oldCfg[c_AccessPointMode];
            newCfg[c_AccessPointChannel] = oldCfg[c_AccessPointChannel];
            // The pass key is copied as stored ciphertext. LoadPassKey decrypts it with a key cut
            // from this interface's GUID, so it reads back correctly only under the GUID it was
            // encrypted with.
            newCfg[c_PassKey] = oldCfg[c_PassKey];
            newCfg[c_Use8021X] = oldCfg[c_Use8021X];
            newCfg[c_EapMethod] = oldCfg[c_EapMethod];
            newCfg[c_AccessPointSSID] = oldCfg[c_AccessPointSSID];
            newCfg[c_AccessPointPassKey] = oldCfg[c_AccessPointPassKey];
            newCfg[c_AccessPointHidden] = oldCfg[c_AccessPointHidden];
            newCfg[c_AccessPointBand] = oldCfg[c_AccessPointBand];
        }

        /// <summary>
        /// Writes model-specific defaults into a configuration that was just created from the
        /// template. The public constructor calls it once, after LoadInterfaceInfo and before
        /// InitInternal and the first Save. It reads the board facts again here instead of using
        /// the cached fields.
        /// </summary>
        protected void OverrideDefaultValues()
        {
            // The serial number read below becomes part of the default SSID and, on some models,
            // the pass key.
            BoardInfoBoardFamily boardFamily = BoardInfoWrapper.GetBoardFamily(BoardInfoWrapper.MACHINE_REFERENCE);
            BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoWrapper.MACHINE_REFERENCE);
            BoardInfoProductId productId = BoardInfoWrapper.GetProductId();
            BoardInfoOemId iOemId = BoardInfoWrapper.GetOemId();
            BoardInfoSerialNumber serialNumberInfo = new BoardInfoSerialNumber();
            string boardSerialNumber;
            BoardInfoWrapper.GetBoardSerialNumber(BoardInfoWrapper.MACHINE_REFERENCE, ref serialNumberInfo);
            boardSerialNumber = serialNumberInfo.ToString();

            // Sign40 defaults depend on the product id. Other Sign40 products keep the template
            // values.
            if (boardType == BoardInfoBoardType.Sign40)
            {
                if (productId == BoardInfoProductId._7062)
                {
                    // Product 7062 defaults to AP mode with an SSID made of a fixed prefix and the
                    // board serial number. Only the configuration is written here, not the
                    // properties.
                    m_Configuration[c_AccessPointMode] = true;
                    m_Configuration[c_SSID] = "Rennedor-" + boardSerialNumber;
                }
                else if (productId == BoardInfoProductId._7071)
                {
                    m_Configuration[c_DHCPv4Enabled] = false;
                    m_Configuration[c_IPv4Address] = "192.168.2.70";
                    m_Configuration[c_IPv4SubnetMask] = "255.255.255.0";
                    m_Configuration[c_IPv4Gateway] = "192.168.2.1";

                    // The same values are also pushed through the setters, which raises the IPv4
                    // change group and keeps the backing fields equal to the configuration.
                    DHCPv4Enabled = Convert.ToBoolean(m_Configuration[c_DHCPv4Enabled]);
                    IPv4Address = Convert.ToString(m_Configuration[c_IPv4Address]);
                    IPv4SubnetMask = Convert.ToString(m_Configuration[c_IPv4SubnetMask]);
                    IPv4Gateway = Convert.ToString(m_Configuration[c_IPv4Gateway]);
                }
            }
            else if (boardType == BoardInfoBoardType.Sign58 && m_IsWireless)
            {
                // Sign58 defaults to AP mode only for its wireless interface, with the same
                // prefix-plus-serial SSID.
                m_Configuration[c_AccessPointMode] = true;
                m_Configuration[c_SSID] = "Rennedor-" + boardSerialNumber;
 
                // The serial number becomes the pass key. The setter encrypts it with the
                // GUID-based key, which is why the interface details must already be loaded.
                PassKey = boardSerialNumber;

                // The getter returns ciphertext, so the configuration receives the encrypted form
                // and the constructor's Save finds no PassKey difference.
                m_Configuration[c_PassKey] = PassKey;
            }
            else if (boardFamily == BoardInfoBoardFamily.IMX6 && !ConfigurationSettings.GetInstance().IsEmulator && IsWireless)
            {
                // On IMX6_5G_15 boards with subrevision bit 0x10 set, AP mode and AP credentials
                // come from the reset helpers. Each helper writes the configuration and calls
                // ApplyAndSave, so on this path the interface is applied while the constructor is
                // still running, before InitInternal.
                if (m_Board == BoardInfoBoardType.IMX6_5G_15 && ((m_BoardVersion.Subrevision & 0x10) != 0))
                {
                    //Default to wifi AP mode
                    ResetAccessPointMode();
                    ResetAccessPointCredentials();
                }
                else
                {
                    // Other IMX6 wireless interfaces start with no client SSID, pass key or user
                    // name. The setters and the configuration are cleared together.
                    m_Configuration[c_SSID] = string.Empty;

                    PassKey = string.Empty;
                    Username = string.Empty;

                    m_Configuration[c_PassKey] = PassKey;
                    m_Configuration[c_Username] = Username;
                }

                // Both certificate names start empty for every IMX6 wireless interface, whichever
                // branch was taken above.
                PathNamePrivClientCert = string.Empty;
                PathNameCaCert = string.Empty;
                m_Configuration[c_PathNameCaCert] = PathNameCaCert;
                m_Configuration[c_PathNamePrivClientCert] = PathNamePrivClientCert;

                // IMX6 wireless interfaces start with 802.1X on. This sets only the property; the
                // constructor's Save later copies it into the configuration.
                Use8021X = true;
            }
        }

        /// <summary>
        /// Pushes stored values back through the setters and then calls ApplyAndSave. It returns
        /// true only if nothing threw, and any exception is logged and makes it return false,
        /// possibly after some setters have already run.
        /// </summary>
        protected bool Load()
        {
            bool res = false;
            try
            {
                // The description is used only for the debug log line, with the interface name as
                // fallback.
                var intfName = Convert.ToString(m_Configuration[c_InterfaceDescription]);
                if (string.IsNullOrWhiteSpace(intfName))
                    intfName = m_InterfaceName;

                m_Logger.Log(TraceModule.NETWORK, TraceLevel.DEBUG, "Load network interface: {0} and FBWF enabled: {1}", intfName, IonIO.IsFBWFEnabled);

                // The full restore from the configuration runs when the file-based write filter is
                // enabled or on non-Windows platforms, where the interface state does not survive
                // a reboot. Otherwise only the wireless or 802.1X credentials and the DHCP server
                // flag are reloaded.
                if (IonIO.IsFBWFEnabled || !EnvironmentInfo.IsWindowsPlatform())
                {
                    var val = Convert.ToBoolean(m_Configuration[c_DHCPv4Enabled]);
                    // DHCP is re-applied when the stored value is true, even if it is unchanged,
                    // so that the change flags are raised and ApplyAndSave pushes the addressing
                    // again. A stored false is applied only when it differs.
                    if (val || val != DHCPv4Enabled)
                        DHCPv4Enabled = val;
                    
                    val = Convert.ToBoolean(m_Configuration[c_DHCPv6Enabled]);
                    if (val || val != DHCPv6Enabled)
                        DHCPv6Enabled = val;

                    var str = Convert.ToString(m_Configuration[c_IPv4Address]);
                    // The empty-field check forces the setter to run on first load, when the
                    // getter may report a live value that matches the stored one, so the change
                    // flags are set and the value is reapplied.
                    if (str != IPv4Address || string.IsNullOrEmpty(m_IPv4Address))
                        IPv4Address = str;

                    str = Convert.ToString(m_Configuration[c_IPv6Address]);
                    if (str != IPv6Address || string.IsNullOrEmpty(m_IPv6Address))
                        IPv6Address = str;

                    str = Convert.ToString(m_Configuration[c_IPv4SubnetMask]);
                    if (str != IPv4SubnetMask || string.IsNullOrEmpty(m_IPv4SubnetMask))
                        IPv4SubnetMask = str;

                    str = Convert.ToString(m_Configuration[c_IPv6SubnetMask]);
                    if (str != IPv6SubnetMask || string.IsNullOrEmpty(m_IPv6SubnetMask))
                        IPv6SubnetMask = str;

                    str = Convert.ToString(m_Configuration[c_IPv4Gateway]);
                    if (str != IPv4Gateway || string.IsNullOrEmpty(m_IPv4Gateway))
                        IPv4Gateway = str;

                    str = Convert.ToString(m_Configuration[c_IPv6Gateway]);
                    if (str != IPv6Gateway || string.IsNullOrEmpty(m_IPv6Gateway))
                        IPv6Gateway = str;

                    str = Convert.ToString(m_Configuration[c_IPv4PrimaryDNS]);
                    if (str != IPv4PrimaryDNS || string.IsNullOrEmpty(m_IPv4PrimaryDNS))
                        IPv4PrimaryDNS = str;

                    str = Convert.ToString(m_Configuration[c_IPv6PrimaryDNS]);
                    if (str != IPv6PrimaryDNS || string.IsNullOrEmpty(m_IPv6PrimaryDNS))
                        IPv6PrimaryDNS = str;

                    str = Convert.ToString(m_Configuration[c_IPv4SecondaryDNS]);
                    if (str != IPv4SecondaryDNS || string.IsNullOrEmpty(m_IPv4SecondaryDNS))
                        IPv4SecondaryDNS = str;

                    str = Convert.ToString(m_Configuration[c_IPv6SecondaryDNS]);
                    if (str != IPv6SecondaryDNS || string.IsNullOrEmpty(m_IPv6SecondaryDNS))
                        IPv6SecondaryDNS = str;

                    str = Convert.ToString(m_Configuration[c_DefaultDomainName]);
                    if (str != DefaultDomainName || string.IsNullOrEmpty(m_DefaultDomainName))
                        DefaultDomainName = str;

                    str = Convert.ToString(m_Configuration[c_NicSpeed]);
                    // NicSpeed is reassigned only when the stored value differs from the getter,
                    // with no empty-field check.
                    if (str != NicSpeed)
                        NicSpeed = str;

                    // The DHCP server flag is likewise compared and set only when it differs.
                    val = Convert.ToBoolean(m_Configuration[c_DHCPServerEnabled]);
                    if (val != DHCPServerEnabled)
                        DHCPServerEnabled = val;

                    val = Convert.ToBoolean(m_Configuration[c_Enabled]);
                    // On IMX6, Enabled is always re-applied from the configuration, even when it
                    // is unchanged.
                    if (val != Enabled || m_BoardFamily == BoardInfoBoardFamily.IMX6)
                        Enabled = val;
                    
                    // VPN fields are read only when the key exists and the interface is a VPN.
                    // Enum.Parse throws on an unknown name, which sends control to the outer catch
                    // and makes Load return false.
                    if (m_Configuration[c_VpnProfileType] != null && IsVpn())
                    {
                        str = Convert.ToString(m_Configuration[c_VpnProfileType]);
                        if (!string.IsNullOrEmpty(str))
                        {
                            var value = (VpnTypes)Enum.Parse(typeof(VpnTypes), str);
                            if (value != VpnProfileType)
                                VpnProfileType = value;
                        }

                        str = Convert.ToString(m_Configuration[c_VpnServer]);
                        if (str != VpnServer || string.IsNullOrEmpty(m_VpnServer))
                            VpnServer = str;

                        str = Convert.ToString(m_Configuration[c_L2TPSecret]);
                        if (str != L2TPSecret || string.IsNullOrEmpty(m_L2TPSecret))
                            L2TPSecret = str;

                        str = Convert.ToString(m_Configuration[c_IpsecIdentifier]);
                        if (str != IpsecIdentifier || string.IsNullOrEmpty(m_IpsecIdentifier))
                            IpsecIdentifier = str;

                        str = Convert.ToString(m_Configuration[c_IpsecSecret]);
                        if (str != IpsecSecret || string.IsNullOrEmpty(m_IpsecSecret))
                            IpsecSecret = str;

                        str = Convert.ToString(m_Configuration[c_VpnUsername]);
                        if (str != VpnUsername || string.IsNullOrEmpty(m_VpnUsername))
                            VpnUsername = str;

                        str = Convert.ToString(m_Configuration[c_VpnPassword]);
                        if (str != VpnPassword || string.IsNullOrEmpty(m_VpnPassword))
                            VpnPassword = str;

                        // Setting the profile also re-derives the remote, so the displayed remote
                        // matches the loaded profile.
                        str = Convert.ToString(m_Configuration[c_OvpnVpnProfile]);
                        if (str != OvpnVpnProfile || string.IsNullOrEmpty(m_OvpnVpnProfile))
                        {
                            OvpnVpnProfile = str;
                            OvpnVpnRemote = str;
                        }

                        str = Convert.ToString(m_Configuration[c_OpenVpnUsername]);
                        if (str != OpenVpnUsername || string.IsNullOrEmpty(m_OpenVpnUsername))
                            OpenVpnUsername = str;

                        str = Convert.ToString(m_Configuration[c_OpenVpnPassword]);
                        if (str != OpenVpnPassword || string.IsNullOrEmpty(m_OpenVpnPassword))
                            OpenVpnPassword = str;
                    }

                    // Wireless interfaces reassign their client settings unconditionally, so every
                    // full load raises the SSID, Authentication, Username and certificate change
                    // bits.
                    if (IsWireless)
                    {
                        SSID = Convert.ToString(m_Configuration[c_SSID]);
                        // An empty or unrecognised stored name makes the Authentication setter
                        // throw InvalidRangeException. That ends Load through its catch, before
                        // ApplyAndSave, and Load returns false.
                        Authentication = Convert.ToString(m_Configuration[c_Authentication]);
                        Username = Convert.ToString(m_Configuration[c_Username]);
                        PathNameCaCert = Convert.ToString(m_Configuration[c_PathNameCaCert]);
                        PathNamePrivClientCert = Convert.ToString(m_Configuration[c_PathNamePrivClientCert]);
                        AccessPoint = Convert.ToBoolean(m_Configuration[c_AccessPointMode]);
                        AccessPointHidden = Convert.ToBoolean(m_Configuration[c_AccessPointHidden]);
                        // The channel setter throws when the stored channel differs from the
                        // current one and lies outside 1 to 11. For example, a stored 0 or 12 ends
                        // Load with false.
                        AccessPointChannel = Convert.ToInt32(m_Configuration[c_AccessPointChannel]);

                        // An empty stored band keeps the current band. A name that is not an
                        // AccessPointBandsCfg member throws from Enum.Parse.
                        str = Convert.ToString(m_Configuration[c_AccessPointBand]);
                        if (!string.IsNullOrEmpty(str))
                        {
                            var value = (AccessPointBandsCfg)Enum.Parse(typeof(AccessPointBandsCfg), str);
                            if (value != AccessPointBand)
                                AccessPointBand = value;
                        }

                        // The pass key is loaded after the other wireless fields. LoadPassKey
                        // needs the interface GUID and does not raise any change bit.
                        LoadPassKey();

                        m_Logger.Log(TraceModule.NETWORK, TraceLevel.INFORMATION, "Wireless network interface found, configure with following SSID: {0}", SSID);
                        
                        // The AP SSID and AP passphrase are reassigned only when they differ.
                        // Their setters also ignore equal values.
                        str = Convert.ToString(m_Configuration[c_AccessPointSSID]);
                        if (str != AccessPointSSID)
                            AccessPointSSID = str;

                        str = Convert.ToString(m_Configuration[c_AccessPointPassKey]);
                        if (str != AccessPointPassKey)
                            AccessPointPassKey = str;
                    }
                    else if (ProductManager.GetInstance().IsFeatureSupported("network.8021x") == true)
                    {
                        if (m_BoardFamily == BoardInfoBoardFamily.IMX6 && IsWireless)
                        {
                            Use8021X = true;
                        }
                        else
                        {
                            // For wired interfaces the 802.1X flag comes from the configuration.
                            Use8021X = Convert.ToBoolean(m_Configuration[c_Use8021X]);
                        }
                        
                        // The 802.1X method, user name and certificate names are restored for
                        // wired interfaces only when the product supports the network.8021x
                        // feature.
                        EapMethod = Convert.ToString(m_Configuration[c_EapMethod]);
                        Username = Convert.ToString(m_Configuration[c_Username]);
                        PathNameCaCert = Convert.ToString(m_Configuration[c_PathNameCaCert]);
                        PathNamePrivClientCert = Convert.ToString(m_Configuration[c_PathNamePrivClientCert]);
                        LoadPassKey();
                    }

                    //Check validity of AP mode data on IMX boards before applying to interface
                    if ((m_BoardFamily == BoardInfoBoardFamily.IMX6) && IsWireless && !ValidateAccessPointCredentials())
                    {
                        //Revert to safe defaults on failure to load
                        if (AccessPoint && m_Board == BoardInfoBoardType.IMX6_5G_14)
                            AccessPoint = false;
                        // Credentials that fail validation are replaced by the model defaults. The
                        // reset helper writes them to the configuration and calls ApplyAndSave on
                        // its own.
                        ResetAccessPointCredentials();
                    }

                    // A single ApplyAndSave pushes every change bit raised during this load.
                    ApplyAndSave();
                }
                else
                { 
                    // SSID is a direct cast, so a non-string stored value throws here and Load
                    // returns false.
                    if (m_IsWireless)
                    {
                        SSID = (String)m_Configuration[c_SSID];

                        LoadPassKey();
                        m_Logger.Log(TraceModule.NETWORK, TraceLevel.INFORMATION, "Wireless network interface found, configure with following SSID: {0}", SSID);
                    }
                    else
                    {
                        // In this partial path, wired interfaces restore their 802.1X settings
                        // whether or not the network.8021x feature is supported.
                        Use8021X = Convert.ToBoolean(m_Configuration[c_Use8021X]);
                        EapMethod = Convert.ToString(m_Configuration[c_EapMethod]);
                        Username = Convert.ToString(m_Configuration[c_Username]);
                        LoadPassKey();
                    }
                    // The DHCP server flag is assigned unconditionally, so its change bit is
                    // always raised here and ApplyAndSave goes on to apply.
                    DHCPServerEnabled = Convert.ToBoolean(m_Configuration[c_DHCPServerEnabled]);

                    // Here ApplyAndSave carries only the credential, 802.1X and DHCP server bits.
                    // The addressing is not reapplied on this path.
                    ApplyAndSave();
                }
                
                // Reached only when every assignment and ApplyAndSave returned without throwing.
                res = true;
            }
            catch (Exception e)
            {
                 // The exception is logged through the shared logger instance and is not rethrown,
                 // so callers see only the false result.
                 IonLogger.GetInstance().Log(TraceModule.NETWORK, e); 
            }

            return res;
        }

        private string GetPassKeyEncryptionKey()
        {
            // The pass-key encryption key is 16 characters of the interface GUID, starting after
            // its first character (the opening brace when the GUID is in braced form). This throws
            // if m_InterfaceGuid is shorter than 17 characters, so LoadInterfaceInfo must have set
            // it before any pass key is loaded or assigned.
            return m_InterfaceGuid.Substring(1, 16);
        }

        /// <summary>
        /// Fills m_PassKey and m_EncryptedPassKey from the stored ciphertext without touching
        /// m_ParamsChanged, so loading a pass key never marks the interface as changed.
        /// </summary>
        private void LoadPassKey()
        {
            // A missing entry converts to an empty string, which clears both forms of the key.
            var encryptedValue = Convert.ToString(m_Configuration[c_PassKey]);
            if (String.IsNullOrEmpty(encryptedValue))
            {
                m_PassKey = String.Empty;
                m_EncryptedPassKey = String.Empty;
                return;
            }

            // The key is cut from m_InterfaceGuid, so this throws if the GUID has fewer than 17
            // characters.
            var key = GetPassKeyEncryptionKey();

            // m_PassKey gets the decrypted clear text, while m_EncryptedPassKey below stays in
            // step with what is stored in the configuration.
            m_PassKey = StringEncryptionUtility.Decrypt(encryptedValue, key);

            // Older ciphertext formats are rewritten and persisted immediately, so a later Save
            // sees an unchanged value and does not flag a change.
            if (StringEncryptionUtility.RequiresMigration(encryptedValue))
            {
                m_EncryptedPassKey = StringEncryptionUtility.MigrateToLatest(encryptedValue, key);
                m_Configuration[c_PassKey] = m_EncryptedPassKey;
                // This Persist runs even where Save skips writing, such as on the emulator or
                // Sign52.
                m_Configuration.Persist();
            }
            else
            {
                m_EncryptedPassKey = encryptedValue;
            }
        }

        /// <summary>
        /// Public entry point for applying pending changes. Load, Reset, the two reset helpers and
        /// outside callers use it, and several of these calls can happen in one operation. The
        /// order is: refresh the host name on IMX6 hardware, stop if nothing changed, save only if
        /// networking is not applied, signal an IPv4 change, apply through the derived class, then
        /// save.
        /// </summary>
        public void ApplyAndSave()
        {
            m_Logger.Log(TraceModule.NETWORK, TraceLevel.INFORMATION, 
                string.Format("Apply and save network config ({0}): ConfigChanged: {1}", InterfaceName, ConfigChanged));  

            // On IMX6 hardware the host name is assigned to itself before the change check, so its
            // setter runs on every call, even when nothing else has changed.
            if (BoardInfoWrapper.GetBoardFamily(BoardInfoWrapper.MACHINE_REFERENCE) == BoardInfoBoardFamily.IMX6 &&
                !ConfigurationSettings.GetInstance().IsEmulator)
                m_NetInfo.HostName = m_NetInfo.HostName;

            // Nothing is applied or saved unless a setter has raised a change flag since the last
            // reset of m_ParamsChanged.
            if (!ConfigChanged)
                return;

            // <networking apply="false" /> in the agent's settings: the settings are kept and the
            // interfaces of the machine are left as they are.
            if (!ConfigurationSettings.GetInstance().ApplyNetworking)
            {
                m_ParamsChanged = ParamsChanged.None;
                Save();
                return;
            }

            // The pre-change event fires only for IPv4 addressing changes, before
            // ApplyAndSaveInternal alters the address, so listeners still see the old address.
            if ((m_ParamsChanged & (ParamsChanged.DHCPv4Enabled |
                                    ParamsChanged.IPv4Address |
                                    ParamsChanged.IPv4SubnetMask |
                                    ParamsChanged.IPv4Gateway)) != 0)
            {
                // The event argument names the runtime type of the interface, so listeners see the
                // derived class name.
                var evArgs = new EventManagerArgs(GetType().ToString());
                EventManager.GetInstance().Fire(this, "System/PreIpChange", evArgs);
            }

            // The derived class receives the current m_ParamsChanged bits to decide what to apply.
            // Save runs even if the derived class changed nothing.
            ApplyAndSaveInternal();
            // Save runs after the interface has been applied, so the stored values reflect what
            // was pushed.
            Save();
        }

        /// <summary>
        /// Returns the text produced by the derived class unchanged.
        /// </summary>
        public string GetIPv4Statistics()
        {
            return GetIPv4StatisticsInternal();
        }
        
        /// <summary>
        /// Copies every property that differs from its stored value into m_Configuration and
        /// persists once at the end. An exception partway is logged. Values already written before
        /// it stay changed in memory but are not persisted by this call.
        /// </summary>
        protected void Save()
        {
            // The emulator and Sign52 never write the configuration. Sign52 uses an in-memory
            // template in the constructor.
            if (ConfigurationSettings.GetInstance().IsEmulator ||
                BoardInfoWrapper.GetBoardType(BoardInfoWrapper.MACHINE_REFERENCE) == BoardInfoBoardType.Sign52)
                return;

            // Set by any differing field below, so a Save with no differences causes no write.
            var persist = false;

            try
            {
                // The GUID, description and MAC are written only when they are non-empty, so a
                // failed interface lookup never erases the stored identity.
                if (Convert.ToString(m_Configuration[c_InterfaceGUID]) != m_InterfaceGuid && !string.IsNullOrEmpty(m_InterfaceGuid))
                {
                    m_Configuration[c_InterfaceGUID] = m_InterfaceGuid;
                    persist = true;
                }
                if (Convert.ToString(m_Configuration[c_InterfaceDescription]) != m_InterfaceDescription && !string.IsNullOrEmpty(m_InterfaceDescription))
                {
                    m_Configuration[c_InterfaceDescription] = m_InterfaceDescription;
                    persist = true;
                }
                if (Convert.ToString(m_Configuration[c_PhysicalAddress]) != m_MacAddress && !string.IsNullOrEmpty(m_MacAddress))
                {
                    m_Configuration[c_PhysicalAddress] = m_MacAddress;
                    persist = true;
                }
                // The DHCP flags and the address, mask, gateway, DNS and domain entries compare
                // against the getters. Those call the derived Get methods, so the stored value is
                // what the derived class reports, which may differ from the value last assigned.
                if (Convert.ToBoolean(m_Configuration[c_DHCPv4Enabled]) != DHCPv4Enabled)
                {
                    m_Configuration[c_DHCPv4Enabled] = DHCPv4Enabled;
                    persist = true;
                }
                if (Convert.ToBoolean(m_Configuration[c_DHCPv6Enabled]) != DHCPv6Enabled)
                {
                    m_Configuration[c_DHCPv6Enabled] = DHCPv6Enabled;
                    persist = true;
                }
                if (Convert.ToString(m_Configuration[c_IPv4Address]) != IPv4Address)
                {
                    m_Configuration[c_IPv4Address] = IPv4Address;
                    persist = true;
                }
                if (Convert.ToString(m_Configuration[c_IPv6Address]) != IPv6Address)
                {
                    m_Configuration[c_IPv6Address] = IPv6Address;
                    persist = true;
                }
                if (Convert.ToString(m_Configuration[c_IPv4SubnetMask]) != IPv4SubnetMask)
                {
                    m_Configuration[c_IPv4SubnetMask] = IPv4SubnetMask;
                    persist = true;
                }
                if (Convert.ToString(m_Configuration[c_IPv6SubnetMask]) != IPv6SubnetMask)
                {
                    m_Configuration[c_IPv6SubnetMask] = IPv6SubnetMask;
                    persist = true;
                }
                if (Convert.ToString(m_Configuration[c_IPv4Gateway]) != IPv4Gateway)
                {
                    m_Configuration[c_IPv4Gateway] = IPv4Gateway;
                    persist = true;
                }
                if (Convert.ToString(m_Configuration[c_IPv6Gateway]) != IPv6Gateway)
                {
                    m_Configuration[c_IPv6Gateway] = IPv6Gateway;
                    persist = true;
                }
                if (Convert.ToString(m_Configuration[c_IPv4PrimaryDNS]) != IPv4PrimaryDNS)
                {
                    m_Configuration[c_IPv4PrimaryDNS] = IPv4PrimaryDNS;
                    persist = true;
                }
                if (Convert.ToString(m_Configuration[c_IPv6PrimaryDNS]) != IPv6PrimaryDNS)
                {
                    m_Configuration[c_IPv6PrimaryDNS] = IPv6PrimaryDNS;
                    persist = true;
                }
                if (Convert.ToString(m_Configuration[c_IPv4SecondaryDNS]) != IPv4SecondaryDNS)
                {
                    m_Configuration[c_IPv4SecondaryDNS] = IPv4SecondaryDNS;
                    persist = true;
                }
                if (Convert.ToString(m_Configuration[c_IPv6SecondaryDNS]) != IPv6SecondaryDNS)
                {
                    m_Configuration[c_IPv6SecondaryDNS] = IPv6SecondaryDNS;
                    persist = true;
                }
                if (Convert.ToString(m_Configuration[c_DefaultDomainName]) != DefaultDomainName)
                {
                    m_Configuration[c_DefaultDomainName] = DefaultDomainName;
                    persist = true;
                }
                // SSID compares the field directly. The setter already decoded it from XML, so the
                // decoded text is what gets stored.
                if (Convert.ToString(m_Configuration[c_SSID]) != m_SSID)
                {
                    m_Configuration[c_SSID] = m_SSID;
                    persist = true;
                }
                // Authentication stores the display name from m_AuthMode. A mode with no entry is
                // stored as an empty string.
                if (Convert.ToString(m_Configuration[c_Authentication]) != Authentication)
                {
                    m_Configuration[c_Authentication] = Authentication;
                    persist = true;
                }
                if (Convert.ToString(m_Configuration[c_Username]) != Username)
                {
                    m_Configuration[c_Username] = Username;
                    persist = true;
                }
                if (Convert.ToString(m_Configuration[c_PathNameCaCert]) != PathNameCaCert)
                {
                    m_Configuration[c_PathNameCaCert] = PathNameCaCert;
                    persist = true;
                }
                if (Convert.ToString(m_Configuration[c_PathNamePrivClientCert]) != PathNamePrivClientCert)
                {
                    m_Configuration[c_PathNamePrivClientCert] = PathNamePrivClientCert;
                    persist = true;
                }
                if (Convert.ToBoolean(m_Configuration[c_AccessPointMode]) != AccessPoint)
                {
                    m_Configuration[c_AccessPointMode] = AccessPoint;
                    persist = true;
                }
                // The channel is stored as an integer and compared through Convert.ToInt32.
                if (Convert.ToInt32(m_Configuration[c_AccessPointChannel]) != AccessPointChannel)
                {
                    m_Configuration[c_AccessPointChannel] = AccessPointChannel;
                    persist = true;
                }
                if (Convert.ToString(m_Configuration[c_AccessPointSSID]) != AccessPointSSID)
                {
                    m_Configuration[c_AccessPointSSID] = AccessPointSSID;
                    persist = true;
                }
                if (Convert.ToString(m_Configuration[c_AccessPointPassKey]) != AccessPointPassKey)
                {
                    m_Configuration[c_AccessPointPassKey] = AccessPointPassKey;
                    persist = true;
                }
                if (Convert.ToBoolean(m_Configuration[c_AccessPointHidden]) != AccessPointHidden)
                {
                    m_Configuration[c_AccessPointHidden] = AccessPointHidden;
                    persist = true;
                }
                var val = Convert.ToString(m_Configuration[c_AccessPointBand]);
                // An empty or missing stored band is always rewritten. An unparsable name throws,
                // which skips all remaining fields and the Persist call.
                if (string.IsNullOrEmpty(val) || (AccessPointBandsCfg)Enum.Parse(typeof(AccessPointBandsCfg), val) != AccessPointBand)
                {
                    m_Configuration[c_AccessPointBand] = AccessPointBand;
                    persist = true;
                }
                // PassKey returns the encrypted text, so only ciphertext reaches the
                // configuration.
                if (Convert.ToString(m_Configuration[c_PassKey]) != PassKey)
                {
                    m_Configuration[c_PassKey] = PassKey;
                    persist = true;
                }
                if (Convert.ToBoolean(m_Configuration[c_DHCPServerEnabled]) != DHCPServerEnabled)
                {
                    m_Configuration[c_DHCPServerEnabled] = DHCPServerEnabled;
                    persist = true;
                }
                if (Convert.ToBoolean(m_Configuration[c_Use8021X]) != Use8021X)
                {
                    m_Configuration[c_Use8021X] = Use8021X;
                    persist = true;
                }
                if (Convert.ToString(m_Configuration[c_EapMethod]) != EapMethod)
                {
                    m_Configuration[c_EapMethod] = EapMethod;
                    persist = true;
                }
                // Speed compares the requested field m_NicSpeed, not the NicSpeed getter.
                if (Convert.ToString(m_Configuration[c_NicSpeed]) != m_NicSpeed)
                {
                    m_Configuration[c_NicSpeed] = m_NicSpeed;
                    persist = true;
                }
                // Enabled compares the getter, which returns m_IsEnabled.
                if (Convert.ToBoolean(m_Configuration[c_Enabled]) != Enabled)
                {
                    m_Configuration[c_Enabled] = Enabled;
                    persist = true;
                }

                // VPN fields are saved only when the configuration template defines the
                // profile-type key.
                if (m_Configuration[c_VpnProfileType] != null)
                {
                    var storedProfileType = Convert.ToString(m_Configuration[c_VpnProfileType]);
                    // An empty stored profile type is always overwritten. Otherwise the stored
                    // name is parsed and compared, and an unknown name throws, which skips the
                    // remaining VPN fields and the Persist call.
                    if (string.IsNullOrEmpty(storedProfileType) || (VpnTypes)Enum.Parse(typeof(VpnTypes),storedProfileType) != VpnProfileType)
                    {
                        m_Configuration[c_VpnProfileType] = VpnProfileType;
                        persist = true;
                    }
                    
                    if (Convert.ToString(m_Configuration[c_VpnServer]) != VpnServer)
                    {
                        m_Configuration[c_VpnServer] = VpnServer;
                        persist = true;
                    }
                    if (Convert.ToString(m_Configuration[c_L2TPSecret]) != L2TPSecret)
                    {
                        m_Configuration[c_L2TPSecret] = L2TPSecret;
                        persist = true;
                    }
                    if (Convert.ToString(m_Configuration[c_IpsecIdentifier]) != m_IpsecIdentifier)
                    {
                        m_Configuration[c_IpsecIdentifier] = m_IpsecIdentifier;
                        persist = true;
                    }
                    if (Convert.ToString(m_Configuration[c_IpsecSecret]) != IpsecSecret)
                    {
                        m_Configuration[c_IpsecSecret] = IpsecSecret;
                        persist = true;
                    }
                    if (Convert.ToString(m_Configuration[c_VpnUsername]) != VpnUsername)
                    {
                        m_Configuration[c_VpnUsername] = VpnUsername;
                        persist = true;
                    }
                    if (Convert.ToString(m_Configuration[c_VpnPassword]) != VpnPassword)
                    {
                        m_Configuration[c_VpnPassword] = VpnPassword;
                        persist = true;
                    }
                    if (Convert.ToString(m_Configuration[c_OvpnVpnProfile]) != OvpnVpnProfile)
                    {
                        m_Configuration[c_OvpnVpnProfile] = OvpnVpnProfile;
                        // The remote is re-derived so that a later read returns the host from the
                        // newly saved profile.
                        OvpnVpnRemote = OvpnVpnProfile; // For GET to include updated remote
                        persist = true;
                    }
                    if (Convert.ToString(m_Configuration[c_OpenVpnUsername]) != OpenVpnUsername)
                    {
                        m_Configuration[c_OpenVpnUsername] = OpenVpnUsername;
                        persist = true;
                    }
                    if (Convert.ToString(m_Configuration[c_OpenVpnPassword]) != OpenVpnPassword)
                    {
                        m_Configuration[c_OpenVpnPassword] = OpenVpnPassword;
                        persist = true;
                    }
                }
        
                // Persist is called only if at least one field differed, which avoids needless
                // writes to flash.
                if (persist)
                    m_Configuration.Persist();
            }
            catch (Exception e)
            {
                // The error is logged and swallowed, so callers of Save cannot tell that it
                // failed.
                m_Logger.Log(TraceModule.NETWORK, TraceLevel.ERROR, 
                    string.Format("IonNetInterface::Save: {0}", e));
            }
        }

        /// <summary>
        /// Diagnostic dump to the console for four IPv4 values. Each line prints the backing field,
        /// the getter result and the stored configuration value, which shows where requested, live
        /// and saved values differ.
        /// </summary>
        protected void DumpConfiguration(string header)
        {
            Console.WriteLine(string.Format("{0}: m_DHCPv4Enabled: {1}, DHCPv4Enabled: {2}, m_Configuration[c_DHCPv4Enabled]: {3}", 
                header, m_DHCPv4Enabled, DHCPv4Enabled, m_Configuration[c_DHCPv4Enabled]));
            Console.WriteLine(string.Format("{0}: m_IPv4SubnetMask: {1}, IPv4SubnetMask: {2}, m_Configuration[c_IPv4SubnetMask]): {3}", 
                header, m_IPv4SubnetMask, IPv4SubnetMask, m_Configuration[c_IPv4SubnetMask]));
            Console.WriteLine(string.Format("{0}: m_IPv4Address: {1}, IPv4Address: {2}, m_Configuration[c_IPv4SubnetMask]): {3}", 
                header, m_IPv4Address, IPv4Address, m_Configuration[c_IPv4Address]));
            Console.WriteLine(string.Format("{0}: m_IPv4Gateway: {1}, IPv4Gateway: {2}, m_Configuration[c_IPv4Gateway]: {3}",
                header, m_IPv4Gateway, IPv4Gateway, m_Configuration[c_IPv4Gateway]));
        }

        #region Properties
        /// <summary>
        /// Returns the name passed to the constructor.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.name", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public string InterfaceName
        {
            get
            {
                return m_InterfaceName;
            }
        }


        [PropertyAttribute(ComponentAttributeName = "#.type", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public NetworkInterfaceType InterfaceType
        {
            get
            {
                return m_InterfaceType;
            }
        }

        /// <summary>
        /// Not registered as a property; it is only reachable in code.
        /// </summary>
        public string DeviceName
        {
            get
            {
                return m_DeviceName;
            }
        }

        /// <summary>
        /// Virtual, so derived classes can supply the MAC differently. Registration hides it for
        /// VPN interfaces.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.macaddress", ReadOnly = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public virtual string MacAddress
        {
            get
            {
                IConfigurationSettings cfgSettings = ConfigurationSettings.GetInstance();

                // On the emulator the override setting for wireless or wired is returned, and
                // m_MacAddress is left unchanged.
                if (cfgSettings.IsEmulator)
                {
                    if (IsWireless)
                        return cfgSettings.OverrideWlsMacAddress;
                    return cfgSettings.OverrideMacAddress;
                }
                else
                {
                    // On Sign42 the MAC is replaced on every read by the configured override. The
                    // board is looked up here through MACHINE_OUT, not MACHINE_REFERENCE.
                    if (BoardInfoWrapper.GetBoardType(BoardInfoWrapper.MACHINE_OUT) == BoardInfoBoardType.Sign42)
                    {
                        // On Sign42 the field itself is overwritten, so Save's PhysicalAddress and
                        // the AP SSID suffix use the override, but only once something has read
                        // this property.
                        m_MacAddress = cfgSettings.OverrideMacAddress;
                    }
                }

                return m_MacAddress;
            }
        }

        /// <summary>
        /// Not public. On the emulator it returns the same overrides as MacAddress.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.internalmacaddress", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsPublic = false, IsExportable = false)]
        public string InternalMacAddress
        {
            get
            {
                if (ConfigurationSettings.GetInstance().IsEmulator)
                {
                    if (IsWireless)
                        return ConfigurationSettings.GetInstance().OverrideWlsMacAddress;
                    return ConfigurationSettings.GetInstance().OverrideMacAddress;
                }

                if (BoardInfoWrapper.GetBoardType(BoardInfoWrapper.MACHINE_OUT) == BoardInfoBoardType.Sign42)
                {
                    // On Sign42 the internal MAC is taken from another service's
                    // device:0.macaddress property. If that property is missing, the last known
                    // value is kept.
                    var deviceName = ServiceManager.GetInstance().GetPropertyDescription("device:0.macaddress");

                    // A missing property description leaves the previous value. The value is
                    // converted with Convert.ToString, so a null value becomes an empty string.
                    if (deviceName != null)
                    {
                        m_InternalMacAddress = Convert.ToString(deviceName.Value);
                    }
                }

                return m_InternalMacAddress;
            }
        }


        /// <summary>
        /// Not public, and returns the same name as InterfaceName.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.internalname", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsPublic = false, IsExportable = false)]
        public string InternalName
        {
            get
            {
                return m_InterfaceName;
            }
        }

        public bool Public
        {
            get
            {
                return m_IsPublic;
            }
        }

        public bool IccEnabled
        {
            get
            {
                return m_IccEnabled;
            }
        }

        /// <summary>
        /// Exposes m_DisconnectCount; nothing in this class changes it.
        /// </summary>
        public int DisconnectCount
        {
            get
            {
                return m_DisconnectCount;
            }
        }

        public int LastConnStatusChange
        {
            get
            {
                return m_LastConnStatusChange;
            }
        }

        /// <summary>
        /// The getter goes through the abstract GetDHCPv4Enabled, so whether it returns a newly
        /// assigned value before the next apply is up to the derived class. The setter does not
        /// compare, so assigning the current value still raises the IPv4 group.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.dhcpv4enabled", DynamicReadOnly = "IsVpn", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public bool DHCPv4Enabled
        {
            get
            {
                // Save and Load compare against this getter, not against m_DHCPv4Enabled.
                return GetDHCPv4Enabled();
            }
            set
            {
                m_DHCPv4Enabled = value;
                // Any IPv4 addressing change flags the whole group of DHCP, address, mask and
                // gateway, so they are always applied together.
                m_ParamsChanged |= ParamsChanged.DHCPv4Enabled |
                                   ParamsChanged.IPv4Address |
                                   ParamsChanged.IPv4SubnetMask |
                                   ParamsChanged.IPv4Gateway;
            }
        }

        /// <summary>
        /// Mirrors DHCPv4Enabled for IPv6 and raises the IPv6 group. No pre-change event is fired
        /// for IPv6 changes.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.dhcpv6enabled", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public bool DHCPv6Enabled
        {
            get
            {
                return GetDHCPv6Enabled();
            }
            set
            {
                m_DHCPv6Enabled = value;
                m_ParamsChanged |= ParamsChanged.DHCPv6Enabled |
                                   ParamsChanged.IPv6Address |
                                   ParamsChanged.IPv6SubnetMask |
                                   ParamsChanged.IPv6Gateway;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.ipaddressv4", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, MaxSize = 15)]
        public virtual string IPv4Address
        {
            get
            {
                return GetIPv4Address();
            }
            set
            {
                m_IPv4Address = value;
                m_ParamsChanged |= ParamsChanged.DHCPv4Enabled |
                                   ParamsChanged.IPv4Address |
                                   ParamsChanged.IPv4SubnetMask |
                                   ParamsChanged.IPv4Gateway;
            }
        }

        /// <summary>
        /// MaxSize 39 fits the longest full IPv6 text: 8 groups of 4 hex digits plus 7 colons, 32 +
        /// 7 = 39.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.ipaddressv6", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, MaxSize = 39)]
        public string IPv6Address
        {
            get
            {
                return GetIPv6Address();
            }
            set
            {
                m_IPv6Address = value;
                m_ParamsChanged |= ParamsChanged.DHCPv6Enabled |
                                   ParamsChanged.IPv6Address |
                                   ParamsChanged.IPv6SubnetMask |
                                   ParamsChanged.IPv6Gateway;
            }
        }

        /// <summary>
        /// The setter accepts any text and does not check the mask format.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.subnetmaskv4", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, MinSize = 9, MaxSize = 15)]
        public string IPv4SubnetMask
        {
            get
            {
                return GetIPv4SubnetMask();
            }
            set
            {
                m_IPv4SubnetMask = value;
                m_ParamsChanged |= ParamsChanged.DHCPv4Enabled |
                                   ParamsChanged.IPv4Address |
                                   ParamsChanged.IPv4SubnetMask |
                                   ParamsChanged.IPv4Gateway;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.subnetmaskv6", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, MinSize = 3, MaxSize = 39)]
        public string IPv6SubnetMask
        {
            get
            {
                return GetIPv6SubnetMask();
            }
            set
            {
                m_IPv6SubnetMask = value;
                m_ParamsChanged |= ParamsChanged.DHCPv6Enabled |
                                   ParamsChanged.IPv6Address |
                                   ParamsChanged.IPv6SubnetMask |
                                   ParamsChanged.IPv6Gateway;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.gatewayv4", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, MaxSize = 15)]
        public string IPv4Gateway
        {
            get
            {
                return GetIPv4Gateway();
            }
            set
            {
                m_IPv4Gateway = string.IsNullOrEmpty(value) ? c_IccGateway : value;
                m_ParamsChanged |= ParamsChanged.DHCPv4Enabled |
                                   ParamsChanged.IPv4Address |
                                   ParamsChanged.IPv4SubnetMask |
                                   ParamsChanged.IPv4Gateway;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.gatewayv6", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, MaxSize = 39)]
        public string IPv6Gateway
        {
            get
            {
                return GetIPv6Gateway();
            }
            set
            {
                m_IPv6Gateway = value;
                m_ParamsChanged |= ParamsChanged.DHCPv6Enabled |
                                   ParamsChanged.IPv6Address |
                                   ParamsChanged.IPv6SubnetMask |
                                   ParamsChanged.IPv6Gateway;
            }
        }

        /// <summary>
        /// Raises only the AutomaticDns bit. The getter comes from the derived class.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.automaticdns", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public bool AutomaticDns
        {
            get
            {
                return GetAutomaticDns();
            }
            set
            {
                m_AutomaticDns = value;
                m_ParamsChanged |= ParamsChanged.AutomaticDns;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.primarydnsv4", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, MaxSize = 15)]
        public string IPv4PrimaryDNS
        {
            get
            {
                return GetIPv4PrimaryDNS();
            }
            set
            {
                m_IPv4PrimaryDNS = string.IsNullOrEmpty(value) ? c_IccGateway : value;
                m_ParamsChanged |= ParamsChanged.IPv4PrimaryDNS;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.primarydnsv6", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, MaxSize = 39)]
        public string IPv6PrimaryDNS
        {
            get
            {
                return GetIPv6PrimaryDNS();
            }
            set
            {
                // The IPv6 DNS setters store the value as given, including empty.
                m_IPv6PrimaryDNS = value;
                m_ParamsChanged |= ParamsChanged.IPv6PrimaryDNS;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.secondarydnsv4", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, MaxSize = 15)]
        public string IPv4SecondaryDNS
        {
            get
            {
                return GetIPv4SecondaryDNS();
            }
            set
            {
                m_IPv4SecondaryDNS = string.IsNullOrEmpty(value) ? c_IccGateway : value;
                m_ParamsChanged |= ParamsChanged.IPv4SecondaryDNS;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.secondarydnsv6", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, MaxSize = 39)]
        public string IPv6SecondaryDNS
        {
            get
            {
                return GetIPv6SecondaryDNS();
            }
            set
            {
                m_IPv6SecondaryDNS = value;
                m_ParamsChanged |= ParamsChanged.IPv6SecondaryDNS;
            }
        }

        /// <summary>
        /// The four automatic DNS properties are read-only and report what the derived class
        /// obtained automatically.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.autoprimarydnsv4", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public string IPv4AutomaticPrimaryDNS
        {
            get
            {
                return GetIPv4AutomaticPrimaryDNS();
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.autoprimarydnsv6", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public string IPv6AutomaticPrimaryDNS
        {
            get
            {
                return GetIPv6AutomaticPrimaryDNS();
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.autosecondarydnsv4", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public string IPv4AutomaticSecondaryDNS
        {
            get
            {
                return GetIPv4AutomaticSecondaryDNS();
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.autosecondarydnsv6", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public string IPv6AutomaticSecondaryDNS
        {
            get
            {
                return GetIPv6AutomaticSecondaryDNS();
            }
        }

        /// <summary>
        /// Raises only the AutomaticDefaultDomain bit; the getter comes from the derived class.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.automaticdefaultdomain", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public bool AutomaticDefaultDomain
        {
            get
            {
                return GetAutomaticDefaultDomain();
            }
            set
            {
                m_AutomaticDefaultDomain = value;
                m_ParamsChanged |= ParamsChanged.AutomaticDefaultDomain;
            }
        }

        /// <summary>
        /// MaxSize 255 is the limit on the text. The setter raises only the DefaultDomainName bit.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.defaultdomainname", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, MaxSize = 255)]
        public string DefaultDomainName
        {
            get
            {
                return GetDefaultDomainName();
            }
            set
            {
                m_DefaultDomainName = value;
                m_ParamsChanged |= ParamsChanged.DefaultDomainName;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.automaticdefaultdomainname", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public string AutomaticDefaultDomainName
        {
            get
            {
                return GetAutomaticDefaultDomainName();
            }
        }

        /// <summary>
        /// The possible values are computed on each read from NicSpeedPossibleValues, and the
        /// property is active only where NicSpeedAvailable holds.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.nicspeed", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, IsAttributeActiveProperty = "NicSpeedAvailable", PossibleValues = "NicSpeedPossibleValues", IsPossibleValuesDynamic = true, MaxSize = 32)]
        public string NicSpeed
        {
            get
            {
                return GetNicSpeed();
            }
            set
            {
                m_NicSpeed = value;
                m_ParamsChanged |= ParamsChanged.NicSpeed;
            }
        }

        /// <summary>
        /// Ethernet interfaces offer "10,10/100", and every other type gets an empty list.
        /// </summary>
        public string NicSpeedPossibleValues
        {
            get
            {
                var speeds = string.Empty;
                if (InterfaceType == NetworkInterfaceType.Ethernet)
                {
                    speeds = "10,10/100";
                }
                return speeds;
            }
        }

        /// <summary>
        /// Reads the board family on each call instead of using the cached m_BoardFamily.
        /// </summary>
        public bool NicSpeedAvailable()
        {
            var active = false;
            if (BoardInfoWrapper.GetBoardFamily(BoardInfoWrapper.MACHINE_REFERENCE) == BoardInfoBoardFamily.AM335x)
                active = true;
            return active;
        }

        /// <summary>
        /// Reports the speed currently in effect, from the derived class, as an unsigned number.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.currentnicspeed", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public uint CurrentNicSpeed
        {
            get
            {
                return GetCurrentNicSpeed();
            }
        }

        /// <summary>
        /// True only for interfaces constructed as Wireless80211.
        /// </summary>
        public bool ExportWireless()
        {
            return m_IsWireless;
        }
        /// <summary>
        /// Returns true in every case, so the credential properties are active on every interface
        /// type.
        /// </summary>
        public bool ExportCredentials()
        {
            return true;
        }
        /// <summary>
        /// MaxSize 32 matches ms_AccessPointSSIDRange.Max. The setter itself does not check the
        /// length.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.ssid", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, IsAttributeActiveProperty = "ExportWireless", MaxSize = 32)]
        public string SSID
        {
            get
            {
                return m_SSID;
            }
            set
            {
                // The value is XML-decoded before it is stored. The setter raises its bit even
                // when the value is unchanged.
                m_SSID = StringUtility.FromXml(value);
                m_ParamsChanged |= ParamsChanged.SSID;
            }
        }

        /// <summary>
        /// A comma-separated list supplied by the derived class.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.availablessids", ReadOnly = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, IsAttributeActiveProperty = "ExportWireless")]
        public string AvailableSSIDs
        {
            get
            {
                return GetAvailableSSIDs();
            }
        }

        /// <summary>
        /// Reads m_InterfaceType, so it agrees with ExportWireless only as long as the type stays
        /// Wireless80211.
        /// </summary>
        public bool SSIDsExtAvailable()
        {
            var active = false;
            if (m_InterfaceType == NetworkInterfaceType.Wireless80211)
                active = true;
            return active;
        }

        /// <summary>
        /// Not public. It formats the derived class's scan list with GetAvailableSSIDsExtString.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.availablessidsext", IsPublic = false, ReadOnly = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public string AvailableSSIDsExt
        {
            get
            {
                return GetAvailableSSIDsExtString(GetAvailableSSIDsExtInternal());
            }
        }

        /// <summary>
        /// Virtual, and by default the value from the abstract GetSignalQuality.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.signalquality", ReadOnly = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public virtual SignalQuality SignalQuality
        {
            get
            {
                return GetSignalQuality();
            }
        }

        /// <summary>
        /// The quality's enum name, such as "Good". It is not a number.
        /// </summary>
        public string SignalStrength
        {
            get
            {
                return GetSignalQuality().ToString();
            }
        }

        /// <summary>
        /// The base value is 0 for every interface. Derived classes override it where a real
        /// reading exists.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.signalrssi", ReadOnly = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, IsAttributeActiveProperty = "RssiAvailable", IsPublic = false)]
        public virtual int SignalRssi
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// True only for wireless interfaces on IMX6 hardware outside the emulator.
        /// </summary>
        public bool RssiAvailable()
        {
            var active = false;
            if (BoardInfoWrapper.GetBoardFamily(BoardInfoWrapper.MACHINE_REFERENCE) == BoardInfoBoardFamily.IMX6 && !ConfigurationSettings.GetInstance().IsEmulator &&
                m_InterfaceType == NetworkInterfaceType.Wireless80211)
                active = true;
            return active;
        }

        /// <summary>
        /// Converts the derived class's band flags to text with GetBandString.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.bands", ReadOnly = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public string Bands
        {
            get
            {
                return GetBandString(GetBands());
            }
        }

        /// <summary>
        /// The enum name of the security protocol reported by the derived class.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.security", ReadOnly = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public string Security
        {
            get
            {
                return GetSecurity().ToString();
            }
        }

        /// <summary>
        /// MaxSize 64 leaves room for a 64-hex raw key as well as a passphrase of up to 63
        /// characters.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.passkey", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, IsAttributeActiveProperty = "ExportCredentials", MaxSize = 64, IsPassword = true)]
        public string PassKey
        {
            get
            {
                // This returns the encrypted form. Save compares it against the stored value, so
                // the configuration only ever holds ciphertext.
                return m_EncryptedPassKey;
            }
            set
            {
                // Assigning the same plain value leaves the encrypted text and the change flags
                // untouched. This matters because encryption may produce a different ciphertext on
                // each call.
                if (!String.Equals(value, m_PassKey))
                {
                    m_PassKey = value;
                    // Only the encrypted form is kept for the getter, so PassKey never returns
                    // plain text; m_PassKey holds the clear value. An empty value is stored as
                    // empty and never encrypted.
                    m_EncryptedPassKey = String.IsNullOrEmpty(value) ? String.Empty : StringEncryptionUtility.Encrypt(value, GetPassKeyEncryptionKey());
                    m_ParamsChanged |= ParamsChanged.PassKey;
                }
            }
        }

        /// <summary>
        /// Writing a name selects the matching mode, and reading returns the name of the current
        /// mode.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.authentication", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, IsAttributeActiveProperty = "ExportWireless", PossibleValues = "WifiAuthPossibleValues", IsPossibleValuesDynamic = true)]
        public string Authentication
        {
            get
            {
                // Every entry is scanned. The values are distinct, so at most one key matches, and
                // a mode with no entry gives an empty string.
                var value = string.Empty;
                foreach (var entry in m_AuthMode)
                {
                    if (m_Authentication == entry.Value)
                    {
                        value = entry.Key;
                    }
                }
                return value;
            }
            set
            {
                var nfound = false;
                foreach (var entry in m_AuthMode)
                {
                    // The authentication name is matched case-insensitively. An unknown name
                    // throws InvalidRangeException and leaves the change flags unchanged.
                    if (String.Compare(value, entry.Key, true) == 0)
                    {
                        nfound = true;
                        m_Authentication = entry.Value;
                        // On IMX6 hardware, selecting WPA2-Enterprise/EAP for wireless also turns
                        // on 802.1X.
                        if (IsWireless &&
                            m_Authentication == AuthenticationMode.WPA2Enterprise_EAP &&
                            m_BoardFamily == BoardInfoBoardFamily.IMX6 &&
                            !ConfigurationSettings.GetInstance().IsEmulator)
                        {
                            Use8021X = true;
                        }
                    }
                }

                // The change bit is raised only after a name matched. A match on
                // WPA2-Enterprise/EAP may already have raised the Use8021X bit above.
                if (!nfound)
                {
                    throw new InvalidRangeException();
                }

                m_ParamsChanged |= ParamsChanged.Authentication;
            }
        }

        /// <summary>
        /// A comma-separated list of the m_AuthMode names in enumeration order. On IMX6 all four
        /// names appear; on other families only "None" and "WPA2-Personal/AES" remain.
        /// </summary>
        public String WifiAuthPossibleValues
        {
            get
            {
                var sb = new StringBuilder();
                foreach (var wifiAuth in m_AuthMode.Keys)
                {
                    // The first key, "None", is always emitted. The enterprise modes are skipped
                    // on boards other than IMX6. This works only because they are never first; if
                    // either moved to the start of the dictionary, it would appear unfiltered.
                    if (sb.Length != 0)
                    {
                        if (m_BoardFamily != BoardInfoBoardFamily.IMX6 &&
                               (wifiAuth.Equals("WPA2-Enterprise/EAP") || 
                                wifiAuth.Equals("WPA2-Enterprise/TLS")))
                        {
                            continue;
                        }
                        
                        sb.Append(",");
                    }

                    sb.Append(wifiAuth);
                }

                return sb.ToString();
            }
        }

        /// <summary>
        /// The setter XML-decodes the value and raises its bit on every assignment, like SSID.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.username", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, IsAttributeActiveProperty = "ExportCredentials", MaxSize = 32)]
        public string Username
        {
            get
            {
                return m_Username;
            }
            set
            {
                m_Username = StringUtility.FromXml(value);
                m_ParamsChanged |= ParamsChanged.Username;
            }
        }

        /// <summary>
        /// Holds a file name. Its possible values are the installed root CA file names.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.wifirootcert", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, PossibleValues = "RootCaCertPossibleValues", IsPossibleValuesDynamic = true, IsAttributeActiveProperty = "ExportCredentials")]
        public string PathNameCaCert
        {
            get
            {
                return m_FilenameCaCert;
            }
            set
            {
                m_FilenameCaCert = StringUtility.FromXml(value);
                m_ParamsChanged |= ParamsChanged.PathNameCaCert;
            }
        }

        /// <summary>
        /// Recomputed on every read from the certificate manager.
        /// </summary>
        public String RootCaCertPossibleValues
        {
            get
            {
                return GetCertificateFileNames(CertificateRole.RootCa);
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.wifiprivcert", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, PossibleValues = "WifiPrivCertPossibleValues", IsPossibleValuesDynamic = true, IsAttributeActiveProperty = "ExportCredentials")]
        public string PathNamePrivClientCert
        {
            get
            {
                return m_FilenamePrivClientCert;
            }
            set
            {
                m_FilenamePrivClientCert = StringUtility.FromXml(value);
                m_ParamsChanged |= ParamsChanged.PathNamePrivClientCert;
            }
        }

        public String WifiPrivCertPossibleValues
        {
            get
            {
                return GetCertificateFileNames(CertificateRole.Client);
            }
        }

        /// <summary>
        /// Each listed path is reduced to its file name and the names are joined with commas, so
        /// "/certs/ca.pem" is listed as "ca.pem". An empty list gives "", and Split(',') on that
        /// yields one empty entry, which the Length checks in the TLS validator keep from matching.
        /// </summary>
        private string GetCertificateFileNames(CertificateRole role)
        {
            return string.Join(",", 
                m_UserCertManager
                    .GetCertificateFiles(role)
                    .Select(Path.GetFileName));
        }

        /// <summary>
        /// HasFlag with a combined mask needs every bit of it. For example, Available alone (1)
        /// makes this true, but it makes ExportAccessPointChannel false, because that tests
        /// Available | ChannelConfig, which is 3.
        /// </summary>
        public bool ExportAccessPoint()
        {
            return GetAccessPointModeinfo().HasFlag(AccessPointModeinfo.Available);
        }

        /// <summary>
        /// With GetAccessPointModeinfo returning Available | SSIDConfig (1 + 4 = 5), this is false
        /// and ExportAccessPointSSID is true. The remaining Export methods follow the same pattern.
        /// </summary>
        public bool ExportAccessPointChannel()
        {
            return GetAccessPointModeinfo().HasFlag(AccessPointModeinfo.Available | AccessPointModeinfo.ChannelConfig);
        }
        public bool ExportAccessPointSSID()
        {
            return GetAccessPointModeinfo().HasFlag(AccessPointModeinfo.Available | AccessPointModeinfo.SSIDConfig);
        }

        public bool ExportAccessPointPassKey()
        {
            return GetAccessPointModeinfo().HasFlag(AccessPointModeinfo.Available | AccessPointModeinfo.PassKeyConfig);
        }

        public bool ExportAccessPointHidden()
        {
            return GetAccessPointModeinfo().HasFlag(AccessPointModeinfo.Available | AccessPointModeinfo.HiddenConfig);
        }

        public bool ExportAccessPointBand()
        {
            return GetAccessPointModeinfo().HasFlag(AccessPointModeinfo.Available | AccessPointModeinfo.BandConfig);
        }

        /// <summary>
        /// Checks proposed AP credentials, or the current ones when an argument is null. It uses
        /// the same rules Load applies on IMX6 before deciding whether to reset.
        /// </summary>
        public bool ValidateAccessPointCredentials(string ssid = null, string passkey = null)
        {
            ssid    = ssid    ?? AccessPointSSID;
            passkey = passkey ?? AccessPointPassKey;

            // AP credentials must have an SSID of 1 to 32 characters and a printable-ASCII
            // passphrase whose length runs from the OEM-specific minimum up to 63. A raw 64-hex
            // PSK is not accepted for the access point.
            return IsValidWiFiSsid(ssid)
                && IsValidWpaPersonalPassphrase(
                       passkey,
                       AccessPointPasskeyMinLength);
        }

        /// <summary>
        /// Length counts UTF-16 characters, not bytes. A whitespace-only SSID such as "   " is
        /// rejected even though its length is in range.
        /// </summary>
        internal static bool IsValidWiFiSsid(string ssid)
        {
            return
                !String.IsNullOrWhiteSpace(ssid)
             && ssid.Length >= ms_AccessPointSSIDRange.Min
             && ssid.Length <= ms_AccessPointSSIDRange.Max;
        }

        /// <summary>
        /// Used for client WPA2-Personal keys, where both passphrases and raw keys are allowed.
        /// </summary>
        internal static bool IsValidWpaPersonalCredential(string passkey)
        {
            // A 64-character all-hex value is accepted as a raw PSK. Anything else must be an 8 to
            // 63 character printable-ASCII passphrase (space through tilde).
            if (IsRawWpaPsk(passkey))
                return true;

            return IsValidWpaPersonalPassphrase(passkey);
        }

        /// <summary>
        /// Public form with the standard 8-character minimum; the AP check passes its OEM-specific
        /// minimum instead.
        /// </summary>
        internal static bool IsValidWpaPersonalPassphrase(string passkey)
        {
            return IsValidWpaPersonalPassphrase(passkey, ms_AccessPointPasskeyRange.Min);
        }

        /// <summary>
        /// Each character must lie between space (0x20) and tilde (0x7E), so a tab or an accented
        /// letter fails. For example, "pass word" (9 characters) passes.
        /// </summary>
        private static bool IsValidWpaPersonalPassphrase(string passkey, int minLength)
        {
            if (String.IsNullOrEmpty(passkey))
                return false;

            return passkey.Length >= minLength
                && passkey.Length <= ms_AccessPointPasskeyRange.Max
                && passkey.All(
                       character => character >= ' ' && character <= '~');
        }

        /// <summary>
        /// Uri.IsHexDigit accepts 0-9, a-f and A-F. A null value returns false instead of throwing.
        /// </summary>
        internal static bool IsRawWpaPsk(string passkey)
        {
            return
                passkey != null
             && passkey.Length == c_RawWpaPskLength
             && passkey.All(Uri.IsHexDigit);
        }

        /// <summary>
        /// Returns true except when the interface is, or would be, enabled with an SSID, the
        /// effective mode is WPA2-Personal, and the key is neither a raw 64-hex PSK nor an 8 to 63
        /// character printable passphrase. For example, passkey "short" fails.
        /// </summary>
        public bool ValidateWiFiPersonalModeConfig(string authentication, string passkey, bool? enabled = null, string ssid = null)
        {
            // No credential check is needed when the interface is disabled or has no SSID. A null
            // argument falls back to the current value.
            if (!(enabled ?? Enabled) || String.IsNullOrWhiteSpace(ssid ?? SSID))
                return true;

            AuthenticationMode authMode;
            // The current mode is the default, and a recognised new authentication name overrides
            // it. An unknown name keeps the current mode and does not cause a failure.
            m_AuthMode.TryGetValue(Authentication, out authMode);

            AuthenticationMode newAuthMode;
            if (!String.IsNullOrEmpty(authentication) && m_AuthMode.TryGetValue(authentication, out newAuthMode))
            {
                authMode = newAuthMode;
            }

            // The names are looked up case-sensitively here. "wpa2-personal/aes" is not found and
            // keeps the current mode, and a current name of "" leaves authMode at its default,
            // None, which passes.
            if (authMode == AuthenticationMode.WPA2Personal_AES)
            {
                // When no new passkey is given, the decrypted current pass key m_PassKey is
                // checked, not the encrypted PassKey value.
                return IsValidWpaPersonalCredential(passkey ?? m_PassKey);
            }

            return true;
        }

        /// <summary>
        /// For WPA2-Enterprise/EAP, presence alone is required: a non-empty user name and a
        /// non-empty password or stored pass key. Other modes pass.
        /// </summary>
        public bool ValidateWiFiEnteprisePeapModeConfig(string authentication, string username, string password)
        {
            AuthenticationMode authMode;
            m_AuthMode.TryGetValue(Authentication, out authMode);

            AuthenticationMode newAuthMode;
            if (!String.IsNullOrEmpty(authentication) && m_AuthMode.TryGetValue(authentication, out newAuthMode))
            {
                authMode = newAuthMode;
            }

            if (authMode == AuthenticationMode.WPA2Enterprise_EAP)
            {
                // The fallback here is PassKey, which is the encrypted text. It is non-empty
                // whenever a pass key is set, so only presence is tested, never the value itself.
                return (username ?? Username).Length > 0
                    && (password ?? PassKey).Length > 0;
            }

            return true;
        }

        /// <summary>
        /// For WPA2-Enterprise/TLS, both certificate names must be present among the installed
        /// files of their role. A null argument falls back to the current setting, and other modes
        /// pass without any lookup.
        /// </summary>
        public bool ValidateWiFiEntepriseTlsModeConfig(string authentication, string rootcert, string privcert)
        {
            AuthenticationMode authMode;
            m_AuthMode.TryGetValue(Authentication, out authMode);

            AuthenticationMode newAuthMode;
            if (!String.IsNullOrEmpty(authentication) && m_AuthMode.TryGetValue(authentication, out newAuthMode))
            {
                authMode = newAuthMode;
            }

            if (authMode != AuthenticationMode.WPA2Enterprise_TLS)
            {
                return true;
            }

            // The installed list is read fresh from the certificate manager for each validation.
            var caCertList = RootCaCertPossibleValues.Split(',');
            var caCert = rootcert ?? PathNameCaCert;
            // TLS needs both certificate names to be non-empty and among the files currently
            // installed for their role. A null argument falls back to the saved value.
            if (caCert.Length <= 0 || !caCertList.Contains(caCert))
            {
                return false;
            }

            var privCertList = WifiPrivCertPossibleValues.Split(',');
            var privCert = privcert ?? PathNamePrivClientCert;
            return privCert.Length > 0 && privCertList.Contains(privCert);
        }

        /// <summary>
        /// Static length hint for the AP SSID, built from ms_AccessPointSSIDRange.
        /// </summary>
        public static String AccessPointSSIDLengthStr
        {
            get
            {
                return ms_AccessPointSSIDRange.ToString(":");
            }
        }

        /// <summary>
        /// Minimum AP passphrase length for this device's OEM. Only the AP checks and the length
        /// hint use it; client passphrases keep the 8-character minimum.
        /// </summary>
        private int AccessPointPasskeyMinLength
        {
            get
            {
                // The Garsavik OEM requires AP passphrases of at least 20 characters instead of 8.
                // The maximum stays at 63.
                return
                    (m_Oem == BoardInfoOemId.GARSAVIK)
                        ? c_GarsavikAccessPointPasskeyMinLength
                        : ms_AccessPointPasskeyRange.Min;
            }
        }

        /// <summary>
        /// Formatted as "min:max", for example "8:63", or "20:63" for the OEM with the longer
        /// minimum. The attribute's fixed MinSize of 8 does not change with it.
        /// </summary>
        public String AccessPointPassKeyLengthStr
        {
            get
            {
                return
                    String.Format(
                        "{0}:{1}",
                        AccessPointPasskeyMinLength,
                        ms_AccessPointPasskeyRange.Max);
            }
        }

        /// <summary>
        /// Unlike most setters here, this raises its bit only when the value actually changes.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.accesspoint", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, IsAttributeActiveProperty ="ExportAccessPoint")]
        public bool AccessPoint
        {
            get
            {
                return m_AccessPoint;
            }
            set
            {
                if (m_AccessPoint != value)
                {
                    m_AccessPoint = value;
                    m_ParamsChanged |= ParamsChanged.AccessPointMode;
                }
            }
        }

        /// <summary>
        /// Channel bounds of 1 to 11, checked by the setter as well as declared on the attribute.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.accesspointchannel", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, MinValue = 1, MaxValue = 11, IsAttributeActiveProperty ="ExportAccessPointChannel")]
        public int AccessPointChannel
        {
            get
            {
                return m_AccessPointChannel;
            }
            set
            {
                if (m_AccessPointChannel != value)
                {
                    // The range 1 to 11 matches the entries in m_ChannelFrequencies. An
                    // out-of-range value throws only when it differs from the current channel.
                    if (value < 1 || value > 11)
                        throw new InvalidRangeException();

                    m_AccessPointChannel = value;
                    m_ParamsChanged |= ParamsChanged.AccessPointChannel;
                }
            }
        }

        /// <summary>
        /// The setter stores any string and raises the bit only on change. Length and content are
        /// checked only by ValidateAccessPointCredentials.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.accesspointssid", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, MinSize = 1, MaxSize = 32, IsAttributeActiveProperty = "ExportAccessPointSSID", IsPossibleValuesDynamic = true, PossibleValues = "AccessPointSSIDLengthStr")]
        public string AccessPointSSID
        {
            get
            {
                return m_AccessPointSSID;
            }
            set
            {
                if (m_AccessPointSSID != value)
                {
                    m_AccessPointSSID = value;
                    m_ParamsChanged |= ParamsChanged.AccessPointSSID;
                }
            }
        }

        /// <summary>
        /// The attribute's MinSize is fixed at 8, while the OEM-specific minimum appears only in
        /// the possible-values hint and the validator.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.accesspointpasskey", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, MinSize = 8, MaxSize = 63, IsAttributeActiveProperty = "ExportAccessPointPassKey", IsPossibleValuesDynamic = true, PossibleValues ="AccessPointPassKeyLengthStr")]
        public string AccessPointPassKey
        {
            get
            {
                return m_AccessPointPassKey;
            }
            set
            {
                if (m_AccessPointPassKey != value)
                {
                    m_AccessPointPassKey = value;
                    m_ParamsChanged |= ParamsChanged.AccessPointPassKey;
                }
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.accesspointhidden", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, IsAttributeActiveProperty ="ExportAccessPointHidden")]
        public bool AccessPointHidden
        {
            get
            {
                return m_AccessPointHidden;
            }
            set
            {
                if (m_AccessPointHidden != value)
                {
                    m_AccessPointHidden = value;
                    m_ParamsChanged |= ParamsChanged.AccessPointHidden;
                }
            }
        }

        /// <summary>
        /// Raises its bit on every assignment, including an unchanged value.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.accesspointband", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, PossibleValues = "AccessPointBandPossibleValues", IsPossibleValuesDynamic = true)]
        public AccessPointBandsCfg AccessPointBand
        {
            get
            {
                return m_AccessPointBand;
            }
            set
            {
                m_AccessPointBand = value;
                m_ParamsChanged |= ParamsChanged.AccessPointBand;
            }
        }

        public string AccessPointBandPossibleValues
        {
            get
            {
                // This lists the enum names, for example "BAND_2_4GHZ,BAND_5GHZ". Load and Save
                // parse these same names back with Enum.Parse.
                return string.Join(",", Enum.GetValues(typeof(AccessPointBandsCfg)).Cast<AccessPointBandsCfg>());
            }
        }

        /// <summary>
        /// Load and Save store these members by name and parse them back with Enum.Parse. Renaming
        /// a member makes an old stored name throw when it is parsed.
        /// </summary>
        public enum AccessPointBandsCfg
        {
            BAND_2_4GHZ = 0,
            BAND_5GHZ,
        }

        /// <summary>
        /// The setter stores and raises the bit without any further check.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.dhcpserverenabled", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false,  IsAttributeActiveProperty = "IsDHCPServerActive")]
        public bool DHCPServerEnabled
        {
            get
            {
                return m_DHCPServerEnabled;
            }
            set
            {
                m_DHCPServerEnabled = value;
                m_ParamsChanged |= ParamsChanged.DHCPServerEnabled;
            }
        }
        /// <summary>
        /// Returns false in every case. It is the predicate given for DHCPServerEnabled at
        /// registration.
        /// </summary>
        public bool IsDHCPServerActive()
        {
            return false;
        }

        /// <summary>
        /// Reading and writing both require access level 4. The setter raises the bit on every
        /// assignment.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.use8021x", WriteAccess = 4, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, IsAttributeActiveProperty ="Use8021XActive")]
        public bool Use8021X
        {
            get
            {
                return m_Use8021X;
            }
            set
            {
                m_Use8021X = value;
                m_ParamsChanged |= ParamsChanged.Use8021X;
            }
        }

        /// <summary>
        /// Every interface on the SitaraM4 family, and wireless interfaces on IMX6.
        /// </summary>
        public bool Use8021XActive()
        {
            if (m_BoardFamily == BoardInfoBoardFamily.SitaraM4 ||
                (m_BoardFamily == BoardInfoBoardFamily.IMX6 && IsWireless))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The only value offered is "eap-peap". The setter itself accepts any text.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.eapmethod", WriteAccess = 4, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, PossibleValues = "eap-peap")]
        public string EapMethod
        {
            get
            {
                return m_EapMethod;
            }
            set
            {
                m_EapMethod = value;
                m_ParamsChanged |= ParamsChanged.EapMethod;
            }
        }

        /// <summary>
        /// Empty when 802.1X is off and, for now, on IMX6 wireless. Otherwise it is the text from
        /// the derived GetDot3Status.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.status8021x", WriteAccess = 1000, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public string Status8021X
        {
            get
            {
                if (Use8021X)
                {
                    if (m_BoardFamily == BoardInfoBoardFamily.IMX6 && IsWireless)
                    {
                        //Not yet supported
                        return string.Empty;
                    }
                    else
                    {
                        return GetDot3Status();
                    }
                }
                else
                {
                    return "";
                }
            }
        }
        #region VPN settings
        /// <summary>
        /// The possible values are the VpnTypes names for the two supported profiles. Load and Save
        /// store this value as its enum name.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.vpnprofiletype", ReadOnly = false, IsPublic = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, IsAttributeActiveProperty = "IsVpn", PossibleValues = "L2TP_IPSEC_PSK,OPEN_VPN")]
        public VpnTypes VpnProfileType
        {
            get
            {
                return m_VpnProfileType;
            }
            set
            {
                m_VpnProfileType = value;
                m_ParamsChanged |= ParamsChanged.VpnProfileType;
                // The interface type is updated last, so IsVpn and the registered VPN entries
                // follow the new profile right away.
                UpdateVpnType(value);
            }
        }

        /// <summary>
        /// The VPN text settings from here on store their value as given and raise their own bit,
        /// with no validation.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.vpnserver", ReadOnly = false, IsPublic = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, IsAttributeActiveProperty = "IsVpn")]
        public string VpnServer
        {
            get
            {
                return m_VpnServer;
            }
            set
            {
                m_VpnServer = value;
                m_ParamsChanged |= ParamsChanged.VpnServer;
            }
        }

        /// <summary>
        /// Marked as a password property. Its value is stored in the configuration as given.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.l2tpsecret", ReadOnly = false, IsPublic = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, IsAttributeActiveProperty = "IsVpn", IsPassword = true)]
        public string L2TPSecret
        {
            get
            {
                return m_L2TPSecret;
            }
            set
            {
                m_L2TPSecret = value;
                m_ParamsChanged |= ParamsChanged.L2TPSecret;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.ipsecidentifier", ReadOnly = false, IsPublic = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, IsAttributeActiveProperty = "IsVpn")]
        public string IpsecIdentifier
        {
            get
            {
                return m_IpsecIdentifier;
            }
            set
            {
                m_IpsecIdentifier = value;
                m_ParamsChanged |= ParamsChanged.IpsecIdentifier;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.ipsecsecret", ReadOnly = false, IsPublic = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, IsAttributeActiveProperty = "IsVpn", IsPassword = true)]
        public string IpsecSecret
        {
            get
            {
                return m_IpsecSecret;
            }
            set
            {
                m_IpsecSecret = value;
                m_ParamsChanged |= ParamsChanged.IpsecSecret;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.vpnusername", ReadOnly = false, IsPublic = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, IsAttributeActiveProperty = "IsVpn")]
        public string VpnUsername
        {
            get
            {
                return m_VpnUsername;
            }
            set
            {
                m_VpnUsername = value;
                m_ParamsChanged |= ParamsChanged.VpnUsername;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.vpnpassword", ReadOnly = false, IsPublic = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, IsAttributeActiveProperty = "IsVpn", IsPassword = true)]
        public string VpnPassword
        {
            get
            {
                return m_VpnPassword;
            }
            set
            {
                m_VpnPassword = value;
                m_ParamsChanged |= ParamsChanged.VpnPassword;
            }
        }

        /// <summary>
        /// Read-only as a property; only OvpnVpnProfile and Load write it, by passing the whole
        /// profile text.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.ovpnvpnremote", ReadOnly = true, IsPublic = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, IsAttributeActiveProperty = "IsVpn", IsPassword = false)]
        public string OvpnVpnRemote 
        {
            get
            {
                return m_OvpnRemote;
            }
            set
            {
                // The remote is the rest of the first line that contains "remote ". For example,
                // "remote vpn.example 1194" gives "vpn.example 1194". With no match the remote is
                // "Not set". A null value throws.
                m_OvpnRemote = "Not set";
                var lines = value.Split('\n');
                foreach (var line in lines) 
                {
                    if (line.Contains("remote "))
                    {
                        m_OvpnRemote = line.Substring("remote ".Length);
                        break;
                    }
                }
                m_ParamsChanged |= ParamsChanged.OvpnVpnRemote;
            }
        }

        /// <summary>
        /// Not tagged or registered as a property. It is reached through Load, Save and derived
        /// code, and assigning it also re-derives the remote, so a null profile throws there.
        /// </summary>
        public string OvpnVpnProfile
        {
            get
            {
                return m_OvpnVpnProfile;
            }
            set
            {
                m_OvpnVpnProfile = value;
                m_ParamsChanged |= ParamsChanged.OvpnVpnProfile;
                OvpnVpnRemote = value; // Set remote
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.openvpnusername", ReadOnly = false, IsPublic = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, IsAttributeActiveProperty = "IsVpn")]
        public string OpenVpnUsername
        {
            get
            {
                return m_OpenVpnUsername;
            }
            set
            {
                m_OpenVpnUsername = value;
                m_ParamsChanged |= ParamsChanged.OpenVpnUsername;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.openvpnpassword", ReadOnly = false, IsPublic = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, IsAttributeActiveProperty = "IsVpn", IsPassword = true)]
        public string OpenVpnPassword
        {
            get
            {
                return m_OpenVpnPassword;
            }
            set
            {
                m_OpenVpnPassword = value;
                m_ParamsChanged |= ParamsChanged.OpenVpnPassword;
            }
        }
        #endregion
        
        /// <summary>
        /// True only for an interface whose configuration the public constructor created from the
        /// template.
        /// </summary>
        public bool IsNewConfig
        {
            get { return m_IsNewConfig; }
        }

        /// <summary>
        /// True while any change bit is set. ApplyAndSave checks it first.
        /// </summary>
        public bool ConfigChanged
        {
            get { return m_ParamsChanged != ParamsChanged.None; }
        }

        
        /// <summary>
        /// Filled by the derived LoadInterfaceInfo. It is also the source of the pass-key
        /// encryption key, so it must not change once a pass key is stored.
        /// </summary>
        public string InterfaceGuid
        {
            get { return m_InterfaceGuid; }
        }

        public string InterfaceDescription
        {
            get { return m_InterfaceDescription; }
        }
        
        
        public bool IsRemovable
        {
            get { return m_IsRemovable; }
        }

        /// <summary>
        /// Read-only views of the link state fields.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.connected", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", ReadOnly = true, IsExportable = false)]
        public bool IsConnected
        {
            get { return m_IsConnected; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.connectedtointernet", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", ReadOnly = true, IsExportable = false)]
        public bool IsConnectedToInternet
        {
            // Internet connectivity is reported only while the link itself is connected, so a
            // stale m_IsConnectedToInternet flag is masked.
            get { return m_IsConnected && m_IsConnectedToInternet; }
        }

        /// <summary>
        /// Only the getter is overridden, and it returns m_IsEnabled. Assignments such as Enabled =
        /// val in Load go to the base DataObject setter.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.enabled", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", ReadOnly = true, IsExportable = false)]
        public override bool Enabled
        {
            get { return m_IsEnabled; }
        }

        /// <summary>
        /// Fixed at construction from the interface type.
        /// </summary>
        public bool IsWireless
        {
            get { return m_IsWireless; }
        }

        /// <summary>
        /// Values 0 to 5. Only the first four have display names in m_AuthMode.
        /// </summary>
        public enum AuthenticationMode
        {
            None = 0,
            WPA2Personal_AES,
            WPA2Enterprise_EAP,
            WPA2Enterprise_TLS,
            WPA2Enterprise_MSCHAPv2,
            OsLocked,
        }

        /// <summary>
        /// Bit flags, so a link could report more than one transport. LinkProperties.ToString
        /// compares for IsWifi exactly, so a combined value such as IsWifi | IsVpn (9) prints no
        /// Wi-Fi fields.
        /// </summary>
        [Flags]
        public enum TransportType 
        { 
            IsWifi = 1,
            IsEthernet = 2,
            IsCellular = 4,
            IsVpn = 8
        };

        public class LinkAddress
        {
            public IPAddress Address;
            public Int32 PrefixLength;
        }

        /// <summary>
        /// Plain data holder describing one link. It has no logic apart from ToString.
        /// </summary>
        public class LinkProperties
        {
            public String InterfaceName;
            public String Domains;

            public LinkAddress[] LinkAddresses;
            public IPAddress[] Gateways;
            public IPAddress[] DnsServers;

            public bool IsConnected;
            public bool IsUp;
            public TransportType Transport;

            /// <summary>
            /// -1 marks that no signal strength is known. The band defaults to 2 GHz.
            /// </summary>
            public Int32 SignalStrength = -1; // No signalstrength
            public Int32 SignalRssi = 0;
            public String SSID = String.Empty;
            public SignalQuality SignalQuality;

            public String Operator = String.Empty;
            public CellType CellType;

            public AccessPointBands Bands = AccessPointBands.BAND_2GHZ;

            public AccessPointSecurityProtocol Security;

            /// <summary>
            /// LinkAddresses and DnsServers must not be null, since their Length is read directly.
            /// </summary>
            public override string ToString()
            {
                var info = new StringBuilder();
                info.AppendLine("InterfaceName: " + InterfaceName);
                info.AppendLine("\tDomains: " + Domains);

                info.AppendLine(String.Format("\tLinkAddresses[{0}]", LinkAddresses.Length));
                for (var i = 0; i < LinkAddresses.Length; ++i)
                    info.AppendLine(String.Format("\t\t{0}/{1}", LinkAddresses[i].Address, LinkAddresses[i].PrefixLength));

                info.AppendLine(String.Format("\tDnsServers[{0}]", DnsServers.Length));
                for (var i = 0; i < DnsServers.Length; ++i)
                    info.AppendLine(String.Format("\t\t{0}", DnsServers[i]));

                info.AppendLine(String.Format("\tIsConnected: {0}", IsConnected));
                info.AppendLine(String.Format("\tIsUp: {0}", IsUp));
                info.AppendLine(String.Format("\tTransport: {0}", Transport));
                // Signal, SSID, band and security details are printed only for Wi-Fi links.
                if (Transport == TransportType.IsWifi)
                {
                    info.AppendLine(String.Format("\tSignalStrength: {0}", SignalStrength));
                    info.AppendLine(String.Format("\tSignalRssi: {0}", SignalRssi));
                    info.AppendLine("\tSSID: " + SSID);
                    info.AppendLine(String.Format("\tBands: {0}", Bands));
                    info.AppendLine(String.Format("\tSecurity: {0}", Security));
                }

                return info.ToString();
            }
        }

        #endregion

        #region Public methods
        /// <summary>
        /// Buckets a signal level as follows: Poor below 30, Moderate from 30 to 54, Good from 55
        /// to 79, Great from 80 up. A negative level gives Poor, and a level above 100 gives Great.
        /// </summary>
        public static SignalQuality GetSignalQuality(int level)
        {
            SignalQuality sq;
            // The levels are bucketed as follows: below 30 is VERY_LOW, 30 to 54 is LOW, 55 to 79
            // is GOOD, and 80 or above is EXCELLENT. For example, 54 gives LOW and 55 gives GOOD.
            if (level < 30)
                sq = SignalQuality.Poor;
            else if (level < 55)
                sq = SignalQuality.Moderate;
            else if (level < 80)
                sq = SignalQuality.Good;
            else
                sq = SignalQuality.Great;

            return sq;
        }

        /// <summary>
        /// Turns a quality back into a level at the top of its bucket. Poor, Moderate, Good and
        /// Great survive a round trip, but None gives 0, which maps back to Poor.
        /// </summary>
        public static int GetSignallevel(SignalQuality quality)
        {
            int level;

            // Each quality maps to the top of its bucket in GetSignalQuality(int), so a round trip
            // keeps the same quality. For example, LOW gives 54, and 54 gives LOW again.
            switch (quality)
            {
                case SignalQuality.None:
                    level = 0;
                    break;

                case SignalQuality.Poor:
                    level = 29;
                    break;

                case SignalQuality.Moderate:
                    level = 54;
                    break;

                case SignalQuality.Good:
                    level = 79;
                    break;

                // Great and any other value give 99, which maps back to Great.
                default:
                    level = 99;
                    break;
            }

            return level;
        }

        /// <summary>
        /// Converts exact band values only. A combination other than NONE gives "Unknown".
        /// </summary>
        public static string GetBandString(AccessPointBands bands)
        {
            if (AccessPointBands.BAND_2GHZ == bands)
            {
                return "2.4GHZ";
            }
            if (AccessPointBands.BAND_5GHZ == bands)
            {
                return "5GHZ";
            }
            // NONE is reported as both bands.
            if (AccessPointBands.NONE == bands)
            {
                return "2.4GHZ+5GHZ";
            }
            return "Unknown";
        }

        /// <summary>
        /// Produces one entry per access point, separated by commas, each as
        /// SSID:strength:quality:band:security:safe:canconnect. For example, SSID "a,b", strength
        /// 70, quality Good, 5 GHz, one CCMP protocol, safe and connectable gives
        /// "a%2Cb:70:Good:5GHZ:&lt;protocol&gt;-CCMP:T:T". A null SSID throws.
        /// </summary>
        public string GetAvailableSSIDsExtString(IEnumerable<AccessPointInfo> AccessPoints)
        {
            var listOfResults = AccessPoints.Select(ap =>
            {
                var sbResult = new StringBuilder();
                // Percent signs are escaped first, then commas and colons, because the output uses
                // "," between access points and ":" between fields. Escaping "%" first keeps the
                // later "%2C" and "%3A" escapes from being mangled.
                sbResult.Append(ap.SSID.Replace("%", "%25").Replace(",", "%2C").Replace(":", "%3A"));
                sbResult.Append(':');
                sbResult.Append(ap.SignalStrength);
                sbResult.Append(':');
                sbResult.Append(ap.SignalQuality);
                sbResult.Append(':');
                sbResult.Append(GetBandString(ap.Bands));
                sbResult.Append(':');

                // Each protocol is written by its key name, with a cipher suffix only for CCMP,
                // TKIP or both. Any other cipher adds nothing.
                var values = ap.Security.Select(sec =>
                {
                    var sbProto = new StringBuilder();
                    sbProto.Append(sec.Key);
                    if (sec.Value == AccessPointSecurityCiphers.CCMP)
                    {
                        sbProto.Append("-CCMP");
                    }
                    else if (sec.Value == AccessPointSecurityCiphers.TKIP)
                    {
                        sbProto.Append("-TKIP");
                    }
                    else if (sec.Value == AccessPointSecurityCiphers.CCMP_TKIP)
                    {
                        sbProto.Append("-CCMP+TKIP");
                    }
                    return sbProto.ToString();
                });

                // Security entries are joined with "&", since "," and ":" are already used as
                // separators.
                sbResult.Append(String.Join("&", values));
                sbResult.Append(':');
                sbResult.Append(ap.IsSafe ? 'T' : 'F');
                sbResult.Append(':');
                sbResult.Append(ap.CanConnect ? 'T' : 'F');

                return sbResult.ToString();
            });

            // An empty scan list gives an empty string.
            return String.Join(",", listOfResults);
        }

        /// <summary>
        /// Static form of the Authentication getter, returning "Unknown" instead of "" for modes
        /// without a display name.
        /// </summary>
        public static string GetAuthenticationModeString(AuthenticationMode auth)
        {
            foreach (var entry in m_AuthMode)
            {
                if (entry.Value == auth)
                {
                    return entry.Key;
                }
            }
            return "Unknown";
        }

        /// <summary>
        /// True for Ppp and Tunnel interfaces. It also serves as the registration predicate for
        /// every VPN property.
        /// </summary>
        public bool IsVpn()
        {
            return m_IfTypeVpn.Contains(m_InterfaceType);
        }

        /// <summary>
        /// These public methods forward to the matching abstract Internal methods and return their
        /// results unchanged.
        /// </summary>
        public bool EnableNic()
        {
            return EnableNicInternal();
        }

        public bool DisableNic()
        {
            return DisableNicInternal();
        }

        public bool RestartNic()
        {
            return RestartNicInternal();
        }

        public void RefreshIccInformation()
        {
            RefreshIccInformationInternal();
        }

        public bool UpdateAvailableSSIDs(int timeout)
        {
            return UpdateAvailableSSIDsInternal(timeout);
        }

        public List<AccessPointInfo> GetAvailableSSIDsExt()
        {
            return GetAvailableSSIDsExtInternal();
        }

        public bool LoadOpenVpnProfile(string ovpnProfile)
        {
            return LoadOpenVpnProfileInternal(ovpnProfile);
        }

        public bool RemoveOpenVpnProfile()
        {
            return RemoveOpenVpnProfileInternal();
        }

        /// <summary>
        /// Virtual, so derived classes can extend the reset. The base version reads the stored
        /// addressing, DNS, speed and 802.1X values back through the setters, reapplies model
        /// defaults, and applies.
        /// </summary>
        public virtual void Reset()
        {
            // Reset restores every field from the stored configuration and reapplies the model
            // defaults. Because each setter raises its change flags, ApplyAndSave at the end
            // always pushes the result.
            DHCPv4Enabled = Convert.ToBoolean(m_Configuration[c_DHCPv4Enabled]);
            DHCPv6Enabled = Convert.ToBoolean(m_Configuration[c_DHCPv6Enabled]);
            IPv4Address = Convert.ToString(m_Configuration[c_IPv4Address]);
            IPv6Address = Convert.ToString(m_Configuration[c_IPv6Address]);
            IPv4SubnetMask = Convert.ToString(m_Configuration[c_IPv4SubnetMask]);
            IPv6SubnetMask = Convert.ToString(m_Configuration[c_IPv6SubnetMask]);
            IPv4Gateway = Convert.ToString(m_Configuration[c_IPv4Gateway]);
            IPv6Gateway = Convert.ToString(m_Configuration[c_IPv6Gateway]);
            IPv4PrimaryDNS = Convert.ToString(m_Configuration[c_IPv4PrimaryDNS]);
            IPv6PrimaryDNS = Convert.ToString(m_Configuration[c_IPv6PrimaryDNS]);
            IPv4SecondaryDNS = Convert.ToString(m_Configuration[c_IPv4SecondaryDNS]);
            IPv6SecondaryDNS = Convert.ToString(m_Configuration[c_IPv6SecondaryDNS]);
            DefaultDomainName = Convert.ToString(m_Configuration[c_DefaultDomainName]);
            NicSpeed = Convert.ToString(m_Configuration[c_NicSpeed]);
            DHCPServerEnabled = Convert.ToBoolean(m_Configuration[c_DHCPServerEnabled]);
            // Client SSID, authentication, user name, pass key and certificate names are not
            // reloaded here. They are changed only on the Sign40 7062 path below.
            Use8021X = Convert.ToBoolean(m_Configuration[c_Use8021X]);
            EapMethod = Convert.ToString(m_Configuration[c_EapMethod]);

            // Fresh board facts are read for the model checks, as in OverrideDefaultValues.
            BoardInfoBoardFamily boardFamily = BoardInfoWrapper.GetBoardFamily(BoardInfoWrapper.MACHINE_REFERENCE);
            BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoWrapper.MACHINE_REFERENCE);
            BoardInfoProductId productId = BoardInfoWrapper.GetProductId();

            if (boardType == BoardInfoBoardType.Sign40)
            {
                if (productId == BoardInfoProductId._7062)
                {
                    // Unlike OverrideDefaultValues, this path sets the properties, so the change
                    // bits are raised and the pass key goes through encryption. The configuration
                    // is updated when ApplyAndSave saves.
                    AccessPoint = true;

                    BoardInfoSerialNumber serialNumberInfo = new BoardInfoSerialNumber();
                    BoardInfoWrapper.GetBoardSerialNumber(BoardInfoWrapper.MACHINE_REFERENCE, ref serialNumberInfo);
                    string boardSerialNumber = serialNumberInfo.ToString();

                    SSID = "Rennedor-" + boardSerialNumber;
                    PassKey = boardSerialNumber;
                }
                else if (productId == BoardInfoProductId._7071)
                {
                    // The same static IPv4 set-up as the new-configuration default for product
                    // 7071.
                    DHCPv4Enabled = false;
                    IPv4Address = "192.168.2.70";
                    IPv4SubnetMask = "255.255.255.0";
                    IPv4Gateway = "192.168.2.1";
                }
            }
            else if (boardFamily == BoardInfoBoardFamily.IMX6 && !ConfigurationSettings.GetInstance().IsEmulator && IsWireless)
            {
                // Each helper calls ApplyAndSave, so together with the call at the end one Reset
                // can apply the interface up to three times on IMX6.
                ResetAccessPointMode();
                ResetAccessPointCredentials();
            }

            // The channel is reloaded after ResetAccessPointMode, because that method calls
            // ApplyAndSave partway through the reset.
            if (IsWireless)
                AccessPointChannel = Convert.ToInt32(m_Configuration[c_AccessPointChannel]);

            // The final ApplyAndSave pushes every bit raised by the reloads above.
            ApplyAndSave();
        }
        #endregion

        /// <summary>
        /// Change bits stored in a long, from bit 0 to bit 43. Each setter ORs in its bit or group,
        /// and NtpServerModeChanged adds bit 22.
        /// </summary>
        [Flags]
        protected enum ParamsChanged : long
        {
            None                   = 0,
            DHCPv4Enabled          = 1 << 0,
            DHCPv6Enabled          = 1 << 1,
            IPv4Address            = 1 << 2,
            IPv6Address            = 1 << 3,
            IPv4SubnetMask         = 1 << 4,
            IPv6SubnetMask         = 1 << 5,
            IPv4Gateway            = 1 << 6,
            IPv6Gateway            = 1 << 7,
            IPv4PrimaryDNS         = 1 << 8,
            IPv6PrimaryDNS         = 1 << 9,
            IPv4SecondaryDNS       = 1 << 10,
            IPv6SecondaryDNS       = 1 << 11,
            DefaultDomainName      = 1 << 12,
            NicSpeed               = 1 << 13,
            SSID                   = 1 << 14,
            PassKey                = 1 << 15,
            Authentication         = 1 << 16,
            Username               = 1 << 17,
            AutomaticDns           = 1 << 18,
            AutomaticDefaultDomain = 1 << 19,
            AccessPointMode        = 1 << 20,
            AccessPointChannel     = 1 << 21,
            NtpServerMode          = 1 << 22,
            DHCPServerEnabled      = 1 << 23,
            Use8021X               = 1 << 24,
            EapMethod              = 1 << 25,
            Enable                 = 1 << 26,
            VpnProfileType         = 1 << 27,
            VpnServer              = 1 << 28,
            L2TPSecret             = 1 << 29,
            IpsecIdentifier        = 1 << 30,
            /// <summary>
            /// From bit 31 onward the shift must use a long literal; 1 &lt;&lt; 31 would be a
            /// negative int and higher shifts would wrap around.
            /// </summary>
            IpsecSecret            = 1L << 31,
            VpnUsername            = 1L << 32,
            VpnPassword            = 1L << 33,
            AccessPointSSID        = 1L << 34,
            AccessPointPassKey     = 1L << 35,
            AccessPointHidden      = 1L << 36,
            PathNameCaCert         = 1L << 37,
            PathNamePrivClientCert = 1L << 38,
            AccessPointBand = 1L << 39,
            OvpnVpnProfile = 1L << 40,
            OpenVpnUsername = 1L << 41,
            OpenVpnPassword = 1L << 42,
            OvpnVpnRemote   = 1L << 43
        }

        /// <summary>
        /// Capability bits reported by the derived GetAccessPointModeinfo. Available must be set
        /// for any AP property to be exported.
        /// </summary>
        [Flags]
        protected enum AccessPointModeinfo
        {
            None = 0,
            Available = 1 << 0,
            ChannelConfig = 1 << 1,
            SSIDConfig = 1 << 2,
            PassKeyConfig = 1 << 3,
            HiddenConfig = 1 << 4,
            BandConfig = 1 << 5
        }

        #region Protected methods

        /// <summary>
        /// Called from the public constructor, so it runs after the derived field initialisers but
        /// before the derived constructor body. It must fill m_InterfaceGuid (at least 17
        /// characters for the pass-key key), the description and the details the later steps read.
        /// </summary>
        protected abstract void LoadInterfaceInfo();

        /// <summary>
        /// Called once from the public constructor, after defaults and the VPN type are settled and
        /// before the first Save of a new configuration.
        /// </summary>
        protected abstract void InitInternal(bool newConfig);
        /// <summary>
        /// Called from Dispose after the NTP handler is removed and before the base class is
        /// disposed.
        /// </summary>
        protected abstract void DisposeInternal();

        /// <summary>
        /// Receives the pending changes through m_ParamsChanged. It is called from ApplyAndSave
        /// and, without a Save, from NtpServerModeChanged.
        /// </summary>
        protected abstract void ApplyAndSaveInternal();

        /// <summary>
        /// Supplies the text returned by GetIPv4Statistics.
        /// </summary>
        protected abstract string GetIPv4StatisticsInternal();

        /// <summary>
        /// These getters back the addressing and DNS properties. Save and Load also read them, so
        /// their results decide what gets persisted.
        /// </summary>
        protected abstract bool GetDHCPv4Enabled();
        protected abstract bool GetDHCPv6Enabled();
        protected abstract string GetIPv4Address();
        protected abstract string GetIPv6Address();
        protected abstract string GetIPv4SubnetMask();
        protected abstract string GetIPv6SubnetMask();
        protected abstract string GetIPv4Gateway();
        protected abstract string GetIPv6Gateway();
        protected abstract bool GetAutomaticDns();
        protected abstract string GetIPv4PrimaryDNS();
        protected abstract string GetIPv6PrimaryDNS();
        protected abstract string GetIPv4SecondaryDNS();
        protected abstract string GetIPv6SecondaryDNS();
        protected abstract string GetIPv4AutomaticPrimaryDNS();
        protected abstract string GetIPv6AutomaticPrimaryDNS();
        protected abstract string GetIPv4AutomaticSecondaryDNS();
        protected abstract string GetIPv6AutomaticSecondaryDNS();
        protected abstract bool GetAutomaticDefaultDomain();
        protected abstract string GetDefaultDomainName();
        protected abstract string GetAutomaticDefaultDomainName();
        protected abstract string GetNicSpeed();
        protected abstract uint GetCurrentNicSpeed();

        /// <summary>
        /// Scanning for Wi-Fi networks, with the timeout passed on from UpdateAvailableSSIDs.
        /// </summary>
        protected abstract string GetAvailableSSIDs();
        protected abstract bool UpdateAvailableSSIDsInternal(int timeout);
        protected abstract List<AccessPointInfo> GetAvailableSSIDsExtInternal();

        /// <summary>
        /// OpenVPN profile handling behind LoadOpenVpnProfile and RemoveOpenVpnProfile.
        /// </summary>
        protected abstract bool LoadOpenVpnProfileInternal(string ovpnProfile);
        protected abstract bool RemoveOpenVpnProfileInternal();

        /// <summary>
        /// Public so it can be read directly. The SignalQuality and SignalStrength properties both
        /// go through it.
        /// </summary>
        public abstract SignalQuality GetSignalQuality();
        protected abstract AccessPointSecurityProtocol GetSecurity();
        protected abstract AccessPointBands GetBands();

        /// <summary>
        /// NIC control behind EnableNic, DisableNic and RestartNic, whose results are returned
        /// unchanged.
        /// </summary>
        protected abstract bool EnableNicInternal();
        protected abstract bool DisableNicInternal();
        protected abstract bool RestartNicInternal();

        /// <summary>
        /// Behind RefreshIccInformation.
        /// </summary>
        protected abstract void RefreshIccInformationInternal();

        /// <summary>
        /// Supplies Status8021X when 802.1X is in use, except on IMX6 wireless.
        /// </summary>
        protected abstract string GetDot3Status();

        /// <summary>
        /// Body of the watcher thread started by StartNetWatcher. It runs on a ThreadManager thread
        /// while m_NetWatcherStop is available for stopping.
        /// </summary>
        protected abstract void NetWatcherThread();
        /// <summary>
        /// Its flags drive all the AP Export predicates, so they decide which AP properties are
        /// active.
        /// </summary>
        protected abstract AccessPointModeinfo GetAccessPointModeinfo();

        /// <summary>
        /// Public hook for writing an address set-up together with a host name; nothing in this
        /// class calls it.
        /// </summary>
        public abstract void WriteNetworkConfigFile(string IP_Addr, string Netmask, string Gateway, string HostName);

        /// <summary>
        /// Hook for refreshing the internet reachability state; nothing in this class calls it.
        /// </summary>
        protected abstract bool UpdateInternetConnectionState();

        /// <summary>
        /// Returns at once and sends the event from a new thread. Each call starts its own thread,
        /// so several quick calls give several events, each carrying the values read after its own
        /// delay.
        /// </summary>
        protected void SendNetworkInterfaceStateChanged()
        {
            ThreadManager.GetInstance().CreateThread("NetworkInterfaceStateChanged - " + m_InterfaceName,
                InternalSendNetworkInterfaceStateChanged, true);
        }

        private void InternalSendNetworkInterfaceStateChanged()
        {
            // Wait for a couple of seconds before we notify our clients about the change,
            // because network drivers may not have finished the initialization yet and
            // clients of networkInterfaceStateChanged event may not be able to get the old
            // network IP address and it can crash the client application.
            Thread.Sleep(2000);

            // State, id and type are read when the event is built, after the delay, not when the
            // change was reported.
            var evArgs = new EventManagerArgs("System");
            evArgs["state"] = m_IsEnabled;
            evArgs["id"] = m_ConfigUniqueId;
            evArgs["type"] = m_InterfaceType;

            // FireAsync does not wait for listeners, so the helper thread ends soon after this
            // call.
            EventManager.GetInstance().FireAsync("System", "System/NetworkInterfaceStateChanged", evArgs);
        }

        /// <summary>
        /// Only wireless interfaces are affected. The board, OEM and product checks use the values
        /// cached by the constructor.
        /// </summary>
        protected void ResetAccessPointMode()
        {            
            if(!IsWireless)
                return;

            // AP mode defaults to on only for the listed board, OEM and product combinations, and
            // to off for everything else. The result is written to the configuration and applied
            // straight away.
            if (m_Board == BoardInfoBoardType.IMX6_4G_12 &&
                (m_Oem == BoardInfoOemId.G4 || m_ProdId == BoardInfoProductId._7080))
            {
                AccessPoint = true;
            }
            else if (m_Board == BoardInfoBoardType.IMX6_5G_15 && ((m_BoardVersion.Subrevision & 0x10) != 0))
            {
                AccessPoint = true;
            }
            else
            {
                AccessPoint = false;
            }

            // The configuration entry is written directly, next to the property, before
            // ApplyAndSave runs.
            m_Configuration[c_AccessPointMode] = AccessPoint;
            ApplyAndSave();
        }

        /// <summary>
        /// Sets the AP SSID and passphrase to model defaults built from the MAC suffix, writes them
        /// to the configuration and applies. Only wireless interfaces are affected.
        /// </summary>
        protected void ResetAccessPointCredentials()
        {            
            if(!IsWireless)
                return;

            string ssidSuffix;
            // The SSID suffix is the last six hex digits of the MAC with the dashes removed. For
            // example, 00-11-22-AA-BB-CC gives "AABBCC". This throws if the MAC has fewer than
            // seven hex digits.
            ssidSuffix = MacAddress.Replace("-", string.Empty).Substring(6);

            // The branches are tested in order, so an IMX6_4G_12 board with the G4 OEM takes the
            // first branch even if its product is also 7080.
            if (m_Board == BoardInfoBoardType.IMX6_4G_12 && m_Oem == BoardInfoOemId.G4)
            {
                AccessPointSSID = "EvraLix_" + ssidSuffix;
                AccessPointPassKey = "Zenroto";
            }
            else if (m_Board == BoardInfoBoardType.IMX6_4G_12 && m_ProdId == BoardInfoProductId._7080)
            {
                AccessPointSSID = "CAM_" + ssidSuffix;
                AccessPointPassKey = "ION_" + ssidSuffix;
            }
            else if (m_Board == BoardInfoBoardType.IMX6_5G_15 && ((m_BoardVersion.Subrevision & 0x10) != 0))
            {
                AccessPointSSID = "AID_" + ssidSuffix;
                AccessPointPassKey = "ION_" + ssidSuffix;
            }
            else
            {
                AccessPointSSID = "BWC_" + ssidSuffix;
                // The fallback passphrase is empty, which fails ValidateAccessPointCredentials.
                // Callers should not expect the reset credentials to be valid in this case.
                AccessPointPassKey = "";
            }

            // The configuration is written before ApplyAndSave, so Save finds these two values
            // already stored.
            m_Configuration[c_AccessPointSSID] = AccessPointSSID;
            m_Configuration[c_AccessPointPassKey] = AccessPointPassKey;
            ApplyAndSave();
        }

        /// <summary>
        /// Handler for the NTP mode event of m_NetInfo. It raises only the NtpServerMode bit, which
        /// stays set for the next ApplyAndSave within this class.
        /// </summary>
        private void NtpServerModeChanged()
        {
            m_ParamsChanged |= ParamsChanged.NtpServerMode;
            // An NTP mode change is applied to the interface right away but is not saved, because
            // no interface field has changed.
            ApplyAndSaveInternal();
        }

        /// <summary>
        /// The thread handle replaces any earlier one. Calling this twice without StopNetWatcher
        /// loses the first handle.
        /// </summary>
        protected void StartNetWatcher()
        {
            // The stop event is reset before the thread starts, so a Set left over from an earlier
            // StopNetWatcher does not end the new watcher at once.
            m_NetWatcherStop.Reset();
            m_NetWatcherThreadId = ThreadManager.GetInstance().CreateThread("NetWatcher - " + m_InterfaceName,
                NetWatcherThread, true);
        }

        /// <summary>
        /// After the stop, the handle goes back to -1, so the id does not point at the old thread.
        /// </summary>
        protected void StopNetWatcher()
        {
            m_NetWatcherStop.Set();
            // The stop event is set before the thread is stopped, which lets the watcher exit on
            // its own within the 1000 timeout.
            ThreadManager.GetInstance().StopThread(m_NetWatcherThreadId, 1000);
            m_NetWatcherThreadId = -1;
        }

        #endregion

        /// <summary>
        /// Traffic counters with protected setters, filled by derived classes. They are read-only
        /// attributes and are not among the names registered in the constructor.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.rxoctets", ReadOnly = true)]
        public UInt64 RxOctets
        {
            get;
            protected set;
        }
        [PropertyAttribute(ComponentAttributeName = "#.rxucastpackets", ReadOnly = true)]
        public UInt64 RxUCastPackets
        {
            get;
            protected set;
        }
        [PropertyAttribute(ComponentAttributeName = "#.rxnucastpackets", ReadOnly = true)]
        public UInt64 RxNUCastPackets
        {
            get;
            protected set;
        }
        [PropertyAttribute(ComponentAttributeName = "#.rxdiscards", ReadOnly = true)]
        public UInt64 RxDiscards
        {
            get;
            protected set;
        }
        [PropertyAttribute(ComponentAttributeName = "#.rxerrors", ReadOnly = true)]
        public UInt64 RxErrors
        {
            get;
            protected set;
        }
        [PropertyAttribute(ComponentAttributeName = "#.rxunknownprotocol", ReadOnly = true)]
        public UInt64 RxUnknownProtocol
        {
            get;
            protected set;
        }
        /// <summary>
        /// Transmit counters follow the same pattern as the receive counters above.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.txoctets", ReadOnly = true)]
        public UInt64 TxOctets
        {
            get;
            protected set;
        }
        [PropertyAttribute(ComponentAttributeName = "#.txucastpackets", ReadOnly = true)]
        public UInt64 TxUCastPackets
        {
            get;
            protected set;
        }
        [PropertyAttribute(ComponentAttributeName = "#.txnucastpackets", ReadOnly = true)]
        public UInt64 TxNUCastPackets
        {
            get;
            protected set;
        }
        [PropertyAttribute(ComponentAttributeName = "#.txdiscards", ReadOnly = true)]
        public UInt64 TxDiscards
        {
            get;
            protected set;
        }
        [PropertyAttribute(ComponentAttributeName = "#.txerrors", ReadOnly = true)]
        public UInt64 TxErrors
        {
            get;
            protected set;
        }
        [PropertyAttribute(ComponentAttributeName = "#.txqueuelen", ReadOnly = true)]
        public UInt64 TxQueueLen
        {
            get;
            protected set;
        }
    }
}
