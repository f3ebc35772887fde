/*
 * Watches for a docking station by polling whether the lan78xx driver directory exists under
 * /proc, and switches the device's network links to match. Initialize starts a pooled thread that
 * checks four times a second. On each change of presence, the thread records DockFound, fires an
 * asynchronous docking event and re-evaluates offload mode; on insertion it also runs a script and
 * logs the parsed EEPROM fields. Offload mode depends on two flags, the dock presence set by the
 * thread and the enable flag set through SetDockingStationEnable, and a change to either
 * re-applies it. Shutdown clears the running flag and signals the wait event so the thread leaves
 * its loop.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using System;
using System.IO;

namespace Ion.Services.Core.BodyCamService.BodyCam2025
{
    /// <summary>
    /// BodyCam2025 Docking station monitoring and control
    /// </summary>
    class BodyCam2025DockingStation
    {
        /// <summary>
        /// Presence of this directory is taken as the dock being attached; the thread only tests
        /// whether it exists.
        /// </summary>
        private const string LAN78XX_DRIVER_PATH = "/proc/driver/lan78xx";
        /// <summary>
        /// Dump file handed to the EEPROM parser once the read script exits with 0.
        /// </summary>
        private const string LAN78XX_DRIVER_DUMP_FILE = "/proc/driver/lan78xx/lan78xx_status";

        /// <summary>
        /// Wait timeout between polls, so a dock change goes unnoticed for at most about 250 ms
        /// plus the poll work.
        /// </summary>
        private const int DOCKING_STATION_DETECTION_THREAD_TIMEOUT_MS = 250; // 4X per second

        private ILogger m_Logger;
        /// <summary>
        /// -1 means no thread was started, as on the emulator; Shutdown then skips stopping.
        /// </summary>
        private int m_DockingStationThreadId = -1;
        /// <summary>
        /// Only Shutdown sets this, so WaitOne normally times out and the loop polls; once set,
        /// WaitOne returns true and the loop ends without waiting out the timeout.
        /// </summary>
        private System.Threading.ManualResetEvent m_DockingStationDetectionReset = new System.Threading.ManualResetEvent(false);
        private IThreadManager m_ThreadMgr = ThreadManager.GetInstance();

        private SystemService m_SystemService;

        /// <summary>
        /// Offload uses Ethernet only when this and m_OffloadEnabled are both true.
        /// </summary>
        private bool m_DockFound = false;
        private bool m_OffloadEnabled = false;
        private bool m_DockingStationThreadRunning;

        /// <summary>
        /// Default constructor
        /// </summary>
        public BodyCam2025DockingStation()
        {
            m_Logger = IonLogger.GetInstance();
            // A direct cast, so a registered service of another type throws InvalidCastException
            // here.
            m_SystemService = (SystemService)ServiceManager.GetInstance().GetService("SystemService");
        }

        /// <summary>
        /// Initialize
        /// </summary>
        public bool Initialize()
        {
            // Skip if running on an emulator
            // Some things outside the body cam dock are different on the emulator but the 
            // logic to control them is the same as the device.
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                // Indicate we are minimally initialized for the emulator
                return true;
            }

            // Start our monitoring thread.
            m_DockingStationThreadRunning = true;
            // The returned id is kept so Shutdown can stop this thread.
            m_DockingStationThreadId = m_ThreadMgr.GetPoolThread(m_ThreadMgr.SystemThreadPoolId, "DockingStationProcess", DockingStation2025Thread, true, null);

            return m_DockingStationThreadRunning;
        }

        /// <summary>
        /// Shutdown
        /// </summary>
        public void Shutdown()
        {
            // Cleared first so the loop condition fails even if the thread is between waits.
            m_DockingStationThreadRunning = false;

            if (m_DockingStationThreadId != -1)
            {
                // Wakes the thread from its wait so the 1000 ms stop limit is not spent sleeping.
                m_DockingStationDetectionReset.Set();
                m_ThreadMgr.StopThread(m_DockingStationThreadId, 1000);
                m_DockingStationThreadId = -1;
            }
        }

        public bool DockFound { get => m_DockFound; set => m_DockFound = value; }

        /// <summary>
        /// Edge-triggered: isInserted starts false, so a dock already present at start is reported
        /// on the first poll, while no dock at start fires nothing.
        /// </summary>
        private void DockingStation2025Thread()
        {
            // Determine our starting inserted state.
            bool isInserted = false;

            // Run until we kill the thread
            while (m_DockingStationThreadRunning &&
                !m_DockingStationDetectionReset.WaitOne(DOCKING_STATION_DETECTION_THREAD_TIMEOUT_MS))
            {
                // Each poll catches its own exception so one failure does not end the thread.
                try
                {
                    bool sendIonEvent = false;
                    if (!isInserted && Directory.Exists(LAN78XX_DRIVER_PATH))
                    {
                        sendIonEvent = true;
                        isInserted = true;
                    }
                    else if (isInserted && !Directory.Exists(LAN78XX_DRIVER_PATH))
                    {
                        sendIonEvent = true;
                        isInserted = false;
                    }
                    if (sendIonEvent)
                    {
                        // Must be set before UpdateOffloadMode, which reads DockFound.
                        DockFound = isInserted;

                        var args = new EventManagerArgs("BodyCam2025Service");
                        // "Charging" on insertion, "Undocked" on removal.
                        args["stationState"] = isInserted ? "Charging" : "Undocked";
                        EventManager.GetInstance().FireAsync("BodyCam2025Service", "System/BodyCamDockingDetection", args);
                        UpdateOffloadMode();

                        // read docking station eeprom
                        if (isInserted)
                        {
                            // Runs only on insertion; a removal reads nothing.
                            GetDockingStationParams();
                        }
                    }

                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.BodyCam, TraceLevel.Exception,
                        string.Format("DockingStation2025Thread exception {0}", ex));
                }
            }
        }

        /// <summary>
        /// Read offload docking station eeprom
        /// </summary>
        private void GetDockingStationParams()
        {

            try
            {
                // read eeprom data
                string strFileName = Path.Combine(EnvironmentInfo.GetRootDirectory().FullName, "..", "scripts",
                    "ReadLan78xxProm.sh");
                if (!string.IsNullOrEmpty(strFileName))
                {
                    string stdout = string.Empty;
                    string stderr = string.Empty;
                    int retCode = 0;
                    // On a nonzero exit code only stderr is logged and the parser is skipped.
                    retCode = LinuxHelper.ExecuteLinuxCommandEx(strFileName, ref stdout, ref stderr);
                    if (retCode != 0)
                    {
                        m_Logger.Log(TraceModule.BodyCam, TraceLevel.Warning,
                            string.Format("Lan7850 Prom read script: Script returned error code {0}", retCode));
                        m_Logger.Log(TraceModule.BodyCam, TraceLevel.Warning,
                            $"Lan7850 Prom read script: Script return stderr {stderr}");
                    }
                    else
                    {
                        Lan7850OtpEepromParser parser = new Lan7850OtpEepromParser(LAN78XX_DRIVER_DUMP_FILE, m_Logger);
                        LogDockingStationParams(parser);
                    }
                }
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.BodyCam, TraceLevel.Exception,
                    $"BodyCam2025DockingStation::GetDockingStationParams: Exception {e}");
            }
        }


        /// <summary>
        /// Set docking station offload feature
        /// </summary>
        public void SetDockingStationEnable(bool isEnabled)
        {
            // Re-applies the mode at once, even when the dock state has not changed.
            m_OffloadEnabled = isEnabled;
            UpdateOffloadMode();
        }
        
        // Log the entry here, since this thread doesn't have a message loop
        private void LogDockingStationParams(Lan7850OtpEepromParser parser)
        {
            // Logged as one entry with six fields filled from the parser in argument order.
            m_Logger.Log(TraceModule.BodyCam, TraceLevel.Information,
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

        private void EnableOffloadMode()
        {
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return;
            }
            // Wireless links go off before Ethernet comes on.
            m_SystemService.AndroidWifiEnable(false);
            m_SystemService.AndroidLteEnable(false);

            // Enable Ethernet
            m_SystemService.AndroidEthernetEnable(true);
        }

        private void DisableOffloadMode()
        {
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                return;
            }
            // The reverse order: Ethernet goes off, then Wi-Fi and LTE come back.
            m_SystemService.AndroidEthernetEnable(false);

            // Enable comms from tablet
            m_SystemService.AndroidWifiEnable(true);
            m_SystemService.AndroidLteEnable(true);
        }

        private void UpdateOffloadMode()
        {
            // For example, enabled with a dock present turns Ethernet on; undocking, or disabling,
            // falls through to DisableOffloadMode, and on the emulator both helpers return without
            // changes.
            if (m_OffloadEnabled && DockFound)
            {
                EnableOffloadMode();
                return;
            }
            DisableOffloadMode();
        }
    }
}
