/*
 * Function-key scenario identifiers, implicitly numbered from ResetConfig = 0 through
 * ToggleEventRecording = 13, then the Bwc2025 button scenarios from 14 up to Bwc2025TransportMode
 * = 23.
 */
namespace Ion.Services.Core.Common
{
    public enum PerceptFKScenarios
    {
        ResetConfig = 0,
        Oled,
        Snapshot,
        Flashlight,
        EventRecording,
        ContinuousRecording,
        ContinuousRecordingStop,
        BluetoothPairing,
        BatteryTransport,
        ApnQrCode,
        Privacy,
        DockingMode,
        ToggleMuteAudio,
        ToggleEventRecording,

        // BWC 2025 Button Scenarios
        Bwc2025MenuButtonPressed,
        Bwc2025MenuButtonHold,
        Bwc2025SelectButtonPressed,
        Bwc2025SelectButtonHold,
        Bwc2025FunctionButtonPressed,
        Bwc2025FunctionButtonHold,
        Bwc2025PowerButtonPressed,
        Bwc2025MainButtonPressed,
        Bwc2025MainButtonHold,
        /// <summary>
        /// Values are positional, so adding a member before this one shifts its number and every
        /// later one.
        /// </summary>
        Bwc2025TransportMode,
    }
}
