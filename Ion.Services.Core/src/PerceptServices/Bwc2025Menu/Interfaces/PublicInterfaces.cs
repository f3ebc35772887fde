using Ion.Framework;
using Ion.Services.Core.Common;
using Ion.Services.Core.Oled;
using Ion.Services.Core.PerceptServices.Bwc2025Menu.Interfaces;
using Ion.Services.Core.PerceptServices.QrCodeHelper.Interfaces;
using System;

namespace Ion.Services.Core.PerceptServices.Bwc2025Menu.Interfaces
{
    /// <summary>
    /// Top-level menu driven from the main thread; user input arrives only through
    /// HandleMenuInteraction.
    /// </summary>
    internal interface IBwcMenu
    {
        // Triggered from main thread, most likely with a ion signal, to handle all user interaction
        void HandleMenuInteraction(MenuInteraction interaction);

        /// <summary>
        /// Allow to request a switch to the QR scan mode from an external class.
        /// It should really be only called during the initial setup transition!!!!!!
        /// </summary>
        void ShowQrScanPage();

        void ChangeLanguage(string language);
        void SetContrastPercent(uint contrastPercent);
        
        // Notification manager method, automatically triggered by the various app code
        void PushLowBatteryNotification();
        void PushRecordingStartNotification();
        void PushRecordingStopNotification();
        void PushFactoryDefaultNotification();
        
        // Orientation change support
        void ChangeOrientation(Orientation orientation);

        /// <summary>
        /// This function does not trigger a menu interaction! Effectively it will wakeup the screen (if it was powered down), however
        /// it will not actualy trigger an animation or internal menu internal animation frame restart.
        /// </summary>
        void WakeUpScreen();
    }



    /// <summary>
    /// The menu's only route to device services: actions that change state, plus getters the pages
    /// read when they render.
    /// </summary>
    internal interface IMenuBridge
    {
        // Qr scan support
        void StartQrScan();
        void ForceStopQrScanIfStillRunning();

        // BT scan / Pairing support
        void ResetCurrentScanIndex();
        void StartBleScan();
        void StopBleScan();
        void ResetCurrentPairIndex();
        void StartPairingOnCurrentIndex();
        void StartUnpairingOnCurrentIndex();
        void NextScanIndex();
        void NextPairIndex();

        // Settings menu support
        void NextContrastOption();
        void NextLedIntensityTopOption();
        void NextLedIntensityFrontOption();
        void ToggleBluetooth();

        // Holster menu support
        void RefreshCurrentHolster();
        void RefreshHolsterList();

        // Transport mode support
        void EnableTransportMode();

        // Grooming menu support
        void ResetMetadataIndex();
        void NextMetadataIndex();

        // Evidence snapshot
        void TakeSnapshot();

        // Video tagging support
        void ResetVideoTagIndex();
        void NextTagIndex();
        void TagCurrentIndex();

        // LiveStreaming support
        void ToggleFlashlight();
        void ToggleMute();
        void ToggleCovert();

        // Haptics and Speaker volume support
        void NextHapticLevelOption();
        void NextSpeakerVolumeLevelOption();

        // Haptics pattern presenter
        void SendHapticsFeedback(PredifinedHapticsPattern pattern);

        // Network informations
        string LteConnectionMenuGetter(string language);
        string LteCarrierMenuGetter();
        string LteIpMenuGetter();
        string LteImeiMenuGetter();
        string LteSimIdMenuGetter();
        string LteEnabledMenuGetter(string language);
        string WifiIpMenuGetter();
        string WifiConnectionStatusMenuGetter(string language);
        string WifiMac();
        string WifiSsid();
        string WifiSignal(string language);
        string WifiEnabled(string language);
        string EthernetConnectionStatusMenuGetter(string language);
        string EthernetIpMenuGetter();
        string EthernetMacMenuGetter();
        string EthernetDnsMenuGetter();
        string EthernetGatewayMenuGetter();
        string DevSerialMenuGetter();
        string DevFirmwareMenuGetter();
        string DevHardwareMenuGetter();
        string DevImageMenuGetter();
        /// <summary>
        /// Returns its values through out parameters so that one call yields both the interface
        /// name and the signal quality.
        /// </summary>
        void NetworkSignalGetter(out string networkInterface, out SignalQuality signalQuality);

        // Eault informations
        bool IsGpsLockGetter();

        // Status bar getters
        void BatteryStatusGetter(out int batteryLevel, out string batteryStatus);
        TimeSpan RecordingTimeGetter();
        uint NumberOfRecordingGetter();
        bool IsRecordingGetter();

        // Storage getters
        TimeSpan StorageUsedInfoGetter();              //Returns: TimeSpan of used storage
        RecorderGroomingMethod StorageGroomingModeGetter();

        // Holster stuff
        uint NumberOfPairedHolsterGetter();
        uint PairedHolsterCurrentIndexGetter();
        string PairedHolsterCurrentIdGetter();
        uint NumberOfScannedHolsterGetter();
        uint ScannedHolsterCurrentIndexGetter();
        string ScannedHolsterCurrentIdGetter();
        bool IsCurrentlyScanningGetter();

        // Date and time
        string CurrentTimeGetter();
        string CurrentDateGetter();

        // Oled brightness
        uint CurrentOledContrastLevel();
        uint OledContrastMaxIndex();

        // Led intensity
        uint CurrentLedIntensityTop();
        uint CurrentLedIntensityFront();
        uint LedIntensityMaxIndex();

        // Current battery state
        uint CurrentBatteryLevel();

        // Bluetooth state
        bool IsBluetoothEnabled();

        // Getters to detect critical states
        bool IsHolsterPresent();
        bool IsCurrentWeaponDrawn();
        bool IsCurrentHolsterDisconnected();
        bool IsCurrentHolsterLowBattery();
        bool IsAtLeastOneWeaponDrawn();
        bool IsAtLeastOneHolsterDisconnected();
        bool IsAtLeastOneHolsterLowBattery();

        // Check for needed scroll up arrow at page 0
        bool IsCurrentBluetoothScanIndexValid();

        // Clearance upload icon
        bool IsClearanceUploading();

        // Clearance evidence count 
        int CurrentClearanceEvidence();
        int TotalClearanceEvidence();

        // grooming page
        void GetCurrentMetadata(out string field, out string value);

        // Snapshot icon
        bool IsSnapshotRecentlyTaken();

        // Video tag name
        string GetCurrentTagName();

        // Haptic and Speaker volume levels
        uint CurrentHapticLevel();
        uint HapticLevelMaxIndex();
        uint CurrentSpeakerVolumeLevel();
        uint SpeakerVolumeLevelMaxIndex();

        // Mute state
        bool IsMuteModeEnabledGetter();

        // Covert state
        bool IsCovertModeEnabledGetter();

        // Dev mode state
        bool IsDevModeEnabledGetter();

        // initial setup getter
        bool IsInitialSetupNeededGetter();

        // orientation calibration getter
        bool IsOrientationCalibratedGetter();

        bool IsQrScanInProgressGetter();
        QrCodeScanMode CurrentQrScanModeGetter();

        (QrCodeStopReason reason, QrCodeFailureReason failureReason) LastQrCodeFailureGetter();

        string CurrentWearerIdGetter();

    }

    /// <summary>
    /// One on-screen element; the page asks it about animation, delayed transitions and cancel
    /// rules before it moves on.
    /// </summary>
    internal interface IMenuComponent : IDisposable
    {
        void OnMenuEnter();
        void OnMenuExit();
        /// <summary>
        /// The out flag reports whether the interaction made the component change, so the caller
        /// can act on that.
        /// </summary>
        void TriggerInteraction(MenuInteraction interaction, out bool userInteractionChangedComponent);
        /// <summary>
        /// frameNumber selects the animation frame for components where HasAnimation is true.
        /// </summary>
        DisplayScreen GetDisplay(string language, int frameNumber);

        bool HasAnimation();
        /// <summary>
        /// When true, transistionMs gives the delay in milliseconds before a DelayedMenuTransition
        /// fires.
        /// </summary>
        bool HasDelayedMenuTransistion(out int transistionMs);

        bool IsStayActiveComponent();
        /// <summary>
        /// An uncancellable component should not be left when the user goes back.
        /// </summary>
        bool IsUncancellable();

        bool IsComponentContainer();

        void SignalGoBack();
    }

    internal enum SpecificComponentId
    {
        None,

        DefaultComponent,

        StartRecording,

        TimerRecording,

        StopRecording,

        Identify
    }

    internal interface IMenuPage
    {
        DisplayScreen GetDisplayScreen(string language, int frameNumber);

        void PropagateUserInteraction(MenuInteraction menuInteraction, out bool userInteractionChangedComponent);

        void OnPageEnter();
        void OnPageExit();

        bool PresentComponentHasAnimation();
        /// <summary>
        /// Passes the question to the component currently shown, with the same out contract.
        /// </summary>
        bool PresentComponentHasDelayedMenuTransistion(out int TransistionMs);

        bool PresentComponentIsStayActiveComponent();
        bool PresentComponentIsUncancellable();

        // Component showing function
        void ShowSpecificComponent(SpecificComponentId id);
    }
}

namespace Ion.Services.Core.PerceptServices.Bwc2025Menu
{
    internal delegate void RefreshDisplayDelegate(string language, int frameNumber);

    internal delegate void ComponentTransitionRequestDelegate(IMenuComponent component);
    /// <summary>
    /// focusLost reports whether going back took focus away from the current container.
    /// </summary>
    internal delegate void GoBackFunctionDelegate(out bool focusLost);

    public enum MenuInactivityMode
    {
        CleanAndClose,
        ShowDimmedRecTimerPage,
        CloseAndStayActive = ShowDimmedRecTimerPage,
    }

    public enum MenuMode {
        IdleMode,
        HomeMenuMode,
        ActiveMode
    }

    /// <summary>
    /// Input events and internal events share one enum, so a component handles both through the
    /// same TriggerInteraction path.
    /// </summary>
    public enum MenuInteraction
    {
        None,
        MenuButtonPressed,           // Actual user key presses
        SelectButtonPressed,
        FunctionButtonPressed,
        PowerButtonPressed,
        MenuButtonHold,
        SelectButtonHold,
        FunctionButtonHold,
        MainButtonPress,
        DelayedMenuTransition,       // Animation request
        QrCodeScanSucceed,           // QrCodeSucess
        QrCodeScanFailed,            // QrCodeHelper-generated events surfaced in the menu
        BluetoothDisabled,           // BT-services-generated events surfaced in the menu
        BluetoothScannerError,       // Only useful when BT is off
        BluetoothPairingSucceed,
        BluetoothPairingFailed,
        MenuActionAskForComponentChange,
        QrCodeScanCancelled,
        QrCodeScanStarted            // QrCodeHelper-generated event surfaced in the menu
    }
}
