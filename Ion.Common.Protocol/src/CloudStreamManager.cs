/*
 * Chooses, on each start, between a real device stream and a still-image fallback, and caps how
 * long a device stream may run. StartStream asks DetermineStreamMode, which weighs a recent cap
 * breach, a short debounce after the last stop, the gateway licence check and the subclass
 * availability check. Device mode acquires a licence, calls the subclass start hook and launches a
 * background task that stops the stream when the deadline passes. StopStream undoes the current
 * mode and records the stop time and mode that the next decision reads.
 */
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Ion.Common.Protocol
{
    public abstract class CloudStreamManager : IDisposable
    {
        /// <summary>
        /// Order matters: every value after Device is a still-image mode, and the code tests for
        /// them with "&gt; Device". New still-image modes must be placed after Device.
        /// </summary>
        protected enum StreamMode
        {
            None,
            Device,
            StillImage_NoGatewayLicence,
            StillImage_StreamLimitExceeded,
            StillImage_StreamNotAvailable
        }
        protected string m_CloudVideoSourceId;
        protected readonly ICloudDevice m_Device;
        protected readonly uint m_StreamId;

        /// <summary>
        /// Read only when a non-debounced start computes the device deadline.
        /// </summary>
        public TimeSpan DeviceStreamTimeout { get; set; } = TimeSpan.FromMinutes(60);

        /// <summary>
        /// After a cap-triggered stop, starts within this window get the limit-exceeded still image
        /// instead of a device stream.
        /// </summary>
        private static readonly TimeSpan s_LimitExceededHoldDuration = TimeSpan.FromSeconds(15);
        /// <summary>
        /// A start within this time of the last stop reuses the previous restricted state and keeps
        /// the existing deadline.
        /// </summary>
        private static readonly TimeSpan s_DebounceTime = TimeSpan.FromSeconds(2);
        private StreamMode m_LastMode = StreamMode.None;
        private StreamMode m_CurrentMode = StreamMode.None; // The currently running mode, None if not streaming
        /// <summary>
        /// MinValue means no cap breach has occurred, since MinValue plus the hold is never later
        /// than now.
        /// </summary>
        private DateTime m_StreamLimitExceededStartTime = DateTime.MinValue;
        private DateTime m_LastStopStreamTime = DateTime.MinValue;
        private DateTime m_DeviceStreamUntil = DateTime.MaxValue;
        private CancellationTokenSource m_CancellationTokenSource;
        private bool m_Disposed;
        protected StillImgStream m_StillImgStream;

        protected ILogger m_Logger = IonLogger.GetInstance();
        /// <summary>
        /// Only the CloudVideoSourceId accessors take this lock; the start and stop paths do not.
        /// </summary>
        protected readonly object m_LockObject = new();

        protected CloudStreamManager(ICloudDevice device, uint streamId, string cloudVideoSourceId)
        {
            m_Device = device;
            m_StreamId = streamId;
            m_CloudVideoSourceId = cloudVideoSourceId;
            m_StillImgStream = new(streamId, MediaBufferMediaType.eMDAT_Video);
        }

        ~CloudStreamManager()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// StopStream runs on both the Dispose and the finalizer path, which releases a held
        /// licence. Later calls do nothing because of m_Disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!m_Disposed)
            {
                StopStream();

                if (m_CancellationTokenSource != null)
                {
                    m_CancellationTokenSource.Dispose();
                    m_CancellationTokenSource = null;
                }
                if (m_StillImgStream != null)
                {
                    m_StillImgStream.Dispose();
                    m_StillImgStream = null;
                }
                m_Disposed = true;
            }
        }

        public string CloudVideoSourceId
        {
            protected get
            {
                lock (m_LockObject)
                {
                    return m_CloudVideoSourceId;
                }
            }
            set
            {
                lock (m_LockObject)
                {
                    if (m_CloudVideoSourceId != value)
                    {
                        // The stream stops while the old id is still set, so its licence is
                        // released against that id. StopStream reads CloudVideoSourceId again, and
                        // the nested lock works because Monitor locks are re-entrant.
                        if (IsStreaming)
                        {
                            StopStream();
                        }
                        m_CloudVideoSourceId = value;
                    }
                }
            }
        }

        public bool StartStream()
        {
            // A running stream is kept as-is; the mode is not re-evaluated.
            if (IsStreaming)
            {
                return true;
            }

            StreamMode mode = DetermineStreamMode();
            // Any still-image mode. DetermineStreamMode never returns None.
            if (mode > StreamMode.Device)
            {
                return BeginStillImageStream(mode);
            }
            if (mode == StreamMode.Device)
            {
                return StartAndMonitorDeviceStream();
            }
            return false;
        }

        private bool StartAndMonitorDeviceStream()
        {
            bool result = false;
            // The licence is taken before the subclass start and released on failure, so a failed
            // start holds no licence.
            if (m_Device.AcquireStreamLicense(CloudVideoSourceId))
            {
                if (StartDeviceStream())
                {
                    m_CurrentMode = StreamMode.Device;

                    // Start monitoring the stream duration
                    m_CancellationTokenSource?.Cancel();
                    m_CancellationTokenSource = new CancellationTokenSource();
                    _ = Task.Run(async () => await MonitorDeviceStreamDuration(m_CancellationTokenSource.Token));

                    result = true;
                }
                else
                {
                    m_Device.ReleaseStreamLicense(CloudVideoSourceId);
                }
            }
            return result;
        }

        private StreamMode DetermineStreamMode()
        {
            // Checks run in priority order: the cap hold first, then the gateway licence, then
            // subclass availability.
            StreamMode mode = StreamMode.Device;
            DateTime now = DateTime.UtcNow;

            // Example: after a stop at t, a restart at t+1s is debouncing and restricted only if
            // the last mode was limit-exceeded. A restart at t+5s is restricted if the cap was
            // breached less than 15s earlier.
            bool isDebouncing = now - m_LastStopStreamTime < s_DebounceTime;
            bool isRestrictedMode = false;

            if (isDebouncing)
            {
                isRestrictedMode = m_LastMode == StreamMode.StillImage_StreamLimitExceeded;
            }
            else
            {
                isRestrictedMode = m_StreamLimitExceededStartTime.Add(s_LimitExceededHoldDuration) > now;
                // The deadline is reset only outside the debounce window, so a quick
                // stop-and-restart keeps running against the earlier deadline.
                m_DeviceStreamUntil = DateTime.UtcNow.Add(DeviceStreamTimeout);
            }

            if (isRestrictedMode)
            {
                mode = StreamMode.StillImage_StreamLimitExceeded;
            }
            else if (!m_Device.CanAcquireStreamLicense(CloudVideoSourceId))
            {
                mode = StreamMode.StillImage_NoGatewayLicence;
            }
            else if (!IsStreamAvailableForDevice())
            {
                mode = StreamMode.StillImage_StreamNotAvailable;
            }
            return mode;
        }

        public void StopStream()
        {
            if (!IsStreaming)
            {
                return;
            }
            if (IsStillImageStreaming)
            {
                m_StillImgStream.Stop();
            }
            else if (m_CurrentMode == StreamMode.Device)
            {
                StopDeviceStream();
                m_Device.ReleaseStreamLicense(CloudVideoSourceId);
            }

            // The debounce check in DetermineStreamMode reads this value.
            m_LastMode = m_CurrentMode;
            m_CurrentMode = StreamMode.None;
            m_LastStopStreamTime = DateTime.UtcNow;
            // This also runs after a still-image stop, where no monitor is active.
            m_CancellationTokenSource?.Cancel();
        }

        protected bool IsStreaming => m_CurrentMode != StreamMode.None;
        protected bool IsStillImageStreaming => m_CurrentMode > StreamMode.Device;

        private async Task MonitorDeviceStreamDuration(CancellationToken cancellationToken)
        {
            try
            {
                // Wait for the stream duration to be exceeded
                TimeSpan delay = m_DeviceStreamUntil - DateTime.UtcNow;
                if (delay > TimeSpan.Zero)
                {
                    await Task.Delay(delay, cancellationToken);
                }

                // After the delay, if still in Device mode, stop stream
                if (m_CurrentMode == StreamMode.Device)
                {
                    // This is set before StopStream, so starts within the hold window fall into
                    // the limit-exceeded fallback.
                    m_StreamLimitExceededStartTime = DateTime.UtcNow;
                    StopStream();

                    // Don't apply debounce to stop operated internally
                    m_LastStopStreamTime = DateTime.MinValue;
                    m_Logger.Log(TraceModule.eLOG_COMM, TraceLevel.DEBUG, "MonitorDeviceStreamDuration : Stream stopped after duration limit exceeded.");
                }
            }
            catch (TaskCanceledException)
            {
                // Task was canceled, no action needed
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.eLOG_COMM, TraceLevel.ERROR, $"MonitorDeviceStreamDuration Error : {ex}");
            }
        }

        protected abstract void StopDeviceStream();

        protected abstract bool StartDeviceStream();


        private bool BeginStillImageStream(StreamMode mode)
        {
            MediaProviderRpcStillImgMode stillImgMode = MediaProviderRpcStillImgMode.eRpcStillImgMode_Normal;
            uint frameIndex = 0;
            if (mode == StreamMode.StillImage_StreamLimitExceeded)
            {
                stillImgMode = MediaProviderRpcStillImgMode.eRpcStillImgMode_DeviceStreamLimitExceeded;
                // The frame index is the whole number of seconds since the breach; for example,
                // 7.9s ago gives 7. Other modes start at frame 0.
                frameIndex = (uint)(DateTime.UtcNow - m_StreamLimitExceededStartTime).TotalSeconds;
            }
            else if (mode == StreamMode.StillImage_NoGatewayLicence)
            {
                stillImgMode = MediaProviderRpcStillImgMode.eRpcStillImgMode_GatewayLicenseDenied;
            }
            else if (mode == StreamMode.StillImage_StreamNotAvailable)
            {
                stillImgMode = MediaProviderRpcStillImgMode.eRpcStillImgMode_DeviceStreamNotAvailable;
            }

            m_StillImgStream.SetStillImgMode(stillImgMode);

            bool started = StartStillImageStream(frameIndex);
            if (started)
            {
                // The mode is recorded only on success, so a failed fallback leaves the manager
                // not streaming.
                m_CurrentMode = mode;
            }
            return started;
        }

        protected abstract bool StartStillImageStream(uint frameIndex);
        protected abstract bool IsStreamAvailableForDevice();
    }
}
