/*
 * Builds and drives the screens of the device's small OLED display: it creates icon, text and
 * date/time items, arranges them into screens chosen by board and product type, and keeps the
 * current screen on the OLED manager. One instance is reached through GetInstance, which runs
 * Initialize once; Initialize builds the items and screens and then sets Language, which loads
 * localized strings into the header items. Status refresh methods write into the shared items, and
 * an item placed on several screens, such as the battery icon, changes on all of them at once.
 * Each screen names its next screen, forming a ring that NextScreen walks while skipping disabled
 * entries. After a language change the UpdateMsgLanguage flags make the battery, LTE and storage
 * refreshes rewrite their text even when the reported values are unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Services.Core.Common;
using Ion.Services.Core.Oled;
using System.Xml.Linq;

namespace Ion.Services.Core.PerceptServices.Common
{
    /// <summary>
    /// Holds every display item as a field and the screen table in m_DisplayScreens; refresh
    /// methods compare new input with the m_Last* fields and write to an item only when a value or
    /// status has changed.
    /// </summary>
    public class PerceptDisplayScreens : IPerceptDisplayScreens, IDisposable
    {
        /// <summary>
        /// One bit per status area whose text must be rewritten in the current language. The
        /// Language setter sets all seven bits; the battery, LTE and storage refreshes each clear
        /// their own bit once they have rewritten their text.
        /// </summary>
        [Flags]
        public enum UpdateMsgLanguageEnum
        {
            Battery         = 0x1,
            LTE             = 0x2,
            Storage         = 0x4,
            GPS             = 0x8,
            EthConnected    = 0x10,
            WiFiSignal      = 0x20,
            SdCard          = 0x40,
        }       
        /// <summary>
        /// Assigned inside the lock before Initialize runs. The lock can be re-entered by the
        /// thread that holds it, so a call to GetInstance made on that same thread during
        /// Initialize gets this partly built instance.
        /// </summary>
        private static PerceptDisplayScreens s_Instance = null;

        private static readonly object s_LockObject = new object();

        private PerceptDisplayScreens()
        {
        }

        /// <summary>
        /// Creates the instance on first use and initializes it while still holding the lock, so
        /// other threads wait until the screens and strings are in place.
        /// </summary>
        public static IPerceptDisplayScreens GetInstance()
        {
            lock (s_LockObject)
            {
                if (s_Instance == null)
                {
                    // The constructor is empty; all setup happens in Initialize, which depends on
                    // the board fields set by field initializers that run before any constructor
                    // body.
                    s_Instance = new PerceptDisplayScreens();
                    s_Instance.Initialize();
                }
            }

            return s_Instance;
        }

        /// <summary>
        /// Standard dispose pattern: the work happens in the virtual overload, and finalization is
        /// suppressed because the resources are released here.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes only the three date/time items; the icon and text items and the screen table
        /// are left untouched.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            m_Time.Dispose();
            m_DateTime0.Dispose();
            m_DateTime1.Dispose();
        }
        /// <summary>
        /// Counts the screens built for this board, including disabled ones and screens that are
        /// not on the ring. On a P360 V2 mini no screens are built, so the count is 0.
        /// </summary>
        public int NumberOfScreens
        {
            get
            {
                return m_DisplayScreens.Count;
            }
        }

        /// <summary>
        /// The setter ignores any screen that was not built for this board, and the stored current
        /// screen then keeps its old value.
        /// </summary>
        public PerceptScreens CurrentScreen
        {
            get
            {
                return m_CurrentScreen;
            }

            set
            {
                try
                {
                    // m_CurrentScreen is updated before the OLED manager is given the screen, so
                    // it keeps the new value even if that assignment throws.
                    if (m_DisplayScreens.ContainsKey(value))
                    {
                        m_CurrentScreen = value;
                        m_OledManager.Screen = m_DisplayScreens[value].Screen;
                    }
                }
                catch(Exception ex)
                {
                    IonLogger.GetInstance().Log(TraceModule.TERMSRVR, TraceLevel.IONINFO, ex.ToString());
                }
            }
        }

        /// <summary>
        /// Walks the ring from the current screen's Next link and skips every screen whose Enabled
        /// is false. For example, on a P310 with VPN disabled, the screen after LTE is Vpn, which
        /// is skipped, so SDCard is returned.
        /// </summary>
        public PerceptScreens NextScreen
        {
            get 
            {

                // The dictionary indexer throws if the current screen has no entry. This is the
                // case on a P360 V2 mini, where no screens are built.
                PerceptScreens nextScreen = m_DisplayScreens[m_CurrentScreen].Next;
                
                // The loop only ends when it reaches an enabled screen, so the ring must contain
                // at least one. It can return the current screen itself if that is the only
                // enabled one.
                while (!m_DisplayScreens[nextScreen].Enabled)
                {
                    nextScreen = m_DisplayScreens[nextScreen].Next;
                } 

                return nextScreen;
            }
        }

        public bool IsDisplayOn
        {
            get
            {
                return m_OledManager.IsOledOn;
            }
        }

        /// <summary>
        /// Passes through to the OLED manager's display-on timeout. The unit and range are whatever
        /// that manager uses.
        /// </summary>
        public int DisplayTimeout
        {
            get
            {
                return m_OledManager.DisplayOnTimeout;
            }
            set
            {
                m_OledManager.DisplayOnTimeout = value;
            }
        }

        /// <summary>
        /// Changing the language reloads the string table and rewrites every header item, then
        /// marks all status texts for rewriting, so the language change reaches each screen.
        /// </summary>
        public string Language
        {
            get
            {
                return m_DisplayLanguage;
            }
            set
            {
                // Saved now and reapplied at the end so that the OLED manager is handed the
                // current screen again after the strings have changed.
                PerceptScreens screen = CurrentScreen;
                m_DisplayLanguage = value; 
                // The comparisons are exact and case-sensitive. "fr" loads French, but "FR" or
                // "de" fall to the English branch, while m_DisplayLanguage keeps the value as
                // given and Language returns it unchanged.
                if (m_DisplayLanguage == "en")
                {
                    m_ResourceStrings = XDocument.Parse(Resource.BodyCamStrings_en);
                }
                else if (m_DisplayLanguage == "fr")
                {
                    m_ResourceStrings = XDocument.Parse(Resource.BodyCamStrings_fr);
                }
                else if (m_DisplayLanguage == "es")
                {
                    m_ResourceStrings = XDocument.Parse(Resource.BodyCamStrings_es);
                }
                else
                {
                    m_ResourceStrings = XDocument.Parse(Resource.BodyCamStrings_en);
                }

                // The resource XML must have a resources root with a strings child. GetString
                // searches the data elements under that child by their id attribute.
                m_Strings = m_ResourceStrings.Element("resources").Element("strings");

                // Screens strings need to be updated..

                //Battery screen.
                m_BatteryHeader.Msg = GetString("battery");

                //Wifi screen.
                m_WifiNetworkHeader.Msg = GetString("wifi");
                m_WifiNetworkMacHeader.Msg = GetString("wifimac");

                //LTE screen
                m_LTENetworkHeader.Msg = GetString("lte");

                //Vpn screen
                m_VpnNetworkHeader.Msg = GetString("vpn");

                //GPS screen
                m_GPSHeader.Msg = GetString("gps");

                //SDCard Storage screen.
                m_SDCardHeader.Msg = GetString("sdcard");

                //Ethernet Screen.
                m_EthernetNetworkHeader.Msg = GetString("ethernet");

                //Dck Screen
                m_DckHeader.Msg = GetString("docker");

                // Sets all seven bits at once. The next battery, LTE and storage refresh each
                // rewrites its detail text in the new language even if the value it reports has
                // not changed.
                UpdateMsgLanguage = UpdateMsgLanguageEnum.Battery | UpdateMsgLanguageEnum.LTE | UpdateMsgLanguageEnum.Storage | UpdateMsgLanguageEnum.GPS | UpdateMsgLanguageEnum.EthConnected | UpdateMsgLanguageEnum.WiFiSignal | UpdateMsgLanguageEnum.SdCard;

                //force display refresh
                BodyCam?.RefreshDisplayScreenInformation();


                //MainScreen msg is not overwritten when it contains a valid message so no need to update it.
                CurrentScreen = screen;

                // Logs the stored code, which can differ from the table actually loaded when the
                // code was not recognized.
                IonLogger.GetInstance().Log(TraceModule.TERMSRVR, TraceLevel.IONINFO, "Current OLED language set to " + m_DisplayLanguage.ToString());
            }
        }

        /// <summary>
        /// A plain backing property. Refresh methods both test and clear bits through it with
        /// &amp;= ~flag.
        /// </summary>
        public UpdateMsgLanguageEnum UpdateMsgLanguage
        {
            get
            {
                return m_UpdateMsgLanguage;
            }

            set
            {
                m_UpdateMsgLanguage = value;
            }
        }

        /// <summary>
        /// Looks up the body-cam service lazily and caches it once it is found. If the lookup
        /// returns null it is retried on the next access, and the Language setter uses ?. so a
        /// missing service is skipped.
        /// </summary>
        public IBodyCamService BodyCam
        {
            get
            {
                if (m_BodyCamService == null)
                {
                    m_BodyCamService = ServiceManager.GetInstance().GetService<IBodyCamService>();
                }

                return m_BodyCamService;
            }
        }

        /// <summary>
        /// Returns the text of the first data element whose id attribute equals id exactly,
        /// matching case. Several callers pass an enum name as the id, for example
        /// SignalQuality.Good gives the id "Good".
        /// </summary>
        public string GetString(string id)
        {
            //retrieve query
            var query = from r in m_Strings.Elements("data")
                        where r.Attribute("id").Value == id
                        select r;
            // A missing id yields the empty string rather than null, so the screens show blank
            // text instead of failing.
            return (query.FirstOrDefault()?.Value) ?? string.Empty;
        }
        /// <summary>
        /// Writes the main screen's detail line only when the text differs. Either way it marks the
        /// main detail as refreshed, which RefreshWarningStatus reads to decide whether to skip its
        /// work.
        /// </summary>
        public void RefreshMainDetail(string msg)
        {
            if (string.Compare(m_MainDetail.Msg, msg) != 0)
            {
                m_MainDetail.Msg = msg;
            }
            m_MainDetailRefreshed = true;
        }
        /// <summary>
        /// Maps a percentage to one of six icon steps plus a charging variant, and rewrites the
        /// detail text when the level, the icon or the pending language flag changes.
        /// </summary>
        public void RefreshBatteryStatus(string status, double level)
        {
            // A level of -1 is treated as no reading: the icon and text keep their previous
            // values.
            if (level == -1)
            {
                return;
            }

            // Only the exact status strings "Charging" and "Plugged" select the charging icons and
            // the charging text. Any other value, including null, counts as discharging.
            bool charging = (status == "Charging" || status == "Plugged");

            // 10, 25, 50, 75, 90, 99 increments.
            DisplayIconItem.Status bat_status = DisplayIconItem.Status.None;

            // Upper bounds are inclusive: 10 is in the first step and 10.5 is in the second. A NaN
            // level matches no branch and leaves the status at None.
            if (level <= 10)
            {
                bat_status = charging ? DisplayIconItem.Status.MAIN_BATTERY_10_CHARGING : DisplayIconItem.Status.MAIN_BATTERY_10;
            }
            else if (level > 10 && level <= 25)
            {
                bat_status = charging ? DisplayIconItem.Status.MAIN_BATTERY_25_CHARGING : DisplayIconItem.Status.MAIN_BATTERY_25;
            }
            else if (level > 25 && level <= 50)
            {
                bat_status = charging ? DisplayIconItem.Status.MAIN_BATTERY_50_CHARGING : DisplayIconItem.Status.MAIN_BATTERY_50;
            }
            else if (level > 50 && level <= 75)
            {
                bat_status = charging ? DisplayIconItem.Status.MAIN_BATTERY_75_CHARGING : DisplayIconItem.Status.MAIN_BATTERY_75;
            }
            else if (level > 75 && level <= 90)
            {
                bat_status = charging ? DisplayIconItem.Status.MAIN_BATTERY_99_CHARGING : DisplayIconItem.Status.MAIN_BATTERY_99;
            }
            else if (level > 90)
            {
                bat_status = charging ? DisplayIconItem.Status.MAIN_BATTERY_FULL_CHARGING : DisplayIconItem.Status.MAIN_BATTERY_FULL;
            }
            // refresh forces a text rewrite when the icon step changes, even if the numeric level
            // happens to equal the last stored one.
            bool refresh = false;

            if (bat_status != m_LastBatteryStatus)
            {
                refresh = true;
                m_LastBatteryStatus = bat_status;
                m_Battery.Icon = bat_status;
            }

            // m_LastBatteryLevel starts at 0, so the first reading above 0 always writes text. A
            // reading of exactly 0 is still written when its icon differs from the initial None
            // status.
            if (m_LastBatteryLevel != level || refresh || UpdateMsgLanguage.HasFlag(UpdateMsgLanguageEnum.Battery))
            {
                UpdateMsgLanguage &= ~UpdateMsgLanguageEnum.Battery;
                m_LastBatteryLevel = level;
                // Charging text is the charging string, the level and the percent string with no
                // separators. Otherwise the level string, ": ", the level and the percent string
                // are used. For example, 42 not charging gives the level string followed by ": 42"
                // and the percent string.
                m_BatteryDetail.Msg = charging ? string.Format("{0}{1}{2}", GetString("charging"), level, GetString("percent")) : string.Format("{0}: {1}{2}", GetString("level"), level, GetString("percent"));
            }
        }

        /// <summary>
        /// Sets the ethernet icon and text, and makes ethernet take priority for the main screen's
        /// network icon whenever the link is up.
        /// </summary>
        public void RefreshEthernetStatus(bool connected, string ipaddr)
        {
            DisplayIconItem.Status status;
            string state;
            if (!connected)
            {
                status = DisplayIconItem.Status.NETWORK_ETHERNET_DISCONNECTED;
                state = GetString("disconnected");
            }
            else
            {
                status = DisplayIconItem.Status.NETWORK_ETHERNET;
                state = GetString("connected");
            }

            string msg;
            // The P360 shows only the connected or disconnected word. Other boards prefix it with
            // the short ethernet label and a space.
            if (m_BoardType == BoardInfoBoardType.BOARD_TYPE_P360)
            {
                msg = state;
            }
            else
            {
                msg = GetString("ethernet_short") + " " + state;
            }


            m_EthernetNetwork.Icon = status;
            m_EthernetDetail.Msg = msg;

            // Update the main screen icon depending on the link status.
            if (m_EthernetNetwork.Icon != DisplayIconItem.Status.NETWORK_ETHERNET_DISCONNECTED)
            {
                // While ethernet is up, the main icon shows ethernet whatever the WiFi state. When
                // it is down, the main icon falls back to the WiFi icon as last set.
                m_MainNetworkIcon.Icon = m_EthernetNetwork.Icon;
                m_EthernetNetworkIPDetail.Msg = ipaddr;
            }
            else
            {
                m_MainNetworkIcon.Icon = m_WifiNetwork.Icon;
            }

            if (m_EthernetNetwork.Icon == DisplayIconItem.Status.NETWORK_ETHERNET_DISCONNECTED)
            {
                m_EthernetNetworkIPDetail.Msg = "0.0.0.0";
            }
        }
        /// <summary>
        /// Derives a WiFi status from the connection, access-point mode and signal quality. The
        /// icon, text and main icon are rewritten only when that status changes, but the MAC and IP
        /// lines are refreshed on every call.
        /// </summary>
        public void RefreshWIFINetworkStatus(bool connected, SignalQuality sq, string ipaddr, string mac, bool accesspoint, string ssid)
        {
            DisplayIconItem.Status status = DisplayIconItem.Status.None;
            string msg;
            // Disconnected gives NETWORK_DISCONNECTED and the localized disconnected word. In
            // access-point mode the SSID is shown in place of a signal level.
            if (!connected)
            {
                status = DisplayIconItem.Status.NETWORK_DISCONNECTED;
                msg = (GetString("disconnected") ?? "");
            }
            else
            {
                if(accesspoint)
                {
                    m_WifiNetwork.Icon = DisplayIconItem.Status.NETWORK_AP_MODE;
                    status = DisplayIconItem.Status.NETWORK_AP_MODE;
                    msg = ssid;
                }
                else
                {
                    // Poor, Moderate and Good/Great map to the three signal icons.
                    // SignalQuality.None leaves status at None.
                    switch (sq)
                    {
                        case SignalQuality.None:
                            m_WifiNetwork.Icon = DisplayIconItem.Status.NETWORK_DISCONNECTED;
                            break;
                        case SignalQuality.Poor:
                            status = DisplayIconItem.Status.NETWORK_VERY_WEAK;
                            break;
                        case SignalQuality.Moderate:
                            status = DisplayIconItem.Status.NETWORK_WEAK;
                            break;
                        case SignalQuality.Good:
                        case SignalQuality.Great:
                            status = DisplayIconItem.Status.NETWORK_STRONG;
                            break;
                    }

                    // The P360 uses the short "Lvl: " prefix. Other boards use the localized
                    // signal label. Both look up the quality text using the enum name as the
                    // string id.
                    if (m_BoardType == BoardInfoBoardType.BOARD_TYPE_P360)
                    {
                        msg = "Lvl: " + GetString(sq.ToString());
                    }
                    else
                    {
                        msg = GetString("signal") + ": " + GetString(sq.ToString());
                    }
                }
            }

            // Updates are written only when the icon status changes or the LTE flag is set. A
            // change in SSID alone with the same status does not reach the screen.
            if (status != m_LastWifiStatus || UpdateMsgLanguage.HasFlag(UpdateMsgLanguageEnum.LTE))
            {
                // m_LastWifiStatus starts at the enum default, so the first call whose status
                // differs from that default always writes.
                m_WifiNetwork.Icon = status;
                m_WifiNetworkDetail.Msg = msg;
                m_WifiNetworkIPDetail.Msg = ipaddr;
                // Dashes are stripped from the MAC, so "AA-BB-CC" shows as "AABBCC". mac must not
                // be null, since Replace is called on it directly.
                m_WifiNetworkMacDetail.Msg = mac.Replace("-","");
                m_LastWifiStatus = status;

                //only display if connected, 0.0.0.0 otherwise
                if(m_WifiNetwork.Icon != DisplayIconItem.Status.NETWORK_DISCONNECTED)
                {
                    m_WifiNetworkIPDetail.Msg = ipaddr;
                }
                else
                {
                    m_WifiNetworkIPDetail.Msg = "0.0.0.0";
                }

                // Update the main screen icon depending on the link status.
                if ((m_WifiNetwork.Icon != DisplayIconItem.Status.NETWORK_DISCONNECTED) &&
                    (m_EthernetNetwork.Icon == DisplayIconItem.Status.NETWORK_ETHERNET_DISCONNECTED))
                {
                    // WiFi takes the main icon only while ethernet is down. When ethernet is up
                    // the main icon is left as RefreshEthernetStatus set it.
                    m_MainNetworkIcon.Icon = m_WifiNetwork.Icon;
                }
                else if ((m_EthernetNetwork.Icon == DisplayIconItem.Status.NETWORK_ETHERNET_DISCONNECTED) &&
                         (m_WifiNetwork.Icon == DisplayIconItem.Status.NETWORK_DISCONNECTED))
                {
                    // With both links down the main icon shows the disconnected state.
                    m_MainNetworkIcon.Icon = DisplayIconItem.Status.NETWORK_DISCONNECTED;
                }

                IonLogger.GetInstance().Log(TraceModule.TERMSRVR, TraceLevel.IONINFO, "Set message on screen WIFI to " + m_WifiNetworkDetail.Msg);
            }

            // Repeated outside the change check so that a new MAC or address reaches the screen
            // even when the signal status has not changed.
            m_WifiNetworkMacDetail.Msg = mac.Replace("-","");
            m_WifiNetworkIPDetail.Msg = (status != DisplayIconItem.Status.NETWORK_DISCONNECTED) ? ipaddr : "0.0.0.0";
        }
        /// <summary>
        /// Shows the VPN state using the ethernet connected and disconnected icons, and on a P310
        /// turns the Vpn screen on or off with the VPN setting.
        /// </summary>
        public void RefreshVPNNetworkStatus(bool enabled, bool connected, string ipaddr)
        {
            DisplayIconItem.Status status;
            string msg;
            if (enabled)
            {
                if (connected)
                {
                    // When connected, the detail line shows the VPN address rather than a status
                    // word.
                    status = DisplayIconItem.Status.NETWORK_ETHERNET;
                    msg = ipaddr;
                }
                else
                {
                    status = DisplayIconItem.Status.NETWORK_ETHERNET_DISCONNECTED;
                    msg = (GetString("disconnected") ?? "");
                }
            }
            else 
            {
                status = DisplayIconItem.Status.NETWORK_ETHERNET_DISCONNECTED;
                msg = (GetString("disabled") ?? "");
            }            
         
            // if VPN is enabled in P310, make sure display screens is also enabled
            if (m_BoardType == BoardInfoBoardType.BOARD_TYPE_P310 && m_DisplayScreens.TryGetValue(PerceptScreens.Vpn, out var vpnNetwork))
            {
                // Disabling the VPN on a P310 makes NextScreen skip the Vpn screen, so it takes
                // effect on the next screen change.
                vpnNetwork.Enabled = enabled;
            }

            // The icon and the text are compared separately. A change in either is written, and
            // only a text change is logged.
            if (m_VpnNetwork.Icon != status)
            {
                m_VpnNetwork.Icon = status;
            }

            if (m_VpnNetworkDetail.Msg != msg)
            {                                
                m_VpnNetworkDetail.Msg = msg;
                IonLogger.GetInstance().Log(TraceModule.TERMSRVR, TraceLevel.IONINFO, "Set message on screen VPN to " + m_VpnNetworkDetail.Msg);
            }
        }

        /// <summary>
        /// The icon comes from the numeric level and the text from the signal-quality enum, so the
        /// two can disagree. The update is written when the status, the enabled flag or the pending
        /// language bit changes.
        /// </summary>
        public void RefreshLTENetworkStatus(bool enabled, bool connected, SignalQuality sq, int level)
        {
            DisplayIconItem.Status status = DisplayIconItem.Status.None;
            string msg;
            if (!enabled)
            {
                status = DisplayIconItem.Status.NETWORK_DISCONNECTED;
                msg = (GetString("disabled") ?? "");  
            }
            else if (!connected)
            {
                status = DisplayIconItem.Status.NETWORK_DISCONNECTED;
                msg = (GetString("disconnected") ?? "");                
            }
            else
            {
                // Level 0 shows disconnected, 1 very weak, 2 weak, and 3 or more strong. A
                // negative level matches no branch and leaves the status at None.
                if (level == 0)
                {
                    status = DisplayIconItem.Status.NETWORK_DISCONNECTED;
                }
                else if (level == 1)
                {
                    status = DisplayIconItem.Status.NETWORK_VERY_WEAK;
                }
                else if (level == 2)
                {
                    status = DisplayIconItem.Status.NETWORK_WEAK;
                }
                else if (level >= 3)
                {
                    status = DisplayIconItem.Status.NETWORK_STRONG;
                }

                msg = GetString("signal") + ": " +  GetString(sq.ToString());
            }

            // m_LastEnabledLte is null until the first write, so the first call always writes.
            // Comparing enabled as well lets "disabled" replace "disconnected" even though both
            // use the same icon.
            if (status != m_LastLteStatus || m_LastEnabledLte == null || enabled != m_LastEnabledLte || UpdateMsgLanguage.HasFlag(UpdateMsgLanguageEnum.LTE))
            {
                // Clears only the LTE bit, so the other pending language rewrites stay pending.
                UpdateMsgLanguage &= ~UpdateMsgLanguageEnum.LTE;
                m_LTENetwork.Icon = status;                
                m_LTENetworkDetail.Msg = msg;
                m_LastEnabledLte = enabled;
                m_LastLteStatus = status;
                IonLogger.GetInstance().Log(TraceModule.TERMSRVR, TraceLevel.IONINFO, "Set message on screen LTE to " + m_LTENetworkDetail.Msg);
            }
        }
        /// <summary>
        /// Switches between the locked and not-locked icon and text. A P360 with OEM id OemIdHbTf3
        /// reads the strings with the _oem_zenroto suffix instead.
        /// </summary>
        public void RefreshGPSStatus(bool locked)
        {
            bool isOemZenroto = (m_BoardType == BoardInfoBoardType.BOARD_TYPE_P360 && m_Oem == BoardInfoOemId.OemIdHbTf3);
            if (locked)
            {
                m_GPS.Icon = DisplayIconItem.Status.GPS_LOCK;
                m_GPSDetail.Msg = !isOemZenroto ? GetString("gpslocked") ?? "" : GetString("gpslocked_oem_zenroto") ?? "";
            }
            else
            {
                m_GPS.Icon = DisplayIconItem.Status.GPS_NOT_LOCK;
                m_GPSDetail.Msg = !isOemZenroto ? GetString("gpsnotlocked") ?? "" : GetString("gpsnotlocked_oem_zenroto") ?? "";
            }
        }
        /// <summary>
        /// Writes the recording message into the main detail line. Emergency recording takes
        /// precedence over the continuous message, and stopping clears the line.
        /// </summary>
        public void RefreshRecordingStatus(bool recording, bool erecording)
        {
            if (recording)
            {
                //display Emergency recording or Constant recording messages
                if (erecording)
                {
                    // Goes through RefreshMainDetail, which also sets the refreshed flag that
                    // RefreshWarningStatus checks.
                    RefreshMainDetail(GetString("erecording") ?? "");
                }
                else
                {
                    if ((m_BoardType == BoardInfoBoardType.BOARD_TYPE_P360) && (m_Oem == BoardInfoOemId.OemIdHbTf3))
                    {
                        RefreshMainDetail(GetString("crecording_oem_zenroto") ?? "");
                    }
                    else
                    {
                        RefreshMainDetail(GetString("crecording") ?? "");
                    }
                }
            }
            else
            {
                RefreshMainDetail(string.Empty);
            }

        }
        /// <summary>
        /// Shows or clears the warning icon and writes the warning text to the main detail line,
        /// where it overwrites any recording message. An empty or null warning clears both the icon
        /// and the line.
        /// </summary>
        public void RefreshWarningStatus(string warn)
        {
            // Returns early only when warn matches the last warning and m_MainDetailRefreshed is
            // false. string.Compare treats two nulls as equal and ranks null below "".
            if (string.Compare(m_LastWarn, warn) == 0 && !m_MainDetailRefreshed )
            {
                return;
            }
            // Reset before the RefreshMainDetail call below, which sets it true again.
            m_MainDetailRefreshed = false;

            if (!string.IsNullOrEmpty(warn))
            {
                m_Warning.Icon = DisplayIconItem.Status.WARNING_ICON;
                RefreshMainDetail(warn);
            }
            else
            {
                m_Warning.Icon = DisplayIconItem.Status.None;
                RefreshMainDetail(string.Empty);
            }

            // Stores the warning as given, null included, for the comparison on the next call.
            m_LastWarn = warn;
        }
        /// <summary>
        /// The silent-mode icon is either shown or replaced with the empty None status.
        /// </summary>
        public void RefreshSilentModeStatus(bool activated)
        {
            if (activated == true)
            {
                m_SilentMode.Icon = DisplayIconItem.Status.SILENT_MODE;
            }
            else
            {
                m_SilentMode.Icon = DisplayIconItem.Status.None;
            }
        }
        /// <summary>
        /// Sets the storage icon and detail text. No card, or an uninitialized card, resets the
        /// stored level to -1 so the next usable reading is always written.
        /// </summary>
        public void RefreshStorageStatus(bool detected, bool full, bool unInit, int level)
        {
            // STORAGE is set first and replaced only in the not-detected case, so the full and
            // uninitialized cases keep the storage icon.
            m_SDCard.Icon = DisplayIconItem.Status.STORAGE;

            if (!detected)
            {
                m_SDCard.Icon = DisplayIconItem.Status.NO_STORAGE;
                m_SDCardDetail.Msg = GetString("nostorage");
                m_LastStorageLevel = -1;
            }
            else
            {
                if (full)
                {
                    // The full message does not touch m_LastStorageLevel, so returning to the same
                    // level afterwards does not rewrite the percentage text.
                    m_SDCardDetail.Msg = GetString("storagefull");
                }
                else if (unInit)
                {
                    m_SDCardDetail.Msg = GetString("storagenotinit");
                    m_LastStorageLevel = -1;
                }
                else if ((detected && (m_LastStorageLevel != level)) || UpdateMsgLanguage.HasFlag(UpdateMsgLanguageEnum.SdCard))
                {
                    // Clears only the storage bit after rewriting the text in the current
                    // language.
                    UpdateMsgLanguage &= ~UpdateMsgLanguageEnum.SdCard;
                    m_LastStorageLevel = level;
                    // The level, the percent string, a space and the used string. For example, 37
                    // gives "37", the percent string, a space and the used string.
                    m_SDCardDetail.Msg = string.Format("{0}{1} {2}", level, GetString("percent"), GetString("used"));
                }
            }
        }

        /// <summary>
        /// Builds the dock detail line. Automatic mode adds the charge or offload word depending on
        /// whether the state is CHARGING_STATE, and an unknown mode while docked gives an empty
        /// line.
        /// </summary>
        public void RefreshDockerStatus(DockerStateMode mode, DockerState state, bool dock)
        {
            string msg;
            if (dock)
            {
                if (mode == DockerStateMode.Automatic)
                {
                    msg = GetString("automatic") + " " + ((state == DockerState.CHARGING_STATE) ? GetString("docker_charge") : GetString("docker_offload"));
                }
                else if (mode == DockerStateMode.Manual_Charging)
                {
                    msg = GetString("docker_manual_charging") ?? "";
                }
                else if (mode == DockerStateMode.Manual_Offload)
                {
                    msg = GetString("docker_manual_offload") ?? "";
                }
                else
                {
                    msg = string.Empty;
                }
            }
            else
            {
                // Being undocked overrides the mode and shows the disconnected word.
                msg = GetString("disconnected") ?? "";
            }

            m_DckDetail.Msg = msg;
        }

        /// <summary>
        /// Updates the docking-test header and detail independently. A null argument leaves that
        /// line unchanged, and equal text is not rewritten.
        /// </summary>
        public void RefreshDockingTestStatusDetail(string header, string msg)
        {
            if ((header != null) && (string.Compare(m_DckTestHeader.Msg, header) != 0))
            {
                m_DckTestHeader.Msg = header;
            }

            if ((msg != null) && (string.Compare(m_DckTestDetail.Msg, msg) != 0))
            {
                m_DckTestDetail.Msg = msg;
            }
        }

        /// <summary>
        /// Turns the display off if it is on, applies the new orientation, then reapplies the saved
        /// timeout and screen. A display that was off is left off.
        /// </summary>
        public void SetDisplayScreenOrientation(Orientation orientation)
        {
            // The power state, timeout and screen are read before anything changes, because
            // switching the display off could alter them.
            bool powerState = this.IsDisplayOn;
            int timeout = this.DisplayTimeout;
            PerceptScreens screen = CurrentScreen;
            if(powerState == true)
            {
                m_OledManager.DisplayOffOLed(null);
            }

            m_OledManager.SetOrientation(orientation);

            if(powerState == true)
            {
                this.DisplayTimeout = timeout;
                CurrentScreen = screen;
            }
        }

        // Used by DCAT to display ethernet port over wifi since ethernet port has priority over wifi. 
        public void ActivateEthernetScreen()
        {
            // Redirects the Wifi screen's link to Ethernet. On a P310 this skips WifiAddr and
            // WifiMac, and on a P360 without the 2025 variant it puts the Ethernet screen on the
            // ring in place of LTE. It throws when no Wifi screen was built.
            m_DisplayScreens[PerceptScreens.Wifi].Next = PerceptScreens.Ethernet;
        }

        /// <summary>
        /// Creates every item first and then the screens for the detected board, and sets Language
        /// last because its setter writes into the header items and reapplies the current screen.
        /// </summary>
        private void Initialize()
        {
            // All text items are built with the same padding style and the argument 16; the
            // date/time items take .NET format strings ("t", "yyyy-MM-dd", "T").
            m_MainDetail = new DisplayTextItem(false, AutoPadStyle.PaddingSpacesRight, 16, "");
            m_MainNetworkIcon = new DisplayIconItem(DisplayIconItem.Status.NETWORK_DISCONNECTED);

            m_Battery = new DisplayIconItem(DisplayIconItem.Status.None);
            m_BatteryHeader = new DisplayTextItem(false, AutoPadStyle.PaddingSpacesRight, 16, "");
            m_BatteryDetail = new DisplayTextItem(false, AutoPadStyle.PaddingSpacesRight, 16, "");

            m_WifiNetwork = new DisplayIconItem(DisplayIconItem.Status.NETWORK_DISCONNECTED);
            m_WifiNetworkHeader = new DisplayTextItem(false, AutoPadStyle.PaddingSpacesRight, 16, "");
            m_WifiNetworkMacHeader = new DisplayTextItem(false, AutoPadStyle.PaddingSpacesRight, 16, "");
            m_WifiNetworkDetail = new DisplayTextItem(false, AutoPadStyle.PaddingSpacesRight, 16, "");
            m_WifiNetworkIPDetail = new DisplayTextItem(false, AutoPadStyle.PaddingSpacesRight, 16, "")
            {
                Msg = "0.0.0.0"
            };
            m_WifiNetworkMacDetail = new DisplayTextItem(false, AutoPadStyle.PaddingSpacesRight, 16, "")
            {
                Msg = ""
            };

            m_LTENetwork = new DisplayIconItem(DisplayIconItem.Status.NETWORK_DISCONNECTED);
            m_LTENetworkHeader = new DisplayTextItem(false, AutoPadStyle.PaddingSpacesRight, 16, "");
            m_LTENetworkDetail = new DisplayTextItem(false, AutoPadStyle.PaddingSpacesRight, 16, "");

            m_VpnNetwork = new DisplayIconItem(DisplayIconItem.Status.NETWORK_ETHERNET_DISCONNECTED);
            m_VpnNetworkHeader = new DisplayTextItem(false, AutoPadStyle.PaddingSpacesRight, 16, "");
            m_VpnNetworkDetail = new DisplayTextItem(false, AutoPadStyle.PaddingSpacesRight, 16, "");

            m_GPS = new DisplayIconItem(DisplayIconItem.Status.GPS_NOT_LOCK);
            m_GPSHeader = new DisplayTextItem(false, AutoPadStyle.PaddingSpacesRight, 16, "");
            m_GPSDetail = new DisplayTextItem(false, AutoPadStyle.PaddingSpacesRight, 16, "");

            m_SDCard = new DisplayIconItem(DisplayIconItem.Status.NO_STORAGE);
            m_SDCardHeader = new DisplayTextItem(false, AutoPadStyle.PaddingSpacesRight, 16, "");
            m_SDCardDetail = new DisplayTextItem(false, AutoPadStyle.PaddingSpacesRight, 16, "");

            m_EthernetNetwork = new DisplayIconItem(DisplayIconItem.Status.NETWORK_ETHERNET_DISCONNECTED);
            m_EthernetNetworkHeader = new DisplayTextItem(false, AutoPadStyle.PaddingSpacesRight, 16, "");
            m_EthernetDetail = new DisplayTextItem(false, AutoPadStyle.PaddingSpacesRight, 16, "");
            m_EthernetNetworkIPDetail = new DisplayTextItem(false, AutoPadStyle.PaddingSpacesRight, 16, "")
            {
                Msg = "0.0.0.0"
            };

            m_SilentMode = new DisplayIconItem(DisplayIconItem.Status.None);
            m_Warning = new DisplayIconItem(DisplayIconItem.Status.None);

            m_Time = new DisplayDateTimeItem("t");
            m_DateTime0 = new DisplayDateTimeItem("yyyy-MM-dd");
            m_DateTime1 = new DisplayDateTimeItem("T");

            m_Dck = new DisplayIconItem(DisplayIconItem.Status.DCK);
            m_DckHeader = new DisplayTextItem(false, AutoPadStyle.PaddingSpacesRight, 16, "");
            m_DckDetail = new DisplayTextItem(false, AutoPadStyle.PaddingSpacesRight, 16, "");

            m_DckTestHeader = new DisplayTextItem(false, AutoPadStyle.PaddingSpacesRight, 16, "");
            m_DckTestDetail = new DisplayTextItem(false, AutoPadStyle.PaddingSpacesRight, 16, "");
            
            // The OLED manager must exist before Language runs at the end, since the setter hands
            // it the current screen.
            m_OledManager = OledManager.GetInstance();

            // Boards other than P310 and P360 get no screens at all.
            if (m_BoardType == BoardInfoBoardType.BOARD_TYPE_P310)
            {
                // The product id is read here from BoardInfoWrapper rather than from m_ProductId.
                if (BoardInfoWrapper.GetProductId() != BoardInfoProductId.BOARD_TYPE_P310_LITE)
                {
                    DisplayScreen screen0 = new DisplayScreen(true);
                    screen0.Add(0, 0, m_Battery);
                    screen0.Add(0, 2, m_MainNetworkIcon);
                    screen0.Add(0, 4, m_GPS);
                    screen0.Add(0, 6, m_SilentMode);
                    screen0.Add(0, 8, m_Warning);
                    screen0.Add(0, 10, m_Time);
                    screen0.Add(1, 0, m_MainDetail);
                    // P310 ring: Main, Battery, Wifi, WifiAddr, WifiMac, Ethernet, EthernetAddr,
                    // LTE, Vpn, SDCard, GPS, Dck, Date and back to Main.
                    m_DisplayScreens.Add(PerceptScreens.Main, new DisplayScreenInfo() { Screen = screen0, Enabled = true, Next = PerceptScreens.Battery });

                    DisplayScreen screen1 = new DisplayScreen(true);
                    screen1.Add(0, 0, m_Battery);
                    screen1.Add(0, 3, m_BatteryHeader);
                    screen1.Add(1, 0, m_BatteryDetail);
                    m_DisplayScreens.Add(PerceptScreens.Battery, new DisplayScreenInfo() { Screen = screen1, Enabled = true, Next = PerceptScreens.Wifi });

                    DisplayScreen screen2 = new DisplayScreen(true);
                    screen2.Add(0, 0, m_WifiNetwork);
                    screen2.Add(0, 3, m_WifiNetworkHeader);
                    screen2.Add(1, 0, m_WifiNetworkDetail);
                    m_DisplayScreens.Add(PerceptScreens.Wifi, new DisplayScreenInfo() { Screen = screen2, Enabled = true, Next = PerceptScreens.WifiAddr });

                    DisplayScreen screen3 = new DisplayScreen(true);
                    screen3.Add(0, 0, m_WifiNetwork);
                    screen3.Add(0, 3, m_WifiNetworkHeader);
                    screen3.Add(1, 0, m_WifiNetworkIPDetail);
                    m_DisplayScreens.Add(PerceptScreens.WifiAddr, new DisplayScreenInfo() { Screen = screen3, Enabled = true, Next = PerceptScreens.WifiMac });

                    DisplayScreen screen4 = new DisplayScreen(true);
                    screen4.Add(0, 0, m_WifiNetwork);
                    screen4.Add(0, 3, m_WifiNetworkMacHeader);
                    screen4.Add(1, 0, m_WifiNetworkMacDetail);
                    m_DisplayScreens.Add(PerceptScreens.WifiMac, new DisplayScreenInfo() { Screen = screen4, Enabled = true, Next = PerceptScreens.Ethernet });

                    DisplayScreen screen5 = new DisplayScreen(true);
                    screen5.Add(0, 0, m_EthernetNetwork);
                    screen5.Add(0, 3, m_EthernetNetworkHeader);
                    screen5.Add(1, 0, m_EthernetDetail);
                    m_DisplayScreens.Add(PerceptScreens.Ethernet, new DisplayScreenInfo() { Screen = screen5, Enabled = true, Next = PerceptScreens.EthernetAddr });

                    DisplayScreen screen6 = new DisplayScreen(true);
                    screen6.Add(0, 0, m_EthernetNetwork);
                    screen6.Add(0, 3, m_EthernetNetworkHeader);
                    screen6.Add(1, 0, m_EthernetNetworkIPDetail);
                    m_DisplayScreens.Add(PerceptScreens.EthernetAddr, new DisplayScreenInfo() { Screen = screen6, Enabled = true, Next = PerceptScreens.LTE });

                    DisplayScreen screen7 = new DisplayScreen(true);
                    screen7.Add(0, 0, m_LTENetwork);
                    screen7.Add(0, 3, m_LTENetworkHeader);
                    screen7.Add(1, 0, m_LTENetworkDetail);
                    m_DisplayScreens.Add(PerceptScreens.LTE, new DisplayScreenInfo() { Screen = screen7, Enabled = true, Next = PerceptScreens.Vpn });

                    DisplayScreen screen11 = new DisplayScreen(true);
                    screen11.Add(0, 0, m_VpnNetwork);
                    screen11.Add(0, 3, m_VpnNetworkHeader);
                    screen11.Add(1, 0, m_VpnNetworkDetail);
                    m_DisplayScreens.Add(PerceptScreens.Vpn, new DisplayScreenInfo() { Screen = screen11, Enabled = true, Next = PerceptScreens.SDCard });

                    DisplayScreen screen8 = new DisplayScreen(true);
                    screen8.Add(0, 0, m_SDCard);
                    screen8.Add(0, 3, m_SDCardHeader);
                    screen8.Add(1, 0, m_SDCardDetail);
                    m_DisplayScreens.Add(PerceptScreens.SDCard, new DisplayScreenInfo() { Screen = screen8, Enabled = true, Next = PerceptScreens.GPS });

                    DisplayScreen screen9 = new DisplayScreen(true);
                    screen9.Add(0, 0, m_GPS);
                    screen9.Add(0, 3, m_GPSHeader);
                    screen9.Add(1, 0, m_GPSDetail);
                    m_DisplayScreens.Add(PerceptScreens.GPS, new DisplayScreenInfo() { Screen = screen9, Enabled = true, Next = PerceptScreens.Dck });

                    DisplayScreen screen12 = new DisplayScreen(true);
                    screen12.Add(0, 0, m_Dck);
                    screen12.Add(0, 3, m_DckHeader);
                    screen12.Add(1, 0, m_DckDetail);
                    m_DisplayScreens.Add(PerceptScreens.Dck, new DisplayScreenInfo() { Screen = screen12, Enabled = true, Next = PerceptScreens.Date });

                    DisplayScreen screen0A = new DisplayScreen(true);
                    screen0A.Add(0, 0, m_DateTime0);
                    screen0A.Add(1, 0, m_DateTime1);
                    m_DisplayScreens.Add(PerceptScreens.Date, new DisplayScreenInfo() { Screen = screen0A, Enabled = true, Next = PerceptScreens.Main });
                }
                else
                {
                    // The P310 lite has a single screen linked to itself that shows only the
                    // docking-test lines, so NextScreen always returns Main.
                    DisplayScreen screen = new DisplayScreen(true);
                    screen.Add(0, 0, m_DckTestHeader);
                    screen.Add(1, 0, m_DckTestDetail);

                    m_DisplayScreens.Add(PerceptScreens.Main, new DisplayScreenInfo() { Screen = screen, Enabled = true, Next = PerceptScreens.Main });
                    IonLogger.GetInstance().Log(TraceModule.TERMSRVR, TraceLevel.IONINFO, "Setting Screen to Test IN Progress");
                }
            }
            else if (m_BoardType == BoardInfoBoardType.BOARD_TYPE_P360)
            {
                // A P360 V2 mini gets no screens, so NumberOfScreens is 0 and the CurrentScreen
                // setter ignores every value.
                if (m_ProductId != BoardInfoProductId.BOARD_TYPE_P360_V2_MINI)
                {
                    DisplayScreen screen0 = new DisplayScreen(true);
                    screen0.Add(0, 0, m_Battery);
                    screen0.Add(0, 2, m_MainNetworkIcon);
                    screen0.Add(0, 4, m_GPS);
                    screen0.Add(0, 6, m_SilentMode);
                    screen0.Add(0, 8, m_Warning);
                    screen0.Add(0, 10, m_Time);
                    screen0.Add(1, 0, m_MainDetail);
                    m_DisplayScreens.Add(PerceptScreens.Main, new DisplayScreenInfo() { Screen = screen0, Enabled = true, Next = PerceptScreens.Battery });

                    DisplayScreen screen1 = new DisplayScreen(true);
                    screen1.Add(0, 0, m_Battery);
                    screen1.Add(0, 3, m_BatteryHeader);
                    screen1.Add(1, 0, m_BatteryDetail);
                    m_DisplayScreens.Add(PerceptScreens.Battery, new DisplayScreenInfo() { Screen = screen1, Enabled = true, Next = PerceptScreens.Wifi });

                    DisplayScreen screen2 = new DisplayScreen(true);
                    screen2.Add(0, 0, m_WifiNetwork);
                    screen2.Add(0, 3, m_WifiNetworkDetail);
                    screen2.Add(1, 0, m_WifiNetworkIPDetail);
                    // Only the 2025 P360 variant reaches the Ethernet screen from Wifi. Otherwise
                    // the Ethernet entry exists but is off the ring until ActivateEthernetScreen
                    // links it.
                    PerceptScreens next = BoardInfoWrapper.IsP360V2025() ? PerceptScreens.Ethernet : PerceptScreens.LTE;
                    m_DisplayScreens.Add(PerceptScreens.Wifi, new DisplayScreenInfo() { Screen = screen2, Enabled = true, Next = next });

                    DisplayScreen screen5 = new DisplayScreen(true);
                    screen5.Add(0, 0, m_EthernetNetwork);
                    screen5.Add(0, 3, m_EthernetDetail);
                    screen5.Add(1, 0, m_EthernetNetworkIPDetail);
                    m_DisplayScreens.Add(PerceptScreens.Ethernet, new DisplayScreenInfo() { Screen = screen5, Enabled = true, Next = PerceptScreens.LTE });

                    DisplayScreen screen7 = new DisplayScreen(true);
                    screen7.Add(0, 0, m_LTENetwork);
                    screen7.Add(0, 3, m_LTENetworkHeader);
                    screen7.Add(1, 0, m_LTENetworkDetail);
                    m_DisplayScreens.Add(PerceptScreens.LTE, new DisplayScreenInfo() { Screen = screen7, Enabled = true, Next = PerceptScreens.SDCard });

                    DisplayScreen screen8 = new DisplayScreen(true);
                    screen8.Add(0, 0, m_SDCard);
                    screen8.Add(0, 3, m_SDCardDetail);
                    screen8.Add(1, 0, m_GPS);
                    screen8.Add(1, 3, m_GPSDetail);
                    // P360 ring: Main, Battery, Wifi, optionally Ethernet, LTE, SDCard and back to
                    // Main. The GPS icon and text share the storage screen here.
                    m_DisplayScreens.Add(PerceptScreens.SDCard, new DisplayScreenInfo() { Screen = screen8, Enabled = true, Next = PerceptScreens.Main });
                }
            }

            // Reassigning the default "en" runs the setter, which loads the string table, fills
            // the headers and applies the current screen.
            Language = (m_DisplayLanguage);
        }

        private DisplayTextItem m_MainDetail;
        private DisplayIconItem m_MainNetworkIcon;
        private DisplayIconItem m_Battery;
        private DisplayTextItem m_BatteryHeader;
        private DisplayTextItem m_BatteryDetail;
        private DisplayIconItem m_WifiNetwork;
        private DisplayTextItem m_WifiNetworkHeader;
        private DisplayTextItem m_WifiNetworkMacHeader;
        private DisplayTextItem m_WifiNetworkDetail;
        private DisplayTextItem m_WifiNetworkIPDetail;
        private DisplayTextItem m_WifiNetworkMacDetail;
        private DisplayIconItem m_LTENetwork;
        private DisplayTextItem m_LTENetworkHeader;
        private DisplayTextItem m_LTENetworkDetail;
        private DisplayIconItem m_VpnNetwork;
        private DisplayTextItem m_VpnNetworkHeader;
        private DisplayTextItem m_VpnNetworkDetail;
        private DisplayIconItem m_GPS;
        private DisplayTextItem m_GPSHeader;
        private DisplayTextItem m_GPSDetail;
        private DisplayIconItem m_SDCard;
        private DisplayTextItem m_SDCardHeader;
        private DisplayTextItem m_SDCardDetail;
        private DisplayIconItem m_EthernetNetwork;
        private DisplayTextItem m_EthernetNetworkHeader;
        private DisplayTextItem m_EthernetNetworkIPDetail;
        private DisplayTextItem m_EthernetDetail;
        private DisplayIconItem m_Warning;
        private DisplayIconItem m_SilentMode;
        private DisplayDateTimeItem m_Time;
        private DisplayDateTimeItem m_DateTime0;
        private DisplayDateTimeItem m_DateTime1;
        private DisplayIconItem m_Dck;
        private DisplayTextItem m_DckHeader;
        private DisplayTextItem m_DckDetail;
        private DisplayTextItem m_DckTestHeader;
        private DisplayTextItem m_DckTestDetail;
        /// <summary>
        /// Starts at the enum's default value until the setter accepts a screen.
        /// </summary>
        private PerceptScreens m_CurrentScreen;
        private IOledManager m_OledManager;
        private UpdateMsgLanguageEnum m_UpdateMsgLanguage;
        private IBodyCamService m_BodyCamService;
        private XDocument m_ResourceStrings;
        private XElement m_Strings;
        /// <summary>
        /// The m_Last* fields hold the last written status so the refresh methods can skip
        /// unchanged writes.
        /// </summary>
        private DisplayIconItem.Status m_LastBatteryStatus;
        private double m_LastBatteryLevel;
        private DisplayIconItem.Status m_LastWifiStatus;
        private DisplayIconItem.Status m_LastLteStatus;
        /// <summary>
        /// Nullable so the first LTE refresh can tell that nothing has been written yet.
        /// </summary>
        private bool? m_LastEnabledLte;
        /// <summary>
        /// Set by every RefreshMainDetail call; read and reset by RefreshWarningStatus.
        /// </summary>
        private bool m_MainDetailRefreshed;
        /// <summary>
        /// Keyed by screen id. Each entry holds the screen, whether NextScreen may stop on it, and
        /// the id of the following screen in the ring.
        /// </summary>
        private readonly Dictionary<PerceptScreens, DisplayScreenInfo> m_DisplayScreens = new Dictionary<PerceptScreens, DisplayScreenInfo>();
        private string m_DisplayLanguage = "en";
        /// <summary>
        /// -1 means no level has been written, which forces the next detected level to be written.
        /// </summary>
        private double m_LastStorageLevel = -1;
        private string m_LastWarn = string.Empty;
        /// <summary>
        /// Field initializers run before the constructor and Initialize, so the board, OEM and
        /// product ids are already set when the screens are chosen.
        /// </summary>
        private BoardInfoBoardType m_BoardType = BoardInfoWrapper.GetBoardType(default(BoardInfoBoard));
        private BoardInfoOemId m_Oem = BoardInfoWrapper.GetOemId();
        private BoardInfoProductId m_ProductId = BoardInfoWrapper.GetProductId();

        /// <summary>
        /// One entry of the screen ring, mutable so the VPN refresh and ActivateEthernetScreen can
        /// change it after it is built.
        /// </summary>
        private class DisplayScreenInfo
        {
            public DisplayScreen Screen;
            /// <summary>
            /// Only NextScreen reads this; setting CurrentScreen directly works whether or not the
            /// screen is enabled.
            /// </summary>
            public bool Enabled;
            /// <summary>
            /// Must name a key in m_DisplayScreens, because NextScreen uses the indexer, which
            /// throws on a missing key.
            /// </summary>
            public PerceptScreens Next;
        }
    }
}
