/*
 * Builds a button-driven settings and status menu for a display made of fixed-width text and icon
 * items. Each screen is a DisplayScreen whose items sit at row and column positions.
 * MenuPageBuilder wraps each screen into a component and links its Menu and Select presses to
 * other components, to actions, or to nested groups. The constructor builds the top-level chain
 * and pushes it onto the inherited component stack, while the Build*Group methods build the Status
 * and Settings groups and the Connectivity, About, Wifi, LTE and Ethernet groups nested inside
 * them. Each screen's refresh callback is registered with it and copies a live value from the menu
 * bridge into a display item field. A link can only target a component that already exists, so
 * every chain is built from its last screen back to its first.
 */
using Ion.Framework;
using Ion.Services.Core.Common;
using Ion.Services.Core.Oled;
using Ion.Services.Core.PerceptServices.Bwc2025Menu.Components;
using Ion.Services.Core.PerceptServices.Bwc2025Menu.Interfaces;
using System;
using System.ComponentModel.Design.Serialization;
using Action = System.Action;

namespace Ion.Services.Core.PerceptServices.Bwc2025Menu.Pages
{
    internal class Bwc2025MainMenuPageAltetix : MenuPageBase
    {
        /// <summary>
        /// The only body item created in the constructor, which is why it can be readonly.
        /// RefreshHolsterMainScreen rewrites it with the current paired-holster count.
        /// </summary>
        private readonly DisplayTextItem m_HolsterMainBody;

        /// <summary>
        /// The date and time share row 1 of the status screen. RefreshTimeScreen is the only code
        /// that writes them after construction.
        /// </summary>
        private readonly DisplayTextItem m_TimeScreenDateText;
        private readonly DisplayTextItem m_TimeScreenTimetext;

        /// <summary>
        /// The SD card items are created in BuildStatusGroup, not in the constructor, so they stay
        /// null until that group function runs. RefreshSdCardScreen is registered in that same
        /// method and only ever changes the text item.
        /// </summary>
        private DisplayIconItem m_SdCardIcon;
        private DisplayTextItem m_SdCardRemainingTimeText;

        /// <summary>
        /// Summary lines for the four connectivity screens. Each is assigned in
        /// BuildConnectivityGroup just before the refresh callback that writes it is registered.
        /// </summary>
        private DisplayTextItem m_WifiSubMenuBody;
        private DisplayTextItem m_LteSubMenuBody;
        private DisplayTextItem m_EthernetSubMenuBody;
        private DisplayTextItem m_BluetoothStateBody;

        /// <summary>
        /// The Wifi detail items follow the same pattern as every non-readonly item below. Each is
        /// assigned in its Build*Group method before that method registers the refresh callback
        /// that writes it, so a callback is never registered for an item that does not exist yet.
        /// </summary>
        private DisplayTextItem m_WifiEnabledBody;
        private DisplayTextItem m_WifiSignalBody;
        private DisplayTextItem m_WifiMacBody;
        private DisplayTextItem m_WifiSsidBody;
        private DisplayTextItem m_WifiIpBody;

        /// <summary>
        /// LTE detail items, assigned in BuildLteGroup.
        /// </summary>
        private DisplayTextItem m_LteCarrierBody;
        private DisplayTextItem m_LteIpBody;
        private DisplayTextItem m_LteImeiBody;
        private DisplayTextItem m_LteSimIdBody;
        private DisplayTextItem m_LteEnabledBody;

        /// <summary>
        /// Ethernet detail items, assigned in BuildEthernetGroup.
        /// </summary>
        private DisplayTextItem m_EthernetIpBody;
        private DisplayTextItem m_EthernetMacBody;
        private DisplayTextItem m_EthernetDnsBody;
        private DisplayTextItem m_EthernetGatewayBody;

        /// <summary>
        /// Device information items, assigned in BuildAboutGroup.
        /// </summary>
        private DisplayTextItem m_AboutSerialBody;
        private DisplayTextItem m_AboutFirmwareBody;
        private DisplayTextItem m_AboutHardwareBody;
        private DisplayTextItem m_AboutImageBody;

        /// <summary>
        /// Settings value items, assigned in BuildSettingsGroup. The Select actions change settings
        /// through the bridge; only the refresh callbacks rewrite these texts.
        /// </summary>
        private DisplayTextItem m_VolumeLevelBody;
        private DisplayTextItem m_DisplayLevelBody;
        private DisplayTextItem m_LedIntensityTopBody;
        private DisplayTextItem m_LedIntensityFrontBody;
        private DisplayTextItem m_HapticLevelBody;

        /// <summary>
        /// Refresh callback of the status/time screen. It updates the common header with the frame
        /// number first, then copies the bridge's date and time strings. A null from either getter
        /// becomes an empty string, so the item is blanked instead of being given null. The
        /// language argument is unused here.
        /// </summary>
        private void RefreshTimeScreen(string language, int frameNumber)
        {
            RefreshCommonHeader(frameNumber);
            m_TimeScreenDateText.Msg = m_MenuBridge.CurrentDateGetter() ?? "";
            m_TimeScreenTimetext.Msg = m_MenuBridge.CurrentTimeGetter() ?? "";
        }

        /// <summary>
        /// Rebuilds the label on every refresh from the paired-holster count. For example, 2 paired
        /// holsters give AppendSubMenuSuffix("Holster(2)"). The constructor's initial text is
        /// replaced the first time this runs.
        /// </summary>
        private void RefreshHolsterMainScreen(string language, int frameNumber)
        {
            RefreshCommonHeader(frameNumber);
            m_HolsterMainBody.Msg = AppendSubMenuSuffix($"Holster({m_MenuBridge.NumberOfPairedHolsterGetter()})");
        }

        /// <summary>
        /// Builds the top-level chain with one builder instance. Each AddDisplay…Build sequence
        /// yields one component, so the order of the blocks below is also the order in which link
        /// targets come into existence. goBackFunction and the function-button interaction go to
        /// the base page, and qrScanPageVisibilityChanged is passed straight through to the QR scan
        /// page.
        /// </summary>
        public Bwc2025MainMenuPageAltetix(IMenuBridge menuBridge, string initialLanguage, Action goBackFunction, Action<bool> qrScanPageVisibilityChanged)
            :base(menuBridge, MenuInteraction.FunctionButtonPressed, goBackFunction)
        {
            // The builder receives the base page's BaseComponentTransition and TriggerGoBack. The
            // same builder is then used for every component made in this constructor.
            MenuPageBuilder pageBuilder = new MenuPageBuilder(BaseComponentTransition, TriggerGoBack);
            DisplayScreen rootMenuScreen = new DisplayScreen(true);
            DisplayScreen holsterMainScreen = new DisplayScreen(false);
            DisplayScreen pairToHolsterScreen = new DisplayScreen(true);

            DisplayScreen deviceTimeScreen = new DisplayScreen(false);

            // The root screen is a fixed "Settings" header over a blank body. It gets no refresh
            // callback because nothing on it changes.
            AppendStatictSubMenuHeader(ref rootMenuScreen, "Settings");
            AppendStaticBlankMenuBody(ref rootMenuScreen);

            // A 16-wide item, right-padded with spaces, placed at row 0, column 0. This screen has
            // no separate header call, so the holster label itself fills the top row.
            m_HolsterMainBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, AppendSubMenuSuffix("Holster (0)"));
            holsterMainScreen.Add(0, 0, m_HolsterMainBody);
            AppendStaticBlankMenuBody(ref holsterMainScreen);

            AppendStatictSubMenuHeader(ref pairToHolsterScreen, "Scan QR");
            AppendStaticBlankMenuBody(ref pairToHolsterScreen);

            //Device time screen
            AppendStatictSubMenuHeader(ref deviceTimeScreen, "Status");

            // The date takes a 16-wide right-padded slot starting at column 0 of row 1.
            m_TimeScreenDateText = new DisplayTextItem(false, AutoPadStyle.PaddingSpacesRight, 16, "");
            deviceTimeScreen.Add(1, 0, m_TimeScreenDateText);

            // The time is left-padded to width 8 from column 8, so its text ends at column 16 and
            // appears right-aligned on the row.
            m_TimeScreenTimetext = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesLeft, 8, "");
            deviceTimeScreen.Add(1, 8, m_TimeScreenTimetext);





            // Go Back Component
            var goBackComponent = pageBuilder.BuildGoBackComponent();
            // The go-back component is built and pushed first because the root display links its
            // Menu press to it.
            m_ComponentStack.Push(goBackComponent);

            // Settings
            var settingsMenuPageComponent = pageBuilder.PackageComponentGroupWithGroupFunction(BuildSettingsGroup, initialLanguage, MenuInteraction.MenuButtonPressed);

            // Root Menu Display
            var rootMenuDisplayComponent = pageBuilder
                .AddDisplay(rootMenuScreen)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, goBackComponent) // Menu goes to previous page
                .LinkMenuInteractionToComponent(MenuInteraction.SelectButtonPressed, settingsMenuPageComponent) // Settings Submenu
                .Build();
            // The Settings group is pushed before the root display whose Select press opens it.
            // The group's screens come from BuildSettingsGroup, and Menu is the interaction handed
            // to the group.
            m_ComponentStack.Push(settingsMenuPageComponent);
            m_ComponentStack.Push(rootMenuDisplayComponent);

            // Pair To Holster
            var holsterPageComponent = new MenuPageHostComponent(new Bwc2025HolsterPage(m_MenuBridge, initialLanguage, () => { bool _; TriggerGoBack(out _); }), new GoBackFunctionDelegate(TriggerGoBack), MenuInteraction.FunctionButtonPressed);
            // Holster main screen: it refreshes through RefreshHolsterMainScreen with animation
            // turned on. Menu goes back to the root display and Select opens the holster page
            // hosted in holsterPageComponent.
            var holsterMainDisplayComponent = pageBuilder
                .AddDisplay(holsterMainScreen, RefreshHolsterMainScreen)
                .ActivateAnimation()
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, rootMenuDisplayComponent)
                .LinkMenuInteractionToComponent(MenuInteraction.SelectButtonPressed, holsterPageComponent)
                .Build();
            // The holster and QR pages each receive a parameterless callback that calls
            // TriggerGoBack and discards its out flag. Their hosts also receive TriggerGoBack as a
            // GoBackFunctionDelegate, so both paths end in the same base method.
            m_ComponentStack.Push(holsterPageComponent);
            m_ComponentStack.Push(holsterMainDisplayComponent);

            // QR Scan Page
            var qrScanPageComponent = new MenuPageHostComponent(new Bwc2025QrScanPage(m_MenuBridge, initialLanguage, () => { bool _; TriggerGoBack(out _); }, qrScanPageVisibilityChanged, true), new GoBackFunctionDelegate(TriggerGoBack), MenuInteraction.FunctionButtonPressed, m_MenuBridge.StartQrScan, m_MenuBridge.ForceStopQrScanIfStillRunning);
            // Two conditional links share the Menu press and use opposite Bluetooth predicates.
            // With Bluetooth enabled, Menu moves on to the holster main screen; otherwise it
            // returns to the root display. Select opens the QR scan page, whose host component is
            // also given the bridge's StartQrScan and ForceStopQrScanIfStillRunning.
            var pairToHolsterDisplayComponent = pageBuilder
                .AddDisplay(pairToHolsterScreen)
                .LinkMenuInteractionToConditionalComponent(MenuInteraction.MenuButtonPressed, holsterMainDisplayComponent, m_MenuBridge.IsBluetoothEnabled) // Menu goes to next page
                .LinkMenuInteractionToConditionalComponent(MenuInteraction.MenuButtonPressed, rootMenuDisplayComponent, () => !m_MenuBridge.IsBluetoothEnabled()) // Menu goes to home screen if BT is not enabled
                .LinkMenuInteractionToComponent(MenuInteraction.SelectButtonPressed, qrScanPageComponent)
                .Build();
            // Each page host is pushed just before the display component that links to it, the
            // same pattern used for the holster pair above.
            m_ComponentStack.Push(qrScanPageComponent);
            m_ComponentStack.Push(pairToHolsterDisplayComponent);

            // Creating components for status screens
            var deviceTimeMenuGroupComponent = pageBuilder.PackageComponentGroupWithGroupFunction(BuildStatusGroup, initialLanguage, MenuInteraction.MenuButtonPressed);

            // The device time screen is built last at this level. Menu leads to the
            // pair-to-holster screen and Select opens the Status group packaged just above. Its
            // refresh runs with animation active, like the holster main screen.
            var deviceTimeDisplayComponent = pageBuilder
                .AddDisplay(deviceTimeScreen, RefreshTimeScreen)
                .ActivateAnimation()
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, pairToHolsterDisplayComponent)
                .LinkMenuInteractionToComponent(MenuInteraction.SelectButtonPressed, deviceTimeMenuGroupComponent)
                .Build();
            // This pair is pushed last, so the status/time display is the most recently pushed
            // top-level component.
            m_ComponentStack.Push(deviceTimeMenuGroupComponent);
            m_ComponentStack.Push(deviceTimeDisplayComponent);
        }

        /// <summary>
        /// Refresh callback of the Sd Card screen. It updates the common header, then writes either
        /// the grooming notice or a remaining-time estimate into the 14-wide text item.
        /// </summary>
        private void RefreshSdCardScreen(string language, int frameNumber)
        {
            RefreshCommonHeader(frameNumber);
            // Any grooming mode other than Manual shows "Auto Grooming" in place of a time
            // estimate.
            if (m_MenuBridge.StorageGroomingModeGetter() != RecorderGroomingMethod.Manual)
            {
                m_SdCardRemainingTimeText.Msg = "Auto Grooming";
            }
            else
            {
                // The TotalHours of the bridge value picks one of three text forms, each ending in
                // "left".
                var timeRecordable = m_MenuBridge.StorageUsedInfoGetter();
                // 10000 hours or more is capped to a fixed string, which keeps the text inside the
                // 14-character item.
                if (timeRecordable.TotalHours >= 10000)
                {
                    m_SdCardRemainingTimeText.Msg = ">10000h left";
                }
                else if (timeRecordable.TotalHours < 4)
                {
                    // Under 4 hours, the count is in minutes rounded up. For example, 2 h 30 min
                    // 15 s is 150.25 minutes and shows "151m left", and 3.99 h is 239.4 minutes
                    // and shows "240m left".
                    m_SdCardRemainingTimeText.Msg = $"{(UInt32)Math.Ceiling(timeRecordable.TotalMinutes)}m left";
                }
                else
                {
                    // From 4 up to 10000 hours, the count is whole hours rounded up. For example,
                    // 4.2 h shows "5h left" and 9999.5 h shows "10000h left".
                    m_SdCardRemainingTimeText.Msg = $"{(UInt32)Math.Ceiling(timeRecordable.TotalHours)}h left";
                }
            }
        }

        /// <summary>
        /// Builds the Status group. The Connectivity, Sd Card and About screens are chained by
        /// Menu, and About's Menu leads to a wrap-around component. Connectivity and About open
        /// their own nested groups on Select. The Sd Card screen has no Select link and only shows
        /// data.
        /// </summary>
        private void BuildStatusGroup(MenuPageBuilder builder, string initialLanguage)
        {
            DisplayScreen connectivityMenuScreen = new DisplayScreen(false);
            DisplayScreen aboutMenuScreen = new DisplayScreen(false);
            DisplayScreen stroageScreen = new DisplayScreen(false);
            AppendStatictSubMenuHeader(ref connectivityMenuScreen, "Connectivity");
            AppendStaticBlankMenuBody(ref connectivityMenuScreen);

            AppendStatictSubMenuHeader(ref aboutMenuScreen, "About");
            AppendStaticBlankMenuBody(ref aboutMenuScreen);

            // The Sd Card screen uses an information header, unlike the two sub-menu screens that
            // open further groups.
            AppendStatictInformationMenuHeader(ref stroageScreen, "Sd Card");
            m_SdCardIcon = new DisplayIconItem(DisplayIconItem.Status.SD_CARD);
            // The icon sits at column 0 of row 1. The text item starts at column 2 and, with width
            // 14, also ends at column 16.
            stroageScreen.Add(1, 0, m_SdCardIcon);
            m_SdCardRemainingTimeText = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesLeft, 14, "");
            stroageScreen.Add(1, 2, m_SdCardRemainingTimeText);

            // The wrap-around component becomes the Menu target of About, the last screen in this
            // chain.
            var wrapAround = builder.BuildWrapAroundComponent();

            var aboutMenuPageComponent = builder.PackageComponentGroupWithGroupFunction(BuildAboutGroup, initialLanguage, MenuInteraction.MenuButtonPressed);
            var aboutMenuDisplayComponent = builder
                .AddDisplay(aboutMenuScreen)
                .LinkMenuInteractionToComponent(MenuInteraction.SelectButtonPressed, aboutMenuPageComponent)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, wrapAround)
                .Build();

            // The Sd Card screen's only link is Menu, which leads on to About.
            var storageDisplayComponent = builder
                .AddDisplay(stroageScreen, RefreshSdCardScreen)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, aboutMenuDisplayComponent)
                .Build();

            var connectivityMenuPageComponent = builder.PackageComponentGroupWithGroupFunction(BuildConnectivityGroup, initialLanguage, MenuInteraction.MenuButtonPressed);

            // The Connectivity screen is the head of the chain Connectivity, Sd Card, About,
            // wrap-around. Nothing here links back to it, so its component is not kept in a
            // variable.
            builder
                .AddDisplay(connectivityMenuScreen)
                .LinkMenuInteractionToComponent(MenuInteraction.SelectButtonPressed, connectivityMenuPageComponent)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, storageDisplayComponent)
                .Build();
        }

        /// <summary>
        /// The LTE, Wifi and Ethernet summary refreshers pass the language through to the bridge,
        /// which returns the finished status text.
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
        /// The Bluetooth summary text is chosen here rather than by the bridge. true shows "Active"
        /// and false shows "Inactive", whatever the language.
        /// </summary>
        private void RefreshBluetoothState(string language, int frameNumber)
        {
            m_BluetoothStateBody.Msg = m_MenuBridge.IsBluetoothEnabled() ? "Active" : "Inactive";
        }

        /// <summary>
        /// Builds the Connectivity group. The Wifi, LTE, Ethernet and Bluetooth screens are chained
        /// by Menu, with Bluetooth's Menu leading to a wrap-around. Wifi, LTE and Ethernet each
        /// open a nested detail group on Select, while Bluetooth only shows its state.
        /// </summary>
        private void BuildConnectivityGroup(MenuPageBuilder builder, string initialLanguage)
        {
            DisplayScreen lteScreen = new DisplayScreen(false);
            DisplayScreen wifiScreen = new DisplayScreen(false);
            DisplayScreen ethernetScreen = new DisplayScreen(false);
            DisplayScreen bluetoothStateScreen = new DisplayScreen(false);
            AppendStatictSubMenuHeader(ref lteScreen, "LTE");
            m_LteSubMenuBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            lteScreen.Add(1, 0, m_LteSubMenuBody);
            AppendStatictSubMenuHeader(ref wifiScreen, "Wifi");
            m_WifiSubMenuBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            wifiScreen.Add(1, 0, m_WifiSubMenuBody);
            AppendStatictSubMenuHeader(ref ethernetScreen, "Ethernet");
            m_EthernetSubMenuBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            ethernetScreen.Add(1, 0, m_EthernetSubMenuBody);
            // Bluetooth is the only screen here with an information header, and the only one
            // without a Select link.
            AppendStatictInformationMenuHeader(ref bluetoothStateScreen, "Bluetooth");
            m_BluetoothStateBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            bluetoothStateScreen.Add(1, 0, m_BluetoothStateBody);

            // Bluetooth State
            var wrapAround = builder.BuildWrapAroundComponent();

            // End of the chain: Bluetooth's Menu leads to the wrap-around component, which is why
            // this component is built first.
            var btScreenComponent = builder
                .AddDisplay(bluetoothStateScreen, RefreshBluetoothState)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, wrapAround)
                .Build();

            // Ethernet Group
            var ethernetGroupComponent = builder.PackageComponentGroupWithGroupFunction(BuildEthernetGroup, initialLanguage, MenuInteraction.MenuButtonPressed);
            // Ethernet: Select opens the Ethernet detail group, and Menu moves on to Bluetooth.
            var ethernetScreenComponent = builder
                .AddDisplay(ethernetScreen, RefreshEthernetSubMenu)
                .LinkMenuInteractionToComponent(MenuInteraction.SelectButtonPressed, ethernetGroupComponent)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, btScreenComponent)
                .Build();

            // LTE Group
            var lteGroupComponent = builder.PackageComponentGroupWithGroupFunction(BuildLteGroup, initialLanguage, MenuInteraction.MenuButtonPressed);
            // LTE: Select opens the LTE detail group, and Menu moves on to Ethernet.
            var lteScreenComponent = builder
                .AddDisplay(lteScreen, RefreshLteSubMenu)
                .LinkMenuInteractionToComponent(MenuInteraction.SelectButtonPressed, lteGroupComponent)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, ethernetScreenComponent)
                .Build();

            // Wifi Group
            var wifiGroupComponent = builder.PackageComponentGroupWithGroupFunction(BuildWifiGroup, initialLanguage, MenuInteraction.MenuButtonPressed);
            // Wifi is the head of the chain and is built last. Its Select opens the Wifi detail
            // group, and its Menu moves on to LTE.
            builder
                .AddDisplay(wifiScreen, RefreshWifiSubMenu)
                .LinkMenuInteractionToComponent(MenuInteraction.SelectButtonPressed, wifiGroupComponent)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, lteScreenComponent)
                .Build();
        }

        /// <summary>
        /// The Wifi enabled and signal refreshers pass the language to the bridge. The SSID, MAC
        /// and IP refreshers below ignore it.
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
        /// Builds the Wifi detail group, whose Menu chain runs IP, SSID, MAC, Signal, Enabled, then
        /// wrap-around. None of these screens has a Select link.
        /// </summary>
        private void BuildWifiGroup(MenuPageBuilder builder, string initialLanguage)
        {
            DisplayScreen wifiEnabledScreen = new DisplayScreen(false);
            DisplayScreen wifiSignalScreen = new DisplayScreen(false);
            DisplayScreen wifiMacScreen = new DisplayScreen(false);
            DisplayScreen wifiSsidScreen = new DisplayScreen(false);
            DisplayScreen wifiIpScreen = new DisplayScreen(false);

            AppendStatictInformationMenuHeader(ref wifiEnabledScreen, "Wifi Enable");
            m_WifiEnabledBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            wifiEnabledScreen.Add(1, 0, m_WifiEnabledBody);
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

            var wrapAround = builder.BuildWrapAroundComponent();

            // Enabled is the last screen in the chain, so it is built first and linked to the
            // wrap-around component.
            var wifiEnabledScreenComponent = builder
                .AddDisplay(wifiEnabledScreen, RefreshWifiEnabled)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, wrapAround)
                .Build();

            var wifiSignalScreenComponent = builder
                .AddDisplay(wifiSignalScreen, RefreshWifiSignal)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, wifiEnabledScreenComponent)
                .Build();

            var wifiMacScreenComponent = builder
                .AddDisplay(wifiMacScreen, RefreshWifiMac)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, wifiSignalScreenComponent)
                .Build();

            var wifiSsidScreenComponent = builder
                .AddDisplay(wifiSsidScreen, RefreshWifiSsid)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, wifiMacScreenComponent)
                .Build();

            // The IP screen is the head of the chain, built last and linked to SSID.
            builder
                .AddDisplay(wifiIpScreen, RefreshWifiIp)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, wifiSsidScreenComponent)
                .Build();
        }

        /// <summary>
        /// The LTE refreshers copy bridge strings unchanged. Only the enabled text takes the
        /// language.
        /// </summary>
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

        private void RefreshLteEnabled(string language, int frameNumber)
        {
            m_LteEnabledBody.Msg = m_MenuBridge.LteEnabledMenuGetter(language);
        }

        /// <summary>
        /// Builds the LTE detail group. The headers are created in a different order than the Menu
        /// chain, which runs IP, Carrier, IMEI, SIM ID, Enabled, then wrap-around.
        /// </summary>
        private void BuildLteGroup(MenuPageBuilder builder, string initialLanguage)
        {
            DisplayScreen lteCarrierScreen = new DisplayScreen(false);
            DisplayScreen lteIpScreen = new DisplayScreen(false);
            DisplayScreen lteImeiScreen = new DisplayScreen(false);
            DisplayScreen lteSimIdScreen = new DisplayScreen(false);
            DisplayScreen lteEnabledScreen = new DisplayScreen(false);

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

            var wrapAround = builder.BuildWrapAroundComponent();

            // Enabled is built first because it is the chain's end and links to the wrap-around
            // component.
            var lteEnabledScreenComponent = builder
                .AddDisplay(lteEnabledScreen, RefreshLteEnabled)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, wrapAround)
                .Build();

            var lteSimIdScreenComponent = builder
                .AddDisplay(lteSimIdScreen, RefreshLteSimId)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, lteEnabledScreenComponent)
                .Build();

            var lteImeiScreenComponent = builder
                .AddDisplay(lteImeiScreen, RefreshLteImei)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, lteSimIdScreenComponent)
                .Build();

            var lteCarrierScreenComponent = builder
                .AddDisplay(lteCarrierScreen, RefreshLteCarrier)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, lteImeiScreenComponent)
                .Build();

            // The IP screen heads the chain and links to Carrier, so Carrier rather than IMEI
            // follows it.
            builder
                .AddDisplay(lteIpScreen, RefreshLteIp)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, lteCarrierScreenComponent)
                .Build();
        }

        /// <summary>
        /// The Ethernet refreshers copy bridge strings unchanged and ignore the language.
        /// </summary>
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
        /// Builds the Ethernet detail group, chained by Menu in the order IP, MAC, DNS, Gateway,
        /// then wrap-around.
        /// </summary>
        private void BuildEthernetGroup(MenuPageBuilder builder, string initialLanguage)
        {
            DisplayScreen ethernetIpScreen = new DisplayScreen(false);
            DisplayScreen ethernetMacScreen = new DisplayScreen(false);
            DisplayScreen ethernetDnsScreen = new DisplayScreen(false);
            DisplayScreen ethernetGatewayScreen = new DisplayScreen(false);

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

            var wrapAround = builder.BuildWrapAroundComponent();
            // Gateway is the end of the chain, so it is built first and linked to the wrap-around
            // component.
            var ethernetGatewayScreenComponent = builder
                .AddDisplay(ethernetGatewayScreen, RefreshEthernetGateway)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, wrapAround)
                .Build();

            var ethernetDnsScreenComponent = builder
                .AddDisplay(ethernetDnsScreen, RefreshEthernetDns)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, ethernetGatewayScreenComponent)
                .Build();

            var ethernetMacScreenComponent = builder
                .AddDisplay(ethernetMacScreen, RefreshEthernetMac)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, ethernetDnsScreenComponent)
                .Build();

            // The IP screen heads the chain and links to MAC.
            builder
                .AddDisplay(ethernetIpScreen, RefreshEthernetIp)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, ethernetMacScreenComponent)
                .Build();
        }


        /// <summary>
        /// The About refreshers copy the bridge's device strings unchanged on each refresh.
        /// </summary>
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
        /// Builds the About group, chained by Menu in the order Serial, Firmware, Hardware, Image,
        /// then wrap-around. All four are information-only screens with no Select link.
        /// </summary>
        private void BuildAboutGroup(MenuPageBuilder builder, string initialLanguage)
        {
            DisplayScreen serialScreen = new DisplayScreen(false);
            DisplayScreen firmwareScreen = new DisplayScreen(false);
            DisplayScreen hardwareScreen = new DisplayScreen(false);
            DisplayScreen imageScreen = new DisplayScreen(false);

            AppendStatictInformationMenuHeader(ref serialScreen, "Serial");
            m_AboutSerialBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            serialScreen.Add(1, 0, m_AboutSerialBody);

            AppendStatictInformationMenuHeader(ref firmwareScreen, "Firmware");
            m_AboutFirmwareBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            firmwareScreen.Add(1, 0, m_AboutFirmwareBody);

            AppendStatictInformationMenuHeader(ref hardwareScreen, "Hardware");
            m_AboutHardwareBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            hardwareScreen.Add(1, 0, m_AboutHardwareBody);

            AppendStatictInformationMenuHeader(ref imageScreen, "Image");
            m_AboutImageBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            imageScreen.Add(1, 0, m_AboutImageBody);

            var wrapAround = builder.BuildWrapAroundComponent();
            // Image is the chain's end, built first so that Hardware can link to it.
            var imageScreenComponent = builder
                .AddDisplay(imageScreen, RefreshAboutImage)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, wrapAround)
                .Build();

            var hardwareScreenComponent = builder
                .AddDisplay(hardwareScreen, RefreshAboutHardware)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, imageScreenComponent)
                .Build();

            var firmwareScreenComponent = builder
                .AddDisplay(firmwareScreen, RefreshAboutFirmware)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, hardwareScreenComponent)
                .Build();

            // Serial heads the chain and is built last.
            builder
                .AddDisplay(serialScreen, RefreshAboutSerial)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, firmwareScreenComponent)
                .Build();
        }

        /// <summary>
        /// The contrast text comes from the base page's FormatOledContrastLevel rather than from a
        /// bridge getter.
        /// </summary>
        private void RefreshOledContrastScreen(string language, int frameNumber)
        {
            m_DisplayLevelBody.Msg = FormatOledContrastLevel();
        }

        /// <summary>
        /// Shows the current index over the maximum index. For example, current 2 and maximum 4
        /// give "2/4". The top and front LED screens use the same LedIntensityMaxIndex.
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
        /// Only level 0 shows "Disabled"; any other level shows "Enabled".
        /// </summary>
        private void RefreshHapticLevelScreen(string language, int frameNumber)
        {
            m_HapticLevelBody.Msg = m_MenuBridge.CurrentHapticLevel() == 0 ? "Disabled" : "Enabled";
        }

        /// <summary>
        /// Only volume level 0 shows "Muted"; any other level shows "Unmuted".
        /// </summary>
        private void RefreshVolumeLevelScreen(string language, int frameNumber)
        {
            m_VolumeLevelBody.Msg = m_MenuBridge.CurrentSpeakerVolumeLevel() == 0 ? "Muted" : "Unmuted";
        }

        /// <summary>
        /// Select action for the Haptics screen. It advances the haptic option through the bridge
        /// and adds tactile feedback in one case.
        /// </summary>
        private void NextHapticLevel()
        {
            // The enabled state is read before advancing; checking after the call would test the
            // new level instead of the old one.
            bool isEnabled = m_MenuBridge.CurrentHapticLevel() != 0;
            m_MenuBridge.NextHapticLevelOption();
            // Only a step taken from level 0 sends feedback. A step taken from any nonzero level
            // sends nothing, so turning haptics off never vibrates.
            if (!isEnabled)
            {
                // Trigger haptic vibration so that user gets tactile feedback
                m_MenuBridge.SendHapticsFeedback(PredifinedHapticsPattern.Short);
            }
        }

        /// <summary>
        /// Builds the Settings group. Speaker Vol., Display, Front LED, Top LED and Haptics are
        /// chained by Menu, and Haptics' Menu leads to a wrap-around. On each screen, Select
        /// advances that setting to its next option through the bridge, and the refresh callback
        /// shows the result.
        /// </summary>
        private void BuildSettingsGroup(MenuPageBuilder builder, string initialLanguage)
        {
            DisplayScreen displayLevelScreen = new DisplayScreen(false);
            DisplayScreen topLedLevelScreen = new DisplayScreen(false);
            DisplayScreen frontLedLevelScreen = new DisplayScreen(false);
            DisplayScreen hapticLevelScreen = new DisplayScreen(false);
            DisplayScreen speakerVolumeLevelScreen = new DisplayScreen(false);

            // These screens use interactive headers because Select changes a value here instead of
            // opening a group.
            AppendStatictInteractiveMenuHeader(ref topLedLevelScreen, "Top LED");
            m_LedIntensityTopBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            topLedLevelScreen.Add(1, 0, m_LedIntensityTopBody);

            AppendStatictInteractiveMenuHeader(ref frontLedLevelScreen, "Front LED");
            m_LedIntensityFrontBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            frontLedLevelScreen.Add(1, 0, m_LedIntensityFrontBody);

            AppendStatictInteractiveMenuHeader(ref displayLevelScreen, "Display");
            m_DisplayLevelBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            displayLevelScreen.Add(1, 0, m_DisplayLevelBody);

            AppendStatictInteractiveMenuHeader(ref hapticLevelScreen, "Haptics");
            m_HapticLevelBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            hapticLevelScreen.Add(1, 0, m_HapticLevelBody);

            AppendStatictInteractiveMenuHeader(ref speakerVolumeLevelScreen, "Speaker Vol.");
            m_VolumeLevelBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            speakerVolumeLevelScreen.Add(1, 0, m_VolumeLevelBody);

            var wrapAround = builder.BuildWrapAroundComponent();

            // Haptics is the chain's end, linked to the wrap-around component. Its Select runs the
            // local NextHapticLevel wrapper, while the other screens bind the bridge's Next*Option
            // methods directly.
            var hapticLevelScreenComponent = builder
                .AddDisplay(hapticLevelScreen, RefreshHapticLevelScreen)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, wrapAround)
                .LinkMenuInteractionToAction(MenuInteraction.SelectButtonPressed, NextHapticLevel)
                .Build();

            // Top LED leads by Menu to Haptics.
            var topLedLevelScreenComponent = builder
                .AddDisplay(topLedLevelScreen, RefreshLedIntensityTopScreen)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, hapticLevelScreenComponent)
                .LinkMenuInteractionToAction(MenuInteraction.SelectButtonPressed, m_MenuBridge.NextLedIntensityTopOption)
                .Build();

            // Front LED leads by Menu to Top LED.
            var frontLedLevelScreenComponent = builder
                .AddDisplay(frontLedLevelScreen, RefreshLedIntensityFrontScreen)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, topLedLevelScreenComponent)
                .LinkMenuInteractionToAction(MenuInteraction.SelectButtonPressed, m_MenuBridge.NextLedIntensityFrontOption)
                .Build();

            // Display contrast leads by Menu to Front LED and advances the contrast option on
            // Select.
            var displayLevelScreenComponent = builder
                .AddDisplay(displayLevelScreen, RefreshOledContrastScreen)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, frontLedLevelScreenComponent)
                .LinkMenuInteractionToAction(MenuInteraction.SelectButtonPressed, m_MenuBridge.NextContrastOption)
                .Build();

            // Speaker Vol. heads the chain and is built last. Its Menu leads to Display and its
            // Select steps the speaker volume option.
            builder
                .AddDisplay(speakerVolumeLevelScreen, RefreshVolumeLevelScreen)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, displayLevelScreenComponent)
                .LinkMenuInteractionToAction(MenuInteraction.SelectButtonPressed, m_MenuBridge.NextSpeakerVolumeLevelOption)
                .Build();
        }
    }
}
