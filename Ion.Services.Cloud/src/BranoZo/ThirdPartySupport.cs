/*
 * Provides two helpers. ThirdPartyCloudFlareTunnel runs the cloudflared executable from the
 * assembly's directory as a child process and works out the tunnel status from the lines it
 * prints. Its Start completes with the first status set after startup begins, or with Error after
 * the startup timeout, and an optional session timer stops the tunnel later. One lock guards the
 * status, the process handle and the completion source, and the static constructor kills any
 * cloudflared process that is already running. ThirdPartyEvidence adds a capability to a device
 * and, whenever its desired property changes, passes server settings and credentials built from
 * the serial number, organization id, MAC address and salt to the clearance service.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

using Ion.Cloud.Client.Capabilities;
using Ion.Cloud.Client.Capabilities.Properties.ThirdParty.EvidenceCredentialsV1;
using Ion.Cloud.Client.Device;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Services.Core.Common;

using TraceLevel = Ion.Framework.Logging.TraceLevel;

namespace Ion.Services.Cloud.BranoZo
{
    public class ThirdPartyCloudFlareTunnel : IDisposable
    {
        public enum Status
        {
            Starting,
            Started,
            Stopping,
            Stopped,
            Error,
            Closed
        };

        public ThirdPartyCloudFlareTunnel()
        {
        }

        public Status CurrentStatus { get; private set; } = Status.Stopped;

        public void Dispose()
        {
            CleanupProcess();
        }

        /// <summary>
        /// Uses a 15-second startup timeout and no session limit.
        /// </summary>
        public async Task<Status> Start(string token, CancellationToken cancellationToken = default)
        {
            return await Start(token, TimeSpan.FromSeconds(15), Timeout.InfiniteTimeSpan, cancellationToken);
        }

        /// <summary>
        /// Any tunnel not yet in Stopped is stopped first. The lock is reentrant, so the nested
        /// locks in Stop, UpdateStatus and CleanupProcess do not block. A fresh completion source
        /// is created after Starting is set, so only later status changes complete the returned
        /// task, for example Error from a failed CreateProcess.
        /// </summary>
        public async Task<Status> Start(string token, TimeSpan startupTimeout, TimeSpan sessionDuration,
            CancellationToken cancellationToken = default)
        {
            Task<Status> statusTask;

            lock (m_Lock)
            {
                // Cleanup current process if in progress
                if (CurrentStatus != Status.Stopped) Stop();

                UpdateStatus(Status.Starting);

                m_StartupCompletionSource = new TaskCompletionSource<Status>();
                statusTask = m_StartupCompletionSource.Task;

                CreateProcess(token);

                m_SessionTimeoutCancellationTokenSource = new CancellationTokenSource();

                if (sessionDuration != Timeout.InfiniteTimeSpan && m_Process != null)
                {
                    // Not awaited. The process id lets the timer stop only the process it was
                    // started for.
                    WaitAndStopAfterTimeout(sessionDuration, m_Process.Id, m_SessionTimeoutCancellationTokenSource.Token);
                }
            }

            return await WaitForStartup(statusTask, startupTimeout, cancellationToken);
        }

        /// <summary>
        /// A tunnel in Started or Starting goes through Stopping and is killed. Every path ends in
        /// Stopped and cancels the session timer, so Error and Closed also move to Stopped.
        /// </summary>
        public void Stop()
        {
            lock (m_Lock)
            {
                // Gracefully close process
                if (CurrentStatus == Status.Started || CurrentStatus == Status.Starting)
                {
                    UpdateStatus(Status.Stopping);
                    CleanupProcess();
                }

                UpdateStatus(Status.Stopped);

                m_SessionTimeoutCancellationTokenSource?.Cancel();
            }
        }

        static ThirdPartyCloudFlareTunnel()
        {
            ms_Logger = IonLogger.GetInstance();

            // cloudflared.exe will outlive our thread and we will not have a handle to terminate the process, we
            // cannot create multiple tunnels at the same time based on how we start it
            // this solution will terminate any existing cloudflared process during startup of the thread
            // this program should never start another cloudflared process.
            KillExistingProcess();
        }

        /// <summary>
        /// Exceptions while listing or killing processes are only logged.
        /// </summary>
        private static void KillExistingProcess()
        {
            try
            {
                var processes = Process.GetProcessesByName("cloudflared");
                foreach (var process in processes) process.Kill();
            }
            catch (Exception e)
            {
                ms_Logger.Log(TraceModule.TraceAreaCloud, TraceLevel.TraceWarning,
                    $"KillExistingProcess exception: {e}");
            }
        }

        /// <summary>
        /// Exceptions from Kill are ignored, for example when the process exits between the check
        /// and the kill. The handle is always disposed and cleared.
        /// </summary>
        private void CleanupProcess()
        {
            lock (m_Lock)
            {
                if (m_Process == null)
                    return;

                try
                {
                    if (!m_Process.HasExited)
                        m_Process.Kill();
                }
                catch (Exception)
                {
                }
                finally
                {
                    m_Process.Dispose();
                    m_Process = null;
                }
            }
        }

        /// <summary>
        /// Standard output and error must be redirected for the Begin*ReadLine calls, and
        /// EnableRaisingEvents must be set for Exited to fire. The handlers are attached before
        /// Start. If any step throws, the status becomes Error, which completes a pending Start.
        /// </summary>
        private void CreateProcess(string token)
        {
            // cloudflared (cloudflared.exe on Windows) must be in the same directory as this service dll
            var fullPath =
                Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location),
                    Ion.Framework.EnvironmentInfo.IsWindowsPlatform() ? "cloudflared.exe" : "cloudflared");

            try
            {
                m_Process =
                    new Process
                    {
                        StartInfo = new ProcessStartInfo
                        {
                            FileName = fullPath,
                            Arguments = @"tunnel --protocol http2 --no-autoupdate --grace-period 5s run --token " +
                                        QuoteArgument(token),
                            RedirectStandardOutput = true,
                            RedirectStandardError = true,
                            UseShellExecute = false,
                            CreateNoWindow = true
                        },
                        EnableRaisingEvents = true
                    };

                m_Process.OutputDataReceived += ProcessOutputDataReceived;
                m_Process.ErrorDataReceived += ProcessOutputDataReceived;
                m_Process.Exited += ProcessExited;

                m_Process.Start();
                m_Process.BeginOutputReadLine();
                m_Process.BeginErrorReadLine();
            }
            catch (Exception e)
            {
                ms_Logger.Log(TraceModule.TraceAreaCloud, TraceLevel.TraceWarning,
                    $"CreateProcess exception: {e}");

                UpdateStatus(Status.Error);
                CleanupProcess();
            }
        }

        /// <summary>
        /// Quotes a value for a command line. Backslashes before a quote are doubled and the quote
        /// is escaped, so a\"b becomes "a\\\"b". Trailing backslashes are doubled so they do not
        /// escape the closing quote, so x\ becomes "x\\". A null value becomes "".
        /// </summary>
        private static string QuoteArgument(string value)
        {
            var escaped = Regex.Replace(value ?? string.Empty, @"(\\*)""", @"$1$1\""");
            escaped = Regex.Replace(escaped, @"(\\+)$", @"$1$1");
            return "\"" + escaped + "\"";
        }

        /// <summary>
        /// Takes the lock, so an exit caused by Stop is seen only after Stop has set Stopped, and
        /// is ignored. Any other exit, unless a Closed message came first, counts as Error.
        /// </summary>
        private void ProcessExited(object sender, EventArgs e)
        {
            lock (m_Lock)
            {
                if (CurrentStatus != Status.Closed && CurrentStatus != Status.Stopped)
                {
                    UpdateStatus(Status.Error);
                    CleanupProcess();
                }
            }
        }

        /// <summary>
        /// Handles both standard output and error. Lines are logged at Info until the tunnel is
        /// Started and at Debug after that. One known message marks the tunnel Started; either of
        /// two termination messages marks it Closed and kills the process.
        /// </summary>
        private void ProcessOutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.Data))
            {
                return;
            }

            if (CurrentStatus != Status.Started)
            {
                ms_Logger.Log(TraceModule.TraceAreaCloud, TraceLevel.TraceInfo,
                    $"CloudFlareTunnel {CurrentStatus}: {e.Data}");
            }
            else
            {
                ms_Logger.Log(TraceModule.TraceAreaCloud, TraceLevel.TraceDebug,
                    $"CloudFlareTunnel {CurrentStatus}: {e.Data}");
            }

            // this is an older cloudflare output dump that used to confirm startup of the tunnel
            if (e.Data.Contains("Updated to new configuration config"))
            {
                UpdateStatus(Status.Started);
            }
            else if (
                // this is a normal successful shutdown note, it doesn't indicate that the tunnel is closed
                e.Data.Contains("Connection terminated error=\"context canceled\"") ||
                // this is returned when you have closed your tunnel on the cloudflare dashboard
                e.Data.Contains("Connection terminated error=\"Unauthorized: Failed to get tunnel\""))
            {
                UpdateStatus(Status.Closed);
                CleanupProcess();
            }
        }

        /// <summary>
        /// Besides setting the status, completes the current startup task with the first status set
        /// after that task was created; later calls leave its result unchanged.
        /// </summary>
        private void UpdateStatus(Status newStatus)
        {
            lock (m_Lock)
            {
                CurrentStatus = newStatus;

                if (!m_StartupCompletionSource.Task.IsCompleted)
                {
                    m_StartupCompletionSource.TrySetResult(newStatus);
                }
            }
        }

        /// <summary>
        /// If Stop cancels the token, Task.Delay throws inside this unawaited task and Stop is not
        /// called again.
        /// </summary>
        private async Task WaitAndStopAfterTimeout(TimeSpan sessionDuration, int processId,
            CancellationToken cancellationToken)
        {
            await Task.Delay(sessionDuration, cancellationToken);

            lock (m_Lock)
            {
                if (m_Process?.Id == processId)
                {
                    Stop();
                }
            }
        }

        /// <summary>
        /// If the caller cancels, the delay task completes as cancelled and is also the task
        /// WhenAny returns, so cancellation is handled like a timeout and sets Error. The final
        /// await returns Error, or the status that completed startup first if it won the race.
        /// </summary>
        private async Task<Status> WaitForStartup(Task<Status> startupTask, TimeSpan startupTimeout,
            CancellationToken cancellationToken)
        {
            var startupTimeoutTask = Task.Delay(startupTimeout, cancellationToken);
            var task = await Task.WhenAny(new Task [] { startupTask, startupTimeoutTask });
            if (task == startupTimeoutTask)
            {
                UpdateStatus(Status.Error);
                CleanupProcess();
            }

            return await startupTask;
        }

        private readonly object m_Lock = new object();

        private static readonly ILogger ms_Logger;
        private Process m_Process;
        private TaskCompletionSource<Status> m_StartupCompletionSource = new TaskCompletionSource<Status>(Status.Stopped);
        private CancellationTokenSource m_SessionTimeoutCancellationTokenSource;
    }

    public class ThirdPartyEvidence
    {
        /// <summary>
        /// Must run before property changes are expected. It resolves the clearance service,
        /// subscribes to desired property changes and then adds the capability to the device.
        /// </summary>
        internal void Init(BranoZoDevice device)
        {
            m_ClearanceService = (IClearanceService)ServiceManager.GetInstance().GetService("ClearanceService");
            m_BranoZoDevice = device;
            m_Capability.Property.Desired.OnPropertyChanged += OnPropertyChanged;
            m_BranoZoDevice.AddCapability(m_Capability);
        }

        /// <summary>
        /// Does nothing if Init was never called or Shutdown has already run.
        /// </summary>
        internal void Shutdown()
        {
            if (m_BranoZoDevice != null)
            {
                m_BranoZoDevice.RemoveCapability(m_Capability);
                m_Capability.Property.Desired.OnPropertyChanged -= OnPropertyChanged;
                m_BranoZoDevice = null;
            }
        }

        internal string MacAddress { get; set; }

        internal string SerialNumber { get; set; }

        internal string OrganizationId { get; set; }

        /// <summary>
        /// Does nothing when no clearance service was found. MacAddress, SerialNumber and
        /// OrganizationId should be set beforehand; a null value becomes an empty part of the
        /// username or password.
        /// </summary>
        private void OnPropertyChanged(ThirdPartyEvidenceCredentialsV1Desired desiredProperty)
        {
            m_ClearanceService?.SetCredentialInformation(desiredProperty.CommunicationSetting.Server,
                desiredProperty.CommunicationSetting.Port, GenerateDeviceName(),
                desiredProperty.CommunicationSetting.CustomerId, GenerateUsername(desiredProperty.EvidenceTenantId),
                GeneratePassword(desiredProperty.MqttSalt));
        }

        private string GenerateDeviceName()
        {
            return SerialNumber ?? "";
        }

        private string GenerateUsername(string tenantId)
        {
            // For example, tenant t1, organization org and serial SN9 give t1:org_SN9.
            return tenantId + ":" + OrganizationId + "_" + SerialNumber;
        }

        /// <summary>
        /// Base64 of a SHA-256 hash of the UTF-8 bytes of organization id, MAC address and salt,
        /// joined with no separator; the result is always 44 characters long.
        /// </summary>
        private string GeneratePassword(string mqttSalt)
        {
            var algorithm = SHA256.Create();
            var data = Encoding.UTF8.GetBytes(OrganizationId + MacAddress + mqttSalt);
            return Convert.ToBase64String(algorithm.ComputeHash(data));
        }

        BranoZoDevice m_BranoZoDevice;
        IClearanceService m_ClearanceService;
        readonly ThirdPartyEvidenceV1Capability m_Capability = new ThirdPartyEvidenceV1Capability();
    }
}
