/*
 * Acts as a client for a device-side system service, reached over the socket connection whose
 * endpoint name goes to the CmdManager base constructor. It covers Wi-Fi, soft AP, VPN, Ethernet,
 * battery, SIM and cell, APN, radio switches, time and timezone, NTP, tones, GPS and device
 * identifiers. Almost every public method has the same shape: in emulator mode it returns a canned
 * value without touching the socket; otherwise, holding m_LockObj, it calls SendHead with a
 * command name, writes the payload fields in a fixed order, calls CheckStatus, and reads reply
 * fields only when that returns true. Many methods catch exceptions, log them and return defaults,
 * but the Wi-Fi, soft AP, VPN, Ethernet, location, wearer-id and serial-number calls have no
 * catch, so socket errors reach their callers. LTE requests are cached in two fields so that a
 * separate lock flag can force LTE off and later restore the requested setting.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Net;
using System.Text;
using Ion.Framework.Core;
using Ion.Framework.Logging;

namespace Ion.Framework.Android
{
    /// <summary>
    /// System Manager
    /// </summary>
    public class CmdSystemManager:CmdManager
    {
        /// <summary>
        /// Endpoint name handed to the base constructor. Every command in this class goes through
        /// the single connection opened for it.
        /// </summary>
        private static  readonly string SOCKET_ADDRESS = "altetix.android.manager.system";
        /// <summary>
        /// Command names passed to SendHead as the first part of each request. Each one selects the
        /// payload and reply layout that the methods below write and read, so the text must match
        /// what the other end expects.
        /// </summary>
        private static  readonly string CMD_ENABLE_LOCATION = "enable_location";
        private static  readonly string CMD_WIFI_START_SCAN = "wifi_start_scan";
		private static  readonly string CMD_GET_LINK_ADDRESS = "get_link_address";
        private static  readonly string CMD_WIFI_WIPE_CONFIG = "wifi_wipe_config";
        private static  readonly string CMD_WIFI_CONNECT = "wifi_connect";
        private static  readonly string CMD_WIFI_CONNECT_PEAP = "wifi_connect_peap";
        private static  readonly string CMD_WIFI_CONNECT_TLS = "wifi_connect_tls";
        private static  readonly string CMD_START_SOFT_AP = "start_soft_ap";
        private static  readonly string CMD_STOP_SOFT_AP = "stop_soft_ap";
        private static  readonly string CMD_ETHERNET_CONNECT = "ethernet_connect";
        private static  readonly string CMD_GENERATE_TONE = "generate_tone";
        private static  readonly string CMD_GET_BATTERY_STATUS = "get_battery_status";
        private static  readonly string CMD_GET_SIM_STATUS = "get_sim_status";
        private static  readonly string CMD_GET_CELL_STATUS = "get_cell_status";
        private static  readonly string CMD_GET_APN = "get_apn";
        private static  readonly string CMD_GET_PREFERRED_APN = "get_preferred_apn";
        private static  readonly string CMD_CREATE_APN = "create_apn";
        private static  readonly string CMD_SET_PREFERRED_APN = "set_preferred_apn";
        private static  readonly string CMD_UPDATE_APN = "update_apn";
        private static  readonly string CMD_DELETE_APN = "delete_apn";
        private static  readonly string CMD_RESET_APNS = "reset_apns";
        private static  readonly string CMD_GET_DATA_ENABLED = "get_data_enabled";
        private static  readonly string CMD_SET_DATA_ENABLED = "set_data_enabled";
        private static  readonly string CMD_SET_WIFI_ENABLED = "set_wifi_enabled";
        private static  readonly string CMD_SET_BT_ENABLED = "set_bt_enabled";
        private static  readonly string CMD_GET_BT_ENABLED = "get_bt_enabled";
        private static  readonly string CMD_SET_LTE_ENABLED = "set_lte_enabled";
        private static  readonly string CMD_SET_CHARGING_SOUND = "set_charging_sound";
        private static  readonly string CMD_GET_LTE_ENABLED = "get_lte_enabled";
        private static  readonly string CMD_SET_AUTO_TIME = "set_auto_time";
        private static  readonly string CMD_SET_TIME = "set_time";
        private static  readonly string CMD_SET_AUTO_TIMEZONE = "set_auto_timezone";
        private static  readonly string CMD_SET_TIMEZONE = "set_timezone";
        private static  readonly string CMD_GET_DST_SAVINGS = "get_dst_savings";
        private static  readonly string CMD_GET_TIMEZONE = "get_timezone";
        private static  readonly string CMD_GET_GMT_OFFSET = "get_gmt_offset";
        private static  readonly string CMD_SET_NTP_SERVER = "set_ntp_server";
        private static  readonly string CMD_SET_SILENT_MODE = "set_silent_mode";
        private static  readonly string CMD_SET_WEARER_ID = "set_wearer_id";
        private static  readonly string CMD_SET_SERIAL_NUM = "set_serial_number";
		private static  readonly string CMD_GET_GPS_STATUS = "get_gps_status";
		private static  readonly string CMD_GET_TIMEZONE_LIST = "get_timezone_list";
        private static  readonly string CMD_SETUP_VPN = "setup_vpn";
        private static  readonly string CMD_SETUP_OPENVPN = "setup_openvpn";
        private static  readonly string CMD_STOP_ALL_VPN = "stop_all_vpn";
        private static  readonly string CMD_SET_DATA_ROAMING_ENABLED = "set_data_roaming_enabled";
        private static  readonly string CMD_CHECK_INTERNET_CONNECTIVITY = "check_internet_connectivity";

        /// <summary>
        /// The numeric values are part of the request: GenerateTone sends them as a 32-bit int, so
        /// renumbering a member changes what the device receives. No members are defined for values
        /// 16 to 23.
        /// </summary>
        public enum ToneType : int
        {
            TONE_DTMF_0 = 0,
            TONE_DTMF_1 = 1,
            TONE_DTMF_2 = 2,
            TONE_DTMF_3 = 3,
            TONE_DTMF_4 = 4,
            TONE_DTMF_5 = 5,
            TONE_DTMF_6 = 6,
            TONE_DTMF_7 = 7,
            TONE_DTMF_8 = 8,
            TONE_DTMF_9 = 9,
            TONE_DTMF_S = 10,
            TONE_DTMF_P = 11,
            TONE_DTMF_A = 12,
            TONE_DTMF_B = 13,
            TONE_DTMF_C = 14,
            TONE_DTMF_D = 15,
            // Tone generator beep and acknowledgement tones.
            TONE_PROP_BEEP = 24,
            CONFIRM = 25,
        };

        /// <summary>
        /// Cached logger. Several methods call IonLogger.GetInstance() again instead of using this
        /// field.
        /// </summary>
        readonly ILogger m_Logger = IonLogger.GetInstance();

        /// <summary>
        /// Guards whole request/reply exchanges on the shared m_Socket. Without it, two threads
        /// could interleave heads and payloads, and one thread could read the reply meant for the
        /// other.
        /// </summary>
        readonly object m_LockObj = new object();

        /// <summary>
        /// Only forwards the endpoint name to CmdManager. No connection work happens here.
        /// </summary>
        public CmdSystemManager() : base(SOCKET_ADDRESS)
        {
        }

        #region implementation of the System Manager

		/// <summary>
		/// Workaround. On modern android versions we need to re enable
		/// the gps periodically (or after some other actions). This is intended
		/// to be called just before trying to read the actual gps data out.
		/// </summary>
		/// <returns><c>true</c>, if location was enabled, <c>false</c> otherwise.</returns>
		public bool EnableLocation()
		{
			// Starts as true so the emulator path reports success without sending anything.
			bool retValue = true;
			if (ConfigurationSettings.GetInstance().IsEmulator) {
				return retValue;
			}

			// The head and the status check sit under one lock, so the status read belongs to this
			// request.
			lock (m_LockObj) {
    			SendHead(CMD_ENABLE_LOCATION);
    
    			// No try/catch here, so a socket exception propagates to the caller instead of
    			// becoming false.
    			retValue = CheckStatus();
			}
			return retValue;
		}


		/// <summary>
		/// Requests a Wi-Fi scan and returns only whether the request succeeded. No scan results
		/// are read back in this method.
		/// </summary>
		public bool UpdateWifiScanResult()
		{
			if (ConfigurationSettings.GetInstance().IsEmulator) {
				return true;
			}

			// Same lock-then-status pattern as EnableLocation, with no exception handling.
			lock (m_LockObj) {
    			SendHead(CMD_WIFI_START_SCAN);
    
    			return CheckStatus();
			}
		}
        
		/// <summary>
		/// Sends the interface name, then reads a 32-bit count followed by that many byte arrays,
		/// turning each into an IPAddress. For example, a count of 2 followed by a 4-byte and a
		/// 16-byte array yields one IPv4 and one IPv6 address. The list is empty in emulator mode
		/// or when the status check fails.
		/// </summary>
		public List<IPAddress> GetLinkAddress(string interfaceName)
        {
            List<IPAddress> linkAddressList = new List<IPAddress>();
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return linkAddressList;
            }

            lock (m_LockObj)
            {
                try
                {
                    SendHead(CMD_GET_LINK_ADDRESS);
                    // Encoding.ASCII replaces any non-ASCII character with '?'.
                    // CheckInternetConnectivity sends its interface name as UTF-8 instead.
                    m_Socket.SendArray(Encoding.ASCII.GetBytes(interfaceName));

                    if (CheckStatus())
                    {
                        // The count comes before the entries, so the loop reads exactly that many
                        // arrays. A count of 0 leaves the list empty.
                        UInt32 entriesNumber = m_Socket.Receive32();
                        for (Int32 i = 0; i != entriesNumber; i++)
                        {
                            // The IPAddress(byte[]) constructor accepts 4 bytes for IPv4 or 16
                            // bytes for IPv6 and throws on any other length. That exception lands
                            // in the catch below.
                            IPAddress tmpIPAddr = new IPAddress(m_Socket.ReceiveArray());
                            linkAddressList.Add(tmpIPAddr);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Addresses already added before an exception stay in the list, so the result
                    // can be partial.
                    m_Logger.Log(TraceModule.System, TraceLevel.Info, "GetLinkAddress exception: " + ex.Message);
                }
            }
            return linkAddressList;
        }

        /// <summary>
        /// Writes the optional static IP block used by the Wi-Fi connect commands. A 0 byte means
        /// no block follows. A 1 byte is followed by six arrays in this order: address, gateway,
        /// primary DNS, secondary DNS, subnet mask, and the domain as UTF-8. It must be called
        /// after the command's other fields and before CheckStatus. If any member is null, the call
        /// throws.
        /// </summary>
        private void WifiSendStaticIpInfo(StaticIpIfo staticIpInfo)
        {
            if (staticIpInfo == null)
            {
                // A null argument is a valid request that carries only the flag byte and no
                // address fields.
                m_Socket.Send8(0);
            }
            else
            {
                m_Socket.Send8(1);
                m_Socket.SendArray(staticIpInfo.IPAddress.GetAddressBytes());
                m_Socket.SendArray(staticIpInfo.Gateway.GetAddressBytes());
                m_Socket.SendArray(staticIpInfo.PrimaryDNS.GetAddressBytes());
                m_Socket.SendArray(staticIpInfo.SecondaryDNS.GetAddressBytes());
                m_Socket.SendArray(staticIpInfo.SubnetMask.GetAddressBytes());
                m_Socket.SendArray(Encoding.UTF8.GetBytes(staticIpInfo.Domain));
            }
        }

        /// <summary>
        /// Head-only command with no payload. Success is taken straight from CheckStatus.
        /// </summary>
        public bool WifiWipeConfig()
        {
            if (ConfigurationSettings.GetInstance().IsEmulator) {
                return true;
            }

            lock (m_LockObj) {
                SendHead(CMD_WIFI_WIPE_CONFIG);
    
                return CheckStatus();
            }
        }

        /// <summary>
        /// The payload is SSID and pass key as UTF-8 arrays, then the static IP block. A null SSID
        /// or pass key makes Encoding.GetBytes throw, and that exception reaches the caller.
        /// </summary>
        public bool WifiConnect(string SSID, string PassKey, StaticIpIfo staticIpInfo)
        {
            if (ConfigurationSettings.GetInstance().IsEmulator) {
                return true;
            }

            lock (m_LockObj) {
                SendHead(CMD_WIFI_CONNECT);

                m_Socket.SendArray(Encoding.UTF8.GetBytes(SSID));
                m_Socket.SendArray(Encoding.UTF8.GetBytes(PassKey));

                WifiSendStaticIpInfo(staticIpInfo);
    
                return CheckStatus();
            }
        }

        /// <summary>
        /// Same layout as WifiConnect with the user name inserted between the SSID and the pass
        /// key.
        /// </summary>
        public bool WifiConnectPeap(string SSID, string Username, string PassKey, StaticIpIfo staticIpInfo)
        {
            if (ConfigurationSettings.GetInstance().IsEmulator) {
                return true;
            }

            lock (m_LockObj) {
                SendHead(CMD_WIFI_CONNECT_PEAP);

                m_Socket.SendArray(Encoding.UTF8.GetBytes(SSID));
                m_Socket.SendArray(Encoding.UTF8.GetBytes(Username));
                m_Socket.SendArray(Encoding.UTF8.GetBytes(PassKey));
                WifiSendStaticIpInfo(staticIpInfo);

               return  CheckStatus();
            }
        }

        /// <summary>
        /// Field order is SSID, client certificate password, CA certificate bytes, client
        /// certificate bytes, then the static IP block. The certificate files are read locally and
        /// their raw contents are sent, not their paths.
        /// </summary>
        public bool WifiConnectTls(string SSID, string CaCertificatePathName, string PrivateClientCertifPathName, string PrivateClientCertifPassword, StaticIpIfo staticIpInfo)
        {
            if (ConfigurationSettings.GetInstance().IsEmulator) {
                return true;
            }

            lock (m_LockObj) {
                SendHead(CMD_WIFI_CONNECT_TLS);

                m_Socket.SendArray(Encoding.UTF8.GetBytes(SSID));

                // The password goes before both certificates. Reordering these sends would
                // misalign every field after it.
                m_Socket.SendArray(Encoding.UTF8.GetBytes(PrivateClientCertifPassword));

                // Send the CA Certificate
                if (File.Exists(CaCertificatePathName))
                {
                    m_Socket.SendArray(File.ReadAllBytes(CaCertificatePathName));
                }
                else
                {
                    // A missing file still sends an empty array, so the peer always receives both
                    // certificate fields. ReadAllBytes can still throw on an existing but
                    // unreadable file.
                    m_Socket.SendArray(new byte[0]);
                }

                // Send the private Client certificate
                if (File.Exists(PrivateClientCertifPathName))
                {
                    m_Socket.SendArray(File.ReadAllBytes(PrivateClientCertifPathName));
                }
                else
                {
                    m_Socket.SendArray(new byte[0]);
                }

                WifiSendStaticIpInfo(staticIpInfo);

                return CheckStatus();
            }
        }

        /// <summary>
        /// Sends SSID and pass key as UTF-8, then the band and the hidden flag as single bytes. The
        /// band defaults to the 5 GHz value when the caller omits it.
        /// </summary>
        public bool StartSoftAp(string SSID, string PassKey, bool isHidden, WifiAccessPointBands band = WifiAccessPointBands.BAND_5GHZ)
        {
            if (ConfigurationSettings.GetInstance().IsEmulator) {
                return true;
            }

            lock (m_LockObj) {
                SendHead(CMD_START_SOFT_AP);

                m_Socket.SendArray(Encoding.UTF8.GetBytes(SSID));
                m_Socket.SendArray(Encoding.UTF8.GetBytes(PassKey));
                // The enum value is cast to one byte. The hidden flag that follows is encoded as 1
                // or 0.
                m_Socket.Send8((byte)band);
                m_Socket.Send8((byte)(isHidden ? 1 : 0));

                return CheckStatus();
            }
        }

        /// <summary>
        /// Head-only command, with no exception handling.
        /// </summary>
        public bool StopSoftAp()
        {
            if (ConfigurationSettings.GetInstance().IsEmulator) {
                return true;
            }

            lock (m_LockObj) {
                SendHead(CMD_STOP_SOFT_AP);
    
                return CheckStatus();
            }
        }

        /// <summary>
        /// Setup a VPN connection based on the supplied profile. Only one VPN connection can be active at a time, setting up a new VPN
        /// connection will cause the previously initialized one to be torn down.
        /// </summary>
        /// <param name="profile">Profile contains all information necessary to connect to a VPN server.</param>
        /// <returns>Returns whether the VPN connection was successfully setup and connection will be attemped</returns>
        public bool SetupVpn(VpnProfile profile)
        {
            // Emulator mode logs the skip and reports success without sending.
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                IonLogger.GetInstance().Log(TraceModule.System,TraceLevel.Info,"SetupVpn: Emulator mode. Skip setup of VPN.");
                return true;
            }

            lock (m_LockObj)
            {
                SendHead(CMD_SETUP_VPN);

                // A null profile sends only a 0 flag byte, with no further fields.
                if (profile == null)
                {
                    m_Socket.Send8(0);
                }
                else
                {
                    m_Socket.Send8(1);
                    // The profile type goes out as a 16-bit value. The six UTF-8 strings after it
                    // must keep this order; a null string throws before CheckStatus runs.
                    m_Socket.Send16((UInt16) profile.Type);
                    m_Socket.SendArray(Encoding.UTF8.GetBytes(profile.Server));
                    m_Socket.SendArray(Encoding.UTF8.GetBytes(profile.L2TPSecret));
                    m_Socket.SendArray(Encoding.UTF8.GetBytes(profile.IpsecIdentifier));
                    m_Socket.SendArray(Encoding.UTF8.GetBytes(profile.IpsecSecret));
                    m_Socket.SendArray(Encoding.UTF8.GetBytes(profile.Username));
                    m_Socket.SendArray(Encoding.UTF8.GetBytes(profile.Password));
                }

                return CheckStatus();
            }
        }

        /// <summary>
        /// Setup a new connection using the inline OpenVPN VpnProfile. This will tear down
        /// any previously established VPN connection.
        /// </summary>
        /// <param name="profile">OpenVpnProfile</param>
        /// <returns>Returns whether the connection was successfully setup.</returns>
        public bool SetupOpenVpn(OpenVpnProfile profile)
        {
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                IonLogger.GetInstance().Log(TraceModule.System,TraceLevel.Info, "SetupOpenVpn: Emulator mode. Skip setup of OpenVPN.");
                return true;
            }

            lock (m_LockObj)
            {
                // Same null-flag convention as SetupVpn, with a different field set after the
                // 16-bit type.
                SendHead(CMD_SETUP_OPENVPN);

                if (profile == null)
                {
                    m_Socket.Send8(0);
                }
                else
                {
                    m_Socket.Send8(1);
                    m_Socket.Send16((UInt16)profile.Type);
                    // The whole inline profile text is sent as one UTF-8 array, followed by the
                    // user name and password.
                    m_Socket.SendArray(Encoding.UTF8.GetBytes(profile.OvpnProfile));
                    m_Socket.SendArray(Encoding.UTF8.GetBytes(profile.Username));
                    m_Socket.SendArray(Encoding.UTF8.GetBytes(profile.Password));
                }

                return CheckStatus();
            }
        }

        /// <summary>
        /// Stops all VPN connections started in any of the SetupVpn methods.
        /// In practise applications should only start a single VPN connection at a time.
        /// </summary>
        /// <returns>Whether all VPN process were stopped.</returns>
        public bool StopAllVpn()
        {
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                IonLogger.GetInstance().Log(TraceModule.System,TraceLevel.Info,"StopAllVpn:  Emulator mode. Skip stopping all VPN.");
                return true;
            }

            lock (m_LockObj)
            {
                // Head-only command. Its result comes straight from CheckStatus.
                SendHead(CMD_STOP_ALL_VPN);
                return CheckStatus();
            }
        }

        /// <summary>
        /// Encodes the static IP block inline, with the same layout as WifiSendStaticIpInfo. After
        /// a successful status it reads one 32-bit flag, where any non-zero value sets
        /// ethIfaceNeedRestart. Emulator mode reports success and sets the flag to true.
        /// </summary>
        public bool EthernetConnect(StaticIpIfo staticIpInfo, out bool ethIfaceNeedRestart)
        {
            if (ConfigurationSettings.GetInstance().IsEmulator) {
                ethIfaceNeedRestart = true;
                return true;
            }

            lock (m_LockObj) {
                SendHead(CMD_ETHERNET_CONNECT);
    
                // A null argument sends the 0 flag only, just as in the Wi-Fi commands.
                if(staticIpInfo == null)
                {
                    m_Socket.Send8(0);
                }
                else
                {
                    m_Socket.Send8(1);
                    m_Socket.SendArray(staticIpInfo.IPAddress.GetAddressBytes());
                    m_Socket.SendArray(staticIpInfo.Gateway.GetAddressBytes());
                    m_Socket.SendArray(staticIpInfo.PrimaryDNS.GetAddressBytes());
                    m_Socket.SendArray(staticIpInfo.SecondaryDNS.GetAddressBytes());
                    m_Socket.SendArray(staticIpInfo.SubnetMask.GetAddressBytes());
                    m_Socket.SendArray(Encoding.UTF8.GetBytes(staticIpInfo.Domain));
                }
    
                if (CheckStatus()) {
    
                    // The restart flag is read only after a successful status, because the reply
                    // carries it only in that case.
                    ethIfaceNeedRestart = m_Socket.Receive32() != 0;
                    return true;
                }
            }
            // Reached only when CheckStatus is false. The out parameter must be assigned on every
            // path, so it is set to false here.
            ethIfaceNeedRestart = false;
            return false;
        }

		/// <summary>
		/// Batterystatus is filled field by field before use, which the compiler allows only for a
		/// struct. The initial values act as sentinels: -1 for percent, voltage and current, -273
		/// for temperature, and Unknown health. These are returned in emulator mode and when the
		/// status check fails. Unlike the other methods, this one takes the lock before the
		/// emulator check.
		/// </summary>
		public Batterystatus GetBatteryStatus()
		{
			Batterystatus status;
			lock (m_LockObj) {
				status.isCharging = false;
				status.isPlugged = false;
				status.batteryPct = -1.0;
				status.temperature = -273.0;
				status.voltage = -1.0;
				status.current = -1.0;
				status.isLowBattery = false;
				status.health = BatteryHealth.Unknown;

				if (ConfigurationSettings.GetInstance().IsEmulator) {
					return status;
				}

				try
				{
					SendHead(CMD_GET_BATTERY_STATUS);
					if (CheckStatus())
					{
						// Seven 32-bit fields are read in this order: charging, plugged, percent,
						// temperature, voltage, current, health. Reordering these reads misparses
						// the reply.
						status.isCharging= m_Socket.Receive32() != 0;
						status.isPlugged = m_Socket.Receive32() != 0;
						// Each raw value is cast to Int32 before scaling, so negative values
						// survive. For example, 853 becomes 85.3 percent, 251 becomes 25.1
						// degrees, 4012 becomes 4.012 volts, and 0xFFFFFF38 becomes -200, giving
						// -0.2 current.
						status.batteryPct = (Int32)m_Socket.Receive32() * 0.1;
						status.temperature = (Int32)m_Socket.Receive32() * 0.1;
						status.voltage = (Int32)m_Socket.Receive32() * 0.001;
						status.current = (Int32)m_Socket.Receive32() * 0.001;
						status.health = (BatteryHealth) (Int32) m_Socket.Receive32();

						// The reported charging flag is overridden using the scaled current. If
						// not reported as charging, it becomes true when current is at least 200;
						// if reported as charging, it stays true only when current is above 0. For
						// example, reported false with a raw value of 250000 gives 250.0 and
						// therefore true, while reported true with a current of 0 gives false.
						status.isCharging = ( !status.isCharging && status.current >= 200 ) || ( status.isCharging && status.current > 0 );
						// Low battery means 3 percent or less while unplugged. For example, 2.5
						// unplugged gives true, and 2.5 plugged in gives false.
						status.isLowBattery = ( status.batteryPct <= 3 && !status.isPlugged );

						// The sysfs files override the socket's temperature and voltage. Both
						// files are parsed before either field is assigned, so if the second read
						// fails, both fields keep the socket values.
						Int32 rawTemp = -1;
						Int32 rawVoltage = -1;
						try {
							// On some android devices only when the tablet is being charged we get precise temperature.
							rawTemp = Int32.Parse(File.ReadAllText("/sys/class/power_supply/battery/temp"));
							// Int32.Parse accepts the trailing newline these files usually carry.
							// The voltage is rounded to the nearest thousand: 4012345 becomes
							// (4012345 + 500) / 1000 = 4012, which gives 4.012.
							rawVoltage = (Int32.Parse(File.ReadAllText("/sys/class/power_supply/battery/voltage_now")) + 500) / 1000;
							status.temperature = rawTemp * 0.1;
							status.voltage = rawVoltage * 0.001;
						} catch {
							/// Ignore errors on Android GNU/Linux read
						}
					}
				}
				catch (Exception ex)
				{
					// Any field already read before an exception keeps its new value, so the
					// returned struct can mix received values and sentinels.
					m_Logger.Log(TraceModule.System, TraceLevel.Info, "getBatteryStatus exception: " + ex.Message);
				}
				return status;
			}
		}

        /// <summary>
        /// Turns a received optional string into null when it is null, empty or only whitespace, so
        /// callers of GetApn and ListTimezone see null for "not set". For example, "  " becomes
        /// null and "proxy" is returned unchanged.
        /// </summary>
        private string FormatString(string input)
        {
            // a string of blanks or an empty string is the same so coalesce to empty
            if(!string.IsNullOrWhiteSpace(input))
            {
                return input;
            }

            return null;
        }

        /// <summary>
        /// The counterpart for sending: null or blank text becomes an empty string.
        /// Encoding.GetBytes therefore never receives null, and the peer gets a zero-length array
        /// for an unset field.
        /// </summary>
        private string PrepareString(string input)
        {
            // a string of blanks or an empty string is the same so coalesce to empty
            if(!string.IsNullOrWhiteSpace(input))
            {
                return input;
            }

            return string.Empty;
        }

        /// <summary>
        /// Treats -1 as "no port" and returns null. Any other value is cast to UInt16 unchecked, so
        /// out-of-range values wrap; for example, 70000 becomes 4464.
        /// </summary>
        private UInt16? FormatUShort(int input)
        {
            if(-1 != input)
            {
                return (UInt16)input;
            }

            return null;
        }

        /// <summary>
        /// Reverses FormatUShort for sending: null becomes -1, and a value goes out as a 32-bit
        /// int.
        /// </summary>
        private int PrepareUShort(UInt16? input)
        {
            if(input.HasValue)
            {
                return input.Value;
            }

            return -1;
        }

        /// <summary>
        /// Get a list of SimStatus status request on each of the sim slots (up to 2 slots are supported), even if the slot is not installed.
        /// </summary>
        /// <returns>List of SimStatus.</returns>
        public List<SimStatus> GetSimInfo()
        {
            List<SimStatus> simInfoList = new List<SimStatus>();
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return simInfoList;
            }

            lock (m_LockObj)
            {
                try
                {
                    SendHead(CMD_GET_SIM_STATUS);
                    if (CheckStatus())
                    {
                        // The unsigned count is cast to Int32, so 0xFFFFFFFF becomes -1 and the
                        // loop adds nothing.
                        Int32 dbEntries = (Int32) m_Socket.Receive32();
                        for (Int32 i = 0; i < dbEntries; ++i)
                        {
                            // Defaults for a slot that is not Ready, so callers always get
                            // non-null strings and Unknown states for it.
                            SimStatus simStatus = new SimStatus
                            {
                                SimIndex = i,
                                Imei = string.Empty,
                                State = SimState.Unknown,
                                Carrier = string.Empty,
                                Imsi = string.Empty,
                                SimNumber = string.Empty,
                                Mcc = -1,
                                Mnc = string.Empty,
                                DataState = DataState.Unknown
                            };

                            simStatus.Imei = Encoding.UTF8.GetString(m_Socket.ReceiveArray());

                            simStatus.State = (SimState) (int) m_Socket.Receive32();

                            // Mcc is read as a signed value and Mnc as text; the two are kept in
                            // different types on both the create and read paths.
                            if (SimState.Ready == simStatus.State)
                            {
                                simStatus.Mcc = m_Socket.ReceiveS32();
                                simStatus.Mnc = Encoding.UTF8.GetString(m_Socket.ReceiveArray());
                                simStatus.SimNumber = Encoding.UTF8.GetString(m_Socket.ReceiveArray());
                                simStatus.Imsi = Encoding.UTF8.GetString(m_Socket.ReceiveArray());
                                simStatus.Carrier = Encoding.UTF8.GetString(m_Socket.ReceiveArray());
                                simStatus.DataState = (DataState) (int) m_Socket.Receive32();
                                simStatus.IsDataRoamingEnabled = (m_Socket.Receive32() != 0);
                            }

                            simInfoList.Add(simStatus);
                        }
                    }
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.System, TraceLevel.Info, "GetSimInfo exception: " + ex.Message);
                }
            }

            return simInfoList;
        }

        /// <summary>
        /// Get the List Access Point used for data access.
        /// </summary>
        public List<ApnInfo> GetApn(int simId)
        {
            // An empty list is returned in emulator mode, on a failed status, or when an exception
            // occurs before any entry is added.
            List<ApnInfo> ApnInfoList = new List<ApnInfo>();
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return ApnInfoList;
            }

            lock (m_LockObj)
            {
                try
                {
                    SendHead(CMD_GET_APN);
                    // The SIM id goes out as the four bytes from BitConverter, which follow the
                    // host's byte order.
                    m_Socket.Send(BitConverter.GetBytes(simId));

                    if (CheckStatus())
                    {
                        // Each entry holds id, name, APN, proxy, port, user name and password. C#
                        // evaluates object initializer members in textual order, so reordering the
                        // properties below changes the order in which the fields are read.
                        Int32 dbEntries = m_Socket.ReceiveS32();
                        for (Int32 i = 0; i < dbEntries; ++i)
                        {
                            ApnInfo ApnInfo = new ApnInfo
                            {
                                Id = m_Socket.ReceiveS32(),
                                Name = Encoding.UTF8.GetString(m_Socket.ReceiveArray()),
                                Apn = Encoding.UTF8.GetString(m_Socket.ReceiveArray()),
                                Proxy = FormatString(Encoding.UTF8.GetString(m_Socket.ReceiveArray())),
                                Port = FormatUShort(m_Socket.ReceiveS32()),
                                Username = FormatString(Encoding.UTF8.GetString(m_Socket.ReceiveArray())),
                                Password = FormatString(Encoding.UTF8.GetString(m_Socket.ReceiveArray())),
                            };
                            ApnInfoList.Add(ApnInfo);
                            // The credentials themselves are not logged, only whether each one is
                            // set.
                            m_Logger.Log(TraceModule.System, TraceLevel.Info, $"GetApn Apn {i} {ApnInfo.Id} {ApnInfo.Name} {ApnInfo.Apn} {ApnInfo.Proxy ?? "null"} " +
                                $"{(ApnInfo.Port == null ? "null" : ApnInfo.Port.ToString())} username configured={!string.IsNullOrEmpty(ApnInfo.Username)} " +
                                $"password configured={!string.IsNullOrEmpty(ApnInfo.Password)}");
                        }
                    }
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.System, TraceLevel.Info, "GetApn exception: " + ex.Message);
                }
            }
            return ApnInfoList;
        }

        /// <summary>
        /// Get the Id of the Preferred Access Point for the given SIM ID.
        /// </summary>
        /// <param name="simId">SIM ID.</param>
        /// <returns>int</returns>
        public int GetPreferredApn(int simId)
        {
            // -1 is returned in emulator mode, on a failed status, or on an exception, so callers
            // cannot tell these cases apart from a missing preferred APN.
            int id = -1;
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return id;
            }

            lock (m_LockObj)
            {
                try
                {
                    SendHead(CMD_GET_PREFERRED_APN);
                    m_Socket.Send(BitConverter.GetBytes(simId));

                    if (CheckStatus())
                    {
                        id = m_Socket.ReceiveS32();
                    }
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.System, TraceLevel.Info, "GetPreferredApn exception: " + ex.Message);
                }
            }
            return id;
        }

        /// <summary>
        /// Field order is SIM id, name, APN, MCC, MNC, proxy, port, user name, password. Name and
        /// APN are not passed through PrepareString, so a null in either throws, and the catch
        /// turns that into false. Optional fields go out as empty strings or a -1 port.
        /// </summary>
        public bool CreateApn(ApnCreateInfo createInfo)
        {
            // This starts as true for the emulator path; a failed status check or an exception
            // reports false. The same pattern applies to the other APN setters
            // below.
            bool status = true;
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return status;
            }

            lock (m_LockObj)
            {
                try
                {
                    SendHead(CMD_CREATE_APN);
                    m_Socket.Send(BitConverter.GetBytes(createInfo.SimId));

                    m_Socket.SendArray(Encoding.UTF8.GetBytes(createInfo.Name));
                    m_Socket.SendArray(Encoding.UTF8.GetBytes(createInfo.Apn));
                    m_Socket.Send(BitConverter.GetBytes(createInfo.Mcc));
                    m_Socket.SendArray(Encoding.UTF8.GetBytes(createInfo.Mnc)); // mnc is a number but the flex updater keeps it as a string
                    m_Socket.SendArray(Encoding.UTF8.GetBytes(PrepareString(createInfo.Proxy)));
                    // A null port goes out as -1, matching what FormatUShort maps back to null on
                    // read.
                    m_Socket.Send(BitConverter.GetBytes(PrepareUShort(createInfo.Port)));
                    m_Socket.SendArray(Encoding.UTF8.GetBytes(PrepareString(createInfo.Username)));
                    m_Socket.SendArray(Encoding.UTF8.GetBytes(PrepareString(createInfo.Password)));

                    if (!CheckStatus())
                    {
                        status = false;
                    }
                }
                catch (Exception ex)
                {
                    status = false;
                    m_Logger.Log(TraceModule.System, TraceLevel.Info, "CreateApn exception: " + ex.Message);
                }
            }
            return status;
        }

        /// <summary>
        /// Sends the SIM id and the APN id as two 4-byte ints. The result is false when the status
        /// check fails or an exception occurs.
        /// </summary>
        public bool SetPreferredApn(int simId, int apnId)
        {
            bool status = true;
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return status;
            }

            lock (m_LockObj)
            {
                try
                {
                    SendHead(CMD_SET_PREFERRED_APN);
                    m_Socket.Send(BitConverter.GetBytes(simId));
                    m_Socket.Send(BitConverter.GetBytes(apnId));

                    if (!CheckStatus())
                    {
                        status = false;
                    }
                }
                catch (Exception ex)
                {
                    status = false;
                    m_Logger.Log(TraceModule.System, TraceLevel.Info, "SetPreferredApn exception: " + ex.Message);
                }
            }
            return status;
        }

        /// <summary>
        /// Identifies the entry by Id alone. Unlike CreateApn, no SIM id, MCC or MNC is sent; the
        /// remaining fields are encoded the same way.
        /// </summary>
        public bool UpdateApn(ApnInfo info)
        {
            bool status = true;
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return status;
            }

            lock (m_LockObj)
            {
                try
                {
                    SendHead(CMD_UPDATE_APN);
                    m_Socket.Send(BitConverter.GetBytes(info.Id));

                    m_Socket.SendArray(Encoding.UTF8.GetBytes(info.Name));
                    m_Socket.SendArray(Encoding.UTF8.GetBytes(info.Apn));
                    m_Socket.SendArray(Encoding.UTF8.GetBytes(PrepareString(info.Proxy)));
                    m_Socket.Send(BitConverter.GetBytes(PrepareUShort(info.Port)));
                    m_Socket.SendArray(Encoding.UTF8.GetBytes(PrepareString(info.Username)));
                    m_Socket.SendArray(Encoding.UTF8.GetBytes(PrepareString(info.Password)));

                    if (!CheckStatus())
                    {
                        status = false;
                    }
                }
                catch (Exception ex)
                {
                    status = false;
                    m_Logger.Log(TraceModule.System, TraceLevel.Info, "UpdateApn exception: " + ex.Message);
                }
            }
            return status;
        }

        /// <summary>
        /// Sends only the APN id and reports false on a failed status or an exception.
        /// </summary>
        public bool DeleteApn(int apnId)
        {
            bool status = true;
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return status;
            }

            lock (m_LockObj)
            {
                try
                {
                    SendHead(CMD_DELETE_APN);
                    m_Socket.Send(BitConverter.GetBytes(apnId));

                    if (!CheckStatus())
                    {
                        status = false;
                    }
                }
                catch (Exception ex)
                {
                    status = false;
                    m_Logger.Log(TraceModule.System, TraceLevel.Info, "DeleteApn exception: " + ex.Message);
                }
            }
            return status;
        }

        /// <summary>
        /// Head-only command, wrapped in the same true-until-failure status pattern as the other
        /// APN setters.
        /// </summary>
        public bool ResetApns()
        {
            bool status = true;
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return status;
            }

            lock (m_LockObj)
            {
                try
                {
                    SendHead(CMD_RESET_APNS);

                    if (!CheckStatus())
                    {
                        status = false;
                    }
                }
                catch (Exception ex)
                {
                    status = false;
                    m_Logger.Log(TraceModule.System, TraceLevel.Info, "ResetApns exception: " + ex.Message);
                }
            }
            return status;
        }

        public bool GetDataEnable(int simId)
        {
            // false is returned in emulator mode, on failure, and when data is actually disabled,
            // so the result alone does not show whether the query worked.
            bool enabled = false;
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return enabled;
            }

            lock (m_LockObj)
            {
                try
                {
                    SendHead(CMD_GET_DATA_ENABLED);
                    m_Socket.Send(BitConverter.GetBytes(simId));

                    if (CheckStatus())
                    {
                        // Any non-zero reply counts as enabled.
                        enabled = (0 != m_Socket.ReceiveS32());
                    }
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.System, TraceLevel.Info, "GetDataEnable exception: " + ex.Message);
                }
            }
            return enabled;
        }

        public bool SetDataEnable(int simId, bool enabled)
        {
            // status starts false, so an exception yields false, while the emulator path returns
            // true explicitly.
            bool status = false;
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return true;
            }

            lock (m_LockObj)
            {
                try
                {
                    SendHead(CMD_SET_DATA_ENABLED);
                    m_Socket.Send(BitConverter.GetBytes(simId));
                    // The flag goes out as a 4-byte int, 1 or 0, after the 4-byte SIM id.
                    m_Socket.Send(BitConverter.GetBytes(enabled ? 1 : 0));

                    status = CheckStatus();
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.System, TraceLevel.Info, "SetDataEnable exception: " + ex.Message);
                }
            }
            return status;
        }

        /// <summary>
        /// Same encoding as SetDataEnable. In emulator mode this method returns false, where
        /// SetDataEnable returns true.
        /// </summary>
        public bool SetDataRoamingEnable(int simId, bool enabled)
        {
            bool status = false;
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return false;
            }

            lock (m_LockObj)
            {
                try
                {
                    SendHead(CMD_SET_DATA_ROAMING_ENABLED);
                    m_Socket.Send(BitConverter.GetBytes(simId));
                    m_Socket.Send(BitConverter.GetBytes(enabled ? 1 : 0));

                    status = CheckStatus();
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.System, TraceLevel.Info, "DataRoamingEnabled exception: " + ex.Message);
                }
            }
            return status;
        }

        public CellStatus GetCellInfo()
        {
            // null is returned in emulator mode, on a failed status, or on an exception. After a
            // successful status the result is always non-null.
            CellStatus retStatus = null;
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return retStatus;
            }

            lock (m_LockObj)
            {
                try
                {
                    SendHead(CMD_GET_CELL_STATUS);
                    if (CheckStatus())
                    {
                        UInt32 hasDataConnection = m_Socket.Receive32();

                        // Only a value of exactly 1 is followed by cell fields. Any other value,
                        // such as 0 or 2, yields the placeholder below and reads nothing more.
                        if (1 == hasDataConnection)
                        {

                            // The initializer reads type, operator, signal quality and dBm level
                            // in order; this order must match the reply.
                            retStatus = new CellStatus
                            {
                                Type = (CellType)(int)m_Socket.Receive32(),
                                Operator = Encoding.UTF8.GetString(m_Socket.ReceiveArray()),
                                SignalQuality = (SignalQuality)(int)m_Socket.Receive32(),
                                SignalDbmLevel = (int)m_Socket.Receive32()
                            };
                        }
                        else
                        {
                            // The placeholder lets callers tell "no data connection" (non-null,
                            // Unknown type) apart from a failed query (null).
                            retStatus = new CellStatus
                            {
                                Type = CellType.Unknown,
                                Operator = string.Empty,
                                SignalQuality = SignalQuality.None,
                                SignalDbmLevel = 0
                            };
                        }
                    }
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.System, TraceLevel.Info, "GetCellInfo exception: " + ex.Message);
                }
            }
            return retStatus;
        }

        /// <summary>
        /// Sends one 4-byte flag, 1 or 0. The emulator path reports success.
        /// </summary>
        public bool SetWifiEnable(bool enabled)
        {
            bool status = false;
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return true;
            }

            lock (m_LockObj)
            {
                try
                {
                    SendHead(CMD_SET_WIFI_ENABLED);
                    m_Socket.Send(BitConverter.GetBytes(enabled ? 1 : 0));

                    status = CheckStatus();
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.System, TraceLevel.Info, "SetWifiEnable exception: " + ex.Message);
                }
            }
            return status;
        }

        /// <summary>
        /// Same single-flag request as SetWifiEnable, under its own command name.
        /// </summary>
        public bool SetBluetoothEnable(bool enabled)
        {
            bool status = false;
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return true;
            }

            lock (m_LockObj)
            {
                try
                {
                    SendHead(CMD_SET_BT_ENABLED);
                    m_Socket.Send(BitConverter.GetBytes(enabled ? 1 : 0));

                    status = CheckStatus();
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.System, TraceLevel.Info, "SetBluetoothEnable exception: " + ex.Message);
                }
            }
            return status;
        }

        /// <summary>
        /// Returns false in emulator mode, on failure, or when Bluetooth is reported off. Any
        /// non-zero reply counts as on.
        /// </summary>
        public bool GetBluetoothEnable()
        {
            bool enabled = false;
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return enabled;
            }

            lock (m_LockObj)
            {
                try
                {
                    SendHead(CMD_GET_BT_ENABLED);

                    if (CheckStatus())
                    {
                        enabled = (0 != m_Socket.ReceiveS32());
                    }
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.System, TraceLevel.Info, "GetBluetoothEnable exception: " + ex.Message);
                }
            }
            return enabled;
        }

        /// <summary>
        /// Last value passed to SetLteEnable. It stays null until the first call, and while it is
        /// null UpdateLte sends nothing.
        /// </summary>
        private bool? m_LteEnable = null;
        /// <summary>
        /// When true, this forces LTE off regardless of m_LteEnable. Clearing it restores the
        /// stored request.
        /// </summary>
        private bool m_LteLock = false;

        /// <summary>
        /// Sends the effective LTE state, which is on only when a request is stored, the lock is
        /// off, and the request is true. For example, a request of true with the lock off sends 1,
        /// while a request of true with the lock on sends 0. With no stored request it returns true
        /// without sending. There is no emulator check here, but in emulator mode m_LteEnable is
        /// never set, so nothing is sent.
        /// </summary>
        private bool UpdateLte()
        {
            bool status = true;
            if (m_LteEnable.HasValue)
            {
                // The nullable is known to have a value here, so the cast cannot throw.
                bool effectiveLteEnable = !m_LteLock && (bool)m_LteEnable;

                lock (m_LockObj)
                {
                    try
                    {
                        SendHead(CMD_SET_LTE_ENABLED);
                        m_Socket.Send(BitConverter.GetBytes(effectiveLteEnable ? 1 : 0));

                        status = CheckStatus();
                    }
                    catch (Exception ex)
                    {
                        m_Logger.Log(TraceModule.System, TraceLevel.Info, "SetLteEnable exception: " + ex.Message);
                    }
                }
            }
            return status;
        }

        public bool SetLteEnable(bool enabled)
        {
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return true;
            }

            // The request is stored before sending, so it persists even if the send fails, and
            // later lock changes re-send it.
            m_LteEnable = enabled;
            return UpdateLte();
        }

        public bool SetLteLock(bool lockActive)
        {
            bool status = true;
            // Only a change of lock state triggers a send. Repeating the current state returns
            // true with no traffic.
            if (m_LteLock != lockActive)
            {
                m_LteLock = lockActive;
                status = UpdateLte();
            }
            return status;
        }

        /// <summary>
        /// One 4-byte flag request. The emulator path returns true.
        /// </summary>
        public bool SetChargingSound(bool enabled)
        {
            bool status = false;
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return true;
            }

            lock (m_LockObj)
            {
                try
                {
                    SendHead(CMD_SET_CHARGING_SOUND);
                    m_Socket.Send(BitConverter.GetBytes(enabled ? 1 : 0));

                    status = CheckStatus();
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.System, TraceLevel.Info, "SetChargingSound  exception: " + ex.Message);
                }
            }
            return status;
        }

        /// <summary>
        /// Reports what the device returns, not the cached m_LteEnable, so the two can differ while
        /// the LTE lock is active.
        /// </summary>
        public bool GetLteEnable()
        {
            bool enabled = false;
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return enabled;
            }

            lock (m_LockObj)
            {
                try
                {
                    SendHead(CMD_GET_LTE_ENABLED);

                    if (CheckStatus())
                    {
                        enabled = (0 != m_Socket.ReceiveS32());
                    }
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.System, TraceLevel.Info, "GetLteEnable exception: " + ex.Message);
                }
            }
            return enabled;
        }

        /// <summary>
        /// The interface name is sent as UTF-8. A non-zero reply means connected. false also covers
        /// emulator mode, a failed status and exceptions, which are logged at Warn level.
        /// </summary>
        public bool CheckInternetConnectivity(String interfaceName)
        {
            bool status = false;
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return status;
            }

            lock (m_LockObj)
            {
                try
                {
                    SendHead(CMD_CHECK_INTERNET_CONNECTIVITY);
                    m_Socket.SendArray(Encoding.UTF8.GetBytes(interfaceName));

                    if (CheckStatus())
                    {
                        status = (0 != m_Socket.ReceiveS32());
                    }
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.System, TraceLevel.Warn, "CheckInternetConnectivity exception: " + ex.Message);
                }
            }
            return status;
        }

        /// <summary>
        /// One 4-byte flag. The emulator path returns true.
        /// </summary>
        public bool SetSystemAutoTime(bool enabled)
        {
            bool status = false;
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return true;
            }

            lock (m_LockObj)
            {
                try
                {
                    SendHead(CMD_SET_AUTO_TIME);
                    m_Socket.Send(BitConverter.GetBytes(enabled ? 1 : 0));

                    status = CheckStatus();
                }
                catch (Exception ex)
                {
                    IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Info, "SetSystemAutoTime exception: " + ex.Message);
                }
            }
            return status;
        }

        public bool SetSystemTime(DateTime time)
        {
            bool status = false;
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return true;
            }

            lock (m_LockObj)
            {
                try
                {
                    // DateTime subtraction ignores DateTimeKind, so the given time is treated as
                    // UTC whatever its Kind. For example, 1970-01-01 00:00:01 gives 1000.
                    DateTime utcTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                    Int64 msSinceUnixEpoch = (Int64) (time - utcTime).TotalMilliseconds;

                    SendHead(CMD_SET_TIME);
                    // Sent as the eight bytes of a 64-bit millisecond count.
                    m_Socket.Send(BitConverter.GetBytes(msSinceUnixEpoch));
                    status = CheckStatus();
                }
                catch (Exception ex)
                {
                    IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Info, "SetSystemTime exception: " + ex.Message);
                }
            }
            return status;
        }

        /// <summary>
        /// One 4-byte flag under its own command name, with the same success rules as
        /// SetSystemAutoTime.
        /// </summary>
        public bool SetSystemAutoTimezone(bool enabled)
        {
            bool status = false;
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return true;
            }

            lock (m_LockObj)
            {
                try
                {
                    SendHead(CMD_SET_AUTO_TIMEZONE);
                    m_Socket.Send(BitConverter.GetBytes(enabled ? 1 : 0));

                    status = CheckStatus();
                }
                catch (Exception ex)
                {
                    IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Info, "SetSystemAutoTimezone exception: " + ex.Message);
                }
            }
            return status;
        }

        public List<string> ListTimezone()
        {
            // Stays empty unless the whole list is read, because the working list replaces it only
            // after the loop finishes; an exception partway through returns an empty list.
            var tmpResults = new List<string>();
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return tmpResults;
            }

            lock (m_LockObj)
            {
                try
                {
                    SendHead(CMD_GET_TIMEZONE_LIST);

                    if (CheckStatus())
                    {
                        var tmpList = new List<string>();
                        Int32 count = m_Socket.ReceiveS32();
                        for (Int32 i = 0; i < count; ++i)
                        {
                            // FormatString turns blank names into null, and those are skipped. The
                            // result can therefore be shorter than the count received.
                            var tmpString = FormatString(Encoding.UTF8.GetString(m_Socket.ReceiveArray()));
                            if (tmpString != null)
                            {
                                tmpList.Add(tmpString);
                            }
                        }
                        tmpResults = tmpList;
                    }
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.System, TraceLevel.Info, "GetLteEnable exception: " + ex.Message);
                }
            }
            return tmpResults; // return the condensed results
        }
        /// <summary>
        /// Sends the timezone name as a UTF-8 array. A null name throws inside the try and yields
        /// false.
        /// </summary>
        public bool SetSystemTimezone(string timezone)
        {
            bool status = false;
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return true;
            }

            lock (m_LockObj)
            {
                try
                {
                    SendHead(CMD_SET_TIMEZONE);
                    m_Socket.SendArray(Encoding.UTF8.GetBytes(timezone));

                    status = CheckStatus();
                }
                catch (Exception ex)
                {
                    IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Info, "SetSystemTimezone exception: " + ex.Message);
                }
            }
            return status;
        }

        public int GetDstSavings()
        {
            // 0 is returned in emulator mode or on failure, and also whenever the device reports
            // 0.
            int dstSavings = 0;
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return dstSavings;
            }

            lock (m_LockObj)
            {
                try
                {
                    SendHead(CMD_GET_DST_SAVINGS);

                    if (CheckStatus())
                    {
                        dstSavings = m_Socket.ReceiveS32();
                    }
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.System, TraceLevel.Info, "GetDstSavings exception: " + ex.Message);
                }
            }
            return dstSavings;
        }

        public string GetSystemTimezone()
        {
            // This fixed name is what callers get in emulator mode, on a failed status, or on an
            // exception.
            string timezone = "Eastern Standard Time";
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return timezone;
            }

            lock (m_LockObj)
            {
                try
                {
                    SendHead(CMD_GET_TIMEZONE);

                    if (CheckStatus())
                    {
                        timezone = Encoding.UTF8.GetString(m_Socket.ReceiveArray());
                        IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Debug, "GetSystemTimezone indicates: " + timezone);
                    }
                }
                catch (Exception ex)
                {
                    IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Info, "GetSystemTimezone exception: " + ex.Message);
                }
            }
            return timezone;
        }

        public int GetSystemGmtOffset()
        {
            // 0 is the fallback for emulator mode and for failure, so it cannot be told apart from
            // a real zero offset.
            int systemGmtOffset = 0;
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return systemGmtOffset;
            }

            lock (m_LockObj)
            {
                try
                {
                    SendHead(CMD_GET_GMT_OFFSET);

                    if (CheckStatus())
                    {
                        systemGmtOffset = m_Socket.ReceiveS32();
                    }
                }
                catch (Exception ex)
                {
                    IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Info, "GetSystemGmtOffset exception: " + ex.Message);
                }
            }
            return systemGmtOffset;
        }

        /// <summary>
        /// Sends a server index as a 4-byte int and an address as UTF-8. When the address is
        /// classed as a DNS name, it is first resolved to an IP literal. The lookup runs before the
        /// lock is taken, so other commands are not held up while it waits.
        /// </summary>
        public bool SetNtpServer(int server, string address)
        {
            bool status = false;
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return true;
            }

            bool isDnsAddress = false;
            // Checks if the string is a valid IP address or a DNS name
            try
            {
                if (UriHostNameType.Dns ==  Uri.CheckHostName(address))
                {
                    isDnsAddress = true;
                }
            }
            catch(Exception ex)
            {
                m_Logger.Log(TraceModule.System, TraceLevel.Error, "CmdSystemManager::SetNtpServer:  Error checking the host name {0}. Msg:{1}", address, ex.Message);
            }

            if (isDnsAddress)
            {
                try
                {
                    // Do a DNS lookup for the address and use the first address returned
                    IPAddress[] hostAdressList  = Dns.GetHostAddresses(address);
                    // The first returned address is used. If the lookup fails or returns nothing,
                    // the name is sent unchanged.
                    if (hostAdressList.Length > 0)
                    {
                        address = hostAdressList[0].ToString();
                    }
                }
                catch{
                }
            }

            lock (m_LockObj)
            {
                try
                {
                    SendHead(CMD_SET_NTP_SERVER);
                    m_Socket.Send(BitConverter.GetBytes(server));
                    m_Socket.SendArray(Encoding.UTF8.GetBytes(address));

                    status = CheckStatus();
                }
                catch (Exception ex)
                {
                      IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Info, "SetNtpServer exception: " + ex.Message);
                }
            }
            return status;
        }

        /// <summary>
        /// One 4-byte flag, 1 for active and 0 otherwise.
        /// </summary>
        public bool SetSilentMode(bool active)
        {
            bool status = false;
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return true;
            }

            lock (m_LockObj)
            {
                try
                {
                    SendHead(CMD_SET_SILENT_MODE);
                    m_Socket.Send(BitConverter.GetBytes(active ? 1 : 0));

                    status = CheckStatus();
                }
                catch (Exception ex)
                {
                       IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Info, "SetSilentMode exception: " + ex.Message);
                }
            }
            return status;
        }

        /// <summary>
        /// Sends three 4-byte ints: tone type, volume widened from its byte, and duration in
        /// milliseconds. The emulator path returns true.
        /// </summary>
        public bool GenerateTone(ToneType toneType, byte volume, int durationMs)
        {
            bool status = false;
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return true;
            }

            lock (m_LockObj)
            {
                try
                {
                    SendHead(CMD_GENERATE_TONE);
                    m_Socket.Send(BitConverter.GetBytes((int)toneType));
                    m_Socket.Send(BitConverter.GetBytes((int)volume));
                    m_Socket.Send(BitConverter.GetBytes(durationMs));

                    status = CheckStatus();
                }
                catch (Exception ex)
                {
                      IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Info, "SetSilentMode exception: " + ex.Message);
                }
            }
            return status;
        }

        public GpsDetailedStatus GetGpsStatus()
        {
            // Stays null in emulator mode, on a failed status, on an exception, or when the
            // satellite count is 0 or negative.
            GpsDetailedStatus newGpsStatus = null;
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return null;
            }

            lock (m_LockObj)
            {
                try
                {
                    SendHead(CMD_GET_GPS_STATUS);
                    if (CheckStatus())
                    {
                        // The satellite count comes first. The timestamps follow only when it is
                        // positive, so the count decides whether anything more is read.
                        Int32 numSats = m_Socket.ReceiveS32();
                        if (numSats > 0)
                        {
                            var gpsStatus = new GpsDetailedStatus
                            {
                                SatelliteList = null,
                                CurrTs        = 0,
                                StatusTs      = 0,
                            };
                            // Two 64-bit timestamps, then one record per satellite. For example, a
                            // count of 3 reads 2 longs followed by 3 groups of int, int and
                            // double.
                            gpsStatus.StatusTs   = m_Socket.ReceiveS64();
                            gpsStatus.CurrTs     = m_Socket.ReceiveS64();
                            gpsStatus.SatelliteList = new List<GpsDetailedStatus.SatelliteInfo>();

                            for (Int32 i=0; i<numSats; i++)
                            {
                                var gs = new GpsDetailedStatus.SatelliteInfo
                                {
                                    Constellation = (SatelliteConstellation) m_Socket.ReceiveS32(),
                                    Id            = m_Socket.ReceiveS32(),
                                    Signal        = m_Socket.ReceiveDouble(),
                                };
                                gpsStatus.SatelliteList.Add(gs);
                            }
                            // The result is published only after every satellite is read, so an
                            // exception mid-list still returns null.
                            newGpsStatus = gpsStatus;
                        }
                    }
                }
                catch(Exception ex)
                {
                    IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Info, "GetGpsStatus exception: " + ex.Message);
                }

            }
            return newGpsStatus;
        }

        /// <summary>
        /// Sends the id as UTF-8 and logs it in both the emulator and device paths. There is no
        /// catch, so a socket exception reaches the caller.
        /// </summary>
        public bool SetWearerId(string ID)
        {
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Info, "SetWearerId sent: " + ID);
                return true;
            }

            lock (m_LockObj)
            {
                SendHead(CMD_SET_WEARER_ID);
                m_Socket.SendArray(Encoding.UTF8.GetBytes(ID));

                IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Info, "SetWearerId sent: " + ID);

                return CheckStatus();
            }
        }

        /// <summary>
        /// Same pattern as SetWearerId: the serial number is logged, and exceptions are not caught.
        /// </summary>
        public bool SetSerNum(string sn)
        {
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Info, "SetSerNum sent: " + sn);
                return true;
            }

            lock (m_LockObj)
            {
                SendHead(CMD_SET_SERIAL_NUM);
                m_Socket.SendArray(Encoding.UTF8.GetBytes(sn));

                IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Info, "SetSerNum sent: " + sn);

                return CheckStatus();
            }
        }

        #endregion
    }
}
