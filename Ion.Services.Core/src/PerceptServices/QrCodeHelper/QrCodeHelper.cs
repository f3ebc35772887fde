/*
 * Runs one background listener that receives QR payloads from the first video input's QR reader
 * over a Unix socket, parses them with an ordered list of parsers, checks them against the current
 * scan mode and publishes each outcome as an event. StartQrCodeReader and StopQrCodeReader,
 * serialized by a lock, create and stop the listener thread. The thread prepares the video input,
 * connects the socket and loops on it; its finally block restores the video input and resets all
 * shared state before announcing the stop. A 180-second timer ends the scan, but only in modes
 * without the wearer-ID, initial-setup or network-configuration flags.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Ion.Framework.Android;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Framework.TimerManager;
using Ion.Services.Core.PerceptServices.QrCodeHelper.Interfaces;
using Ion.Services.Media.Common;
using Ion.Framework.Helpers;
using Ion.Framework;
using System.Linq;
using Ion.Services.Core.Oled;

namespace Ion.Services.Core.PerceptServices.QrCodeHelper
{
    /// <summary>
    /// Singleton: CreateInstance builds it once and GetInstance returns it.
    /// </summary>
    public class QrCodeHelper : IQrCodeHelper, IDisposable
    {
        private static QrCodeHelper s_Instance = null;
        private static readonly object s_LockObject = new object();

        /// <summary>
        /// Set by StartQrCodeReader before the thread exists and cleared by StopQrCodeReader or by
        /// the thread's cleanup; the receive loop ends when it turns false.
        /// </summary>
        private volatile bool m_QrCodeListenerRunning = false;
        private volatile bool m_StopRequested = false;
        private volatile QrCodeScanMode m_QrCodeScanMode = QrCodeScanMode.Normal;
        private volatile QrCodeStopReason m_StopReason = QrCodeStopReason.Undefined;
        /// <summary>
        /// Holds the ThreadManager id while a listener thread exists and -1 otherwise. Only the
        /// thread's own cleanup resets it, so StartQrCodeReader uses it to decide whether a new
        /// thread is needed.
        /// </summary>
        private int m_QrCodeListenerThreadId = -1;
        private UnixSocket m_Socket = null;
        private IonTimer m_QrCodeScanTimer = null;
        
        private const string QRCODE_READER_ADDRESS_PREFIX = "altetix.android.stream.";

        /// <summary>
        /// The last accepted payload and its arrival time, used to drop repeats; both are reset
        /// when the listener ends.
        /// </summary>
        private byte[] m_LastQrCodeContent = new byte[0];
        private DateTime m_LastQrCodeTime = DateTime.MinValue;

        /// <summary>
        /// The 16-bit value that must precede each payload on the socket.
        /// </summary>
        private const int QRCODE_START_MARKER = 0xFFFF;
        private const int QRCODE_DUPLICATE_TIMEOUT = 5;
        
        //Parsers MUST be ordered by preference, i.e Altetix QR codes first not to exceed wrong cam credentials.
        private readonly List<IQrCodeParser> m_QrCodeParsers;
        
        private const string FIRST_VIDEO_INPUT = "videoinput_1:0";

        private readonly int m_QrCodeScanTimerInterval = 180; //In seconds
        private readonly object m_StartStopLock = new object();

        private bool m_ShutdownInProgress;

        private IServiceManager m_ServiceManager;
        private ILogger m_Logger;

        /// <summary>
        /// The list is kept as given. TryParseQrCode tries the parsers in this order, and
        /// GenerateValidQrCodeScanEvent indexes the first one, which needs a non-empty list.
        /// </summary>
        private QrCodeHelper(List<IQrCodeParser> parsers)
        {
            m_QrCodeParsers = parsers;
        }

        /// <summary>
        /// Returns null until CreateInstance has run.
        /// </summary>
        public static IQrCodeHelper GetInstance()
        {
            lock (s_LockObject)
            {
                return s_Instance; 
            }
        }

        /// <summary>
        /// Only the first call creates and initializes the instance; later calls return null
        /// instead of the existing one. The instance is stored even when Initialize returns false.
        /// </summary>
        public static QrCodeHelper CreateInstance(List<IQrCodeParser> parsers)
        {
            lock (s_LockObject)
            {
                if (s_Instance == null)
                {
                    s_Instance = new QrCodeHelper(parsers);
                    s_Instance.Initialize();
                    return s_Instance;
                }
                else
                {
                    return null;
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Marks shutdown first so the listener's RestoreVideoInput skips reconfiguring the video
        /// input. It then stops a running reader with reason Dispose and disposes the OLED manager
        /// singleton.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            m_ShutdownInProgress = true;

            if (m_QrCodeListenerRunning)
                StopQrCodeReader(QrCodeStopReason.Dispose);

            OledManager.GetInstance().Dispose();
        }

        /// <summary>
        /// Once the TraceComponentRegistry is set this method can be called (in ServiceRegistry).
        /// </summary>
        public bool Initialize()
        {
            // The logger is assigned before the service manager lookup so that a failed lookup can
            // be logged.
            m_Logger = IonLogger.GetInstance();

            try
            {
                m_ServiceManager = ServiceManager.GetInstance();
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.FEATURE_MEDIA_MANAGER, "QrCodeHelper initialization error:", e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fires the same QrCodeConfigScanned event as a successful scan, with the first parser's
        /// empty configuration, without reading anything from the camera.
        /// </summary>
        public void GenerateValidQrCodeScanEvent()
        {
            var probingQr = new EventManagerArgs("BodyCamService");
            probingQr["config"] = m_QrCodeParsers[0].GenerateEmptySucessfullConfig();
            probingQr["isValid"] = true;
            probingQr["failureReason"] = QrCodeFailureReason.None;
            EventManager.GetInstance().FireAsync("BodyCamService", "BodyCam/QrCodeConfigScanned", probingQr);
        }

        public bool QrCodeReaderStarted
        {
            get
            {
                return m_QrCodeListenerRunning;
            }
        }

        public QrCodeScanMode CurrentScanMode
        {
            get
            {
                return m_QrCodeScanMode;
            }
        }

        /// <summary>
        /// With no listener thread, this resets the stop state, marks the reader running and starts
        /// a thread; otherwise it only changes the scan mode and starts or cancels the expiry timer
        /// to suit it. It returns whether a thread id is held. StartQrCodeScanTimer creates a timer
        /// only when none is pending, so an existing timer keeps its expiry time. After a wearer-ID
        /// mode has cancelled the timer, switching back to a plain mode starts a fresh 180-second
        /// window.
        /// </summary>
        public bool StartQrCodeReader(QrCodeScanMode scanMode = QrCodeScanMode.Normal)
        {
            lock (m_StartStopLock)
            {
                if (m_QrCodeListenerThreadId == -1)
                {
                    m_QrCodeScanMode = scanMode;
                    m_StopRequested = false;
                    m_StopReason = QrCodeStopReason.Undefined;
                    // Set before the thread is created so the receive loop's condition already
                    // holds when the thread reaches it.
                    m_QrCodeListenerRunning = true;
                    m_QrCodeListenerThreadId = ThreadManager.GetInstance().CreateThread("QrCodeListenerThread", QrCodeListenerThread, true, null);
                }
                else
                {
                    m_QrCodeScanMode = scanMode;

                    if (StopsAfterTimerExpiration())
                    { 
                        //If an exit timer is applicable, then
                        //Extends the qr code scan widnow by another 3 minutes
                        StartQrCodeScanTimer();
                    } else
                    {
                        //An initial or a network configuration qr code scan was running,
                        //but no qr code is applicable, so the timer can be stoped and the window will be kept opened.
                        //Example use case: User marked off the officer wearer ID statement
                        StopQrCodeScanTimer();
                    }
                                        
                    m_Logger.Log(TraceModule.FEATURE_MEDIA_MANAGER, TraceLevel.Verbose, $"QR Code Mode already started. Scan mode updated to {m_QrCodeScanMode}.");
                }

                return m_QrCodeListenerThreadId != -1;
            }
        }

        /// <summary>
        /// Sets the stop flags and closes the socket, then waits up to 5000 ms through
        /// ThreadManager for the thread. Returns true only if the thread's cleanup has already
        /// reset the id and the running flag by then. The cleanup does not take m_StartStopLock, so
        /// it can finish while this method waits inside the lock.
        /// </summary>
        public bool StopQrCodeReader(QrCodeStopReason reason)
        {
            lock (m_StartStopLock)
            {
                if ((m_QrCodeListenerThreadId != -1) || m_QrCodeListenerRunning)
                {
                    m_StopRequested = true;
                    m_StopReason = reason;
                    m_QrCodeListenerRunning = false;
                    // Copied under the lock before the socket is closed, so StopThread gets the id
                    // read here even if the thread clears the field meanwhile.
                    var listenerThreadId = m_QrCodeListenerThreadId;

                    //close the socket, so that the listener thread can exit
                    try
                    {
                        m_Socket?.Close();
                    }
                    catch (Exception e)
                    {
                        m_Logger.Log(TraceModule.FEATURE_VIDEO_ANALYTICS, TraceLevel.Warning,
                            "StopQrCodeReader exception when closing socket " + e);
                    }

                    if (listenerThreadId != -1)
                        ThreadManager.GetInstance().StopThread(listenerThreadId, 5000);
                }

                return m_QrCodeListenerThreadId == -1 && !m_QrCodeListenerRunning;
            }
        }

        /// <summary>
        /// Timer callback. The reader stops with reason Timeout, which the stopped event then
        /// carries.
        /// </summary>
        private void QrExpirationModeTimer(object context, TimerEventArgs arg)
        {
            m_Logger.Log(TraceModule.FEATURE_MEDIA_MANAGER, TraceLevel.Verbose, "Expiration timer function achieved");
            StopQrCodeReader(QrCodeStopReason.Timeout);
        }

        /// <summary>
        /// Runs on the listener thread once the socket is connected. It arms the expiry timer for
        /// the current mode, announces the start, and asks for pre-recording permission to be
        /// re-evaluated.
        /// </summary>
        private void NotifyQrCodeReaderStarted()
        {
            StartQrCodeScanTimer();

            EventManagerArgs args = new EventManagerArgs("BodyCamService");
            EventManager.GetInstance().FireAsync("BodyCamService", "BodyCam/QrCodeReaderStarted", args);
            ForcePreRecordingPermissionEvaluation("QrCodeReaderStarted");
        }

        private void NotifyQrCodeReaderStopped(QrCodeStopReason reason)
        {
            StopQrCodeScanTimer();

            EventManagerArgs args = new EventManagerArgs("BodyCamService");
            args["reason"] = reason;
            EventManager.GetInstance().FireAsync("BodyCamService", "BodyCam/QrCodeReaderStopped", args);
            ForcePreRecordingPermissionEvaluation("QrCodeReaderStopped");
        }

        /// <summary>
        /// A timer is created only when the mode allows expiry and none is pending.
        /// </summary>
        private void StartQrCodeScanTimer()
        {
            if (StopsAfterTimerExpiration() && m_QrCodeScanTimer == null)
            {
                m_QrCodeScanTimer = new IonTimer("Qr code scan timer");
                m_QrCodeScanTimer.ExpirationCallback += QrExpirationModeTimer;
                m_QrCodeScanTimer.ScheduleTaskInSeconds(m_QrCodeScanTimerInterval);
            }
        }

        /// <summary>
        /// Unsubscribes before cancelling and drops the reference, so the next StartQrCodeScanTimer
        /// creates a new timer.
        /// </summary>
        private void StopQrCodeScanTimer()
        {
            //If the QR Code scan timer is running, stop the timer
            if (m_QrCodeScanTimer != null)
            {
                m_QrCodeScanTimer.ExpirationCallback -= QrExpirationModeTimer;
                m_QrCodeScanTimer.CancelTimer();
                m_QrCodeScanTimer = null;
            }
        }

        private static void ForcePreRecordingPermissionEvaluation(string reason)
        {
            var forceCheck = new EventManagerArgs("BodyCamService");
            forceCheck["reason"] = reason;
            EventManager.GetInstance().FireAsync("BodyCamService", "System/ForcePreRecordingPermissionEvaluation", forceCheck);
        }

        /// <summary>
        /// True only when none of the three flags is set; a mode carrying InitialSetup, for
        /// example, stays open until stopped explicitly.
        /// </summary>
        private bool StopsAfterTimerExpiration()
        { 
            return !RequiresWearerId() && !UsesInitialSetupRules() && !UsesNetworkConfigurationRules();
        }

        private bool RequiresWearerId()
        {
            return m_QrCodeScanMode.HasFlag(QrCodeScanMode.WearerIdRequired);
        }

        private bool UsesInitialSetupRules()
        {
            return m_QrCodeScanMode.HasFlag(QrCodeScanMode.InitialSetup);
        }

        private bool UsesNetworkConfigurationRules()
        {
            return m_QrCodeScanMode.HasFlag(QrCodeScanMode.NetworkConfiguration);
        }

        /// <summary>
        /// Throwing here lets the listener thread's catch log the problem while its finally block
        /// still runs.
        /// </summary>
        private IBaseVideoInputManager GetVideoInputManager()
        {
            var videoInputMgr = m_ServiceManager.GetService("VideoInputManagerService") as IBaseVideoInputManager;

            if (videoInputMgr == null)
            {
                throw new InvalidOperationException("Video input manager is not available for QR code reader startup.");
            }

            return videoInputMgr;
        }

        /// <summary>
        /// Disables the IVE marking on the first input and switches its sensor to slow capture.
        /// Either out value may be null; both go to RestoreVideoInput later. A failure to disable
        /// the marking is only logged, and scanning continues.
        /// </summary>
        private void PrepareVideoInput(IBaseVideoInputManager videoInputMgr, out ICommonVideoSensor sensor, out ICommonVideoInputIveMarking marking)
        {
            marking = videoInputMgr.GetIveMarking(FIRST_VIDEO_INPUT);

            if (marking != null)
            {
                //Disable Immeprivaren here because it may be running on another thread and we don't want both to
                //be parsing video at the same time
                try
                {
                    marking.Enabled = false;
                    marking.SetConfigToDestination(new PropertyNameList("Enabled"));
                }
                catch (Exception e)
                {
                    m_Logger.Log(TraceModule.FEATURE_VIDEO_ANALYTICS, TraceLevel.Warning,
                        "QrCodeListenerThread exception when disabing Immeprivaren QRCodes " + e);
                }
            }

            sensor = videoInputMgr.GetAssociatedSensor(FIRST_VIDEO_INPUT);
            sensor?.SlowCapture(true);
        }

        /// <summary>
        /// Turns on QR processing for the first input, reads the socket id it publishes, and
        /// connects to the abstract Unix endpoint named by the prefix plus that id. An empty id
        /// throws. QR processing stays on until RestoreVideoInput turns it off.
        /// </summary>
        private void ConnectQrCodeReader(IBaseVideoInputManager videoInputMgr)
        {
            videoInputMgr.SetQrCodeProcessing(FIRST_VIDEO_INPUT, true);
            var socketId = "";
            videoInputMgr.GetQrCodeSocketId(FIRST_VIDEO_INPUT, ref socketId);

            if (string.IsNullOrWhiteSpace(socketId))
            {
                throw new InvalidOperationException("QR code reader socket id is empty.");
            }

            m_Socket = new UnixSocket();
            AbstractUnixEndPoint endpoint = new AbstractUnixEndPoint(QRCODE_READER_ADDRESS_PREFIX + socketId);
            m_Socket.Connect(endpoint);
        }

        /// <summary>
        /// Undoes ConnectQrCodeReader and PrepareVideoInput in reverse order: QR processing off,
        /// slow capture off, marking re-enabled. During shutdown it only re-enables and persists
        /// the marking, without pushing it to its destination. Each step catches its own exception,
        /// so one failure does not skip the others.
        /// </summary>
        private void RestoreVideoInput(IBaseVideoInputManager videoInputMgr, ICommonVideoSensor sensor, ICommonVideoInputIveMarking marking)
        {
            if (videoInputMgr == null)
            {
                return;
            }

            if (!m_ShutdownInProgress)
            {
                try
                {
                    videoInputMgr.SetQrCodeProcessing(FIRST_VIDEO_INPUT, false);
                }
                catch (Exception e)
                {
                    m_Logger.Log(TraceModule.FEATURE_VIDEO_ANALYTICS, TraceLevel.Warning,
                        "StopQrCodeReader exception when disabling Android QRCodeReader " + e);
                }

                if (sensor != null)
                {
                    try
                    {
                        sensor.SlowCapture(false);
                    }
                    catch (Exception e)
                    {
                        m_Logger.Log(TraceModule.FEATURE_VIDEO_ANALYTICS, TraceLevel.Info,
                            "Disable Slow Capture exception: " + e);
                    }
                }
            }

            if (marking != null)
            {
                try
                {
                    marking.Enabled = true;
                    marking.Persist(null);
                    if (!m_ShutdownInProgress)
                    {
                        marking.SetConfigToDestination(new PropertyNameList("Enabled"));
                    }
                }
                catch (Exception e)
                {
                    m_Logger.Log(TraceModule.FEATURE_VIDEO_ANALYTICS, TraceLevel.Warning,
                        "StopQrCodeReader exception when enabling Immeprivaren QRCodes " + e);
                }
            }
        }

        /// <summary>
        /// Polls with a timeout so the running flag is rechecked between waits. The second flag
        /// check after Poll keeps data that arrives after a stop from being processed. An
        /// ObjectDisposedException from a closed socket is swallowed, and the loop condition then
        /// ends the loop.
        /// </summary>
        private void ProcessQrCodeReaderSocket()
        {
            while (m_QrCodeListenerRunning)
            {
                try
                {
                    if (m_Socket.Poll(125000, System.Net.Sockets.SelectMode.SelectRead)
                        && m_QrCodeListenerRunning)
                    {
                        ProcessNextQrCode();
                    }
                }
                catch (ObjectDisposedException)
                {
                }
            }
        }

        /// <summary>
        /// Reads one framed message: a 16-bit marker, then an array payload. A wrong marker returns
        /// without reading the payload. Every payload that is not a duplicate produces a
        /// QrCodeConfigScanned event, whether it is valid or not.
        /// </summary>
        private void ProcessNextQrCode()
        {
            if (m_Socket.Receive16() != QRCODE_START_MARKER)
            {
                return;
            }

            var data = m_Socket.ReceiveArray();

            if (IsDuplicateQrCode(data))
            {
                return;
            }

            var statusSuccess = TryParseQrCode(data, out IQrCodeConfiguration config);
            // UnknownCode is used only when no configuration came back; otherwise the parser's own
            // FailureReason is reported.
            var failureReason = statusSuccess ? QrCodeFailureReason.None : config?.FailureReason ?? QrCodeFailureReason.UnknownCode;

            // Context checks run only after a successful parse and replace failureReason with
            // their own result.
            if (statusSuccess && !ValidateScanContext(config, out failureReason))
            {
                statusSuccess = false;
            }

            var scannedQr = new EventManagerArgs("BodyCamService");
            scannedQr["config"] = config;
            scannedQr["isValid"] = statusSuccess;
            scannedQr["failureReason"] = failureReason;

            EventManager.GetInstance().FireAsync("BodyCamService", "BodyCam/QrCodeConfigScanned", scannedQr);
        }

        private bool ValidateScanContext(IQrCodeConfiguration config, out QrCodeFailureReason failureReason)
        {
            failureReason = QrCodeFailureReason.None;

            if (config == null)
            {
                failureReason = QrCodeFailureReason.InvalidCode;
                return false;
            }

            if (!IsAcceptedQrCodeType(config))
            {
                failureReason = QrCodeFailureReason.InvalidCode;
                m_Logger.Log(TraceModule.FEATURE_VIDEO_ANALYTICS,
                    TraceLevel.Info,
                    $"QrCodeHelper: rejecting QR of type {config.QrCodeType} for scan mode {m_QrCodeScanMode}.");
                return false;
            }

            if (RequiresWearerId() && !config.CarriesWearerId)
            {
                failureReason = QrCodeFailureReason.WearerIdQrRequired;
                m_Logger.Log(TraceModule.FEATURE_VIDEO_ANALYTICS,
                    TraceLevel.Info,
                    $"QrCodeHelper: rejecting QR of type {config.QrCodeType} because a Wearer ID QR is required.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Initial-setup mode accepts only the initial-config and GarsavikConfig types, and
        /// network-configuration mode accepts only network configs. Any other mode accepts
        /// wearer-ID, network and GarsavikConfig types. Initial setup is checked first, so a mode
        /// with both flags follows its rules.
        /// </summary>
        private bool IsAcceptedQrCodeType(IQrCodeConfiguration config)
        {
            if (UsesInitialSetupRules())
            {
                return config.QrCodeType == QrCodeType.AltetixInitialConfig ||
                       config.QrCodeType == QrCodeType.GarsavikConfig;
            }

            if (UsesNetworkConfigurationRules())
            {
                return config.QrCodeType == QrCodeType.AltetixNetworkConfig;
            }

            return config.QrCodeType == QrCodeType.AltetixWearerIdConfig ||
                   config.QrCodeType == QrCodeType.AltetixNetworkConfig ||
                   config.QrCodeType == QrCodeType.GarsavikConfig;
        }

        /// <summary>
        /// A payload is a duplicate only if it is byte-equal to the last one and under 5 seconds
        /// old. A duplicate does not refresh the timestamp, so a code held in view is reported
        /// again about every 5 seconds. Any other payload becomes the new reference.
        /// </summary>
        private bool IsDuplicateQrCode(byte[] data)
        {
            if (data.SequenceEqual(m_LastQrCodeContent) && (DateTime.UtcNow - m_LastQrCodeTime).TotalSeconds < QRCODE_DUPLICATE_TIMEOUT)
            {
                return true;
            }

            m_LastQrCodeContent = data;
            m_LastQrCodeTime = DateTime.UtcNow;
            return false;
        }

        /// <summary>
        /// Tries the parsers in list order and stops at the first success. A failure ends the
        /// search early only when that parser recognized the code as a known type and set a failure
        /// reason; otherwise the next parser is tried. After all parsers fail, config holds the
        /// last parser's result. Example: the first parser returns UnknownQrCode and the second
        /// fails with a known type and a reason, so the second's config is returned with false.
        /// </summary>
        private bool TryParseQrCode(byte[] data, out IQrCodeConfiguration config)
        {
            config = null;

            foreach (var parser in m_QrCodeParsers)
            {
                if (parser.ParseQrCode(data, out var nextConfig))
                {
                    config = nextConfig;
                    return true;
                }

                if (IsRecognizedInvalidQrCode(nextConfig))
                {
                    config = nextConfig;
                    return false;
                }

                config = nextConfig;
            }

            return false;
        }

        private static bool IsRecognizedInvalidQrCode(IQrCodeConfiguration config)
        {
            // All three must hold: a configuration exists, its type is known, and a failure reason
            // is set.
            return config != null && config.QrCodeType != QrCodeType.UnknownQrCode && config.FailureReason != QrCodeFailureReason.None;
        }
        
        /// <summary>
        /// Thread body. It checks m_StopRequested between setup steps so a stop during startup
        /// skips the rest, and it logs any exception. The finally block restores the video input; a
        /// nested finally then resets all shared state and fires the stopped event only if the
        /// started event was fired, so the two events always come in pairs.
        /// </summary>
        private void QrCodeListenerThread()
        {
            IBaseVideoInputManager videoInputMgr = null;
            ICommonVideoInputIveMarking firstMarking = null;
            ICommonVideoSensor firstSensor = null;
            var qrCodeReaderStarted = false;

            try
            {
                if (m_StopRequested)
                {
                    return;
                }

                videoInputMgr = GetVideoInputManager();

                if (m_StopRequested)
                {
                    return;
                }

                PrepareVideoInput(videoInputMgr, out firstSensor, out firstMarking);

                if (m_StopRequested)
                {
                    return;
                }

                ConnectQrCodeReader(videoInputMgr);

                if (m_StopRequested)
                {
                    return;
                }

                NotifyQrCodeReaderStarted();
                qrCodeReaderStarted = true;
                ProcessQrCodeReaderSocket();
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.FEATURE_MEDIA_MANAGER, e);
            }
            finally
            {
                try
                {
                    RestoreVideoInput(videoInputMgr, firstSensor, firstMarking);
                }
                finally
                {
                    // Read before m_StopRequested is cleared below; Undefined marks a loop that
                    // ended without a stop request.
                    QrCodeStopReason stopReason = m_StopRequested ? m_StopReason : QrCodeStopReason.Undefined;
                    m_QrCodeListenerRunning = false;
                    m_Socket = null;
                    m_LastQrCodeContent = new byte[0];
                    m_LastQrCodeTime = DateTime.MinValue;
                    m_QrCodeScanMode = QrCodeScanMode.Normal;
                    m_StopRequested = false;
                    // Cleared last; from here on StartQrCodeReader creates a new thread instead of
                    // only changing the mode.
                    m_QrCodeListenerThreadId = -1;

                    if (qrCodeReaderStarted)
                    {
                        NotifyQrCodeReaderStopped(stopReason);
                    }
                }
            }
        }
    }
}
