using System;
using Ion.Framework;
using Ion.Services.Core.Oled;

namespace Ion.Services.Core.BodyCamService.Bwc2025Menu.Interfaces;

/// <summary>
/// None is 0, the default for "no specific component".
/// </summary>
internal enum SpecificComponentId
{
    None = 0,
    DefaultComponent,
    StartRecording,
    StopRecording
}

internal interface IMenuComponent : IDisposable
{
    /// <summary>
    /// OnMenuEnter and OnMenuExit are hooks for the component gaining and losing focus in the menu.
    /// </summary>
    void OnMenuEnter();
    void OnMenuExit();

    /// <summary>
    /// Allows external stimuli to be passed the the component.
    /// </summary>
    /// <param name="interaction">The external stimuli. Strongly typed.</param>
    void TriggerInteraction(MenuInteraction interaction, out bool userInteractionChangedComponent);

    /// <summary>
    /// frameNumber selects the animation frame when HasAnimation returns true.
    /// </summary>
    DisplayScreen GetDisplay(string language, int frameNumber);

    bool HasAnimation();
    /// <summary>
    /// When true, transistionMs gives the wait before the menu moves on by itself.
    /// </summary>
    bool HasDelayedMenuTransistion(out int transistionMs);
    /// <summary>
    /// Stay-active components keep the screen from going back to idle.
    /// </summary>
    bool IsStayActiveComponent();
    /// <summary>
    /// Uncancellable components ignore go-back requests.
    /// </summary>
    bool IsUncancellable();

    /// <summary>
    /// Containers hold child components and pass interactions on to them.
    /// </summary>
    bool IsComponentContainer();

    /// <summary>
    /// Asks the component to go back.
    /// </summary>
    void SignalGoBack();
}

internal interface IMenuPage
{
    /// <summary>
    /// Renders the component shown on the page, in the given language and frame.
    /// </summary>
    DisplayScreen GetDisplayScreen(string language, int frameNumber);

    /// <summary>
    /// Passes the interaction to the present component and reports whether focus changed.
    /// </summary>
    void PropagateUserInteraction(MenuInteraction menuInteraction,
                                  out bool userInteractionChangedComponent);

    void OnPageEnter();
    void OnPageExit();

    /// <summary>
    /// These methods pass through the queries about the component shown now.
    /// </summary>
    bool PresentComponentHasAnimation();
    bool PresentComponentHasDelayedMenuTransistion(out int TransistionMs);
    bool PresentComponentIsStayActiveComponent();
    bool PresentComponentIsUncancellable();

    /// <summary>
    /// Jumps straight to a component such as StartRecording, no matter where the page is.
    /// </summary>
    void ShowSpecificComponent(SpecificComponentId id);
}

/// <summary>
/// The entry point for button presses and pushed notifications on the menu.
/// </summary>
internal interface IBwcMenu
{
    void HandleMenuInteraction(MenuInteraction interaction);
    void ChangeLanguage(string language);
    /// <summary>
    /// Scales the display contrast.
    /// </summary>
    void SetContrastDivider(uint contrastDivider);

    void PushLowBatteryNotification();
    void PushRecordingStartNotification();
    void PushRecordingStopNotification();
    void PushFactoryDefaultNotification();

    /// <summary>
    /// Flips the screen between the two orientations.
    /// </summary>
    void ChangeOrientation(Orientation orientation);

    // Called to forcibly wake up the screen
    void WakeUpScreen();
}

internal interface IMenuBridge
{
    #region Can be triggered by UI
    /// <summary>
    /// The scan runs until it finishes; ForceStopQrScanIfStillRunning stops it early.
    /// </summary>
    void StartQrScan();
    void ForceStopQrScanIfStillRunning();

    /// <summary>
    /// The Reset methods set the index back to the first entry before a new scan or listing.
    /// </summary>
    void ResetCurrentScanIndex();

    /// <summary>
    /// The scan fills the list that NextScanIndex walks.
    /// </summary>
    void StartBleScan();
    void StopBleScan();

    /// <summary>
    /// Start walking the paired holsters from their first entry again.
    /// </summary>
    void ResetCurrentPairIndex();

    /// <summary>
    /// ! Should be called only on a completed scan to avoid race condition.
    /// In addition, this operation is a blocking operation. Should be called in a thread.
    /// </summary>
    void StartPairingOnCurrentIndex();

    /// <summary>
    /// ! Should be called only on a completed scan to avoid race condition.
    /// In addition, this operation is a blocking operation. Should be called in a thread.
    /// </summary>
    void StartUnpairingOnCurrentIndex();


    /// <summary>
    /// Each Next method moves to the next entry or option, usually in a cycle.
    /// </summary>
    void NextScanIndex();

    void NextPairIndex();

    /// <summary>
    /// Steps through the contrast levels, up to OledContrastMaxIndex.
    /// </summary>
    void NextContrastOption();

    /// <summary>
    /// Steps through the top LED levels, up to LedIntensityMaxIndex.
    /// </summary>
    void NextLedIntensityTopOption();

    void NextLedIntensityFrontOption();

    /// <summary>
    /// Toggle methods switch the state both ways.
    /// </summary>
    void ToggleBluetooth();

    /// <summary>
    /// Refreshes the status of the holster at the current index.
    /// </summary>
    void RefreshCurrentHolster();

    /// <summary>
    /// Rebuilds the holster list from the paired holsters.
    /// </summary>
    void RefreshHolsterList();

    /// <summary>
    /// Puts the device into transport mode.
    /// </summary>
    void EnableTransportMode();

    /// <summary>
    /// Start the metadata walk from the first field again.
    /// </summary>
    void ResetMetadataIndex();

    void NextMetadataIndex();

    /// <summary>
    /// IsSnapshotRecentlyTaken tells the UI when a snapshot has been taken.
    /// </summary>
    void TakeSnapshot();

    /// <summary>
    /// Start the video tag walk from the first tag again.
    /// </summary>
    void ResetVideoTagIndex();

    void NextTagIndex();

    /// <summary>
    /// Applies the tag at the current index to the recording.
    /// </summary>
    void TagCurrentIndex();

    void ToggleFlashlight();

    void ToggleMute();

    void ToggleDoNotDisturb();

    /// <summary>
    /// Steps through the haptic levels, up to HapticLevelMaxIndex.
    /// </summary>
    void NextHapticLevelOption();

    /// <summary>
    /// Steps through the volume levels, up to SpeakerVolumeLevelMaxIndex.
    /// </summary>
    void NextSpeakerVolumeLevelOption();

    #endregion Can be triggered by UI

    #region UI Bind methods

    /// <summary>
    /// Getters that take language return localized text; the others return raw values.
    /// </summary>
    string LteConnectionMenuGetter(string language);
    string LteCarrierMenuGetter();
    string LteIpMenuGetter();
    string LteImeiMenuGetter();
    string LteSimIdMenuGetter();
    string LteEnabledMenuGetter(string language);

    /// <summary>
    /// Binds the Wi-Fi screen fields.
    /// </summary>
    string WifiIpMenuGetter();
    string WifiConnectionStatusMenuGetter(string language);
    string WifiMac();
    string WifiSsid();
    string WifiSignal(string language);
    string WifiEnabled(string language);

    /// <summary>
    /// Binds the Ethernet screen fields.
    /// </summary>
    string EthernetConnectionStatusMenuGetter(string language);
    string EthernetIpMenuGetter();
    string EthernetMacMenuGetter();
    string EthernetDnsMenuGetter();
    string EthernetGatewayMenuGetter();

    /// <summary>
    /// Binds the device information screen fields.
    /// </summary>
    string DevSerialMenuGetter();
    string DevFirmwareMenuGetter();
    string DevHardwareMenuGetter();
    string DevImageMenuGetter();

    /// <summary>
    /// Multi-interface method. Will retrieve the interface used between cellular, ethernet or wifi
    /// and will fetch appropriate signal quality
    /// </summary>
    void NetworkSignalGetter(out string networkInterface, out SignalQuality signalQuality);

    /// <summary>
    /// True once the GPS has a position fix.
    /// </summary>
    bool IsGpsLockGetter();

    /// <summary>
    /// Get Battery level (0 - 100) and string battery status ("normal", "notcharging", "low", "healthunhealthy")
    /// </summary>
    void BatteryStatusGetter(out int batteryLevel, out string batteryStatus);

    /// <summary>
    /// Elapsed time of the recording in progress.
    /// </summary>
    TimeSpan RecordingTimeGetter();
    /// <summary>
    /// Number of recordings.
    /// </summary>
    uint NumberOfRecordingGetter();
    /// <summary>
    /// Tells whether a recording is in progress.
    /// </summary>
    bool IsRecordingGetter();

    /// <summary>
    /// For "Remaining ## Hours" display in the Recording Page.
    /// </summary>
    uint RemainingRecordingHoursGetter();

    /// <summary>
    /// Get the percent available on SD-card ( 27-0% ).
    /// Use when SD-card is removed or is locked.
    /// </summary>
    uint RemainingSdCardPercent();

    /// <summary>
    /// The count and current index walk the paired list; the index should stay below the count.
    /// </summary>
    uint NumberOfPairedHolsterGetter();

    uint PairedHolsterCurrentIndexGetter();

    string PairedHolsterCurrentIdGetter();

    /// <summary>
    /// The same for the scanned list; check IsCurrentBluetoothScanIndexValid before reading the id.
    /// </summary>
    uint NumberOfScannedHolsterGetter();

    uint ScannedHolsterCurrentIndexGetter();

    string ScannedHolsterCurrentIdGetter();

    /// <summary>
    /// The pairing rules above say to pair only once scanning is over.
    /// </summary>
    bool IsCurrentlyScanningGetter();

    /// <summary>
    /// Formatted for the display.
    /// </summary>
    string CurrentTimeGetter();

    string CurrentDateGetter();

    /// <summary>
    /// An index from 0 to OledContrastMaxIndex.
    /// </summary>
    uint CurrentOledContrastLevel();

    uint OledContrastMaxIndex();

    /// <summary>
    /// An index from 0 to LedIntensityMaxIndex for each LED.
    /// </summary>
    uint CurrentLedIntensityTop();

    uint CurrentLedIntensityFront();

    uint LedIntensityMaxIndex();

    /// <summary>
    /// Notably used on the PowerOff screen. Fetch the full battery level.
    /// </summary>
    uint CurrentBatteryLevel();

    /// <summary>
    /// Holster features need Bluetooth enabled.
    /// </summary>
    bool IsBluetoothEnabled();

    /// <summary>
    /// Bluetooth is used to connect to the holster peripheral. This method
    /// indicates if there is any bonded holster to this BWC. If no : return false.
    /// </summary>
    bool IsHolsterPresent();

    /// <summary>
    /// Is the current holster drawn ? (current meaning in the scanned Menu ids)
    /// </summary>
    bool IsCurrentWeaponDrawn();

    /// <summary>
    /// Is the current holster not connected anymore ? (current meaning in the scanned Menu ids)
    /// </summary>
    bool IsCurrentHolsterDisconnected();

    /// <summary>
    /// Is the current holster low battery ? (current meaning in the scanned Menu ids)
    /// </summary>
    bool IsCurrentHolsterLowBattery();

    /// <summary>
    /// Is any holster paired to this BWC drawn ?
    /// </summary>
    bool IsAtLeastOneWeaponDrawn();

    /// <summary>
    /// Is any holster not connected anymore ?
    /// </summary>

    bool IsAtLeastOneHolsterDisconnected();

    /// <summary>
    /// Is any holster low battery?
    /// </summary>
    bool IsAtLeastOneHolsterLowBattery();

    /// <summary>
    /// Indicates wether or not the current index consured by the ScannedHolsterCurrent methods
    /// are valid. True is valid
    /// </summary>
    bool IsCurrentBluetoothScanIndexValid();

    /// <summary>
    /// Check the current state of the recording/clearance.
    /// Consovate true if still uploading
    /// </summary>
    bool IsClearanceUploading();

    /// <summary>
    /// Getter for clearance % during upload
    /// </summary>
    int CurrentClearanceEvidence();

    /// <summary>
    /// Getter for clearance % during upload
    /// </summary>
    int TotalClearanceEvidence();

    /// <summary>
    /// Get the current index, or the most recent (called buffered)
    /// </summary>
    void GetCurrentMetadata(out string field, out string value);

    /// <summary>
    /// Lets the screen confirm a snapshot for a short time after it is taken.
    /// </summary>
    bool IsSnapshotRecentlyTaken();

    /// <summary>
    /// The name of the tag at the current tag index.
    /// </summary>
    string GetCurrentTagName();

    /// <summary>
    /// An index from 0 to HapticLevelMaxIndex.
    /// </summary>
    uint CurrentHapticLevel();

    uint HapticLevelMaxIndex();

    /// <summary>
    /// An index from 0 to SpeakerVolumeLevelMaxIndex.
    /// </summary>
    uint CurrentSpeakerVolumeLevel();

    uint SpeakerVolumeLevelMaxIndex();

    /// <summary>
    /// Mode flags shown on the menu.
    /// </summary>
    bool IsMuteModeEnabledGetter();

    bool IsDoNotDisturbModeEnabledGetter();

    /// <summary>
    /// Tells whether developer mode is enabled.
    /// </summary>
    bool IsDevModeEnabledGetter();


    #endregion
}
