/*
 * Runs the QR scan menu page as a small state machine of display components: a blinking
 * in-progress screen, a success screen, and two failure screens that share one layout. Scan events
 * (succeed, fail, cancel, start) move the page between these screens. The route taken on a failure
 * depends on whether a persistent scan is still running, meaning one whose mode has the wearer-ID
 * or initial-setup flag. Persistent failures loop back to the scanning screen, while other
 * failures time out to the go-back component. Page enter and exit are reported through the
 * visibility callback.
 */
using Ion.Services.Core.PerceptServices.Bwc2025Menu;
using Ion.Services.Core.PerceptServices.QrCodeHelper.Interfaces;
using System;
using Ion.Services.Core.PerceptServices.Bwc2025Menu.Interfaces;
using Ion.Services.Core.Oled;
using static Ion.Services.Core.Oled.DisplayIconItem;

namespace Ion.Services.Core.PerceptServices.Bwc2025Menu.Pages
{
    internal class Bwc2025QrScanPage : MenuPageBase
    {
        /// <summary>
        /// Delay passed to the timed transitions of the success and failure screens before they
        /// move on.
        /// </summary>
        const int SCAN_RESULT_WAIT_MS = 3000;

        readonly DisplayIconItem m_QrScanIcon;
        readonly DisplayTextItem m_QrScanInProgressBody;
        readonly DisplayTextItem m_QrScanFailedBody;

        /// <summary>
        /// Kept so that ShowSpecificComponent can force the page back to the scanning screen.
        /// </summary>
        readonly IMenuComponent m_QrScanInProgressComponent;

        readonly Action<bool> m_VisibilityChanged;
        /// <summary>
        /// When false, both the scanning component and the looping failure component are built as
        /// uncancellable.
        /// </summary>
        readonly bool m_IsManualScan;

        bool IsWearerIdRequired()
        {
            return m_MenuBridge.CurrentQrScanModeGetter().HasFlag(QrCodeScanMode.WearerIdRequired);
        }

        /// <summary>
        /// True only while a scan is running in a mode flagged WearerIdRequired or InitialSetup.
        /// Such scans keep the page cycling between failure and scanning instead of timing out.
        /// </summary>
        bool IsPersistentScanRunning()
        {
            var scanMode = m_MenuBridge.CurrentQrScanModeGetter();
            return m_MenuBridge.IsQrScanInProgressGetter() &&
                   (scanMode.HasFlag(QrCodeScanMode.WearerIdRequired) || scanMode.HasFlag(QrCodeScanMode.InitialSetup));
        }

        /// <summary>
        /// The body prefers "Initial Setup" over "ID Required" and is cleared when neither flag is
        /// set.
        /// </summary>
        void RefreshScanningScreen(string language, int frameNumber)
        {
            m_QrScanIcon.Icon = GetQrScanIcon(frameNumber);

            var isInitialSetup = m_MenuBridge.CurrentQrScanModeGetter().HasFlag(QrCodeScanMode.InitialSetup);
            m_QrScanInProgressBody.Msg = isInitialSetup ? "Initial Setup" : (IsWearerIdRequired() ? "ID Required" : string.Empty);
        }

        /// <summary>
        /// Blinks the icon with a period of four frames: frames 0 and 1 show the QR icon, and
        /// frames 2 and 3 show none. For example, frame 5 gives 5 % 4 = 1, so the icon is shown.
        /// </summary>
        private static Status GetQrScanIcon(int frameNumber)
        {
            if (frameNumber % 4 <= 1)
            {
                return Status.QR_CODE;
            }
            return Status.None;
        }

        void RefreshFailedScreen(string language, int frameNumber)
        {
            var (stopReason, failureReason) = m_MenuBridge.LastQrCodeFailureGetter();
            m_QrScanFailedBody.Msg = GetFailureReasonDisplay(stopReason, failureReason);
        }

        /// <summary>
        /// Only the InvalidQrCode stop reason looks at the failure reason. Timeout and Dispose get
        /// their own text, and any other stop reason collapses to "Scan Failed".
        /// </summary>
        static string GetFailureReasonDisplay(QrCodeStopReason stopReason, QrCodeFailureReason failureReason)
        {
            if (stopReason == QrCodeStopReason.Timeout) return "Timeout";
            if (stopReason == QrCodeStopReason.Dispose) return "Scan Stopped";
            if (stopReason != QrCodeStopReason.InvalidQrCode) return "Scan Failed";

            switch (failureReason)
            {
                case QrCodeFailureReason.BadFormat: return "Bad Format";
                case QrCodeFailureReason.BadId: return "Bad ID";
                case QrCodeFailureReason.BadOfficer: return "Bad Officer";
                case QrCodeFailureReason.BadPassword: return "Bad Password";
                case QrCodeFailureReason.BadOemId: return "Bad OEM ID";
                case QrCodeFailureReason.BadLanguage: return "Bad Language";
                case QrCodeFailureReason.BadWifi: return "Bad WiFi";
                case QrCodeFailureReason.BadWifiPassword: return "Invalid Password";
                case QrCodeFailureReason.BadApn: return "Bad APN";
                case QrCodeFailureReason.BadCloud: return "Bad Cloud";
                // Several failure reasons share one label from here on, so the screen cannot tell
                // them apart.
                case QrCodeFailureReason.BadSilentMode:
                case QrCodeFailureReason.BadWearerInfo:
                case QrCodeFailureReason.BadConfig: return "Bad Config";
                case QrCodeFailureReason.SaveParamsFailed:
                case QrCodeFailureReason.SetParamsFailed: return "Apply Failed";
                case QrCodeFailureReason.ConfigError:
                case QrCodeFailureReason.UnsupportedParam: return "Config Error";
                case QrCodeFailureReason.BadKey: return "Bad Key";
                case QrCodeFailureReason.WearerIdQrRequired: return "Scan ID QR";
                // Any failure reason not listed above shows "Invalid Code".
                default: return "Invalid Code";
            }
        }

        public Bwc2025QrScanPage(IMenuBridge menuBridge, string initialLanguage, Action goBackFunction, Action<bool> visibilityChanged, bool isManualScan = false)
            : base(menuBridge, MenuInteraction.None, goBackFunction)
        {
            m_VisibilityChanged = visibilityChanged;
            m_IsManualScan = isManualScan;

            var pageBuilder = new MenuPageBuilder(BaseComponentTransition, TriggerGoBack);

            var scanMsgScreen = new DisplayScreen();
            var scanSuccessScreen = new DisplayScreen();
            var scanFailedScreen = new DisplayScreen();

            {
                var scanningTitleItem = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 12, "Scanning QR");
                scanMsgScreen.Add(0, 0, scanningTitleItem);
                // The title is padded to 12 columns, so the icon sits at column 12 and the two
                // spaces at column 14 fill the row out to the width of 16 used elsewhere.
                m_QrScanIcon = new DisplayIconItem(Status.QR_CODE);
                scanMsgScreen.Add(0, 12, m_QrScanIcon);
                scanMsgScreen.Add(0, 14, new DisplayTextItem("  "));
                m_QrScanInProgressBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
                scanMsgScreen.Add(1, 0, m_QrScanInProgressBody);
            }
            {
                var scanningTitleItem = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "Scan OK");
                scanSuccessScreen.Add(0, 0, scanningTitleItem);
                // The success body stays blank, because this screen has no refresh callback.
                var scanSucessItem = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
                scanSuccessScreen.Add(1, 0, scanSucessItem);
            }
            {
                var scanningTitleItem = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "Scan Failed");
                scanFailedScreen.Add(0, 0, scanningTitleItem);
                m_QrScanFailedBody = new DisplayTextItem(true, AutoPadStyle.PaddingSpacesRight, 16, "");
                scanFailedScreen.Add(1, 0, m_QrScanFailedBody);
            }

            // Components are built and pushed in dependency order: each target (go-back, success,
            // then failure) exists before the components that link to it.
            var goBackComponent = pageBuilder.BuildGoBackComponent();
            m_ComponentStack.Push(goBackComponent);

            // After the wait, the success screen goes to the go-back component. A new
            // QrCodeScanStarted, wired at the end of the constructor, sends it back to scanning.
            var scanSucessComponent = pageBuilder.AddDisplay(scanSuccessScreen, null)
                .ActivateTimedTransition(SCAN_RESULT_WAIT_MS)
                .LinkMenuInteractionToComponent(MenuInteraction.DelayedMenuTransition, goBackComponent)
                .Build();
            m_ComponentStack.Push(scanSucessComponent);

            // Terminal failure screen: it times out to go-back, but a late QrCodeScanSucceed still
            // switches it to the success screen.
            var scanFailedToTimeoutComponent = pageBuilder.AddDisplay(scanFailedScreen, RefreshFailedScreen)
                .ActivateTimedTransition(SCAN_RESULT_WAIT_MS)
                .LinkMenuInteractionToComponent(MenuInteraction.DelayedMenuTransition, goBackComponent)
                .LinkMenuInteractionToComponent(MenuInteraction.QrCodeScanSucceed, scanSucessComponent)
                .Build();
            m_ComponentStack.Push(scanFailedToTimeoutComponent);

            // Failure screen for persistent scans. When its timer fires it returns to scanning
            // (wired at the end). A further failure after the persistent scan has stopped moves it
            // to the terminal failure screen, and a cancellation goes back.
            var scanFailedComponent = pageBuilder.AddDisplay(scanFailedScreen, RefreshFailedScreen)
                .ActivateTimedTransition(SCAN_RESULT_WAIT_MS)
                .LinkMenuInteractionToComponent(MenuInteraction.QrCodeScanSucceed, scanSucessComponent)
                .LinkMenuInteractionToConditionalComponent(MenuInteraction.QrCodeScanFailed, scanFailedToTimeoutComponent,
                    delegate { return !IsPersistentScanRunning(); })
                .LinkMenuInteractionToComponent(MenuInteraction.QrCodeScanCancelled, goBackComponent)
                .ActivateStayAliveComponent()
                .MakeUncancellable(delegate { return !m_IsManualScan; })
                .Build();
            m_ComponentStack.Push(scanFailedComponent);

            // Each QrCodeScanFailed is routed by two complementary conditions. For example, a
            // failed scan in InitialSetup mode that is still running goes to the looping failure
            // screen; any other failure goes to the terminal one.
            m_QrScanInProgressComponent = pageBuilder.AddDisplay(scanMsgScreen, RefreshScanningScreen)
                .LinkMenuInteractionToComponent(MenuInteraction.QrCodeScanSucceed, scanSucessComponent)
                .LinkMenuInteractionToConditionalComponent(MenuInteraction.QrCodeScanFailed, scanFailedComponent, IsPersistentScanRunning)
                .LinkMenuInteractionToConditionalComponent(MenuInteraction.QrCodeScanFailed, scanFailedToTimeoutComponent,
                    delegate { return !IsPersistentScanRunning(); })
                .LinkMenuInteractionToComponent(MenuInteraction.QrCodeScanCancelled, goBackComponent)
                .ActivateAnimation()
                .ActivateStayAliveComponent()
                .MakeUncancellable(delegate { return !m_IsManualScan; })
                .Build();
            // The links back into the scanning component are added below through casts to
            // Components.MenuComponent, because this component did not yet exist when the earlier
            // ones were built. A component of another type would make the cast throw
            // InvalidCastException.
            m_ComponentStack.Push(m_QrScanInProgressComponent);

            ((Components.MenuComponent)scanFailedComponent).AddMenuComponent(MenuInteraction.DelayedMenuTransition, m_QrScanInProgressComponent);
            ((Components.MenuComponent)scanFailedComponent).AddMenuComponent(MenuInteraction.QrCodeScanStarted, m_QrScanInProgressComponent);

            ((Components.MenuComponent)scanFailedToTimeoutComponent).AddMenuComponent(MenuInteraction.QrCodeScanStarted, m_QrScanInProgressComponent);
            ((Components.MenuComponent)scanSucessComponent).AddMenuComponent(MenuInteraction.QrCodeScanStarted, m_QrScanInProgressComponent); 
        }

        /// <summary>
        /// Ignores id and always forces the scanning component, whichever component is current.
        /// </summary>
        public override void ShowSpecificComponent(SpecificComponentId id)
        {
            ForceCurrentComponent(m_QrScanInProgressComponent);
        }

        /// <summary>
        /// Visibility is reported before the base enter logic runs, and exit mirrors this with
        /// false.
        /// </summary>
        public override void OnPageEnter()
        {
            m_VisibilityChanged(true);
            base.OnPageEnter();
        }

        public override void OnPageExit()
        {
            m_VisibilityChanged(false);
            base.OnPageExit();
        }
    }
}
