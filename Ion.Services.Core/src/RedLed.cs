/*
 * Defines status LED identifiers, the LED pattern catalogue and the ILedManager contract used to
 * drive LED state. Both enums number their members implicitly after an explicit start, so adding a
 * member in the middle renumbers every later one. Each ends with a LAST sentinel that marks one
 * past the final real value.
 */
#region inclusions
using System;
using Ion.Services.Core.Common;

#endregion

namespace Ion.Services.Core
{
    /// <summary>
    /// STATUS_1 is 0, so LED_ID_LAST equals 4, the count of status LEDs.
    /// </summary>
    public enum LedId
    {
        LED_ID_STATUS_1 = 0,
        LED_ID_STATUS_2,
        LED_ID_STATUS_3,
        LED_ID_STATUS_4,
        LED_ID_LAST,
    }

    public enum LedPattern
    {
        /// <summary>
        /// At -1 it lies outside the valid range 0 to 30, so it cannot be confused with a real
        /// pattern.
        /// </summary>
        LED_PATTERN_INVALID = -1,

        // Off / Black
        LED_PATTERN_OFF = 0,

        // Steady
        LED_PATTERN_STEADY_GREEN,
        LED_PATTERN_STEADY_RED,
        LED_PATTERN_STEADY_ORANGE,
        LED_PATTERN_STEADY_CYAN,
        LED_PATTERN_STEADY_BLUE,
        LED_PATTERN_STEADY_YELLOW,
        LED_PATTERN_STEADY_WHITE,

        // Slow flash
        LED_PATTERN_SLOW_FLASH_GREEN,
        /// <summary>
        /// Counting on from STEADY_WHITE at 7, the slow flashes run 8 to 13 and the fast flashes 14
        /// to 18.
        /// </summary>
        LED_PATTERN_SLOW_FLASH_RED,
        LED_PATTERN_SLOW_FLASH_ORANGE,
        LED_PATTERN_SLOW_FLASH_CYAN,
        LED_PATTERN_SLOW_FLASH_YELLOW,
        LED_PATTERN_SLOW_FLASH_WHITE,

        // Fast flash
        LED_PATTERN_FAST_FLASH_GREEN,
        LED_PATTERN_FAST_FLASH_RED,
        LED_PATTERN_FAST_FLASH_ORANGE,
        LED_PATTERN_FAST_FLASH_CYAN,
        LED_PATTERN_FAST_FLASH_WHITE,

        // Combined Flash
        LED_PATTERN_SLOW_RED_GREEN,
        LED_PATTERN_SLOW_ORANGE_GREEN,
        LED_PATTERN_SLOW_FLASH_YELLOW_CYAN,
        LED_PATTERN_FAST_RED_GREEN,
        LED_PATTERN_FAST_ORANGE_GREEN,
        LED_PATTERN_FAST_RED_ORANGE,
        LED_PATTERN_FAST_RED_BLUE,
        LED_PATTERN_HEARTBEAT_BLUE,
        LED_PATTERN_HEARTBEAT_RED,
        LED_PATTERN_HEARTBEAT_WHITE,
        LED_PATTERN_SLOW_RED_BLUE,
        LED_PATTERN_SLOW_RED_ORANGE,

        /// <summary>
        /// Its value is 31, one past SLOW_RED_ORANGE at 30. Inserting, for example, a new steady
        /// colour after STEADY_WHITE would move SLOW_FLASH_GREEN from 8 to 9.
        /// </summary>
        LED_PATTERN_LAST,
    }

    /// <summary>
    /// Most state editors come in pairs that set and clear a condition: Set/Reset, Add/Remove and
    /// Start/Stop. The rest toggle a mode with an on flag or force a whole LedState.
    /// </summary>
    public interface ILedManager
        : IDisposable
    {
        /// <summary>
        /// Lowerate the LED refresh rate when a low light level is detected
        /// or if the brigthness config value is manually adjusted.
        /// </summary>        
        void UpdateLowLight(bool frameRateChange);

        /// <summary>
        /// Force a refresh of the LED State
        /// </summary>
        void Refresh();

        #region state editors

        bool BootComplete();

        bool WatchdogActivated();

        bool HardwareReloadSettings();

        bool AddStreamer();

        bool RemoveStreamer();

        bool SetIdentify();

        bool ResetIdentify();

        bool SetWatchDog();

        bool ResetWatchDog();

        bool SetFirmwareUpdate();

        bool ResetFirmwareUpdate();

        bool AddSlavesBooting();

        bool RemoveSlavesBooting();

        bool AddSlavesUnresponsive();

        bool RemoveSlavesUnresponsive();

        bool AddSlavesReady();

        bool RemoveSlavesReady();

        bool RecordingDriveDetected(bool detected);

        bool StartRecording();

        bool StopRecording();

        bool StartPreRecording();

        bool StopPreRecording();

        bool BatteryStatus(bool charging, bool charged);

        bool SetMuteAudioMode(bool on);
        bool SetSilentMode(bool on);

        bool QRCodeMode(bool on);
        /// <summary>
        /// Intensity is set per LedId, so each status LED is adjusted on its own.
        /// </summary>
        bool SetIntensity(LedId ledId, int intensity);
        void SetTransportDischargeMode(bool on);
        void SetTransportChargeMode(bool on);
        void SetTransportReady(bool on);
        void SetPrivacyMode(bool on);

        void SetDckUploadMode(bool on);
        void SetDckMode(Ion.Services.Core.Common.DockerState state);
        bool ForceLedStateMode(LedState ledState);

        #endregion
    }
}
