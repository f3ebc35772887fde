/*
 * Assorted device types: a callback for new sensor data, LED states, a Wi-Fi mode and a Linux
 * Wi-Fi configuration, plus an interface that lists networks on an interface and applies a
 * configuration.
 */
using Ion.Framework;

namespace Ion.Services.Core
{
    public delegate void NewSensoryDeviceData(ISensorData data);



    /// <summary>
    /// No member has an explicit value, so each state's number is its position; inserting a member
    /// in the middle renumbers every one after it.
    /// </summary>
    public enum LedState
    {
        Watchdog,
        HardwareReloadedSettings,
        Booting,
        IsIdentify,
        FirmwareUpdate,
        Streaming,
        Standby,
        SlavesBooting,
        SlavesUnresponsive,
        SlavesReady,
        RecordingDrive,
        Recording,
        OFF,
        WatchDogActive,
        IsCharging,
        PreRecording,
        IsCharged,
        IsSilent,
        QrCodeScanMode,
        TransportDischarge,
        TransportCharge,
        TransportDone,
        PrivacyMode,
        DckOnline,
        DckOffline,
        MuteAudio,
        MutedAndRecording,
        LiveStreamingAndRecording,
        DckOnlineUpload,
        ReadyToTest,
        NeedCharge,
        Discharging,
        Testing,
        TestFailed,
        TestPassed
    }

    public enum WifiMode
    {
        Client,
        AccessPoint
    }

    /// <summary>
    /// Mutable struct with public fields. ApplyConfig takes it by ref, so an implementation works
    /// on the caller's own variable and can change it.
    /// </summary>
    public struct LinuxWifiConfig
    {
        public string Interface;
        public string SSID;
        public WifiMode Mode;
        public IonNetInterface.AuthenticationMode Auth;
        public string Passkey;
        /// <summary>
        /// No range is set for Channel here, and it is 0 in a default struct.
        /// </summary>
        public int Channel;
    }

    public interface LinuxWifiHelper
    {
        string ListSSIDs(string ifName);
        void ApplyConfig(ref LinuxWifiConfig Config);
    }
}
