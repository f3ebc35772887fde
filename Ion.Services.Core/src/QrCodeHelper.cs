/*
 * Reads QR codes that the video input decodes and hands over on a local Unix socket, and turns
 * them into device settings. A caller starts a read session, either the plain reader or the
 * public-info mode, and that starts a background listener thread. The thread reads framed payloads
 * and drops repeats. It then picks a parser from the setup state: the initial-setup parser while
 * security is not initialized, otherwise the network and wearer-ID parsers. The parsed values are
 * pushed to the system, cloud and body-camera services in a fixed order, saved, and reported as
 * events. The singleton's flags are shared between caller threads and the listener thread, and the
 * stop paths reset them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net.Sockets;
using System.Net.Security;
using System.Threading;

using Ion.Communication;
using Ion.Support;
using Ion.Framework.Core;
using Ion.Framework.Service;
using Ion.Framework.RemoteProcedureCall;
using Ion.Framework;
using Ion.Framework.TimerManager;
using Ion.Framework.Logging;
using Ion.Framework.Helpers;
using Ion.Framework.Android;
using System.Net.NetworkInformation;
using Ion.Services.Media.Common;

namespace Ion.Services.Core {
    /// <summary>
    /// Process-wide singleton. Its start and stop methods run on caller threads while
    /// QrCodeListenerThread runs on its own thread and reads the same fields.
    /// </summary>
    public class QrCodeHelper : IDisposable, IQrCodeConfiguration {

        #region singleton
        /// <summary>
        /// Private so that the only way to get an instance is GetInstance, which also runs
        /// Initialize.
        /// </summary>
        private QrCodeHelper() { }

        #region Fields

        private             static          QrCodeHelper            s_Instance      =   null;
        private             static readonly Object                  s_LockObject    =   new Object();

        #endregion Fields

        /// <summary>
        /// Creation and Initialize both run inside the lock, so a second caller blocks until the
        /// first instance is fully initialized. The instance is stored even when Initialize returns
        /// false.
        /// </summary>
        public static QrCodeHelper GetInstance() {
            lock(s_LockObject) {
                if(null == s_Instance) {
                    s_Instance = new QrCodeHelper();
                    s_Instance.Initialize();
                }
            }
            return s_Instance;
        }

        #endregion singleton

        #region IDisposable

        /// <summary>
        /// The shutdown flag is set before stopping the reader so that the listener's finally block
        /// sees it and skips pushing configuration back to the video input. Passing force lets the
        /// reader stop even while initial setup is still pending.
        /// </summary>
        public void Dispose() {

            m_ShutdownInProgress = true;
            if ( m_QrCodeReaderStarted ) {
                StopQrCodeReader( true );
            }

            ThreadManager.GetInstance();
            Oled.OledManager.GetInstance().Dispose();

            // The callback is detached before cancelling, so the display-refresh event cannot fire
            // after disposal.
            m_QrRefreshDisplayTimer.ExpirationCallback -= StopTimerQrRefreshDisplay;
            m_QrRefreshDisplayTimer.CancelTimer();
        }

        #endregion IDisposable

        #region Constants

        /// <summary>
        /// Followed by the socket id that the video input manager returns, this forms the name of
        /// the abstract Unix endpoint the listener connects to.
        /// </summary>
        private             const   string                          QRCODE_READER_ADDRESS_PREFIX        = @"altetix.android.stream.";
        /// <summary>
        /// Each payload must be preceded by this 16-bit value. A frame that starts with anything
        /// else is skipped and the loop goes back to polling.
        /// </summary>
        private             const   int                             QRCODE_START_MARKER                 = 0xFFFF;
        /// <summary>
        /// An identical payload that arrives less than this many seconds after the last accepted
        /// one is ignored. For example, a code accepted at t=0 is dropped at t=3 and accepted again
        /// at t=5.5.
        /// </summary>
        private             const   int                             QRCODE_DUPLICATE_TIMEOUT            = 5; // seconds
        #endregion Constants

        #region Fields

        /// <summary>
        /// Set by StartQrCodeReader and StartPublicInfoQrMode, cleared by both stop paths. It
        /// blocks a second start, and Dispose and the display timer check it.
        /// </summary>
        private             bool                                    m_QrCodeReaderStarted               = false;
        /// <summary>
        /// The listener loop runs while this is true. StopQrCodeListenerThread clears it from
        /// another thread.
        /// </summary>
        private             bool                                    m_QrCodeListenerRunning             = false;
        /// <summary>
        /// Thread handle from ThreadManager. -1 means no listener exists, and the start and stop
        /// helpers use it to stay idempotent.
        /// </summary>
        private             int                                     m_QrCodeListenerThreadId            = -1;
        /// <summary>
        /// Opened by the listener thread and closed by StopQrCodeListenerThread. The close is what
        /// breaks a blocked receive.
        /// </summary>
        private             UnixSocket                              m_Socket                            = null;

        /// <summary>
        /// Together with m_LastQrCodeTime, this is the duplicate filter's memory. Both are reset
        /// when the listener stops, so the same code is accepted right away in the next session.
        /// </summary>
        private             string                                  m_LastQrCodeContent                 = "";
        private             DateTime                                m_LastQrCodeTime                    = DateTime.MinValue;
        private             IonTimer                                m_QrCodeScanTimer;
        /// <summary>
        /// Seconds before public-info mode stops itself, used only when no valid wearer ID is
        /// awaited.
        /// </summary>
        private readonly    int                                     m_QrCodeScanTimerInterval   = 180;

        private             IonTimer                                m_QrRefreshDisplayTimer;
        /// <summary>
        /// Seconds the QR screen stays up after RefreshDisplayTimer before the main screen is
        /// restored.
        /// </summary>
        private readonly    int                                     m_QrRefreshDisplayTimerInterval = 5;
        private             BodyCamDisplayScreens                   m_DisplayScreens                = null;

        private             ServiceManager                          m_ServiceManager                = null;
        private             ISystemService                          m_SystemService                 = null;
        // Some settings saved during qr code configuration
        private             string                                  m_DefaultDisplayLanguage        = "en";

        private             IonLogger                               m_Logger                        = null;

        /// <summary>
        /// Set only by Dispose. The listener's finally block reads it to decide whether to
        /// reconfigure the video input on the way out.
        /// </summary>
        private             bool                                    m_ShutdownInProgress            = false;
        #endregion Fields

        #region Public methods

        /// <summary>
        /// Resolves the service and display singletons and wires the refresh timer callback. On any
        /// exception it logs and returns false, leaving the fields that were not reached null.
        /// </summary>
        public bool Initialize() {

            m_Logger = IonLogger.GetInstance();
            try {
                m_ServiceManager = ServiceManager.GetInstance();
                m_DisplayScreens = BodyCamDisplayScreens.GetInstance();
                m_QrRefreshDisplayTimer = new IonTimer( "QR Refresh Main Display");
                m_QrRefreshDisplayTimer.ExpirationCallback += StopTimerQrRefreshDisplay;
            } catch ( Exception e ) {
                m_Logger.Log( TraceModule.MODULE_SERVICES, "QrCodeHelper initialization error:", e );
                return false;
            }
            return true;
        }

        #region Start/stop

        /// <summary>
        /// Creates the listener thread at most once. The running flag is set before the thread is
        /// created, so the new thread's loop cannot start with it false.
        /// </summary>
        private void StartQrCodeListenerThread() {
            if ( m_QrCodeListenerThreadId == -1 ) {
                m_QrCodeListenerRunning         = true;
                m_QrCodeListenerThreadId        = ThreadManager.GetInstance().CreateThread( "QrCodeListenerThread", QrCodeListenerThread, true );
            } else {
                m_Logger.Log( TraceModule.MODULE_SERVICES , TraceLevel.LOG_DEBUG, "Tried to start the Qr code listener thread, but it was already started previously" );
            }
        }

        public bool QrCodeReaderStarted {
            get {
                return m_QrCodeReaderStarted;
            }
        }

        /// <summary>
        /// Starts the listener and fires QrCodeReaderStarted only on the first call. It returns
        /// true whenever the reader is running, including when it was already started.
        /// </summary>
        public bool StartQrCodeReader() {
            if ( !m_QrCodeReaderStarted ) {
                StartQrCodeListenerThread();
                m_QrCodeReaderStarted = true;
                EventManagerArgs args = new EventManagerArgs( "BodyCamService" );
                EventManager.GetInstance().Fire( "BodyCamService", "BodyCam/QrCodeReaderStarted", args );
            } else {
                m_Logger.Log( TraceModule.MODULE_SERVICES , TraceLevel.LOG_DEBUG, "Tried to start the QR Code Mode, but it was already started." );
            }
            return m_QrCodeReaderStarted;
        }

        /// <summary>
        /// While setup is pending the reader is kept on unless force is set. It returns true when
        /// the reader ends up stopped, so calling it on a reader that is already stopped also
        /// returns true.
        /// </summary>
        public bool StopQrCodeReader( bool force = false ) {
            if ( InitialSetupNeeded && !force ) {
                m_Logger.Log( TraceModule.MODULE_SERVICES, TraceLevel.LOG_DEBUG, "QR code reader tried to stop while initial setup was still needed !" );
                return false;
            }
            if ( m_QrCodeReaderStarted ) {
                StopQrCodeListenerThread();
                m_QrCodeReaderStarted = false;
                // Clearing public-info mode here makes a later plain start route scans by setup
                // state alone.
                QrCodeAddPublicInfo = false;
                EventManagerArgs args = new EventManagerArgs( "BodyCamService" );
                EventManager.GetInstance().Fire( "BodyCamService", "BodyCam/QrCodeReaderStopped", args );
            }
            return !m_QrCodeReaderStarted;
        }

        /*
        When the camera is disabled myCam gets back to its "Running" state if it was already in operation, even if the camera is disabled again later on.
        This causes an issue in restarting the QrCode mode.
        This function triggers the same events as a valid qr code scan. They will later on reset the flags.
        */
        public void GenerateValidQrCodeScanEvent() {
            // Every setting is left null, so ApplyQrCodeConfiguration pushes no property and only
            // saves the services. The event then reports a valid scan whatever that call returned.
            QrCodeConfiguration config = new QrCodeConfiguration() { IsInitialConfig = true, errorCode = QrCodeErrors.Success };

            ApplyQrCodeConfiguration( config );
            EventManagerArgs args = new EventManagerArgs( "BodyCamService" );
            args ["isValid"] = true;
            args ["errorCode"] = config.errorCode;
            EventManager.GetInstance().Fire( "BodyCamService", "BodyCam/QrCodeConfigScanned", args );
        }

        /// <summary>
        /// Only available after initial setup and when no reader session is running. The flag is
        /// set before the thread starts, so the first scan already goes to the network and
        /// wearer-ID parsers.
        /// </summary>
        public void StartPublicInfoQrMode() {
            if ( !InitialSetupNeeded && !m_QrCodeReaderStarted ) {
                QrCodeAddPublicInfo = true;
                StartQrCodeListenerThread();

                // While waiting for a valid wearer ID the mode has no time limit. Otherwise it
                // stops itself after m_QrCodeScanTimerInterval seconds through
                // StopPublicInfoQrModeTimer.
                if ( !WaitValidWearerId ) {
                    m_QrCodeScanTimer = new IonTimer( "Qr code scan timer" );
                    m_QrCodeScanTimer.ExpirationCallback += StopPublicInfoQrModeTimer;
                    m_QrCodeScanTimer.ScheduleTaskInSeconds( m_QrCodeScanTimerInterval );
                }
                m_QrCodeReaderStarted = true;
                EventManagerArgs args = new EventManagerArgs( "BodyCamService" );
                EventManager.GetInstance().Fire( "BodyCamService", "BodyCam/QrCodeReaderStarted", args );
            } else {
                m_Logger.Log( TraceModule.MODULE_SERVICES, TraceLevel.LOG_DEBUG, "Tried to start public info qr mode, but something stopped it." );
            }
        }

        /// <summary>
        /// Calling this again before expiry reschedules the same timer, so the main screen returns
        /// five seconds after the last call.
        /// </summary>
        public void RefreshDisplayTimer() {
            m_QrRefreshDisplayTimer.ScheduleTaskInSeconds( m_QrRefreshDisplayTimerInterval );
        }

        /// <summary>
        /// Runs on timer expiry and goes through the normal stop path, which also detaches this
        /// callback and drops the timer.
        /// </summary>
        private void StopPublicInfoQrModeTimer( object context, TimerEventArgs arg ) {
            m_Logger.Log( TraceModule.MODULE_SERVICES, TraceLevel.LOG_TRACE, "Expiration timer function achieved" );
            StopPublicInfoQrMode();
        }

        /// <summary>
        /// Ends a public-info session. It is refused while setup is pending, like StopQrCodeReader
        /// without force.
        /// </summary>
        public void StopPublicInfoQrMode() {
            if ( !InitialSetupNeeded ) {
                if ( m_QrCodeScanTimer != null ) {
                    m_QrCodeScanTimer.ExpirationCallback -= StopPublicInfoQrModeTimer;
                    m_QrCodeScanTimer.CancelTimer();
                    m_QrCodeScanTimer = null;
                } else {
                    // No scan timer means the mode was started while waiting for a wearer ID, so
                    // stopping it ends that wait.
                    WaitValidWearerId = false;
                }
                StopQrCodeListenerThread();
                m_QrCodeReaderStarted = false;
                EventManagerArgs args = new EventManagerArgs( "BodyCamService" );
                EventManager.GetInstance().Fire( "BodyCamService", "BodyCam/QrCodeReaderStopped", args );
            } else {
                m_Logger.Log( TraceModule.MODULE_SERVICES, TraceLevel.LOG_DEBUG, "Tried to stop public info mode, but initial setup was still needed" );
            }
        }

        public string DefaultLanguage {
            set {
                m_DefaultDisplayLanguage = value;
            }
        }

        /// <summary>
        /// True only while the listener thread is applying a parsed configuration. The thread's
        /// finally block clears it even when an exception is thrown.
        /// </summary>
        public bool ApplyQRCodeInProgress { get; private set; }


        /// <summary>
        /// When true and setup is done, ParseQrCode reads scans as network and wearer-ID codes.
        /// </summary>
        public bool QrCodeAddPublicInfo { get; set; }
        /// <summary>
        /// When true, public-info mode skips network parsing and runs without the auto-stop timer.
        /// </summary>
        public bool WaitValidWearerId { get; set; }
        public IonTimer QrCodeScanTimer { get { return m_QrCodeScanTimer; } }
        #endregion Start/stop
        #endregion Public methods

        #region Private methods
        #region Start/Stop
        /// <summary>
        /// Safe to call when no listener exists, because the thread id check makes it a no-op. The
        /// running flag is cleared before StopThread so that the loop exits on its next check.
        /// </summary>
        private void StopQrCodeListenerThread() {
            if ( m_QrCodeListenerThreadId != -1 ) {
                m_QrCodeListenerRunning         = false;
                ThreadManager.GetInstance().StopThread( m_QrCodeListenerThreadId );
                m_QrCodeListenerThreadId        = -1;
                try {
                    // Closing the socket ends a blocked Poll or Receive, which shows up as
                    // ObjectDisposedException in the loop. If the thread never connected, m_Socket
                    // is null and the resulting exception is only logged.
                    m_Socket.Close();
                    m_Socket = null;
                } catch ( Exception e ) {
                    m_Logger.Log( TraceModule.MODULE_CORE, TraceLevel.LOG_DEBUG, "StopQrCodeListenerThread exception when closing socket " + e.ToString() );
                }
                m_LastQrCodeContent = "";
                m_LastQrCodeTime = DateTime.MinValue;
            }
        }

        #endregion Start/Stop

        /// <summary>
        /// Runs for one session. It prepares the video input, connects to the socket named by the
        /// video input manager and loops on poll, receive, filter, parse and apply. On exit it
        /// reverses the video input changes.
        /// </summary>
        private void QrCodeListenerThread() {
            IBaseVideoInputManager      videoMgr                = m_ServiceManager.GetService("VideoInputManagerService") as IBaseVideoInputManager;
            ICommonVideoInputIveMarking qrcodeMgr               = null;
            ICommonVideoSensor          sensor                  = null;
            try {

                // Disable QRCode detection from immeprivaren
                if ( videoMgr != null ) {
                    // The marking detector on the same input is switched off for the session by
                    // pushing only its Enabled property. The finally block turns it back on.
                    qrcodeMgr = videoMgr.GetIveMarking( "videoinput_1:0" );
                    if ( qrcodeMgr != null ) {
                        try {
                            qrcodeMgr.Enabled = false;
                            qrcodeMgr.SetConfigToDestination( new PropertyNameList( "Enabled" ) );
                        } catch ( Exception e ) {
                            m_Logger.Log( TraceModule.MODULE_CORE, TraceLevel.LOG_DEBUG, "QrCodeListenerThread exception when disabing Immeprivaren QRCodes " + e.ToString() );
                        }
                    }
                    sensor = videoMgr.GetAssociatedSensor( "videoinput_1:0" );
                    if ( sensor != null ) {
                        // Slow capture stays on for the whole session. The finally block turns it
                        // off unless shutdown is in progress.
                        sensor.SlowCapture( true );
                    }
                }

                videoMgr.SetQrCodeProcessing( "videoinput_1:0", true );

                string socketId = "";
                // The manager fills socketId by reference. The result is appended to the fixed
                // prefix to form the endpoint name.
                videoMgr.GetQrCodeSocketId( "videoinput_1:0", ref socketId );

                m_Socket = new UnixSocket();
                AbstractUnixEndPoint ep = new AbstractUnixEndPoint( QRCODE_READER_ADDRESS_PREFIX + socketId );
                m_Socket.Connect( ep );

                while ( m_QrCodeListenerRunning ) {
                    try {
                        if ( m_Socket.Poll( 125000, SelectMode.SelectRead ) ) {   // 125ms

                            // The stop path may have cleared the flag while Poll was waiting.
                            // Continuing here returns to the loop condition without reading from a
                            // socket that is being closed.
                            if ( !m_QrCodeListenerRunning ) {
                                continue;
                            }

                            ushort startMarker = m_Socket.Receive16();
                            if ( startMarker != QRCODE_START_MARKER ) {
                                continue;
                            }

                            byte[] content = m_Socket.ReceiveArray();

                            // The payload is decoded as ASCII, so bytes above 127 do not come
                            // through as themselves. Base64 fields inside the code are what carry
                            // UTF-8 text.
                            string s = System.Text.Encoding.ASCII.GetString( content );

                            // Only an exact repeat is filtered, and its timestamp is not
                            // refreshed. A code held in front of the camera is therefore processed
                            // again once every QRCODE_DUPLICATE_TIMEOUT seconds.
                            if ( string.Compare( s, m_LastQrCodeContent ) == 0 ) {
                                if ( ( DateTime.UtcNow - m_LastQrCodeTime ).TotalSeconds < QRCODE_DUPLICATE_TIMEOUT ) {
                                    continue;
                                }
                            }
                            m_LastQrCodeContent = s;
                            m_LastQrCodeTime = DateTime.UtcNow;

                            bool ret;
                            QrCodeConfiguration config;
                            // The configuration is applied only when parsing succeeded. The events
                            // below are still fired on failure so the UI can show
                            // config.errorCode.
                            ret = ParseQrCode( s, out config );
                            ApplyQRCodeInProgress = true;
                            if ( ret ) {
                                ret = ApplyQrCodeConfiguration( config );
                            }
                            ApplyQRCodeInProgress = false;
                            // An initial-setup scan always asks to stop acquisition, valid or not.
                            // A network scan asks for this only when it was applied.
                            if ( config.IsInitialConfig ) {
                                EventManagerArgs args = new EventManagerArgs( "BodyCamService" );
                                args ["isValid"] = ret;
                                args ["stopAcquisition"] = true;
                                args ["errorCode"] = config.errorCode;
                                args ["infoCode"] = config.infoCode;
                                EventManager.GetInstance().Fire( "BodyCamService", "BodyCam/QrCodeConfigScanned", args );
                            }
                            if ( config.IsNetworkConfig ) {
                                EventManagerArgs args = new EventManagerArgs( "BodyCamService" );
                                args ["isValid"] = ret;
                                args ["stopAcquisition"] = ret;
                                args ["errorCode"] = config.errorCode;
                                args ["infoCode"] = config.infoCode;
                                EventManager.GetInstance().Fire( "BodyCamService", "BodyCam/QrCodeConfigScanned", args );
                            }
                            // Wearer changes are announced only after they have been applied, with
                            // the language the parser settled on.
                            if ( ret && config.IsWearerIdConfig ) {
                                EventManagerArgs args = new EventManagerArgs( "BodyCamService" );
                                args ["wearerId"] = config.WearerId;
                                args ["language"] = config.WearerLanguage;
                                EventManager.GetInstance().Fire( "BodyCamService", "BodyCam/QrCodeWearerIdChanged", args );
                            }
                        }

                    } catch ( ObjectDisposedException ) {

                    } finally {
                        // Clears the in-progress flag after every iteration, including when
                        // parsing or applying threw. An ObjectDisposedException from a closed
                        // socket is swallowed and the loop re-checks the running flag.
                        ApplyQRCodeInProgress = false;
                    }
                }
            } catch ( ThreadAbortException ) {
            } catch ( Exception e ) {
                // Any other exception ends the session after logging. The finally block below
                // still restores the video input.
                m_Logger.Log( TraceModule.MODULE_SERVICES, e );
            } finally {
                // During shutdown QR processing and slow capture are left as they are. The marking
                // detector is still re-enabled and persisted, and it is pushed to the device only
                // when shutdown is not in progress.
                if ( videoMgr != null ) {
                    if ( !m_ShutdownInProgress ) {
                        videoMgr.SetQrCodeProcessing( "videoinput_1:0", false );
                        if ( sensor != null ) {
                            try {
                                sensor.SlowCapture( false );
                            } catch ( Exception eee ) {
                                m_Logger.Log( TraceModule.MODULE_CORE, TraceLevel.LOG_INFO, "Disable Slow Capture exception: " + eee.ToString() );
                            }
                        }
                    }
                    if ( qrcodeMgr != null ) {
                        try {
                            qrcodeMgr.Enabled = true;
                            qrcodeMgr.Persist();
                            if ( !m_ShutdownInProgress ) {
                                qrcodeMgr.SetConfigToDestination( new PropertyNameList( "Enabled" ) );
                            }
                        } catch ( Exception e ) {
                            m_Logger.Log( TraceModule.MODULE_CORE, TraceLevel.LOG_DEBUG, "StopQrCodeReader exception when enabling Immeprivaren QRCodes " + e.ToString() );
                        }
                    }
                }
            }
        }
        /*
         * Returns true if parsing was done (even with errors)
         * Returns false if there have been too many errors or the content wasn't a QrCode
         */
        private bool ParseQrCode( string content, out QrCodeConfiguration config ) {
            // Picks one parser from the current mode. Null or empty content returns false with a
            // default configuration.
            config = new QrCodeConfiguration();
            // Reinit settings
            if ( string.IsNullOrEmpty( content ) ) {
                config = new QrCodeConfiguration();
                return false;
            }

            // While security is not initialized, only the full setup code is accepted. After
            // setup, network and wearer codes are accepted only in public-info mode, and any other
            // mode logs and returns false.
            if ( InitialSetupNeeded ) {
                return ParseInitialConfigQrCode( content, ref config );

            } else if ( QrCodeAddPublicInfo ) {
                bool ret = false;

                if ( !WaitValidWearerId ) {
                    ret = ParseNetworkQrCode( content, ref config );
                }
                // Both parsers write into the same configuration, and either success makes the
                // whole parse count. The wearer parser resets errorCode to Success first, so the
                // code reported afterwards is the one it left.
                ret |= ParseWearerIdQrCode( content, ref config );

                return ret;
            }

            m_Logger.Log( TraceModule.MODULE_CORE, TraceLevel.LOG_WARN, "ParseQrCode doesn't know what kind of code to scan " );
            return false;
        }

        /// <summary>
        /// Splits a Wi-Fi value into a Base64 SSID and a Base64 passkey separated by '/'. Each part
        /// is decoded as UTF-8, and any failure sets InvalidWifiSsidAndPasskey and throws to the
        /// calling parser.
        /// </summary>
        private void ParseNetworkQrCodeLine( string line, ref QrCodeConfiguration config ) {
            string [ ] netParam = line.Split( '/' );
            // Base64 holds '/' too: with more than one '/', the separator is the only one that
            // leaves both halves whole Base64 blocks (a length that is a multiple of 4, '=' only at
            // the end).
            int cut = -1, cuts = 0;
            // Example: for "ab/c/ZGVm", which has length 9, the '/' at index 2 fails i % 4. The
            // one at index 4 leaves two 4-character halves with no inner '=', so cut is 4 and cuts
            // is 1.
            for ( int i = line.IndexOf( '/' ); i >= 0; i = line.IndexOf( '/', i + 1 ) ) {
                if ( i % 4 == 0 && ( line.Length - 1 - i ) % 4 == 0 &&
                     !line.Substring( 0, i ).TrimEnd( '=' ).Contains( "=" ) && !line.Substring( i + 1 ).TrimEnd( '=' ).Contains( "=" ) ) { cut = i; cuts++; }
            }
            // The Base64-aware cut replaces the plain split only when exactly one separator
            // qualifies. With zero or several candidates, the plain split stays and fails the
            // length check below.
            if ( netParam.Length > 2 && cuts == 1 ) {
                netParam = new string [ ] { line.Substring( 0, cut ), line.Substring( cut + 1 ) };
            }
            if ( netParam.Length != 2 ) {
                config.errorCode = QrCodeErrors.InvalidWifiSsidAndPasskey;
                throw new Exception();
            }
            try {
                // The SSID is assigned before the passkey is decoded. If the passkey fails, config
                // keeps the SSID but the exception still fails the whole parse.
                config.WifiSsid = Encoding.UTF8.GetString( Convert.FromBase64String( netParam [0] ) );
                config.WifiPasskey = Encoding.UTF8.GetString( Convert.FromBase64String( netParam [1] ) );
            } catch {
                config.errorCode = QrCodeErrors.InvalidWifiSsidAndPasskey;
                throw new Exception();
            }
        }

        private void ParseApnQrCodeLine( string line, ref QrCodeConfiguration config ) {
            // addApn ={name}|{apn}|{mcc}|{mnc}|<username>|<password>
            // spaces are not allowed in the apn text values, and will cause an error

            string [] param = line.Split( '|' );
            // Between four and six '|' fields: name, APN, MCC and MNC are required, and username
            // and password are optional. Every failure sets InvalidAddApn and throws to the
            // calling parser.
            if ( param.Length > 6 || param.Length < 4 ) {
                config.errorCode = QrCodeErrors.InvalidAddApn;
                throw new Exception( "Array size invalid" );
            }
            if ( param [ 0 ].Length > 32 || param [ 0 ].Length == 0 ) {
                config.errorCode = QrCodeErrors.InvalidAddApn;
                throw new Exception( "Name size invalid" );
            }
            if ( param [ 1 ].Length > 32 || param [ 1 ].Length == 0 ) {
                config.errorCode = QrCodeErrors.InvalidAddApn;
                throw new Exception( "APN Name size invalid" );
            }
            // Convert.ToInt16 throws on non-numeric text or values outside the short range. That
            // exception escapes before errorCode is set. Valid ranges are MCC 1 to 999 and MNC 0
            // to 999.
            if ( ( Convert.ToInt16( param [ 2 ] ) < 1 ) || ( Convert.ToInt16( param [ 2 ] ) > 999 ) ) {
                config.errorCode = QrCodeErrors.InvalidAddApn;
                throw new Exception( "MCC value invalid" );
            }
            if ( ( Convert.ToInt16( param [ 3 ] ) < 0 ) || ( Convert.ToInt16( param [ 3 ] ) > 999 ) ) {
                config.errorCode = QrCodeErrors.InvalidAddApn;
                throw new Exception( "MNC value invalid" );
            }
            // Username and password are Base64 in the code and replaced by their UTF-8 text in
            // place, so config.addApn holds plain values.
            if ( param.Length > 4 ) {
                try {
                    param [ 4 ] = Encoding.UTF8.GetString( Convert.FromBase64String( param [ 4 ] ) );
                } catch ( Exception ) {
                    config.errorCode = QrCodeErrors.InvalidAddApn;
                    throw new Exception( "Invalid username format" );
                }
            }
            if ( param.Length > 5 ) {
                try {
                    param [ 5 ] = Encoding.UTF8.GetString( Convert.FromBase64String( param [ 5 ] ) );
                } catch ( Exception ) {
                    config.errorCode = QrCodeErrors.InvalidAddApn;
                    throw new Exception( "Invalid password format" );
                }
            }

            try {
                if ( m_SystemService == null ) {
                    m_SystemService = m_ServiceManager.GetService( "SystemService" ) as ISystemService;
                }
                // MCC is passed as a number but MNC as the raw string, so a value such as "01"
                // keeps its leading zero. An empty or null module means no SIM module matched.
                config.addApnModule = m_SystemService.GetSimCardModule( Convert.ToInt16( param [ 2 ] ), param [ 3 ] );
                if ( config.addApnModule == "" || config.addApnModule == null ) {
                    throw new Exception( "bad MCC/MNC" );
                }
            } catch ( Exception e ) {
                config.errorCode = QrCodeErrors.InvalidAddApn;
                // The lookup error is rethrown with its message only and tagged InvalidAddApn.
                throw new Exception( e.Message );
            }

            // Stored only after every check passed. The resulting infoCode and the APN step in
            // ApplyQrCodeConfiguration depend on this being non-null.
            config.addApn = param;
        }

        /// <summary>
        /// Parses the full setup code. Each CR- or LF-separated line is "hexkey=value", split at
        /// the first '=' so that Base64 padding stays in the value. Any bad line sets a specific
        /// errorCode and stops parsing, and the method then returns false.
        /// </summary>
        private bool ParseInitialConfigQrCode( string content, ref QrCodeConfiguration config ) {
            config.IsInitialConfig = true;

            // No errors found yet
            config.errorCode = QrCodeErrors.Success;

            try {
                String [ ] items = content.Split( new char [ ] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries );
                foreach ( string item in items ) {

                    // Split each line by the first =, left is hex key, right is value
                    int sep = item.IndexOf( '=' );
                    if ( sep >= 0 ) { //The char has been found
                        String valueType = item.Substring( 0, sep );
                        String value = item.Substring( sep + 1 );

                        // The key is hexadecimal, so "A=en" selects parameter 10. A non-hex key
                        // throws from Convert and is caught below with errorCode still Success.
                        int valueTypeInt = Convert.ToInt32( valueType, 16 );

                        switch ( (QrCodeParams)valueTypeInt ) {
                        case QrCodeParams.OemId:
                            break;

                        case QrCodeParams.WifiFallback:
                            break;

                        case QrCodeParams.AdminPassword:
                            // An admin password is accepted only while access control is
                            // uninitialized. Otherwise the line is rejected as
                            // InvalidAdminPassword.
                            if ( !AccessControlService.IsSecurityInitialized ) {
                                try {
                                    config.AdminPassword = System.Text.Encoding.UTF8.GetString( System.Convert.FromBase64String( value ) );
                                } catch {
                                    config.errorCode = QrCodeErrors.InvalidAdminPassword;
                                    throw new Exception( );
                                }
                            } else {
                                config.errorCode = QrCodeErrors.InvalidAdminPassword;
                                throw new Exception( );
                            }
                            break;

                        case QrCodeParams.Language:
                            // Only these three language codes are accepted. Any other value fails
                            // with InvalidLanguage.
                            if ( value == "en" || value == "fr" || value == "es" ) {
                                config.Language = value;
                            } else {
                                config.errorCode = QrCodeErrors.InvalidLanguage;
                                throw new Exception( );
                            }
                            break;

                        case QrCodeParams.WifiSsidAndPasskey:
                            // Wi-Fi and APN lines are handled by the shared line parsers, whose
                            // exceptions end up in this method's catch.
                            ParseNetworkQrCodeLine( value, ref config );
                            break;

                        case QrCodeParams.CloudProvider:
                            // Providers are coded as the digits 0 to 3, with 0 meaning none. Any
                            // other value fails with InvalidCloudProvider.
                            switch ( value ) {
                            case "0":
                                config.CloudProvider = QrCodeCloudProviders.None;
                                break;
                            case "1":
                                config.CloudProvider = QrCodeCloudProviders.Altetix;
                                break;
                            case "2":
                                config.CloudProvider = QrCodeCloudProviders.TalraNex;
                                break;
                            case "3":
                                config.CloudProvider = QrCodeCloudProviders.OmniCloud;
                                break;
                            default:
                                config.errorCode = QrCodeErrors.InvalidCloudProvider;
                                throw new Exception( );
                            }
                            break;

                        case QrCodeParams.SilentMode:
                            switch ( value ) {
                            case "0":
                                config.SilentMode = false;
                                break;
                            case "1":
                                config.SilentMode = true;
                                break;
                            default:
                                config.errorCode = QrCodeErrors.InvalidSilentMode;
                                throw new Exception( );
                            }
                            break;

                        case QrCodeParams.WearerIdRequired:
                            switch ( value ) {
                            case "0":
                                config.WearerIdRequired = false;
                                break;
                            case "1":
                                config.WearerIdRequired = true;
                                break;
                            default:
                                config.errorCode = QrCodeErrors.InvalidWearerIdRequired;
                                throw new Exception( );
                            }
                            break;

                        case QrCodeParams.CurrentWearerId:
                            try {
                                config.WearerId = System.Text.Encoding.UTF8.GetString( System.Convert.FromBase64String( value ) );
                            } catch {
                                config.errorCode = QrCodeErrors.InvalidCurrentWearerId;
                                throw new Exception( );
                            }
                            break;

                        case QrCodeParams.WearerIdResetWhenCharging:

                            switch ( value ) {
                            case "0":
                                config.WearerIdResetWhenCharging = false;
                                break;
                            case "1":
                                config.WearerIdResetWhenCharging = true;
                                break;
                            default:
                                config.errorCode = QrCodeErrors.InvalidWearerIdResetWhenCharging;
                                throw new Exception( );
                            }

                            break;

                        case QrCodeParams.AddApn:
                            ParseApnQrCodeLine( value, ref config );
                            break;

                        default:
                            // A key that is valid hex but not one of the listed parameters fails
                            // the whole code as UnknownParam.
                            config.errorCode = QrCodeErrors.UnknownParam;
                            throw new Exception( string.Format( "Invalid QRCode configuration param {0} (???).", valueTypeInt ) );
                        }
                    } else { //The char has not been found
                        config.errorCode = QrCodeErrors.MalformedQrCode;
                        throw new Exception( "Malformed QRCode configuration." ); // Indicates that the splitting process wasn't successful
                    }
                }

                // Reported alongside success: ApnFound takes precedence, and NoWifi is set only
                // when there is no APN and no SSID. Otherwise infoCode keeps its default.
                if ( config.addApn != null ) {
                    config.infoCode = QrCodeInfos.ApnFound;
                } else if ( config.WifiSsid == null ) {
                    config.infoCode = QrCodeInfos.NoWifi;
                }
                return true;
            } catch ( Exception ) {
                // Returns false on the first bad line. Values from earlier lines stay in config,
                // but the listener then skips applying them.
                return false;
            }
        }

        /// <summary>
        /// Accepts only the language and current wearer ID keys, plus OemId, which is ignored.
        /// IsWearerIdConfig is set only when a wearer ID decodes, so a language-only code parses
        /// but fires no wearer change.
        /// </summary>
        private bool ParseWearerIdQrCode( string content, ref QrCodeConfiguration config ) {
            bool languageFound = false;

            config.errorCode = QrCodeErrors.Success;

            try {
                String [ ] items = content.Split( new char [ ] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries );
                foreach ( string item in items ) {

                    // Split each line by the first =, left is hex key, right is value
                    int sep = item.IndexOf( '=' );
                    if ( sep >= 0 ) { //The char has been found
                        String valueType = item.Substring( 0, sep );
                        String value = item.Substring( sep + 1 );

                        int valueTypeInt = Convert.ToInt32( valueType, 16 );
                        switch ( (QrCodeParams)valueTypeInt ) {
                        case QrCodeParams.OemId:
                            break;
                        case QrCodeParams.Language:
                            if ( value == "en" || value == "fr" || value == "es" ) {
                                config.WearerLanguage = value;
                                languageFound = true;
                            } else {
                                config.errorCode = QrCodeErrors.InvalidWearerLanguage;
                                throw new Exception( );
                            }
                            break;
                        case QrCodeParams.CurrentWearerId:
                            try {
                                config.WearerId = System.Text.Encoding.UTF8.GetString( System.Convert.FromBase64String( value ) );
                                config.IsWearerIdConfig = true;
                            } catch {
                                config.errorCode = QrCodeErrors.InvalidCurrentWearerId;
                                throw new Exception( );
                            }
                            break;
                        default:
                            // When the wearer-ID-required property is false or missing, an unknown
                            // key simply makes the code "not a wearer code" and returns false with
                            // errorCode Success. When it is required, the key fails as
                            // UnknownParam.
                            if (!System.Convert.ToBoolean(m_ServiceManager.GetPropertyDescription("bodycamera.weareridrequired")?.Value))
                                return false;
                            config.errorCode = QrCodeErrors.UnknownParam;
                            throw new Exception( string.Format( "Invalid QRCode configuration param {0} (???).", valueTypeInt ) );
                        }
                    } else { //The char has not been found
                        config.errorCode = QrCodeErrors.MalformedQrCode;
                        throw new Exception( "Malformed Wearer QRCode configuration." ); // Indicates that the splitting process wasn't successful
                    }
                }

                // A wearer ID without a language line takes the default display language, "en"
                // unless a setup code set another.
                if ( !languageFound && config.IsWearerIdConfig ) {
                    config.WearerLanguage = m_DefaultDisplayLanguage;
                }
                return true;
            } catch ( Exception ) {
                return false;
            }
        }

        /// <summary>
        /// Parses network codes: Wi-Fi, APN, wearer language and wearer ID lines. Marking the code
        /// as a network config happens before parsing, so the listener fires the scan event even on
        /// failure.
        /// </summary>
        private bool ParseNetworkQrCode( string content, ref QrCodeConfiguration config ) {
            config.IsNetworkConfig = true;
            config.errorCode = QrCodeErrors.Success;

            try {
                String [ ] items = content.Split( new char [ ] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries );
                foreach ( string item in items ) {

                    // Split each line by the first =, left is hex key, right is value
                    int sep = item.IndexOf( '=' );
                    if ( sep >= 0 ) { //The char has been found
                        String valueType = item.Substring( 0, sep );
                        String value = item.Substring( sep + 1 );

                        int valueTypeInt = Convert.ToInt32( valueType, 16 );
                        switch ( (QrCodeParams)valueTypeInt ) {
                        case QrCodeParams.OemId:
                            break;
                        case QrCodeParams.Language:
                            if ( value == "en" || value == "fr" || value == "es" ) {
                                // The language here sets the wearer language, not the display
                                // language, so it is applied through the body-camera service.
                                config.WearerLanguage = value;
                            } else {
                                config.errorCode = QrCodeErrors.InvalidLanguage;
                                throw new Exception( );
                            }
                            break;
                        case QrCodeParams.AddApn:
                            ParseApnQrCodeLine( value, ref config );
                            break;
                        case QrCodeParams.WifiSsidAndPasskey:
                            ParseNetworkQrCodeLine( value, ref config );
                            break;
                        case QrCodeParams.CurrentWearerId:
                            try {
                                config.WearerId = System.Text.Encoding.UTF8.GetString( System.Convert.FromBase64String( value ) );
                            } catch {
                                config.errorCode = QrCodeErrors.InvalidCurrentWearerId;
                                throw new Exception( );
                            }
                            break;
                        default:
                            config.errorCode = QrCodeErrors.UnknownParam;
                            throw new Exception( string.Format( "Invalid QRCode configuration param {0} (???).", valueTypeInt ) );
                        }
                    } else { //The char has not been found
                        config.errorCode = QrCodeErrors.MalformedQrCode;
                        throw new Exception( "Malformed APN QRCode configuration." ); // Indicates that the splitting process wasn't successful
                    }
                }
                return true;
            } catch ( Exception e ) {
                // Any failure overwrites the specific errorCode set by the line parsers with
                // MalformedQrCode.
                config.errorCode = QrCodeErrors.MalformedQrCode;
                m_Logger.Log( TraceModule.MODULE_CORE, TraceLevel.LOG_WARN, "exception when trying to detect the apn QR code {0}", e );
                return false;
            }
        }


        /// <summary>
        /// Pushes the settings in a fixed order: Wi-Fi to the system service, then cloud
        /// enablement, then body-camera settings, then the admin password, then the APN. Each step
        /// runs only if all earlier ones succeeded, and nothing is saved unless every step did.
        /// </summary>
        private bool ApplyQrCodeConfiguration( QrCodeConfiguration config ) {
            bool ret = true;
            IService systemService = m_ServiceManager.GetService( "SystemService" );
            IService omniCloudService = m_ServiceManager.GetService( "OmniCloudService" );
            IService talraNexService = m_ServiceManager.GetService( "TalraNexService" );
            IService bodyCamService = m_ServiceManager.GetService( "BodyCamService" );
            // One list accumulates across all steps. Each later service receives the earlier
            // services' properties as well as its own.
            List<PropertyDescription> properties = new List<PropertyDescription>( );

            // The display language is only stored as the default wearer language. No service
            // property is pushed for it.
            if ( ret && config.Language != null ) {
                try {
                    m_DefaultDisplayLanguage = config.Language;
                } catch {
                    ret = false;
                }
            }

            if ( ret ) {
                if ( config.WifiSsid != null || config.WifiPasskey != null ) {
                    try {
                        //change the SSID
                        if ( config.WifiSsid != null ) {
                            PropertyDescription ssidProp = new PropertyDescription( "SSID", "system.networkinterface_1.ssid" ) { Value = config.WifiSsid };
                            properties.Add( ssidProp );
                        }
                        //change the Passkey
                        if ( config.WifiPasskey != null ) {
                            PropertyDescription passkeyProp = new PropertyDescription( "PassKey", "system.networkinterface_1.passkey" ) { Value = config.WifiPasskey };
                            properties.Add( passkeyProp );
                        }
                        // Enable wifi
                        PropertyDescription enabledProperty = new PropertyDescription( "Enabled", "system.networkinterface_1.enabled" ) { Value = true };
                        // When either Wi-Fi value is given, Wi-Fi is always enabled and
                        // WPA2-Personal AES is always forced along with it.
                        properties.Add( enabledProperty );
                        m_Logger.Log( TraceModule.MODULE_CORE, TraceLevel.LOG_INFO, "BodyCamService: Enabling WiFi upon successful network QR code scan." );

                        //Force the authentication mode to WPA2Personal_AES for the network QR code scan
                        PropertyDescription authenticationProperty = new PropertyDescription( "Authentication", "system.networkinterface_1.authentication" ) { Value = IonNetInterface.GetAuthenticationModeString( IonNetInterface.AuthenticationMode.WPA2Personal_AES ) };
                        properties.Add( authenticationProperty );
                        m_Logger.Log( TraceModule.MODULE_CORE, TraceLevel.LOG_INFO, "BodyCamService: Forcing WiFi Auth Mode to WPA2Personal_AES upon successful network QR code scan." );

                        //Push both settings... wifi not enabled in normal mode, will be the porperty gui so it need to be pushed first.
                        systemService.SetProperties( properties );

                        // Each property's Status is filled in by SetProperties. Only Success or
                        // Enforced count as applied.
                        foreach ( var prop in properties ) {
                            ret &= ( prop.Status == AttributeStatus.Success || prop.Status == AttributeStatus.Enforced );
                        }
                    } catch {
                        ret = false;
                    }
                }
            }

            if ( ret ) {
                // Both cloud services receive an Enabled flag, true only for the chosen provider,
                // so choosing provider 0 disables both. A service that is not registered is
                // skipped.
                if ( config.CloudProvider != null ) {
                    try {
                        if ( omniCloudService != null ) {
                            PropertyDescription omniCloudEnabledProperty = new PropertyDescription( "Enabled", "omnicloud.enabled" ) { Value = config.CloudProvider == QrCodeCloudProviders.OmniCloud };
                            properties.Add( omniCloudEnabledProperty );
                            // Push omnicloud after wifi
                            omniCloudService.SetProperties( properties );
                            // Only this service's own property is checked here, although the list
                            // also carries the Wi-Fi entries.
                            ret &= ( omniCloudEnabledProperty.Status == AttributeStatus.Success || omniCloudEnabledProperty.Status == AttributeStatus.Enforced );
                        }
                        if ( talraNexService != null ) {
                            PropertyDescription talraNexEnabledProperty = new PropertyDescription( "Enabled", "talranex.enabled" ) { Value = config.CloudProvider == QrCodeCloudProviders.TalraNex };
                            properties.Add( talraNexEnabledProperty );
                            // Push talranex after wifi
                            talraNexService.SetProperties( properties );
                            ret &= ( talraNexEnabledProperty.Status == AttributeStatus.Success || talraNexEnabledProperty.Status == AttributeStatus.Enforced );
                        }
                    } catch {
                        ret = false;
                    }
                }
            }

            // Nullable booleans are pushed only when the code set them. The ?? default(bool) only
            // unwraps them, since null was already excluded.
            if ( ret && bodyCamService != null ) {
                try {
                    if ( config.SilentMode != null ) {
                        PropertyDescription silentModeProperty = new PropertyDescription( "Silent", "bodycamera.silent" ) { Value = config.SilentMode ?? default( bool ) };
                        properties.Add( silentModeProperty );
                    }
                    if ( config.WearerIdRequired != null ) {
                        PropertyDescription wearerIdRequiredProperty = new PropertyDescription( "WearerIdRequired", "bodycamera.weareridrequired" ) { Value = config.WearerIdRequired ?? default( bool ) };
                        properties.Add( wearerIdRequiredProperty );
                    }
                    if ( config.WearerIdResetWhenCharging != null ) {
                        PropertyDescription wearerIdResetWhenChargingProperty = new PropertyDescription( "WearerIdResetWhenCharging", "bodycamera.weareridresetwhencharging" ) { Value = config.WearerIdResetWhenCharging ?? default( bool ) };
                        properties.Add( wearerIdResetWhenChargingProperty );
                    }
                    if ( config.WearerId != null ) {
                        PropertyDescription currentWearerIdProperty = new PropertyDescription( "CurrentWearerId", "bodycamera.currentwearerid" ) { Value = config.WearerId };
                        properties.Add( currentWearerIdProperty );
                    }
                    if ( config.WearerLanguage != null ) {
                        PropertyDescription currentWearerLanguageProperty = new PropertyDescription( "CurrentWearerLanguage", "bodycamera.currentwearerlanguage" ) { Value = config.WearerLanguage };
                        properties.Add( currentWearerLanguageProperty );
                    }
                    // Set the other params after wifi configuration so it doesn't complain about not being connected to wifi
                    bodyCamService.SetProperties( properties );
                    // The success check covers every entry in the list, including the Wi-Fi and
                    // cloud properties added earlier.
                    foreach ( var prop in properties ) {
                        ret &= ( prop.Status == AttributeStatus.Success || prop.Status == AttributeStatus.Enforced );
                    }
                } catch {
                    ret = false;
                }
            }

            // Changes the main admin user's password without validating the old one. A missing
            // access control service counts as failure.
            if ( ret && config.AdminPassword != null ) {
                try {

                    IAccessControlService acs = m_ServiceManager.GetService( "AccessControlService" ) as IAccessControlService;

                    if ( acs != null ) {
                        List<IAccessControlPasswordChangeInfo> infos = new List<IAccessControlPasswordChangeInfo> {
                            new PasswordChangeInfo() {
                                UserName = AccessControlService.GetMainAdminUser(),
                                OldPassword = "admin",
                                NewPassword = config.AdminPassword,
                                ValidOldPassword = false,
                                ChangeOsAdmin = false
                            }
                        };
                        ret &= acs.ChangePassword( infos );

                    } else {
                        ret = false;
                    }
                } catch {
                    ret = false;
                }
            }
            // The SIM module chosen while parsing receives the APN. Name and APN are always
            // present, while username and password are added only if the code had five or six
            // fields.
            if ( ret && config.addApn != null ) {
                try {

                    if ( m_SystemService == null ) {
                        m_SystemService = m_ServiceManager.GetService( "SystemService" ) as ISystemService;
                    }

                    var module = config.addApnModule;

                    Ion.Services.Core.Cellular.AddApnInfo ApnInfo = new Ion.Services.Core.Cellular.AddApnInfo( ) {
                        Name = config.addApn [ 0 ],
                        Apn = config.addApn [ 1 ]
                    };

                    if (config.addApn.Length > 4) {
                        ApnInfo.Username = config.addApn [ 4 ];

                    }
                    if ( config.addApn.Length > 5 ) {
                        ApnInfo.Password = config.addApn [ 5 ];
                    }

                    m_SystemService.AddApn( module, ApnInfo );

                } catch ( Exception ) {
                    ret = false;
                }
            }

            // Saving happens only after every step succeeded. An earlier failure leaves pushed
            // values live but unsaved, which is what the failure log calls partially applied.
            if ( ret ) {
                try {
                    systemService.SaveProperties( );

                    if ( omniCloudService != null ) {
                        omniCloudService.SaveProperties( );
                    }
                    if ( talraNexService != null ) {
                        talraNexService.SaveProperties( );
                    }
                    if ( bodyCamService != null ) {
                        bodyCamService.SaveProperties( );
                    }
                } catch {
                    config.errorCode = QrCodeErrors.SaveParamsFailed;
                    ret = false;
                }
            }
            // The summary log masks the admin password and the Wi-Fi passkey and lists every other
            // value that was set.
            if ( ret ) {
                System.Text.StringBuilder s = new System.Text.StringBuilder( );
                s.AppendLine( "QR code configuration applied:" );
                if ( config.AdminPassword != null ) {
                    s.AppendLine( "Admin Password: ********" );
                }
                if ( config.Language != null ) {
                    s.AppendLine( "Language: " + config.Language );
                }
                if ( config.WifiSsid != null ) {
                    s.AppendLine( "Wifi SSID: " + config.WifiSsid );
                }
                if ( config.WifiPasskey != null ) {
                    s.AppendLine( "Wifi Password: ********" );
                }
                if ( config.CloudProvider != null ) {
                    s.AppendLine( String.Format( "Cloud Provider: {0}", config.CloudProvider ) );
                }
                if ( config.SilentMode != null ) {
                    s.AppendLine( String.Format( "Silent Mode: {0}", config.SilentMode ) );
                }
                if ( config.WearerIdRequired != null ) {
                    s.AppendLine( String.Format( "Wearer ID Required: {0}", config.WearerIdRequired ) );
                }
                if ( config.WearerIdResetWhenCharging != null ) {
                    s.AppendLine( String.Format( "Wearer ID Reset When Charging: {0}", config.WearerIdResetWhenCharging ) );
                }
                if ( config.WearerId != null ) {
                    s.AppendLine( "Current Wearer ID: " + config.WearerId );
                }
                if ( config.WearerLanguage != null ) {
                    s.AppendLine( "Current Wearer Language: " + config.WearerLanguage );
                }
                m_Logger.Log( TraceModule.MODULE_SERVICES, TraceLevel.LOG_DEBUG, s.ToString( ) );
            } else {
                // Any failure, not only a failed save, is reported as SaveParamsFailed.
                config.errorCode = QrCodeErrors.SaveParamsFailed;
                m_Logger.Log( TraceModule.MODULE_SERVICES, TraceLevel.LOG_DEBUG, "QR code configuration was invalid, may be partially applied." );
            }
            return ret;
        }

        #endregion Private methods

        /// <summary>
        /// Fires the refresh-expired event on every expiry, but switches the display back to the
        /// main screen only while a reader session is running.
        /// </summary>
        private void StopTimerQrRefreshDisplay( object context, TimerEventArgs args ) {
            EventManager.GetInstance().Fire( "BodyCamService", "BodyCam/StopTimerQrRefreshDisplay", args );
            if ( QrCodeReaderStarted ) {
                m_DisplayScreens.CurrentScreen = BCScreens.Main;
            }
        }

        /// <summary>
        /// True until access control security has been initialized. This decides the parser choice
        /// and blocks the non-forced stop paths.
        /// </summary>
        public bool InitialSetupNeeded {
            get {
                return !AccessControlService.IsSecurityInitialized;
            }
        }

        /// <summary>
        /// Plain carrier for the single password change passed to the access control service.
        /// </summary>
        private class PasswordChangeInfo : IAccessControlPasswordChangeInfo {
            public string UserName { get; set; }
            public string NewPassword { get; set; }
            public string OldPassword { get; set; }
            public bool ValidOldPassword { get; set; }
            public bool ChangeOsAdmin { get; set; }
        }
    }
}
