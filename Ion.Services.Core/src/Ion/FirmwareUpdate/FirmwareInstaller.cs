/*
 * Runs a firmware upgrade as a state machine that survives reboots. The current step and a retry
 * count are kept as two bytes in update.progress, and each boot reads them to decide what to do
 * next. The async entry points stage an uploaded file or stream under the data directory and run
 * InstallFirmware on a worker thread. InstallFirmware resets storage, validates and extracts the
 * archive against the built-in RSA and ECDSA keys, persists the InstallFirmware step and reboots.
 * On later boots EarlyResumeInstallFirmware and ResumeInstallFirmware move through secondary-board
 * installs, a 30-second stability test and a commit, or revert once the retry limit is passed.
 * Every progress message and lifecycle event is fired and also appended to a JSON history that the
 * constructor reloads, while m_FirmwareUpgradeLock serialises upgrade starts and
 * m_FirmwareUpgradeEventLock guards that history.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.TimerManager;
using Ion.Services.Core;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using TraceLevel = Ion.Framework.Logging.TraceLevel;

namespace Ion.FirmwareUpdate
{
    /// <summary>
    /// The single instance comes from GetInstance. The private constructor reads board information,
    /// update.progress and the event history from disk, so building it is not free.
    /// </summary>
    [EventPublisher(@"System/FirmwareUpgradeProgress")]
    [EventPublisher(@"System/FirmwareUpgradeStarted")]
    [EventPublisher(@"System/FirmwareUpgradeCompleted")]
    public class FirmwareInstaller : IFirmwareInstaller
    {
        /// <summary>
        /// Private data store that holds new.iof on Cerberus and Hydra boards; CleanPrivateStore
        /// deletes and recreates it.
        /// </summary>
        private readonly Guid m_PrivateStoreId = new Guid("9AD9A192-5A0D-449F-891D-C4ADF4AB10E7");
        /// <summary>
        /// Private data store holding events.json, the upgrade event history that
        /// FireAndSaveUpgradeEvent rewrites on every event.
        /// </summary>
        private readonly Guid m_LastUpgradeEventsStoreId = new Guid("C7BCADC0-A36D-4817-8C83-FAF800C5F930");
        /// <summary>
        /// Staging store for firmware files copied from outside the data directory or read from a
        /// stream. Both FirmwareUpgradeAsync overloads empty it before staging a new file.
        /// </summary>
        private readonly Guid m_AcquisitionStoreId = new Guid("A6F3C53E-1F67-4174-882A-40FD55FE1215");
        /// <summary>
        /// A resume step proceeds while the count, incremented at the start of
        /// ResumeInstallFirmware, is at most this value. A step entered with count 1 gets resumes
        /// at 2, 3, 4 and 5, and the resume that raises it to 6 takes the failure branch; a step
        /// entered with count 0 gets five.
        /// </summary>
        private const uint MAX_RETRY = 5;
        /// <summary>
        /// Created on the first GetInstance call and kept for the life of the process.
        /// </summary>
        private static FirmwareInstaller m_FwInstallerInstance = null;
        /// <summary>
        /// Lowest registry 'Release' value that ValidateFirmware accepts in its .NET Framework
        /// check.
        /// </summary>
        private readonly int m_RequiredMinimumDotNetVersion = 394254;
        private readonly ILogger m_Logger = IonLogger.GetInstance();

        /// <summary>
        /// Base directory from EnvironmentInfo; firmwarefiles, fwupdate and the update service
        /// binaries all sit under it.
        /// </summary>
        private readonly DirectoryInfo m_BaseDir;
        private readonly DirectoryInfo m_FirmwareFilesDir;
        private readonly DirectoryInfo m_TempDir;
        /// <summary>
        /// Same directory as m_TempDir except on Cerberus, where it is under /run. InstallSlaves
        /// extracts secondary firmware here and then deletes and recreates it. When it is
        /// m_TempDir, that delete also removes update.progress.
        /// </summary>
        private readonly DirectoryInfo m_TempVolatileDir;
        /// <summary>
        /// Not readonly because CleanPrivateStore replaces it with a freshly created directory.
        /// </summary>
        private DirectoryInfo m_PrivateStore;

        /// <summary>
        /// Where an incoming archive is moved for validation: the private store on Cerberus and
        /// Hydra, firmwarefiles elsewhere. ResetStorage deletes whatever is there.
        /// </summary>
        private readonly FileInfo m_NewFirmwareArchive;
        /// <summary>
        /// CommitFirmware deletes current.iof and old.iof. RevertFirmware copies current.iof back
        /// into the new-archive path when the file exists.
        /// </summary>
        private readonly FileInfo m_CurrentFirmwareArchive;
        private readonly FileInfo m_OldFirmwareArchive;
        /// <summary>
        /// Two-byte progress record: byte 0 is the FirmwareInstallStep and byte 1 is the retry
        /// count. It lives inside m_TempDir, so anything that wipes that directory also makes the
        /// step read as Unavailable.
        /// </summary>
        private readonly FileInfo m_ProgressFile;
        /// <summary>
        /// Running update service binaries and their '.Install' replacements. CommitFwUpdateService
        /// swaps a replacement in when one exists.
        /// </summary>
        private readonly FileInfo m_CurrentFwuServiceFile;
        private readonly FileInfo m_NewFwuServiceFile;
        private readonly FileInfo m_CurrentFwuServiceDll;
        private readonly FileInfo m_NewFwuServiceDll;

        /// <summary>
        /// Fetched lazily by GetLedManager; each method that uses it calls that first.
        /// </summary>
        private ILedManager m_LedMgr = null;
        /// <summary>
        /// Number of one-second stability ticks counted so far; reset to zero when the test starts.
        /// </summary>
        private uint m_StabilityCountdown;
        /// <summary>
        /// Scheduled one second at a time. StabilityTimerExpiredCallback reschedules it until
        /// STABILITY_TIMEOUT ticks have passed.
        /// </summary>
        private readonly IonTimer m_StabilityTimer = new IonTimer("'Firmware Update Stability Test'");
        private const string STABILITY_TIMER_NAME = @"'Firmware Update Stability Test'";
        /// <summary>
        /// Length of the stability test in one-second ticks, so about 30 seconds.
        /// </summary>
        private const uint STABILITY_TIMEOUT = 30;
        private const string LAST_UPDATE_EVENTS_FILE_NAME = "events.json";

        /// <summary>
        /// Verification keys given to every FirmwareArchive and SlaveFirmwareArchive before the
        /// archive is opened.
        /// </summary>
        private const string RSA_VERIFICATION_KEY = "<RSAKeyValue><Modulus>4GdauEZLuvL7GDDCXnur5bWGLwRRnOUSuMbCXLT6pUF14QjEuGRJonO+L4m5VSu0cZuDB5ANGqzo6WFHYGPaFwiVR5t3smqpaNQlrPxrWP6oWg6r/LWCwrc8sQl1UOORtuKkdRm1PvCQp+M/rjubW4bO3LO+zZlHrBVXLVz2sj8=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
        private const string ECDSA_P256_VERIFICATION_KEY_BLOB = "BHOuYig3DQCOWtTS9ePj1Xolf8M7NknQvmAYmyBz+Rxr+tsrugx+Or2Gr64x5ina9rXP+DSFxL69jlM3aGAgsco=";

        /// <summary>
        /// Version that was running when InstallFirmware started. It is kept only in memory, so
        /// after a reboot GetPreviousFirmwareVersion falls back to the event history.
        /// </summary>
        private string m_PreviousFirmwareVersion;
        /// <summary>
        /// Both tasks start out completed, so the 'in progress' checks read false until an upgrade
        /// or download is launched.
        /// </summary>
        private Task m_FirmwareUpgradeTask = Task.CompletedTask;
        private Task m_AcquireFirmwareTask = Task.CompletedTask;
        /// <summary>
        /// Held while checking for an active upgrade and recording the new task, so two callers
        /// cannot both start one.
        /// </summary>
        private readonly object m_FirmwareUpgradeLock = new object();
        /// <summary>
        /// Guards m_LastUpgradeEvents and the events.json file written from it.
        /// </summary>
        private readonly object m_FirmwareUpgradeEventLock = new object();
        /// <summary>
        /// In-memory copy of the events.json history; InitLastUpgradeEvents replaces it during
        /// construction.
        /// </summary>
        private List<FirmwareUpgradeEvent> m_LastUpgradeEvents = new List<FirmwareUpgradeEvent>();

        /// <summary>
        /// Each value is persisted as one byte in update.progress and read back on the next boot.
        /// The numbers must stay stable so that a file already on disk is read correctly.
        /// </summary>
        private enum FirmwareInstallStep : int
        {
            /// <summary>
            /// Idle and Unavailable are the only steps that IsFirmwareInstallationInProgress treats
            /// as no installation. LoadProgress reports Unavailable when the progress file is
            /// missing or unreadable.
            /// </summary>
            Idle = 0,
            ValidateFirmware = 1,
            InstallFirmware = 2,
            TestStability = 3,
            Unavailable = 4,
            InstallSlavesFirmware = 5,
            InstallAdditionnalPostInstal = 6,
        }

        #region IFirmwareInstaller

        public bool IsFirmwareInstallationInProgress
        {
            get
            {
                // Reads update.progress from disk on every access; the step is not cached.
                FirmwareInstallStep step = InstallationStep;
                return step != FirmwareInstallStep.Idle && step != FirmwareInstallStep.Unavailable;
            }
        }

        /// <summary>
        /// Combines the persisted step with the in-memory task. A stream download runs before any
        /// step is written, so it still blocks a second start.
        /// </summary>
        public bool IsFirmwareUpgradeProcessActive => IsFirmwareInstallationInProgress || !m_FirmwareUpgradeTask.IsCompleted;
        public bool IsFirmwareAcquisitionInProgress => !m_AcquireFirmwareTask.IsCompleted;
        public IReadOnlyCollection<FirmwareUpgradeEvent> LastUpgradeEvents
        {
            get
            {
                // Returns a copy taken under the lock, so callers can enumerate it while other
                // threads keep appending.
                lock (m_FirmwareUpgradeEventLock)
                {
                    return m_LastUpgradeEvents.ToList().AsReadOnly();
                }
            }
        }

        #endregion

        private FirmwareInstaller()
        {
            // The board family is read once. It decides where the volatile temp directory and the
            // new archive live.
            BoardInfoBoardFamily family = BoardInfoWrapper.GetBoardFamily(BoardInfoBoard.Plugin2);
            m_BaseDir = EnvironmentInfo.GetIonFwUpdDirectory();
            m_FirmwareFilesDir = new DirectoryInfo(Path.Combine(m_BaseDir.FullName, "firmwarefiles"));
            m_TempDir = new DirectoryInfo(Path.Combine(m_BaseDir.FullName, "fwupdate"));
            m_TempVolatileDir = m_TempDir;
            if (family == BoardInfoBoardFamily.Cerberus)
            {
                m_TempVolatileDir = new DirectoryInfo(@"/run/iondata/fwupdate");
            }
            m_PrivateStore = EnvironmentInfo.GetPrivateDataStoreDirectory(m_PrivateStoreId, true);
            if (family == BoardInfoBoardFamily.Cerberus ||
                family == BoardInfoBoardFamily.Hydra)
            {
                m_NewFirmwareArchive = new FileInfo(Path.Combine(m_PrivateStore.FullName, "new.iof"));
            }
            else
            {
                m_NewFirmwareArchive = new FileInfo(Path.Combine(m_FirmwareFilesDir.FullName, "new.iof"));
            }
            m_CurrentFirmwareArchive = new FileInfo(Path.Combine(m_FirmwareFilesDir.FullName, "current.iof"));
            m_OldFirmwareArchive = new FileInfo(Path.Combine(m_FirmwareFilesDir.FullName, "old.iof"));
            m_ProgressFile = new FileInfo(Path.Combine(m_TempDir.FullName, "update.progress"));
            m_CurrentFwuServiceFile = new FileInfo(Path.Combine(m_BaseDir.FullName, "IonFwUpdateService.exe"));
            m_NewFwuServiceFile = new FileInfo(Path.Combine(m_BaseDir.FullName, "IonFwUpdateService.exe.Install"));
            m_CurrentFwuServiceDll = new FileInfo(Path.Combine(m_BaseDir.FullName, "tar-cs.dll"));
            m_NewFwuServiceDll = new FileInfo(Path.Combine(m_BaseDir.FullName, "tar-cs.dll.Install"));

            // Must run after every path above is set, because it reads update.progress through
            // IsFirmwareInstallationInProgress.
            InitLastUpgradeEvents();
        }

        #region IFirmwareInstaller

        /// <summary>
        /// The first call builds the instance, which reads board information and the event history
        /// from disk.
        /// </summary>
        public static IFirmwareInstaller GetInstance()
        {
            if (m_FwInstallerInstance == null)
            {
                m_FwInstallerInstance = new FirmwareInstaller();
            }
            return m_FwInstallerInstance;
        }

        /// <summary>
        /// Rejects an empty path, and throws InvalidOperationException while another upgrade or
        /// download is active. The returned task ends when the install does; cancelling only stops
        /// this wait.
        /// </summary>
        public async Task FirmwareUpgradeAsync(string filePath, CancellationToken cancellationToken = default)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                throw new ArgumentException("FilePath cannot be empty", nameof(filePath));
            }

            Task upgradeTask;
            lock (m_FirmwareUpgradeLock)
            {
                if (IsFirmwareUpgradeProcessActive)
                {
                    throw new InvalidOperationException("Firmware upgrade in progress");
                }

                // Emptying the staging store first leaves no same-named file behind, since
                // File.Copy here does not overwrite.
                EnvironmentInfo.CleanupStore(m_AcquisitionStoreId);

                m_Logger.Log(TraceModule.ModuleService, TraceLevel.Verbose, "Starting firmware upgrade for: " + filePath);

                // The firmware file must be under IonData to be accessible by the IonFwUpdateService.
                string srcFirmwareFile = filePath;
                // A file outside the data directory is copied into the acquisition store under its
                // own file name; the caller's file stays where it was.
                if (!filePath.StartsWith(EnvironmentInfo.GetIonDataDirectory().FullName))
                {
                    srcFirmwareFile = Path.Combine(EnvironmentInfo.GetPrivateDataStoreDirectory(m_AcquisitionStoreId, false).FullName, Path.GetFileName(filePath));
                    File.Copy(filePath, srcFirmwareFile);
                }

                // Each upgrade starts a fresh history, so LastUpgradeEvents describes only this
                // attempt.
                ClearLastUpgradeEvents();

                // The async method runs until Task.Run hands InstallFirmware to a pool thread, so
                // the lock is released without waiting for the install.
                upgradeTask = HandleFirmwareUpgradeAsync(srcFirmwareFile);
                // Recorded before the lock is released so the next caller's
                // IsFirmwareUpgradeProcessActive check sees it.
                m_FirmwareUpgradeTask = upgradeTask;
            }

            // Wait outside of the lock to avoid deadlock
            try
            {
                await WaitWithCancellation(upgradeTask, cancellationToken);
            }
            catch (OperationCanceledException)
            {
                m_Logger.Log(TraceModule.ModuleService, TraceLevel.Verbose, "Firmware upgrade wait canceled, upgrade continues in background");
                throw;
            }
        }

        /// <summary>
        /// Unlike the path overload, the token also reaches the download. Cancelling during the
        /// download aborts the copy and deletes the partial file; cancelling after it only stops
        /// the wait.
        /// </summary>
        public async Task FirmwareUpgradeAsync(Stream firmwareStream, string filename, long? totalSize = null, CancellationToken cancellationToken = default)
        {
            if (firmwareStream == null)
            {
                throw new ArgumentNullException(nameof(firmwareStream));
            }
            if (string.IsNullOrEmpty(filename))
            {
                throw new ArgumentException("Filename cannot be empty", nameof(filename));
            }

            Task upgradeTask;
            lock (m_FirmwareUpgradeLock)
            {
                if (IsFirmwareUpgradeProcessActive)
                {
                    throw new InvalidOperationException("Firmware upgrade in progress");
                }

                EnvironmentInfo.CleanupStore(m_AcquisitionStoreId);

                // The firmware file must be under IonData to be accessible by the IonFwUpdateService.
                string privateStorePath = EnvironmentInfo.GetPrivateDataStoreDirectory(m_AcquisitionStoreId, false).FullName;
                // GetFileName keeps only the last part of the caller's name, so the file always
                // lands directly in the acquisition store.
                string destPath = Path.Combine(privateStorePath, Path.GetFileName(filename));

                m_Logger.Log(TraceModule.ModuleService, TraceLevel.Verbose, "Starting firmware upgrade from stream, saving to: " + destPath);

                ClearLastUpgradeEvents();

                // Calling the async method runs it synchronously up to its first await that does
                // not finish at once. The AcquisitionStarted event, the file creation and possibly
                // early reads therefore happen while the lock is held.
                upgradeTask = AcquireAndHandleFirmwareUpgradeAsync(firmwareStream, destPath, totalSize, cancellationToken);
                m_FirmwareUpgradeTask = upgradeTask;
            }

            // Wait outside of the lock to avoid deadlock
            try
            {
                await WaitWithCancellation(upgradeTask, cancellationToken);
            }
            catch (OperationCanceledException)
            {
                m_Logger.Log(TraceModule.ModuleService, TraceLevel.Verbose, "Firmware upgrade wait canceled, upgrade may continue in background if download succeeded");
                throw;
            }
        }

        /// <summary>
        /// Returns true when validation succeeds; off the emulator that path reboots the device. On
        /// the emulator it returns true and leaves the persisted step at ValidateFirmware. It
        /// returns false for an install already in progress, a service or storage failure, a failed
        /// validation or any exception.
        /// </summary>
        public bool InstallFirmware(string archivePath)
        {
            bool success = false;
            bool validationStarted = false;

            try
            {
                GetLedManager();

                FileInfo archive = new FileInfo(archivePath);

                // Captured first so the Started and Completed events can report it.
                m_PreviousFirmwareVersion = BoardInfoWrapper.GetFirmwareVersion().ToString();
                EventManagerArgs args = new EventManagerArgs(GetType().Name);
                args["file"] = archive.Name;
                args["previousversion"] = m_PreviousFirmwareVersion;
                // Fired before the in-progress check, so even a rejected attempt adds a Started
                // event to the history.
                FireAndSaveUpgradeEvent(@"System/FirmwareUpgradeStarted", args);

                // Reads the persisted step, so a step left by an interrupted earlier run blocks a
                // new install here.
                if (IsFirmwareInstallationInProgress)
                {
                    UpdateProgressLog(100, BaseFirmwareArchive.FirmwareInstallCode.AlreadyInProgress, "Unable to start the firmware update.  A firmware update is already in progress.");
                    return false;
                }

                if (!ConfigurationSettings.GetInstance().IsEmulator)
                {
                    // On non-Windows platforms StartFwUpdateService returns true without doing
                    // anything.
                    if (!StartFwUpdateService())
                    {
                        UpdateProgressLog(100, BaseFirmwareArchive.FirmwareInstallCode.ServiceNotReady, "Unable to start the firmware update service.");
                        return false;
                    }
                }

                ((IUserAccessLogger)m_Logger).Log(TraceModule.ModuleService, UserAccessAction.FirmwareUpgradeStarted, "Firmware update started from " + m_PreviousFirmwareVersion + ".");

                m_LedMgr.SetFirmwareUpdate();

                UpdateProgressLog(0, BaseFirmwareArchive.FirmwareInstallCode.UploadComplete, "Firmware uploaded.  Saving to internal storage...");

                m_OldFirmwareArchive.Refresh();
                if (m_OldFirmwareArchive.Exists)
                {
                    m_Logger.Log(TraceModule.ModuleService, TraceLevel.Warning, "Delete the file : " + m_OldFirmwareArchive.FullName);
                    File.Delete(m_OldFirmwareArchive.FullName);
                }

                // ResetStorage deletes update.progress, the whole temp directory and any existing
                // new archive, then recreates the directories.
                if (!ResetStorage())
                {
                    m_LedMgr.ResetFirmwareUpdate();
                    UpdateProgressLog(100, BaseFirmwareArchive.FirmwareInstallCode.FileCopyFailed, "Unable to start the firmware update.  Storage is unavailable.");
                    return false;
                }

                // The step is persisted before the archive is moved and validated, so a reboot
                // during validation resumes at ValidateFirmware. validationStarted tells the catch
                // block that this run now owns the persisted state and must roll it back.
                InstallationStep = FirmwareInstallStep.ValidateFirmware;
                RetryCount = 1;
                validationStarted = true;

                if (!archivePath.Equals(m_NewFirmwareArchive.FullName))
                {
                    // ResetStorage has just removed any file at the destination, and File.Move
                    // needs that path to be free.
                    File.Move(archivePath, m_NewFirmwareArchive.FullName);
                }

                UpdateProgressLog(0, BaseFirmwareArchive.FirmwareInstallCode.ValidationStarted, "Validating and decompressing firmware...");

                // ValidateFirmware always reads the new-archive path, so it has to run after the
                // move.
                success = ValidateFirmware();

                if (success && !ConfigurationSettings.GetInstance().IsEmulator)
                {
                    // Stop the DHCP server to avoid any conflict with the IP provisioning mecanism.
                    ServiceController dhcpService = ServiceController.GetServices().FirstOrDefault(s => string.Compare(s.ServiceName, "DHCPServer", true) == 0);
                    // dhcpsrv.exe -stop runs only when a service named DHCPServer exists, and the
                    // wait for it is capped at ten seconds.
                    if (dhcpService != null)
                    {
                        ProcessStartInfo stopDhcpServerCmd = new ProcessStartInfo();
                        stopDhcpServerCmd.FileName = Path.Combine(EnvironmentInfo.GetBinToolsDirectory().FullName, "dhcpsrv.exe");
                        stopDhcpServerCmd.Arguments = "-stop";
                        dhcpService.Refresh();
                        using (Process process = Process.Start(stopDhcpServerCmd))
                        {
                            process.WaitForExit(10000);
                        }
                    }

                    // Persisted before the reboot, so on the next boot ResumeInstallFirmware sees
                    // InstallFirmware with count 1.
                    InstallationStep = FirmwareInstallStep.InstallFirmware;
                    RetryCount = 1;

                    // Delete firmware archive to solve low space issue
                    if (BoardInfoWrapper.GetBoardFamily(BoardInfoBoard.Plugin2) == BoardInfoBoardFamily.Caliban)
                    {
                        // Only the archive is deleted; the content that ValidateFirmware extracted
                        // stays in the temp directory.
                        m_Logger.Log(TraceModule.ModuleService, TraceLevel.Info, "Delete iof {0}", m_NewFirmwareArchive.FullName);
                        File.Delete(m_NewFirmwareArchive.FullName);
                    }

                    UpdateProgressLog(0, BaseFirmwareArchive.FirmwareInstallCode.ValidationComplete, "Firmware ready for installation.  Rebooting device...");
                    // Gives the progress event a second to go out before the reboot.
                    Thread.Sleep(1000);
                    SystemReboot.Reboot();
                }
                else if (!success)
                {
                    // Rollback leaves the step Idle with count zero, so a new install can start.
                    UpdateProgressLog(100, BaseFirmwareArchive.FirmwareInstallCode.ValidationFailed, "Firmware is invalid, incompatible with this device or corrupt.");
                    m_LedMgr.ResetFirmwareUpdate();
                    ResetStorage();
                    InstallationStep = FirmwareInstallStep.Idle;
                    RetryCount = 0;
                }
            }
            catch (Exception e)
            {
                // Before validationStarted is set, the persisted state belongs to whatever was
                // there before, such as a running install, so it is left untouched. The failure
                // progress report is sent either way.
                m_Logger.Log(TraceModule.ModuleService, TraceLevel.Warning, "Install Update error ex: {0}", e.ToString());
                UpdateProgressLog(100, BaseFirmwareArchive.FirmwareInstallCode.ValidationFailed, "Firmware is invalid, incompatible with this device or corrupt.");
                if (validationStarted)
                {
                    m_LedMgr.ResetFirmwareUpdate();
                    ResetStorage();
                    InstallationStep = FirmwareInstallStep.Idle;
                    RetryCount = 0;
                }
                success = false;
            }

            return success;
        }

        /// <summary>
        /// This method is executed during IonServices startup.
        /// All post install tasks must be finished before the return.
        /// </summary>
        /// <returns></returns>
        public bool EarlyResumeInstallFirmware()
        {
            // Nothing to do when no installation is recorded.
            if (!IsFirmwareInstallationInProgress)
            {
                return false;
            }

            // Only InstallAdditionnalPostInstal has early work. Every other active step is left
            // for ResumeInstallFirmware and reported as true.
            if (InstallationStep != FirmwareInstallStep.InstallAdditionnalPostInstal)
            {
                return true;
            }

            // Stays true: a failing script is logged but changes neither the result nor the move
            // to TestStability.
            bool success = true;

            // Only Caliban boards have a post-update script, at scripts/PostUpdate.sh one level
            // above the root directory. Other families go straight to the stability step.
            string scriptPath = BoardInfoWrapper.GetBoardFamily(BoardInfoBoard.Plugin2) == BoardInfoBoardFamily.Caliban ? Path.Combine(EnvironmentInfo.GetRootDirectory().FullName, "..", "scripts", "PostUpdate.sh") : null;
            if (!string.IsNullOrEmpty(scriptPath))
            {
                string outputl = string.Empty, error = string.Empty;
                int rc = 0;
                if (EnvironmentInfo.IsUnixPlatform())
                {
                    rc = LinuxHelper.ExecuteLinuxCommandEx(scriptPath, ref outputl, ref error);
                }
                else
                {
                    ProcessStartInfo scriptCmd = new ProcessStartInfo("cmd.exe", "/C " + scriptPath);
                    scriptCmd.CreateNoWindow = true;
                    scriptCmd.UseShellExecute = false;
                    scriptCmd.RedirectStandardError = true;
                    scriptCmd.RedirectStandardOutput = true;
                    using (Process process = Process.Start(scriptCmd))
                    {
                        // Standard error is drained asynchronously while standard output is read,
                        // so a child that fills one pipe cannot stall while the other is being
                        // read.
                        Task<string> errorTask = process.StandardError.ReadToEndAsync();
                        outputl = process.StandardOutput.ReadToEnd();
                        process.WaitForExit();
                        rc = process.ExitCode;
                        error = errorTask.Result;
                    }
                }
                if (rc != 0)
                {
                    m_Logger.Log(TraceModule.ModuleSystem, TraceLevel.Error, $"EarlyResumeInstallFirmware: Early Script return error code {rc}");
                    m_Logger.Log(TraceModule.ModuleSystem, TraceLevel.Warning, $"EarlyResumeInstallFirmware: Early Script return stdout {outputl}");
                    m_Logger.Log(TraceModule.ModuleSystem, TraceLevel.Warning, $"EarlyResumeInstallFirmware: Early Script return stderr {error}");
                }
            }

            // The retry count is left unchanged; the next ResumeInstallFirmware increments it and
            // starts the stability test.
            InstallationStep = FirmwareInstallStep.TestStability;

            return success;
        }

        /// <summary>
        /// Increments the persisted retry count, then acts on the persisted step. A step with no
        /// case below, including InstallAdditionnalPostInstal, returns false after the LED has been
        /// set and the Resumed event fired.
        /// </summary>
        public bool ResumeInstallFirmware()
        {
            GetLedManager();

            if (!IsFirmwareInstallationInProgress)
            {
                return false;
            }

            m_LedMgr.SetFirmwareUpdate();
            FireAndSaveUpgradeEvent(@"System/FirmwareUpgradeResumed", new EventManagerArgs(GetType().Name));

            UpdateProgressLog(0, BaseFirmwareArchive.FirmwareInstallCode.ResumeUpdate, "Resuming firmware update...");

            // Persisted before the step's work, so a crash or reboot during the step still counts
            // as an attempt.
            RetryCount = RetryCount + 1;

            bool success = false;
            switch (InstallationStep)
            {
                case FirmwareInstallStep.ValidateFirmware:
                    // Past MAX_RETRY, validation is skipped and the else branch rolls back exactly
                    // as for a failed validation.
                    if (RetryCount <= MAX_RETRY)
                        success = ValidateFirmware();
                    if (success)
                    {
                        InstallationStep = FirmwareInstallStep.InstallFirmware;
                        RetryCount = 1;

                        UpdateProgressLog(0, BaseFirmwareArchive.FirmwareInstallCode.ValidationComplete, "Firmware ready for installation.  Preparing to reboot...");
                        Thread.Sleep(1000);
                        SystemReboot.Reboot();
                    }
                    else
                    {
                        UpdateProgressLog(100, BaseFirmwareArchive.FirmwareInstallCode.ValidationFailed, "Firmware is invalid, incompatible with this device or corrupt.");
                        m_LedMgr.ResetFirmwareUpdate();
                        ResetStorage();
                        InstallationStep = FirmwareInstallStep.Idle;
                        RetryCount = 0;
                    }
                    break;

                case FirmwareInstallStep.InstallFirmware:
                    if (RetryCount <= MAX_RETRY)
                    {
                        success = true;

                        UpdateProgressLog(0, BaseFirmwareArchive.FirmwareInstallCode.ValidationComplete, "Firmware installation interrupted.  Resuming installation...");
                        Thread.Sleep(1000);

                        // Reset and reboot
                        InstallationStep = FirmwareInstallStep.Idle;
                        // Reading RetryCount after the Idle write still returns the incremented
                        // count, because the step and the count are separate bytes; the count is
                        // written back unchanged before the reboot.
                        SaveProgress(null, RetryCount);
                        SystemReboot.Reboot();
                    }
                    else
                    {
                        // We did fail to copy the new bootloader or the new firmware.
                        // The device is in an unknown state, likely to be unusable.
                        // There is nothing we can do here and the user must try again with a new firmware file.
                        // However, the last installation log is shown to the user to ease support
                        UpdateProgressLog(100, BaseFirmwareArchive.FirmwareInstallCode.FileCopyFailed, "Firmware installation failed multiple times.  Restoring previous firmware...");
                        Thread.Sleep(1000);
                        // RevertFirmware resets storage and hands a copy of current.iof to
                        // InstallFirmware; the reboot follows whatever that returns.
                        RevertFirmware();
                        SystemReboot.Reboot();
                    }
                    break;

                case FirmwareInstallStep.InstallSlavesFirmware:
                    if (RetryCount <= MAX_RETRY)
                    {
                        if (SlavesFirmwarePresent())
                        {
                            // InstallSlaves runs on its own thread. When it finishes it moves to
                            // TestStability and calls ResumeInstallFirmware again, so this call
                            // returns false straight away.
                            ThreadManager.GetInstance().CreateThread("InstallSlaves", InstallSlaves, true);
                        }
                        else
                        {
                            // With no secondary archives extracted, the step jumps to
                            // TestStability with count 0. The recursive call raises the count to 1
                            // and starts the stability test, and its result is not used here.
                            InstallationStep = FirmwareInstallStep.TestStability;
                            RetryCount = 0;
                            ResumeInstallFirmware();
                        }
                    }
                    else
                    {
                        // All reboots or all retry failed. Factory firmware only, restore old firmware.
                        UpdateProgressLog(100, BaseFirmwareArchive.FirmwareInstallCode.FileCopyFailed, "Secondary firmwares installation failed multiple times.  Restoring previous firmware...");
                        Thread.Sleep(1000);
                        RevertFirmware();
                        SystemReboot.Reboot();
                    }
                    break;

                case FirmwareInstallStep.TestStability:
                    if (RetryCount <= MAX_RETRY)
                    {
                        UpdateProgressLog(90, BaseFirmwareArchive.FirmwareInstallCode.StabilityTestStarted, "Testing firmware stability...");
                        m_StabilityCountdown = 0;
                        // From here the callback drives the test. It reschedules the one-second
                        // timer until 30 ticks have passed and then calls CommitFirmware.
                        m_StabilityTimer.ExpirationCallback += StabilityTimerExpiredCallback;
                        m_StabilityTimer.ScheduleTaskInSeconds(1);
                        // True means the test has started, not that it has passed.
                        success = true;
                    }
                    else
                    {
                        // Factory firmware only, restore old firmware.
                        UpdateProgressLog(100, BaseFirmwareArchive.FirmwareInstallCode.StabilityTestFailed, "Firmware is unstable.  Restoring previous firmware...");
                        Thread.Sleep(1000);
                        RevertFirmware();
                        SystemReboot.Reboot();
                    }
                    break;
            }

            return success;
        }

        /// <summary>
        /// Deletes the store and everything in it, including new.iof on Cerberus and Hydra, then
        /// recreates it empty. A missing store is left as it is.
        /// </summary>
        public void CleanPrivateStore()
        {
            m_PrivateStore.Refresh();
            if (m_PrivateStore.Exists)
            {
                m_PrivateStore.Delete(true);
                m_PrivateStore = EnvironmentInfo.GetPrivateDataStoreDirectory(m_PrivateStoreId, true);
            }
        }

        #endregion

        //
        // Called only within module
        //
        private void SendSlaveUpdateState(bool Starting)
        {
            try
            {
                // The Starting flag is the only argument. A failure to fire or save is swallowed,
                // so InstallSlaves carries on.
                EventManagerArgs args = new EventManagerArgs(GetType().Name);
                args["Starting"] = Starting;
                FireAndSaveUpgradeEvent(@"System/SlaveUpdateState", args);
            }
            catch { /* ignore; benign if there are no orchestration subscribers */ }
        }

        /// <summary>
        /// For example, a file holding the bytes 3 and 2 gives TestStability with retry 2. A
        /// missing file or any read error gives Unavailable and 0.
        /// </summary>
        private void LoadProgress(out FirmwareInstallStep step, out uint retry)
        {
            step = FirmwareInstallStep.Unavailable;
            retry = 0;
            try
            {
                if (File.Exists(m_ProgressFile.FullName))
                {
                    FileStream file = File.Open(m_ProgressFile.FullName, FileMode.Open, FileAccess.Read, FileShare.Read);
                    step = (FirmwareInstallStep)file.ReadByte();
                    retry = (uint)file.ReadByte();
                    file.Close();
                }
            }
            catch
            {
                step = FirmwareInstallStep.Unavailable;
                retry = 0;
            }
        }

        /// <summary>
        /// Every get reopens the progress file; a set rewrites only byte 0 and keeps the retry
        /// count.
        /// </summary>
        private FirmwareInstallStep InstallationStep
        {
            get
            {
                FirmwareInstallStep step;
                uint retries;
                LoadProgress(out step, out retries);
                return step;
            }
            set
            {
                SaveProgress(value, null);
            }
        }

        /// <summary>
        /// A set rewrites only byte 1. The value is cast to a byte, so only counts up to 255 come
        /// back unchanged.
        /// </summary>
        private uint RetryCount
        {
            get
            {
                uint retries;
                FirmwareInstallStep step;
                LoadProgress(out step, out retries);
                return retries;
            }
            set
            {
                SaveProgress(null, value);
            }
        }

        /// <summary>
        /// A null argument leaves that byte untouched, and OpenOrCreate does not truncate, so
        /// updating one byte keeps the other. Failures are only logged, so callers carry on as if
        /// the value had been saved.
        /// </summary>
        private void SaveProgress(FirmwareInstallStep? step, uint? retry)
        {
            try
            {
                FileStream file = File.Open(m_ProgressFile.FullName, FileMode.OpenOrCreate, FileAccess.Write, FileShare.Read);
                if (step != null)
                {
                    file.Seek(0, SeekOrigin.Begin);
                    file.WriteByte((byte)step);
                }

                if (retry != null)
                {
                    file.Seek(1, SeekOrigin.Begin);
                    file.WriteByte((byte)retry);
                }

                file.Close();
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.ModuleService, TraceLevel.Warning, string.Format(CultureInfo.InvariantCulture, "SaveProgress: Unable to save progress: {0}", e));
            }
        }

        /// <summary>
        /// Clamps the percent to 100, logs codes below zero as warnings and other codes as info,
        /// then fires and records a FirmwareUpgradeProgress event. A failing event is swallowed so
        /// it does not interrupt the install.
        /// </summary>
        private void UpdateProgressLog(uint percentDone, BaseFirmwareArchive.FirmwareInstallCode code, string progressMsg, IEnumerable<BaseFirmwareArchive.FwSupplementInfo> supplements = null)
        {
            if (percentDone > 100)
            {
                percentDone = 100;
            }

            if ((int)code < 0)
            {
                m_Logger.Log(TraceModule.ModuleService, TraceLevel.Warning, progressMsg);     // Warnings are really errors here
            }
            else
            {
                m_Logger.Log(TraceModule.ModuleService, TraceLevel.Info, progressMsg);
            }

            try
            {
                EventManagerArgs args = new EventManagerArgs(GetType().Name);
                args["code"] = code;
                args["percent"] = percentDone;
                args["message"] = progressMsg;
                args["supplementvalues"] = supplements;
                FireAndSaveUpgradeEvent(@"System/FirmwareUpgradeProgress", args);
            }
            catch { /* ignore; benign if there are no orchestration subscribers */ }
        }

        /// <summary>
        /// Makes sure base and firmwarefiles exist, deletes and recreates the temp directory with
        /// the progress file, and deletes any new archive. Once update.progress is gone the step
        /// reads Unavailable, so IsFirmwareInstallationInProgress turns false. Returns false on any
        /// exception, possibly after a partial cleanup.
        /// </summary>
        private bool ResetStorage()
        {
            try
            {
                m_Logger.Log(TraceModule.ModuleService, TraceLevel.Warning, "Reset Storage");

                m_BaseDir.Refresh();
                if (!m_BaseDir.Exists)
                    m_BaseDir.Create();

                m_FirmwareFilesDir.Refresh();
                if (!m_FirmwareFilesDir.Exists)
                    m_FirmwareFilesDir.Create();

                m_TempDir.Refresh();
                if (m_TempDir.Exists)
                {
                    m_ProgressFile.Refresh();
                    if (m_ProgressFile.Exists)
                    {
                        m_ProgressFile.Delete();
                    }

                    m_Logger.Log(TraceModule.ModuleService, TraceLevel.Warning, "Delete directory : " + m_TempDir.FullName);
                    m_TempDir.Delete(true);
                }
                m_TempDir.Create();

                m_NewFirmwareArchive.Refresh();
                if (m_NewFirmwareArchive.Exists)
                {
                    m_Logger.Log(TraceModule.ModuleService, TraceLevel.Warning, "Delete file : " + m_NewFirmwareArchive.FullName);
                    File.Delete(m_NewFirmwareArchive.FullName);
                }

                return true;
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.ModuleService, TraceLevel.Warning, "ResetStorage ex: {0}", e.ToString());
                return false;
            }
        }

        /// <summary>
        /// Returns true only when the archive opens, is compatible and extracts into the temp
        /// directory, and the registry reports a recent enough .NET Framework. On failure each
        /// error queued on the archive is reported as its own progress event at 100 percent. An
        /// exception is only logged and gives false.
        /// </summary>
        private bool ValidateFirmware()
        {
            bool success = false;
            try
            {
                m_Logger.Log(TraceModule.ModuleService, TraceLevel.Warning, "Validate the Firmware: " + m_NewFirmwareArchive.FullName);
                FirmwareArchive fwArchive = new FirmwareArchive();
                fwArchive.RsaKey = RSA_VERIFICATION_KEY;
                fwArchive.EcdsaKey = ECDSA_P256_VERIFICATION_KEY_BLOB;

                if (fwArchive.Open(m_NewFirmwareArchive.FullName) == true)
                {
                    m_Logger.Log(TraceModule.ModuleService, TraceLevel.Warning, "Firmware Original Name: " + fwArchive.OriginalName);

                    // An archive that exposes a version also reports its original name and version
                    // as supplements on a FirmwareInfo progress event.
                    if (!String.IsNullOrEmpty(fwArchive.FirmwareVersion))
                    {
                        List<BaseFirmwareArchive.FwSupplementInfo> identity = new List<BaseFirmwareArchive.FwSupplementInfo>
                        {
                            new BaseFirmwareArchive.FwSupplementInfo(BaseFirmwareArchive.FirmwareInstallCode.FirmwareInfoOriginalName, fwArchive.OriginalName),
                            new BaseFirmwareArchive.FwSupplementInfo(BaseFirmwareArchive.FirmwareInstallCode.FirmwareInfoVersion, fwArchive.FirmwareVersion)
                        };
                        UpdateProgressLog(0, BaseFirmwareArchive.FirmwareInstallCode.FirmwareInfo, "Firmware Information:\n   Original Name: " + fwArchive.OriginalName + "   Version: " + fwArchive.FirmwareVersion, identity);
                    }

                    // The compatibility test comes first, so extraction into the temp directory
                    // runs only for a compatible archive.
                    if (fwArchive.IsFirmwareCompatible == true && fwArchive.ExtractFirmware(m_TempDir.FullName) == true)
                    {
                        bool supportedDotNetFramework = false;

                        // Check that Microsoft .NET 4.6.1 or later is installed
                        string subkey = "SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full";
                        using (RegistryKey ndpKey = Registry.LocalMachine.OpenSubKey(subkey))
                        {
                            if (ndpKey != null)
                            {
                                string[] versionNames = ndpKey.GetSubKeyNames();
                                foreach (string versionKeyName in versionNames)
                                {
                                    using (RegistryKey vkey = ndpKey.OpenSubKey(versionKeyName))
                                    {
                                        // Any subkey whose Release value parses as an integer at
                                        // or above the minimum passes. Missing or non-numeric
                                        // values are skipped, and a missing v4\Full key leaves the
                                        // check failed.
                                        if (vkey != null && int.TryParse(vkey.GetValue("Release")?.ToString(), out int releaseNumber) && releaseNumber >= m_RequiredMinimumDotNetVersion)
                                        {
                                            supportedDotNetFramework = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        // Passed all checks, update_verinfo is created allows the update_stub to proceed to install this firmware
                        if (supportedDotNetFramework)
                        {
                            // The file holds the version running now, before the update.
                            StreamWriter file = File.CreateText(Path.Combine(m_TempDir.FullName, "update.verinfo"));
                            file.Write(BoardInfoWrapper.GetFirmwareVersion().ToString());
                            file.Close();

                            success = true;
                        }
                    }
                }

                // Report the archive errors if validation failed.
                if (!success)
                {
                    // NextError is read until it returns null; each entry keeps its own code and
                    // supplements.
                    BaseFirmwareArchive.FwErrorInfo info = fwArchive.NextError;
                    while (info != null)
                    {
                        UpdateProgressLog(100, info.Code, info.ErrorMessage, info.CodeSupplements);
                        info = fwArchive.NextError;
                    }
                }

                fwArchive.Close();
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.ModuleService, TraceLevel.Warning, string.Format(CultureInfo.InvariantCulture, "ValidateFirmware: Exception during firmware validation: {0}", e));
            }
            return success;
        }

        /// <summary>
        /// True when at least one .iof file exists anywhere under the temp directory, which after
        /// validation holds the extracted firmware. A missing directory or any other error gives
        /// false.
        /// </summary>
        private bool SlavesFirmwarePresent()
        {
            bool result = false;
            try
            {
                FileInfo[] files = m_TempDir.GetFiles("*.iof", SearchOption.AllDirectories);
                if (files.Length > 0)
                {
                    result = true;
                }
            }
            catch
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Runs on its own thread. Waits until every slot's board is connected, then pairs each
        /// present slot with the first compatible .iof in the temp directory. It starts those
        /// updates through the native library and blocks until that many success messages arrive.
        /// Neither wait has a timeout, and at the end it moves to TestStability and calls
        /// ResumeInstallFirmware.
        /// </summary>
        private void InstallSlaves()
        {
            UpdateProgressLog(0, BaseFirmwareArchive.FirmwareInstallCode.SlaveInstallStarted, "Installing secondary firmwares...");

            // Trigger update of Orchestrations state for 'Updating Slaves'
            SendSlaveUpdateState(true);

            // Open the SlaveFwUpdateService
            IntPtr du_ptr = SlaveFwUpdateLibWrap.UnmanagedFwUpdateUtilInit();

            List<SlaveFirmwareArchive> slaveFwArchives = new List<SlaveFirmwareArchive>();

            // Find all secondary boards firmware files
            FileInfo[] files = m_TempDir.GetFiles("*.iof", SearchOption.AllDirectories);

            // Find all installed boards
            uint slotCount = BoardInfoWrapper.GetBoardSlotCount();
            // The extra one counts the main board together with the slot boards: two slots means
            // waiting for GetBoardCount to report 3.
            uint targetBoardCount = slotCount + 1;

            // Wait for all secondary boards to reset
            while (targetBoardCount != BoardInfoWrapper.GetBoardCount())
            {
                // Progress is reported again every five seconds for as long as the counts differ.
                UpdateProgressLog(0, BaseFirmwareArchive.FirmwareInstallCode.SlaveInstallStarted, "Waiting for slave devices to reconnect...");
                Thread.Sleep(5000);
            }

            // Find all installed boards
            uint installedSlots = 0;
            // Scans slot indices 0 to 31 and stops once slotCount present slots have been found. A
            // present slot at index i maps to board id i + 1.
            for (uint slotI = 0; slotI < 32 && installedSlots < slotCount; ++slotI)
            {
                if (BoardInfoWrapper.IsBoardSlotPresent(slotI) == true)
                {
                    BoardInfoBoard slot = (BoardInfoBoard)(slotI + 1);
                    ++installedSlots;

                    // Find the correct firmware file for this board
                    SlaveFirmwareArchive fwArchive = new SlaveFirmwareArchive(du_ptr, slot);
                    fwArchive.RsaKey = RSA_VERIFICATION_KEY;
                    fwArchive.EcdsaKey = ECDSA_P256_VERIFICATION_KEY_BLOB;

                    foreach (FileInfo file in files)
                    {
                        fwArchive.Open(file.FullName);
                        if (fwArchive.IsFirmwareCompatible)
                        {
                            slaveFwArchives.Add(fwArchive);
                            break;
                        }
                        else
                        {
                            BaseFirmwareArchive.FwErrorInfo info = fwArchive.NextError;
                            while (info != null)
                            {
                                m_Logger.Log(TraceModule.ModuleService, TraceLevel.Warning, "Slave {0}: {1}", slot.ToString(), info);
                                info = fwArchive.NextError;
                            }

                            fwArchive.Close();
                        }
                    }
                }
            }

            // Tell all secondary boards to update
            foreach (SlaveFirmwareArchive fwArchive in slaveFwArchives)
            {
                m_Logger.Log(TraceModule.ModuleService, TraceLevel.Info, "Slave Update {0}", fwArchive.SlaveBoard);

                // For each board this prepares storage, extracts into 'slaves' under the volatile
                // directory, starts the update and closes the archive. The update itself carries
                // on in the native library.
                SlaveFwUpdateLibWrap.UnmanagedFwUpdateUtilInitStorage(du_ptr, fwArchive.SlaveBoard, BoardInfoCpu.Main);

                string destDir = Path.Combine(m_TempVolatileDir.FullName, "slaves");
                fwArchive.ExtractFirmware(destDir, true);

                SlaveFwUpdateLibWrap.UnmanagedFwUpdateUtilDoUpdate(du_ptr, fwArchive.SlaveBoard, BoardInfoCpu.Main);

                fwArchive.Close();
            }

            // Cleanup firmware files (while slaves are updating)
            m_TempVolatileDir.Delete(true);
            // Recreated empty. Where this directory is m_TempDir, the delete above also removed
            // update.progress, so the step reads Unavailable until the TestStability write below.
            m_TempVolatileDir.Create();

            // Counts success messages, not distinct boards; the loop ends when that count equals
            // the number of archives started.
            uint completedCount = 0;

            // Wait all secondary boards to complete theirs updates
            while (completedCount != slaveFwArchives.Count)
            {
                VariantList updateInfo = new VariantList();

                // A zero pointer carries no message, and the loop simply asks again.
                IntPtr ptr = SlaveFwUpdateLibWrap.UnmanagedFwUpdateUtilWaitForMessage(du_ptr);
                if (ptr != IntPtr.Zero)
                {
                    updateInfo.DeserializeFromUnmanaged(ptr);

                    // Item 0 is the board; item 1 carries both the percent (as UInt32) and the
                    // code (as Identifier); item 2 is the text.
                    BoardInfoBoard board = (BoardInfoBoard)updateInfo[0].UInt32;
                    uint percentDone = updateInfo[1].UInt32;
                    BaseFirmwareArchive.FirmwareInstallCode code = (BaseFirmwareArchive.FirmwareInstallCode)updateInfo[1].Identifier;
                    string progressMsg = updateInfo[2].String;

                    m_Logger.Log(TraceModule.ModuleService, TraceLevel.Info, "Slave {0} msg: {1} {2}% - {3}", board.ToString(), code.ToString(), percentDone, progressMsg);

                    // Check the update status
                    // If it completes, it will send a last message with percent set to 100 and code set to UpdateSuccess
                    if (code == BaseFirmwareArchive.FirmwareInstallCode.UpdateSuccess && percentDone == 100)
                    {
                        ++completedCount;
                    }

                    // Each message buffer is released once it has been read.
                    VariantList.VariantListReleaseStream(ptr);
                }
            }

            // Trigger update of Orchestrations state for 'Updating Slaves'
            SendSlaveUpdateState(false);

            SlaveFwUpdateLibWrap.UnmanagedFwUpdateUtilShutdown(du_ptr);

            UpdateProgressLog(90, BaseFirmwareArchive.FirmwareInstallCode.SlaveInstallComplete, "Secondary firmwares installed.");

            // Count 0 here means the ResumeInstallFirmware call below raises it to 1 and starts
            // the stability test with the full retry allowance.
            InstallationStep = FirmwareInstallStep.TestStability;

            RetryCount = 0;
            ResumeInstallFirmware();
        }

        /// <summary>
        /// Runs from the stability timer callback. Deletes the old, current and new archives,
        /// resets storage and swaps in any new update service, each in its own try so one failure
        /// does not stop the rest. Caught failures change the final message to 'with non-fatal
        /// errors'; it then reports UpdateSuccess and fires FirmwareUpgradeCompleted with the old
        /// and new versions.
        /// </summary>
        private void CommitFirmware()
        {
            bool nonFatalErrors = false;

            GetLedManager();

            m_Logger.Log(TraceModule.ModuleService, TraceLevel.Warning, "Commit the firmware");

            try
            {
                m_OldFirmwareArchive.Refresh();
                if (m_OldFirmwareArchive.Exists)
                {
                    m_Logger.Log(TraceModule.ModuleService, TraceLevel.Warning, "Delete the file : " + m_OldFirmwareArchive.FullName);
                    File.Delete(m_OldFirmwareArchive.FullName);
                }
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.ModuleService, TraceLevel.Error, "Cannot delete : " + m_OldFirmwareArchive.FullName);
                m_Logger.Log(TraceModule.ModuleService, TraceLevel.Error, e.Message);
                nonFatalErrors = true;
            }

            try
            {
                // After a commit no current.iof remains, so a later RevertFirmware has nothing to
                // copy.
                m_CurrentFirmwareArchive.Refresh();
                if (m_CurrentFirmwareArchive.Exists)
                {
                    m_Logger.Log(TraceModule.ModuleService, TraceLevel.Warning, "Delete the file : " + m_CurrentFirmwareArchive.FullName);
                    File.Delete(m_CurrentFirmwareArchive.FullName);
                }
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.ModuleService, TraceLevel.Error, "Cannot delete : " + m_CurrentFirmwareArchive.FullName);
                m_Logger.Log(TraceModule.ModuleService, TraceLevel.Error, e.Message);
                nonFatalErrors = true;
            }

            // Do not move the new firmware to current firmware
            try
            {
                m_NewFirmwareArchive.Refresh();
                if (m_NewFirmwareArchive.Exists)
                {
                    m_Logger.Log(TraceModule.ModuleService, TraceLevel.Warning, "Delete the file : " + m_NewFirmwareArchive.FullName);
                    File.Delete(m_NewFirmwareArchive.FullName);
                }
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.ModuleService, TraceLevel.Error, "Cannot delete : " + m_NewFirmwareArchive.FullName);
                m_Logger.Log(TraceModule.ModuleService, TraceLevel.Error, e.Message);
                nonFatalErrors = true;
            }

            try
            {
                ResetStorage();
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.ModuleService, TraceLevel.Error, "Unable to reset the firmware update storage.");
                m_Logger.Log(TraceModule.ModuleService, TraceLevel.Error, e.Message);
                nonFatalErrors = true;
            }

            try
            {
                CommitFwUpdateService();
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.ModuleService, TraceLevel.Error, "Unable to commit the new firmware update service.");
                m_Logger.Log(TraceModule.ModuleService, TraceLevel.Error, e.Message);
                nonFatalErrors = true;
            }

            m_LedMgr.ResetFirmwareUpdate();

            if (nonFatalErrors)
            {
                UpdateProgressLog(100, BaseFirmwareArchive.FirmwareInstallCode.UpdateSuccess, "Firmware update complete (with non-fatal errors).");
            }
            else
            {
                UpdateProgressLog(100, BaseFirmwareArchive.FirmwareInstallCode.UpdateSuccess, "Firmware update complete.");
            }

            EventManagerArgs args = new EventManagerArgs(GetType().Name);
            var newVersion = BoardInfoWrapper.GetFirmwareVersion();
            // After a reboot the in-memory version is empty, so this comes from the newest
            // FirmwareUpgradeStarted event in the history, or 'unknown'.
            var oldVersion = GetPreviousFirmwareVersion();
            args["version"] = newVersion.ToString();
            args["previousversion"] = oldVersion;
            FireAndSaveUpgradeEvent(@"System/FirmwareUpgradeCompleted", args);
            ((IUserAccessLogger)m_Logger).Log(TraceModule.ModuleService, UserAccessAction.FirmwareUpgradeCompleted, $"Firmware updated from {oldVersion} to {newVersion}");
        }

        /// <summary>
        /// Does nothing unless a '.Install' exe or dll is waiting. Otherwise it stops the service,
        /// replaces each file that has a replacement, and starts the service again, pausing one
        /// second after the stop and after the start. Exceptions go up to CommitFirmware, which
        /// logs them as non-fatal.
        /// </summary>
        private void CommitFwUpdateService()
        {
            m_NewFwuServiceFile.Refresh();
            m_NewFwuServiceDll.Refresh();

            if (m_NewFwuServiceFile.Exists || m_NewFwuServiceDll.Exists)
            {
                // Stop the running service if there is one
                StopFwUpdateService();
                Thread.Sleep(1000);

                // If a new service is ready, replace the existing files
                if (m_NewFwuServiceFile.Exists)
                {
                    // Deleted first because File.Move fails when the target already exists.
                    File.Delete(m_CurrentFwuServiceFile.FullName);
                    File.Move(m_NewFwuServiceFile.FullName, m_CurrentFwuServiceFile.FullName);
                }

                // If a new dll is ready, replace the existing files
                if (m_NewFwuServiceDll.Exists)
                {
                    File.Delete(m_CurrentFwuServiceDll.FullName);
                    File.Move(m_NewFwuServiceDll.FullName, m_CurrentFwuServiceDll.FullName);
                }

                // Startup again
                StartFwUpdateService();
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Clears storage, then copies current.iof, when it exists, to the new-archive path and
        /// passes that path to InstallFirmware. With update.progress deleted, InstallFirmware's
        /// in-progress check passes; the callers reboot afterwards.
        /// </summary>
        private void RevertFirmware()
        {
            m_Logger.Log(TraceModule.ModuleService, TraceLevel.Warning, "Revert firmware");

            ResetStorage();

            m_CurrentFirmwareArchive.Refresh();
            if (m_CurrentFirmwareArchive.Exists)
            {
                File.Copy(m_CurrentFirmwareArchive.FullName, m_NewFirmwareArchive.FullName);
                InstallFirmware(m_NewFirmwareArchive.FullName);
            }
        }

        /// <summary>
        /// Runs once per second, and the percent uses integer maths: tick 1 gives 1*100/30 = 3,
        /// tick 15 gives 50 and tick 30 gives 100. Below 30 ticks it reschedules itself; at 30 it
        /// reports completion and commits on this callback's thread.
        /// </summary>
        private void StabilityTimerExpiredCallback(object sender, TimerEventArgs args)
        {
            m_StabilityCountdown++;
            uint percentDone = (m_StabilityCountdown * 100) / STABILITY_TIMEOUT;
            UpdateProgressLog(percentDone, BaseFirmwareArchive.FirmwareInstallCode.StabilityTestStarted, string.Format(CultureInfo.InvariantCulture, "Testing firmware stability ({0})...", percentDone));
            if (m_StabilityCountdown < STABILITY_TIMEOUT)
            {
                m_StabilityTimer.ScheduleTaskInSeconds(1);
            }
            else
            {
                UpdateProgressLog(percentDone, BaseFirmwareArchive.FirmwareInstallCode.StabilityTestComplete, "Firmware stability test complete.");
                CommitFirmware();
            }
        }

        /// <summary>
        /// Returns true at once on non-Windows platforms. Otherwise it looks up IonFwUpdateService
        /// by case-insensitive name, starts it if it is not running, and waits with no time limit
        /// for Running. Returns true once the service runs, and false when it is not found or
        /// anything throws.
        /// </summary>
        private bool StartFwUpdateService()
        {
            bool success = false;
            if (!EnvironmentInfo.IsWindowsPlatform())
            {
                return true;
            }
            try
            {
                ServiceController[] services = ServiceController.GetServices();
                foreach (ServiceController controller in services)
                {
                    if (string.Compare(controller.ServiceName, "IonFwUpdateService", true) == 0)
                    {
                        controller.Refresh();
                        if (controller.Status != ServiceControllerStatus.Running)
                        {
                            controller.Start();
                            controller.WaitForStatus(ServiceControllerStatus.Running);
                            success = true;
                            break;
                        }
                        else
                        {
                            success = true;
                            break;
                        }
                    }
                }
            }
            catch
            {
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Returns true only when it actually stopped a running service; a service already stopped
        /// or not found gives false. Non-Windows platforms get true, and CommitFwUpdateService
        /// ignores the result.
        /// </summary>
        private bool StopFwUpdateService()
        {
            bool success = false;
            if (!EnvironmentInfo.IsWindowsPlatform())
            {
                return true;
            }

            try
            {
                ServiceController[] services = ServiceController.GetServices();
                foreach (ServiceController controller in services)
                {
                    if (string.Compare(controller.ServiceName, "IonFwUpdateService", true) == 0)
                    {
                        controller.Refresh();
                        if (controller.Status != ServiceControllerStatus.Stopped)
                        {
                            controller.Stop();
                            controller.WaitForStatus(ServiceControllerStatus.Stopped);
                            success = true;
                        }
                    }
                }
            }
            catch
            {
                success = false;
            }

            return success;
        }

        private void GetLedManager()
        {
            if (m_LedMgr == null)
            {
                m_LedMgr = LedManager.GetInstance();
            }
        }

        /// <summary>
        /// The download task is stored so that IsFirmwareAcquisitionInProgress reflects it. A
        /// failed or cancelled download rethrows from the await, and the install never starts.
        /// </summary>
        private async Task AcquireAndHandleFirmwareUpgradeAsync(Stream firmwareStream, string destFile, long? totalSize = null, CancellationToken cancellationToken = default)
        {
            // Start acquisition task and store reference
            m_AcquireFirmwareTask = AcquireFirmwareAsync(firmwareStream, destFile, totalSize, cancellationToken);
            await m_AcquireFirmwareTask;

            // Then upgrade from the acquired file
            await HandleFirmwareUpgradeAsync(destFile);
        }

        /// <summary>
        /// Copies the stream in 8 KB chunks to destFile, overwriting any existing file, and fires
        /// Started, Progress and Completed events. totalSize is only logged and reported, never
        /// checked against the bytes read. Any failure, cancellation included, fires
        /// FirmwareAcquisitionFailed, deletes the partial file and rethrows.
        /// </summary>
        private async Task AcquireFirmwareAsync(Stream firmwareStream, string destFile, long? totalSize = -1, CancellationToken cancellationToken = default)
        {
            try
            {
                m_Logger.Log(TraceModule.ModuleService, TraceLevel.Info, $"Starting firmware download to {destFile}. Expected size: {totalSize} bytes");

                EventManagerArgs args = new EventManagerArgs(GetType().Name);
                args["destFile"] = destFile;
                args["totalSize"] = totalSize;
                FireAndSaveUpgradeEvent(@"System/FirmwareAcquisitionStarted", args);

                long totalBytesRead = 0;

                // 8KB buffer for file I/O operations
                byte[] buffer = new byte[8192];

                // A progress event goes out after the first chunk written at least five seconds
                // after the previous report; the stopwatch restarts at each report.
                var stopwatch = Stopwatch.StartNew();
                var progressReportInterval = TimeSpan.FromSeconds(5);

                // Ensure the destination directory exists before creating the file
                string directory = Path.GetDirectoryName(destFile);
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                // The last argument opens the file for asynchronous I/O, to match the awaited
                // writes.
                using (var fileStream = new FileStream(destFile, FileMode.Create, FileAccess.Write, FileShare.None, 8192, true))
                {
                    int bytesRead;
                    while ((bytesRead = await firmwareStream.ReadAsync(buffer, 0, buffer.Length, cancellationToken)) > 0)
                    {
                        await fileStream.WriteAsync(buffer, 0, bytesRead, cancellationToken);
                        totalBytesRead += bytesRead;

                        // Report progress periodically
                        if (stopwatch.Elapsed >= progressReportInterval)
                        {
                            m_Logger.Log(TraceModule.ModuleService, TraceLevel.Info, $"Firmware download: {totalBytesRead} bytes of {totalSize} bytes received");

                            EventManagerArgs progressArgs = new EventManagerArgs(GetType().Name);
                            progressArgs["destFile"] = destFile;
                            progressArgs["bytesReceived"] = totalBytesRead;
                            progressArgs["totalSize"] = totalSize;
                            FireAndSaveUpgradeEvent(@"System/FirmwareAcquisitionProgress", progressArgs);

                            stopwatch.Restart();
                        }
                    }
                }

                m_Logger.Log(TraceModule.ModuleService, TraceLevel.Info, $"Firmware download completed: {totalBytesRead} of {totalSize} total bytes saved to {destFile}");

                EventManagerArgs completedArgs = new EventManagerArgs(GetType().Name);
                completedArgs["destFile"] = destFile;
                completedArgs["bytesReceived"] = totalBytesRead;
                completedArgs["totalSize"] = totalSize;
                FireAndSaveUpgradeEvent(@"System/FirmwareAcquisitionCompleted", completedArgs);
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.ModuleService, TraceLevel.Error, "Error during firmware download to " + destFile + ": " + ex.Message);

                EventManagerArgs failedArgs = new EventManagerArgs(GetType().Name);
                failedArgs["destFile"] = destFile;
                FireAndSaveUpgradeEvent(@"System/FirmwareAcquisitionFailed", failedArgs);

                CleanupFirmwareFile(destFile);
                throw;
            }
        }

        /// <summary>
        /// All failures, including the one thrown here, are logged and passed on, so the returned
        /// task fails when the install fails.
        /// </summary>
        private async Task HandleFirmwareUpgradeAsync(string firmwareArchivePath)
        {
            try
            {
                // Install the firmware on a worker thread
                bool success = await Task.Run(() => InstallFirmware(firmwareArchivePath));
                // InstallFirmware catches exceptions from its own body and returns false instead.
                // It may already have moved the file to the new-archive path, in which case
                // CleanupFirmwareFile finds nothing to delete.
                if (!success)
                {
                    FireAndSaveUpgradeEvent(@"System/FirmwareUpgradeFailed", new EventManagerArgs(GetType().Name));
                    CleanupFirmwareFile(firmwareArchivePath);
                    throw new InvalidOperationException("Firmware upgrade failed");
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.ModuleService, TraceLevel.Error, "HandleFirmwareUpgradeAsync failed: " + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Best-effort delete: a missing file is skipped and an error is only logged.
        /// </summary>
        private void CleanupFirmwareFile(string path)
        {
            try
            {
                if (File.Exists(path))
                    File.Delete(path);
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.ModuleService, TraceLevel.Warning, "Failed to delete firmware file: " + ex.Message);
            }
        }

        /// <summary>
        /// The completion source is set when the token fires, and WhenAny returns whichever
        /// finishes first. Only a win by the token raises OperationCanceledException; otherwise the
        /// task is awaited so its own exception is rethrown. The registration is disposed on exit,
        /// so a later cancellation does nothing.
        /// </summary>
        private static async Task WaitWithCancellation(Task task, CancellationToken cancellationToken)
        {
            var tcs = new TaskCompletionSource<bool>();
            using (cancellationToken.Register(() => tcs.TrySetResult(true)))
            {
                // Wait for either the cancellation or the task
                var completedTask = await Task.WhenAny(task, tcs.Task);

                // If it was cancellation that completed, throw
                if (completedTask == tcs.Task && cancellationToken.IsCancellationRequested)
                {
                    throw new OperationCanceledException(cancellationToken);
                }

                // Or await the original task to propagate any exceptions
                await task;
            }
        }

        /// <summary>
        /// The fire happens outside the try, so its exceptions reach the caller, while a failed
        /// save is only logged. Each call appends the event and rewrites the whole list to
        /// events.json under the event lock. Passing fireEvent as false records history without
        /// notifying subscribers.
        /// </summary>
        private void FireAndSaveUpgradeEvent(string eventTopic, EventManagerArgs args, bool fireEvent = true)
        {
            if (fireEvent)
            {
                EventManager.GetInstance().Fire("SystemService", eventTopic, args);
            }
            try
            {
                var upgradeEvent = new FirmwareUpgradeEvent
                {
                    EventTopic = eventTopic,
                    Timestamp = args.Timestamp,
                    Args = args.Args
                };

                lock (m_FirmwareUpgradeEventLock)
                {
                    m_LastUpgradeEvents.Add(upgradeEvent);

                    // TypeNameHandling.Auto writes type names for argument values whose runtime
                    // type differs from the declared type, so they deserialize back to that type.
                    string serializedEvents = JsonConvert.SerializeObject(
                        m_LastUpgradeEvents,
                        Formatting.Indented,
                        new JsonSerializerSettings
                        {
                            TypeNameHandling = TypeNameHandling.Auto // To support polymorphic deserialization
                        }
                    );

                    string destDirPath = EnvironmentInfo.GetPrivateDataStoreDirectory(m_LastUpgradeEventsStoreId, false).FullName;
                    string destFilePath = Path.Combine(destDirPath, LAST_UPDATE_EVENTS_FILE_NAME);

                    if (!Directory.Exists(destDirPath))
                    {
                        Directory.CreateDirectory(destDirPath);
                    }
                    using (var stream = TransactedFile.CreateFileStream(destFilePath, TransactedFile.CreationOption.OpenAlways))
                    {
                        using (var writer = new StreamWriter(stream, Encoding.UTF8))
                        {
                            writer.Write(serializedEvents);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.ModuleService, TraceLevel.Error, "Failed to save upgrade event to file: " + ex.Message);
            }
        }

        /// <summary>
        /// Returns an empty list when events.json is missing, unreadable or fails to parse. It
        /// takes the event lock while reading.
        /// </summary>
        private List<FirmwareUpgradeEvent> LoadLastUpgradeEvents()
        {
            string destFilePath = Path.Combine(EnvironmentInfo.GetPrivateDataStoreDirectory(m_LastUpgradeEventsStoreId, false).FullName, LAST_UPDATE_EVENTS_FILE_NAME);
            lock (m_FirmwareUpgradeEventLock)
            {
                try
                {
                    if (!TransactedFile.Exists(destFilePath))
                        return new List<FirmwareUpgradeEvent>();

                    string json = File.ReadAllText(destFilePath);
                    return JsonConvert.DeserializeObject<List<FirmwareUpgradeEvent>>(
                        json,
                        new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto }
                    );
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.ModuleService, TraceLevel.Error, "Failed to load upgrade event from file: " + ex.Message);
                    return new List<FirmwareUpgradeEvent>();
                }
            }
        }

        private string GetPreviousFirmwareVersion()
        {
            if (!String.IsNullOrEmpty(m_PreviousFirmwareVersion))
                return m_PreviousFirmwareVersion;

            lock (m_FirmwareUpgradeEventLock)
            {
                // Scans from newest to oldest, so the latest Started event with a non-null
                // previousversion wins.
                for (int i = m_LastUpgradeEvents.Count - 1; i >= 0; i--)
                {
                    string topic = m_LastUpgradeEvents[i].EventTopic;
                    var args = m_LastUpgradeEvents[i].Args;

                    if (topic == @"System/FirmwareUpgradeStarted")
                    {
                        if (args != null && args.TryGetValue("previousversion", out object value) && value != null)
                        {
                            return value.ToString();
                        }
                    }
                }
            }

            return "unknown"; // No valid 'FirmwareUpgradeStarted' event found
        }

        /// <summary>
        /// Empties the in-memory list and deletes events.json; both upgrade entry points call it
        /// before starting. Errors are logged, and the in-memory list stays cleared.
        /// </summary>
        private void ClearLastUpgradeEvents()
        {
            lock (m_FirmwareUpgradeEventLock)
            {
                try
                {
                    m_LastUpgradeEvents.Clear();
                    string destFilePath = Path.Combine(EnvironmentInfo.GetPrivateDataStoreDirectory(m_LastUpgradeEventsStoreId, false).FullName, LAST_UPDATE_EVENTS_FILE_NAME);
                    if (TransactedFile.Exists(destFilePath))
                    {
                        File.Delete(destFilePath);
                    }
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.ModuleService, TraceLevel.Error, "Failed to clear upgrade events: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Runs from the constructor. An empty history is seeded with a FirmwareUpgradeCompleted
        /// event holding the running version. When no installation is recorded, a history ending
        /// mid-download gets a FirmwareAcquisitionFailed entry, and one ending in any other
        /// non-final event gets FirmwareUpgradeFailed. These entries are recorded without being
        /// fired.
        /// </summary>
        private void InitLastUpgradeEvents()
        {
            m_LastUpgradeEvents = LoadLastUpgradeEvents();
            if (m_LastUpgradeEvents == null || m_LastUpgradeEvents.Count == 0)
            {
                var args = new EventManagerArgs(GetType().Name);
                var version = BoardInfoWrapper.GetFirmwareVersion();
                args["version"] = version.ToString();
                FireAndSaveUpgradeEvent(@"System/FirmwareUpgradeCompleted", args, false);
                return;
            }

            // An install still recorded in update.progress is left alone; its resume path adds the
            // later events.
            if (!IsFirmwareInstallationInProgress)
            {
                FirmwareUpgradeEvent lastEvent = m_LastUpgradeEvents[m_LastUpgradeEvents.Count - 1];

                // Orphaned acquisition
                if (lastEvent.EventTopic == @"System/FirmwareAcquisitionStarted" || lastEvent.EventTopic == @"System/FirmwareAcquisitionProgress")
                {
                    // The destFile of the last start or progress event is copied across when
                    // present, so the failure entry names the same file.
                    var failedArgs = new EventManagerArgs(GetType().Name);
                    if (lastEvent.Args.TryGetValue("destFile", out object filePathVal))
                    {
                        failedArgs["destFile"] = filePathVal;
                    }

                    FireAndSaveUpgradeEvent("System/FirmwareAcquisitionFailed", failedArgs, false);
                }
                // Orphaned upgrade
                else if (lastEvent.EventTopic != @"System/FirmwareAcquisitionFailed" && lastEvent.EventTopic != @"System/FirmwareUpgradeFailed" && lastEvent.EventTopic != @"System/FirmwareUpgradeCompleted")
                {
                    // Any last event other than a failure or a completion means an upgrade ended
                    // without a final event, so it is closed off as failed.
                    FireAndSaveUpgradeEvent("System/FirmwareUpgradeFailed", new EventManagerArgs(GetType().Name), false);
                }
            }
        }
    }
}
