/*
 * Builds the main OLED menu page as a graph of menu components. Each screen is a DisplayScreen
 * holding text or icon widgets, and MenuPageBuilder wraps it in a component whose Menu press moves
 * to another component and whose Select press opens a nested group, a hosted page or a bridge
 * action. Components are built backwards, each linking only to ones already built, so at top level
 * Menu walks from the time screen through Metadata, Scan QR, Holster (when Bluetooth is enabled)
 * and Settings to the go-back component. Nested groups are passed to the builder as Build*Group
 * functions, which assign widget fields that the Refresh* methods later fill from m_MenuBridge on
 * each frame.
 */
using System;
using Ion.Framework;
using Ion.Services.Core.Common;
using Ion.Services.Core.Oled;
using Ion.Services.Core.PerceptServices.Bwc2025Menu.Components;
using Ion.Services.Core.PerceptServices.Bwc2025Menu.Interfaces;
using Action = System.Action;

namespace Ion.Services.Core.PerceptServices.Bwc2025Menu.Pages
{
    /// <summary>
    /// The widget fields below are kept so the refresh delegates can rewrite their Msg text. The
    /// screens that hold them are local to the constructor or to a group function.
    /// </summary>
    class Bwc2025MainMenuPageGarsavik : MenuPageBase
    {
        #region Status screen Widgets
        /// <summary>
        /// Readonly is possible here because the constructor assigns it directly. Fields assigned
        /// inside Build*Group functions cannot be readonly, since C# only allows readonly
        /// assignment in a constructor or initializer.
        /// </summary>
        private readonly DisplayTextItem m_HolsterMainBody;
        #endregion Status screen Widgets

        #region Time info screen Widgets
        /// <summary>
        /// Both are created empty in the constructor and filled by RefreshTimeScreen.
        /// </summary>
        private readonly DisplayTextItem m_TimeScreenDateText;
        private readonly DisplayTextItem m_TimeScreenTimetext;
        #endregion Time info screen Widgets

        #region SD Info screen Widgets
        /// <summary>
        /// Assigned in BuildStatusGroup, so RefreshSdCardScreen relies on that group having been
        /// built before it runs.
        /// </summary>
        private DisplayIconItem m_SdCardIcon;
        private DisplayTextItem m_SdCardRemainingTimeText;
        #endregion SD Info screen Widgets

        #region Connectivity status Widgets
        /// <summary>
        /// Assigned in BuildConnectivityGroup and refreshed by the Refresh*SubMenu methods and
        /// RefreshBluetoothState.
        /// </summary>
        private DisplayTextItem m_WifiSubMenuBody;
        private DisplayTextItem m_LteSubMenuBody;
        private DisplayTextItem m_EthernetSubMenuBody;
        private DisplayTextItem m_BluetoothStateBody;
        #endregion Connectivity status Widgets

        #region Wifi Widgets
        /// <summary>
        /// Each is assigned in BuildWifiGroup and rewritten by the matching RefreshWifi* method.
        /// </summary>
        private DisplayTextItem m_WifiEnabledBody;
        private DisplayTextItem m_WifiSignalBody;
        private DisplayTextItem m_WifiMacBody;
        private DisplayTextItem m_WifiSsidBody;
        private DisplayTextItem m_WifiIpBody;
        #endregion Wifi Widgets

        #region Lte Widgets
        /// <summary>
        /// Assigned in BuildLteGroup, where the screen variable names are shifted against the
        /// header text each one holds.
        /// </summary>
        private DisplayTextItem m_LteCarrierBody;
        private DisplayTextItem m_LteIpBody;
        private DisplayTextItem m_LteImeiBody;
        private DisplayTextItem m_LteSimIdBody;
        private DisplayTextItem m_LteEnabledBody;
        #endregion Lte Widgets

        #region Ethernet Widgets
        /// <summary>
        /// Assigned in BuildEthernetGroup, one per header line ETH IP, MAC, DNS and Gateway.
        /// </summary>
        private DisplayTextItem m_EthernetIpBody;
        private DisplayTextItem m_EthernetMacBody;
        private DisplayTextItem m_EthernetDnsBody;
        private DisplayTextItem m_EthernetGatewayBody;
        #endregion Ethernet Widgets

        #region About Widgets
        /// <summary>
        /// Assigned in BuildAboutGroup and filled from the bridge's Dev*MenuGetter values.
        /// </summary>
        private DisplayTextItem m_AboutSerialBody;
        private DisplayTextItem m_AboutFirmwareBody;
        private DisplayTextItem m_AboutHardwareBody;
        private DisplayTextItem m_AboutImageBody;
        #endregion About Widgets

        #region Metadata Widgets
        /// <summary>
        /// The header widget sits on row 0 in place of a static header, so the metadata tag itself
        /// is the title line.
        /// </summary>
        private DisplayTextItem m_MetadataFieldHeader;
        private DisplayTextItem m_MetadataValueBody;
        #endregion Metadata Widgets

        #region Settings Widget
        /// <summary>
        /// Assigned in BuildSettingsGroup. The haptic and volume fields show a two-state text,
        /// while the LED fields show current/maximum.
        /// </summary>
        private DisplayTextItem m_VolumeLevelBody;
        private DisplayTextItem m_DisplayLevelBody;
        private DisplayTextItem m_LedIntensityTopBody;
        private DisplayTextItem m_LedIntensityFrontBody;
        private DisplayTextItem m_HapticLevelBody;
        #endregion Settings Widget

        /// <summary>
        /// Redraws the shared header for this frame, then copies the bridge's date and time strings
        /// into the two time-screen widgets.
        /// </summary>
        private void RefreshTimeScreen(string language, int frameNumber)
        {
            RefreshCommonHeader(frameNumber);
            // A null from either getter is shown as a blank field instead of being assigned as
            // null.
            m_TimeScreenDateText.Msg = m_MenuBridge.CurrentDateGetter() ?? "";
            m_TimeScreenTimetext.Msg = m_MenuBridge.CurrentTimeGetter() ?? "";
            
        }

        /// <summary>
        /// Rebuilds the holster line from the bridge's paired count, e.g. 2 gives "Holster(2)" plus
        /// the submenu suffix.
        /// </summary>
        private void RefreshHolsterMainScreen(string language, int frameNumber)
        {
            RefreshCommonHeader(frameNumber);
            m_HolsterMainBody.Msg = MenuPageBase.AppendSubMenuSuffix(String.Format("Holster({0})", m_MenuBridge.NumberOfPairedHolsterGetter()));
        }

        /// <summary>
        /// Builds the page's top-level chain and pushes each component onto m_ComponentStack right
        /// after it is built. Links point only to components that already exist, so the chain is
        /// built from its exit end backwards.
        /// </summary>
        public Bwc2025MainMenuPageGarsavik(IMenuBridge menuBridge, string initialLanguage, Action goBackFunction, Action<bool> qrScanPageVisibilityChanged)
            : base(menuBridge, MenuInteraction.FunctionButtonPressed, goBackFunction)
        {
            // The builder receives the base transition and TriggerGoBack, which the components it
            // builds use to change screens or leave the page.
            MenuPageBuilder builder = new MenuPageBuilder(BaseComponentTransition, TriggerGoBack);

            // MAIN STATUS SCREEN
            var holsterTitle = new DisplayScreen(true);
            var holsterMain = new DisplayScreen(false);
            var scanQr = new DisplayScreen(true);
            var metadata = new DisplayScreen(false);
            var timeScreen = new DisplayScreen(false);
            MenuPageBase.AppendStatictSubMenuHeader(ref holsterTitle, "Settings");
            MenuPageBase.AppendStaticBlankMenuBody(ref holsterTitle);
            // A 16-column right-padded item placed at row 0, column 0, because this screen has no
            // header line.
            m_HolsterMainBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, MenuPageBase.AppendSubMenuSuffix("Holster (0)"));
            holsterMain.Add(0, 0, m_HolsterMainBody);
            MenuPageBase.AppendStaticBlankMenuBody(ref holsterMain);
            MenuPageBase.AppendStatictSubMenuHeader(ref scanQr, "Scan QR");
            MenuPageBase.AppendStaticBlankMenuBody(ref scanQr);
            MenuPageBase.AppendStatictSubMenuHeader(ref metadata, "Metadata");
            MenuPageBase.AppendStaticBlankMenuBody(ref metadata);

            //TIME STATUS SCREEN
            MenuPageBase.AppendStatictSubMenuHeader(ref timeScreen, "Status");
            // The date fills the 16-column second row, right-padded.
            m_TimeScreenDateText = new DisplayTextItem(false, AutoPadStyle.PaddingSpacesRight, 16, "");
            timeScreen.Add(1, 0, m_TimeScreenDateText);
            // The time is an 8-column, left-padded item placed from column 8, which right-aligns
            // it in the right half of the same row.
            m_TimeScreenTimetext = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesLeft, 8, "");
            timeScreen.Add(1, 8, m_TimeScreenTimetext);

            // The go-back component is built and pushed first so the Settings screen can link its
            // Menu press to it.
            IMenuComponent goBackComponent = builder.BuildGoBackComponent();
            m_ComponentStack.Push(goBackComponent);
            // Despite its name, this holds the group built by BuildSettingsGroup, which the
            // Settings title screen opens on Select.
            IMenuComponent sdMenuComponent = builder.PackageComponentGroupWithGroupFunction(BuildSettingsGroup, initialLanguage);

            // Settings title screen: Menu leaves the page through the go-back component, Select
            // enters the settings group.
            IMenuComponent settingsMenu = builder.AddDisplay(holsterTitle)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, goBackComponent)
                .LinkMenuInteractionToComponent(MenuInteraction.SelectButtonPressed, sdMenuComponent)
                .Build();

            // Each child component is pushed before the display that links to it, matching the
            // build order.
            m_ComponentStack.Push(sdMenuComponent);
            m_ComponentStack.Push(settingsMenu);

            // The holster page's go-back callback calls TriggerGoBack and discards its out flag,
            // adapting it to a plain Action.
            IMenuComponent holsterMenuComponent = new MenuPageHostComponent(new Bwc2025HolsterPage(m_MenuBridge, initialLanguage, () => { bool dummy; TriggerGoBack(out dummy); }), TriggerGoBack, MenuInteraction.FunctionButtonPressed);
            
            // With the refresh delegate and animation set, the holster count is redrawn through
            // RefreshHolsterMainScreen rather than staying at the "Holster (0)" text it was
            // created with.
            IMenuComponent holsterStatus = builder.AddDisplay(holsterMain, RefreshHolsterMainScreen)
                .ActivateAnimation()
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, settingsMenu)
                .LinkMenuInteractionToComponent(MenuInteraction.SelectButtonPressed, holsterMenuComponent)
                .Build();

            m_ComponentStack.Push(holsterMenuComponent);
            m_ComponentStack.Push(holsterStatus);

            // SCAN QR
            IMenuComponent scanQrMenuComponent = new MenuPageHostComponent(new Bwc2025QrScanPage(m_MenuBridge, initialLanguage, () => { bool dummy; TriggerGoBack(out dummy); }, qrScanPageVisibilityChanged, true), TriggerGoBack, MenuInteraction.FunctionButtonPressed, m_MenuBridge.StartQrScan, m_MenuBridge.ForceStopQrScanIfStillRunning);
            
            // The two Menu links have opposite conditions on Bluetooth, so with Bluetooth off,
            // Menu from Scan QR skips the holster screen and goes straight to Settings. The QR
            // host above also receives the bridge's start and force-stop scan delegates.
            IMenuComponent scanQrDisplayComponent = builder.AddDisplay(scanQr)
                .LinkMenuInteractionToConditionalComponent(MenuInteraction.MenuButtonPressed, holsterStatus, m_MenuBridge.IsBluetoothEnabled)
                .LinkMenuInteractionToConditionalComponent(MenuInteraction.MenuButtonPressed, settingsMenu, () => !m_MenuBridge.IsBluetoothEnabled())
                .LinkMenuInteractionToComponent(MenuInteraction.SelectButtonPressed, scanQrMenuComponent)
                .Build();

            // Pushed in the same child-then-display order as the other screens.
            m_ComponentStack.Push(scanQrMenuComponent);
            m_ComponentStack.Push(scanQrDisplayComponent);

            // METADATA SCREEN
            IMenuComponent metadataComponent = builder.PackageComponentGroupWithGroupFunction(BuildMetadataGroup, initialLanguage);

            // Metadata title screen: Menu moves on to Scan QR, Select enters the single-screen
            // metadata group.
            IMenuComponent metadataDisplayComponent = builder.AddDisplay(metadata)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, scanQrDisplayComponent)
                .LinkMenuInteractionToComponent(MenuInteraction.SelectButtonPressed, metadataComponent)
                .Build();

            m_ComponentStack.Push(metadataComponent);
            m_ComponentStack.Push(metadataDisplayComponent);

            //CONNECTIVITY
            IMenuComponent connectivityComponent = builder.PackageComponentGroupWithGroupFunction(BuildStatusGroup, initialLanguage);

            // The animated time screen, refreshed by RefreshTimeScreen, is the far end of the Menu
            // chain: Menu goes to Metadata and Select opens the status group.
            IMenuComponent carouselComponent = builder.AddDisplay(timeScreen, RefreshTimeScreen)
                .ActivateAnimation()
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, metadataDisplayComponent)
                .LinkMenuInteractionToComponent(MenuInteraction.SelectButtonPressed, connectivityComponent)
                .Build();

            // Pushed last, after every component it can reach by Menu has been built and pushed.
            m_ComponentStack.Push(connectivityComponent);
            m_ComponentStack.Push(carouselComponent);
        }

        /// <summary>
        /// Shows either "Auto Grooming" or a remaining time on the SD card screen, switching units
        /// at 4 hours and capping the text at 10000 hours.
        /// </summary>
        private void RefreshSdCardScreen(string language, int frameNumber)
        {
            RefreshCommonHeader(frameNumber);

            // Any grooming mode other than Manual shows the fixed text and skips the time
            // calculation entirely.
            if (m_MenuBridge.StorageGroomingModeGetter() != RecorderGroomingMethod.Manual)
            {
                m_SdCardRemainingTimeText.Msg = "Auto Grooming";
                return;
            }

            // The bridge value's ticks are halved before use. For example, a 7-hour value becomes
            // 3.5 hours, and a 9-hour value becomes 4.5 hours.
            TimeSpan remainingStorageTime = new TimeSpan(m_MenuBridge.StorageUsedInfoGetter().Ticks / 2L);
            double remainingTotboxHours = remainingStorageTime.TotalHours;
            // At 10000 hours or more the number is replaced by fixed text, which keeps the string
            // short for the 14-column field.
            if (remainingTotboxHours >= 10000)
            {
                m_SdCardRemainingTimeText.Msg = ">10000h left";
                return;
            }
            // Below 4 hours, minutes are shown, rounded up. For example, 3.5 h gives 210 minutes
            // and "210m left"; 3 h 59 m 30 s gives 239.5, shown as "240m left".
            if (remainingTotboxHours < 4.0)
            {
                m_SdCardRemainingTimeText.Msg = String.Format("{0}m left", (uint)Math.Ceiling(remainingStorageTime.TotalMinutes));
                return;
            }

            // From 4 hours up, whole hours are rounded up. For example, 4.5 h gives "5h left", and
            // exactly 4.0 h gives "4h left".
            m_SdCardRemainingTimeText.Msg = String.Format("{0}h left", (uint)Math.Ceiling(remainingStorageTime.TotalHours));
        }

        /// <summary>
        /// The LTE, Wifi and Ethernet summary getters take the language, so the bridge supplies
        /// already-localized text.
        /// </summary>
        private void RefreshLteSubMenu(string language, int frameNumber)
        {
            m_LteSubMenuBody.Msg = m_MenuBridge.LteConnectionMenuGetter(language);
        }

        private void RefreshWifiSubMenu(string language, int frameNumber)
        {
            m_WifiSubMenuBody.Msg = m_MenuBridge.WifiConnectionStatusMenuGetter(language);
        }

        private void RefreshEthernetSubMenu(string language, int frameNumber)
        {
            m_EthernetSubMenuBody.Msg = m_MenuBridge.EthernetConnectionStatusMenuGetter(language);
        }

        /// <summary>
        /// Reads Bluetooth state on every refresh, the same bridge call the Scan QR screen uses to
        /// pick its Menu target.
        /// </summary>
        private void RefreshBluetoothState(string language, int frameNumber)
        {
            m_BluetoothStateBody.Msg = m_MenuBridge.IsBluetoothEnabled() ? "Active" : "Inactive";
        }

        /// <summary>
        /// Builds five Wifi detail screens. The wrap-around component is built first and linked
        /// from the first-built screen, so Menu steps from the last-built screen (Ip) through Ssid,
        /// Mac and Signal to Enable, then wraps.
        /// </summary>
        private void BuildWifiGroup(MenuPageBuilder builder, string initialLanguage)
        {
            // Wifi screen Widgets
            var wifi = new DisplayScreen(false);
            var wifiSignal = new DisplayScreen(false);
            var wifiMac = new DisplayScreen(false);
            var wifiSsid = new DisplayScreen(false);
            var wifiIp = new DisplayScreen(false);


            MenuPageBase.AppendStatictInformationMenuHeader(ref wifi, "Wifi Enable");
            m_WifiEnabledBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            wifi.Add(1, 0, m_WifiEnabledBody);
            MenuPageBase.AppendStatictInformationMenuHeader(ref wifiSignal, "Wifi Signal");
            m_WifiSignalBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            wifiSignal.Add(1, 0, m_WifiSignalBody);
            MenuPageBase.AppendStatictInformationMenuHeader(ref wifiMac, "Wifi Mac");
            m_WifiMacBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            wifiMac.Add(1, 0, m_WifiMacBody);
            MenuPageBase.AppendStatictInformationMenuHeader(ref wifiSsid, "Wifi Ssid");
            m_WifiSsidBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            wifiSsid.Add(1, 0, m_WifiSsidBody);
            MenuPageBase.AppendStatictInformationMenuHeader(ref wifiIp, "Wifi Ip");
            m_WifiIpBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            wifiIp.Add(1, 0, m_WifiIpBody);

            // Ends this group's Menu chain so the next Menu press leaves the last detail screen
            // through the wrap-around component.
            IMenuComponent wifiEntryComponent = builder.BuildWrapAroundComponent();

            // The variable names do not match the screens they hold: wifiIpItem holds the Wifi
            // Enable screen, and so on. Go by the display and refresh method passed in.
            IMenuComponent wifiIpItem = builder.AddDisplay(wifi, RefreshWifiEnabled)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, wifiEntryComponent)
                .Build();

            IMenuComponent wifiMacItem = builder.AddDisplay(wifiSignal, RefreshWifiSignal)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, wifiIpItem)
                .Build();

            IMenuComponent wifiSsidItem = builder.AddDisplay(wifiMac, RefreshWifiMac)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, wifiMacItem)
                .Build();

            IMenuComponent wifiEnabledItem = builder.AddDisplay(wifiSsid, RefreshWifiSsid)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, wifiSsidItem)
                .Build();

            // Nothing links to this Ip screen by Menu, so it is the start of the chain.
            builder.AddDisplay(wifiIp, RefreshWifiIp)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, wifiEnabledItem)
                .Build();
        }

        private void RefreshWifiEnabled(string language, int frameNumber)
        {
            m_WifiEnabledBody.Msg = m_MenuBridge.WifiEnabled(language);
        }

        private void RefreshWifiSignal(string language, int frameNumber)
        {
            m_WifiSignalBody.Msg = m_MenuBridge.WifiSignal(language);
        }

        /// <summary>
        /// SSID, MAC and IP getters take no language, so those values appear as the bridge returns
        /// them.
        /// </summary>
        private void RefreshWifiSsid(string language, int frameNumber)
        {
            m_WifiSsidBody.Msg = m_MenuBridge.WifiSsid();
        }

        private void RefreshWifiMac(string language, int frameNumber)
        {
            m_WifiMacBody.Msg = m_MenuBridge.WifiMac();
        }

        private void RefreshWifiIp(string language, int frameNumber)
        {
            m_WifiIpBody.Msg = m_MenuBridge.WifiIpMenuGetter();
        }

        /// <summary>
        /// Builds five LTE detail screens. The local names are shifted against their headers: lte
        /// shows Carrier, lteCarrier shows IP, lteIp shows Imei, lteImei shows SimId and lteSimId
        /// shows Enabled.
        /// </summary>
        private void BuildLteGroup(MenuPageBuilder builder, string initialLanguage)
        {
            // LTE screen Widgets
            var lte = new DisplayScreen(false);
            var lteCarrier = new DisplayScreen(false);
            var lteIp = new DisplayScreen(false);
            var lteImei = new DisplayScreen(false);
            var lteSimId = new DisplayScreen(false);

            MenuPageBase.AppendStatictInformationMenuHeader(ref lte, "LTE Carrier");
            m_LteCarrierBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            lte.Add(1, 0, m_LteCarrierBody);
            MenuPageBase.AppendStatictInformationMenuHeader(ref lteCarrier, "LTE IP");
            m_LteIpBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            lteCarrier.Add(1, 0, m_LteIpBody);
            MenuPageBase.AppendStatictInformationMenuHeader(ref lteIp, "LTE Imei");
            m_LteImeiBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            lteIp.Add(1, 0, m_LteImeiBody);
            MenuPageBase.AppendStatictInformationMenuHeader(ref lteImei, "LTE SimId");
            m_LteSimIdBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            lteImei.Add(1, 0, m_LteSimIdBody);
            MenuPageBase.AppendStatictInformationMenuHeader(ref lteSimId, "LTE Enabled");
            m_LteEnabledBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            lteSimId.Add(1, 0, m_LteEnabledBody);

            // The first-built screen (Enabled) links its Menu press to this component to end the
            // chain.
            IMenuComponent lteEntryComponent = builder.BuildWrapAroundComponent();

            // Built in the order Enabled, SimId, Imei, Carrier, IP, each linking back to the
            // previous one, so Menu walks IP, Carrier, Imei, SimId, Enabled, then wraps.
            IMenuComponent lteCarrierItem = builder.AddDisplay(lteSimId, RefreshLteEnabled)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, lteEntryComponent)
                .Build();

            IMenuComponent lteIpItem = builder.AddDisplay(lteImei, RefreshLteSimId)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, lteCarrierItem)
                .Build();

            IMenuComponent lteImeiItem = builder.AddDisplay(lteIp, RefreshLteImei)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, lteIpItem)
                .Build();

            IMenuComponent lteEnabledItem = builder.AddDisplay(lte, RefreshLteCarrier)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, lteImeiItem)
                .Build();

            // The IP screen is the only one nothing links to, making it the chain's start.
            builder.AddDisplay(lteCarrier, RefreshLteIp)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, lteEnabledItem)
                .Build();
        }

        private void RefreshLteCarrier(string language, int frameNumber)
        {
            m_LteCarrierBody.Msg = m_MenuBridge.LteCarrierMenuGetter();
        }

        private void RefreshLteIp(string language, int frameNumber)
        {
            m_LteIpBody.Msg = m_MenuBridge.LteIpMenuGetter();
        }

        private void RefreshLteImei(string language, int frameNumber)
        {
            m_LteImeiBody.Msg = m_MenuBridge.LteImeiMenuGetter();
        }

        private void RefreshLteSimId(string language, int frameNumber)
        {
            m_LteSimIdBody.Msg = m_MenuBridge.LteSimIdMenuGetter();
        }

        /// <summary>
        /// Of this group's getters, only the enabled text is localized.
        /// </summary>
        private void RefreshLteEnabled(string language, int frameNumber)
        {
            m_LteEnabledBody.Msg = m_MenuBridge.LteEnabledMenuGetter(language);
        }

        /// <summary>
        /// Builds four Ethernet screens. Here eth shows IP, ethIp shows MAC, ethMac shows DNS and
        /// ethDns shows Gateway.
        /// </summary>
        private void BuildEthernetGroup(MenuPageBuilder builder, string initialLanguage)
        {
            // Ethernet screen Widgets
            var eth = new DisplayScreen(false);
            var ethIp = new DisplayScreen(false);
            var ethMac = new DisplayScreen(false);
            var ethDns = new DisplayScreen(false);

            
            MenuPageBase.AppendStatictInformationMenuHeader(ref eth, "ETH IP");
            m_EthernetIpBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            eth.Add(1, 0, m_EthernetIpBody);
            MenuPageBase.AppendStatictInformationMenuHeader(ref ethIp, "ETH MAC");
            m_EthernetMacBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            ethIp.Add(1, 0, m_EthernetMacBody);
            MenuPageBase.AppendStatictInformationMenuHeader(ref ethMac, "ETH DNS");
            m_EthernetDnsBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            ethMac.Add(1, 0, m_EthernetDnsBody);
            MenuPageBase.AppendStatictInformationMenuHeader(ref ethDns, "ETH Gateway");
            m_EthernetGatewayBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            ethDns.Add(1, 0, m_EthernetGatewayBody);

            // Linked from the Gateway screen, the last one reached by Menu.
            IMenuComponent ethEntryComponent = builder.BuildWrapAroundComponent();

            // Built Gateway, DNS, MAC, IP, so Menu walks IP, MAC, DNS, Gateway, then wraps.
            IMenuComponent ethIpItem = builder.AddDisplay(ethDns, RefreshEthernetGateway)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, ethEntryComponent)
                .Build();

            IMenuComponent ethDnsItem = builder.AddDisplay(ethMac, RefreshEthernetDns)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, ethIpItem)
                .Build();

            IMenuComponent ethMacItem = builder.AddDisplay(ethIp, RefreshEthernetMac)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, ethDnsItem)
                .Build();

            // The IP screen is built last and is the start of this group's Menu chain.
            builder.AddDisplay(eth, RefreshEthernetIp)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, ethMacItem)
                .Build();
        }

        private void RefreshEthernetIp(string language, int frameNumber)
        {
            m_EthernetIpBody.Msg = m_MenuBridge.EthernetIpMenuGetter();
        }

        private void RefreshEthernetMac(string language, int frameNumber)
        {
            m_EthernetMacBody.Msg = m_MenuBridge.EthernetMacMenuGetter();
        }

        private void RefreshEthernetDns(string language, int frameNumber)
        {
            m_EthernetDnsBody.Msg = m_MenuBridge.EthernetDnsMenuGetter();
        }

        private void RefreshEthernetGateway(string language, int frameNumber)
        {
            m_EthernetGatewayBody.Msg = m_MenuBridge.EthernetGatewayMenuGetter();
        }

        /// <summary>
        /// Builds four device-info screens. Menu walks Serial, Firmware, Hardware, Image, then
        /// wraps, because they are built in the reverse order.
        /// </summary>
        private void BuildAboutGroup(MenuPageBuilder builder, string initialLanguage)
        {
            // About screen Widgets
            var aboutSerial = new DisplayScreen(false);
            var aboutFirmware = new DisplayScreen(false);
            var aboutHardware = new DisplayScreen(false);
            var aboutImage = new DisplayScreen(false);

            MenuPageBase.AppendStatictInformationMenuHeader(ref aboutSerial, "Serial");
            m_AboutSerialBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            aboutSerial.Add(1, 0, m_AboutSerialBody);
            MenuPageBase.AppendStatictInformationMenuHeader(ref aboutFirmware, "Firmware");
            m_AboutFirmwareBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            aboutFirmware.Add(1, 0, m_AboutFirmwareBody);
            MenuPageBase.AppendStatictInformationMenuHeader(ref aboutHardware, "Hardware");
            m_AboutHardwareBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            aboutHardware.Add(1, 0, m_AboutHardwareBody);
            MenuPageBase.AppendStatictInformationMenuHeader(ref aboutImage, "Image");
            m_AboutImageBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            aboutImage.Add(1, 0, m_AboutImageBody);

            IMenuComponent aboutEntryComponent = builder.BuildWrapAroundComponent();

            // The variable names are offset by one from their screens: aboutSerialItem holds the
            // Image screen, which links to the wrap-around component.
            IMenuComponent aboutSerialItem = builder.AddDisplay(aboutImage, RefreshAboutImage)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, aboutEntryComponent)
                .Build();

            IMenuComponent aboutFirmwareItem = builder.AddDisplay(aboutHardware, RefreshAboutHardware)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, aboutSerialItem)
                .Build();

            IMenuComponent aboutHardwareItem = builder.AddDisplay(aboutFirmware, RefreshAboutFirmware)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, aboutFirmwareItem)
                .Build();

            // The Serial screen is built last and nothing links to it, so it starts the chain.
            builder.AddDisplay(aboutSerial, RefreshAboutSerial)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, aboutHardwareItem)
                .Build();
        }

        private void RefreshAboutSerial(string language, int frameNumber)
        {
            m_AboutSerialBody.Msg = m_MenuBridge.DevSerialMenuGetter();
        }

        private void RefreshAboutFirmware(string language, int frameNumber)
        {
            m_AboutFirmwareBody.Msg = m_MenuBridge.DevFirmwareMenuGetter();
        }

        private void RefreshAboutHardware(string language, int frameNumber)
        {
            m_AboutHardwareBody.Msg = m_MenuBridge.DevHardwareMenuGetter();
        }

        private void RefreshAboutImage(string language, int frameNumber)
        {
            m_AboutImageBody.Msg = m_MenuBridge.DevImageMenuGetter();
        }

        /// <summary>
        /// Reads the bridge's current metadata entry as a tag and description pair and shows the
        /// tag on the top row and the description below it.
        /// </summary>
        private void RefreshMetadataScreen(string language, int frameNumber)
        {
            string tag;
            string description;
            m_MenuBridge.GetCurrentMetadata(out tag, out description);
            m_MetadataFieldHeader.Msg = tag;
            m_MetadataValueBody.Msg = description;
        }

        /// <summary>
        /// A single screen with no wrap-around component. Menu does not navigate away; it advances
        /// the bridge's metadata index, so repeated presses page through the entries.
        /// </summary>
        private void BuildMetadataGroup(MenuPageBuilder builder, string initialLanguage)
        {
            var metadataScreen = new DisplayScreen(false);
            m_MetadataFieldHeader = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            metadataScreen.Add(0, 0, m_MetadataFieldHeader);
            m_MetadataValueBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            metadataScreen.Add(1, 0, m_MetadataValueBody);

            // The index is reset on entering the group, so each visit starts from the same entry
            // before Menu presses step it forward.
            builder.AddDisplay(metadataScreen, RefreshMetadataScreen)
                .ActivateOnEnterAction(m_MenuBridge.ResetMetadataIndex)
                .LinkMenuInteractionToAction(MenuInteraction.MenuButtonPressed, m_MenuBridge.NextMetadataIndex)
                .Build();
        }

        /// <summary>
        /// The text comes from FormatOledContrastLevel in the base class.
        /// </summary>
        private void RefreshOledContrastScreen(string language, int frameNumber)
        {
            m_DisplayLevelBody.Msg = FormatOledContrastLevel();
        }

        /// <summary>
        /// Shows the top LED level as current over maximum index, e.g. 2 and 4 give "2/4". The
        /// front LED screen below uses the same maximum.
        /// </summary>
        private void RefreshLedIntensityTopScreen(string language, int frameNumber)
        {
            m_LedIntensityTopBody.Msg = String.Format("{0}/{1}", m_MenuBridge.CurrentLedIntensityTop(), m_MenuBridge.LedIntensityMaxIndex());
        }

        private void RefreshLedIntensityFrontScreen(string language, int frameNumber)
        {
            m_LedIntensityFrontBody.Msg = String.Format("{0}/{1}", m_MenuBridge.CurrentLedIntensityFront(), m_MenuBridge.LedIntensityMaxIndex());
        }

        /// <summary>
        /// A level of 0 reads "Disabled" and any other level reads "Enabled". The volume screen
        /// below uses the same zero test for "Muted".
        /// </summary>
        private void RefreshHapticLevelScreen(string language, int frameNumber)
        {
            m_HapticLevelBody.Msg = (m_MenuBridge.CurrentHapticLevel() == 0) ? "Disabled" : "Enabled";
        }

        private void RefreshVolumeLevelScreen(string language, int frameNumber)
        {
            m_VolumeLevelBody.Msg = (m_MenuBridge.CurrentSpeakerVolumeLevel() == 0) ? "Muted" : "Unmuted";
        }

        /// <summary>
        /// Select action for the Haptics screen. It cycles the haptic level through the bridge and
        /// pulses haptics when they were off before the press.
        /// </summary>
        private void NextHapticLevel()
        {
            // The state must be captured before NextHapticLevelOption runs. For example, level 0
            // gives false, so after the cycle a short pulse is sent; a nonzero level sends none.
            bool oldState = m_MenuBridge.CurrentHapticLevel() != 0;
            m_MenuBridge.NextHapticLevelOption();
            // Feedback is sent here rather than in NextHapticLevelOption so that only turning
            // haptics back on from the disabled state gives a confirmation pulse
            if (!oldState)
            {
                m_MenuBridge.SendHapticsFeedback(PredifinedHapticsPattern.Short);
            }
        }

        /// <summary>
        /// Builds five settings screens, each with an interactive header. Select applies a bridge
        /// option cycle and the next refresh shows the new value.
        /// </summary>
        private void BuildSettingsGroup(MenuPageBuilder builder, string initialLanguage)
        {
            // Settings menu Widgets
            var settingsTopLed = new DisplayScreen(false); 
            var settingsFrontLed = new DisplayScreen(false);
            var settingsDisplay = new DisplayScreen(false); 
            var settingsHaptics = new DisplayScreen(false);
            var settingsVolume = new DisplayScreen(false);

            MenuPageBase.AppendStatictInteractiveMenuHeader(ref settingsTopLed, "Top LED");
            m_LedIntensityTopBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            settingsTopLed.Add(1, 0, m_LedIntensityTopBody);

            MenuPageBase.AppendStatictInteractiveMenuHeader(ref settingsFrontLed, "Front LED");
            m_LedIntensityFrontBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            settingsFrontLed.Add(1, 0, m_LedIntensityFrontBody);

            MenuPageBase.AppendStatictInteractiveMenuHeader(ref settingsDisplay, "Display");
            m_DisplayLevelBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            settingsDisplay.Add(1, 0, m_DisplayLevelBody);

            MenuPageBase.AppendStatictInteractiveMenuHeader(ref settingsHaptics, "Haptics");
            m_HapticLevelBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            settingsHaptics.Add(1, 0, m_HapticLevelBody);

            MenuPageBase.AppendStatictInteractiveMenuHeader(ref settingsVolume, "Speaker Vol.");
            m_VolumeLevelBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            settingsVolume.Add(1, 0, m_VolumeLevelBody);

            // Linked from the Haptics screen, the last one reached by Menu in this group.
            IMenuComponent settingsWrapAround = builder.BuildWrapAroundComponent();

            // Haptics uses the local NextHapticLevel wrapper instead of calling the bridge
            // directly, so it can add the confirmation pulse.
            IMenuComponent settingsHapticsMenu = builder.AddDisplay(settingsHaptics, RefreshHapticLevelScreen)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, settingsWrapAround)
                .LinkMenuInteractionToAction(MenuInteraction.SelectButtonPressed, NextHapticLevel)
                .Build();

            // Built Haptics, Top LED, Front LED, Display, Volume, so Menu walks Volume, Display,
            // Front LED, Top LED, Haptics, then wraps.
            IMenuComponent settingsTopLedMenu = builder.AddDisplay(settingsTopLed, RefreshLedIntensityTopScreen)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, settingsHapticsMenu)
                .LinkMenuInteractionToAction(MenuInteraction.SelectButtonPressed, m_MenuBridge.NextLedIntensityTopOption)
                .Build();

            IMenuComponent settingsFrontLedMenu = builder.AddDisplay(settingsFrontLed, RefreshLedIntensityFrontScreen)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, settingsTopLedMenu)
                .LinkMenuInteractionToAction(MenuInteraction.SelectButtonPressed, m_MenuBridge.NextLedIntensityFrontOption)
                .Build();

            IMenuComponent settingsContrastMenu = builder.AddDisplay(settingsDisplay, RefreshOledContrastScreen)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, settingsFrontLedMenu)
                .LinkMenuInteractionToAction(MenuInteraction.SelectButtonPressed, m_MenuBridge.NextContrastOption)
                .Build();

            // The Volume screen is built last and starts this group's Menu chain; Select steps the
            // speaker volume option.
            builder.AddDisplay(settingsVolume, RefreshVolumeLevelScreen)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, settingsContrastMenu)
                .LinkMenuInteractionToAction(MenuInteraction.SelectButtonPressed, m_MenuBridge.NextSpeakerVolumeLevelOption)
                .Build();
        }


        /// <summary>
        /// Builds the status group reached from the time screen: Connectivity, then Sd Card, then
        /// About, then wrap-around. Connectivity and About each open a nested group on Select.
        /// </summary>
        private void BuildStatusGroup(MenuPageBuilder builder, string initialLanguage)
        {
            var wifiConnectionStatus = new DisplayScreen(false);
            var aboutScreen = new DisplayScreen(false);
            var sdScreen = new DisplayScreen(false);

            MenuPageBase.AppendStatictSubMenuHeader(ref wifiConnectionStatus, "Connectivity");
            MenuPageBase.AppendStaticBlankMenuBody(ref wifiConnectionStatus);

            MenuPageBase.AppendStatictSubMenuHeader(ref aboutScreen, "About");
            MenuPageBase.AppendStaticBlankMenuBody(ref aboutScreen);

            // The SD row puts the icon at column 0 and a 14-column, left-padded time text from
            // column 2, so the two share the row.
            MenuPageBase.AppendStatictInformationMenuHeader(ref sdScreen, "Sd Card");
            m_SdCardIcon = new DisplayIconItem(DisplayIconItem.Status.SD_CARD);
            sdScreen.Add(1, 0, m_SdCardIcon);
            m_SdCardRemainingTimeText = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesLeft, 14, "");
            sdScreen.Add(1, 2, m_SdCardRemainingTimeText);

            // Linked from the About screen to close this group's Menu chain.
            IMenuComponent statusMenuReentry = builder.BuildWrapAroundComponent();

            IMenuComponent aboutGroup = builder.PackageComponentGroupWithGroupFunction(BuildAboutGroup, initialLanguage);

            // About opens the device-info group on Select. Its Menu press ends the chain at the
            // wrap-around component.
            IMenuComponent aboutStatus = builder.AddDisplay(aboutScreen)
                .LinkMenuInteractionToComponent(MenuInteraction.SelectButtonPressed, aboutGroup)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, statusMenuReentry)
                .Build();

            // The SD screen has no Select link and refreshes its remaining-time text each frame
            // through RefreshSdCardScreen.
            IMenuComponent sdCardStatus = builder.AddDisplay(sdScreen, RefreshSdCardScreen)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, aboutStatus)
                .Build();

            // Packaged before the Connectivity screen because that screen's Select link needs the
            // component to exist.
            IMenuComponent connectivityGroup = builder.PackageComponentGroupWithGroupFunction(BuildConnectivityGroup, initialLanguage);

            // The Connectivity screen is built last and nothing links to it, so it starts the
            // chain.
            builder.AddDisplay(wifiConnectionStatus)
                .LinkMenuInteractionToComponent(MenuInteraction.SelectButtonPressed, connectivityGroup)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, sdCardStatus)
                .Build();
        }

        /// <summary>
        /// Builds the connectivity summary screens. Menu walks Wifi, LTE, Ethernet, Bluetooth, then
        /// wraps; Wifi, LTE and Ethernet each open their detail group on Select.
        /// </summary>
        private void BuildConnectivityGroup(MenuPageBuilder builder, string initialLanguage)
        {
            var lteConnectionStatus = new DisplayScreen(false);
            var wifiConnectionStatus = new DisplayScreen(false);
            var ethernetConnectionStatus = new DisplayScreen(false);
            var bluetoothState = new DisplayScreen(false);

            MenuPageBase.AppendStatictSubMenuHeader(ref lteConnectionStatus, "LTE");
            m_LteSubMenuBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            lteConnectionStatus.Add(1, 0, m_LteSubMenuBody);

            MenuPageBase.AppendStatictSubMenuHeader(ref wifiConnectionStatus, "Wifi");
            m_WifiSubMenuBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            wifiConnectionStatus.Add(1, 0, m_WifiSubMenuBody);

            MenuPageBase.AppendStatictSubMenuHeader(ref ethernetConnectionStatus, "Ethernet");
            m_EthernetSubMenuBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            ethernetConnectionStatus.Add(1, 0, m_EthernetSubMenuBody);

            MenuPageBase.AppendStatictInformationMenuHeader(ref bluetoothState, "Bluetooth");
            m_BluetoothStateBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            bluetoothState.Add(1, 0, m_BluetoothStateBody);

            // Linked from the Bluetooth screen, which has no Select link and only shows the
            // enabled state.
            IMenuComponent wifiEntryComponent = builder.BuildWrapAroundComponent();

            IMenuComponent bluetoothStatus = builder.AddDisplay(bluetoothState, RefreshBluetoothState)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, wifiEntryComponent)
                .Build();

            // Each detail group is packaged just before the summary screen whose Select opens it.
            IMenuComponent ethernetGroup = builder.PackageComponentGroupWithGroupFunction(BuildEthernetGroup, initialLanguage);

            IMenuComponent ethernetStatus = builder.AddDisplay(ethernetConnectionStatus, RefreshEthernetSubMenu)
                .LinkMenuInteractionToComponent(MenuInteraction.SelectButtonPressed, ethernetGroup)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, bluetoothStatus)
                .Build();

            IMenuComponent lteGroup = builder.PackageComponentGroupWithGroupFunction(BuildLteGroup, initialLanguage);

            IMenuComponent lteStatus = builder.AddDisplay(lteConnectionStatus, RefreshLteSubMenu)
                .LinkMenuInteractionToComponent(MenuInteraction.SelectButtonPressed, lteGroup)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, ethernetStatus)
                .Build();

            IMenuComponent wifiGroup = builder.PackageComponentGroupWithGroupFunction(BuildWifiGroup, initialLanguage);

            // The Wifi summary screen is built last, reached by no Menu link, and starts this
            // group's chain.
            builder.AddDisplay(wifiConnectionStatus, RefreshWifiSubMenu)
                .LinkMenuInteractionToComponent(MenuInteraction.SelectButtonPressed, wifiGroup)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, lteStatus)
                .Build();
        }
    }
}
