/*
 * Drives a two-line, 16-character serial text display from playback state, interpreter command
 * results, storage events and firmware-update progress. Event handlers mostly just set flags, text
 * and timestamps, and UpdateDisplay reads them in a fixed priority order to choose the two lines.
 * GenerateSerialCommand then sends only the lines that differ from what was last sent. A thread
 * started in Initialize calls UpdateDisplay in a loop with a 250 ms sleep, and interpreter
 * messages, a newly added display port and Shutdown also call it directly; m_DisplaySerialLock
 * serializes all of those calls. OnServicesRegistered has to run before interpreter, playlist or
 * display work, because it fetches the managers those paths use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.IO;
using System.Threading;
using System.Reflection;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using static Ion.FirmwareUpdate.BaseFirmwareArchive;
using Ion.Services.Media.Data;
using Ion.Services.Media.Common;
using Ion.Services.Ports.Common;

namespace Ion.Services.Media.LookDisplay
{
    /// <summary>
    /// The health entry named here starts as healthy. InitializeDatabase and Initialize lower it to
    /// degraded when they succeed, or set it to critical and add an error code when they fail.
    /// </summary>
    [DisplayName("Look Display Service")]
    [Description("Look Display service")]
    [ServiceIdentifier("LookDisplayService")]
    [ServiceCategory("D1609C00-5D68-45A6-8B16-BBBD3DD25883")]
    [ServiceVersion("1.0")]
    [ServiceConfiguration("Ion.Services.Media.Data.LookDisplayServiceConfiguration, Ion.Services.Media")]
    [HealthCheck("SimpleMediaIndexService", "LookDisplay", "internalservice", "Internal Services", HealthCheckState.healthy)]
    public class LookDisplayService : BaseService, IEventSubscribers
    {
        #region Fields

        /// <summary>
        /// Both timeouts are compared against the TotalSeconds of UtcNow minus a stored stamp.
        /// Every expiry check in UpdateDisplay also requires m_IsPlaying, so these times run out
        /// only while playback is active.
        /// </summary>
        private const int CUSTOM_MSG_DISPLAY_TIME_SEC = 5;
        private const int ERROR_MSG_DISPLAY_TIME_SEC = 5;

        /// <summary>
        /// These stay null until OnServicesRegistered looks the services up; UpdateDisplay,
        /// SerialPortValues and the interpreter handlers all dereference them.
        /// </summary>
        private ISerialPortManager m_SerialManager = null;
        private IInterpreterManager m_InterpreterManager = null;
        private ISimpleAudioPlayback m_PlaybackManager = null;

        // Object lock for shared data
        private object m_DisplaySerialLock = new object();
        private object m_InterpreterLock = new object();

        // Display serial device
        private ISerialPort m_DislpaySerial = null;

        // Display thread
        private int m_DisplayThreadId = -1;
        /// <summary>
        /// Created once by StartDisplay and handed to ThreadManager with the display thread; later
        /// restarts reuse the same instance.
        /// </summary>
        private ThreadManagerStopHandler m_DisplayThreadStopHandler = null;
        /// <summary>
        /// Condition of the Display loop. StopDisplay clears it before stopping the thread, and
        /// DisplayThreadStop returns true only after it is cleared.
        /// </summary>
        private bool m_DisplayLoop = true;

        /// <summary>
        /// Hold the last 16-character padded lines sent to the display. GenerateSerialCommand skips
        /// any line equal to its cached copy, and message type 19 empties both so the next update
        /// resends them even if the text is unchanged.
        /// </summary>
        private string m_Line1 = String.Empty;
        private string m_Line2 = String.Empty;

        // Custom message control
        private bool m_CustomMsgDisplay = false;
        /// <summary>
        /// Text taken from the first two arguments of message type 14. UpdateDisplay shows it ahead
        /// of everything except the boot screen while m_CustomMsgDisplay is set.
        /// </summary>
        private string m_CustomMsgLine1 = string.Empty;
        private string m_CustomMsgLine2 = string.Empty;
        /// <summary>
        /// DateTime.MinValue means no expiry clock is running. The stamp is set only when a custom
        /// message arrives during playback or alarm, and it is never reset after that.
        /// </summary>
        private DateTime m_CustomMsgTime = DateTime.MinValue;

        // Playback status control
        private bool m_Booting = true;
        /// <summary>
        /// Cached playback-manager state. UpdateDisplay refreshes m_IsPlaying on every pass, while
        /// m_InAlarm and m_Repeat are refreshed only when an interpreter is added or a matching
        /// command succeeds.
        /// </summary>
        private bool m_IsPlaying = false;
        private bool m_InAlarm = false;
        private bool m_Repeat = false;

        // Firmware update
        private bool m_FwUpdate = false;
        private bool m_FwUpdateError = false;
        private int m_FwUpdateProgress = 0;

        // Error conditions
        private bool m_NoSiren = false;
        private bool m_NoSd = true;
        private bool m_BadSd = true;
        /// <summary>
        /// IOF and update-in-progress flags are set only by failed firmware-upgrade commands
        /// (message type 18). They are shown by the second error branch of UpdateDisplay.
        /// </summary>
        private bool m_NoIof = false;
        private bool m_TooManyIof = false;
        private bool m_ErrUpdateInProgress = false;

        // Error codes encoding
        private int m_ErrorCmd = 255;

        // Errors disappearance control
        private DateTime m_ErrorTime = DateTime.MinValue;

        // Interpreter registration
        private List<IInterpreterPublic> m_Interpreter = new List<IInterpreterPublic>();

        // Loading new card control
        private bool m_DisplayCardDetected = true;
        /// <summary>
        /// Set when the card drive is added and cleared when the playback manager reports a new
        /// playlist. While it is set, the "No SD Card" text reads "Loading SD Card" instead.
        /// </summary>
        private bool m_LoadingCard = false;

        // Text for Display conversion
        private readonly Dictionary<Int32, string> COMMAND_CONVERSION = new Dictionary<Int32, string>() { { 1, "Play" }, { 2, "Next" }, { 3, "Prev" }, { 12, "Vid REC" }, { 18, "Fw Update"} };

        #endregion


        #region Constructors

        /// <summary>
        /// Subscribes to the board's boot notification, which ends the "Starting Up" screen, and
        /// registers SerialPort as a property of the service.
        /// </summary>
        public LookDisplayService()
            : base("LookDisplay", true)
        {
            BoardInfoWrapper.OnSystemBooted += BoardInfoWrapper_OnSystemBooted;
            AddPropertyRegInfo("SerialPort");
        }

        #endregion


        #region Public methods
        #region Service initialization and shutdown

        /// <summary>
        /// Creates the database from the embedded configuration resource and then loads the
        /// configuration. If either step throws, the service is marked critical with
        /// invalid_data_format and false is returned.
        /// </summary>
        public override bool InitializeDatabase()
        {
            try
            {
                CreateDatabase(new[] { "LookDisplayConfiguration.xml" },
                               new[] { "LookDisplayConfiguration" },
                               Ion.Services.Media.LookDisplay.Resource.ResourceManager);

                // Try to load the xml configuration
                m_Configuration = Ion.Framework.Service.Configuration.Retrieve("LookDisplayService", GetType().Name, typeof(LookDisplayConfiguration), false);
            }
            catch
            {
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.invalid_data_format);
                return (false);
            }
            try
            {
                // Only a healthy state is lowered to degraded; a critical or degraded state set
                // elsewhere is kept as it is. Any exception from the health manager is swallowed
                // so it cannot turn success into failure.
                if (HealthCheckManager.GetInstance()[Description.Identifier] == HealthCheckState.healthy)
                {
                    HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.degraded;
                }
            }
            catch { }
            return (true);
        }

        /// <summary>
        /// The display thread starts only after base.Initialize succeeds. An exception from either
        /// call is logged, marks the service critical and makes the method return false.
        /// </summary>
        public override bool Initialize()
        {
            try
            {
                base.Initialize();

                StartDisplay();
            }
            catch (Exception e)
            {
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);
                m_Logger.Log(TraceModule.MODULE_SYSTEM, "Initialization error", e);
                return (false);
            }
            if (HealthCheckManager.GetInstance()[Description.Identifier] == HealthCheckState.healthy)
            {
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.degraded;
            }

            return (true);
        }

        /// <summary>
        /// Setting m_Booting before the final update makes the last frame the "Starting Up" screen
        /// with the firmware version. That frame is sent only if a display port is open.
        /// </summary>
        public override void Shutdown()
        {
            m_Booting = true;

            // This call runs before StopDisplay, while the thread may still be updating; the lock
            // inside UpdateDisplay keeps the two from interleaving on the port.
            UpdateDisplay();

            StopDisplay();
            base.Shutdown();
        }

        public override bool Validate()
        {
            return (true);
        }

        /// <summary>
        /// The value is stored in the service configuration. The setter accepts only names listed
        /// by SerialPortValues and throws InvalidRangeException for anything else, so it needs
        /// m_SerialManager to be set.
        /// </summary>
        [Property(ComponentAttributeName = "#.serialport", PossibleValues = "SerialPortValues", IsPossibleValuesDynamic = true)]
        public string SerialPort
        {
            get
            {
                return (Convert.ToString(m_Configuration["SerialPort"]));
            }
            set
            {
                if (!AttributeValidation.CheckStringPossibleValue(value, SerialPortValues))
                {
                    throw new InvalidRangeException();
                }

                m_Configuration["SerialPort"] = value;
            }
        }
        /// <summary>
        /// Builds a comma-separated list of top-level serial port instances. For example, instances
        /// "serialport_1:0", "serialport_1:0/a" and "other" give "serialport_1:0", because names
        /// with '/' or without the prefix are dropped. When nothing qualifies, it returns
        /// "serialport_1:0".
        /// </summary>
        public string SerialPortValues
        {
            get
            {
                string defaultValue = "serialport_1:0";
                string[] instances = m_SerialManager.GetInstanceNames("serialport");

                StringBuilder builder = new StringBuilder();
                for (int i = 0; i < instances.Length; i++)
                {
                    if (instances[i].StartsWith("serialport_"))
                    {
                        // Strip out slave names
                        if (!instances[i].Contains("/"))
                        {
                            if (builder.Length != 0)
                            {
                                builder.Append(',');
                            }
                            builder.Append(instances[i]);
                        }
                    }
                }
                if (builder.Length != 0)
                {
                    defaultValue = builder.ToString();
                }

                return (defaultValue);
            }
        }

        #endregion Service initialization and shutdown


        #region Event handling

        /// <summary>
        /// Clearing m_Booting lets UpdateDisplay leave the startup screen on its next pass.
        /// </summary>
        private void BoardInfoWrapper_OnSystemBooted()
        {
            m_Booting = false;
        }

        /// <summary>
        /// Looks up the three managers by name and subscribes to interpreter and playlist
        /// notifications. It then seeds the card flags from the current playlist: a valid playlist
        /// with 0 files gives m_NoSd false and m_BadSd true.
        /// </summary>
        [EventSubscriber("System/OnServicesRegistered")]
        public void OnServicesRegistered(Object sender, string topicName, EventArgs e)
        {
            using (IonStopWatch timer = IonStopWatch.StartNew("LookDisplayService OnServicesRegistered"))
            {
                m_SerialManager = ServiceManager.GetInstance().GetService("SerialPortManager") as ISerialPortManager;
                m_InterpreterManager = ServiceManager.GetInstance().GetService("InterpreterManager") as IInterpreterManager;
                m_PlaybackManager = ServiceManager.GetInstance().GetService("SimpleMAudioPlaybackService") as ISimpleAudioPlayback;

                // The `as` casts yield null when a service is missing or of another type, so these
                // subscriptions rely on both lookups succeeding.
                m_InterpreterManager.OnInterpreterUpdate += OnInterpreterUpdate;
                m_PlaybackManager.OnPlaylistChanged += OnPlaylistChanged;

                bool playlistValid = false;
                int fileCount = 0;
                m_PlaybackManager.GetPlaylistInfo(ref playlistValid, ref fileCount);
                m_NoSd = !playlistValid; ;
                m_BadSd = (fileCount <= 0);
            }
        }

        /// <summary>
        /// Tracks only Command-type interpreters and hooks their messages into
        /// NewInterpreterMessage. Adding one that is already tracked is logged and ignored, so the
        /// handler is not attached twice. Each successful add re-reads the playing, alarm and
        /// repeat state.
        /// </summary>
        private void OnInterpreterUpdate(IInterpreterPublic Interpreter, bool IsAdded)
        {
            // We're adding the interpreter
            if (IsAdded)
            {
                if (Interpreter.InterpreterType == SerialPortInterpreterType.Command)
                {
                    if (m_Interpreter.Contains(Interpreter))
                    {
                        m_Logger.Log(TraceModule.MODULE_INTERPRETER, TraceLevel.Error, "Registering an Interpreter already present");
                        return;
                    }
                    Interpreter.NewInterpreterMessage += NewInterpreterMessage;

                    m_Interpreter.Add(Interpreter);

                    // Status check
                    m_IsPlaying = m_PlaybackManager.Playing;
                    m_InAlarm = m_PlaybackManager.InAlarm;
                    m_Repeat = m_PlaybackManager.Repeat;
                }
            }
            // We're removing the interpreter
            else
            {
                // Removal checks membership regardless of interpreter type, so untracked
                // interpreters are ignored without error.
                if (m_Interpreter.Contains(Interpreter))
                {
                    Interpreter.NewInterpreterMessage -= NewInterpreterMessage;

                    m_Interpreter.Remove(Interpreter);
                }
            }
        }

        /// <summary>
        /// Opens the display port when the configured serial port appears in the added list and
        /// drops it when it appears in the removed list. A missing list is treated as empty, and
        /// the added case is checked first when a port is in both lists.
        /// </summary>
        [EventSubscriber("System/ComponentsChange")]
        public void OnComponentsChange(Object sender, string topicName, EventArgs e)
        {
            EventManagerArgs args = (EventManagerArgs)e;
            List<string> addedComponents = args["added"] as List<string>;
            List<string> removedComponents = args["removed"] as List<string>;

            if (addedComponents == null)
            {
                addedComponents = new List<string>();
            }
            if (removedComponents == null)
            {
                removedComponents = new List<string>();
            }

            if (addedComponents.Contains(SerialPort))
            {
                lock (m_DisplaySerialLock)
                {
                    if (m_DislpaySerial == null)
                    {
                        // The configured name is converted to a serial instance name before
                        // lookup. UpdateDisplay then runs at once so the new port gets the current
                        // state without waiting for the thread.
                        m_DislpaySerial = m_SerialManager.GetSerialPort(AltetixProtocolHandler.GetInstanceName(SerialPort));
                        UpdateDisplay();
                    }
                }
            }
            else if (removedComponents.Contains(SerialPort))
            {
                lock (m_DisplaySerialLock)
                {
                    // With the port null, UpdateDisplay skips all work, including flag expiry,
                    // until the port is added again.
                    m_DislpaySerial = null;
                }
            }
        }

        [EventSubscriber("System/FirmwareUpgradeProgress")]
        public void OnFirmwareUpgradeProgress(Object sender, string topicName, EventArgs e)
        {
            EventManagerArgs args = e as EventManagerArgs;

            if (args != null)
            {
                FirmwareInstallCode stage = (FirmwareInstallCode)args["code"];
                int progress = Convert.ToInt32(args["percent"]);

                // Negative install codes mark a failure and stamp m_ErrorTime, which starts the
                // five-second clear in UpdateDisplay. m_FwUpdate is left as it was, so the error
                // is shown only while an update is already marked in progress.
                if (stage < 0)
                {
                    m_FwUpdateError = true;
                    m_ErrorTime = DateTime.UtcNow;
                }
                else
                {
                    m_FwUpdateError = false;
                    // Any non-negative code marks an update in progress. Codes not matched below
                    // keep the previous percentage.
                    m_FwUpdate = true;

                    if (stage == FirmwareInstallCode.ValidationStarted)
                    {
                        m_FwUpdateProgress = 10;
                    }
                    else if (stage == FirmwareInstallCode.ValidationCompatibilityPassed)
                    {
                        m_FwUpdateProgress = 19;
                    }
                    else if (stage == FirmwareInstallCode.ValidationRequirementPassed)
                    {
                        m_FwUpdateProgress = 20;
                    }
                    else if (stage == FirmwareInstallCode.ValidationComplete)
                    {
                        m_FwUpdateProgress = 30;
                    }
                    else if (stage == FirmwareInstallCode.SlaveInstallStarted)
                    {
                        // The slave-install percent is mapped into 30–100 with integer math; for
                        // example, 50% gives 30 + (3500 / 100) = 65.
                        m_FwUpdateProgress = 30 + (((progress * 70) / 100));
                    }
                    else if (stage == FirmwareInstallCode.UpdateSuccess)
                    {
                        m_FwUpdateProgress = 100;
                        // Success clears m_FwUpdate, so the song screen returns on the next pass
                        // instead of showing 100%.
                        m_FwUpdate = false;
                    }
                }
            }
        }

        /// <summary>
        /// Only the addition of drive "/mnt/mc" switches the missing-card text to "Loading SD
        /// Card". Any exception, including one from null args, is logged rather than thrown to the
        /// event source.
        /// </summary>
        [EventSubscriber("System/DriveListChanged")]
        public void OnStorageUpdate(Object sender, string topicName, EventArgs e)
        {
            try
            {
                EventManagerArgs args = e as EventManagerArgs;
                string drive = Convert.ToString(args["drive"]);
                string action = Convert.ToString(args["action"]);

                if ((String.Compare(drive, "/mnt/mc") == 0) && (String.Compare(action, "added") == 0))
                {
                    m_LoadingCard = true;
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.MODULE_GENERAL, ex);
            }
        }

        #endregion Event handling

        /// <summary>
        /// Updates flags by message type and status, where status 1 is success and specific higher
        /// codes set specific error flags. Then it redraws the display. Any message clears the
        /// "Card Detected" overlay unless the card is still reported missing after handling.
        /// </summary>
        private void NewInterpreterMessage(IInterpreterPublicMsg Msg)
        {
            // We're getting something. We're not a new card
            m_DisplayCardDetected = false;

            // Play command
            if (Msg.MessageType == 1)
            {
                // A play command from any status ends a "No Siren Tone" state.
                m_NoSiren = false;
                if (Msg.Status == 1)
                {
                    // Set Playing flag
                    m_IsPlaying = m_PlaybackManager.Playing;

                    // Clear error conditions
                    m_ErrorCmd = 0;
                    // m_ErrorCmd 0 tells UpdateDisplay that errors are resolved; the error
                    // branches clear their flags when they see it.
                    m_NoSd = false;
                    m_BadSd = false;

                    // Reset Custom Msg flag
                    m_CustomMsgDisplay = false;
                }
                else if (Msg.Status == 129)
                {
                    m_ErrorCmd = Msg.MessageType;
                    m_NoSd = true;
                }
                else if (Msg.Status == 130)
                {
                    m_ErrorCmd = Msg.MessageType;
                    m_BadSd = true;
                }
            }
            // Next / Prev command
            else if (Msg.MessageType == 2 || Msg.MessageType == 3)
            {
                if (Msg.Status == 1)
                {
                    // Clear error conditions
                    m_ErrorCmd = 0;
                    m_NoSd = false;
                    m_BadSd = false;
                }
                else if (Msg.Status == 129)
                {
                    m_ErrorCmd = Msg.MessageType;
                    m_NoSd = true;
                }
                else if (Msg.Status == 130)
                {
                    m_ErrorCmd = Msg.MessageType;
                    m_BadSd = true;
                }
            }
            // Repeat command
            else if (Msg.MessageType == 4)
            {
                if (Msg.Status == 1)
                {
                    m_Repeat = m_PlaybackManager.Repeat;
                }
            }
            // Alarm command
            else if (Msg.MessageType == 5)
            {
                if (Msg.Status == 1)
                {
                    // Set Play Alarm flag
                    m_InAlarm = m_PlaybackManager.InAlarm;
                    m_NoSiren = false;
                }
                else if (Msg.Status == 131)
                {
                    // Automatic reset
                    m_ErrorCmd = Msg.MessageType;
                    // The siren error is stamped only during playback, so it expires five seconds
                    // later. When idle, MinValue leaves it shown until a later play, alarm or
                    // custom message clears m_NoSiren.
                    m_NoSiren = true;
                    if (m_IsPlaying)
                    {
                        m_ErrorTime = DateTime.UtcNow;
                    }
                    else
                    {
                        m_ErrorTime = DateTime.MinValue;
                    }
                }
            }
            // Custom Message
            else if (Msg.MessageType == 14)
            {
                m_NoSiren = false;
                if (Msg.Status == 1)
                {
                    string[] parameters = Msg.Arguments as string[];
                    m_CustomMsgLine1 = parameters[0];
                    m_CustomMsgLine2 = parameters[1];
                    m_CustomMsgDisplay = true;
                    // Without playback or alarm, the stamp is not refreshed, and the message then
                    // stays until a successful play command clears it.
                    if (m_IsPlaying || m_InAlarm)
                    {
                        m_CustomMsgTime = DateTime.UtcNow;
                    }
                }
            }
            // Firmware Upgrade
            else if (Msg.MessageType == 18)
            {
                // All card and update-file flags are cleared first, so only the flag for this
                // result remains.
                m_NoSd = false;
                m_BadSd = false;
                m_NoIof = false;
                m_TooManyIof = false;
                m_ErrUpdateInProgress = false;

                if (Msg.Status == 1)
                {
                    m_FwUpdateProgress = 0;
                    m_FwUpdate = true;
                }
                else
                {
                    // Every non-success status records type 18, which makes UpdateDisplay skip the
                    // card-only branch and use the branch that can also name IOF and update
                    // errors. A status outside the listed codes sets no flag.
                    m_ErrorCmd = Msg.MessageType;
                    if (Msg.Status == 129)
                    {
                        m_NoSd = true;
                    }
                    else if (Msg.Status == 130)
                    {
                        m_BadSd = true;
                    }
                    else if (Msg.Status == 139)
                    {
                        m_NoIof = true;
                    }
                    else if (Msg.Status == 140)
                    {
                        m_TooManyIof = true;
                    }
                    else if (Msg.Status == 141)
                    {
                        m_ErrUpdateInProgress = true;
                    }

                    // As with the siren error, only errors raised during playback get a stamp and
                    // auto-expire.
                    if (m_IsPlaying)
                    {
                        m_ErrorTime = DateTime.UtcNow;
                    }
                    else
                    {
                        m_ErrorTime = DateTime.MinValue;
                    }
                }
            }

            else if (Msg.MessageType == 19)
            {
                // Emptying the cached lines forces GenerateSerialCommand to resend both lines on
                // the next update.
                if (Msg.Status == 1)
                {
                    m_Line1 = String.Empty;
                    m_Line2 = String.Empty;
                }
            }

            // A missing card puts the display back into card-detection mode, so the overlay
            // returns once a song screen is shown.
            if (m_NoSd)
            {
                m_DisplayCardDetected = true;
            }

            UpdateDisplay();
        }

        private void OnPlaylistChanged(bool PlaylistValid, int FileCount)
        {
            m_LoadingCard = false;
            m_NoSd = !PlaylistValid;
            m_BadSd = (FileCount <= 0);
            if (m_NoSd)
            {
                m_ErrorCmd = 255;
            }
        }

        #region Display

        /// <summary>
        /// Calling it again while the thread exists has no effect, because a thread id other than
        /// -1 skips creation. m_DisplayLoop is set back to true before a new thread starts.
        /// </summary>
        private void StartDisplay()
        {
            if (m_DisplayThreadStopHandler == null)
            {
                m_DisplayThreadStopHandler = new ThreadManagerStopHandler(DisplayThreadStop);
            }

            if (-1 == m_DisplayThreadId)
            {
                m_DisplayLoop = true;

                m_DisplayThreadId = ThreadManager.GetInstance().CreateThread("Display",
                                                                             new ThreadStart(Display),
                                                                             true,
                                                                             m_DisplayThreadStopHandler);
            }
        }

        /// <summary>
        /// The loop flag is cleared before StopThread, passing 500, so that both the Display loop
        /// and DisplayThreadStop see the stop. The id goes back to -1 to allow a later
        /// StartDisplay.
        /// </summary>
        private void StopDisplay()
        {
            if (m_DisplayThreadId != -1)
            {
                m_DisplayLoop = false;

                ThreadManager.GetInstance().StopThread(m_DisplayThreadId, 500);
                m_DisplayThreadId = -1;
            }
        }

        /// <summary>
        /// Returns true only after StopDisplay has cleared m_DisplayLoop.
        /// </summary>
        private bool DisplayThreadStop(int threadId, Exception e)
        {
            if (!m_DisplayLoop)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs until m_DisplayLoop is cleared. Exceptions are logged and the loop goes on; an
        /// exception skips the sleep, so the next attempt follows at once.
        /// </summary>
        private void Display()
        {
            while (m_DisplayLoop)
            {
                try
                {
                    UpdateDisplay();
                    Thread.Sleep(250);
                }
                catch (Exception e)
                {
                    m_Logger.Log(TraceModule.MODULE_SERIALPORT, e);
                }
            }
        }

        /// <summary>
        /// Under the port lock, picks the two lines by priority: boot screen, custom message,
        /// alarm, missing siren, card errors (unless the last error came from type 18), other
        /// errors, then the song screen. Several branches also clear expired flags, so timeouts
        /// take effect only while this runs with a port open.
        /// </summary>
        private void UpdateDisplay()
        {
            lock (m_DisplaySerialLock)
            {
                if (m_DislpaySerial != null)
                {
                    string line1 = string.Empty;
                    string line2 = string.Empty;

                    // Playing state is re-read on every pass because the expiry checks below
                    // depend on it.
                    m_IsPlaying = m_PlaybackManager.Playing;

                    if (m_Booting)
                    {
                        line1 = "Starting Up";
                        line2 = string.Format("Ver {0}", BoardInfoWrapper.GetFirmwareVersion());
                    }
                    // Custom message, just be sure we got playback activity and clear message after 5 seconds no playback
                    else if (m_CustomMsgDisplay)
                    {
                        // The message clears only if it was stamped and playback is running; it is
                        // still shown on this pass and disappears on the next one.
                        if ((m_CustomMsgTime != DateTime.MinValue) && (m_IsPlaying))
                        {
                            if ((DateTime.UtcNow - m_CustomMsgTime).TotalSeconds > CUSTOM_MSG_DISPLAY_TIME_SEC)
                            {
                                m_CustomMsgDisplay = false;
                            }
                        }
                        // Set common values and clear others
                        line1 = m_CustomMsgLine1;
                        line2 = m_CustomMsgLine2;
                    }
                    // Alarm
                    else if (m_InAlarm)
                    {
                        // Alarm shows "Siren On" with an empty second line.
                        line1 = "Siren On";
                    }
                    // Missing Siren tone in Playlist
                    else if (m_NoSiren)
                    {
                        line1 = "Siren On";
                        line2 = "No Siren Tone";
                        // Example: stamp at 12:00:00 during playback; a pass at 12:00:06 finds 6 >
                        // 5 seconds and clears m_NoSiren, so the next pass falls through to the
                        // lower branches.
                        if ((m_NoSiren) && (m_IsPlaying) && (m_ErrorTime != DateTime.MinValue))
                        {
                            if ((DateTime.UtcNow - m_ErrorTime).TotalSeconds > ERROR_MSG_DISPLAY_TIME_SEC)
                            {
                                m_ErrorTime = DateTime.MinValue;
                                m_NoSiren = false;
                            }
                        }

                    }
                    // Look at any error condition
                    else if ((m_NoSd || m_BadSd) && m_ErrorCmd != 18)
                    {
                        // Clear out error conditions if playing
                        if (m_ErrorCmd == 0)
                        {
                            // With m_ErrorCmd 0, this pass clears the flags and sends two blank
                            // lines; the next pass shows the song screen.
                            m_NoSd = false;
                            m_BadSd = false;
                        }
                        else
                        {
                            // Get the last command
                            if (!COMMAND_CONVERSION.TryGetValue(m_ErrorCmd, out line1))
                            {
                                // TryGetValue sets line1 to null on a miss, such as 255, and
                                // GenerateSerialCommand calls PadRight on it, so it is reset to
                                // empty.
                                line1 = string.Empty;
                            }
                            // No card is installed
                            if (m_NoSd)
                            {
                                if (m_LoadingCard)
                                {
                                    line2 = "Loading SD Card";
                                }
                                else
                                {
                                    line2 = "No SD Card";
                                }
                            }
                                // Bad card reported
                            else if (m_BadSd)
                            {
                                line2 = "Bad SD Card";
                            }
                        }
                    }

                    // Look at any firmware error conditions
                    else if (m_NoSd || m_BadSd || m_NoIof || m_TooManyIof || m_ErrUpdateInProgress)
                    {
                        // Clear error conditions automatically after 5 seconds
                        if ((m_IsPlaying) && (m_ErrorTime != DateTime.MinValue))
                        {
                            // Expiry sets m_ErrorCmd to 0, and the check just after it clears
                            // every error flag on this same pass.
                            if ((DateTime.UtcNow - m_ErrorTime).TotalSeconds > ERROR_MSG_DISPLAY_TIME_SEC)
                            {
                                m_ErrorTime = DateTime.MinValue;
                                m_ErrorCmd = 0;
                            }
                        }

                        // Clear out error conditions if playing
                        if (m_ErrorCmd == 0)
                        {
                            m_NoSd = false;
                            m_BadSd = false;
                            m_NoIof = false;
                            m_TooManyIof = false;
                            m_ErrUpdateInProgress = false;
                        }
                        else
                        {
                            // Get the last command
                            if (!COMMAND_CONVERSION.TryGetValue(m_ErrorCmd, out line1))
                            {
                                line1 = string.Empty;
                            }
                            // No card is installed
                            if (m_NoSd)
                            {
                                if (m_LoadingCard)
                                {
                                    line2 = "Loading SD Card";
                                }
                                else
                                {
                                    line2 = "No SD Card";
                                }
                            }
                            // Bad card reported
                            else if (m_BadSd)
                            {
                                line2 = "Bad SD Card";
                            }
                            // Bad update file
                            else if (m_NoIof)
                            {
                                line2 = "No IOF";
                            }
                            // Too many update files
                            else if (m_TooManyIof)
                            {
                                line2 = "Too Many IOF";
                            }
                            // Trying to update a prior update
                            else if (m_ErrUpdateInProgress)
                            {
                                line2 = "Err In Progress";
                            }
                        }
                    }
                        // Show the current song if any
                    else
                    {
                        int length = 0;
                        int position = 0;
                        string name = string.Empty;
                        bool played = false;
                        string playStatus = string.Empty;

                        if (m_PlaybackManager.GetPlayInformation(ref length, ref position, ref name, ref played))
                        {
                            // Playback time
                            int lengthSecs = length % 60;
                            // Lengths are split into minutes and seconds; for example, length 245
                            // gives 4 minutes and 5 seconds, shown as 04:05.
                            int lengthMins = length / 60;
                            int positionSecs = position % 60;
                            int positionMins = position / 60;

                            // Remove the path and extension from the audio file
                            name = Path.GetFileNameWithoutExtension(name);

                            // Firmware update status on second bar
                            if (m_FwUpdate)
                            {
                                if (m_FwUpdateError)
                                {
                                    line1 = String.Format("Update Error", m_FwUpdateProgress);

                                    // Clear error conditions automatically after 5 seconds
                                    if ((m_IsPlaying) && (m_ErrorTime != DateTime.MinValue))
                                    {
                                        // The update error clears, together with the update flag,
                                        // five seconds after its stamp but only while playing;
                                        // when idle it stays.
                                        if ((DateTime.UtcNow - m_ErrorTime).TotalSeconds > ERROR_MSG_DISPLAY_TIME_SEC)
                                        {
                                            m_ErrorTime = DateTime.MinValue;
                                            m_FwUpdateError = false;
                                            m_FwUpdate = false;
                                        }
                                    }
                                }
                                else
                                {
                                    // Example: progress 65 gives "Update (65%)".
                                    line1 = String.Format("Update ({0}%)", m_FwUpdateProgress);
                                }
                            }
                            // Song name on the first line
                            else
                            {
                                // Repeat mode on, display on the second line
                                if (m_Repeat)
                                {
                                    // 12 name characters, a space and "RPT" fill exactly 16; for
                                    // example, "My Long Song Name" becomes "My Long Song RPT".
                                    playStatus = "RPT";

                                    // Truncate the song to active display space
                                    if (name.Length > 12)
                                    {
                                        name = name.Substring(0, 12);
                                    }

                                    line1 = string.Format("{0,-12} {1}", name, playStatus);
                                }
                                // Normal, just display the song
                                else
                                {
                                    // Truncate the song to active display space
                                    if (name.Length > 16)
                                    {
                                        // Without the repeat tag, the full 16-character width is
                                        // used for the name.
                                        name = name.Substring(0, 16);
                                    }

                                    line1 = string.Format("{0,-16}", name);
                                }
                            }
                            // Play time
                            if (m_IsPlaying)
                            {
                                // Position 90 and length 245 give "Play 01:30/04:05", exactly 16
                                // characters. Minutes above 99 make the text longer, and only the
                                // first 16 characters are sent.
                                line2 = string.Format("Play {0:D2}:{1:D2}/{2:D2}:{3:D2}",
                                    positionMins,
                                    positionSecs,
                                    lengthMins,
                                    lengthSecs
                                    );
                            }
                            else
                            {
                                line2 = "Paused";
                            }
                        }
                        // Overwrite with a new card message if needed
                        if (m_DisplayCardDetected && (!m_FwUpdate))
                        {
                            // The overlay replaces the song screen until the next interpreter
                            // message arrives, except during a firmware update.
                            line1 = string.Empty;
                            line2 = "Card Detected";
                        }
                    }

                    // Send new content
                    byte[] serial = GenerateSerialCommand(line1, line2);

                    // A null result means neither line changed, so nothing is written to the port.
                    if (serial != null)
                    {
                        m_DislpaySerial.SendData(serial, (UInt32)serial.Length);
                    }
                }
            }
        }

        /// <summary>
        /// Pads each line to 16 characters and compares it with the cached copy. It updates the
        /// cache and returns a buffer with a 19-byte block for each changed line, or null when
        /// nothing changed. Each block is three header bytes followed by 16 ASCII bytes;
        /// Encoding.ASCII writes non-ASCII characters as '?', and text longer than 16 characters is
        /// cut to its first 16.
        /// </summary>
        private byte[] GenerateSerialCommand(string Line1, string Line2)
        {
            byte[] retValue = null;

            string l1 = Line1.PadRight(16, ' ');
            string l2 = Line2.PadRight(16, ' ');

            bool l1Changed = false;
            bool l2Changed = false;

            int arraySize = 0;

            // Update first display line
            if (String.Compare(l1, m_Line1) != 0)
            {
                l1Changed = true;
                // Each changed line adds its 3 header bytes and 16 text bytes, so the buffer is 19
                // or 38 bytes.
                arraySize += 3 + 16; 
                m_Line1 = l1;
            }
            // Update second display line
            if (String.Compare(l2, m_Line2) != 0)
            {
                l2Changed = true;
                arraySize += 3 + 16;
                m_Line2 = l2;
            }

            // Is there something to change
            if (arraySize != 0)
            {
                retValue = new byte[arraySize];
            }

            // First line
            if (l1Changed)
            {
                // Character block HEADER
                retValue[0] = 0xFE;
                retValue[1] = 0x45;
                retValue[2] = 0x00;
                Encoding.ASCII.GetBytes(l1, 0, 16, retValue, 3);
            }

            // Second line
            if (l2Changed)
            {
                int shift = 0;

                // Make sure we are not overlapping offsets
                if (l1Changed)
                {
                    shift = 3 + 16;
                }
                // Character block HEADER
                retValue[shift + 0] = 0xFE;
                retValue[shift + 1] = 0x45;
                retValue[shift + 2] = 0x40;
                Encoding.ASCII.GetBytes(l2, 0, 16, retValue, shift + 3);
            }
            return retValue;
        }

        #endregion

        #region Event Subscribers

        /// <summary>
        /// Get a list of all service event subscribers
        /// </summary>
        /// <returns>The IEnumerator list</returns>
        public override IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            // Lists the same four topics and handlers as the EventSubscriber attributes on the
            // handlers above.
            List<EventSubscriberAttribute> subs = new List<EventSubscriberAttribute>();

            subs.Add(new EventSubscriberAttribute("System/OnServicesRegistered", OnServicesRegistered));
            subs.Add(new EventSubscriberAttribute("System/ComponentsChange", OnComponentsChange));
            subs.Add(new EventSubscriberAttribute("System/FirmwareUpgradeProgress", OnFirmwareUpgradeProgress));
            subs.Add(new EventSubscriberAttribute("System/DriveListChanged", OnStorageUpdate));

            return subs.GetEnumerator();
        }


        #endregion
        #endregion
    }
}
