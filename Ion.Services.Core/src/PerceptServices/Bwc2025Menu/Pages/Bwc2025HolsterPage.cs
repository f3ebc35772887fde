/*
 * Runs the holster menu on a display of two rows of 16-character items. It lists paired holsters
 * with battery and status, unpairs the current one, and scans for and pairs new ones over
 * Bluetooth. The constructor hands two build callbacks to a MenuPageBuilder, which ties each
 * DisplayScreen to a refresh method and to transitions keyed by MenuInteraction values.
 * OnPageEnter then picks either the normal group or the Bluetooth-off group. On each call, the
 * refresh methods pull every shown value from the IMenuBridge into item fields that only the build
 * methods assign. Scanning, pairing and unpairing are started by the on-enter actions of
 * particular screens rather than by button handlers.
 */
using System;

using Ion.Services.Core.Oled;
using Ion.Services.Core.PerceptServices.Bwc2025Menu.Interfaces;




namespace Ion.Services.Core.PerceptServices.Bwc2025Menu.Pages
{
    /// <summary>
    /// The constructor pushes both of this page's component groups onto the inherited
    /// m_ComponentStack, and OnPageEnter forces one of them current.
    /// </summary>
    sealed class Bwc2025HolsterPage : MenuPageBase
    {
        //
        // Common
        //
        readonly IMenuComponent m_HolsterGroup;
        readonly IMenuComponent m_HolsterOffGroup;
        /// <summary>
        /// A single screen instance is added by both BuildHolsterScanningGroup and
        /// BuildHolsterOffGroup. It is built in the constructor before either group, so it exists
        /// when those callbacks run.
        /// </summary>
        private readonly DisplayScreen m_BluetoothOffScreen;


        //
        // Holster paired device browse
        //
        private DisplayTextItem m_HolsterPairedDeviceHeader;
        private DisplayTextItem m_HolsterPairedDeviceBody;
        private DisplayTextItem m_HolsterPairedDeviceBatteryLevel;
        private DisplayIconItem m_HolsterPairedDeviceBatteryIcon;
        private DisplayIconItem m_HolsterPairedDeviceStatusIcon;


        //
        // Holster Paired device Unpairing
        //
        private DisplayTextItem m_HolsterUnpairingInProgressHeader;
        private DisplayTextItem m_HolsterUnpairingInProgressBody;

        private DisplayTextItem m_HolsterUnpairingCompleteHeader;
        private DisplayTextItem m_HolsterUnpairingCompleteBody;


        //
        // Holster pairing
        //
        private DisplayTextItem m_HolsterScanningHeader;
        private DisplayTextItem m_HolsterScanningBody;

        private DisplayTextItem m_HolsterPairingInProgressHeader;
        private DisplayTextItem m_HolsterPairingInProgressBody;

        private DisplayTextItem m_HolsterPairingCompleteHeader;
        private DisplayTextItem m_HolsterPairingCompleteBody;

        private DisplayTextItem m_HolsterPairingFailedHeader;
        private DisplayTextItem m_HolsterPairingFailedBody;

        /// <summary>
        /// The go-back action and FunctionButtonPressed are handed to the base class; the builder
        /// below reuses the base's transition and go-back hooks.
        /// </summary>
        public Bwc2025HolsterPage(IMenuBridge menuBridge, string initialLanguage, Action goBackFunction)
            : base(menuBridge, MenuInteraction.FunctionButtonPressed, goBackFunction)
        {
            var builder = new MenuPageBuilder(this.BaseComponentTransition, TriggerGoBack);

            //
            // Common
            //
            m_BluetoothOffScreen = new DisplayScreen(false);
            // Row 0 and row 1 each get one fixed line, padded with spaces on the right to 16
            // characters.
            m_BluetoothOffScreen.Add(0, 0, new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "Bluetooth Off"));
            m_BluetoothOffScreen.Add(1, 0, new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "Holster Disabled"));


            //
            // 4.3.2.1 The Add Holster - Page page shall consist of three (3) components 
            //
            m_HolsterGroup = builder.PackageComponentGroupWithGroupFunction(BuildHolsterGroup, initialLanguage, MenuInteraction.MenuButtonPressed);
            m_ComponentStack.Push(m_HolsterGroup);

            m_HolsterOffGroup = builder.PackageComponentGroupWithGroupFunction(BuildHolsterOffGroup, initialLanguage, MenuInteraction.MenuButtonPressed);

            // Both groups are on the stack, and OnPageEnter forces one of them current on each
            // entry.
            m_ComponentStack.Push(m_HolsterOffGroup);
        }

        public override void OnPageEnter()
        {
            // Bluetooth is checked on every entry, so turning it off while away from this page
            // shows the off group on the next visit.
            IMenuComponent component = m_MenuBridge.IsBluetoothEnabled() ? m_HolsterGroup : m_HolsterOffGroup;
            ForceCurrentComponent(component);
            // OnMenuEnter runs after the component is forced current, so the enter handling
            // applies to the group now showing.
            component.OnMenuEnter();
        }

        // Paired device screen
        private void RefreshPairedDeviceScreen(string language, int frameNumber)
        {
            uint batteryLevel = m_MenuBridge.CurrentBatteryLevel();
            
            // The value runs 0 to 3 for non-negative frames. Frames 2 and 3 may show a fault icon,
            // and frames 0 and 1 show holster occupancy, so a fault alternates with the occupancy
            // icon.
            int animationState = frameNumber % 4;

            // Capping at 99 keeps the D2 percent text below at two digits; 100 would print as
            // "100%", one column wider.
            if (batteryLevel >= 100)
            {
                batteryLevel = 99;
            }

            // For example, current index 3 of 5 paired holsters gives "Holster(03/05)".
            m_HolsterPairedDeviceHeader.Msg = string.Format("Holster({0:D2}/{1:D2})", m_MenuBridge.PairedHolsterCurrentIndexGetter(), m_MenuBridge.NumberOfPairedHolsterGetter());

            // With no holster, only the body and status icon are cleared; the battery icon and
            // percent keep whatever they last showed.
            if (m_MenuBridge.IsHolsterPresent())
            {
                m_MenuBridge.RefreshCurrentHolster();

                // Update the device info
                string pairedHolsterId = m_MenuBridge.PairedHolsterCurrentIdGetter() ?? "";
                // The first three characters are dropped, so an id "ABC1234" shows "1234". An id
                // of exactly three characters shows an empty line, as does a shorter one.
                m_HolsterPairedDeviceBody.Msg = pairedHolsterId.Length >= 3 ? pairedHolsterId.Substring(3) : "";

                // Thresholds are checked from lowest up: 8 gives BATTERY_10, 60 gives BATTERY_75,
                // and 95 gives BATTERY_100. Because of the cap, the last branch covers 91 to 99.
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

                // A level of 7 prints as "07%".
                m_HolsterPairedDeviceBatteryLevel.Msg = string.Format("{0:D2}%", batteryLevel); ;
                // On fault frames, disconnection outranks low battery, and low battery outranks
                // the drawn or full holster icon.
                if (animationState > 1)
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
                    // On frames 0 and 1, only whether the weapon is drawn is shown, so a fault
                    // icon blinks against the occupancy icon.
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
                m_HolsterPairedDeviceBody.Msg = "";
                m_HolsterPairedDeviceStatusIcon.Icon = DisplayIconItem.Status.None;
            }
        }

        // Unpairing screen
        private void RefreshUnpairingInProgressScreen(string language, int frameNumber)
        {
            // Unlike the paired-device body, the unpairing screens show the full id without
            // dropping its first three characters.
            m_HolsterUnpairingInProgressBody.Msg = m_MenuBridge.PairedHolsterCurrentIdGetter() ?? "";
        }
        private void RefreshUnpairingCompleteScreen(string language, int frameNumber)
        {
            m_HolsterUnpairingCompleteBody.Msg = m_MenuBridge.PairedHolsterCurrentIdGetter() ?? "";
        }

        // Holster scanning Screen
        private void StartBluetoothScanRoutine()
        {
            // The scan index is reset before the scan starts, so browsing begins at the first
            // result of the new scan.
            m_MenuBridge.ResetCurrentScanIndex();
            m_MenuBridge.StartBleScan();
        }

        /// <summary>
        /// Components are built from the last screen back to the first, because each link needs its
        /// target component already built.
        /// </summary>
        private void BuildHolsterGroup(MenuPageBuilder builder, string initialLanguage)
        {
            var addHolsterPage = new DisplayScreen(true);
            var holsterPairPage = new DisplayScreen(false);
            var holsterUnpairInProgressPage = new DisplayScreen(false);
            var holsterUnpairCompletePage = new DisplayScreen(false);


            // Only this page carries a fixed "Add Holster?" sub-menu header; the other screens get
            // their own text items.
            MenuPageBase.AppendStatictSubMenuHeader(ref addHolsterPage, "Add Holster?");

            // Holster (00/00)>> SELECT - Pair Holster
            // ObnoLio 202
            m_HolsterPairedDeviceHeader = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "Holster (0/0)");
            holsterPairPage.Add(0, 0, m_HolsterPairedDeviceHeader);
            holsterPairPage.Add(0, 14, new DisplayIconItem(DisplayIconItem.Status.EDIT_SETTING));

            m_HolsterPairedDeviceBody = new DisplayTextItem(false, AutoPadStyle.PaddingSpacesRight, 16, "");
            holsterPairPage.Add(1, 0, m_HolsterPairedDeviceBody);

            m_HolsterPairedDeviceBatteryIcon = new DisplayIconItem(DisplayIconItem.Status.None);
            // Row 1 holds the id from column 0, the battery icon at column 7, the percent at
            // column 9 and the status icon at column 14.
            holsterPairPage.Add(1, 7, m_HolsterPairedDeviceBatteryIcon);

            m_HolsterPairedDeviceBatteryLevel = new DisplayTextItem(false, AutoPadStyle.PaddingSpacesRight, 16, "");
            holsterPairPage.Add(1, 9, m_HolsterPairedDeviceBatteryLevel);

            m_HolsterPairedDeviceStatusIcon = new DisplayIconItem(DisplayIconItem.Status.None);
            holsterPairPage.Add(1, 14, m_HolsterPairedDeviceStatusIcon);

            // Unpairing..
            // ObnoLio 203
            m_HolsterUnpairingInProgressHeader = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "Unpair ?");
            holsterUnpairInProgressPage.Add(0, 0, m_HolsterUnpairingInProgressHeader);

            m_HolsterUnpairingInProgressBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            holsterUnpairInProgressPage.Add(1, 0, m_HolsterUnpairingInProgressBody);

            // Unpaired
            // Holster_ID
            // ObnoLio 204
            m_HolsterUnpairingCompleteHeader = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "Unpaired");
            holsterUnpairCompletePage.Add(0, 0, m_HolsterUnpairingCompleteHeader);

            m_HolsterUnpairingCompleteBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            holsterUnpairCompletePage.Add(1, 0, m_HolsterUnpairingCompleteBody);

            // This wrap-around component is the shared target both after an unpair finishes and
            // when the paired list asks for a component change.
            var wrapAroundBuilder = builder.BuildWrapAroundComponent();

            // Unpairing is started by this screen's on-enter action, so the call to
            // StartUnpairingOnCurrentIndex happens on reaching "Unpaired", not on the confirm
            // screen. After 3000 ms, the delayed transition goes to the wrap-around component.
            var UnpairComplete = builder.AddDisplay(holsterUnpairCompletePage, this.RefreshUnpairingCompleteScreen)
                                        .ActivateTimedTransition(3000)
                                        .LinkMenuInteractionToComponent(MenuInteraction.DelayedMenuTransition, wrapAroundBuilder)
                                        .ActivateOnEnterAction(m_MenuBridge.StartUnpairingOnCurrentIndex)
                                        .Build();

            // This confirm screen only shows the id; select is the only interaction linked to it.
            var UnpairInProgress = builder.AddDisplay(holsterUnpairInProgressPage, this.RefreshUnpairingInProgressScreen)
                                          .LinkMenuInteractionToComponent(MenuInteraction.SelectButtonPressed, UnpairComplete)

                                          // ObnoLio 202 -> Select -> 203 -> Done -> 204 -> 3 sec - > 202_wraparound
                                          .Build();

            // ObnoLio 091
            var holsterPairComponent = builder.AddDisplay(holsterPairPage, this.RefreshPairedDeviceScreen)
                .LinkMenuInteractionToComponent(MenuInteraction.SelectButtonPressed, UnpairInProgress)
                .LinkMenuInteractionToComponent(MenuInteraction.MenuActionAskForComponentChange, wrapAroundBuilder)
                .LinkMenuInteractionToAction(MenuInteraction.MenuButtonPressed, m_MenuBridge.NextPairIndex)
                .ActivateOnEnterAction(m_MenuBridge.ResetCurrentPairIndex)
                .ActivateStayAliveComponent()
                .ActivateAnimation()
                .Build();

            // Holster Scanning Page
            var holsterScanningGroup = builder.PackageComponentGroupWithGroupFunction(BuildHolsterScanningGroup, initialLanguage, MenuInteraction.MenuButtonPressed);

            // ObnoLio 090
            builder.AddDisplay(addHolsterPage)
                   .LinkMenuInteractionToConditionalComponent(MenuInteraction.MenuButtonPressed, holsterPairComponent, m_MenuBridge.IsHolsterPresent)
                   .LinkMenuInteractionToComponent(MenuInteraction.SelectButtonPressed, holsterScanningGroup)
                   .Build();
        }


        #region Holster Pairing and scanning screens

        private void RefreshPairingInProgressScreen(string language, int frameNumber)
        {
            switch (frameNumber % 4)
            {
                // The dots follow the frame: frame 5 gives 5 % 4 = 1 and shows "Pairing.".
                case 0: m_HolsterPairingInProgressHeader.Msg = "Pairing"; break;
                case 1: m_HolsterPairingInProgressHeader.Msg = "Pairing."; break;
                case 2: m_HolsterPairingInProgressHeader.Msg = "Pairing.."; break;
                case 3: m_HolsterPairingInProgressHeader.Msg = "Pairing..."; break;
            }

            // The body shows the id at the current scan index, which is the one being paired.
            m_HolsterPairingInProgressBody.Msg = m_MenuBridge.ScannedHolsterCurrentIdGetter() ?? "";
        }

        private void RefreshPairingFailedScreen(string language, int frameNumber)
        {
            m_HolsterPairingFailedBody.Msg = m_MenuBridge.ScannedHolsterCurrentIdGetter() ?? "";
        }

        private void RefreshPairingCompleteScreen(string language, int frameNumber)
        {
            m_HolsterPairingCompleteBody.Msg = m_MenuBridge.ScannedHolsterCurrentIdGetter() ?? "";
        }

        /// <summary>
        /// For example, while scanning, frame 6 at index 1 of 4 gives "Scan | (01/04)". When not
        /// scanning, the spinner stays at "-".
        /// </summary>
        private void RefreshScanningScreen(string language, int frameNumber)
        {
            string scanInProgress = "";

            if (m_MenuBridge.IsCurrentlyScanningGetter())
            {
                switch (frameNumber % 4)
                {
                    case 0: scanInProgress = "Scan - "; break;
                    // Verbatim strings keep the backslash literal, so the four frames read "-",
                    // "\", "|" and "/".
                    case 1: scanInProgress = @"Scan \ "; break;
                    case 2: scanInProgress = @"Scan | "; break;
                    case 3: scanInProgress = @"Scan / "; break;
                }
            }
            else
            {
                scanInProgress = "Scan - ";
            }

            scanInProgress += string.Format("({0:D2}/{1:D2})", m_MenuBridge.ScannedHolsterCurrentIndexGetter(), m_MenuBridge.NumberOfScannedHolsterGetter());

            m_HolsterScanningHeader.Msg = scanInProgress;
            m_HolsterScanningBody.Msg = m_MenuBridge.ScannedHolsterCurrentIdGetter() ?? "";
        }

        /// <summary>
        /// As in BuildHolsterGroup, targets are built before the components that link to them.
        /// </summary>
        private void BuildHolsterScanningGroup(MenuPageBuilder builder, string initialLanguage)
        {
            var scanningPage = new DisplayScreen(false);
            var pairingInProgressPage = new DisplayScreen(false);
            var pairingCompletePage = new DisplayScreen(false);
            var pairingFailedPage = new DisplayScreen(false);
            var errorPage = new DisplayScreen(false);


            m_HolsterScanningHeader = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "Scan - (00/00)");
            scanningPage.Add(0, 0, m_HolsterScanningHeader);
            scanningPage.Add(0, 14, new DisplayIconItem(DisplayIconItem.Status.EDIT_SETTING));
            m_HolsterScanningBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            scanningPage.Add(1, 0, m_HolsterScanningBody);


            m_HolsterPairingInProgressHeader = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "Pairing...");
            pairingInProgressPage.Add(0, 0, m_HolsterPairingInProgressHeader);
            m_HolsterPairingInProgressBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            pairingInProgressPage.Add(1, 0, m_HolsterPairingInProgressBody);


            m_HolsterPairingCompleteHeader = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "Paired");
            pairingCompletePage.Add(0, 0, m_HolsterPairingCompleteHeader);
            m_HolsterPairingCompleteBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            pairingCompletePage.Add(1, 0, m_HolsterPairingCompleteBody);


            m_HolsterPairingFailedHeader = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "Pairing Failed");
            pairingFailedPage.Add(0, 0, m_HolsterPairingFailedHeader);
            m_HolsterPairingFailedBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
            pairingFailedPage.Add(1, 0, m_HolsterPairingFailedBody);

            // The error screen has fixed text, with no refresh method.
            errorPage.Add(0, 0, new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "Scanner Error"));
            errorPage.Add(1, 0, new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "Unable to Scan"));


            var goBackComponent = builder.BuildGoBackComponent();

            var errorComponent = builder.AddDisplay(errorPage)
                                        .LinkMenuInteractionToComponent(MenuInteraction.SelectButtonPressed, goBackComponent)
                                        .Build();

            // This group adds the same shared Bluetooth-off screen; select from it, like select
            // from the error screen, goes back.
            var bluetoothOffComponent = builder.AddDisplay(m_BluetoothOffScreen)
                                             .LinkMenuInteractionToComponent(MenuInteraction.SelectButtonPressed, goBackComponent)
                                             .Build();

            // After a success, the screen stays 3000 ms and then goes back; a failure instead
            // moves on to the wrap-around component.
            var pairingCompleteComponent = builder.AddDisplay(pairingCompletePage, this.RefreshPairingCompleteScreen)
                                                  .ActivateTimedTransition(3000)
                                                  .LinkMenuInteractionToComponent(MenuInteraction.DelayedMenuTransition, goBackComponent)
                                                  .LinkMenuInteractionToComponent(MenuInteraction.BluetoothDisabled, bluetoothOffComponent)
                                                  .Build();

            var wrapAroundBuilder = builder.BuildWrapAroundComponent();

            var pairingFailedComponent = builder.AddDisplay(pairingFailedPage, this.RefreshPairingFailedScreen)
                                                .ActivateTimedTransition(3000)
                                                .LinkMenuInteractionToComponent(MenuInteraction.DelayedMenuTransition, wrapAroundBuilder)
                                                .LinkMenuInteractionToComponent(MenuInteraction.BluetoothDisabled, bluetoothOffComponent)
                                                .Build();

            // Entering this screen calls StartPairingOnCurrentIndex. Success, failure and
            // Bluetooth loss events pick the next screen, and the builder marks it uncancellable.
            var pairingInProgressComponent = builder.AddDisplay(pairingInProgressPage, this.RefreshPairingInProgressScreen)
                                                    .ActivateAnimation()
                                                    .ActivateOnEnterAction(m_MenuBridge.StartPairingOnCurrentIndex)
                                                    .LinkMenuInteractionToComponent(MenuInteraction.BluetoothPairingSucceed, pairingCompleteComponent)
                                                    .LinkMenuInteractionToComponent(MenuInteraction.BluetoothPairingFailed, pairingFailedComponent)
                                                    .LinkMenuInteractionToComponent(MenuInteraction.BluetoothDisabled, bluetoothOffComponent)
                                                    .ActivateStayAliveComponent()
                                                    .MakeUncancellable()
                                                    .Build();

            // Entering scanning starts a fresh scan and leaving it calls StopBleScan. Menu steps
            // through results, and select leads to pairing only when
            // IsCurrentBluetoothScanIndexValid returns true.
            builder.AddDisplay(scanningPage, this.RefreshScanningScreen)
                   .LinkMenuInteractionToConditionalComponent(MenuInteraction.SelectButtonPressed, pairingInProgressComponent, m_MenuBridge.IsCurrentBluetoothScanIndexValid)
                   .LinkMenuInteractionToAction(MenuInteraction.MenuButtonPressed, m_MenuBridge.NextScanIndex)
                   .LinkMenuInteractionToComponent(MenuInteraction.BluetoothScannerError, errorComponent)
                   .LinkMenuInteractionToComponent(MenuInteraction.BluetoothDisabled, bluetoothOffComponent)
                   .ActivateOnEnterAction(this.StartBluetoothScanRoutine)
                   .ActivateOnExitAction(m_MenuBridge.StopBleScan)
                   .ActivateStayAliveComponent()
                   .ActivateAnimation()
                   .Build();
        }

        #endregion

        /// <summary>
        /// This group holds only the Bluetooth-off screen, from which select goes back.
        /// </summary>
        private void BuildHolsterOffGroup(MenuPageBuilder builder, string initialLanguage)
        {
            var goBackComponent = builder.BuildGoBackComponent();
            var bluetoothOffComponent = builder.AddDisplay(m_BluetoothOffScreen)
                                               .LinkMenuInteractionToComponent(MenuInteraction.SelectButtonPressed, goBackComponent)
                                               .Build();
        }
    }
}
