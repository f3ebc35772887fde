using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Ion.Framework;
using Ion.Framework.Android;
using Ion.Framework.Http;
using Ion.Framework.Logging;
using Ion.Framework.Service;

namespace Ion.Services.Core;

public interface ISystemService : IService
{
    /// <summary>
    /// The caller receives one stream per result.
    /// </summary>
    List<Stream> GetSystemInfo(SystemInfoType type, int filter, string[] category, string[] elementFilter);
    /// <summary>
    /// When isCompressed is true, compressedPath says where the archive goes;
    /// GenerateSysinfoInProgress reports a run in progress.
    /// </summary>
    string GenerateSysinfo(List<string> sources, string[] category, string[] elementFilter, bool isCompressed, string compressedPath);
    bool GenerateSysinfoInProgress();
    string GetLogs(TraceDestination destination, string xpath);
    void ResetPersistentSystemInfo(SystemInfoType type);

    /// <summary>
    /// When sync is false the upgrade may go on after the call returns; FirmwareUpgradeInProgress
    /// tracks it.
    /// </summary>
    void FirmwareUpgrade(string filePath, bool sync);
    /// <summary>
    /// totalSize may be null when the stream length is not known beforehand; the token lets a
    /// caller cancel the upload.
    /// </summary>
    Task FirmwareUpgradeAsync(Stream firmwareStream, string filename, long? totalSize = null, CancellationToken cancellationToken = default(CancellationToken));
    bool FirmwareUpgradeInProgress();
    /// <summary>
    /// delay and boardId are plain integers whose units and ranges come from the implementation;
    /// info defaults to an empty RebootInfo.
    /// </summary>
    void Reboot(int boardId, int delay, RebootInfo info = default(RebootInfo));
    /// <summary>
    /// duration is unsigned, so it cannot be negative.
    /// </summary>
    void Identify(bool isOn, uint duration);

    // Internal based method
    void UpdatePlugIn(HttpFile file);

    /// <summary>
    /// Returns one flag per status item for the given board.
    /// </summary>
    List<bool> GetBoardStatus(int boardId);
    bool CheckForHwReset();


    string DeviceName { get; }
    string Model { get; }
    string ProductCategory { get; }
    string MacAddress { get; }
    /// <summary>
    /// Auto-add settings for an NVR, together with the credentials it uses.
    /// </summary>
    bool NvrAutoAdd { get; }
    string NvrUsername { get; }
    string NvrPassword { get; }

    string SerialNum { get; }

    /// <summary>
    /// Setting these changes how the watchdog restarts the device.
    /// </summary>
    bool NvrWatchdogEnabled { get; set; }
    bool ExternalTriggerCaptureModeEnabled { get; set; }
    ExternalTriggerCaptureMode ExternalTriggerCaptureMode { get; set; }
    int NvrWatchdogTimeout { get; set; }
    /// <summary>
    /// Read-only report that the watchdog caused a reset.
    /// </summary>
    bool NvrWatchdogReset { get; }

    /// <summary>
    /// Boolean for operational state
    /// We need changes ready for use before switching to these.
    /// ! We can also have a case where the changes are ready but the
    /// ! device reset is blocked by a firmware upgrade so when this a success
    /// ! the IsValid won't be true.
    ///
    /// IsValid == True according to:
    /// - changes are ready for use.
    /// - firmware upgrade is not allowed (is blocked).
    ///
    /// </summary>
    bool IsValid { get; }

    /// <summary>
    /// Backs the nvr-rtsp-bwd-enabled configurations
    /// a boolean indicating whether the device
    /// should restart if rtsp is not reachable
    /// </summary>
    bool NvrRtspWatchdogEnabled { get; set; }

    /// <summary>
    /// Backs the watchdog-rtsp-timeout configuration
    /// Currently used values are 60s and 150s for motorized camera
    /// </summary>
    int NvrRtspWatchdogTimeout { get; set; }


    /// <summary>
    /// One way indicator that the software
    /// watchdog has reset the system.
    /// </summary>
    bool NvrRtspWatchdogReset { get; }

    /// <summary>
    /// Asks if we are yet able to fetch a Temperature.
    /// </summary>
    bool TemperatureAvailable();


    /// <summary>
    /// Gets or Computes the system Temperature
    /// </summary>
    int Temperature { get; }

    /// <summary>
    /// Gets or computes the CPU Usage in percentage
    /// based on the Kernel Load average.
    /// </summary>
    int CpuUsage { get; }

    /// <summary>
    /// Gets the average CPU Usage over the past 60 seconds
    /// </summary>
    int AverageCpuUsage { get; }

    /// <summary>
    /// Percentages, like CpuUsage; each Average property smooths its current value.
    /// </summary>
    int MemoryUsage { get; }
    int AverageMemoryUsage { get; }

    int GpuUsage { get; }
    int AverageGpuUsage { get; }

    /// <summary>
    /// Indication from an external module that suggest that
    /// a System reboot is about to stop using the system component that
    /// could delay it
    /// </summary>
    void SystemRebootStarted();

    /// <summary>
    /// Indicates whether the network connection is full
    /// Connected, not only an interface that is up.
    /// </summary>
    bool IsIccNetworkConnected();

    /// <summary>
    /// Flag the get/set the driver for the recorder that must be loaded
    /// </summary>
    bool UseRecorderModule { get; set; }

    /// <summary>
    /// Triggers an Onvif Announcement reguarless of the Timing.
    /// </summary>
    void ForceOnVifAnnouncement();

    /// <summary>
    /// Settable as a string, so the implementation parses the format.
    /// </summary>
    string CurrentDateTime { get; set; }

    // Streaming
    bool IsIpV6Supported { get; }
    /// <summary>
    /// Unsigned, so zero is the smallest possible value.
    /// </summary>
    uint StreamingMtu { get; }
    bool AddSpsPpsRtpMarker { get; }
    bool WebRtcIsDataRateControlEnabled { get; }

    /// <summary>
    /// Unsigned factor applied to the WebRTC data rate.
    /// </summary>
    uint WebrtcDatarateMultiplier { get; }

    /// <summary>
    /// Returns five values through out parameters instead of a return object.
    /// </summary>
    void GetMailConfiguration(out bool primary, out bool secondary, out string from, out int frequency, out int retry);

    void TriggerNtpSynchronization();

    bool CalibrateSensor(string sensor);

    /// <summary>
    /// May return an IIlluminationDevice with IsAlive false when the device does not answer.
    /// </summary>
    IIlluminationDevice GetIlluminator();

    bool  IsRenderUselessActive();
    bool  RenderUselessArm(string password);
    bool  RenderUselessTrigger();
    /// <summary>
    /// Fills a response element and a signature that the caller must pass along to complete
    /// RenderUselessRecover.
    /// </summary>
    bool  RenderUselessInitiateRecover(out string responseElement, out string signature);
    bool  RenderUselessRecover(string publicKey, string IV, string password);
    bool  RenderUselessDearm();

    /// <summary>
    /// Validate if a given interface configuration is valid or not
    /// </summary>
    bool ValidateIPv4Properties(List<PropertyDescription> properties);

    // MultiCast
    bool StreamingJoinMulticastEnable { get; }
    /// <summary>
    /// The IGMP version is given as a string.
    /// </summary>
    string StreamingJoinMulticastIgmpVer { get; }

    #region 4G
    /// <summary>
    /// simComponent names which SIM slot or module to check.
    /// </summary>
    bool IsSimCardPresent(string simComponent);
    bool ResetApns();
    bool AddApn(string simInst, IApnInfo addInfo);
    /// <summary>
    /// Create a cellular carrier, with its name and its GPIO
    /// and assign create the APN for the Cellular Carrier
    /// </summary>
    /// <param name="carrierInfo">Carrier name and GPIO file name</param>
    /// <param name="addInfos">APN informations</param>
    /// <returns>The instance of the Carrier created or null if an error occurs</returns>
    string SetCellCarrier(string carrierInst, ICarrierInfo carrierInfo, IEnumerable<IApnInfo> addInfos);
    /// <summary>
    /// Looks a module up by mobile country code and network code; mnc is a string so leading zeros
    /// are kept.
    /// </summary>
    string GetSimCardModule(int mcc, string mnc);
    /// <summary>
    /// Status of the SIM Card and Location status
    /// </summary>
    /// <returns>Status String of the SIMCard in LTE</returns>
    List<SimStatus> GetSimCardStatus();
    #endregion 4G

    #region Openvpn
    /// <summary>
    /// Binds the profile to the interface named by ifName, and RemoveOpenVpnProfile clears that
    /// interface.
    /// </summary>
    bool LoadOpenVpnProfile(string ifName, string ovpnProfile);
    bool RemoveOpenVpnProfile(string ifName);
    #endregion Openvpn

    /// <summary>
    /// Time since start, as a TimeSpan.
    /// </summary>
    TimeSpan UptimeSpan { get; }

    /// <summary>
    /// Call this first, because the battery strings below can be empty or stale while it is false.
    /// </summary>
    bool BatteryInfoAvailable();
    string BatteryStatus { get; }
    string BatteryTemperature { get; }
    string BatteryLevel { get; }
    /// <summary>
    /// Read this only when ActiveInterfaceAvailable returns true.
    /// </summary>
    string ActiveInterface { get; }

    bool ActiveInterfaceAvailable();

    #region FirmwareUpgrade
    /// <summary>
    /// FirmwareUpgrade are blocked when a bwc is in recording states.
    /// An Endpoint requesting could be allow to override this behavior
    /// by providing a device local ip address.
    /// </summary>
    bool IsFirmwareUpgradeAllowed(string localEndpoint=null);
    #endregion


    #region For WIFI
    /// <summary>
    /// timeout bounds how long the scan may run.
    /// </summary>
    bool UpdateAvailableSSIDs(string ifName, int timeout);
    #endregion

    #region GPS
    /// <summary>
    /// Detailed GPS status; IsGpsSupported says whether it has any meaning on this device.
    /// </summary>
    GpsDetailedStatus GetGpsStatus();
    #endregion GPS

    #region BWC 2025

    /// <summary>
    /// Battery access for the body camera.
    /// </summary>
    IBatteryFacade GetBatteryFacade();

    /// <summary>
    /// Pass true at the start of an upload and false at its end so that IsFirmwareUploadInProgress
    /// reflects it.
    /// </summary>
    void FirmwareUploadInProgress(bool start);
    bool IsFirmwareUploadInProgress { get; }

    #endregion

    /// <summary>
    /// A zone name string, not an offset.
    /// </summary>
    string TimeZone { get; }

    bool IsGpsSupported { get; }

    /// <summary>
    /// Serialized storage profile data.
    /// </summary>
    string StorageProfiles { get; }

    /// <summary>
    /// List all network interfaces known by the system service.  This list is different from the os.NetworkInterface.GetAllNetworkInterfaces list
    /// as it will inclued interfaces such as cellular, modem, etc.
    /// </summary>
    IEnumerable<INetworkInterface> GetNetworkInterfaces();

    /// <summary>
    /// Fallback coordinates for when no GPS position is available.
    /// </summary>
    double DefaultLatitudePosition { get; }

    double DefaultLongitudePosition { get; }

    /// <summary>
    /// Retrieve the system configured sytem hostname.
    /// </summary>
    string HostName { get; }
}
