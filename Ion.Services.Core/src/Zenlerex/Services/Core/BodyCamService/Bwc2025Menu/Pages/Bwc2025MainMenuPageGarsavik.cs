/*
 * Builds a two-line menu tree for the body camera's OLED and keeps its text and icons current from
 * an IMenuBridge. The constructor creates the top-level entries, links them with a MenuPageBuilder
 * and pushes the resulting components onto m_ComponentStack. Each Build*Group method is handed to
 * the builder as a group function and creates one sub-menu's screens and links. Refresh* methods
 * copy bridge values into display-item fields that only the group builders create, so a refresher
 * must not run before the builder that assigns its fields. Select either opens a deeper group or
 * runs a bridge action, and in most groups Menu walks a chain of displays ending in a back or
 * wrap-around component; bridge events and timed transitions move the QR-scan and holster-pairing
 * screens.
 */
using System;

using Zenlerex.Services.Core.BodyCamService.Bwc2025Menu.Interfaces;
using Zenlerex.Services.Core.Oled;

namespace Zenlerex.Services.Core.BodyCamService.Bwc2025Menu.Pages
{
    /// <summary>
    /// Every displayed value is read from m_MenuBridge during a refresh, and every setting change
    /// or scan is started through a bridge action. The class itself keeps only display items and
    /// one timing constant, so a screen shows whatever the bridge returned on its latest refresh.
    /// Screens that lead to a deeper group use a sub-menu header, read-only screens use an
    /// information header, and screens whose Select runs a bridge action use an interactive header.
    /// </summary>
    class Bwc2025MainMenuPageGarsavik : MenuPageBase
    {
        /// <summary>
        /// Sits at row 0 in place of a static header so the paired-holster count can change; it is
        /// assigned in the constructor, unlike most items, which their group builders assign.
        /// </summary>
        DisplayTextItem m_HolsterMainBody;

        /// <summary>
        /// The date starts at column 0 of row 1 of the status screen.
        /// </summary>
        DisplayTextItem m_TimeScreenDateText;
        /// <summary>
        /// The time starts at column 8 of the same row and is padded on the left, so a short time
        /// string ends at the right edge of its eight columns.
        /// </summary>
        DisplayTextItem m_TimeScreenTimetext;

        /// <summary>
        /// Row 1 of the SD card screen holds this static icon at column 0, the remaining-hours text
        /// at column 2 and the percentage from column 7; RefreshSdCardScreen formats both texts to
        /// fit those widths.
        /// </summary>
        DisplayIconItem m_SdCardIcon;
        DisplayTextItem m_SdCardRemainingTimeText;
        DisplayTextItem m_SdCardRemainingSpacePercentageText;

        /// <summary>
        /// One-line status bodies for the Wifi, LTE and Ethernet entries of the connectivity group,
        /// refilled from language-aware bridge getters on each refresh.
        /// </summary>
        DisplayTextItem m_WifiSubMenuBody;

        DisplayTextItem m_LteSubMenuBody;

        DisplayTextItem m_EthernetSubMenuBody;
        /// <summary>
        /// Shows Active or Inactive, worked out here from IsBluetoothEnabled rather than taken from
        /// a bridge string.
        /// </summary>
        DisplayTextItem m_BluetoothStateBody;

        /// <summary>
        /// Detail bodies for the Wifi, LTE, Ethernet and About groups. Each is assigned only inside
        /// its group builder and written by a matching one-line refresher, so it stays null until
        /// that builder has run.
        /// </summary>
        DisplayTextItem m_WifiEnabledBody;
        DisplayTextItem m_WifiSignalBody;
        DisplayTextItem m_WifiMacBody;
        DisplayTextItem m_WifiSsidBody;
        DisplayTextItem m_WifiIpBody;

        DisplayTextItem m_LteCarrierBody;
        DisplayTextItem m_LteIpBody;
        DisplayTextItem m_LteImeiBody;
        DisplayTextItem m_LteSimIdBody;
        DisplayTextItem m_LteEnabledBody;

        DisplayTextItem m_EthernetIpBody;
        DisplayTextItem m_EthernetMacBody;
        DisplayTextItem m_EthernetDnsBody;
        DisplayTextItem m_EthernetGatewayBody;

        DisplayTextItem m_AboutSerialBody;
        DisplayTextItem m_AboutFirmwareBody;
        DisplayTextItem m_AboutHardwareBody;
        DisplayTextItem m_AboutImageBody;

        /// <summary>
        /// Both lines of the metadata screen are filled from a single GetCurrentMetadata call, so
        /// the field name and its value come from the same bridge query.
        /// </summary>
        DisplayTextItem m_MetadataFieldHeader;
        DisplayTextItem m_MetadataValueBody;

        /// <summary>
        /// Dwell time, 3000 ms, shared by every result screen that leaves on a timed transition: QR
        /// scan OK, QR scan failed, unpaired, pairing complete and pairing failed. Changing it
        /// changes all five.
        /// </summary>
        const int SCAN_RESULT_WAIT_MS = 3000;

        /// <summary>
        /// Of the three QR headers, only this one is rewritten after construction, by
        /// RefreshScanningAnimation; the OK and failed headers keep their initial text.
        /// </summary>
        DisplayTextItem m_QrScanInProgressHeader;
        DisplayTextItem m_QrScanInProgressBody;

        DisplayTextItem m_QrScanOkHeader;
        DisplayTextItem m_QrScanOkBody;

        DisplayTextItem m_QrScanFailedHeader;
        DisplayTextItem m_QrScanFailedBody;

        /// <summary>
        /// Header text is rebuilt on every refresh as the current paired index over the total, each
        /// two digits wide.
        /// </summary>
        DisplayTextItem m_HolsterPairedDeviceHeader;
        DisplayTextItem m_HolsterPairedDeviceBody;

        /// <summary>
        /// Percentage text at row 1 column 9 and battery icon at column 7;
        /// RefreshPairedDeviceScreen sets both only while a holster is present.
        /// </summary>
        DisplayTextItem m_HolsterPairedDeviceBatteryLevel;
        DisplayIconItem m_HolsterPairedDeviceBatteryIcon;

        /// <summary>
        /// Row 1 column 14; shows an error, low-battery, empty-holster or full-holster icon, or
        /// None when no holster is present.
        /// </summary>
        DisplayIconItem m_HolsterPairedDeviceStatusIcon;

        /// <summary>
        /// Headers of the unpair confirmation and unpaired screens never change after construction;
        /// only their bodies are refreshed, with the current paired holster id.
        /// </summary>
        DisplayTextItem m_HolsterUnpairingInProgressHeader;
        DisplayTextItem m_HolsterUnpairingInProgressBody;

        DisplayTextItem m_HolsterUnpairingCompleteHeader;
        DisplayTextItem m_HolsterUnpairingCompleteBody;

        /// <summary>
        /// Header text is rebuilt each frame with a spinner and the scan position; the body shows
        /// the id of the scanned holster currently selected.
        /// </summary>
        DisplayTextItem m_HolsterScanningHeader;
        DisplayTextItem m_HolsterScanningBody;

        DisplayTextItem m_HolsterPairingInProgressHeader;
        DisplayTextItem m_HolsterPairingInProgressBody;

        DisplayTextItem m_HolsterPairingCompleteHeader;
        DisplayTextItem m_HolsterPairingCompleteBody;

        DisplayTextItem m_HolsterPairingFailedHeader;
        DisplayTextItem m_HolsterPairingFailedBody;

        DisplayTextItem m_HolsterBluetoothOffHeader;
        DisplayTextItem m_HolsterBluetoothOffBody;

        /// <summary>
        /// Settings bodies are refreshed from the bridge; the Select actions change the underlying
        /// values and never write these items directly.
        /// </summary>
        DisplayTextItem m_VolumeLevelBody;

        DisplayTextItem m_DisplayLevelBody;

        DisplayTextItem m_LedIntensityTopBody;

        DisplayTextItem m_LedIntensityFrontBody;

        DisplayTextItem m_HapticLevelBody;

        /// <summary>
        /// Refreshes the status entry's header through the base class's common-header routine, then
        /// the date and time. The null-coalescing keeps Msg non-null when the bridge has no value
        /// to give.
        /// </summary>
        void RefreshTimeScreen(string language, int frameNumber)
        {
            RefreshCommonHeader(frameNumber);

            m_TimeScreenDateText.Msg = m_MenuBridge.CurrentDateGetter() ?? "";
            m_TimeScreenTimetext.Msg = m_MenuBridge.CurrentTimeGetter() ?? "";
        }

        /// <summary>
        /// Rebuilds the top-level holster label from the paired count; for 2 paired holsters the
        /// text is "Holster(2)" passed through AppendSubMenuSuffix.
        /// </summary>
        void RefreshHolsterMainScreen(string language, int frameNumber)
        {
            RefreshCommonHeader(frameNumber);

            m_HolsterMainBody.Msg = AppendSubMenuSuffix($"Holster({m_MenuBridge.NumberOfPairedHolsterGetter()})");
        }

        /// <summary>
        /// Builds the five top-level entries: Settings, Holster, Scan QR, Metadata and Status. Each
        /// link must name a component that already exists, so the entries are built in the reverse
        /// of their Menu order. Each entry's group component is pushed onto m_ComponentStack just
        /// before its display component, after the go-back component was pushed first.
        /// </summary>
        public Bwc2025MainMenuPageGarsavik(IMenuBridge menuBridge, string initialLanguage, Action goBackFunction)
            : base(menuBridge, MenuInteraction.FunctionButtonPressed, goBackFunction)
        {
            // BASE /> MENU /> SETTINGS
            //      /> HOLSTER
            //      /> SCAN QR
            //      /> METADATA
            //      /> CURRENT RECORDING STATUS
            //          /> CONNECTIVITY
            //              /> WIFI
            //              /> LTE
            //              /> ETHERNET
            //              /> BLUETOOTH
            //          /> SD CARD
            //          /> ABOUT
            MenuPageBuilder builder = new MenuPageBuilder(BaseComponentTransition, TriggerGoBack);

            DisplayScreen settingsScreen = new DisplayScreen(true);
            DisplayScreen holsterMainScreen = new DisplayScreen(false);

            DisplayScreen scanQrScreen = new DisplayScreen(true);

            DisplayScreen metadataEntryScreen = new DisplayScreen(false);

            DisplayScreen currentlyRecordingStatusScreen = new DisplayScreen(false);

            // SETTINGS DISPLAY
            AppendStatictSubMenuHeader(ref settingsScreen, "Settings");
            AppendStaticBlankMenuBody(ref settingsScreen);

            // HOLSTER MAIN DISPLAY
            m_HolsterMainBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, AppendSubMenuSuffix("Holster (0)"));
            // Placed where the other entries put a static header, at row 0 column 0, because the
            // count inside its text changes.
            holsterMainScreen.Add(0, 0, m_HolsterMainBody);
            AppendStaticBlankMenuBody(ref holsterMainScreen);

            // SCAN QR DISPLAY
            AppendStatictSubMenuHeader(ref scanQrScreen, "Scan QR");
            AppendStaticBlankMenuBody(ref scanQrScreen);

            // CURRENT METADATA DISPLAY
            AppendStatictSubMenuHeader(ref metadataEntryScreen, "Metadata");
            AppendStaticBlankMenuBody(ref metadataEntryScreen);

            // CURRENT RECORDING STATUS DISPLAY
            AppendStatictSubMenuHeader(ref currentlyRecordingStatusScreen, "Status");
            m_TimeScreenDateText = new DisplayTextItem(false, AutoPadStyle.PaddingSpacesRight, 16, "");
            currentlyRecordingStatusScreen.Add(1, 0, m_TimeScreenDateText);
            // Added after the date item on the same row, with eight columns starting at column 8.
            m_TimeScreenTimetext = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesLeft, 8, "");
            currentlyRecordingStatusScreen.Add(1, 8, m_TimeScreenTimetext);

            // BASE /> MENU
            IMenuComponent goBackToBaseMenuComponent = builder.BuildGoBackComponent();
            // Pushed before every other component and linked from the Settings display's Menu
            // button, so it closes the Menu chain of the top level.
            m_ComponentStack.Push(goBackToBaseMenuComponent);

            // BASE /> MENU /> SETTINGS
            IMenuComponent settingsMenuComponent = builder.PackageComponentGroupWithGroupFunction(BuildSettingsGroup, initialLanguage, MenuInteraction.MenuButtonPressed);

            // Settings display: Menu goes to the go-back component and Select opens the settings
            // group.
            IMenuComponent settingMenuDisplayComponent = builder.AddDisplay(settingsScreen)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, goBackToBaseMenuComponent)
                .LinkMenuInteractionToComponent(MenuInteraction.SelectButtonPressed, settingsMenuComponent)
                .Build();

            // Group first, then its display; the remaining entries below keep this same pairing.
            m_ComponentStack.Push(settingsMenuComponent);
            m_ComponentStack.Push(settingMenuDisplayComponent);

            // HOLSTER MENU
            IMenuComponent holsterMenuComponent = builder.PackageComponentGroupWithGroupFunction(BuildHolsterGroup, initialLanguage, MenuInteraction.MenuButtonPressed);
            // Built for the Bluetooth-off case and reached only through the conditional link
            // below; unlike the other group components it is not pushed onto m_ComponentStack.
            IMenuComponent holsterOffMenuComponent = builder.PackageComponentGroupWithGroupFunction(BuildHolsterOffGroup, initialLanguage, MenuInteraction.MenuButtonPressed);
            // Select is linked twice: first to the Bluetooth-off group, guarded by a lambda that
            // reads IsBluetoothEnabled each time it is called rather than once at build time, and
            // then unconditionally to the holster group.
            IMenuComponent holsterMainDisplayComponent = builder.AddDisplay(holsterMainScreen, RefreshHolsterMainScreen)
                .ActivateAnimation()
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, settingMenuDisplayComponent)
                .LinkMenuInteractionToConditionalComponent(MenuInteraction.SelectButtonPressed, holsterOffMenuComponent, () => { return !m_MenuBridge.IsBluetoothEnabled(); })
                .LinkMenuInteractionToComponent(MenuInteraction.SelectButtonPressed, holsterMenuComponent)
                .Build();

            m_ComponentStack.Push(holsterMenuComponent);
            m_ComponentStack.Push(holsterMainDisplayComponent);

            // BASE /> MENU /> SCAN QR
            IMenuComponent qrmenuComponent = builder.PackageComponentGroupWithGroupFunction(BuildQrGroup, initialLanguage, MenuInteraction.MenuButtonPressed);
            // Scan QR display: Menu returns to the holster entry and Select opens the QR group.
            IMenuComponent qrMenuDisplayComponent = builder.AddDisplay(scanQrScreen)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, holsterMainDisplayComponent)
                .LinkMenuInteractionToComponent(MenuInteraction.SelectButtonPressed, qrmenuComponent)
                .Build();

            m_ComponentStack.Push(qrmenuComponent);
            m_ComponentStack.Push(qrMenuDisplayComponent);

            // BASE /> MENU /> SCAN METADATA
            IMenuComponent metadataMenuComponent = builder.PackageComponentGroupWithGroupFunction(BuildMetadataGroup, initialLanguage, MenuInteraction.MenuButtonPressed);
            // Metadata display: Menu returns to Scan QR and Select opens the metadata group.
            IMenuComponent metadataMenuDisplayComponent = builder.AddDisplay(metadataEntryScreen)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, qrMenuDisplayComponent)
                .LinkMenuInteractionToComponent(MenuInteraction.SelectButtonPressed, metadataMenuComponent)
                .Build();

            m_ComponentStack.Push(metadataMenuComponent);
            m_ComponentStack.Push(metadataMenuDisplayComponent);

            // BASE /> MENU /> STATUS
            IMenuComponent currentlyRecordingStatusMenuComponent = builder.PackageComponentGroupWithGroupFunction(BuildStatusGroup, initialLanguage, MenuInteraction.MenuButtonPressed);
            // Built and pushed last. Its Menu link goes to Metadata, and from there Menu walks
            // Scan QR, Holster and Settings, then reaches the go-back component. Menu therefore
            // visits the entries in the reverse of their push order.
            IMenuComponent currentlyRecordingStatusMenuDisplayComponent = builder.AddDisplay(currentlyRecordingStatusScreen, RefreshTimeScreen)
                .ActivateAnimation()
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, metadataMenuDisplayComponent)
                .LinkMenuInteractionToComponent(MenuInteraction.SelectButtonPressed, currentlyRecordingStatusMenuComponent)
                .Build();

            m_ComponentStack.Push(currentlyRecordingStatusMenuComponent);
            m_ComponentStack.Push(currentlyRecordingStatusMenuDisplayComponent);
        }

        /// <summary>
        /// Refreshes the shared header, then both SD card figures. The two texts are laid out side
        /// by side on row 1, so their lengths matter.
        /// </summary>
        void RefreshSdCardScreen(string language, int frameNumber)
        {
            RefreshCommonHeader(frameNumber);

            // D3 pads the hour count to three digits after a leading space, so 7 gives " 007h",
            // five characters for the five-wide field at column 2. A value of 1000 or more gives
            // six characters.
            m_SdCardRemainingTimeText.Msg = $" {m_MenuBridge.RemainingRecordingHoursGetter():D3}h";
            // No padding is applied in the format: 42 gives "42%", and the item's left padding
            // places it to the right within its nine columns.
            m_SdCardRemainingSpacePercentageText.Msg = $"{m_MenuBridge.RemainingSdCardPercent()}%";
        }

        /// <summary>
        /// Menu order inside Status is Connectivity, SD card, About, then the wrap-around
        /// component. The displays are built from the end of that chain so that each link names a
        /// component that already exists. Only Connectivity and About have Select links; the SD
        /// card screen is read-only and uses an information header.
        /// </summary>
        void BuildStatusGroup(MenuPageBuilder builder, string initialLanguage)
        {
            DisplayScreen connectivityMennuScreen = new DisplayScreen(false);
            DisplayScreen aboutScreen = new DisplayScreen(false);

            DisplayScreen sdCardInfoScreen = new DisplayScreen(false);

            // CONNECTIVITY DISPLAY
            AppendStatictSubMenuHeader(ref connectivityMennuScreen, "Connectivity");
            AppendStaticBlankMenuBody(ref connectivityMennuScreen);

            // ABOUT DISPLAY
            AppendStatictSubMenuHeader(ref aboutScreen, "About");
            AppendStaticBlankMenuBody(ref aboutScreen);

            // SD CARD STATUS DISPLAY      
            AppendStatictInformationMenuHeader(ref sdCardInfoScreen, "Sd Card");

            // The icon is fixed; only the two texts beside it are refreshed.
            m_SdCardIcon = new DisplayIconItem(DisplayIconItem.Status.SD_CARD);
            sdCardInfoScreen.Add(1, 0, m_SdCardIcon);

            m_SdCardRemainingTimeText = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 5, "");
            sdCardInfoScreen.Add(1, 2, m_SdCardRemainingTimeText);

            m_SdCardRemainingSpacePercentageText = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesLeft, 9, "");
            sdCardInfoScreen.Add(1, 7, m_SdCardRemainingSpacePercentageText);

            // BACK TO MAIN MENU COMPONENT
            IMenuComponent backToMainMenuMenuComponent = builder.BuildWrapAroundComponent();

            // ABOUT MENU
            IMenuComponent aboutMenuComponent = builder.PackageComponentGroupWithGroupFunction(BuildAboutGroup, initialLanguage, MenuInteraction.MenuButtonPressed);
            // About display: Select opens the About group and Menu ends the chain through the
            // wrap-around component.
            IMenuComponent aboutMenuDisplayComponent = builder.AddDisplay(aboutScreen)
                .LinkMenuInteractionToComponent(MenuInteraction.SelectButtonPressed, aboutMenuComponent)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, backToMainMenuMenuComponent)
                .Build();

            // SD CARD MENU
            IMenuComponent sdCardInfoMenuDisplayComponent = builder.AddDisplay(sdCardInfoScreen, RefreshSdCardScreen)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, aboutMenuDisplayComponent)
                .Build();

            // CONNECTIVITY MENU
            IMenuComponent connectivityMenuComponent = builder.PackageComponentGroupWithGroupFunction(BuildConnectivityGroup, initialLanguage, MenuInteraction.MenuButtonPressed);
            // Built last and not kept in a variable; no other display in this group links to it,
            // and its Menu chain reaches every other display here.
            builder.AddDisplay(connectivityMennuScreen)
                .LinkMenuInteractionToComponent(MenuInteraction.SelectButtonPressed, connectivityMenuComponent)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, sdCardInfoMenuDisplayComponent)
                .Build();
        }

        /// <summary>
        /// The three connectivity refreshers pass the current language to the bridge. Unlike the
        /// top-level refreshers they do not call RefreshCommonHeader, leaving the static sub-menu
        /// header as built.
        /// </summary>
        void RefreshLteSubMenu(string language, int frameNumber)
        {
            m_LteSubMenuBody.Msg = m_MenuBridge.LteConnectionMenuGetter(language);
        }

        void RefreshWifiSubMenu(string language, int frameNumber)
        {
            m_WifiSubMenuBody.Msg = m_MenuBridge.WifiConnectionStatusMenuGetter(language);
        }

        void RefreshEthernetSubMenu(string language, int frameNumber)
        {
            m_EthernetSubMenuBody.Msg = m_MenuBridge.EthernetConnectionStatusMenuGetter(language);
        }

        void RefreshBluetoothState(string language, int frameNumber)
        {
            // Uses the same IsBluetoothEnabled check that routes the holster entry to the
            // Bluetooth-off group.
            m_BluetoothStateBody.Msg = m_MenuBridge.IsBluetoothEnabled() ? "Active" : "Inactive";
        }

        /// <summary>
        /// Menu order is Wifi, LTE, Ethernet, Bluetooth, then wrap-around. Wifi, LTE and Ethernet
        /// each open a detail group on Select. Bluetooth has no Select link and so takes an
        /// information header instead of a sub-menu header.
        /// </summary>
        void BuildConnectivityGroup(MenuPageBuilder builder, string initialLanguage)
        {
            DisplayScreen lteSubMenuScreen = new DisplayScreen(false);
            DisplayScreen wifiSubMenuScreen = new DisplayScreen(false);
            DisplayScreen ethernetSubMenuScreen = new DisplayScreen(false);
            DisplayScreen bluetoothSubMenuScreen = new DisplayScreen(false);

            // LTE SUB MENU
            AppendStatictSubMenuHeader(ref lteSubMenuScreen, "LTE");
            m_LteSubMenuBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            lteSubMenuScreen.Add(1, 0, m_LteSubMenuBody);

            // WIFI SUB MENU
            AppendStatictSubMenuHeader(ref wifiSubMenuScreen, "Wifi");
            m_WifiSubMenuBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            wifiSubMenuScreen.Add(1, 0, m_WifiSubMenuBody);

            // ETHERNET SUB MENU
            AppendStatictSubMenuHeader(ref ethernetSubMenuScreen, "Ethernet");
            m_EthernetSubMenuBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            ethernetSubMenuScreen.Add(1, 0, m_EthernetSubMenuBody);

            // BLUETOOTH SUB MENU
            AppendStatictInformationMenuHeader(ref bluetoothSubMenuScreen, "Bluetooth");
            m_BluetoothStateBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            bluetoothSubMenuScreen.Add(1, 0, m_BluetoothStateBody);

            // BACK TO BASE COMPONENT
            IMenuComponent backToBaseComponent = builder.BuildWrapAroundComponent();

            // BLUETOOTH MENU
            IMenuComponent bluetoothMenuDisplayComponent = builder.AddDisplay(bluetoothSubMenuScreen, RefreshBluetoothState)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, backToBaseComponent)
                .Build();

            // ETHERNET MENU
            IMenuComponent ethernetMenuComponent = builder.PackageComponentGroupWithGroupFunction(BuildEthernetGroup, initialLanguage, MenuInteraction.MenuButtonPressed);
            IMenuComponent ethernetMenuDisplayComponent = builder.AddDisplay(ethernetSubMenuScreen, RefreshEthernetSubMenu)
                .LinkMenuInteractionToComponent(MenuInteraction.SelectButtonPressed, ethernetMenuComponent)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, bluetoothMenuDisplayComponent)
                .Build();

            // LTE MENU
            IMenuComponent lteMenuComponent = builder.PackageComponentGroupWithGroupFunction(BuildLteGroup, initialLanguage, MenuInteraction.MenuButtonPressed);
            IMenuComponent lteMenuDisplayComponent = builder.AddDisplay(lteSubMenuScreen, RefreshLteSubMenu)
                .LinkMenuInteractionToComponent(MenuInteraction.SelectButtonPressed, lteMenuComponent)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, ethernetMenuDisplayComponent)
                .Build();

            // WIFIMENU
            IMenuComponent wifiMenuComponent = builder.PackageComponentGroupWithGroupFunction(BuildWifiGroup, initialLanguage, MenuInteraction.MenuButtonPressed);
            // Built last; it heads the chain, and no other display here links to it.
            builder.AddDisplay(wifiSubMenuScreen, RefreshWifiSubMenu)
                .LinkMenuInteractionToComponent(MenuInteraction.SelectButtonPressed, wifiMenuComponent)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, lteMenuDisplayComponent)
                .Build();
        }

        /// <summary>
        /// Enabled state and signal take the language, while SSID, MAC and IP are passed through
        /// without it.
        /// </summary>
        void RefreshWifiEnabled(string language, int frameNumber)
        {
            m_WifiEnabledBody.Msg = m_MenuBridge.WifiEnabled(language);
        }

        void RefreshWifiSignal(string language, int frameNumber)
        {
            m_WifiSignalBody.Msg = m_MenuBridge.WifiSignal(language);
        }

        void RefreshWifiSsid(string language, int frameNumber)
        {
            m_WifiSsidBody.Msg = m_MenuBridge.WifiSsid();
        }

        void RefreshWifiMac(string language, int frameNumber)
        {
            m_WifiMacBody.Msg = m_MenuBridge.WifiMac();
        }

        void RefreshWifiIp(string language, int frameNumber)
        {
            m_WifiIpBody.Msg = m_MenuBridge.WifiIpMenuGetter();
        }

        /// <summary>
        /// Menu order is IP, SSID, MAC, Signal, Enabled, then wrap-around. The screens are declared
        /// in another order; only the links below fix the sequence, and the chain is built from its
        /// end.
        /// </summary>
        void BuildWifiGroup(MenuPageBuilder builder, string initialLanguage)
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

            // BACK TO BASE COMPONENT
            IMenuComponent backToBaseComponent = builder.BuildWrapAroundComponent();

            // WIFI MENU
            IMenuComponent wifiEnabledMenuDisplayComponent = builder.AddDisplay(wifiEnabledScreen, RefreshWifiEnabled)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, backToBaseComponent)
                .Build();
            IMenuComponent wifiSignalMenuDisplayComponent = builder.AddDisplay(wifiSignalScreen, RefreshWifiSignal)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, wifiEnabledMenuDisplayComponent)
                .Build();
            IMenuComponent wifiMacMenuDisplayComponent = builder.AddDisplay(wifiMacScreen, RefreshWifiMac)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, wifiSignalMenuDisplayComponent)
                .Build();
            IMenuComponent wifiSsidMenuDisplayComponent = builder.AddDisplay(wifiSsidScreen, RefreshWifiSsid)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, wifiMacMenuDisplayComponent)
                .Build();
            // IP display heads the chain and is the only one no other display links to.
            builder.AddDisplay(wifiIpScreen, RefreshWifiIp)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, wifiSsidMenuDisplayComponent)
                .Build();
        }

        void RefreshLteCarrier(string language, int frameNumber)
        {
            m_LteCarrierBody.Msg = m_MenuBridge.LteCarrierMenuGetter();
        }

        void RefreshLteIp(string language, int frameNumber)
        {
            m_LteIpBody.Msg = m_MenuBridge.LteIpMenuGetter();
        }

        void RefreshLteImei(string language, int frameNumber)
        {
            m_LteImeiBody.Msg = m_MenuBridge.LteImeiMenuGetter();
        }

        void RefreshLteSimId(string language, int frameNumber)
        {
            m_LteSimIdBody.Msg = m_MenuBridge.LteSimIdMenuGetter();
        }

        /// <summary>
        /// LteEnabledMenuGetter is the only LTE getter that takes the language.
        /// </summary>
        void RefreshLteEnabled(string language, int frameNumber)
        {
            m_LteEnabledBody.Msg = m_MenuBridge.LteEnabledMenuGetter(language);
        }

        /// <summary>
        /// Menu order is IP, Carrier, IMEI, SimId, Enabled, then wrap-around. This differs from the
        /// order the screens are declared in, because only the links decide the sequence.
        /// </summary>
        void BuildLteGroup(MenuPageBuilder builder, string initialLanguage)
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

            // BACK TO BASE COMPONENT
            IMenuComponent backToBaseComponent = builder.BuildWrapAroundComponent();

            // LTE MENU
            IMenuComponent lteEnabledMenuDisplayComponent = builder.AddDisplay(lteEnabledScreen, RefreshLteEnabled)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, backToBaseComponent)
                .Build();
            IMenuComponent lteSimIdMenuDisplayComponent = builder.AddDisplay(lteSimIdScreen, RefreshLteSimId)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, lteEnabledMenuDisplayComponent)
                .Build();
            IMenuComponent lteImeiMenuDisplayComponent = builder.AddDisplay(lteImeiScreen, RefreshLteImei)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, lteSimIdMenuDisplayComponent)
                .Build();
            IMenuComponent lteCarrierMenuDisplayComponent = builder.AddDisplay(lteCarrierScreen, RefreshLteCarrier)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, lteImeiMenuDisplayComponent)
                .Build();
            // IP display is built last and heads the chain, ahead of Carrier.
            builder.AddDisplay(lteIpScreen, RefreshLteIp)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, lteCarrierMenuDisplayComponent)
                .Build();
        }

        void RefreshEthernetIp(string language, int frameNumber)
        {
            m_EthernetIpBody.Msg = m_MenuBridge.EthernetIpMenuGetter();
        }

        void RefreshEthernetMac(string language, int frameNumber)
        {
            m_EthernetMacBody.Msg = m_MenuBridge.EthernetMacMenuGetter();
        }

        void RefreshEthernetDns(string language, int frameNumber)
        {
            m_EthernetDnsBody.Msg = m_MenuBridge.EthernetDnsMenuGetter();
        }

        void RefreshEthernetGateway(string language, int frameNumber)
        {
            m_EthernetGatewayBody.Msg = m_MenuBridge.EthernetGatewayMenuGetter();
        }

        /// <summary>
        /// Menu order is IP, MAC, DNS, Gateway, then wrap-around, built from the Gateway end.
        /// </summary>
        void BuildEthernetGroup(MenuPageBuilder builder, string initialLanguage)
        {
            DisplayScreen ipScreen = new DisplayScreen(false);
            DisplayScreen macScreen = new DisplayScreen(false);
            DisplayScreen dnsScreen = new DisplayScreen(false);
            DisplayScreen gatewayScreen = new DisplayScreen(false);
            
            AppendStatictInformationMenuHeader(ref ipScreen, "ETH IP");
            m_EthernetIpBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            ipScreen.Add(1, 0, m_EthernetIpBody);

            AppendStatictInformationMenuHeader(ref macScreen, "ETH MAC");
            m_EthernetMacBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            macScreen.Add(1, 0, m_EthernetMacBody);

            AppendStatictInformationMenuHeader(ref dnsScreen, "ETH DNS");
            m_EthernetDnsBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            dnsScreen.Add(1, 0, m_EthernetDnsBody);

            AppendStatictInformationMenuHeader(ref gatewayScreen, "ETH Gateway");
            m_EthernetGatewayBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            gatewayScreen.Add(1, 0, m_EthernetGatewayBody);

            // BACK TO BASE COMPONENT
            IMenuComponent backToBaseComponent = builder.BuildWrapAroundComponent();

            IMenuComponent ethernetGatewayMenuDisplayComponent = builder.AddDisplay(gatewayScreen, RefreshEthernetGateway)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, backToBaseComponent)
                .Build();
            IMenuComponent ethernetDnsMenuDisplayComponent = builder.AddDisplay(dnsScreen, RefreshEthernetDns)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, ethernetGatewayMenuDisplayComponent)
                .Build();
            IMenuComponent ethernetMacMenuDisplayComponent = builder.AddDisplay(macScreen, RefreshEthernetMac)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, ethernetDnsMenuDisplayComponent)
                .Build();
            builder.AddDisplay(ipScreen, RefreshEthernetIp)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, ethernetMacMenuDisplayComponent)
                .Build();
        }

        void RefreshAboutSerial(string language, int frameNumber)
        {
            m_AboutSerialBody.Msg = m_MenuBridge.DevSerialMenuGetter();
        }

        void RefreshAboutFirmware(string language, int frameNumber)
        {
            m_AboutFirmwareBody.Msg = m_MenuBridge.DevFirmwareMenuGetter();
        }

        void RefreshAboutHardware(string language, int frameNumber)
        {
            m_AboutHardwareBody.Msg = m_MenuBridge.DevHardwareMenuGetter();
        }

        void RefreshAboutImage(string language, int frameNumber)
        {
            m_AboutImageBody.Msg = m_MenuBridge.DevImageMenuGetter();
        }

        /// <summary>
        /// Menu order is Serial, Firmware, Hardware, Image, then wrap-around. The variable names
        /// below carry an ethernet prefix but hold the About displays.
        /// </summary>
        void BuildAboutGroup(MenuPageBuilder builder, string initialLanguage)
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

            // BACK TO BASE COMPONENT
            IMenuComponent backToBaseComponent = builder.BuildWrapAroundComponent();

            IMenuComponent ethernetImageMenuDisplayComponent = builder.AddDisplay(imageScreen, RefreshAboutImage)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, backToBaseComponent)
                .Build();
            IMenuComponent ethernetHardwareMenuDisplayComponent = builder.AddDisplay(hardwareScreen, RefreshAboutHardware)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, ethernetImageMenuDisplayComponent)
                .Build();
            IMenuComponent ethernetfirmwareMenuDisplayComponent = builder.AddDisplay(firmwareScreen, RefreshAboutFirmware)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, ethernetHardwareMenuDisplayComponent)
                .Build();
            builder.AddDisplay(serialScreen, RefreshAboutSerial)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, ethernetfirmwareMenuDisplayComponent)
                .Build();
        }

        /// <summary>
        /// The bridge fills both strings through out parameters, so the header and body always come
        /// from one call and change together when the index moves.
        /// </summary>
        void RefreshMetadataScreen(string language, int frameNumber)
        {
            m_MenuBridge.GetCurrentMetadata(out string metadataHeader, out string metadataValue);
            m_MetadataFieldHeader.Msg = metadataHeader;
            m_MetadataValueBody.Msg = metadataValue;
        }

        /// <summary>
        /// A single screen with no back component of its own. Entering resets the bridge's metadata
        /// index, and Menu runs NextMetadataIndex instead of moving to another component. Each
        /// press therefore changes the field that the next refresh shows.
        /// </summary>
        void BuildMetadataGroup(MenuPageBuilder builder, string initialLanguage)
        {
            DisplayScreen metadataFieldScreen = new DisplayScreen(false);

            // BASE NAME FILE SCREEN
            m_MetadataFieldHeader = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            metadataFieldScreen.Add(0, 0, m_MetadataFieldHeader);
            m_MetadataValueBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            metadataFieldScreen.Add(1, 0, m_MetadataValueBody);

            builder.AddDisplay(metadataFieldScreen, RefreshMetadataScreen)
                .ActivateOnEnterAction(m_MenuBridge.ResetMetadataIndex)
                .LinkMenuInteractionToAction(MenuInteraction.MenuButtonPressed, m_MenuBridge.NextMetadataIndex)
                .Build();
        }

        /// <summary>
        /// Cycles a four-step spinner from the frame number; frame 6 gives 6 % 4 = 2, a backslash.
        /// </summary>
        void RefreshScanningAnimation(string language, int frameNumber)
        {
            // In C# a negative frameNumber gives a remainder from -3 to 0. The negative values
            // fall to default and leave the previous text in place.
            switch (frameNumber % 4)
            {
                case 0: m_QrScanInProgressHeader.Msg = "Scanning... /"; break;
                case 1: m_QrScanInProgressHeader.Msg = "Scanning... -"; break;
                case 2: m_QrScanInProgressHeader.Msg = "Scanning... \\"; break;
                case 3: m_QrScanInProgressHeader.Msg = "Scanning... |"; break;
                default: break;
            }
        }

        /// <summary>
        /// The in-progress screen is built last because it links to both result screens. Both
        /// result screens leave on their own after SCAN_RESULT_WAIT_MS through one shared go-back
        /// component.
        /// </summary>
        void BuildQrGroup(MenuPageBuilder builder, string initialLanguage)
        {
            DisplayScreen scanInProgressScreen = new DisplayScreen(false);
            DisplayScreen successfulScanScreen = new DisplayScreen(false);
            DisplayScreen failedScanScreen = new DisplayScreen(false);

            // The initial text matches the frame-3 step of the spinner.
            m_QrScanInProgressHeader = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "Scanning... |");
            scanInProgressScreen.Add(0, 0, m_QrScanInProgressHeader);
            m_QrScanInProgressBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            scanInProgressScreen.Add(1, 0, m_QrScanInProgressBody);

            m_QrScanOkHeader = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "Scan OK");
            successfulScanScreen.Add(0, 0, m_QrScanOkHeader);
            m_QrScanOkBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            successfulScanScreen.Add(1, 0, m_QrScanOkBody);

            m_QrScanFailedHeader = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "Scan Failed");
            failedScanScreen.Add(0, 0, m_QrScanFailedHeader);
            m_QrScanFailedBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            failedScanScreen.Add(1, 0, m_QrScanFailedBody);

            IMenuComponent goBackComponent = builder.BuildGoBackComponent();

            // Failed result: shown for SCAN_RESULT_WAIT_MS, then the DelayedMenuTransition goes
            // back.
            IMenuComponent failedScanMenuComponent = builder.AddDisplay(failedScanScreen)
                .ActivateTimedTransition(SCAN_RESULT_WAIT_MS)
                .LinkMenuInteractionToComponent(MenuInteraction.DelayedMenuTransition, goBackComponent)
                .Build();

            // Successful result: same timing and the same go-back target as the failed one.
            IMenuComponent goodScanMenuComponent = builder.AddDisplay(successfulScanScreen)
                .ActivateTimedTransition(SCAN_RESULT_WAIT_MS)
                .LinkMenuInteractionToComponent(MenuInteraction.DelayedMenuTransition, goBackComponent)
                .Build();

            // Entering starts the QR scan, and the exit action ForceStopQrScanIfStillRunning is
            // paired with it. Success and failure arrive as QrCodeScanSucceed and QrCodeScanFailed
            // interactions, not as button presses, and they choose the result screen. No button is
            // linked here.
            builder.AddDisplay(scanInProgressScreen, RefreshScanningAnimation)
                .LinkMenuInteractionToComponent(MenuInteraction.QrCodeScanSucceed, goodScanMenuComponent)
                .LinkMenuInteractionToComponent(MenuInteraction.QrCodeScanFailed, failedScanMenuComponent)
                .ActivateOnExitAction(m_MenuBridge.ForceStopQrScanIfStillRunning)
                .ActivateOnEnterAction(m_MenuBridge.StartQrScan)
                .ActivateAnimation()
                .ActivateStayAliveComponent()
                .Build();
        }

        /// <summary>
        /// Fills the paired-holster screen for the bridge's current paired index. The battery
        /// figure and icon, the stripped id and a status icon are shown while a holster is present;
        /// the status icon blinks warnings on half of the frames.
        /// </summary>
        void RefreshPairedDeviceScreen(string language, int frameNumber)
        {
            // Read once, before the presence check and before RefreshCurrentHolster below.
            uint batteryLevel = m_MenuBridge.CurrentBatteryLevel();
            int frameRemainder = frameNumber % 4;

            // Clamped so the two-digit format below never needs three digits; 100 is shown as 99.
            if (batteryLevel >= 100) batteryLevel = 99;

            // For index 1 of 3 this gives "Holster(01/03)", 14 characters, ending just before the
            // pencil icon at column 14.
            m_HolsterPairedDeviceHeader.Msg = $"Holster({m_MenuBridge.PairedHolsterCurrentIndexGetter():D2}/" +
                $"{m_MenuBridge.NumberOfPairedHolsterGetter():D2})";

            if (m_MenuBridge.IsHolsterPresent())
            {
                // Called on every refresh while a holster is present, before the id and status
                // queries that follow.
                m_MenuBridge.RefreshCurrentHolster();

                // Remove Bluetooth id vendor/instance from displayed name.
                string holsterId = m_MenuBridge.PairedHolsterCurrentIdGetter() ?? "";
                // The first three characters are dropped, so an id "abcH1" shows "H1". An id of
                // exactly three characters shows as empty, and a shorter one is shown whole so
                // that Substring cannot throw.
                m_HolsterPairedDeviceBody.Msg = holsterId.Length >= 3 ? holsterId.Substring(3) : holsterId;

                // Threshold ladder: a level of 60 skips the 10, 25 and 50 steps and picks
                // BATTERY_75, and 5 picks BATTERY_10. The level is unsigned, so no negative case
                // exists.
                if (batteryLevel <= 10)
                {
                    m_HolsterPairedDeviceBatteryIcon.Icon = DisplayIconItem.Status.BATTERY_10;
                }
                else if (batteryLevel <= 25)
                {
                    m_HolsterPairedDeviceBatteryIcon.Icon = DisplayIconItem.Status.BATTERY_25;
                }
                else if (batteryLevel <= 50)
                {
                    m_HolsterPairedDeviceBatteryIcon.Icon = DisplayIconItem.Status.BATTERY_50;
                }
                else if (batteryLevel <= 75)
                {
                    m_HolsterPairedDeviceBatteryIcon.Icon = DisplayIconItem.Status.BATTERY_75;
                }
                else if (batteryLevel <= 90)
                {
                    m_HolsterPairedDeviceBatteryIcon.Icon = DisplayIconItem.Status.BATTERY_90;
                }
                else if (batteryLevel <= 100)
                {
                    m_HolsterPairedDeviceBatteryIcon.Icon = DisplayIconItem.Status.BATTERY_100;
                }

                // D2 pads to two digits: 5 shows "05%" and the clamped maximum shows "99%".
                m_HolsterPairedDeviceBatteryLevel.Msg = $"{batteryLevel:D2}%";

                // Remainders 2 and 3 of every four frames check warnings in priority order:
                // disconnected, then low battery, then weapon drawn. Remainders 0 and 1, and any
                // negative remainder, show only the drawn or full state, so warnings blink against
                // the holster state.
                if (frameRemainder > 1)
                {
                    if (m_MenuBridge.IsCurrentHolsterDisconnected())
                    {
                        m_HolsterPairedDeviceStatusIcon.Icon = DisplayIconItem.Status.ERROR_ICON;
                    }
                    else if (m_MenuBridge.IsCurrentHolsterLowBattery())
                    {
                        m_HolsterPairedDeviceStatusIcon.Icon = DisplayIconItem.Status.LOW_BATTERY;
                    }
                    else if (m_MenuBridge.IsCurrentWeaponDrawn())
                    {
                        m_HolsterPairedDeviceStatusIcon.Icon = DisplayIconItem.Status.EMPTY_HOLSTER;
                    }
                    else
                    {
                        m_HolsterPairedDeviceStatusIcon.Icon = DisplayIconItem.Status.FULL_HOLSTER;
                    }
                }
                else
                {
                    if (m_MenuBridge.IsCurrentWeaponDrawn())
                    {
                        m_HolsterPairedDeviceStatusIcon.Icon = DisplayIconItem.Status.EMPTY_HOLSTER;
                    }
                    else
                    {
                        m_HolsterPairedDeviceStatusIcon.Icon = DisplayIconItem.Status.FULL_HOLSTER;
                    }
                }
            }
            else
            {
                // With no holster present only the id and status icon are cleared; the battery
                // icon and percentage keep whatever they last showed.
                m_HolsterPairedDeviceBody.Msg = "";
                m_HolsterPairedDeviceStatusIcon.Icon = DisplayIconItem.Status.None;
            }
        }

        void RefreshUnpairingInProgressScreen(string language, int frameNumber)
        {
            // Shows the full paired id, without the three-character strip applied on the
            // paired-holster screen.
            m_HolsterUnpairingInProgressBody.Msg = m_MenuBridge.PairedHolsterCurrentIdGetter() ?? "";
        }

        void RefreshUnpairingCompleteScreen(string language, int frameNumber)
        {
            m_HolsterUnpairingCompleteBody.Msg = m_MenuBridge.PairedHolsterCurrentIdGetter() ?? "";
        }

        /// <summary>
        /// The index is reset before the scan starts, so NextScanIndex steps begin from the reset
        /// position for the new scan.
        /// </summary>
        void StartBluetoothScanRoutine()
        {
            m_MenuBridge.ResetCurrentScanIndex();
            m_MenuBridge.StartBleScan();
        }

        /// <summary>
        /// The entry screen "Add Holster?" opens scanning on Select. Menu goes to the
        /// paired-holster screen only while IsHolsterPresent is true. From that screen Select asks
        /// to unpair, Menu steps through paired holsters, and a MenuActionAskForComponentChange
        /// interaction leaves through the wrap-around component.
        /// </summary>
        void BuildHolsterGroup(MenuPageBuilder builder, string initialLanguage)
        {
            DisplayScreen pairedInformationScreen = new DisplayScreen(true);
            DisplayScreen holsterPairInformationScreen = new DisplayScreen(false);
            DisplayScreen unpairingInProgressScreen = new DisplayScreen(false);
            DisplayScreen unpairingCompleteScreen = new DisplayScreen(false);

            // ADD HOLSTER DISPLAY
            AppendStatictSubMenuHeader(ref pairedInformationScreen, "Add Holster?");

            // PAIRED HOLSTER DISPLAY
            m_HolsterPairedDeviceHeader = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "Holster (0/0)");
            holsterPairInformationScreen.Add(0, 0, m_HolsterPairedDeviceHeader);

            // Edit Setting Icon (pencil).
            holsterPairInformationScreen.Add(0, 14, new DisplayIconItem(DisplayIconItem.Status.EDIT_SETTING));

            m_HolsterPairedDeviceBody = new DisplayTextItem(false, AutoPadStyle.PaddingSpacesRight, 16, "");
            holsterPairInformationScreen.Add(1, 0, m_HolsterPairedDeviceBody);

            // Battery Icon
            m_HolsterPairedDeviceBatteryIcon = new DisplayIconItem(DisplayIconItem.Status.None);
            holsterPairInformationScreen.Add(1, 7, m_HolsterPairedDeviceBatteryIcon);

            // Battery Level
            m_HolsterPairedDeviceBatteryLevel = new DisplayTextItem(false, AutoPadStyle.PaddingSpacesRight, 16, "");
            holsterPairInformationScreen.Add(1, 9, m_HolsterPairedDeviceBatteryLevel);

            // Online/Offline status
            m_HolsterPairedDeviceStatusIcon = new DisplayIconItem(DisplayIconItem.Status.None);
            holsterPairInformationScreen.Add(1, 14, m_HolsterPairedDeviceStatusIcon);

            // UNPAIRING IN PROGRESS DISPLAY
            m_HolsterUnpairingInProgressHeader = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "Unpair ?");
            unpairingInProgressScreen.Add(0, 0, m_HolsterUnpairingInProgressHeader);
            m_HolsterUnpairingInProgressBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            unpairingInProgressScreen.Add(1, 0, m_HolsterUnpairingInProgressBody);

            // UNPAIRING IN COMPLETED DISPLAY
            m_HolsterUnpairingCompleteHeader = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "Unpaired");
            unpairingCompleteScreen.Add(0, 0, m_HolsterUnpairingCompleteHeader);
            m_HolsterUnpairingCompleteBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            unpairingCompleteScreen.Add(1, 0, m_HolsterUnpairingCompleteBody);

            // BACK TO BASE COMPONENT
            IMenuComponent backToBaseComponent = builder.BuildWrapAroundComponent();

            // UNPAIRING STARTING POINT
            IMenuComponent unpairingCompleteDisplay = builder.AddDisplay(unpairingCompleteScreen, RefreshUnpairingCompleteScreen)
                .ActivateTimedTransition(SCAN_RESULT_WAIT_MS)
                .LinkMenuInteractionToComponent(MenuInteraction.DelayedMenuTransition, backToBaseComponent)
                .ActivateOnEnterAction(m_MenuBridge.StartUnpairingOnCurrentIndex)
                .Build();

            // Confirmation screen: Select is its only link, and it leads to the screen that starts
            // unpairing.
            IMenuComponent unpairingProgressDisplay = builder.AddDisplay(unpairingInProgressScreen, RefreshUnpairingInProgressScreen)
                .LinkMenuInteractionToComponent(MenuInteraction.SelectButtonPressed, unpairingCompleteDisplay)
                .Build();

            // Entering resets the pair index, and Menu runs NextPairIndex instead of moving to a
            // component, so each press shows the next paired holster on the following refresh.
            // Leaving the screen goes through the MenuActionAskForComponentChange link.
            IMenuComponent pairedInformationDisplay = builder.AddDisplay(holsterPairInformationScreen, RefreshPairedDeviceScreen)
                .LinkMenuInteractionToComponent(MenuInteraction.SelectButtonPressed, unpairingProgressDisplay)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuActionAskForComponentChange, backToBaseComponent)
                .LinkMenuInteractionToAction(MenuInteraction.MenuButtonPressed, m_MenuBridge.NextPairIndex)
                .ActivateOnEnterAction(m_MenuBridge.ResetCurrentPairIndex)
                .ActivateStayAliveComponent()
                .ActivateAnimation()
                .Build();

            // SCANNING GROUP
            IMenuComponent scanningGroup = builder.PackageComponentGroupWithGroupFunction(BuildHolsterScanningGroup, initialLanguage, MenuInteraction.MenuButtonPressed);

            // Entry screen: the conditional Menu link uses the bridge's IsHolsterPresent method as
            // its condition.
            builder.AddDisplay(pairedInformationScreen)
                .LinkMenuInteractionToConditionalComponent(MenuInteraction.MenuButtonPressed, pairedInformationDisplay, m_MenuBridge.IsHolsterPresent)
                .LinkMenuInteractionToComponent(MenuInteraction.SelectButtonPressed, scanningGroup)
                .Build();
        }

        /// <summary>
        /// Animates trailing dots from the frame number, with 0 to 3 dots over each four frames,
        /// and shows the scanned holster's id in full.
        /// </summary>
        void RefreshPairingInProgressScreen(string language, int frameNumber)
        {
            switch(frameNumber % 4)
            {
                case 0: m_HolsterPairingInProgressHeader.Msg = "Pairing"; break;
                case 1: m_HolsterPairingInProgressHeader.Msg = "Pairing."; break;
                case 2: m_HolsterPairingInProgressHeader.Msg = "Pairing.."; break;
                case 3: m_HolsterPairingInProgressHeader.Msg = "Pairing..."; break;
                default: break;
            }

            m_HolsterPairingInProgressBody.Msg = m_MenuBridge.ScannedHolsterCurrentIdGetter() ?? "";
        }

        void RefreshPairingFailedScreen(string language, int frameNumber)
        {
            m_HolsterPairingFailedBody.Msg = m_MenuBridge.ScannedHolsterCurrentIdGetter() ?? "";
        }

        void RefreshPairingCompleteScreen(string language, int frameNumber)
        {
            m_HolsterPairingCompleteBody.Msg = m_MenuBridge.ScannedHolsterCurrentIdGetter() ?? "";
        }

        /// <summary>
        /// Builds "Scan" plus a spinner while a scan runs, or a static dash when it does not,
        /// followed by the scan position. At frame 5 while scanning, 5 % 4 = 1 and the header reads
        /// "Scan \ (01/05)", 14 characters that end before the pencil icon.
        /// </summary>
        void RefreshScanningScreen(string language, int frameNumber)
        {
            string scannedMsg = "";

            if (m_MenuBridge.IsCurrentlyScanningGetter())
            {
                switch (frameNumber % 4)
                {
                    case 0: scannedMsg = "Scan - "; break;
                    case 1: scannedMsg = "Scan \\ "; break;
                    case 2: scannedMsg = "Scan | "; break;
                    case 3: scannedMsg = "Scan / "; break;
                    default: break;
                }
            }
            else
            {
                // Same text as the frame-0 spinner step, so the header does not jump when scanning
                // stops.
                scannedMsg = "Scan - ";
            }


            // D2 keeps each count at two digits; counts of 100 or more would lengthen the header.
            scannedMsg += $"({m_MenuBridge.ScannedHolsterCurrentIndexGetter():D2}/" +
                $"{m_MenuBridge.NumberOfScannedHolsterGetter():D2})";

            m_HolsterScanningHeader.Msg = scannedMsg;

            m_HolsterScanningBody.Msg = m_MenuBridge.ScannedHolsterCurrentIdGetter() ?? "";
        }

        /// <summary>
        /// Scanning starts when the scanning screen is entered and stops when it is left. Select
        /// starts pairing only while the bridge reports the current scan index as valid, and Menu
        /// steps that index. A successful pairing goes back, while a failed one leaves through a
        /// wrap-around component, and each result shows for SCAN_RESULT_WAIT_MS first.
        /// </summary>
        void BuildHolsterScanningGroup(MenuPageBuilder builder, string initialLanguage)
        {
            DisplayScreen scanningScreen = new DisplayScreen(false);
            DisplayScreen pairingInProgressScreen = new DisplayScreen(false);
            DisplayScreen pairingCompleteScreen = new DisplayScreen(false);
            DisplayScreen pairingFailedScreen = new DisplayScreen(false);

            // SCANNING SCREEN
            m_HolsterScanningHeader = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "Scan - (00/00)");
            scanningScreen.Add(0, 0, m_HolsterScanningHeader);

            // Edit Setting Icon (pencil).
            scanningScreen.Add(0, 14, new DisplayIconItem(DisplayIconItem.Status.EDIT_SETTING));

            m_HolsterScanningBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            scanningScreen.Add(1, 0, m_HolsterScanningBody);

            // PAIRING IN PROGRESS SCREEN
            m_HolsterPairingInProgressHeader = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "Pairing...");
            pairingInProgressScreen.Add(0, 0, m_HolsterPairingInProgressHeader);
            m_HolsterPairingInProgressBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            pairingInProgressScreen.Add(1, 0, m_HolsterPairingInProgressBody);

            // PAIRING COMPLETE SCREEN
            m_HolsterPairingCompleteHeader = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "Paired");
            pairingCompleteScreen.Add(0, 0, m_HolsterPairingCompleteHeader);
            m_HolsterPairingCompleteBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            pairingCompleteScreen.Add(1, 0, m_HolsterPairingCompleteBody);

            // PAIRING FAILED SCREEN
            m_HolsterPairingFailedHeader = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "Pairing Failed");
            pairingFailedScreen.Add(0, 0, m_HolsterPairingFailedHeader);
            m_HolsterPairingFailedBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            pairingFailedScreen.Add(1, 0, m_HolsterPairingFailedBody);

            // GO BACK TO HOLSTER GROUP ROOT
            IMenuComponent goBackComponent = builder.BuildGoBackComponent();

            // Pairing complete: after the dwell time it leaves through the go-back component.
            IMenuComponent pairingCompleteDisplayComponent = builder.AddDisplay(pairingCompleteScreen, RefreshPairingCompleteScreen)
                .ActivateTimedTransition(SCAN_RESULT_WAIT_MS)
                .LinkMenuInteractionToComponent(MenuInteraction.DelayedMenuTransition, goBackComponent)
                .Build();

            // Separate exit for the failure path, a wrap-around component rather than the go-back
            // used on success.
            IMenuComponent pairingFailedBackComponent = builder.BuildWrapAroundComponent();

            IMenuComponent pairingFailedDisplayComponent = builder.AddDisplay(pairingFailedScreen, RefreshPairingFailedScreen)
                .ActivateTimedTransition(SCAN_RESULT_WAIT_MS)
                .LinkMenuInteractionToComponent(MenuInteraction.DelayedMenuTransition, pairingFailedBackComponent)
                .Build();

            // Pairing starts when this screen is entered. Only the BluetoothPairingSucceed and
            // BluetoothPairingFailed interactions move on from it, and MakeUncancellable is
            // applied on top.
            IMenuComponent pairingInProgressDisplayComponent = builder.AddDisplay(pairingInProgressScreen, RefreshPairingInProgressScreen)
                .ActivateAnimation()
                .ActivateOnEnterAction(m_MenuBridge.StartPairingOnCurrentIndex)
                .LinkMenuInteractionToComponent(MenuInteraction.BluetoothPairingSucceed, pairingCompleteDisplayComponent)
                .LinkMenuInteractionToComponent(MenuInteraction.BluetoothPairingFailed, pairingFailedDisplayComponent)
                .ActivateStayAliveComponent()
                .MakeUncancellable()
                .Build();

            // The Select condition is the bridge method itself, so each press checks the index
            // validity again. The exit action StopBleScan is paired with the enter routine that
            // resets the index and starts the scan.
            builder.AddDisplay(scanningScreen, RefreshScanningScreen)
                .LinkMenuInteractionToConditionalComponent(MenuInteraction.SelectButtonPressed,
                    pairingInProgressDisplayComponent,
                    m_MenuBridge.IsCurrentBluetoothScanIndexValid)
                .LinkMenuInteractionToAction(MenuInteraction.MenuButtonPressed, m_MenuBridge.NextScanIndex)
                .ActivateOnEnterAction(StartBluetoothScanRoutine)
                .ActivateOnExitAction(m_MenuBridge.StopBleScan)
                .ActivateStayAliveComponent()
                .ActivateAnimation()
                .Build();
        }

        /// <summary>
        /// Two fixed lines shown when Bluetooth is disabled; Select is the only link and it goes
        /// back.
        /// </summary>
        void BuildHolsterOffGroup(MenuPageBuilder builder, string initialLanguage)
        {
            DisplayScreen bluetoothOffInformationScreen = new DisplayScreen(false);

            // BLUETOOTH OFF DISPLAY
            m_HolsterBluetoothOffHeader = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "Bluetooth Off");
            bluetoothOffInformationScreen.Add(0, 0, m_HolsterBluetoothOffHeader);
            m_HolsterBluetoothOffBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "Holster Disabled");
            bluetoothOffInformationScreen.Add(1, 0, m_HolsterBluetoothOffBody);

            IMenuComponent goBackComponent = builder.BuildGoBackComponent();
            builder.AddDisplay(bluetoothOffInformationScreen)
                .LinkMenuInteractionToComponent(MenuInteraction.SelectButtonPressed, goBackComponent)
                .Build();
        }

        /// <summary>
        /// A contrast level of 0 shows "High" and any other value shows "Low".
        /// </summary>
        void RefreshOledContrastScreen(string language, int frameNumber)
        {
            m_DisplayLevelBody.Msg = m_MenuBridge.CurrentOledContrastLevel() == 0 ? "High" : "Low";
        }

        /// <summary>
        /// Shows the current level over the maximum index, for example "2/4"; the front LED uses
        /// the same maximum.
        /// </summary>
        void RefreshLedIntensityTopScreen(string language, int frameNumber)
        {
            m_LedIntensityTopBody.Msg = $"{m_MenuBridge.CurrentLedIntensityTop()}/{m_MenuBridge.LedIntensityMaxIndex()}";
        }

        void RefreshLedIntensityFrontScreen(string language, int frameNumber)
        {
            m_LedIntensityFrontBody.Msg = $"{m_MenuBridge.CurrentLedIntensityFront()}/{m_MenuBridge.LedIntensityMaxIndex()}";
        }

        /// <summary>
        /// 0 shows "Disabled" and any other level shows "Enabled"; the volume screen below follows
        /// the same zero test.
        /// </summary>
        void RefreshHapticLevelScreen(string language, int frameNumber)
        {
            m_HapticLevelBody.Msg = m_MenuBridge.CurrentHapticLevel() == 0 ? "Disabled" : "Enabled";
        }

        void RefreshVolumeLevelScreen(string language, int frameNumber)
        {
            m_VolumeLevelBody.Msg = m_MenuBridge.CurrentSpeakerVolumeLevel() == 0 ? "Muted" : "Unmuted";
        }

        /// <summary>
        /// Menu order is Speaker Vol., Display, Front LED, Top LED, Haptics, then wrap-around. On
        /// each screen Select runs a bridge Next*Option action and does not change screens, so the
        /// body shows the new value on its next refresh.
        /// </summary>
        void BuildSettingsGroup(MenuPageBuilder builder, string initialLanguage)
        {
            DisplayScreen displayScreen = new DisplayScreen(false);
            DisplayScreen ledTopScreen = new DisplayScreen(false);
            DisplayScreen ledFrontScreen = new DisplayScreen(false);
            DisplayScreen hapticsScreen = new DisplayScreen(false);
            DisplayScreen volumeScreen = new DisplayScreen(false);

            // LED TOP SCREEN
            AppendStatictInteractiveMenuHeader(ref ledTopScreen, "Top LED");
            m_LedIntensityTopBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            ledTopScreen.Add(1, 0, m_LedIntensityTopBody);

            // LED FRONT SCREEN
            AppendStatictInteractiveMenuHeader(ref ledFrontScreen, "Front LED");
            m_LedIntensityFrontBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            ledFrontScreen.Add(1, 0, m_LedIntensityFrontBody);

            AppendStatictInteractiveMenuHeader(ref displayScreen, "Display");
            m_DisplayLevelBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            displayScreen.Add(1, 0, m_DisplayLevelBody);

            AppendStatictInteractiveMenuHeader(ref hapticsScreen, "Haptics");
            m_HapticLevelBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            hapticsScreen.Add(1, 0, m_HapticLevelBody);

            AppendStatictInteractiveMenuHeader(ref volumeScreen, "Speaker Vol.");
            m_VolumeLevelBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            volumeScreen.Add(1, 0, m_VolumeLevelBody);

            // BACK TO BASE COMPONENT
            IMenuComponent backToBaseComponent = builder.BuildWrapAroundComponent();

            // Haptics is last in the chain and the only one linked to the wrap-around component.
            IMenuComponent hapticsLevelDisplayComponent = builder.AddDisplay(hapticsScreen, RefreshHapticLevelScreen)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, backToBaseComponent)
                .LinkMenuInteractionToAction(MenuInteraction.SelectButtonPressed, m_MenuBridge.NextHapticLevelOption)
                .Build();

            IMenuComponent ledTopDisplayComponent = builder.AddDisplay(ledTopScreen, RefreshLedIntensityTopScreen)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, hapticsLevelDisplayComponent)
                .LinkMenuInteractionToAction(MenuInteraction.SelectButtonPressed, m_MenuBridge.NextLedIntensityTopOption)
                .Build();

            IMenuComponent ledFrontDisplayComponent = builder.AddDisplay(ledFrontScreen, RefreshLedIntensityFrontScreen)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, ledTopDisplayComponent)
                .LinkMenuInteractionToAction(MenuInteraction.SelectButtonPressed, m_MenuBridge.NextLedIntensityFrontOption)
                .Build();

            IMenuComponent displayDisplayComponent = builder.AddDisplay(displayScreen, RefreshOledContrastScreen)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, ledFrontDisplayComponent)
                .LinkMenuInteractionToAction(MenuInteraction.SelectButtonPressed, m_MenuBridge.NextContrastOption)
                .Build();

            // Volume display is built last and heads the chain; no other display here links to it.
            builder.AddDisplay(volumeScreen, RefreshVolumeLevelScreen)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuButtonPressed, displayDisplayComponent)
                .LinkMenuInteractionToAction(MenuInteraction.SelectButtonPressed, m_MenuBridge.NextSpeakerVolumeLevelOption)
                .Build();
        }
    }
}
