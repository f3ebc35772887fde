/*
 * Keeps an extension's running state in line with its controller's Enabled flag by polling it from
 * a background loop every five seconds and calling the subclass's StartAsync or StopAsync when the
 * two disagree. StartMonitoring and Shutdown take the same single-slot semaphore, so they never
 * change the token source and monitoring task at the same time. Shutdown cancels the loop and
 * waits for it, then stops the extension if it is running. Dispose runs Shutdown synchronously
 * before releasing its resources. Create builds the controller by reflection and picks a subclass
 * from the manifest's extension type.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Services.Extensions.Common;
using TraceLevel = Ion.Framework.Logging.TraceLevel;

namespace Ion.Services.Extensions
{
    internal abstract class ExtensionLifecycleManager : IDisposable
    {
        #region Fields

        protected readonly IExtensionController m_Controller;
        protected readonly ExtensionManifest m_Manifest;
        protected readonly ILogger m_Logger = IonLogger.GetInstance();

        /// <summary>
        /// Count of one with a maximum of one, so StartMonitoring and Shutdown run one at a time.
        /// </summary>
        private readonly SemaphoreSlim m_Semaphore = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Non-null together with m_MonitoringTask while a loop exists; Shutdown clears both so
        /// monitoring can be started again.
        /// </summary>
        private CancellationTokenSource m_Cts;
        private Task m_MonitoringTask;
        /// <summary>
        /// Set only after StartAsync returns without throwing, and cleared by StopExtension even
        /// when StopAsync throws.
        /// </summary>
        private bool m_IsStarted;
        private bool m_IsDisposed;

        private static readonly TimeSpan s_LifecycleCheckInterval = TimeSpan.FromSeconds(5);

        #endregion

        #region Properties

        public IExtensionController Controller => m_Controller;

        public ExtensionManifest Manifest => m_Manifest;

        public bool IsStarted => m_IsStarted;

        #endregion

        #region Constructor

        protected ExtensionLifecycleManager(IExtensionController controller, ExtensionManifest manifest)
        {
            m_Controller = controller ?? throw new ArgumentNullException(nameof(controller));
            m_Manifest = manifest ?? throw new ArgumentNullException(nameof(manifest));
        }

        #endregion

        #region Public Methods

        public async Task StartMonitoring()
        {
            await m_Semaphore.WaitAsync();

            try
            {
                // A second call while a loop exists only logs, so repeated calls start no extra
                // loops.
                if (m_MonitoringTask != null || m_Cts != null)
                {
                    m_Logger.Log(TraceModule.ExtensionService, TraceLevel.Info, $"Lifecycle monitoring for extension '{m_Manifest.Extension.Id}' is already running.");
                    return;
                }

                m_Cts = new CancellationTokenSource();
                // Runs the loop on the thread pool, so StartMonitoring returns without waiting for
                // the first check.
                m_MonitoringTask = Task.Run(async () => await MonitorLoopAsync(m_Cts.Token).ConfigureAwait(false));
            }
            finally
            {
                m_Semaphore.Release();
            }
        }

        public async Task Shutdown()
        {
            await m_Semaphore.WaitAsync();

            try
            {
                // No need to shutdown if it has not been started.
                if (m_MonitoringTask == null || m_Cts == null)
                {
                    return;
                }

                // The loop is stopped first so that no check can start the extension again while
                // it is being stopped.
                await CancelAndWaitMonitoringTask();
                await StopExtension();

                // Nulling both fields lets a later StartMonitoring begin a fresh loop.
                m_Cts?.Dispose();
                m_Cts = null;
                m_MonitoringTask = null;
            }
            finally
            {
                m_Semaphore.Release();
            }
        }

        public virtual async Task CleanUserDataAsync()
        {
            await m_Controller.CleanUserDataAsync();
        }

        #endregion

        #region Private and abstract methods

        private async Task MonitorLoopAsync(CancellationToken token)
        {
            while (!token.IsCancellationRequested)
            {
                try
                {
                    // The first check runs at once; the delay comes after each check.
                    await ExecuteLifecycleCheckAsync(token);

                    // Wait for the next check, respecting cancellation
                    await Task.Delay(s_LifecycleCheckInterval, token);
                }
                catch (OperationCanceledException) when (token.IsCancellationRequested)
                {
                    // The filter ends the loop only when this token was cancelled; an
                    // OperationCanceledException from elsewhere goes to the general handler and is
                    // logged.
                    break;
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.ExtensionService, TraceLevel.Error, $"Error during lifecycle check for '{m_Manifest.Extension.Id}': {ex.Message}", ex);
                    // Waiting after an error keeps a failing check from retrying in a tight loop.
                    // A cancellation during this wait is outside the try, so it ends the task as
                    // cancelled, which CancelAndWaitMonitoringTask swallows.
                    await Task.Delay(s_LifecycleCheckInterval, token);
                }
            }

            m_Logger.Log(TraceModule.ExtensionService, TraceLevel.Info, $"Monitoring loop for '{m_Manifest.Extension.Id}' has exited.");
        }

        private async Task ExecuteLifecycleCheckAsync(CancellationToken token)
        {
            // Example: Enabled is true and nothing is started, so StartAsync runs; if it throws,
            // m_IsStarted stays false and the next check retries five seconds later.
            bool shouldBeRunning = m_Controller.Enabled;

            if (shouldBeRunning && !m_IsStarted)
            {
                await StartAsync(token);
                m_IsStarted = true;
            }
            else if (!shouldBeRunning && m_IsStarted)
            {
                await StopExtension();
            }
        }

        private async Task StopExtension()
        {
            // Returning early when nothing is started lets Shutdown call this without checking
            // state first.
            if (!m_IsStarted)
            {
                return;
            }

            try
            {
                await StopAsync();
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.ExtensionService, TraceLevel.Error, $"Error stopping extension '{m_Manifest.Extension.Id}': {e}");
            }        
            finally
            {
                // Clearing the flag in finally means a later check with Enabled true calls
                // StartAsync again, even after a failed stop.
                m_IsStarted = false;
            }
        }

        private async Task CancelAndWaitMonitoringTask()
        {
            // Cancelling wakes the loop from Task.Delay, so the await below does not wait out the
            // interval.
            m_Cts.Cancel();
            try
            {
                await m_MonitoringTask;
            }
            catch (OperationCanceledException)
            {
                // Swallow cancellation exceptions
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.ExtensionService, TraceLevel.Warning, $"Error waiting for monitoring task to complete for extension '{m_Manifest.Extension.Id}': {e}");
            }
        }

        /// <summary>
        /// Receives the monitoring loop's token, which is cancelled by Shutdown.
        /// </summary>
        protected abstract Task StartAsync(CancellationToken cancellationToken);
        protected abstract Task StopAsync();

        #endregion

        #region IDisposable Implementation

        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls do nothing after the first.
            if (m_IsDisposed)
                return;

            // Shutdown is blocked on here, so Dispose returns only after the loop has ended and
            // the extension has been stopped.
            if (disposing)
            {
                // Dispose managed resources
                try
                {
                    // Ensure cleanup is synchronous during dispose
                    Shutdown().GetAwaiter().GetResult();
                }
                catch (Exception ex)
                {
                    m_Logger?.Log(TraceModule.ExtensionService, TraceLevel.Error, $"Error during disposal of extension '{m_Manifest?.Extension?.Id}': {ex.Message}", ex);
                }
                // Covers the case where Shutdown threw before it disposed and cleared the token
                // source.
                m_Cts?.Dispose();
                m_Semaphore?.Dispose();
                (m_Controller as IDisposable)?.Dispose();
            }

            m_Cts = null;
            m_MonitoringTask = null;
            m_IsDisposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Factory Method

        /// <summary>
        /// Creates the controller first, so the manifest's type is checked only after the
        /// controller's constructor has run.
        /// </summary>
        public static ExtensionLifecycleManager Create(Type controllerType, string controllerPath, ExtensionManifest manifest)
        {
            var controller = CreateControllerInstance(controllerType, manifest);

            var type = manifest.Manifest.ExtensionType;

            try
            {
                // The type is trimmed but compared case-sensitively, so " vm " matches and "VM"
                // does not; a null type goes to the default case and throws.
                switch (type?.Trim())
                {
                    case "vm":
                        return new VmExtensionLifecycleManager(controller, controllerPath, manifest);

                    default:
                        throw new NotSupportedException($"Extension type '{type}' is not supported.");
                }
            }
            catch
            {
                // Ensure resources are cleaned up if the factory fails.
                (controller as IDisposable)?.Dispose();
                // Rethrows the original exception after disposing the controller.
                throw;
            }
        }

        private static IExtensionController CreateControllerInstance(Type controllerType, ExtensionManifest manifest)
        {
            object controllerObj;

            try
            {
                // The manifest is the only constructor argument; any failure is rethrown as a
                // TypeLoadException that keeps the original as its inner exception.
                controllerObj = Reflection.CreateInstance(controllerType.AssemblyQualifiedName, new object[] { manifest });
            }
            catch (Exception ex)
            {
                throw new TypeLoadException($"Failed to create instance of controller type '{controllerType.FullName}'. Check constructor or assembly.", ex);
            }

            // An object that does not implement the interface is disposed if it can be, then
            // rejected with an InvalidCastException.
            if (!(controllerObj is IExtensionController controller))
            {
                // Ensure cleanup if the created type doesn't implement the interface
                (controllerObj as IDisposable)?.Dispose();
                throw new InvalidCastException($"Created instance of type '{controllerType.FullName}' does not implement {nameof(IExtensionController)}.");
            }

            return controller;
        }

        #endregion
    }
}
