/*
 * Names the function-key scenarios, each with a fixed integer value; IBodyCamService.OnFKScenario
 * takes one of them.
 */
namespace Ion.Services.Core
{
    public enum BCFKScenarios
    {
        ResetConfig = 0,
        Oled = 1,
        Snapshot = 2,
        Flashlight = 3,
        EventRecording = 4,
        ContinuousRecording = 5,
        ContinuousRecordingStop = 6,
        BluetoothPairing = 7,
        BatteryTransport = 8,
        ApnQrCode = 9,
        Privacy = 10,
        DockingMode = 11,
        ToggleMuteAudio = 12,
        ToggleEventRecording = 13,
        /// <summary>
        /// Values 14 to 23 name press and hold events of the Bwc2025 buttons, plus its transport
        /// mode; the power button has a press value but no hold value.
        /// </summary>
        Bwc2025MenuButtonPressed = 14,
        Bwc2025MenuButtonHold = 15,
        Bwc2025SelectButtonPressed = 16,
        Bwc2025SelectButtonHold = 17,
        Bwc2025FunctionButtonPressed = 18,
        Bwc2025FunctionButtonHold = 19,
        Bwc2025PowerButtonPressed = 20,
        Bwc2025MainButtonPressed = 21,
        Bwc2025MainButtonHold = 22,
        Bwc2025TransportMode = 23,
    }
}
