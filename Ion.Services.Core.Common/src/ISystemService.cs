using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ion.Framework;
using Ion.Framework.Android;
using Ion.Framework.Http;
using Ion.Framework.Logging;
using Ion.Framework.Service;

namespace Ion.Services.Core.Common
{
    // Aggregator for obtaining system property values

    /// <summary>
    /// This interface allows easy access to hardware aggregated unit information.
    /// </summary>
    public interface ISystemService : IService
    {
        // Get system description
        /// <summary>
        /// This method returns the system information for a specific type and
        /// an optional filter. YOu can use this method to get any of the system information.
        /// Each call will result in a snapshot of the system info being taken, so if you require
        /// multiple bits of information, then request it all at once.
        /// </summary>
        /// <param name="type">The type of system information (HwStatus/Device).</param>
        /// <param name="filter">The integer filter for systeminfo.</param>
        /// <param name="category">Optional specific categories if the type is HwStatus.</param>
        /// <param name="elementFilter">Optional Report only elements in this list.</param>
        List<System.IO.Stream> GetSystemInfo(SystemInfoType type, int filter, string[] category, string[] elementFilter);

        /// <summary>
        /// This method generates the system information and returns a XML-string containg
        /// all the gather information and for all the requested sources.
        /// </summary>
        /// <param name="sources">A list of sources to request info from.</param>
        /// <param name="category">What type of sysinfo you want from the node (DEVICE, SYSTEM, SECURITY, NETWORK...)</param>
        /// <param name="elementFilter">Only Report back nodes contained in this list</param>
        /// <param name="isCompressed">False to just return xml as a string, True if we want to create a zip file of the xml.</param>
        /// <param name="compressedPath">The filepath of where you want to store the sysinfo.</param>
        /// <returns>A XML-string.</returns>
        string GenerateSysinfo(List<string> sources, string[] category, string[] elementFilter ,bool isCompressed, string compressedPath);

        /// <summary>
        /// Lets callers check the progress flag before starting another GenerateSysinfo call.
        /// </summary>
        bool GenerateSysinfoInProgress();

        /// <summary>
        /// The xpath string filters the logs read from the given destination.
        /// </summary>
        string GetLogs(TraceDestination destination, string xpath);

        /// <summary>
        /// This method is used to reset the persistent system information. Default is to NOT reset
        /// any part of the system information, so this method can be used if the end-user wishes
        /// to reset network or statistics.
        /// </summary>
        /// <param name="type">The type of system information (HwStatus/Device).</param>
        void ResetPersistentSystemInfo(SystemInfoType type);

        /// <summary>
        /// This method can be used to perform a firmware upgrade of the system.
        /// Note that this method report back via the alarm manager service upon progress.
        /// </summary>
        /// <param name="filePath">The uploaded firmware image full path</param>
        /// <param name="sync">Whether it should report the firmware upgrade completion status (true) or return right away (false)</param>
        void FirmwareUpgrade(string filePath, bool sync);

        /// <summary>
        /// The stream form of the upgrade; totalSize is optional, for when the length of the stream
        /// is not known.
        /// </summary>
        Task FirmwareUpgradeAsync(System.IO.Stream firmwareStream, string filename, long? totalSize = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Lets callers check before starting a second upgrade.
        /// </summary>
        bool FirmwareUpgradeInProgress();

        /// <summary>
        /// This method can be used to reboot the unit.
        /// Unit Information - Operations - Reboot Unit
        /// </summary>
        void Reboot(int boardId, int delay, RebootInfo info = RebootInfo.UserInitiatedReboot);


        /// <summary>
        /// This method is called to flash the unit identification LED on or off.
        /// </summary>
        /// <param name="isOn">True to turn on the light, false to turn off.</param>
        /// <param name="duration">Time in milliseconds that the light should remain on.</param>
        void Identify(bool isOn, uint duration);

        /// <summary>
        /// This method can be used to update a plug-in of the system.
        /// Note that this method report back via the alarm manager service upon progress.
        /// </summary>
        void UpdatePlugIn(HttpFile file);

        /// <summary>
        /// Get current status of system boards which support status reports.
        /// </summary>
        /// <param name="boardId">The boardid to get status for. Use -1 to get status of all boards.</param>
        /// <returns>Status for boards</returns>
        List<bool> GetBoardStatus(int boardId);

        /// <summary>
        /// Check for hardware reset.
        /// </summary>
        /// <returns>True if a hardware reset occured - caller acknowledges receiving this information and get's reset to false</returns>
        bool CheckForHwReset();

        /// <summary>
        /// Gets the device name.
        /// </summary>
        string DeviceName { get; }

        /// <summary>
        /// Gets the model of the hardware/device.
        /// </summary>
        string Model { get; }

        /// <summary>
        /// Gets the product category of the hardware/device.
        /// </summary>
        string ProductCategory { get; }

        /// <summary>
        /// Gets the product line of the hardware/device.
        /// </summary>
        string ProductLine { get; }

        /// <summary>
        /// Gets the MAC address of the Default network interface.
        /// Note: This default is not guaranteed, future version improvements
        ///       will also add this information for other cards if available.
        /// </summary>
        string MacAddress { get; }

        /// <summary>
        /// Gets the flag stating whether or not NVR auto-add is enabled.
        /// </summary>
        bool NvrAutoAdd { get; }

        /// <summary>
        /// Gets the NVR username for auto-add.
        /// </summary>
        string NvrUsername { get; }

        /// <summary>
        /// Gets the NVR password for auto-add.
        /// </summary>
        string NvrPassword { get; }

        /// <summary>
        /// Gets the serial number of the hardware/device.
        /// </summary>
        string SerialNum { get; }

        /// <summary>
        /// Gets or sets the flag stating whether or not network watchdog is enabled.
        /// </summary>
        bool NvrWatchdogEnabled { get; set; }

        /// <summary>
        /// Gets or sets the flag stating whether or not Exter trigger Capture Mode is enabled.
        /// </summary>
        bool ExternalTriggerCaptureModeEnabled { get; set; }

        /// <summary>
        ///  Sets the value that described the external trigger capture mode
        ///  synchronized or inividual
        /// </summary>
        ExternalTriggerCaptureMode ExternalTriggerCaptureMode { get; set; }

        /// <summary>
        /// Gets or sets the network watchdog timeout value.
        /// </summary>
        int NvrWatchdogTimeout { get; set; }

        /// <summary>
        /// Gets a boolean representing if the watchdog has triggered an automatic reset.
        /// If so, this value is reset for another 'WATCHDOG_TIMEOUT milliseconds'.
        /// </summary>
        bool NvrWatchdogReset { get; }

        /// <summary>
        /// Does this system contain a valid configuration?
        /// </summary>
        bool IsValid { get; }

        /// <summary>
        /// Get or sets the network watchdog RTSP enablement. If enabled, 
        /// watchdog will reset the system if it has been deem rtsp outage 
        /// long after the timeout value. An rtsp timeout alarm is sent
        /// if this feature is enabled.
        /// </summary>
        bool NvrRtspWatchdogEnabled { get; set; }

        /// <summary>
        /// Gets and sets the network watchdog rtsp timeout.
        /// </summary>
        int NvrRtspWatchdogTimeout { get; set; }

        /// <summary>
        /// Gets a boolean representing if the watchdog has triggered an automatic reset.
        /// If so, this value is reset for another 'WATCHDOG_TIMEOUT milliseconds'. This
        /// is calculated using the rtsp timer.
        /// </summary>
        bool NvrRtspWatchdogReset { get; }

        /// <summary>
        /// This method informs if hardware aggregator supports temperature measurement
        /// </summary>
        /// <returns>True if supported, false if not</returns>
        bool TemperatureAvailable();

        /// <summary>
        /// Gets the system temperature
        /// </summary>
        int Temperature { get; }

        /// <summary>
        /// Gets the current System Cpu Usage
        /// </summary>
        int CpuUsage { get; }

        /// <summary>
        /// Gets the average CPU usage, calculated over 1 minute, 1 hour and 1 day intervals.
        /// </summary>
        int AverageCpuUsage { get; }

        /// <summary>
        /// Gets the current System Memory Usage
        /// </summary>
        int MemoryUsage { get; }

        /// <summary>
        /// Gets the average memory usage, calculated over 1 minute, 1 hour and 1 day intervals.
        /// </summary>
        int AverageMemoryUsage { get; }

        /// <summary>
        /// Gets the current Gpu Usage
        /// </summary>
        int GpuUsage { get; }

        /// <summary>
        /// Gets the average GPU usage, calculated over 1 minute, 1 hour and 1 day intervals.
        /// </summary>
        int AverageGpuUsage { get; }

        /// <summary>
        /// This method tells the system service that it will be rebooting soon, in case
        /// anyone is interested in getting notified of this from onboard software
        /// </summary>
        void SystemRebootStarted();

        /// <summary>
        /// Check if ICC (cellular) is currently connected
        /// </summary>
        /// <returns>True if currently connected, false otherwise</returns>
        bool IsIccNetworkConnected();

        /// <summary>
        /// This property allows you to turn on and off the recorder module.
        /// </summary>
        bool UseRecorderModule { get; set; }

        /// <summary>
        /// This method forces a VIF announcement
        /// </summary>
        void ForceOnVifAnnouncement();

        /// <summary>
        /// Gets and sets the system time.
        /// </summary>
        string CurrentDateTime { get; set; }

        /// <summary>
        /// Gets the system offset from GMT time.
        /// </summary>
        int GMTOffset { get; }

        /// <summary>
        /// Checks if IPv6 is supported.
        /// </summary>
        bool IsIpV6Supported { get; }

        /// <summary>
        /// Gets the MTU of the streaming interface.
        /// </summary>
        uint StreamingMtu { get; }

        /// <summary>
        /// Gets if we should add RTP Markers to SPS_PPS nal units.
        /// </summary>
        bool AddSpsPpsRtpMarker { get; }

        /// <summary>
        /// Gets if WebRtc DataRate Control is Enabled.
        /// </summary>
        bool WebRtcIsDataRateControlEnabled { get; }

        /// <summary>
        /// Gets WebrtcDatarateMultiplier - Multiplies our max bit rate.
        /// </summary>
        uint WebrtcDatarateMultiplier { get; }

        /// <summary>
        /// Gets the mail settings: primary and secondary servers enabled, sender address, mails
        /// sent per minute and retry count.
        /// </summary>
        void GetMailConfiguration(out bool primary, out bool secondary, out string from, out int frequency, out int retry);

        /// <summary>
        /// Forces our system to synchronize with ntp servers now.
        /// </summary>
        void TriggerNtpSynchronization();

        /// <summary>
        /// Start calibration of sensor.
        /// </summary>
        bool CalibrateSensor(string sensor);

        /// <summary>
        /// Gets a handle to the illuminator.
        /// </summary>
        /// <returns>Illuminator or null if not available.</returns>
        IIlluminationDevice GetIlluminator();

        /// <summary>
        /// Check if Render Useless is currently active meaning it is armed or
        /// it has already been triggered.
        /// </summary>
        bool IsRenderUselessActive();

        /// <summary>
        /// Arm the Render Useless feature provided the password is correct.
        /// </summary>
        /// <param name="password">Render Useless password to set when armed.</param> 
        /// <returns>True when armed</returns>
        bool RenderUselessArm(string password);

        /// <summary>
        /// Triggers Render Useless.
        /// </summary>
        /// <returns>True when it has been triggered.</returns>
        bool RenderUselessTrigger();

        /// <summary>
        /// Initiates the recover of Render Useless functionality capturing 
        /// the bios version and serial number of the device.  These values
        /// can then be used to construct a XML packet along with a customer
        /// generated public key and IV to pass to recover to obtain an encrypted
        /// payload with the Render Useless password.
        /// </summary>
        /// <param name="responseElement">
        /// XML. Bios/Serial Number and signature xml values depending on return value recover status.
        /// <code>
        ///   <response recoverResult='12345'
        ///             biosVersion="1.0.0"
        ///             serialNumber="IONTETST123456"
        ///             signature="">
        ///   </response>
        /// </code>
        /// </param>
        /// <returns>True when encrypted payload is ready, if False "string.empty" is returned.
        /// The Response xml is updated with the error code on failure.</returns> 
        bool RenderUselessInitiateRecover(out string responseElement, out string signature);

        /// <summary>
        /// Recovers Render Useless .
        /// </summary>
        /// <param name="publicKey">Public key (PEM) to use for encryption.</param>
        /// <param name="IV">Initialization Vector to use for encryption.</param>
        /// <param name="password">out the decrypted ruwp cookie on success with the specified password.</param>
        /// <returns>True on success, false if not active anymore.</returns>
        bool RenderUselessRecover(string publicKey, string IV, string password);

        /// <summary>
        /// Disarms the Render Useless.
        /// </summary>
        /// <returns>True on success, false if not active anymore.</returns>
        bool RenderUselessDearm();

        /// <summary>
        /// Validates a list of PropertyDescriptions to be a EvraLix/RtMax specific IPv4 network configuration.
        /// </summary>
        /// <param name="properties">The list of PropertyDescriptions to check.</param>
        /// <returns></returns>
        bool ValidateIPv4Properties(List<PropertyDescription> properties);

        /// <summary>
        /// Gets the streaming multicast enabled configuration.
        /// </summary>
        bool StreamingJoinMulticastEnable { get; }

        /// <summary>
        /// Gets the streaming join multicast IGMP Version.
        /// </summary>
        string StreamingJoinMulticastIgmpVer { get; }

        /// <summary>
        /// Check if SIM card is plugged in to its slot
        /// </summary>
        /// <param name="simComponent">Name of SIM component</param>
        /// <returns>True if SIM card is plugged in, false otherwise</returns>
        bool IsSimCardPresent(string simComponent);

        /// <summary>
        /// Resets APNs
        /// </summary>
        bool ResetApns();

        /// <summary>
        /// Adds new APN
        /// </summary>
        /// <param name="simInst">SIM instance name</param>
        /// <param name="addInfo">APN information</param>
        bool AddApn(string simInst, IApnInfo addInfo);

        /// <summary>
        /// Sets the carrier together with its APN entries in a single call, and returns a string
        /// result.
        /// </summary>
        string SetCellCarrier(string carrierInst, ICarrierInfo carrierInfo, IEnumerable<IApnInfo> addInfos);

        /// <summary>
        /// The mobile network code is taken as a string rather than a number, which keeps leading
        /// zeros.
        /// </summary>
        string GetSimCardModule(int mcc, string mnc);

        /// <summary>
        /// Returns one status for each SIM.
        /// </summary>
        List<SimStatus> GetSimCardStatus();

        /// <summary>
        /// ifName selects the interface that receives the profile text.
        /// </summary>
        bool LoadOpenVpnProfile(string ifName, string ovpnProfile);

        /// <summary>
        /// Removes the profile loaded for ifName.
        /// </summary>
        bool RemoveOpenVpnProfile(string ifName);

        /// <summary>
        /// Gets the total uptime of the system, converted to days, hours, minutes and seconds.
        /// </summary>
        System.TimeSpan UptimeSpan { get; }

        /// <summary>
        /// Get battery information availability
        /// </summary>
        /// <returns>True if battery information available, false if not</returns>
        bool BatteryInfoAvailable();

        /// <summary>
        /// Get battery status, values depeding on the implementation but could be: Good, Failed, Degraded
        /// </summary>
        string BatteryStatus { get; }

        /// <summary>
        /// Get battery temperature, values depending on the implementation
        /// </summary>
        string BatteryTemperature { get; }

        /// <summary>
        /// Get battery level, floating point in percentage
        /// </summary>
        string BatteryLevel { get; }

        /// <summary>
        /// Get information on the active transport interface.
        /// </summary>
        string ActiveInterface { get; }

        /// <summary>
        /// Get information about the active transport interface availability
        /// </summary>
        /// <returns>True if the information is available, false if not</returns>
        bool ActiveInterfaceAvailable();

        /// <summary>
        /// Checks if it is possible to do an upgrade on this unit.
        /// Unit availability is not checked.
        /// </summary>
        /// <param name="localEndpoint">The expected local endpoint or null</param>
        bool IsFirmwareUpgradeAllowed(string localEndpoint = null);

        /// <summary>
        /// Scan for SIDs and update available networks.
        /// </summary>
        bool UpdateAvailableSSIDs(string ifName, int timeout);

        /// <summary>
        /// Gets the GPS status.
        /// </summary>
        GpsDetailedStatus GetGpsStatus();

        /// <summary>
        /// Gets the battery status.
        /// </summary>
        IBatteryFacade GetBatteryFacade();

        /// <summary>
        /// Firmware upload in progress.
        /// </summary>
        void FirmwareUploadInProgress(bool start);

        /// <summary>
        /// Is firmware update in progress.
        /// </summary>
        bool IsFirmwareUploadInProgress { get; }

        /// <summary>
        /// Gets the TimeZone.
        /// </summary>
        string TimeZone { get; }

        /// <summary>
        /// Does the current hardware platform support GPS.
        /// </summary>
        bool IsGpsSupported { get;  }

        /// <summary>
        /// Gets the storage profiles which defines some memory and storage related parameters.
        /// </summary>
        string StorageProfiles { get; }

        /// <summary>
        /// Gets the network interfaces.
        /// </summary>
        /// <returns></returns>
        IEnumerable<INetworkInterface> GetNetworkInterfaces();

        /// <summary>
        /// Gets the default latitude position.
        /// </summary>
        double DefaultLatitudePosition { get; }

        /// <summary>
        /// Gets the default longitude position.
        /// </summary>
        double DefaultLongitudePosition { get; }

        /// <summary>
        /// Gets the system DNS hostname.
        /// </summary>
        string HostName { get; }
    }
}
