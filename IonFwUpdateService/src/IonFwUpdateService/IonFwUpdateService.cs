/*
 * Runs as a Windows service whose background thread, about every five seconds, either finishes a
 * pending firmware install or keeps the application service running. A pass installs only when the
 * update.progress marker in the temp folder records the install-firmware step. It then validates
 * and extracts the package, stops the application service and helper processes, runs the
 * installer, and requests a reboot whether the install succeeded or threw. Any other pass restarts
 * the application service if it is stopped. The mutex guards the install and the service start,
 * and OnStop takes it after joining the thread.
 */
using System;
using System.Collections.Generic;
using System.ServiceProcess;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Ion.FirmwareUpdate;

namespace IonFwUpdateService
{
    public partial class IonFwUpdateService : ServiceBase
    {
        /// <summary>
        /// Matched case-insensitively; this service is stopped before an install and restarted by
        /// RunApplication when found stopped.
        /// </summary>
        private const string IonAppSvcName = "IonAppService";
        /// <summary>
        /// Folder that must hold new.iof for validation and install; it is created on start if
        /// absent.
        /// </summary>
        private const string IonFwUpdStorePath = @"C:\IonDevice\ionfwupd\firmwarefiles\";
        /// <summary>
        /// Folder that receives the extracted firmware and holds the update.progress marker read by
        /// InstallFirmware.
        /// </summary>
        private const string IonFwUpdTempPath = @"C:\IonDevice\ionfwupd\fwupdate\";
        private const string IonFirmwareFile = "new.iof";
        /// <summary>
        /// These process names are matched without extension and case-insensitively by
        /// TerminateProcess; VelmeRio is ended before the application service stops, and the next
        /// three after it.
        /// </summary>
        private const string VelmeRioName = "VelmeRio";
        private const string WiFiDirectHelperName = "WiFiDirectHelper";
        private const string PingName = "ping";
        private const string CloudFlareName = "cloudflared";
        /// <summary>
        /// This process is killed only when the application service has not reached Stopped within
        /// three minutes.
        /// </summary>
        private const string LoaderSvcName = "IonLoaderWS.4";
        
        /// <summary>
        /// Records the outcome of one InstallFirmware pass; Success and Failed both mean
        /// shutdown.exe was already asked to reboot.
        /// </summary>
        enum FirmwareInstallReturnCode
        {
            NoAction = 0,
            Success = 1,
            Invalid = 2,
            Failed = 3,
        }
        #region DataMembers
        /// <summary>
        /// Unnamed mutex held across an install and around starting the application service; OnStop
        /// waits on it after the watch thread has ended.
        /// </summary>
        readonly Mutex m_FwUpdMutex = new Mutex();

        /// <summary>
        /// OnStop sets this; the watch loop's five-second wait returns early when it is signalled.
        /// </summary>
        private readonly ManualResetEvent m_WatchStop = new ManualResetEvent(false);

        private Thread m_WatchThread;

        private Logger m_Logger;

        /// <summary>
        /// Set when starting the application service throws, so a failure repeating every pass is
        /// logged once; a successful start clears it.
        /// </summary>
        private bool m_ServiceStartError;

        /// <summary>
        /// Outcomes that end the watch loop because a reboot is pending; NoAction and Invalid keep
        /// it looping and restarting the application.
        /// </summary>
        private readonly List<FirmwareInstallReturnCode> REBOOT_CODES = new List<FirmwareInstallReturnCode>()
        {                FirmwareInstallReturnCode.Success,
                        FirmwareInstallReturnCode.Failed,
        };
        #endregion DataMembers

        #region Constructors
        public IonFwUpdateService()
        {
            this.InitializeComponent();
        }
        #endregion Constructors

        #region Events
        /// <summary>
        /// The folders are created before the thread starts because validation extracts into the
        /// temp folder; these calls sit outside the try, so a failure here escapes OnStart.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            this.m_Logger = new Logger();

            if (!Directory.Exists(IonFwUpdStorePath))
            {
                Directory.CreateDirectory(IonFwUpdStorePath);
            }

            if (!Directory.Exists(IonFwUpdTempPath))
            {
                Directory.CreateDirectory(IonFwUpdTempPath);
            }

            try
            {
                var thProc = new Thread(this.WatchProcess);
                // A background thread does not keep the process alive on its own.
                thProc.IsBackground = true;
                thProc.Start();
                this.m_WatchThread = thProc;
            }
            catch (Exception x)
            {
                this.m_Logger.Log(x.ToString());
            }
        }

        /// <summary>
        /// Setting the event and joining the thread first ensures no pass is running before the
        /// mutex wait and logger disposal.
        /// </summary>
        protected override void OnStop()
        {
            this.m_Logger.Log("Stopping the FwUpdateService");
            this.m_WatchStop.Set();
            if (this.m_WatchThread != null)
            {
                this.m_WatchThread.Join();
            }
            // The watch thread releases the mutex in finally blocks before it exits, so after Join
            // this wait finds it free.
            this.m_FwUpdMutex.WaitOne();

            this.m_Logger.Log("FwUpdateService stopped");
            if (this.m_Logger != null)
            {
                this.m_Logger.Dispose();
                this.m_Logger = null;
            }
        }
        #endregion Events

        #region Private Methods
        /// <summary>
        /// Trace: no marker gives NoAction, so the application is restarted, the loop waits five
        /// seconds and repeats; a completed install gives Success, so the restart is skipped and
        /// the loop condition fails before waiting.
        /// </summary>
        private void WatchProcess() // ThreadStart
        {
            m_Logger.Log(string.Format("Entering the WatchProcess thread {0}", Assembly.GetExecutingAssembly().GetName().Version));

            try
            {
                FirmwareInstallReturnCode res = FirmwareInstallReturnCode.NoAction;
                do
                {
                    // The loop condition rechecks the result first, so a reboot outcome exits
                    // without touching the stop event.
                    res = InstallFirmware();

                    if (!REBOOT_CODES.Contains(res))
                    {
                        // Restart the Application
                        RunApplication();
                    }
                } while (REBOOT_CODES.Contains(res) == false && !this.m_WatchStop.WaitOne(5000, true));
            }
            catch (Exception x)
            {
                this.m_Logger.Log(x.ToString());
            }
            m_Logger.Log("Leaving the WatchProcess thread");
        }

        /// <summary>
        /// Acts only when the service exists and is Stopped; any other state leaves it alone until
        /// the next pass.
        /// </summary>
        private void RunApplication()
        {
            try
            {
                var srv = ServiceController.GetServices().FirstOrDefault(x => string.Compare(x.ServiceName, IonAppSvcName, true) == 0);

                if (srv != null)
                {
                    // Refresh discards the status cached by GetServices so the Stopped check sees
                    // the current state.
                    srv.Refresh();
                    // The mutex is tried only for a stopped service; if it stays busy for one
                    // second this pass skips the start and the next pass retries.
                    if ((srv.Status == ServiceControllerStatus.Stopped) && m_FwUpdMutex.WaitOne(1000))
                    {
                        try
                        {
                            if (!m_ServiceStartError)
                            {
                                m_Logger.Log("The LoaderWS process is stopped. Try to restart the process.");
                            }

                            srv.Start();
                            // Reached only when Start did not throw, so the next failure is logged
                            // again.
                            m_ServiceStartError = false;
                        }
                        finally
                        {
                            m_FwUpdMutex.ReleaseMutex();
                        }
                    }
                }
            }
            catch (Exception x)
            {
                // Only the first of a run of consecutive failures is logged.
                if (!m_ServiceStartError)
                {
                    m_Logger.Log(x.ToString());
                }

                m_ServiceStartError = true;
            }

        }

        /// <summary>
        /// The progress marker decides whether to install; without it, or when reading it throws,
        /// the method returns NoAction.
        /// </summary>
        private FirmwareInstallReturnCode InstallFirmware()
        {
            bool bValid = false;

            FirmwareInstallReturnCode res = FirmwareInstallReturnCode.NoAction;
            try
            {
                // Check if installation is in pregress
                string InstallProgressFile = Path.Combine(IonFwUpdTempPath, "update.progress");

                if (File.Exists(InstallProgressFile))
                {
                    FirmwareWinInstaller.FirmwareInstallStep currentInstallStep;
                    using (var file = File.OpenRead(InstallProgressFile))
                    {
                        // Only the first byte is read and cast to the installer's step value.
                        currentInstallStep = (FirmwareWinInstaller.FirmwareInstallStep)file.ReadByte();
                    }

                    // If it crash when step is at install firware let's continue install or uninstall update
                    bValid = (currentInstallStep == FirmwareWinInstaller.FirmwareInstallStep.InstallFirmware);
                }
            }
            catch (Exception x)
            {
                m_Logger.Log("Unable to check the installation step.");
                m_Logger.Log(x.ToString());
                bValid = false;
            }

            // The validity check and process stops below run only for a marker left at the install
            // step.
            if (bValid)
            {            
                m_Logger.Log("Firmware installation started.");
                bool mutexLocked = false;
                try
                {
                    // Check firmware Validity
                    if (!CheckFirmwareValidity())
                    {
                        m_Logger.Log("Firmware is invalid.");
                        // Returned before the mutex is taken, so the finally releases nothing; the
                        // marker stays, so the next pass validates again.
                        return FirmwareInstallReturnCode.Invalid;
                    }
                    else
                    {
                        m_Logger.Log("Firmware is valid.");
                    }

                    ServiceController srv = new ServiceController(IonAppSvcName);
                    // mutexLocked records ownership so the finally releases the mutex only when
                    // this wait succeeded.
                    m_FwUpdMutex.WaitOne();
                    mutexLocked = true;

                    //Terminate velmeRio, required to kill wifidirect helper...
                    TerminateProcess(VelmeRioName);

                    m_Logger.Log("IonAppService status: " + srv.Status.ToString());
                    // A service already stopped or stopping is not sent Stop; the wait below
                    // covers both cases.
                    if (srv.Status != ServiceControllerStatus.Stopped && srv.Status!= ServiceControllerStatus.StopPending)
                    {
                        m_Logger.Log("Try to stop the IonAppService");
                        srv.Stop();
                    }

                    m_Logger.Log("Wait until the IonAppService stopped");
                    try
                    {
                        // On timeout the loader process is killed and the steps continue as though
                        // the service had stopped.
                        srv.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromMinutes(3));
                    }
                    catch (System.ServiceProcess.TimeoutException)
                    {
                        // IonAppService didn't stop within the expected time, kill IonLoaderWS.4 
                        m_Logger.Log("IonAppService failed to stop within the expected time, killing IonLoaderWS.4."); 
                        TerminateProcess(LoaderSvcName);
                    }

                    m_Logger.Log("IonAppService stopped");

                    TerminateProcess(WiFiDirectHelperName);
                    TerminateProcess(PingName);
                    TerminateProcess(CloudFlareName);

                    // DoFirmwareUpdate throws when the installer reports failure, which moves
                    // control to the catch, where the outcome becomes Failed.
                    DoFirmwareUpdate();

                    // Give time to the update store to write the update result
                    Thread.Sleep(500);

                    m_Logger.Log("Initiating reboot");
                    // shutdown.exe arguments: /r restarts, /t 5 delays five seconds, /d p:4:1
                    // records a planned reason code, and /c sets the displayed comment.
                    string cmd = $@"/r /t 5 /d p:4:1 /c ""A firmware update in progress requires a system reboot.""";
                    Process.Start("shutdown.exe", cmd);
                    // Success is set only after shutdown.exe was launched; the watch loop then
                    // stops without restarting the application.
                    res = FirmwareInstallReturnCode.Success;
                }
                catch (Exception x)
                {
                    m_Logger.Log("Failed to install the firmware.");
                    m_Logger.Log(x.ToString());

                    // A failed install also ends in a reboot, so this pass never falls back to
                    // restarting the application service.
                    res = FirmwareInstallReturnCode.Failed;
                    m_Logger.Log("Initiating reboot");
                    string cmd = $@"/r /t 5 /d p:4:1 /c ""A firmware update in progress requires a system reboot.""";
                    Process.Start("shutdown.exe", cmd);
                }
                finally
                {
                    if (mutexLocked)
                    {
                        m_FwUpdMutex.ReleaseMutex();
                    }
                }
                m_Logger.Log("Leaving the OnNewFirmware thread");
            }

            return res;
        }

        /// <summary>
        /// Only the first process whose name matches is ended; exceptions from Kill propagate to
        /// InstallFirmware's catch.
        /// </summary>
        private void TerminateProcess(string processName)
        {
            var process = Process.GetProcesses().FirstOrDefault(x => string.Compare(processName, x.ProcessName, true) == 0);

            if (process != null)
            {
                m_Logger.Log($"Process {processName} is present, stopping {processName}.");
                // A process without a main window makes CloseMainWindow return false and is killed
                // at once; one that accepts the close gets ten seconds before it is killed.
                if (process.CloseMainWindow())
                {
                    if (!process.WaitForExit(10000)) // wait up to 10s
                    {
                        m_Logger.Log($"Process {processName} uncooperative, kill {processName}.");
                        process.Kill();
                    }
                }
                else
                {
                    process.Kill();
                }
            }
        }

        /// <summary>
        /// Returns true only when the package opens, reports itself compatible and extracts into
        /// the temp folder; any exception yields false.
        /// </summary>
        private bool CheckFirmwareValidity()
        {
            m_Logger.Log("Check Firmware validity : " + IonFwUpdStorePath + IonFirmwareFile);


            FirmwareWinInstaller updater = new FirmwareWinInstaller(m_Logger);

            string FirmwareStoreFile = Path.Combine(IonFwUpdStorePath, IonFirmwareFile);
            bool valid = false;
            try
            {
                m_Logger.Log("Check Firmware validity - Try to open the file");

                if (updater.Open(FirmwareStoreFile))
                {
                    valid = updater.IsFirmwareCompatible;

                    m_Logger.Log("Check Firmware validity - Extract Firmware");
                    // Extraction runs even when the package is not compatible; the &= only
                    // combines both results.
                    valid &= updater.ExtractFirmware(IonFwUpdTempPath);
                }

                // This call is skipped when an earlier step throws.
                updater.Close();

            }
            catch (Exception x)
            {
                m_Logger.Log("Error checking firmware validity : " + x.StackTrace);
                valid = false;
            }
            return valid;
        }

        /// <summary>
        /// Uses a separate installer instance from the validation step, reopening the package by
        /// path.
        /// </summary>
        private void DoFirmwareUpdate()
        {

            FirmwareWinInstaller updater = new FirmwareWinInstaller(m_Logger);

            string FirmwareStoreFile = Path.Combine(IonFwUpdStorePath, IonFirmwareFile);

            if (!updater.Install(FirmwareStoreFile))
            {
                // The service exit code is set before the exception reaches InstallFirmware's
                // catch.
                this.ExitCode = -1;
                throw new UpdateException("Firmware installation failed.");
            }

        }

        #endregion Private Methods
    }
}
