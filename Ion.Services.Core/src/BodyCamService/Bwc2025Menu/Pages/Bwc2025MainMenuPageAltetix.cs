/*
 * Builds a body-camera OLED menu page from screens linked by button presses, and fills each
 * screen's text from the menu bridge. The constructor builds three top-level screens: Status, Scan
 * QR and Settings. It pushes their components, along with a go-back component, onto the base
 * class's component stack. Select on a top-level screen opens a group built by one of the
 * Build...Group methods, and some groups hold further groups. Inside a group, Menu steps from
 * screen to screen, and the last screen links to a wrap-around or go-back component. Text items
 * are kept in fields so the Refresh... callbacks given to AddDisplay can overwrite their Msg, and
 * each chain is built from its end backwards because a link needs its target component to exist
 * already.
 */
using Ion.Services.Core.BodyCamService.Bwc2025Menu.Interfaces;
using Ion.Services.Core.Oled;

namespace Ion.Services.Core.BodyCamService.Bwc2025Menu.Pages
{
    /// <summary>
    /// Menu page built on MenuPageBase. Its only state is the display items below. The
    /// Status-screen date and time items are created in the constructor. Every other item is
    /// created when its Build...Group method runs, and the refresh callbacks dereference them.
    /// </summary>
    internal class Bwc2025MainMenuPageAltetix : MenuPageBase
    {
        #region Screen Items

        #region Time Screen
        /// <summary>
        /// Date and time items of the top-level Status screen. They can be readonly because, unlike
        /// the other items, they are created directly in the constructor, and C# allows readonly
        /// fields to be assigned only there or in initializers.
        /// </summary>
        private readonly DisplayTextItem m_TimeScreenDateText;
        private readonly DisplayTextItem m_TimeScreenTimetext;

        /// <summary>
        /// Refresh callback for the top-level Status screen: redraws the shared header for this
        /// frame number, then copies the bridge's current date and time strings into the two items.
        /// The language argument is not used.
        /// </summary>
        private void RefreshTimeScreen(string language, int frameNumber)
        {
            RefreshCommonHeader(frameNumber);
            // A null from either getter becomes an empty string, so the item is blanked instead of
            // being handed null.
            m_TimeScreenDateText.Msg = m_MenuBridge.CurrentDateGetter() ?? "";
            m_TimeScreenTimetext.Msg = m_MenuBridge.CurrentTimeGetter() ?? "";
        }
        #endregion

        #region Status Screen
        /// <summary>
        /// Items of the Sd Card screen, assigned in BuildStatusGroup and rewritten by
        /// RefreshSdCardScreen, which dereferences them and so depends on that group having been
        /// built.
        /// </summary>
        private DisplayIconItem m_SdCardIcon;
        private DisplayTextItem m_SdCardRemainingTimeText;
        private DisplayTextItem m_SdCardRemainingSpacePercentageText;

        /// <summary>
        /// Body lines of the Wifi, LTE, Ethernet and Bluetooth entries in the Connectivity group,
        /// assigned in BuildConnectivityGroup and rewritten by the matching Refresh... callbacks.
        /// </summary>
        private DisplayTextItem m_WifiSubMenuBody;
        private DisplayTextItem m_LteSubMenuBody;
        private DisplayTextItem m_EthernetSubMenuBody;
        private DisplayTextItem m_BluetoothStateBody;

        /// <summary>
        /// One body item per Wifi detail screen, each written by its own Refresh... method; the
        /// LTE, Ethernet and About sets below follow the same pattern in their own group builders.
        /// </summary>
        private DisplayTextItem m_WifiEnabledBody;
        private DisplayTextItem m_WifiSignalBody;
        private DisplayTextItem m_WifiMacBody;
        private DisplayTextItem m_WifiSsidBody;
        private DisplayTextItem m_WifiIpBody;

        private DisplayTextItem m_LteCarrierBody;
        private DisplayTextItem m_LteIpBody;
        private DisplayTextItem m_LteImeiBody;
        private DisplayTextItem m_LteSimIdBody;
        private DisplayTextItem m_LteEnabledBody;

        private DisplayTextItem m_EthernetIpBody;
        private DisplayTextItem m_EthernetMacBody;
        private DisplayTextItem m_EthernetDnsBody;
        private DisplayTextItem m_EthernetGatewayBody;

        private DisplayTextItem m_AboutSerialBody;
        private DisplayTextItem m_AboutFirmwareBody;
        private DisplayTextItem m_AboutHardwareBody;
        private DisplayTextItem m_AboutImageBody;
        #endregion

        #region QR Screen
        /// <summary>
        /// How long, in milliseconds, the Scan OK or Scan Failed screen stays up before its timed
        /// transition fires the go-back link: 3000 ms is three seconds.
        /// </summary>
        private const int SCAN_RESULT_WAIT_MS = 3000;
        /// <summary>
        /// Header and body items of the three QR screens. Only the in-progress header changes after
        /// creation, through RefreshScanningAnimation; the bodies start empty and nothing in this
        /// class writes them afterwards.
        /// </summary>
        private DisplayTextItem m_QrScanInProgressHeader;
        private DisplayTextItem m_QrScanInProgressBody;
        private DisplayTextItem m_QrScanOkHeader;
        private DisplayTextItem m_QrScanOkBody;
        private DisplayTextItem m_QrScanFailedHeader;
        private DisplayTextItem m_QrScanFailedBody;
        #endregion

        #region Settings Screen
        /// <summary>
        /// Body items of the five Settings screens. Each shows the bridge's current value in words
        /// or as level/maximum, so a Select press that advances the option on the bridge shows up
        /// at that screen's next refresh.
        /// </summary>
        private DisplayTextItem m_VolumeLevelBody;
        private DisplayTextItem m_DisplayLevelBody;
        private DisplayTextItem m_LedIntensityTopBody;
        private DisplayTextItem m_LedIntensityFrontBody;
        private DisplayTextItem m_HapticLevelBody;
        #endregion

        #endregion

        /// <summary>
        /// Builds the whole page. The builder receives the base class's transition and go-back
        /// handlers, and each Build or PackageComponentGroupWithGroupFunction call yields a
        /// component that later links can target. Top-level Menu presses run Status, then Scan QR,
        /// then Settings, then go back; Select on each opens its group. initialLanguage is handed
        /// on to every group function.
        /// </summary>
        public Bwc2025MainMenuPageAltetix(IMenuBridge menuBridge, string initialLanguage, System.Action goBackFunction)
            : base(menuBridge, MenuInteraction.FunctionButtonPressed, goBackFunction)
        {
            // MenuPageBuilder
            var builder = new MenuPageBuilder(
                BaseComponentTransition,
                TriggerGoBack
            );
            #region build Menu screen

            #region first screen
            // The three top-level screens. The timeScreen variable becomes the Settings entry, as
            // its header below shows, while the date and time are placed on statusScreen.
            var timeScreen = new DisplayScreen(true);
            var qrDeviceScanScreen = new DisplayScreen(true);
            var statusScreen = new DisplayScreen(false);

            // SETTINGS SCREEN
            AppendStatictSubMenuHeader(ref timeScreen, "Settings");
            // Entry screens carry only a title and an empty body; their content lives in the group
            // that Select opens.
            AppendStaticBlankMenuBody(ref timeScreen);

            // QR DEVICE SCAN SCREEN
            AppendStatictSubMenuHeader(ref qrDeviceScanScreen, "Scan QR");
            AppendStaticBlankMenuBody(ref qrDeviceScanScreen);


            // STATUS SCREEN
            AppendStatictSubMenuHeader(ref statusScreen, "Status");
            // Date goes on row 1 from column 0, 16 characters wide, padded with spaces on the
            // right so it reads left-aligned.
            m_TimeScreenDateText = new DisplayTextItem(false, AutoPadStyle.PaddingSpacesRight, 16, "");
            statusScreen.Add(1, 0, m_TimeScreenDateText);
            // Time is 8 characters wide starting at column 8 and padded on the left, so a
            // five-character time gets three leading spaces and ends at column 15.
            m_TimeScreenTimetext = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesLeft, 8, "");
            statusScreen.Add(1, 8, m_TimeScreenTimetext);
            #endregion

            #region build components
            // go back component
            var goBackComponent = builder.BuildGoBackComponent();
            // The go-back component is pushed first, beneath every screen component pushed after
            // it. The Settings group is packaged next so the Settings entry can link to it.
            m_ComponentStack.Push(goBackComponent);


            // settings screen - components
            var settingsScreenComponent = builder
                .PackageComponentGroupWithGroupFunction(BuildSettingsGroup, initialLanguage);   // build group

            #region first screen components
            // Settings entry is the end of the top-level Menu chain, so Menu here goes to
            // goBackComponent; Select opens the Settings group packaged just above.
            var timeScreenComponent = builder
                .AddDisplay(timeScreen)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, goBackComponent)
                .LinkMenuInteractionToComponent(MenuInteraction.SelectButtonPressed, settingsScreenComponent)
                .Build();
            // Each group is pushed just before the entry that opens it, giving the stack order:
            // go-back, Settings group, Settings entry, QR group, QR entry, Status group, Status
            // entry.
            m_ComponentStack.Push(settingsScreenComponent);
            m_ComponentStack.Push(timeScreenComponent);

            // qr scan screen - components
            var qrScreenComponent = builder
                .PackageComponentGroupWithGroupFunction(BuildQrGroup, initialLanguage);   // build group

            // Scan QR entry: Menu moves on to the Settings entry, which is why that component was
            // built first; Select opens the QR group.
            var qrScreenScreenComponent = builder
                .AddDisplay(qrDeviceScanScreen)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, timeScreenComponent)
                .LinkMenuInteractionToComponent(MenuInteraction.SelectButtonPressed, qrScreenComponent)
                .Build();
            m_ComponentStack.Push(qrScreenComponent);
            m_ComponentStack.Push(qrScreenScreenComponent);

            // Status group (Connectivity, Sd Card, About), packaged before the entry that links to
            // it.
            var statusScreenComponent = builder
                .PackageComponentGroupWithGroupFunction(BuildStatusGroup, initialLanguage);

            // Status entry heads the top-level chain, so no Menu link points to it. It is the only
            // top-level screen given a refresh callback (RefreshTimeScreen) and ActivateAnimation.
            var statusScreenScreenComponent = builder
                .AddDisplay(statusScreen, RefreshTimeScreen)
                .ActivateAnimation()
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, qrScreenScreenComponent)
                .LinkMenuInteractionToComponent(MenuInteraction.SelectButtonPressed, statusScreenComponent)
                .Build();
            // Status group and entry are pushed last, so the Status entry ends up on top of the
            // stack.
            m_ComponentStack.Push(statusScreenComponent);
            m_ComponentStack.Push(statusScreenScreenComponent);
            #endregion

            #endregion
            #endregion
        }

        #region BuildMenu functions

        /// <summary>
        /// Refresh for the Sd Card screen: redraws the shared header for the frame, then formats
        /// the recording hours left and the free-space percentage from the bridge.
        /// </summary>
        private void RefreshSdCardScreen(string language, int frameNumber)
        {
            RefreshCommonHeader(frameNumber);
            // For an integer, D3 zero-pads to at least three digits, and a leading space is added.
            // For example, 7 becomes " 007h", exactly the five characters of its item, while 1234
            // would give six.
            m_SdCardRemainingTimeText.Msg = $" {m_MenuBridge.RemainingRecordingHoursGetter():D3}h";
            // The percentage is written as returned, followed by %. For example, 42 gives "42%",
            // which the item pads on the left to its nine characters.
            m_SdCardRemainingSpacePercentageText.Msg = $"{m_MenuBridge.RemainingSdCardPercent()}%";
        }

        /// <summary>
        /// Builds the Status group. Menu cycles Connectivity, Sd Card, About, and About's Menu goes
        /// to the group's wrap-around component. Connectivity and About open nested groups on
        /// Select, while Sd Card only shows information. Components are built from the wrap-around
        /// end backwards.
        /// </summary>
        private void BuildStatusGroup(MenuPageBuilder builder, string initialLanguage)
        {
            // create 
            var connectivityScreen = new DisplayScreen(false);
            var aboutScreen = new DisplayScreen(false);
            var sdStatusScreen = new DisplayScreen(false);

            // CONNECTIVITY SCREEN
            AppendStatictSubMenuHeader(ref connectivityScreen, "Connectivity");
            AppendStaticBlankMenuBody(ref connectivityScreen);

            // ABOUT SCREEN
            AppendStatictSubMenuHeader(ref aboutScreen, "About");
            AppendStaticBlankMenuBody(ref aboutScreen);


            // SD CARD SCREEN
            AppendStatictInformationMenuHeader(ref sdStatusScreen, "Sd Card");
            // Sd Card row 1 layout: icon at column 0, remaining hours in columns 2 to 6 (width 5),
            // percentage right-aligned in columns 7 to 15 (width 9).
            m_SdCardIcon = new DisplayIconItem(DisplayIconItem.Status.SD_CARD);
            sdStatusScreen.Add(1, 0, m_SdCardIcon);
            m_SdCardRemainingTimeText = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 5, "");
            sdStatusScreen.Add(1, 2, m_SdCardRemainingTimeText);
            m_SdCardRemainingSpacePercentageText = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesLeft, 9, "");
            sdStatusScreen.Add(1, 7, m_SdCardRemainingSpacePercentageText);


            #region create components
            // go back component
            var wrapAroundComponent = builder.BuildWrapAroundComponent();


            // aboutScreenComponent is the nested About group itself; aboutScreenComponent_ below
            // is the About entry screen that opens it with Select.
            var aboutScreenComponent = builder
                .PackageComponentGroupWithGroupFunction(BuildAboutGroup, initialLanguage);   // build group

            #region about screen components
            var aboutScreenComponent_ = builder
                .AddDisplay(aboutScreen)
                .LinkMenuInteractionToComponent(MenuInteraction.SelectButtonPressed, aboutScreenComponent)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, wrapAroundComponent)
                .Build();
            #endregion

            #region sd card screen components
            // Sd Card has no Select link; Menu moves on to the About entry, and
            // RefreshSdCardScreen supplies its text.
            var sdStatusScreenComponent = builder
                .AddDisplay(sdStatusScreen, RefreshSdCardScreen)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, aboutScreenComponent_)
                .Build();
            #endregion

            var connectivityScreenComponent = builder
                .PackageComponentGroupWithGroupFunction(BuildConnectivityGroup, initialLanguage);   // build sub menu for group

            #region connectivity screen components
            // Connectivity entry heads the group's Menu chain. Its Build result is not stored
            // because no component in this method links to it, and it gets null as refresh
            // callback since its body is blank.
            builder
                .AddDisplay(connectivityScreen, null)
                .LinkMenuInteractionToComponent(MenuInteraction.SelectButtonPressed, connectivityScreenComponent)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, sdStatusScreenComponent)
                .Build();
            #endregion
            #endregion
        }

        /// <summary>
        /// This and the next two callbacks copy the bridge's connection summary, fetched with the
        /// current language, into the matching entry body of the Connectivity group.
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
        /// Maps the bridge's Bluetooth flag to fixed English words. The language argument is not
        /// passed on here, so this text stays the same whatever the language.
        /// </summary>
        private void RefreshBluetoothState(string language, int frameNumber)
        {
            m_BluetoothStateBody.Msg = m_MenuBridge.IsBluetoothEnabled()
                ? "Active"
                : "Inactive";
        }

        /// <summary>
        /// Builds the Connectivity group. Menu cycles Wifi, LTE, Ethernet, Bluetooth, then the
        /// wrap-around component. Wifi, LTE and Ethernet each open a detail group on Select, while
        /// Bluetooth is a status screen with the information header style and no Select link.
        /// </summary>
        private void BuildConnectivityGroup(MenuPageBuilder builder, string initialLanguage)
        {
            // create 
            var lteScreen = new DisplayScreen(false);
            var wifiScreen = new DisplayScreen(false);
            var ethScreen = new DisplayScreen(false);
            var bluetoothStatus = new DisplayScreen(false);

            // LTE SCREEN
            AppendStatictSubMenuHeader(ref lteScreen, "LTE");
            m_LteSubMenuBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            lteScreen.Add(1, 0, m_LteSubMenuBody);

            // WIFI SCREEN
            AppendStatictSubMenuHeader(ref wifiScreen, "Wifi");
            m_WifiSubMenuBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            wifiScreen.Add(1, 0, m_WifiSubMenuBody);

            // ETH SCREEN
            AppendStatictSubMenuHeader(ref ethScreen, "Ethernet");
            m_EthernetSubMenuBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            ethScreen.Add(1, 0, m_EthernetSubMenuBody);

            // Bluetooth Screen
            AppendStatictInformationMenuHeader(ref bluetoothStatus, "Bluetooth");
            m_BluetoothStateBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            bluetoothStatus.Add(1, 0, m_BluetoothStateBody);

            #region create components
            // go back component
            var wrapAroundComponent = builder.BuildWrapAroundComponent();



            // Bluetooth is the end of this chain, so it is built first and is the one that links
            // Menu to the wrap-around component.
            var bluetoothStatusComponent = builder
                .AddDisplay(bluetoothStatus, RefreshBluetoothState)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, wrapAroundComponent)
                .Build();

            // Each detail group is packaged just before the entry screen whose Select link needs
            // it.
            var ethernetScreenComponent = builder
                .PackageComponentGroupWithGroupFunction(BuildEthernetGroup, initialLanguage);   // build group

            var ethernetScreenScreenComponent = builder
                .AddDisplay(ethScreen, RefreshEthernetSubMenu)
                .LinkMenuInteractionToComponent(MenuInteraction.SelectButtonPressed, ethernetScreenComponent)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, bluetoothStatusComponent)
                .Build();

            var lteScreenComponent = builder
                .PackageComponentGroupWithGroupFunction(BuildLteGroup, initialLanguage);   // build group

            var lteScreenScreenComponent = builder
                .AddDisplay(lteScreen, RefreshLteSubMenu)
                .LinkMenuInteractionToComponent(MenuInteraction.SelectButtonPressed, lteScreenComponent)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, ethernetScreenScreenComponent)
                .Build();



            var wifiScreenComponent = builder
                .PackageComponentGroupWithGroupFunction(BuildWifiGroup, initialLanguage);   // build group

            // Wifi entry heads the chain; nothing links to it, so its built component is not kept.
            builder
                .AddDisplay(wifiScreen, RefreshWifiSubMenu)
                .LinkMenuInteractionToComponent(MenuInteraction.SelectButtonPressed, wifiScreenComponent)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, lteScreenScreenComponent)
                .Build();


            #endregion
        }

        /// <summary>
        /// Wifi detail refreshes: the enabled state and signal are fetched with the current
        /// language, while SSID, MAC and IP are fetched without it.
        /// </summary>
        private void RefreshWifiEnabled(string language, int frameNumber)
        {
            m_WifiEnabledBody.Msg = m_MenuBridge.WifiEnabled(language);
        }


        private void RefreshWifiSignal(string language, int frameNumber)
        {
            m_WifiSignalBody.Msg = m_MenuBridge.WifiSignal(language);
        }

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
        /// Builds the Wifi detail group of five screens. Menu order runs IP, SSID, MAC, Signal,
        /// Enable, then wrap-around. This order comes from the links, not from the order in which
        /// the screens are declared.
        /// </summary>
        private void BuildWifiGroup(MenuPageBuilder builder, string initialLanguage)
        {
            // create 
            var wifiEnableScreen = new DisplayScreen(false);
            var wifiSignalScreen = new DisplayScreen(false);
            var wifiMacScreen = new DisplayScreen(false);
            var wifiSsidScreen = new DisplayScreen(false);
            var wifiIpScreen = new DisplayScreen(false);

            AppendStatictInformationMenuHeader(ref wifiEnableScreen, "Wifi Enable");
            m_WifiEnabledBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            wifiEnableScreen.Add(1, 0, m_WifiEnabledBody);

            AppendStatictInformationMenuHeader(ref wifiSignalScreen, "Wifi Signal");
            m_WifiSignalBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            wifiSignalScreen.Add(1, 0, m_WifiSignalBody);

            AppendStatictInformationMenuHeader(ref wifiMacScreen, "Wifi Mac");
            m_WifiMacBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            wifiMacScreen.Add(1, 0, m_WifiMacBody);

            AppendStatictInformationMenuHeader(ref wifiSsidScreen, "Wifi Ssid");
            m_WifiSsidBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            wifiSsidScreen.Add(1, 0, m_WifiSsidBody);

            AppendStatictInformationMenuHeader(ref wifiIpScreen, "Wifi Ip");
            m_WifiIpBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            wifiIpScreen.Add(1, 0, m_WifiIpBody);

            #region create components
            // go back component
            var wrapAroundComponent = builder.BuildWrapAroundComponent();

            // Enable is built first because it ends the chain and every other screen links toward
            // it.
            var wifiEnableScreenComponent = builder
                .AddDisplay(wifiEnableScreen, RefreshWifiEnabled)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, wrapAroundComponent)
                .Build();


            var wifiSignalScreenComponent = builder
                .AddDisplay(wifiSignalScreen, RefreshWifiSignal)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, wifiEnableScreenComponent)
                .Build();

            var wifiMacScreenComponent = builder
                .AddDisplay(wifiMacScreen, RefreshWifiMac)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, wifiSignalScreenComponent)
                .Build();


            var wifiSsidScreenComponent = builder
                .AddDisplay(wifiSsidScreen, RefreshWifiSsid)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, wifiMacScreenComponent)
                .Build();

            // IP is the head of the chain; wifiIpScreenComponent is not linked from anywhere in
            // this method.
            var wifiIpScreenComponent = builder
                .AddDisplay(wifiIpScreen, RefreshWifiIp)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, wifiSsidScreenComponent)
                .Build();
            #endregion
        }

        /// <summary>
        /// LTE detail refreshes; of these, only the enabled state is fetched with the language.
        /// </summary>
        private void RefreshLteCarrier(string language, int frameNumber)
        {
            m_LteCarrierBody.Msg=m_MenuBridge.LteCarrierMenuGetter();
        }

        private void RefreshLteIp(string language, int frameNumber)
        {
            m_LteIpBody.Msg=m_MenuBridge.LteIpMenuGetter();
        }

        private void RefreshLteImei(string language, int frameNumber)
        {
            m_LteImeiBody.Msg=m_MenuBridge.LteImeiMenuGetter();
        }

        private void RefreshLteSimId(string language, int frameNumber)
        {
            m_LteSimIdBody.Msg=m_MenuBridge.LteSimIdMenuGetter();
        }

        private void RefreshLteEnabled(string language, int frameNumber)
        {
            m_LteEnabledBody.Msg=m_MenuBridge.LteEnabledMenuGetter(language);
        }

        /// <summary>
        /// Builds the LTE detail group. Menu order, set by the links: IP, Carrier, Imei, SimId,
        /// Enabled, then wrap-around.
        /// </summary>
        private void BuildLteGroup(MenuPageBuilder builder, string initialLanguage)
        {
            // create 
            var lteCarrierScreen = new DisplayScreen(false);
            var lteIpScreen = new DisplayScreen(false);
            var lteImeiScreen = new DisplayScreen(false);
            var lteSimIdScreen = new DisplayScreen(false);
            var lteEnabledScreen = new DisplayScreen(false);

            AppendStatictInformationMenuHeader(ref lteCarrierScreen, "LTE Carrier");
            m_LteCarrierBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            lteCarrierScreen.Add(1, 0, m_LteCarrierBody);

            AppendStatictInformationMenuHeader(ref lteIpScreen, "LTE IP");
            m_LteIpBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            lteIpScreen.Add(1, 0, m_LteIpBody);

            AppendStatictInformationMenuHeader(ref lteImeiScreen, "LTE Imei");
            m_LteImeiBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            lteImeiScreen.Add(1, 0, m_LteImeiBody);

            AppendStatictInformationMenuHeader(ref lteSimIdScreen, "LTE SimId");
            m_LteSimIdBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            lteSimIdScreen.Add(1, 0, m_LteSimIdBody);

            AppendStatictInformationMenuHeader(ref lteEnabledScreen, "LTE Enabled");
            m_LteEnabledBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            lteEnabledScreen.Add(1, 0, m_LteEnabledBody);

            #region create components
            // go back component
            var wrapAroundComponent = builder.BuildWrapAroundComponent();

            var lteEnableScreenComponent = builder
                .AddDisplay(lteEnabledScreen, RefreshLteEnabled)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, wrapAroundComponent)
                .Build();


            var lteSimIdScreenComponent = builder
                .AddDisplay(lteSimIdScreen, RefreshLteSimId)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, lteEnableScreenComponent)
                .Build();

            // lteMacScreenComponent holds the Imei screen; Menu from it goes to SimId.
            var lteMacScreenComponent = builder
                .AddDisplay(lteImeiScreen, RefreshLteImei)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, lteSimIdScreenComponent)
                .Build();


            var lteCarrierScreenComponent = builder
                .AddDisplay(lteCarrierScreen, RefreshLteCarrier)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, lteMacScreenComponent)
                .Build();

            // IP heads this chain, and nothing in this method links to it.
            var lteIpScreenComponent = builder
                .AddDisplay(lteIpScreen, RefreshLteIp)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, lteCarrierScreenComponent)
                .Build();
            #endregion
        }

        /// <summary>
        /// Ethernet detail refreshes; none of these getters take the language.
        /// </summary>
        private void RefreshEthernetIp(string language, int frameNumber)
        {
            m_EthernetIpBody.Msg=m_MenuBridge.EthernetIpMenuGetter();
        }

        private void RefreshEthernetMac(string language, int frameNumber)
        {
            m_EthernetMacBody.Msg=m_MenuBridge.EthernetMacMenuGetter();
        }

        private void RefreshEthernetDns(string language, int frameNumber)
        {
            m_EthernetDnsBody.Msg=m_MenuBridge.EthernetDnsMenuGetter();
        }

        private void RefreshEthernetGateway(string language, int frameNumber)
        {
            m_EthernetGatewayBody.Msg=m_MenuBridge.EthernetGatewayMenuGetter();
        }

        /// <summary>
        /// Builds the Ethernet detail group. Menu order: IP, MAC, DNS, Gateway, then wrap-around.
        /// </summary>
        private void BuildEthernetGroup(MenuPageBuilder builder, string initialLanguage)
        {
            // create 
            var ethernetIpScreen = new DisplayScreen(false);
            var ethernetMacScreen = new DisplayScreen(false);
            var ethernetDnsScreen = new DisplayScreen(false);
            var ethernetGatewayScreen = new DisplayScreen(false);

            AppendStatictInformationMenuHeader(ref ethernetIpScreen, "ETH IP");
            m_EthernetIpBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            ethernetIpScreen.Add(1, 0, m_EthernetIpBody);


            AppendStatictInformationMenuHeader(ref ethernetMacScreen, "ETH MAC");
            m_EthernetMacBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            ethernetMacScreen.Add(1, 0, m_EthernetMacBody);

            AppendStatictInformationMenuHeader(ref ethernetDnsScreen, "ETH DNS");
            m_EthernetDnsBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            ethernetDnsScreen.Add(1, 0, m_EthernetDnsBody);

            AppendStatictInformationMenuHeader(ref ethernetGatewayScreen, "ETH Gateway");
            m_EthernetGatewayBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            ethernetGatewayScreen.Add(1, 0, m_EthernetGatewayBody);

            #region create components
            // go back component
            var wrapAroundComponent = builder.BuildWrapAroundComponent();

            // ethernetDnsScreenComponent holds the Gateway screen, the end of the chain;
            // ethernetDnsScreenScreenComponent below holds the DNS screen.
            var ethernetDnsScreenComponent = builder
                .AddDisplay(ethernetGatewayScreen, RefreshEthernetGateway)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, wrapAroundComponent)
                .Build();

            var ethernetDnsScreenScreenComponent = builder
                .AddDisplay(ethernetDnsScreen, RefreshEthernetDns)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, ethernetDnsScreenComponent)
                .Build();

            var ethernetMacScreenScreenComponent = builder
                .AddDisplay(ethernetMacScreen, RefreshEthernetMac)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, ethernetDnsScreenScreenComponent)
                .Build();

            // IP heads the chain; its component is not stored.
            builder
                .AddDisplay(ethernetIpScreen, RefreshEthernetIp)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, ethernetMacScreenScreenComponent)
                .Build();
            #endregion
        }

        /// <summary>
        /// About detail refreshes copy the bridge's serial, firmware, hardware and image strings;
        /// none of them use the language.
        /// </summary>
        private void RefreshAboutSerial(string language, int frameNumber)
        {
            m_AboutSerialBody.Msg=m_MenuBridge.DevSerialMenuGetter();
        }

        private void RefreshAboutFirmware(string language, int frameNumber)
        {
            m_AboutFirmwareBody.Msg=m_MenuBridge.DevFirmwareMenuGetter();
        }

        private void RefreshAboutHardware(string language, int frameNumber)
        {
            m_AboutHardwareBody.Msg=m_MenuBridge.DevHardwareMenuGetter();
        }

        private void RefreshAboutImage(string language, int frameNumber)
        {
            m_AboutImageBody.Msg=m_MenuBridge.DevImageMenuGetter();
        }
        /// <summary>
        /// Builds the About detail group. Menu order: Serial, Firmware, Hardware, Image, then
        /// wrap-around.
        /// </summary>
        private void BuildAboutGroup(MenuPageBuilder builder, string initialLanguage)
        {
            // create 
            var aboutSerialScreen = new DisplayScreen(false);
            var aboutFirmwareScreen = new DisplayScreen(false);
            var aboutHardwareScreen = new DisplayScreen(false);
            var aboutImageScreen = new DisplayScreen(false);
            
            AppendStatictInformationMenuHeader(ref aboutSerialScreen, "Serial");
            m_AboutSerialBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            aboutSerialScreen.Add(1, 0, m_AboutSerialBody);

            AppendStatictInformationMenuHeader(ref aboutFirmwareScreen, "Firmware");
            m_AboutFirmwareBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            aboutFirmwareScreen.Add(1, 0, m_AboutFirmwareBody);

            AppendStatictInformationMenuHeader(ref aboutHardwareScreen, "Hardware");
            m_AboutHardwareBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            aboutHardwareScreen.Add(1, 0, m_AboutHardwareBody);

            AppendStatictInformationMenuHeader(ref aboutImageScreen, "Image");
            m_AboutImageBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            aboutImageScreen.Add(1, 0, m_AboutImageBody);

            #region create components
            // go back component
            var wrapAroundComponent = builder.BuildWrapAroundComponent();

            // aboutSerialScreenComponent holds the Image screen, which ends the chain, and
            // aboutImageScreenComponent below holds the Hardware screen; the links, not the
            // variable names, set the order.
            var aboutSerialScreenComponent = builder
                .AddDisplay(aboutImageScreen, RefreshAboutImage)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, wrapAroundComponent)
                .Build();

            var aboutImageScreenComponent = builder
                .AddDisplay(aboutHardwareScreen, RefreshAboutHardware)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, aboutSerialScreenComponent)
                .Build();

            var aboutFirmwareScreenComponent = builder
                 .AddDisplay(aboutFirmwareScreen, RefreshAboutFirmware)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, aboutImageScreenComponent)
                .Build();

            // Serial heads the chain, and nothing in this method links to it.
            builder
                .AddDisplay(aboutSerialScreen, RefreshAboutSerial)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, aboutFirmwareScreenComponent)
                .Build();
            #endregion
        }
        

        /// <summary>
        /// Spinner for the in-progress QR header. Frames 0, 1, 2 and 3 give /, -, \ and |, then the
        /// pattern repeats; for example, frame 6 gives \.
        /// </summary>
        private void RefreshScanningAnimation(string language, int frameNumber)
        {
            // The C# remainder keeps the sign of the dividend, so a negative frame such as -1
            // gives -1, falls to default and leaves the header unchanged.
            switch (frameNumber % 4)
            {
                case 0:
                    m_QrScanInProgressHeader.Msg = "Scanning... /";
                    break;
                case 1:
                    m_QrScanInProgressHeader.Msg = "Scanning... -";
                    break;
                case 2:
                    m_QrScanInProgressHeader.Msg = "Scanning... \\";
                    break;
                case 3:
                    m_QrScanInProgressHeader.Msg = "Scanning... |";
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Builds the QR group. The in-progress screen heads it, with StartQrScan as its enter
        /// action and ForceStopQrScanIfStillRunning as its exit action. The scan-succeeded or
        /// scan-failed interaction switches to the Scan OK or Scan Failed screen, which returns
        /// through the go-back component after SCAN_RESULT_WAIT_MS. Unlike the other groups, this
        /// one uses a go-back component rather than a wrap-around one.
        /// </summary>
        private void BuildQrGroup(MenuPageBuilder builder, string initialLanguage)
        {
            // create 
            var qrDeviceScanInProgressScreen = new DisplayScreen(false);
            var qrDeviceScanOkScreen = new DisplayScreen(false);
            var qrDeviceScanFailedScreen = new DisplayScreen(false);

            // The starting header text matches spinner frame 3, so it looks the same before the
            // first refresh. These QR screens place their own title item at row 0 instead of
            // calling an Append...Header helper.
            m_QrScanInProgressHeader = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "Scanning... |");
            qrDeviceScanInProgressScreen.Add(0, 0, m_QrScanInProgressHeader);
            m_QrScanInProgressBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            qrDeviceScanInProgressScreen.Add(1, 0, m_QrScanInProgressBody);

            m_QrScanOkHeader = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "Scan OK");
            qrDeviceScanOkScreen.Add(0, 0, m_QrScanOkHeader);
            m_QrScanOkBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            qrDeviceScanOkScreen.Add(1, 0, m_QrScanOkBody);

            m_QrScanFailedHeader = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "Scan Failed");
            qrDeviceScanFailedScreen.Add(0, 0, m_QrScanFailedHeader);
            m_QrScanFailedBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            qrDeviceScanFailedScreen.Add(1, 0, m_QrScanFailedBody);

            #region create components
            // go back component
            var goBackComponent = builder.BuildGoBackComponent();

            // Result screens are built before the in-progress screen that links to them. Each
            // result screen has only a timed DelayedMenuTransition link and no button link.
            var qrDeviceScanFailedScreenComponent = builder
                .AddDisplay(qrDeviceScanFailedScreen)
                .ActivateTimedTransition(SCAN_RESULT_WAIT_MS)
                .LinkMenuInteractionToComponent(MenuInteraction.DelayedMenuTransition, goBackComponent)
                .Build();

            var qrDeviceScanOkScreenComponent = builder
                .AddDisplay(qrDeviceScanOkScreen)
                .ActivateTimedTransition(SCAN_RESULT_WAIT_MS)
                .LinkMenuInteractionToComponent(MenuInteraction.DelayedMenuTransition, goBackComponent)
                .Build();

            // The in-progress screen has no Menu or Select link; it leaves through the two
            // scan-result interactions.
            builder
                .AddDisplay(qrDeviceScanInProgressScreen, RefreshScanningAnimation)
                .LinkMenuInteractionToComponent(MenuInteraction.QrCodeScanSucceed, qrDeviceScanOkScreenComponent)
                .LinkMenuInteractionToComponent(MenuInteraction.QrCodeScanFailed, qrDeviceScanFailedScreenComponent)
                .ActivateOnExitAction(m_MenuBridge.ForceStopQrScanIfStillRunning)
                .ActivateOnEnterAction(m_MenuBridge.StartQrScan)
                .ActivateAnimation()
                .ActivateStayAliveComponent()
                .Build();
            #endregion
        }
        #region Settings
        /// <summary>
        /// Display screen: contrast level 0 reads as High, and any other value reads as Low.
        /// </summary>
        private void RefreshOledContrastScreen(string language, int frameNumber)
        {
            m_DisplayLevelBody.Msg = m_MenuBridge.CurrentOledContrastLevel() == 0
                ? "High"
                : "Low";
        }

        /// <summary>
        /// Shows the LED level against the bridge's maximum index; for example, 2 and 4 give "2/4".
        /// The Front LED refresh below works the same way.
        /// </summary>
        private void RefreshLedIntensityTopScreen(string language, int frameNumber)
        {
            m_LedIntensityTopBody.Msg = $"{m_MenuBridge.CurrentLedIntensityTop()}/{m_MenuBridge.LedIntensityMaxIndex()}";
        }
        private void RefreshLedIntensityFrontScreen(string language, int frameNumber)
        {
            m_LedIntensityFrontBody.Msg = $"{m_MenuBridge.CurrentLedIntensityFront()}/{m_MenuBridge.LedIntensityMaxIndex()}";
        }

        /// <summary>
        /// Haptic level 0 reads as Disabled and any other value as Enabled; the volume refresh
        /// below uses the same two-way split, with 0 meaning Muted.
        /// </summary>
        private void RefreshHapticLevelScreen(string language, int frameNumber)
        {
            m_HapticLevelBody.Msg = m_MenuBridge.CurrentHapticLevel() == 0
                ? "Disabled"
                : "Enabled";
        }
        
        private void RefreshVolumeLevelScreen(string language, int frameNumber)
        {
            m_VolumeLevelBody.Msg = m_MenuBridge.CurrentSpeakerVolumeLevel() == 0
                ? "Muted"
                : "Unmuted";
        }
        
        
        /// <summary>
        /// Builds the Settings group. Menu order: Speaker Vol., Display, Front LED, Top LED,
        /// Haptics, then wrap-around. Select on each screen calls the bridge's Next... option
        /// action instead of opening a component, and the screen's refresh then reads the new value
        /// back from the bridge.
        /// </summary>
        private void BuildSettingsGroup(MenuPageBuilder builder, string initialLanguage)
        {
            // create 
            var volumeLevelScreen = new DisplayScreen(false);
            var ledTopScreen= new DisplayScreen(false);
            var ledFrontScreen= new DisplayScreen(false);
            var oledContrastScreen = new DisplayScreen(false);
            var hapticsScreen = new DisplayScreen(false);

            // Settings screens use the interactive header style, unlike the information-only
            // screens in the Status groups.
            AppendStatictInteractiveMenuHeader(ref ledTopScreen, "Top LED");
            m_LedIntensityTopBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            ledTopScreen.Add(1, 0, m_LedIntensityTopBody);
            
            AppendStatictInteractiveMenuHeader(ref ledFrontScreen, "Front LED");
            m_LedIntensityFrontBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            ledFrontScreen.Add(1, 0, m_LedIntensityFrontBody);
            
            AppendStatictInteractiveMenuHeader(ref oledContrastScreen, "Display");
            m_DisplayLevelBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            oledContrastScreen.Add(1, 0, m_DisplayLevelBody);
            
            AppendStatictInteractiveMenuHeader(ref hapticsScreen, "Haptics");
            m_HapticLevelBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            hapticsScreen.Add(1, 0, m_HapticLevelBody);
            

            AppendStatictInteractiveMenuHeader(ref volumeLevelScreen, "Speaker Vol.");
            m_VolumeLevelBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            volumeLevelScreen.Add(1, 0, m_VolumeLevelBody);

            #region create components
            // go back component
            var wrapAroundComponent = builder.BuildWrapAroundComponent();

            // Haptics ends the chain; it is built first so the other settings screens can link to
            // it.
            var hapticsScreenComponent = builder
                .AddDisplay(hapticsScreen, RefreshHapticLevelScreen)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, wrapAroundComponent)
                .LinkMenuInteractionToAction(MenuInteraction.SelectButtonPressed, m_MenuBridge.NextHapticLevelOption)
                .Build();

            var ledTopScreenComponent = builder
                .AddDisplay(ledTopScreen, RefreshLedIntensityTopScreen)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, hapticsScreenComponent)
                .LinkMenuInteractionToAction(MenuInteraction.SelectButtonPressed, m_MenuBridge.NextLedIntensityTopOption)
                .Build();
            
            var ledFrontScreenComponent = builder
                .AddDisplay(ledFrontScreen, RefreshLedIntensityFrontScreen)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, ledTopScreenComponent)
                .LinkMenuInteractionToAction(MenuInteraction.SelectButtonPressed, m_MenuBridge.NextLedIntensityFrontOption)
                .Build();

            var oledContrastScreenComponent = builder
                .AddDisplay(oledContrastScreen, RefreshOledContrastScreen)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, ledFrontScreenComponent)
                .LinkMenuInteractionToAction(MenuInteraction.SelectButtonPressed, m_MenuBridge.NextContrastOption)
                .Build();

            // Speaker Vol. heads the chain, and its component is not stored.
            builder
                .AddDisplay(volumeLevelScreen, RefreshVolumeLevelScreen)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, oledContrastScreenComponent)
                .LinkMenuInteractionToAction(MenuInteraction.SelectButtonPressed, m_MenuBridge.NextSpeakerVolumeLevelOption)
                .Build();
            #endregion
        }
        #endregion
        #endregion
    }
}
