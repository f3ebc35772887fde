/*
 * Runs an extension as a Hyper-V virtual machine named after the extension id. StartAsync first
 * starts a background loop that polls the VM state every 10 seconds and reports each change to the
 * controller. It then redeploys the disk when IsDeploymentRequired finds it missing or stale.
 * Next, LaunchAsync deletes any VM with the same name, defines and starts a new one with a random
 * MAC address, and waits for that MAC to appear in the neighbor cache to learn the VM's IP, which
 * is passed to the controller. StopAsync stops the controller, shuts the VM down, ends the monitor
 * and reports Off. The monitoring task and its cancellation source are shared state guarded by one
 * lock.
 */
using HyperV;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Services.Extensions.Common;
using System;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using TraceLevel = Ion.Framework.Logging.TraceLevel;

namespace Ion.Services.Extensions
{
    internal class VmExtensionLifecycleManager : ExtensionLifecycleManager
    {
        //================================================================================
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="manifest"></param>
        //================================================================================
        public VmExtensionLifecycleManager(IExtensionController controller, string controllerPath, ExtensionManifest manifest) : base(controller, manifest)
        {
            // The base class receives the general controller. The VM-specific interface is kept
            // here for start, stop and state notifications, and a controller that lacks it is
            // rejected with ArgumentException.
            m_VmController = controller as IVMExtensionController;
            if (m_VmController == null)
            {
                throw new ArgumentException(
                    $"The parameter '{nameof(controller)}' must implement the interface '{nameof(IVMExtensionController)}'.", nameof(controller));
            }

            // Only a virtual-machine manifest supplies the memory and core counts, so any other
            // extension type stops construction here.
            ExtensionInfoVirtualMachineV1 extensionVM = manifest.Extension as ExtensionInfoVirtualMachineV1;
            if (extensionVM == null)
            {
                throw new InvalidOperationException("The 'Extension' property of the 'manifest' object is of an unexpected type. It must be of type 'ExtensionInfoVirtualMachineV1'.");
            }

            // The VMMS object is opened for the loopback address. Every create, start, state,
            // shutdown and delete call below goes through it.
            m_Vmms = new VMMS("127.0.0.1");
            m_ExtensionId = manifest.Extension.Id;
            // The VM name is the extension id, so a later start finds and deletes the VM left by
            // an earlier run.
            m_VmName = m_ExtensionId;
            // Memory and core values are kept as int here and cast to ulong when the VM is
            // defined.
            m_VmMemory = extensionVM.VirtualMachine.Memory;
            m_VmCPUs = extensionVM.VirtualMachine.Core;
            m_Version = manifest.Extension.Version;
            // For id "ext1" and controllerPath C:\ctl, this gives the directory E:\VMs\ext1, the
            // working disk E:\VMs\ext1\current.vhdx, the version file E:\VMs\ext1\version.txt and
            // the source disk C:\ctl\ext1.vhdx.
            m_VmDirectory = Path.Combine(BASE_VM_DIRECTORY, m_ExtensionId);
            m_VhdxPath = Path.Combine(m_VmDirectory, CURRENT_VHDX_FILE_NAME);
            m_SourceVhdxPath = Path.Combine(controllerPath, m_ExtensionId + ".vhdx");
            m_VersionPath = Path.Combine(m_VmDirectory, VERSION_FILE_NAME);
        }

        //================================================================================
        /// <summary>
        /// VM Monitoring task
        /// </summary>
        /// <param name="token"></param>
        //================================================================================
        private async Task MonitorLoopAsync(CancellationToken token)
        {
            // Polls until cancelled. A cancellation seen during a notification breaks out through
            // the catch below. A cancellation during the delay throws OperationCanceledException
            // out of the loop, which StopVmMonitor expects.
            while (!token.IsCancellationRequested)
            {
                try
                {
                    // A failed query gives null and is skipped. A VM that does not exist yet, or
                    // is being deleted, therefore sends no notification and leaves the last
                    // reported state in place.
                    var state = TryGetVmState();

                    if (state.HasValue)
                    {
                        // Only changes are reported: polling Running three times sends one Running
                        // notification. The first successful poll always reports, because the last
                        // state starts as null.
                        if (state != m_LastVmState)
                        {
                            // The state is recorded before notifying, so if the notification
                            // throws, the same state is not sent again on the next poll.
                            m_LastVmState = state;

                            // Each Hyper-V state maps to the VmState with the same meaning, except
                            // ShuttingDown, which is reported as Stopping.
                            switch (state)
                            {
                                case VirtualMachineState.Creating:
                                    await m_VmController.NotifyVmStateChange(VmState.Creating, token);
                                    break;
                                case VirtualMachineState.ShuttingDown:
                                    await m_VmController.NotifyVmStateChange(VmState.Stopping, token);
                                    break;
                                case VirtualMachineState.Off:
                                    await m_VmController.NotifyVmStateChange(VmState.Off, token);
                                    break;
                                case VirtualMachineState.Pausing:
                                    await m_VmController.NotifyVmStateChange(VmState.Pausing, token);
                                    break;
                                case VirtualMachineState.Paused:
                                    await m_VmController.NotifyVmStateChange(VmState.Paused, token);
                                    break;
                                case VirtualMachineState.Resuming:
                                    await m_VmController.NotifyVmStateChange(VmState.Resuming, token);
                                    break;
                                case VirtualMachineState.Saved:
                                    await m_VmController.NotifyVmStateChange(VmState.Saved, token);
                                    break;
                                case VirtualMachineState.Saving:
                                    await m_VmController.NotifyVmStateChange(VmState.Saving, token);
                                    break;
                                case VirtualMachineState.Running:
                                    await m_VmController.NotifyVmStateChange(VmState.Running, token);
                                    break;
                                case VirtualMachineState.Starting:
                                    await m_VmController.NotifyVmStateChange(VmState.Starting, token);
                                    break;
                                case VirtualMachineState.Unknown:
                                    await m_VmController.NotifyVmStateChange(VmState.Unknown, token);
                                    break;
                                default:
                                    // States without a mapping are logged and not sent to the
                                    // controller. They are still stored as the last state, so the
                                    // warning appears once per transition.
                                    m_Logger.Log(TraceModule.ServiceIon, TraceLevel.Warning,
                                        $"VM {m_VmName} transitioned to an unhandled state: {state}");
                                    break;
                            }
                        }
                    }
                }
                catch (OperationCanceledException)
                {
                    // Expected during shutdown
                    break;
                }
                catch (Exception ex)
                {
                   // Any other error is logged, and the loop keeps polling after the usual delay.
                   m_Logger.Log(TraceModule.ServiceIon, TraceLevel.Warning,
                       $"VM {m_VmName} monitor loop encountered an error: {ex.Message}");
                }

                // This delay sits outside the try block, so a cancellation during the wait leaves
                // the loop by exception rather than through the break above.
                await Task.Delay(s_MonitorInterval, token);
            }
        }

        //================================================================================
        /// <summary>
        /// Start the extension
        /// </summary>
        /// <param name="cancellationToken"></param>
        //================================================================================
        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            // The monitor starts before deployment and launch so the controller hears the Creating
            // and Starting states as they happen. Starting twice without a stop throws here,
            // before any other work is done.
            StartVmMonitor();

            try
            {
                // Deployment runs only when the working disk or version file is missing, the disk
                // is shorter than the source, the version differs, or the check itself fails.
                if (IsDeploymentRequired() == true)
                {
                    await DeployVhdxAsync(cancellationToken);
                }

                // The controller's own start needs the VM's address, so it waits until LaunchAsync
                // has found one or timed out.
                IPAddress ipAddress = await LaunchAsync(cancellationToken);
                await m_VmController.StartAsync(ipAddress, cancellationToken);
            }
            catch (Exception)
            {
                // On any failure the monitor is stopped so that the next StartAsync can start a
                // new one. The original exception is then rethrown unchanged.
                await StopVmMonitor();
                throw;
            }
        }

        //================================================================================
        /// <summary>
        /// Monitor VM state
        /// </summary>
        //================================================================================
        private void StartVmMonitor()
        {
            // The lock makes the already-running check and the assignment of both fields a single
            // step, so two concurrent starts cannot both create a task.
            lock (m_VmMonitoringTaskLock)
            {
                if (m_VmMonitoringTaskCts != null && m_VmMonitoringTask != null)
                {
                    throw new InvalidOperationException(
                        $"VM monitoring task is already running.");
                }

                // Each monitor run gets a new source, which StopVmMonitor later cancels and
                // disposes.
                m_VmMonitoringTaskCts = new CancellationTokenSource();

                // Offload periodic monitoring to a background task
                m_VmMonitoringTask = Task.Run(async () =>
                {
                    // ConfigureAwait(false) keeps the loop from resuming on a captured
                    // synchronization context.
                    await MonitorLoopAsync(m_VmMonitoringTaskCts.Token).ConfigureAwait(false);
                });
            }
        }

        //================================================================================
        /// <summary>
        /// Stop the extension
        /// </summary>
        //================================================================================
        protected override async Task StopAsync()
        {
            // The controller is stopped first, while the VM is still reachable. Then the VM is
            // shut down and polling stops. Off is reported explicitly because the stopped monitor
            // may not have seen the VM reach Off.
            await m_VmController.StopAsync();

            // Shutdown is requested by VM name. The VM is not deleted here; the next LaunchAsync
            // deletes it.
            m_Vmms.ShutDownVirtualMachine(m_VmName);

            await StopVmMonitor();

            // Passing the default token means the caller cannot cancel this last notification.
            await m_VmController.NotifyVmStateChange(VmState.Off, default);
        }

        //================================================================================
        /// <summary>
        /// Stop the VM monitor
        /// </summary>
        //================================================================================
        private async Task StopVmMonitor()
        {
            CancellationTokenSource localCts;
            Task localTask;
            // Both fields are read and cleared under the lock, so when two stops race, only one
            // cancels and awaits the task and the other returns at once.
            lock (m_VmMonitoringTaskLock)
            {
                if (m_VmMonitoringTaskCts == null || m_VmMonitoringTask == null)
                {
                    return;
                }

                localCts = m_VmMonitoringTaskCts;
                localTask = m_VmMonitoringTask;

                m_VmMonitoringTaskCts = null;
                m_VmMonitoringTask = null;

                try
                {
                    // Cancel runs the token's callbacks. An exception from them is logged, so the
                    // task is still awaited and the source still disposed.
                    localCts.Cancel();
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.ServiceIon, TraceLevel.Error, $"Unexpected error during cancellation call: {ex}");
                }
            }

            try
            {
                // Awaited outside the lock, since await cannot appear inside a lock block. This
                // waits for the current poll to finish before returning.
                await localTask;
            }
            catch (OperationCanceledException)
            {
                // Expected cancellation, no action needed
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.ServiceIon, TraceLevel.Warning,
                    $"VM {m_VmName} monitor task ended with an error: {ex.Message}");
            }
            finally
            {
                // The source is disposed only after the task has ended, so the loop never reads a
                // disposed token.
                localCts.Dispose();
            }
        }

        //================================================================================
        /// <summary>
        /// Clean user data
        /// </summary>
        //================================================================================
        public override async Task CleanUserDataAsync()
        {
            // Base cleanup runs first. Then the deployed disk and version file are removed, which
            // forces a new deployment on the next start.
            await base.CleanUserDataAsync();

            CleanupFiles();
        }

        //================================================================================
        /// <summary>
        /// Launches the virtual machine and attempts to obtain its IP address.
        /// </summary>
        /// <param name="cancellationToken">
        /// A <see cref="CancellationToken"/> that can be used to cancel the operation.
        /// </param>
        /// <returns>
        /// A task that yields the virtual machine's <see cref="IPAddress"/>.
        /// </returns>
        //================================================================================
        private async Task<IPAddress> LaunchAsync(CancellationToken cancellationToken)
        {
            // The first network adapter always joins this named switch with the generated MAC.
            // Each external switch then adds one adapter without a fixed MAC.
            string vmSwitchName = DEFAULT_VM_SWITCH_NAME;
            string vmConfigPath = DEFAULT_VM_CONFIG_PATH;

            // Generate random MAC address
            var macAddress = GenerateMAC();

            // Always attempt to get rid any VM with the same name to ensure
            // a clean deployment. Intentionally avoid try/catch here so exceptions 
            // are bubbled back to caller.
            if (TryGetVmState().HasValue == true)
            {
                // Any VM with this name, running or not, is turned off if needed and deleted.
                // Errors here are not caught and fail the start.
                DeleteVm();
            }

            // Check for available NICs
            await HyperVHelper.EnsureExternalVMSwitchesAsync(cancellationToken);
            // Switches are first created on any free wired adapters; then all external switch
            // names are listed to add extra network adapters.
            var vmSwitches = await HyperVHelper.GetExternalVMSwitchesAsync(cancellationToken);

            // Deploy VM
            VirtualHardDrive drive = new VirtualHardDrive();
            // The deployed working copy is attached, never the source disk.
            drive.VirtualHardDiskPathToAttach = m_VhdxPath;

            VirtualMachineDefinition def = new VirtualMachineDefinition(m_VmName, vmConfigPath);
            
            // Memory Configuration
            def.Memory.Minimum = (ulong)m_VmMemory;
            // Minimum, startup and maximum memory all take the manifest value, and dynamic memory
            // is turned off, so the VM gets a fixed amount.
            def.Memory.Startup = (ulong)m_VmMemory;
            def.Memory.Maximum = (ulong)m_VmMemory;
            def.Memory.DynamicMemoryEnabled = false;

            // Processor Configuration
            def.Processor.Quantity = (ulong)m_VmCPUs;

            // SCSI Controller & HARD Drive Configuration
            def.ScsiControllers[0].Drives[0] = drive;

            // Add multiple network adapters
            def.NetworkAdapters[0].VirtualSwitch = vmSwitchName;
            // This is the only adapter whose MAC is known in advance, and it is what
            // GetIPFromMACAsync searches for after start. The extra adapters' addresses are not
            // tracked.
            def.NetworkAdapters[0].MacAddress = new MacAddress(macAddress);
            foreach (var vmSwitch in vmSwitches)
            {
                def.NetworkAdapters.Add(new NetworkAdapter
                {
                    VirtualSwitch = vmSwitch
                });
            }

            // Automatic stop as we delete VM on stop controller command
            def.AutomaticStop.Action = HyperV.AutomaticStopAction.Off;

            // Secure Boot
            def.Security.SecureBoot = true;
            def.Security.SecureBootTemplate = HyperV.SecureBootTemplate.MicrosoftUEFICertificateAuthority;

            // Create and start
            m_Vmms.CreateVirtualMachine(def);
            // The VM is started by name right after it is created. An exception from either call
            // ends LaunchAsync before any IP lookup.
            m_Vmms.StartVirtualMachine(m_VmName);

            // Attempt to retrieve IP address
            return await GetIPFromMACAsync(macAddress, cancellationToken);
        }

        //================================================================================
        /// <summary>
        /// Deletes the virtual machine if it exists.
        /// </summary>
        //================================================================================
        private void DeleteVm()
        {
            // A state that cannot be read gives null, which is not Off, so in that case the VM is
            // also turned off before it is deleted.
            var stateBeforeDeletion = TryGetVmState();

            if (stateBeforeDeletion != VirtualMachineState.Off)
            {
                m_Vmms.TurnOffVirtualMachine(m_VmName);
            }
            m_Vmms.DeleteVirtualMachine(m_VmName);
        }

        //================================================================================
        /// <summary>
        /// Tries to retrieve the virtual machine's current state from the VM management service.
        /// </summary>
        /// <returns>
        /// The <see cref="VirtualMachineState"/> if the query succeeds; otherwise <c>null</c>.
        /// </returns>
        //================================================================================
        private VirtualMachineState? TryGetVmState()
        {
            try
            {
                // Any exception from the query maps to null. LaunchAsync treats HasValue as
                // meaning that a VM with this name exists.
                return m_Vmms.GetVirtualMachineState(m_VmName);
            }
            catch
            {
                return null;
            }
        }

        //================================================================================
        /// <summary>
        /// Attempts to retrieve the IP address of a device by scanning the neighbor 
        /// cache for an entry with the specified MAC address. If not found, waits and 
        /// retries until a timeout is reached.
        /// </summary>
        /// <param name="macAddress">
        /// The MAC address to search for (e.g., "00155D123456").
        /// </param>
        /// <returns>
        /// The <see cref="IPAddress"/> found for the device.
        /// </returns>
        /// <exception cref="TimeoutException">
        /// Thrown if the IP address could not be found for the device with the specified MAC address after all retries.
        /// </exception>
        //================================================================================
        public async Task<IPAddress> GetIPFromMACAsync(string macAddress, CancellationToken cancellationToken)
        {
            // With a 120-second limit and 5 seconds between tries, the neighbor table is read
            // about 24 times at most, and fewer times when queries are slow.
            Stopwatch sw = Stopwatch.StartNew();

            while (sw.Elapsed < s_IpLookupTimeout)
            {
                try 
                { 
                    // Reads the host's neighbor table through WMI; each row pairs a link-layer
                    // address with an IP address.
                    using (var query = new ManagementObjectSearcher(new ManagementScope(@"\\.\root\StandardCimv2"), new ObjectQuery("SELECT * FROM MSFT_NetNeighbor")))
                    { 
                        foreach (ManagementBaseObject result in query.Get())
                        {
                            // A neighbor entry such as 00-15-5D-1A-02-FF becomes 00155D1A02FF,
                            // matching the generated form. The comparison ignores case.
                            string mac = result["LinkLayerAddress"]?.ToString()?.Replace("-", "");
                            if (string.Equals(mac, macAddress, StringComparison.OrdinalIgnoreCase))
                            {
                                // An entry with the right MAC but an address that cannot be parsed
                                // is skipped, and the search continues with the remaining rows.
                                if (IPAddress.TryParse(result["IPAddress"]?.ToString(), out IPAddress ipAddress))
                                {
                                    return ipAddress;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Query errors are logged and retried after the delay instead of ending the
                    // lookup.
                    m_Logger.Log(TraceModule.ServiceIon, TraceLevel.Warning, $"Unexpected error occurred during IP lookup: {ex.Message}");
                }

                // Wait for a while before trying again
                await Task.Delay(s_IpLookupRetryDelay, cancellationToken); // 5 second delay between retries
            }

            // Reached only when the time limit passes without a match. A cancellation instead
            // surfaces as OperationCanceledException from the delay.
            throw new TimeoutException($"The IP address for MAC '{macAddress}' was not found within the specified timeout of {s_IpLookupTimeout.TotalSeconds} seconds.");
        }

        //================================================================================
        /// <summary>
        /// Generates a random MAC address in the format "00155DXXXXXX".
        /// This MAC address is used to uniquely identify VMs.
        /// </summary>
        /// <returns>
        /// The generated MAC address as a 12-character hexadecimal string.
        /// </returns>
        //================================================================================
        private static string GenerateMAC()
        {
            // Three random bytes fill the last six hex digits: bytes 0x1A, 0x02 and 0xFF give
            // 00155D1A02FF.
            byte[] buffer = new byte[3];
            s_Rand.NextBytes(buffer);
            return $"00155D{buffer[0]:X2}{buffer[1]:X2}{buffer[2]:X2}";
        }

        //================================================================================
        // VHDX Deployment
        //================================================================================

        //================================================================================
        /// <summary>
        /// Determines whether VHDX deployment is required based on existence and version
        /// </summary>
        //================================================================================
        private bool IsDeploymentRequired() 
        { 
            // DeployVhdxAsync writes the version file last, so a missing file means no complete
            // deployment is present.
            if (File.Exists(m_VhdxPath) == false || File.Exists(m_VersionPath) == false)
            {
                return true;
            }

            try
            {
                // A fixed disk converted from the source is expected to be at least as large as
                // the source. A smaller file, such as one cut short, triggers redeployment.
                var existingFile = new FileInfo(m_VhdxPath);
                var sourceFile = new FileInfo(m_SourceVhdxPath);

                // If destination is smaller than source, redeploy.
                if (existingFile.Length < sourceFile.Length)
                {
                    return true;
                }

                // If versions do not match, redeploy.
                var existingVersion = File.ReadAllText(m_VersionPath).Trim();
                // The trimmed file contents must match the manifest version exactly, so 1.2 and
                // 1.2.0 count as different.
                if (!string.Equals(existingVersion, m_Version, StringComparison.Ordinal))
                {
                    return true;
                }
            }
            catch
            {
                // Any error, such as a missing source disk or an unreadable version file, counts
                // as needing deployment. DeployVhdxAsync then reports the actual problem.
                return true; // Fallback to redeploy
            }

            return false;
        }

        //================================================================================
        /// <summary>
        /// Deploys the static VHDX from source to the VM directory
        /// </summary>
        //================================================================================
        private async Task DeployVhdxAsync(CancellationToken token)
        {
            m_Logger.Log(TraceModule.ServiceIon, TraceLevel.Info, $"VHDX deployment for extension {m_ExtensionId} to version {m_Version}.");
            try
            {
                // A missing source is thrown inside the try, so the catch below also removes the
                // existing working disk and version file.
                if (File.Exists(m_SourceVhdxPath) == false)
                {
                    throw new FileNotFoundException(
                        $"VHDX source not found", m_SourceVhdxPath);
                }

                // Creates the per-extension directory if it is absent; when it already exists,
                // nothing changes.
                Directory.CreateDirectory(m_VmDirectory);

                // Cleanup existing VHDX and version files first
                CleanupFiles();

                // Copy as Static VHDX
                await HyperVHelper.ConvertVHDXToStaticAsync(m_SourceVhdxPath, m_VhdxPath, token);

                // Write new version
                File.WriteAllText(m_VersionPath, m_Version);

                // Reaching this log means both files are in place. The version file is written
                // only after the conversion succeeds, so its presence marks a complete deployment.
                m_Logger.Log(TraceModule.ServiceIon, TraceLevel.Info, $"VM {m_ExtensionId} deployed to version {m_Version}");
            }
            catch(Exception)
            {
                // On any failure, including cancellation during the conversion, partial files are
                // removed so the next start redeploys. The exception is then rethrown.
                CleanupFiles();
                throw;
            }
        }

        /// <summary>
        /// Each file is deleted in its own try block, so a failure on the disk still lets the
        /// version file be removed. Errors are only logged and never reach callers.
        /// </summary>
        private void CleanupFiles() 
        { 
            // Cleanup VHDX
            try 
            { 
                if (File.Exists(m_VhdxPath) == true)
                {
                    File.Delete(m_VhdxPath);
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.ServiceIon, TraceLevel.Warning, $"Failed to clean up VHDX: {ex.Message}");
            }

            // Cleanup version file
            try
            {
                if (File.Exists(m_VersionPath) == true)
                {
                    File.Delete(m_VersionPath);
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.ServiceIon, TraceLevel.Warning, $"Failed to clean up version file: {ex.Message}");
            }
        }

        /// <summary>
        /// Copies with an 81,920-byte buffer and checks the token between reads. File.Create
        /// overwrites an existing destination.
        /// </summary>
        private static async Task CopyFileAsync(string sourcePath, string destinationPath, CancellationToken token)
        {
            using (FileStream sourceStream = File.OpenRead(sourcePath))
            using (FileStream destinationStream = File.Create(destinationPath))
            {
                await sourceStream.CopyToAsync(destinationStream, 81920, token);
            }
        }

        //================================================================================
        /// <summary>
        /// Releases all resources used by this object.
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> if called from <see cref="Dispose()"/>, suppressing finalization,
        /// </param>
        //================================================================================
        protected override void Dispose(bool disposing)
        {
            // Repeated calls return at once.
            if (m_IsDisposed == true)
            {
                return;
            }

            // Managed objects are disposed only on the explicit path; the fields are cleared
            // either way.
            if (disposing == true)
            {
                m_Vmms?.Dispose();
                // The monitoring source is disposed without cancelling or awaiting the task;
                // StopVmMonitor is what cancels the task and waits for it.
                m_VmMonitoringTaskCts?.Dispose();
            }

            m_Vmms = null;
            m_VmMonitoringTaskCts = null;
            m_IsDisposed = true;

            // Base cleanup runs last, after this class has released its own resources.
            base.Dispose(disposing);
        }

        //================================================================================
        // Private members
        //================================================================================
        private static readonly TimeSpan s_IpLookupTimeout = TimeSpan.FromSeconds(120);
        private static readonly TimeSpan s_IpLookupRetryDelay = TimeSpan.FromSeconds(5);
        /// <summary>
        /// Seeded from the clock's ticks truncated to int, and shared by every instance through
        /// GenerateMAC.
        /// </summary>
        private static readonly Random s_Rand = new Random((int)DateTime.Now.Ticks); // For generating random MAC addresses

        private const string CURRENT_VHDX_FILE_NAME = "current.vhdx";
        private const string VERSION_FILE_NAME = "version.txt";
        private const string DEFAULT_VM_SWITCH_NAME = "Default Switch";
        private const string DEFAULT_VM_CONFIG_PATH = @"C:\ProgramData\Microsoft\Windows\Hyper-V";
        /// <summary>
        /// Each extension's VM directory is placed under this fixed root.
        /// </summary>
        private const string BASE_VM_DIRECTORY = @"E:\VMs";

        private VMMS m_Vmms = null;
        private bool m_IsDisposed = false;
        private CancellationTokenSource m_VmMonitoringTaskCts = null;
        private Task m_VmMonitoringTask = null;
        /// <summary>
        /// A state that lasts less than this interval may be missed between polls.
        /// </summary>
        private static readonly TimeSpan s_MonitorInterval = TimeSpan.FromSeconds(10);
        /// <summary>
        /// The last state sent to the controller. It is null until the first successful poll and
        /// never reset, so after a stop, a new start reports only states that differ from the last
        /// one seen.
        /// </summary>
        private VirtualMachineState? m_LastVmState = null;
        private readonly IVMExtensionController m_VmController = null;
        private readonly string m_VmName = null;
        private readonly int m_VmMemory;
        private readonly int m_VmCPUs;
        private readonly string m_ExtensionId = null;
        private readonly string m_Version = null;
        private readonly string m_VmDirectory = null;
        private readonly string m_VhdxPath = null;
        private readonly string m_SourceVhdxPath = null;
        private readonly string m_VersionPath = null;
        /// <summary>
        /// Guards the monitoring task and its cancellation source together.
        /// </summary>
        private readonly object m_VmMonitoringTaskLock = new object();
    }
}
