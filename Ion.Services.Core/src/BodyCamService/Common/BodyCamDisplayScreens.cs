/*
 * Drives a small two-line OLED status display for a body camera. One shared instance builds a set
 * of screens out of reusable icon, text and clock items, picks the layout by board type and
 * product id, and links the screens into a ring that NextScreen walks. Other services push device
 * state through the Refresh methods, which turn raw values such as battery percent, signal level
 * or storage use into icons and localized text; most of them write an item only when the value
 * differs from the last call. Localized strings come from an XML resource chosen by the Language
 * setter. Switching language sets bits in UpdateMsgLanguage so that the next refresh rewrites
 * detail lines even when the state has not changed. The same item objects sit on several screens,
 * so one write shows on every screen that holds that item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Ion.Services.Cloud.Common;
using Ion.Services.Core.Oled;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Services.Core.BodyCamService.Common;
using System.Runtime.CompilerServices;

namespace Ion.Services.Core.BodyCamService.Common
{
    /// <summary>
    /// Process-wide singleton reached through GetInstance. The constructor is private, and
    /// Initialize runs once, inside the lock.
    /// </summary>
    public class BodyCamDisplayScreens : IBodyCamDisplayScreens, IDisposable
    {

        /// <summary>
        /// Created on first use by GetInstance and kept for the rest of the process.
        /// </summary>
        private static BodyCamDisplayScreens s_Instance = null;
        /// <summary>
        /// Guards creation of s_Instance so that concurrent first callers build only one instance.
        /// </summary>
        private static readonly object s_LockObject = new object();

        /// <summary>
        /// Screens keyed by id. Each entry holds the screen, whether NextScreen may stop on it, and
        /// the id that follows it. Which keys exist depends on the layout built in Initialize, so
        /// indexing with a key that layout lacks throws KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<BCScreens, DisplayScreenInfo> m_DisplayScreens = new Dictionary<BCScreens, DisplayScreenInfo>();
        /// <summary>
        /// Bottom line of the main screen, shared by recording and warning messages. Whichever
        /// writes last is what shows.
        /// </summary>
        private DisplayTextItem m_MainDetail;
        /// <summary>
        /// Mirrors either the Ethernet or the Wi-Fi icon. RefreshEthernetStatus and
        /// RefreshWIFINetworkStatus decide which one.
        /// </summary>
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
        /// <summary>
        /// Clock items disposed in Dispose. Their format strings are given in Initialize.
        /// </summary>
        private DisplayDateTimeItem m_Time;
        private DisplayDateTimeItem m_DateTime0;
        private DisplayDateTimeItem m_DateTime1;
        private DisplayIconItem m_Dck;
        private DisplayTextItem m_DckHeader;
        private DisplayTextItem m_DckDetail;
        private DisplayTextItem m_DckTestHeader;
        private DisplayTextItem m_DckTestDetail;

        /// <summary>
        /// Code last passed to Language. It is kept as given even when the setter falls back to the
        /// English resource.
        /// </summary>
        private string m_DisplayLanguage = "en";
        /// <summary>
        /// Changed only through the CurrentScreen setter, which ignores ids missing from
        /// m_DisplayScreens.
        /// </summary>
        private BCScreens m_CurrentScreen;
        private IOledManager m_OledManager;
        /// <summary>
        /// Backing bits for UpdateMsgLanguage. The Language setter sets them, and the battery, LTE
        /// and storage refreshes clear their own bit after rewriting their text.
        /// </summary>
        private UpdateMsgLanguageEnum m_UpdateMsgLanguage;

        /// <summary>
        /// Resolved on first use by the BodyCam property.
        /// </summary>
        private IBodyCamService m_BodyCamService;
        /// <summary>
        /// Board type, OEM id and product id are read once, when the instance is constructed. They
        /// choose both the screen layout and some of the wording.
        /// </summary>
        private BoardInfoBoardType m_BoardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.Unknown);
        private BoardInfoOemId m_Oem = BoardInfoWrapper.GetOemId();
        private BoardInfoProductId m_ProductId = BoardInfoWrapper.GetProductId();

        /// <summary>
        /// Parsed resource document and its resources/strings element. GetString searches the
        /// element, so both stay null until Language has run once.
        /// </summary>
        private XDocument m_ResourceStrings;
        private XElement m_Strings;

        /// <summary>
        /// Last battery icon and level. The battery detail text is rewritten only when one of them
        /// changes or the Battery bit is set.
        /// </summary>
        private DisplayIconItem.Status m_LastBatteryStatus = DisplayIconItem.Status.None;
        private double m_LastBatteryLevel = 0;

        private DisplayIconItem.Status m_LastWifiStatus = DisplayIconItem.Status.None;

        /// <summary>
        /// -1 means no level is shown, so the next reported level always rewrites the storage line.
        /// </summary>
        private double m_LastStorageLevel = -1;

        private DisplayIconItem.Status m_LastLteStatus = DisplayIconItem.Status.None;
        /// <summary>
        /// Null means no LTE refresh has happened yet, which forces the first call through the skip
        /// check.
        /// </summary>
        private bool? m_LastEnabledLte = null;

        /// <summary>
        /// Last warning text, plus a flag that every RefreshMainDetail call sets.
        /// RefreshWarningStatus reads both to decide whether it may skip.
        /// </summary>
        private string m_LastWarn = string.Empty;
        private bool m_MainDetailRefreshed = false;

        private BodyCamDisplayScreens()
        {

        }

        /// <summary>
        /// Creates and initializes the instance under s_LockObject, so concurrent first callers get
        /// the same fully built object. A C# lock is re-entrant, so a call back into GetInstance on
        /// the same thread while Initialize runs would return the instance before its screens
        /// exist.
        /// </summary>
        public static IBodyCamDisplayScreens GetInstance()
        {
            lock(s_LockObject)
            {
                if (s_Instance == null)
                {
                    s_Instance = new BodyCamDisplayScreens();
                    s_Instance.Initialize();
                }
            }
            
            return s_Instance;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes only the three date/time items created in Initialize.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            m_Time.Dispose();
            m_DateTime0.Dispose();
            m_DateTime1.Dispose();
        }

        /// <summary>
        /// Counts every screen in the layout, disabled ones included. The full BodyCam layout gives
        /// 13, the test layout 1, the compact DSP layout 6 (Ethernet included), and any other board
        /// 0.
        /// </summary>
        public int NumberOfScreens
        {
            get
            {
                return m_DisplayScreens.Count;
            }
        }

        public BCScreens CurrentScreen
        {
            get
            {
                return m_CurrentScreen;
            }
            set
            {
                try
                {
                    // Unknown ids are ignored, which leaves both the stored id and the OLED screen
                    // unchanged.
                    if (m_DisplayScreens.ContainsKey(value))
                    {
                        m_CurrentScreen = value;
                        // Assigning the OLED manager's Screen is what makes the chosen screen
                        // visible.
                        m_OledManager.Screen = m_DisplayScreens[value].Screen;
                    }
                }
                catch(Exception ex)
                {
                    // Any exception from the OLED manager is only logged at debug level and never
                    // reaches the caller.
                    IonLogger.GetInstance().Log(TraceModule.NOT_APPLICABLE, TraceLevel.Debug, ex.ToString());
                }
            }
        }

        public BCScreens NextScreen
        {
            get
            {
                // Starts from the current screen's Next link and keeps following links past
                // screens whose Enabled is false. Example on the full BodyCam layout with VPN
                // disabled: LTE links to Vpn, which is skipped, so SDCard is returned. Reading
                // this does not move the display; assigning the result to CurrentScreen does.
                BCScreens ret = m_DisplayScreens[m_CurrentScreen].Next;

                while (m_DisplayScreens[ret].Enabled == false)
                {
                    ret = m_DisplayScreens[ret].Next;
                }

                return ret;
            }
        }

        /// <summary>
        /// If the display is on or off
        /// </summary>
        public bool IsDisplayOn
        {
            get
            {
                return m_OledManager.IsOledOn;
            }
        }

        /// <summary>
        /// Time until display goes off.  A value of 0 means the display turns off immediately
        /// A value of -1 means the display never turns off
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

        public string Language
        {
            get
            {
                return m_DisplayLanguage;
            }
            set
            {
                // The current screen is captured first and assigned again at the end, which hands
                // it to the OLED manager once all header texts have changed.
                BCScreens currentScreen = CurrentScreen;
                m_DisplayLanguage = value;
                // Only "en", "fr" and "es" have resources. Any other code loads the English
                // strings while m_DisplayLanguage keeps the code that was given.
                if (m_DisplayLanguage == "en")
                {
                    m_ResourceStrings = XDocument.Parse(Ion.Services.Core.Resource.BodyCamStrings_en);
                }
                else if (m_DisplayLanguage == "fr")
                {
                    m_ResourceStrings = XDocument.Parse(Ion.Services.Core.Resource.BodyCamStrings_fr);
                }
                else if (m_DisplayLanguage == "es")
                {
                    m_ResourceStrings = XDocument.Parse(Ion.Services.Core.Resource.BodyCamStrings_es);
                }
                else
                {
                    m_ResourceStrings = XDocument.Parse(Ion.Services.Core.Resource.BodyCamStrings_en);
                }
                // GetString depends on this element. The parsed resource must have
                // resources/strings under its root, or this line throws.
                m_Strings = m_ResourceStrings.Element(XName.Get("resources")).Element(XName.Get("strings"));

                // Header items are written straight away. Detail lines wait for their refresh
                // method, which the update bits below force.
                m_BatteryHeader.Msg = this.GetString("battery");

                m_WifiNetworkHeader.Msg = this.GetString("wifi");

                m_WifiNetworkMacHeader.Msg = this.GetString("wifimac");
                m_LTENetworkHeader.Msg = this.GetString("lte");

                m_VpnNetworkHeader.Msg = this.GetString("vpn");

                m_GPSHeader.Msg = this.GetString("gps");

                m_SDCardHeader.Msg = this.GetString("sdcard");

                m_EthernetNetworkHeader.Msg = this.GetString("ethernet");

                m_DckHeader.Msg = this.GetString("docker");

                // Replaces all previous bits. RefreshBatteryStatus, RefreshLTENetworkStatus and
                // RefreshStorageStatus each clear their own bit (Battery, LTE, SdCard) after
                // rewriting their detail text.
                UpdateMsgLanguage = UpdateMsgLanguageEnum.Battery |
                    UpdateMsgLanguageEnum.LTE |
                    UpdateMsgLanguageEnum.Storage |
                    UpdateMsgLanguageEnum.GPS |
                    UpdateMsgLanguageEnum.EthConnected |
                    UpdateMsgLanguageEnum.WiFiSignal |
                    UpdateMsgLanguageEnum.SdCard;
                // Asks the body cam service to push current state through the Refresh methods, so
                // the new bits take effect at once. If BodyCam resolves to null, the call is
                // skipped.
                this.BodyCam?.RefreshDisplayScreenInformation();

                CurrentScreen = currentScreen;
                IonLogger.GetInstance().Log(TraceModule.NOT_APPLICABLE, TraceLevel.Debug, "Current OLED language set to " + m_DisplayLanguage.ToString());
            }
        }

        public UpdateMsgLanguageEnum UpdateMsgLanguage
        {
            get { return m_UpdateMsgLanguage; }
            set { m_UpdateMsgLanguage = value; }
        }

        public IBodyCamService BodyCam
        {
            get
            {
                if(m_BodyCamService == null)
                {
                    // The lookup is by name, and the as cast gives null for a missing service or a
                    // different type. A null result is not cached, so later reads try again.
                    m_BodyCamService = ServiceManager.GetInstance().GetService("BodyCamService") as IBodyCamService;
                }
                
                return m_BodyCamService;
            }
        }

        /// <summary>
        /// Get rown string resource for nvironment language
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetString(string id)
        {
            // Returns the text of the first data element whose id attribute equals id. When none
            // matches it returns an empty string, so callers get "" rather than null for a missing
            // key. Example: GetString("battery") gives the inner text of the data element with id
            // "battery".
            return m_Strings.Elements(XName.Get("data"))?.FirstOrDefault(x => x.Attribute(XName.Get("id")).Value == id)?.Value ?? "";
        }

        public void RefreshMainDetail(string msg)
        {
            // The line is written only when the text differs. The flag below is still set on every
            // call, telling RefreshWarningStatus that the line may have been overwritten.
            if (string.Compare(m_MainDetail.Msg, msg) != 0)
            {
                m_MainDetail.Msg = msg;
            }
            m_MainDetailRefreshed = true;
        }

        public void RefreshBatteryStatus(string status, double level)
        {
            // A level of -1 is treated as an unknown reading and changes nothing.
            if(level == -1)
            {
                return;
            }

            // Only the exact strings "Charging" and "Plugged" count as charging. Any other status,
            // null included, shows the plain icon.
            bool isCharging = status == "Charging" || status == "Plugged";
            DisplayIconItem.Status batteryStatus = DisplayIconItem.Status.None;

            // Bands include their upper bound: up to 10, up to 25, up to 50, up to 75, up to 90,
            // then above 90. Example: level 60 while "Plugged" falls in the 50 to 75 band and
            // selects ICON_BATTERY_75_0_CHARGING. Level 80 already uses a 100 icon, and only a
            // level above 90 uses the FULL variant.
            if (level <= 10)
            {
                batteryStatus = isCharging ? DisplayIconItem.Status.ICON_BATTERY_0_0_CHARGING : DisplayIconItem.Status.ICON_BATTERY_0_0;
            }
            else if (level > 10 && level <= 25)
            {
                batteryStatus = isCharging ? DisplayIconItem.Status.ICON_BATTERY_25_0_CHARGING : DisplayIconItem.Status.ICON_BATTERY_25_0;
            }
            else if (level > 25 && level <= 50)
            {
                batteryStatus = isCharging ? DisplayIconItem.Status.ICON_BATTERY_50_0_CHARGING : DisplayIconItem.Status.ICON_BATTERY_50_0;
            }
            else if (level > 50 && level <= 75)
            {
                batteryStatus = isCharging ? DisplayIconItem.Status.ICON_BATTERY_75_0_CHARGING : DisplayIconItem.Status.ICON_BATTERY_75_0;
            }
            else if (level > 75 && level <= 90)
            {
                batteryStatus = isCharging ? DisplayIconItem.Status.ICON_BATTERY_100_0_CHARGING : DisplayIconItem.Status.ICON_BATTERY_100_0;
            }
            else if(level > 90)
            {
                batteryStatus = isCharging ? DisplayIconItem.Status.ICON_BATTERY_100_0_CHARGING_FULL : DisplayIconItem.Status.ICON_BATTERY_100_0_FULL;
            }

            bool refresh = false;
            // The icon item is touched only when the band or the charging state changed.
            if (batteryStatus != m_LastBatteryStatus)
            {
                refresh = true;
                m_LastBatteryStatus = batteryStatus;
                m_Battery.Icon = batteryStatus;
            }

            // The detail is rewritten when the level moved, the icon changed, or a language switch
            // set the Battery bit. Example at 60: while charging it shows the "charging" string,
            // then "60", then the "percent" string; otherwise it shows the "level" string, then ":
            // 60", then "percent".
            if(m_LastBatteryLevel != level || refresh || (UpdateMsgLanguage & UpdateMsgLanguageEnum.Battery) == UpdateMsgLanguageEnum.Battery)
            {
                UpdateMsgLanguage &= ~UpdateMsgLanguageEnum.Battery;
                m_LastBatteryLevel = level;
                m_BatteryDetail.Msg = isCharging ? $"{GetString("charging")}{level}{GetString("percent")}" : $"{GetString("level")}: {level}{GetString("percent")}";
            }
        }

        public void RefreshEthernetStatus(bool connected, string ipaddr)
        {
            DisplayIconItem.Status val;
            string str;

            // The icon and the detail are rewritten on every call, with no check against previous
            // values.
            if (!connected)
            {
                val = DisplayIconItem.Status.NETWORK_ETHERNET_DISCONNECTED;
                str = this.GetString("disconnected");
            }
            else
            {
                val = DisplayIconItem.Status.NETWORK_ETHERNET;
                str = this.GetString("connected");
            }

            /*! Added for FR 14.7.18.4 and MR14.7.18.2 OEM BCT204E_US03_V2 */
            string str1;
            // On the DSP board the detail is only the connected or disconnected word, because that
            // layout puts this item in the header position. Other boards prefix it with the
            // "ethernet_short" string and a space.
            if (m_BoardType == BoardInfoBoardType.BodyCamDsp)
            {
                str1 = str;
            }
            else
            {
                str1 = this.GetString("ethernet_short") + " " + str;
            }

            m_EthernetNetwork.Icon = val;
            m_EthernetDetail.Msg = str1;
            // An Ethernet connection takes over the main network icon. When Ethernet drops, the
            // main icon falls back to the Wi-Fi icon.
            if (m_EthernetNetwork.Icon != DisplayIconItem.Status.NETWORK_ETHERNET_DISCONNECTED )
            {
                m_MainNetworkIcon.Icon = m_EthernetNetwork.Icon;
                // The IP line is updated only while connected. On disconnect, the check below
                // resets it instead.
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

        public void RefreshWIFINetworkStatus(bool connected, SignalQuality sq, string ipaddr, string mac, bool accesspoint, string ssid)
        {
            DisplayIconItem.Status status = DisplayIconItem.Status.None;
            string msg;

            // Three cases: disconnected, access-point mode (which shows the SSID as the detail),
            // or connected with a signal quality. The icon, detail and main network icon are
            // rewritten only when the status differs from the last call or the update bit tested
            // below is set.
            if (!connected)
            {
                status = DisplayIconItem.Status.NETWORK_DISCONNECTED;
                msg = this.GetString("disconnected") ?? "";
            }
            else if (accesspoint)
            {
                m_WifiNetwork.Icon = DisplayIconItem.Status.NETWORK_AP_MODE;
                status = DisplayIconItem.Status.NETWORK_AP_MODE;
                msg = ssid;
            }
            else
            {
                // Bad maps to very weak, Low to weak, and High and Perfect both to strong.
                switch (sq)
                {
                    case SignalQuality.None: m_WifiNetwork.Icon = DisplayIconItem.Status.NETWORK_DISCONNECTED; break;
                    case SignalQuality.Bad: status = DisplayIconItem.Status.NETWORK_VERY_WEAK; break;
                    case SignalQuality.Low: status = DisplayIconItem.Status.NETWORK_WEAK; break;
                    case SignalQuality.High:
                    case SignalQuality.Perfect: status = DisplayIconItem.Status.NETWORK_STRONG; break;
                }


                /*! Added for FR 14.7.18.4 and MR14.7.18.2 OEM BCT204E_US03_V2 */
                if (m_BoardType == BoardInfoBoardType.BodyCamDsp)
                {
                    // The DSP layout uses a fixed "Lvl: " prefix instead of the localized "signal"
                    // label. In both cases the quality name itself, such as "Low", is used as the
                    // resource id.
                    msg = "Lvl: " + this.GetString(sq.ToString());
                }
                else
                {
                    msg = this.GetString("signal") + ": " + this.GetString(sq.ToString());
                }
            }

            if (status != m_LastWifiStatus || (UpdateMsgLanguage & UpdateMsgLanguageEnum.LTE) == UpdateMsgLanguageEnum.LTE)
            {
                m_WifiNetwork.Icon = status;
                m_WifiNetworkDetail.Msg = msg;
                m_WifiNetworkIPDetail.Msg = ipaddr;
                // Dashes are stripped so the MAC fits the line. "AA-BB-CC-DD-EE-FF" is 17
                // characters and becomes 12, within the 16-character item.
                m_WifiNetworkMacDetail.Msg = mac.Replace("-", "");
                m_LastWifiStatus = status;

                if (m_WifiNetwork.Icon != DisplayIconItem.Status.NETWORK_DISCONNECTED)
                {
                    m_WifiNetworkIPDetail.Msg = ipaddr;
                }
                else
                {
                    m_WifiNetworkIPDetail.Msg = "0.0.0.0";
                }

                // Wi-Fi takes the main icon only while Ethernet is disconnected. If both are down,
                // the main icon shows disconnected. With Ethernet up, it stays as
                // RefreshEthernetStatus set it.
                if (m_WifiNetwork.Icon != DisplayIconItem.Status.NETWORK_DISCONNECTED && m_EthernetNetwork.Icon == DisplayIconItem.Status.NETWORK_ETHERNET_DISCONNECTED)
                {
                    m_MainNetworkIcon.Icon = m_WifiNetwork.Icon;
                }
                else if (m_EthernetNetwork.Icon == DisplayIconItem.Status.NETWORK_ETHERNET_DISCONNECTED && m_WifiNetwork.Icon == DisplayIconItem.Status.NETWORK_DISCONNECTED)
                {
                    m_MainNetworkIcon.Icon = DisplayIconItem.Status.NETWORK_DISCONNECTED;
                }

                IonLogger.GetInstance().Log(TraceModule.NOT_APPLICABLE, TraceLevel.Debug, "Set message on screen WIFI to " + m_WifiNetworkDetail.Msg);
            }

            // Written outside the change check, so address and MAC changes show even when the
            // status stays the same.
            m_WifiNetworkMacDetail.Msg = mac.Replace("-", "");
            m_WifiNetworkIPDetail.Msg = (status != DisplayIconItem.Status.NETWORK_DISCONNECTED) ? ipaddr : "0.0.0.0";
        }

        /// <summary>
        /// Refresh status of VPN network
        /// </summary>
        /// <param name="enabled"></param>
        /// <param name="connected"></param>
        /// <param name="ipaddr"></param>
        public void RefreshVPNNetworkStatus(bool enabled, bool connected, string ipaddr)
        {
            DisplayIconItem.Status vpnNetwork;
            string msg;

            // VPN reuses the Ethernet connected and disconnected icons. A disabled VPN shows the
            // disconnected icon with the "disabled" text.
            if (enabled)
            {
                if (connected)
                {
                    vpnNetwork = DisplayIconItem.Status.NETWORK_ETHERNET;
                    msg = ipaddr;
                }
                else
                {
                    vpnNetwork = DisplayIconItem.Status.NETWORK_ETHERNET_DISCONNECTED;
                    msg = this.GetString("disconnected") ?? "";
                }
            }
            else
            {
                vpnNetwork = DisplayIconItem.Status.NETWORK_ETHERNET_DISCONNECTED;
                msg = this.GetString("disabled") ?? "";
            }

            /*! Used for FR 14.7.18.4 and MR14.7.18.2 */
            DisplayScreenInfo dispScreen;
            // On the BodyCam board the enabled flag also decides whether NextScreen stops on the
            // VPN screen. TryGetValue covers layouts that have no VPN screen.
            if( (m_BoardType == BoardInfoBoardType.BodyCam) && m_DisplayScreens.TryGetValue(BCScreens.Vpn, out dispScreen))
            {
                dispScreen.Enabled = enabled;
            }

            if (m_VpnNetwork.Icon != vpnNetwork)
            {
                m_VpnNetwork.Icon = vpnNetwork;
            }

            // Only a real text change is written and logged, so repeated calls with the same state
            // leave the log quiet.
            if (m_VpnNetworkDetail.Msg != msg)
            {
                m_VpnNetworkDetail.Msg = msg;
                IonLogger.GetInstance().Log(TraceModule.NOT_APPLICABLE, TraceLevel.Debug, "Set message on screen VPN to " + m_VpnNetworkDetail.Msg);
            }
        }

        public void RefreshLTENetworkStatus(bool enabled, bool connected, SignalQuality sq, int level)
        {
            DisplayIconItem.Status status = DisplayIconItem.Status.None;
            string msg;

            if(!enabled)
            {
                status = DisplayIconItem.Status.NETWORK_DISCONNECTED;
                msg = this.GetString("disabled") ?? "";
            }
            else if(!connected)
            {
                status = DisplayIconItem.Status.NETWORK_DISCONNECTED;
                msg = this.GetString("disconnected") ?? "";
            }
            else
            {
                // The level argument, not sq, picks the icon: 0 is disconnected, 1 very weak, 2
                // weak, and 3 or more strong. A negative level leaves the status at None. The sq
                // name is used only for the text, looked up as a resource id.
                if(level == 0)
                {
                    status = DisplayIconItem.Status.NETWORK_DISCONNECTED;
                }
                else if(level == 1)
                {
                    status = DisplayIconItem.Status.NETWORK_VERY_WEAK;
                }
                else if (level == 2)
                {
                    status = DisplayIconItem.Status.NETWORK_WEAK;
                }
                else if(level >= 3)
                {
                    status = DisplayIconItem.Status.NETWORK_STRONG;
                } 
                msg = this.GetString("signal") + ": " + this.GetString(sq.ToString());
            }

            // Skips the write when the status and enabled flag match the previous call and no
            // language change is pending. Example: two calls with enabled true, connected true and
            // level 2 return early the second time. A null m_LastEnabledLte always forces the
            // first call through.
            if (status == m_LastLteStatus && m_LastEnabledLte != null && m_LastEnabledLte == enabled && (UpdateMsgLanguage & UpdateMsgLanguageEnum.LTE) != UpdateMsgLanguageEnum.LTE)
            {
                return;
            }

            // The LTE bit is cleared before writing, so one language switch causes exactly one
            // forced rewrite.
            UpdateMsgLanguage &= ~UpdateMsgLanguageEnum.LTE;
            m_LTENetwork.Icon = status;
            m_LTENetworkDetail.Msg = msg;
            m_LastEnabledLte = enabled;
            m_LastLteStatus = status;

            IonLogger.GetInstance().Log(TraceModule.NOT_APPLICABLE, TraceLevel.Debug, "Set message on screen LTE to " + m_LTENetworkDetail.Msg);
        }

        public void RefreshGPSStatus(bool locked)
        {
            /*! Added for FR 14.7.18.4 and MR14.7.18.2 */
            bool isZenroto = ((m_BoardType == BoardInfoBoardType.BodyCamDsp) && (m_Oem == BoardInfoOemId.ZenrotoBcdspBct200ESOM));

            // OEM-specific wording is used only on the DSP board with the matching OEM id. Every
            // other combination gets the generic locked and not-locked strings.
            if (locked)
            {
                m_GPS.Icon = DisplayIconItem.Status.GPS_LOCK;
                m_GPSDetail.Msg = (isZenroto == false) ? this.GetString("gpslocked") : this.GetString("gpslocked_oem_zenroto");
            }
            else
            {
                m_GPS.Icon = DisplayIconItem.Status.GPS_NOT_LOCK;
                m_GPSDetail.Msg = (isZenroto == false) ? this.GetString("gpsnotlocked") : this.GetString("gpsnotlocked_oem_zenroto");
            }
        }

        /// <summary>
        /// Refreshes Recording Status on the OLED display
        /// </summary>
        /// <param name="recording"></param>
        /// <param name="erecording"></param>
        public void RefreshRecordingStatus(bool recording, bool erecording)
        {
            // Writes to the shared main detail line. When not recording it clears the line, which
            // also removes any warning text there until RefreshWarningStatus writes it again.
            if (recording)
            {
                if (erecording == true)
                {
                    this.RefreshMainDetail(this.GetString("erecording"));
                }
                else
                {
                    /*! Added for FR 14.7.18.4 and MR14.7.18.2 */
                    bool isZenroto = ((m_BoardType == BoardInfoBoardType.BodyCamDsp) && (m_Oem == BoardInfoOemId.ZenrotoBcdspBct200ESOM));

                    // The OEM check matches the one in RefreshGPSStatus and picks between the two
                    // recording strings.
                    this.RefreshMainDetail((isZenroto == false) ? this.GetString("crecording") : this.GetString("crecording_oem_zenroto"));
                }
            }
            else
            {
                this.RefreshMainDetail(string.Empty);
            }
        }

        public void RefreshWarningStatus(string warn)
        {
            // Returns early only when the text matches m_LastWarn and m_MainDetailRefreshed is
            // clear. The flag is cleared on the next line and set again by the RefreshMainDetail
            // call below. string.Compare accepts null, and IsNullOrEmpty treats a null warning as
            // no warning.
            if (string.Compare(m_LastWarn, warn) == 0 && !m_MainDetailRefreshed)
            {
                return;
            }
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

            m_LastWarn = warn;
        }

        /// <summary>
        /// Refresh the silent mode status icon on the LCD display
        /// </summary>
        /// <param name="activated"></param>
        public void RefreshSilentModeStatus(bool activated)
        {
            if (activated)
            {
                m_SilentMode.Icon = DisplayIconItem.Status.SILENT_MODE;
            }
            else
            {
                m_SilentMode.Icon = DisplayIconItem.Status.None;
            }
        }

        public void RefreshStorageStatus(bool detected, bool full, bool unInit, int level)
        {
            // The icon is reset to STORAGE on every call and switched to NO_STORAGE only when no
            // card is detected. The checks run in order (not detected, full, uninitialized, then
            // usage level), and the first match returns.
            m_SDCard.Icon = DisplayIconItem.Status.STORAGE;

            if(!detected)
            {
                m_SDCard.Icon = DisplayIconItem.Status.NO_STORAGE;
                m_SDCardDetail.Msg = this.GetString("nostorage");
                // Reset to -1 so the percent line is rewritten once the card reports a level
                // again.
                m_LastStorageLevel = -1;
                return;
            }

            if(full)
            {
                // A full card keeps m_LastStorageLevel, so the percent text comes back only when
                // the level differs or the SdCard bit is set.
                m_SDCardDetail.Msg = this.GetString("storagefull");
                return;
            }

            if(unInit)
            {
                m_SDCardDetail.Msg = this.GetString("storagenotinit");
                m_LastStorageLevel = -1;
                return;
            }

            // Example: level 42 with no prior level writes "42", the "percent" string, a space and
            // the "used" string, then stores 42. A repeat call with 42 changes nothing.
            if ((detected && (m_LastStorageLevel != level)) || (UpdateMsgLanguage & UpdateMsgLanguageEnum.SdCard) == UpdateMsgLanguageEnum.SdCard)
            {
                UpdateMsgLanguage &= ~UpdateMsgLanguageEnum.SdCard;
                m_LastStorageLevel = level;
                m_SDCardDetail.Msg = $"{level}{this.GetString("percent")} {this.GetString("used")}";
            }
        }

        public void RefreshDockerStatus(DockerStateMode mode, DockerState state, bool dock)
        {
            string msg;
            // When docked, Automatic mode shows the "automatic" text followed by the charge or
            // offload string, chosen by state. The two manual modes have their own strings, and
            // any other mode clears the line. When undocked, the line always shows disconnected.
            if (dock)
            {
                if (mode == DockerStateMode.Automatic)
                {
                    msg = $"{this.GetString("automatic")} {(state == DockerState.CHARGING_STATE ? this.GetString("docker_charge") : this.GetString("docker_offload"))}";
                }
                else if (mode == DockerStateMode.Manual_Charging)
                {
                    msg = this.GetString("docker_manual_charging") ?? "";
                }
                else if (mode == DockerStateMode.Manual_Offload)
                {
                    msg = this.GetString("docker_manual_offload") ?? "";
                }
                else
                {
                    msg = string.Empty;
                }
            }
            else
            {
                msg = this.GetString("disconnected") ?? "";
            }

            m_DckDetail.Msg = msg;
        }

        public void RefreshDockingTestStatusDetail(string header, string msg)
        {
            // A null header or msg leaves that line unchanged, so a caller can update one line
            // alone. Text equal to what is shown is not rewritten.
            if (header != null && string.Compare(m_DckTestHeader.Msg, header) != 0)
            {
                m_DckTestHeader.Msg = header;
            }
            if (msg != null && string.Compare(m_DckTestDetail.Msg, msg) != 0)
            {
                m_DckTestDetail.Msg = msg;

            }
        }

        public void SetDisplayScreenOrientation(Orientation orientation)
        {
            // Captures the display state before turning the OLED off. If the display was on, the
            // timeout is restored and the current screen is assigned again afterwards, handing it
            // back to the OLED manager in the new orientation. If the display was off, it stays
            // off and nothing is restored.
            bool isIsDisplayOn = this.IsDisplayOn;
            int displayTimeout = this.DisplayTimeout;
            BCScreens bCScreen = this.CurrentScreen;
            if (isIsDisplayOn)
            {
                m_OledManager.DisplayOffOLed(null);
            }

            m_OledManager.SetOrientation(orientation);

            if (isIsDisplayOn)
            {
                this.DisplayTimeout = displayTimeout;
                this.CurrentScreen = bCScreen;
            }
        }

        //PBI-13943
        public void ActivateEthernetScreen()
        {
            // Points the Wi-Fi screen's Next at Ethernet. On the compact DSP layout this puts the
            // otherwise unlinked Ethernet screen between Wi-Fi and LTE. On the full layout it
            // bypasses WifiAddr and WifiMac. Layouts without a Wifi screen throw
            // KeyNotFoundException here.
            m_DisplayScreens[BCScreens.Wifi].Next = BCScreens.Ethernet;
        }

        private void Initialize()
        {
            //Create the items
            m_MainDetail = new DisplayTextItem(maxLength: 16, autoPadding: AutoPadStyle.PaddingSpacesRight, msg: string.Empty);
            // All items are created before any screen. The Language call at the end writes header
            // texts into these items, so they must already exist. Every text item holds 16
            // characters, padded with spaces on the right.
            m_MainNetworkIcon = new DisplayIconItem(DisplayIconItem.Status.NETWORK_DISCONNECTED);
            m_Battery = new DisplayIconItem(DisplayIconItem.Status.None);
            m_BatteryHeader = new DisplayTextItem(maxLength: 16, autoPadding: AutoPadStyle.PaddingSpacesRight, msg: string.Empty);
            m_BatteryDetail = new DisplayTextItem(maxLength: 16, autoPadding: AutoPadStyle.PaddingSpacesRight, msg: string.Empty);
            m_WifiNetwork = new DisplayIconItem(DisplayIconItem.Status.NETWORK_DISCONNECTED);
            m_WifiNetworkHeader = new DisplayTextItem(maxLength: 16, autoPadding: AutoPadStyle.PaddingSpacesRight, msg: string.Empty);
            m_WifiNetworkMacHeader = new DisplayTextItem(maxLength: 16, autoPadding: AutoPadStyle.PaddingSpacesRight, msg: string.Empty);
            m_WifiNetworkDetail = new DisplayTextItem(maxLength: 16, autoPadding: AutoPadStyle.PaddingSpacesRight, msg: string.Empty);
            m_WifiNetworkIPDetail = new DisplayTextItem(maxLength: 16, autoPadding: AutoPadStyle.PaddingSpacesRight, msg: string.Empty) { Msg = "0.0.0.0" };
            m_WifiNetworkMacDetail = new DisplayTextItem(maxLength: 16, autoPadding: AutoPadStyle.PaddingSpacesRight, msg: string.Empty) { Msg = string.Empty };
            m_LTENetwork = new DisplayIconItem(DisplayIconItem.Status.NETWORK_DISCONNECTED);
            m_LTENetworkHeader = new DisplayTextItem(maxLength: 16, autoPadding: AutoPadStyle.PaddingSpacesRight, msg: string.Empty);
            m_LTENetworkDetail = new DisplayTextItem(maxLength: 16, autoPadding: AutoPadStyle.PaddingSpacesRight, msg: string.Empty);
            m_VpnNetwork = new DisplayIconItem(DisplayIconItem.Status.NETWORK_ETHERNET_DISCONNECTED);
            m_VpnNetworkHeader = new DisplayTextItem(maxLength: 16, autoPadding: AutoPadStyle.PaddingSpacesRight, msg: string.Empty);
            m_VpnNetworkDetail = new DisplayTextItem(maxLength: 16, autoPadding: AutoPadStyle.PaddingSpacesRight, msg: string.Empty);
            m_GPS = new DisplayIconItem(DisplayIconItem.Status.GPS_NOT_LOCK);
            m_GPSHeader = new DisplayTextItem(maxLength: 16, autoPadding: AutoPadStyle.PaddingSpacesRight, msg: string.Empty);
            m_GPSDetail = new DisplayTextItem(maxLength: 16, autoPadding: AutoPadStyle.PaddingSpacesRight, msg: string.Empty);
            m_SDCard = new DisplayIconItem(DisplayIconItem.Status.NO_STORAGE);
            m_SDCardHeader = new DisplayTextItem(maxLength: 16, autoPadding: AutoPadStyle.PaddingSpacesRight, msg: string.Empty);
            m_SDCardDetail = new DisplayTextItem(maxLength: 16, autoPadding: AutoPadStyle.PaddingSpacesRight, msg: string.Empty);
            m_EthernetNetwork = new DisplayIconItem(DisplayIconItem.Status.NETWORK_ETHERNET_DISCONNECTED);
            m_EthernetNetworkHeader = new DisplayTextItem(maxLength: 16, autoPadding: AutoPadStyle.PaddingSpacesRight, msg: string.Empty);
            m_EthernetDetail = new DisplayTextItem(maxLength: 16, autoPadding: AutoPadStyle.PaddingSpacesRight, msg: string.Empty);
            m_EthernetNetworkIPDetail = new DisplayTextItem(maxLength: 16, autoPadding: AutoPadStyle.PaddingSpacesRight, msg: string.Empty) { Msg = "0.0.0.0" };
            m_SilentMode = new DisplayIconItem(DisplayIconItem.Status.None);
            m_Warning = new DisplayIconItem(DisplayIconItem.Status.None);
            m_Time = new DisplayDateTimeItem("t");
            m_DateTime0 = new DisplayDateTimeItem("yyyy-MM-dd");
            m_DateTime1 = new DisplayDateTimeItem("T");
            m_Dck = new DisplayIconItem(DisplayIconItem.Status.DCK);
            m_DckHeader = new DisplayTextItem(maxLength: 16, autoPadding: AutoPadStyle.PaddingSpacesRight, msg: string.Empty);
            m_DckDetail = new DisplayTextItem(maxLength: 16, autoPadding: AutoPadStyle.PaddingSpacesRight, msg: string.Empty);
            m_DckTestHeader = new DisplayTextItem(maxLength: 16, autoPadding: AutoPadStyle.PaddingSpacesRight, msg: string.Empty);
            m_DckTestDetail = new DisplayTextItem(maxLength: 16, autoPadding: AutoPadStyle.PaddingSpacesRight, msg: string.Empty);

            // Fetched after the items are built and before any screen is shown. CurrentScreen,
            // IsDisplayOn and DisplayTimeout all go through it.
            m_OledManager = OledManager.GetInstance();

            // Layouts: BodyCam without the BodyCamDspDsp2 product id gets the full 13-screen ring,
            // and BodyCam with that id gets a single test screen. BodyCamDsp without the
            // xDockingStationDSPVpn product id gets the compact ring. Every other combination gets
            // no screens.
            if (m_BoardType == BoardInfoBoardType.BodyCam)
            {
                /*! Added for FR 14.7.18.4 and MR14.7.18.2 */
                if (BoardInfoWrapper.GetProductId() != BoardInfoProductId.BodyCamDspDsp2)
                {
                    {
                        //Main
                        DisplayScreen mainScreen = new DisplayScreen(scrolling: true);
                        mainScreen.Add(0, 0, m_Battery);        //Battery
                        mainScreen.Add(0, 2, m_MainNetworkIcon);//Network
                        mainScreen.Add(0, 4, m_GPS);            //GPS
                        mainScreen.Add(0, 6, m_SilentMode);     //Silent Mode
                        mainScreen.Add(0, 8, m_Warning);        //Warning
                        mainScreen.Add(0, 10, m_Time);          //Date/Time
                        mainScreen.Add(1, 0, m_MainDetail);     //Status Msg Bottom line
                        // Ring order: Main, Battery, Wifi, WifiAddr, WifiMac, Ethernet,
                        // EthernetAddr, LTE, Vpn, SDCard, GPS, Dck, Date, then back to Main. Row 0
                        // holds icons two columns apart with the clock at column 10, and row 1
                        // holds the message.
                        m_DisplayScreens.Add(BCScreens.Main, new DisplayScreenInfo() { Screen = mainScreen, Enabled = true, Next = BCScreens.Battery });

                        //Battery
                        DisplayScreen batteryScreen = new DisplayScreen(scrolling: true);
                        batteryScreen.Add(0, 0, m_Battery);                 //Battery
                        batteryScreen.Add(0, 3, m_BatteryHeader);           //"BATTERY" header
                        batteryScreen.Add(1, 0, m_BatteryDetail);           //Battery Charging level
                        m_DisplayScreens.Add(BCScreens.Battery, new DisplayScreenInfo() { Screen = batteryScreen, Enabled = true, Next = BCScreens.Wifi });

                        //Wifi
                        DisplayScreen wifiScreen = new DisplayScreen(scrolling: true);
                        wifiScreen.Add(0, 0, m_WifiNetwork);                //WIFI
                        wifiScreen.Add(0, 3, m_WifiNetworkHeader);          //WIFI Header
                        wifiScreen.Add(1, 0, m_WifiNetworkDetail);          //WIFI Detail
                        m_DisplayScreens.Add(BCScreens.Wifi, new DisplayScreenInfo() { Screen = wifiScreen, Enabled = true, Next = BCScreens.WifiAddr });

                        //Wifi IP Address
                        DisplayScreen wifiAddrScreen = new DisplayScreen(scrolling: true);
                        // The Wi-Fi icon and header items are shared with the Wi-Fi screen, so one
                        // refresh updates all of the Wi-Fi screens together.
                        wifiAddrScreen.Add(0, 0, m_WifiNetwork);                //WIFI
                        wifiAddrScreen.Add(0, 3, m_WifiNetworkHeader);          //WIFI Header
                        wifiAddrScreen.Add(1, 0, m_WifiNetworkIPDetail);          //WIFI Detail
                        m_DisplayScreens.Add(BCScreens.WifiAddr, new DisplayScreenInfo() { Screen = wifiAddrScreen, Enabled = true, Next = BCScreens.WifiMac });

                        //Wifi Mac Address
                        DisplayScreen wifiMacScreen = new DisplayScreen(scrolling: true);
                        wifiMacScreen.Add(0, 0, m_WifiNetwork);                //WIFI
                        wifiMacScreen.Add(0, 3, m_WifiNetworkMacHeader);          //WIFI Mac Header
                        wifiMacScreen.Add(1, 0, m_WifiNetworkMacDetail);          //WIFI Mac Detail
                        m_DisplayScreens.Add(BCScreens.WifiMac, new DisplayScreenInfo() { Screen = wifiMacScreen, Enabled = true, Next = BCScreens.Ethernet });

                        //Ethernet
                        DisplayScreen ethernetScreen = new DisplayScreen(scrolling: true);
                        ethernetScreen.Add(0, 0, m_EthernetNetwork);         //Ethernet
                        ethernetScreen.Add(0, 3, m_EthernetNetworkHeader);   //Ethernet Header
                        ethernetScreen.Add(1, 0, m_EthernetDetail);          //Ethernet Detail
                        m_DisplayScreens.Add(BCScreens.Ethernet, new DisplayScreenInfo() { Screen = ethernetScreen, Enabled = true, Next = BCScreens.EthernetAddr });

                        //Ethernet IP Address
                        DisplayScreen ethernetAddrScreen = new DisplayScreen(scrolling: true);
                        ethernetAddrScreen.Add(0, 0, m_EthernetNetwork);                //ETH0
                        ethernetAddrScreen.Add(0, 3, m_EthernetNetworkHeader);          //ETH0 Header
                        ethernetAddrScreen.Add(1, 0, m_EthernetNetworkIPDetail);        //ETH0 Detail
                        m_DisplayScreens.Add(BCScreens.EthernetAddr, new DisplayScreenInfo() { Screen = ethernetAddrScreen, Enabled = true, Next = BCScreens.LTE });

                        //LTE
                        DisplayScreen lteScreen = new DisplayScreen(scrolling: true);
                        lteScreen.Add(0, 0, m_LTENetwork);                  //LTE
                        lteScreen.Add(0, 3, m_LTENetworkHeader);            //LTE Header
                        lteScreen.Add(1, 0, m_LTENetworkDetail);            //LTE Detail
                        m_DisplayScreens.Add(BCScreens.LTE, new DisplayScreenInfo() { Screen = lteScreen, Enabled = true, Next = BCScreens.Vpn });

                        //VPN
                        DisplayScreen vpnScreen = new DisplayScreen(scrolling: true);
                        vpnScreen.Add(0, 0, m_VpnNetwork);                  //VPN
                        vpnScreen.Add(0, 3, m_VpnNetworkHeader);            //VPN Header
                        vpnScreen.Add(1, 0, m_VpnNetworkDetail);            //VPN Detail
                        m_DisplayScreens.Add(BCScreens.Vpn, new DisplayScreenInfo() { Screen = vpnScreen, Enabled = true, Next = BCScreens.SDCard });

                        //SDCard
                        DisplayScreen sdcardScreen = new DisplayScreen(scrolling: true);
                        sdcardScreen.Add(0, 0, m_SDCard);                   //SDCard Icon
                        sdcardScreen.Add(0, 3, m_SDCardHeader);             //SDCard Header
                        sdcardScreen.Add(1, 0, m_SDCardDetail);             //SDCard Detail
                        m_DisplayScreens.Add(BCScreens.SDCard, new DisplayScreenInfo() { Screen = sdcardScreen, Enabled = true, Next = BCScreens.GPS });

                        //GPS
                        DisplayScreen gpsScreen = new DisplayScreen(scrolling: true);
                        gpsScreen.Add(0, 0, m_GPS);                         //GPS
                        gpsScreen.Add(0, 3, m_GPSHeader);                   //GPS Header
                        gpsScreen.Add(1, 0, m_GPSDetail);                   //GPS Detail
                        m_DisplayScreens.Add(BCScreens.GPS, new DisplayScreenInfo() { Screen = gpsScreen, Enabled = true, Next = BCScreens.Dck });

                        //Dck
                        DisplayScreen dckScreen = new DisplayScreen(scrolling: true);
                        dckScreen.Add(0, 0, m_Dck);                         //Dck Icon
                        dckScreen.Add(0, 3, m_DckHeader);                   //Dck Header
                        dckScreen.Add(1, 0, m_DckDetail);                   //Dck Detail
                        m_DisplayScreens.Add(BCScreens.Dck, new DisplayScreenInfo() { Screen = dckScreen, Enabled = true, Next = BCScreens.Date });

                        //Date/Time
                        DisplayScreen UACCTimestampScreen = new DisplayScreen(scrolling: true);
                        UACCTimestampScreen.Add(0, 0, m_DateTime0);         //Top line Date/Time
                        UACCTimestampScreen.Add(1, 0, m_DateTime1);          //Bottom Line Date/Time/
                        // The Date screen links back to Main, which closes the ring.
                        m_DisplayScreens.Add(BCScreens.Date, new DisplayScreenInfo() { Screen = UACCTimestampScreen, Enabled = true, Next = BCScreens.Main });
                    }
                }
                else
                {
                    //Test IN Progress
                    {
                        //Test In Progress
                        DisplayScreen dckTestScreen = new DisplayScreen(scrolling: true);
                        dckTestScreen.Add(0, 0, m_DckTestHeader);                   //Test In Progress
                        dckTestScreen.Add(1, 0, m_DckTestDetail);                   //Test Status
                        // A single screen whose Next is itself, so NextScreen always returns Main
                        // on this layout.
                        m_DisplayScreens.Add(BCScreens.Main, new DisplayScreenInfo() { Screen = dckTestScreen, Enabled = true, Next = BCScreens.Main });

                        Ion.Framework.Logging.IonLogger.GetInstance().Log(Ion.Framework.Logging.TraceModule.NOT_APPLICABLE, Ion.Framework.Logging.TraceLevel.Debug, "Setting Screen to Test IN Progress");
                    }
                }
            }
            else if(m_BoardType == BoardInfoBoardType.BodyCamDsp)
            {
                /*! Added for FR 14.7.18.4 and MR14.7.18.2 */
                //Production Implementation
                if (m_ProductId != BoardInfoProductId.xDockingStationDSPVpn)   //If we're not on Test FW
                {
                    //Main
                    DisplayScreen mainScreen = new DisplayScreen(scrolling: true);
                    mainScreen.Add(0, 0, m_Battery);        //Battery
                    mainScreen.Add(0, 2, m_MainNetworkIcon);//Network
                    mainScreen.Add(0, 4, m_GPS);            //GPS
                    mainScreen.Add(0, 6, m_SilentMode);     //Silent Mode
                    mainScreen.Add(0, 8, m_Warning);        //Warning
                    mainScreen.Add(0, 10, m_Time);          //Date/Time
                    mainScreen.Add(1, 0, m_MainDetail);     //Status Msg Bottom line
                    // Compact ring: Main, Battery, Wifi, LTE, SDCard, then back to Main. The
                    // Ethernet screen below is added to the dictionary, but no screen links to it
                    // until ActivateEthernetScreen points Wifi at it.
                    m_DisplayScreens.Add(BCScreens.Main, new DisplayScreenInfo() { Screen = mainScreen, Enabled = true, Next = BCScreens.Battery });

                    //Battery
                    DisplayScreen batteryScreen = new DisplayScreen(scrolling: true);
                    batteryScreen.Add(0, 0, m_Battery);                 //Battery
                    batteryScreen.Add(0, 3, m_BatteryHeader);           //"BATTERY" header
                    batteryScreen.Add(1, 0, m_BatteryDetail);           //Battery Charging level
                    m_DisplayScreens.Add(BCScreens.Battery, new DisplayScreenInfo() { Screen = batteryScreen, Enabled = true, Next = BCScreens.Wifi });

                    //Wifi
                    DisplayScreen wifiScreen = new DisplayScreen(scrolling: true);
                    wifiScreen.Add(0, 0, m_WifiNetwork);                //WIFI
                    // Here the Wi-Fi detail text sits in the header position and the IP on the
                    // second line, which is why RefreshWIFINetworkStatus uses the shorter prefix
                    // on this board.
                    wifiScreen.Add(0, 3, m_WifiNetworkDetail);          //WIFI Header
                    wifiScreen.Add(1, 0, m_WifiNetworkIPDetail);        //WIFI IP Address
                    m_DisplayScreens.Add(BCScreens.Wifi, new DisplayScreenInfo() { Screen = wifiScreen, Enabled = true, Next = BCScreens.LTE });

                    //Ethernet
                    DisplayScreen ethernetScreen = new DisplayScreen(scrolling: true);
                    ethernetScreen.Add(0, 0, m_EthernetNetwork);         //Ethernet
                    ethernetScreen.Add(0, 3, m_EthernetDetail);          //Ethernet Header
                    ethernetScreen.Add(1, 0, m_EthernetNetworkIPDetail);          //Ethernet Detail
                    m_DisplayScreens.Add(BCScreens.Ethernet, new DisplayScreenInfo() { Screen = ethernetScreen, Enabled = true, Next = BCScreens.LTE });

                    //LTE
                    DisplayScreen lteScreen = new DisplayScreen(scrolling: true);
                    lteScreen.Add(0, 0, m_LTENetwork);                   //LTE
                    lteScreen.Add(0, 3, m_LTENetworkHeader);             //LTE Header
                    lteScreen.Add(1, 0, m_LTENetworkDetail);             //LTE Detail
                    m_DisplayScreens.Add(BCScreens.LTE, new DisplayScreenInfo() { Screen = lteScreen, Enabled = true, Next = BCScreens.SDCard });

                    //No VPN screen on this platform

                    //SDCard
                    DisplayScreen sdcardScreen = new DisplayScreen(scrolling: true);
                    sdcardScreen.Add(0, 0, m_SDCard);                   //SDCard Icon
                    sdcardScreen.Add(0, 3, m_SDCardDetail);             //SDCard Detail
                    sdcardScreen.Add(1, 0, m_GPS);                      //GPS
                    sdcardScreen.Add(1, 3, m_GPSDetail);                //GPS Detail
                    // This screen also carries the GPS icon and detail on its second row, because
                    // this layout has no separate GPS screen.
                    m_DisplayScreens.Add(BCScreens.SDCard, new DisplayScreenInfo() { Screen = sdcardScreen, Enabled = true, Next = BCScreens.Main });

                }
            }

            // Loads the English strings and fills all headers. It also sets the update bits and
            // assigns the current screen again, as the Language setter always does.
            Language = "en";
        }

        #region SubClasses
        /// <summary>
        /// Mutable per-screen entry. RefreshVPNNetworkStatus changes Enabled at runtime, and
        /// ActivateEthernetScreen changes Next.
        /// </summary>
        private class DisplayScreenInfo
        {
            public DisplayScreen Screen;
            public bool Enabled;
            public BCScreens Next;
        }
        /// <summary>
        /// The values are distinct powers of two, so several can be combined in UpdateMsgLanguage
        /// and tested one by one with &amp;.
        /// </summary>
        [Flags]
        public enum UpdateMsgLanguageEnum
        {
            Battery = 1,
            LTE = 2,
            Storage = 4,
            GPS = 8,
            EthConnected = 16,
            WiFiSignal = 32,
            SdCard = 64
        }
        #endregion
    }
}
