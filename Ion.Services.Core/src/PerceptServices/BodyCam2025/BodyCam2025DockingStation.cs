/*
 * Detects a USB Ethernet docking station on Linux by scanning sysfs for a device with a matching
 * vendor and product ID, then switches the unit between radio networking and a wired offload link.
 * PostCpuStart probes the dock once, publishes the state, and starts a pool thread that polls
 * every two seconds. Each poll fires docking events only when the connection state flips, then
 * calls UpdateOffloadMode. UpdateOffloadMode compares the externally set enable flag and DockFound
 * against whether offload is active. It brings eth0 up or down through a shell script, toggling
 * Wi-Fi, LTE and Ethernet around it.
 */
using System;
using System.IO;
using System.Threading;
using System.Diagnostics;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using TraceLevel = Ion.Framework.Logging.TraceLevel;
namespace Ion.Services.Core.PerceptServices.BodyCam2025
{
    /// <summary>
    /// Owns one background polling thread; Shutdown stops it by clearing the running flag and
    /// signalling the reset event.
    /// </summary>
    internal class BodyCam2025DockingStation
    {
        // USB device paths
        private const string USB_DEVICES_BASE_PATH = "/sys/bus/usb/devices";
        private const string LAN78XX_USB_VENDOR_ID = "0424";
        private const string LAN7850_USB_PRODUCT_ID = "7850";

        // LAN78xx driver dump path
        private const string LAN78XX_DRIVER_DUMP_FILE = "/proc/driver/lan78xx/lan78xx_status";

        // EthManager script path
        private const string ETH_MANAGER_SCRIPT_PATH = "/data/local/tmp/altetix/scripts/EthManager.sh";

        // Docking station detection thread timeout
        private const int DOCKING_STATION_DETECTION_THREAD_TIMEOUT_MS = 2000;

        // Ethernet detection timeout (e.g., eth0 interface must appear within 5000 ms)
        private const int ETH0_DETECTION_TIMEOUT_MS = 5000;

        // Interval for polling eth0 existence during timeout loop
        private const int ETH0_POLLING_INTERVAL_MS = 200;

        private readonly ILogger m_Logger;
        private readonly SystemService m_SystemService;
        /// <summary>
        /// Written by SetDockingStationEnable, possibly from another thread; the polling loop reads
        /// it on its next pass.
        /// </summary>
        private bool m_OffloadEnabled;
        /// <summary>
        /// Set only after an enable or disable sequence succeeds, so a failed attempt leaves it
        /// unchanged and the next poll retries.
        /// </summary>
        private bool m_IsOffloadActive; // Tracks current execution state internally
        private bool m_DockingStationThreadRunning = false;
        private int m_DockingStationThreadId = -1;
        /// <summary>
        /// Serves as an interruptible sleep: the thread waits on it between polls, and Shutdown
        /// sets it so the wait ends at once instead of after the full timeout.
        /// </summary>
        private readonly ManualResetEvent m_DockingStationDetectionReset = new ManualResetEvent(false);
        private readonly IThreadManager m_ThreadMgr = ThreadManager.GetInstance();

        public BodyCam2025DockingStation()
        {
            this.m_Logger = IonLogger.GetInstance();
            m_SystemService = (SystemService)ServiceManager.GetInstance().GetService("SystemService");
        }

        public bool PostCpuStart()
        {
            ConfigurationSettings cs = ConfigurationSettings.GetInstance();

            // Bypass docking station detection on emulator environments
            if (cs.IsEmulator)
            {
                // No thread is started here, so DockFound stays at its default and offload mode is
                // never changed.
                return true;
            }

            // Probe docking connection status on startup
            UpdateDockingMode(IsDockConnected());

            // The flag must be true before the thread starts, or the loop condition would fail on
            // its first check and the thread would exit at once.
            m_DockingStationThreadRunning = true;
            m_DockingStationThreadId = m_ThreadMgr.GetPoolThread(
                m_ThreadMgr.SystemThreadPoolId,
                "DockingStationProcess",
                new ThreadStart(DockingStation2025Thread),
                true,
                null);
            // Always true here, since the flag was set just above.
            return m_DockingStationThreadRunning;
        }

        public void Shutdown()
        {
            m_DockingStationThreadRunning = false;
            if (m_DockingStationThreadId != -1)
            {
                // Wakes the thread from WaitOne so it sees the cleared flag without waiting up to
                // 2000 ms, then gives it 1000 ms to stop.
                m_DockingStationDetectionReset.Set();
                m_ThreadMgr.StopThread(m_DockingStationThreadId, 1000);
                m_DockingStationThreadId = -1;
            }
        }

        public bool DockFound { get; set; }

        private bool IsDockConnected()
        {
            try
            {
                // A missing sysfs tree is reported as undocked rather than as an error.
                if (!Directory.Exists(USB_DEVICES_BASE_PATH))
                {
                    m_Logger.Log(TraceModule.kGeneral, TraceLevel.kCritical, "IsDockConnected: USB devices path does not exist.");
                    return false;
                }

                string[] deviceDirs = Directory.GetDirectories(USB_DEVICES_BASE_PATH);
                foreach (string dir in deviceDirs)
                {
                    string vendorPath = Path.Combine(dir, "idVendor");
                    string productPath = Path.Combine(dir, "idProduct");

                    if (File.Exists(vendorPath) && File.Exists(productPath))
                    {
                        try
                        {
                            string vendor = File.ReadAllText(vendorPath).Trim();
                            string product = File.ReadAllText(productPath).Trim();

                            // Comparison ignores case, so sysfs values written as uppercase hex
                            // still match.
                            if (string.Equals(vendor, LAN78XX_USB_VENDOR_ID, StringComparison.OrdinalIgnoreCase) &&
                                string.Equals(product, LAN7850_USB_PRODUCT_ID, StringComparison.OrdinalIgnoreCase))
                            {
                                return true;
                            }
                        }
                        catch (IOException e)
                        {
                            // A read failure on one device is logged and the scan moves on to the
                            // next directory.
                            m_Logger.Log(TraceModule.kGeneral, TraceLevel.kDebug, $"IsDockConnected: Failed to read USB attributes. Error: {e.Message}");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any other failure, such as enumerating the directory, ends the whole scan and
                // reports no dock.
                m_Logger.Log(TraceModule.kGeneral, TraceLevel.kDebug, $"IsDockConnected: Detection scan failed. Error: {ex.Message}");
            }

            return false;
        }

        private void DockingStation2025Thread()
        {
            // WaitOne returns false on timeout, so the body runs every 2000 ms; it returns true
            // once Shutdown signals the event, which ends the loop.
            while (m_DockingStationThreadRunning && !m_DockingStationDetectionReset.WaitOne(DOCKING_STATION_DETECTION_THREAD_TIMEOUT_MS))
            {
                try
                {
                    bool isConnected = IsDockConnected();
                    if (isConnected != DockFound)
                    {
                        // Events fire only on a change, but offload is re-evaluated on every pass
                        // so that enable-flag changes and earlier failed attempts are picked up.
                        UpdateDockingMode(isConnected);
                    }
                    UpdateOffloadMode();
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.kGeneral, TraceLevel.kError, $"DockingStation2025Thread exception {ex}");
                }
            }
        }

        private void GetDockingStationParams()
        {
            try
            {
                // Resolves a script one level above the root directory; the script is expected to
                // produce the driver status file that the parser then reads.
                string script = Path.Combine(EnvironmentInfo.GetRootDirectory().FullName, "..", "scripts", "ReadLan78xxProm.sh");
                if (!string.IsNullOrEmpty(script))
                {
                    string stdout = string.Empty;
                    string stderr = string.Empty;
                    int rc = 0;

                    // Execute the driver dump retrieval script
                    rc = LinuxHelper.ExecuteLinuxCommandEx(script, ref stdout, ref stderr);

                    if (rc != 0)
                    {
                        // On a non-zero exit the dump file is not parsed, so no parameters are
                        // logged.
                        m_Logger.Log(TraceModule.kGeneral, TraceLevel.kWarning, "Lan7850 Prom read script: Script returned error code {0}", rc);
                        m_Logger.Log(TraceModule.kGeneral, TraceLevel.kWarning, "Lan7850 Prom read script: Script return stderr " + stderr);
                    }
                    else
                    {
                        // The parser reads the fixed driver status path, not the script's stdout.
                        Lan7850OtpEepromParser parser = new Lan7850OtpEepromParser(LAN78XX_DRIVER_DUMP_FILE, m_Logger);
                        LogDockingStationParams(parser);
                    }
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.kGeneral, TraceLevel.kError, $"BodyCam2025DockingStation::GetDockingStationParams: Exception {ex}");
            }
        }

        public void SetDockingStationEnable(bool isEnabled)
        {
            m_OffloadEnabled = isEnabled;
        }

        /// <summary>
        /// Writes one multi-line info entry built from the parser's getters.
        /// </summary>
        private void LogDockingStationParams(Lan7850OtpEepromParser parser)
        {
            m_Logger.Log(TraceModule.kGeneral, TraceLevel.kInfo,
                "\r\nDocking Station Parameters:\r\n" +
                "prodName={0}\r\n" +
                "S/N={1}\r\n" +
                "MAC={2}\r\n" +
                "formVer={3}\r\n" +
                "hwRev={4}\r\n" +
                "slot={5}\r\n",
                parser.GetProdName(),
                parser.GetSerialNumber(),
                parser.GetMac(),
                parser.GetRevisionNumber(),
                parser.GetIonDataVersion(),
                parser.GetSlotNumber());
        }

        private void UpdateDockingMode(bool isConnected)
        {
            DockFound = isConnected;
            EventManagerArgs args = new EventManagerArgs("BodyCam2025Service");
            // A connected dock is reported as Charging and a disconnected one as Undock.
            args["stationState"] = DockFound ? DockingStationState.Charging : DockingStationState.Undock;

            EventManager.GetInstance().FireAsync("BodyCam2025Service", "System/BodyCamDockingDetection", args);

            args = new EventManagerArgs("BodyCam2025Service");
            args["reason"] = "DockingStateChanged";

            // A second event asks for pre-recording permission to be re-evaluated whenever the
            // docking state is published.
            EventManager.GetInstance().FireAsync("BodyCam2025Service", "System/ForcePreRecordingPermissionEvaluation", args);
        }

        private static string GetWlanMacAddress()
        {
            Framework.BoardInfoMacAddress macAddress = new BoardInfoMacAddress();
            BoardInfoWrapper.GetMacAddress(
                BoardInfoBoard.IGNORE_IDENTIFICATION,
                    BoardInfoCpu.IGNORE_IDENTIFICATION,
                    BoardInfoNetIf.WIFI,
                ref macAddress);
            // Converts a dash-separated MAC to colon-separated form, for example "00-11-22"
            // becomes "00:11:22", before it is passed to the script.
            return macAddress.ToString().Replace("-", ":");
        }

        private bool RunEthManagerScript(string action)
        {
            try
            {
                string macAddress = GetWlanMacAddress();

                // Builds a single command line of the form "<script> eth0 <mac> <action>", where
                // action is "start" or "stop".
                string arguments = $"{ETH_MANAGER_SCRIPT_PATH} eth0 {macAddress} {action}";

                string stdout = string.Empty;
                string stderr = string.Empty;

                m_Logger.Log(TraceModule.kGeneral, TraceLevel.kDebug, $"Executing: {arguments}");

                int rc = LinuxHelper.ExecuteLinuxCommandEx(arguments, ref stdout, ref stderr);

                // Only the exit code decides success; stdout is logged but not inspected.
                if (rc != 0)
                {
                    m_Logger.Log(TraceModule.kGeneral, TraceLevel.kWarning,
                        $"EthManager script failed (Exit: {rc}). Output: {stdout}. Error: {stderr}");
                    return false;
                }

                if (!string.IsNullOrEmpty(stdout))
                {
                    m_Logger.Log(TraceModule.kGeneral, TraceLevel.kInfo, $"EthManager result: {stdout}");
                }

                return true;
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.kGeneral, TraceLevel.kError, $"Exception running EthManager script: {ex.Message}");
                return false;
            }
        }

        /// <summary>
        /// Polls every 200 ms until /sys/class/net/eth0 appears, giving about 25 checks within the
        /// 5000 ms limit. It blocks the detection thread, so dock changes are not seen during the
        /// wait.
        /// </summary>
        private bool WaitForEthInterface()
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (sw.ElapsedMilliseconds < ETH0_DETECTION_TIMEOUT_MS)
            {
                if (Directory.Exists("/sys/class/net/eth0"))
                {
                    return true;
                }

                Thread.Sleep(ETH0_POLLING_INTERVAL_MS);
            }

            m_Logger.Log(TraceModule.kGeneral, TraceLevel.kError, $"eth0 not found (timeout '{ETH0_DETECTION_TIMEOUT_MS} ms')");
            return false;
        }

        private void EnableOffloadMode()
        {
            // Bypasses processing on emulator environments
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return;
            }

            // Wi-Fi and LTE are turned off before the wired link is started. If the script or the
            // eth0 wait fails, they are not turned back on here. m_IsOffloadActive stays false, so
            // the next poll attempts the whole sequence again.
            m_SystemService.AndroidWifiEnable(false);
            m_SystemService.AndroidLteEnable(false);

            if (RunEthManagerScript("start"))
            {
                if (WaitForEthInterface())
                {
                    m_SystemService.AndroidEthernetEnable(true);
                    // Docking station parameters are read only after eth0 exists and Ethernet is
                    // enabled.
                    GetDockingStationParams();
                    m_IsOffloadActive = true;
                }
                else
                {
                    m_Logger.Log(TraceModule.kGeneral, TraceLevel.kWarning, "EnableOffloadMode aborted.");
                }
            }
            else
            {
                m_Logger.Log(TraceModule.kGeneral, TraceLevel.kWarning, "EnableOffloadMode aborted.");
            }
        }

        private void DisableOffloadMode()
        {
            // Bypasses processing on emulator environments
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return;
            }

            // Ethernet is disabled before the interface is stopped. Radios come back only if the
            // stop script succeeds. Otherwise m_IsOffloadActive stays true and the next poll
            // retries.
            m_SystemService.AndroidEthernetEnable(false);

            if (RunEthManagerScript("stop"))
            {
                m_SystemService.AndroidWifiEnable(true);
                m_SystemService.AndroidLteEnable(true);
                m_IsOffloadActive = false;
            }
            else
            {
                m_Logger.Log(TraceModule.kGeneral, TraceLevel.kWarning, "DisableOffloadMode aborted.");
            }
        }

        private void UpdateOffloadMode()
        {
            // Offload is wanted only when it is enabled and a dock is present. For example,
            // enabled with a dock and offload inactive leads to EnableOffloadMode. Disabling while
            // docked with offload active leads to DisableOffloadMode.
            bool isOffloadRequired = m_OffloadEnabled && DockFound;

            // When the current state already matches the wanted state, nothing runs, so the
            // scripts are not re-executed on every poll.
            if (m_IsOffloadActive == isOffloadRequired)
            {
                return;
            }

            if (isOffloadRequired)
            {
                EnableOffloadMode();
            }
            else
            {
                DisableOffloadMode();
            }
        }
    }
}
