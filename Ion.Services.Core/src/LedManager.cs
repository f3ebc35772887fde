/*
 * Drives four status LEDs through a native LED manager by keeping a list of active device states
 * and turning that list into one pattern per LED. Public calls add or remove states, some by
 * counting starts and stops, and then call UpdateStatusLedPatterns. That method walks a priority
 * table for each LED and sends a pattern only when it differs from the cached one. The four tables
 * are chosen once in the constructor from board type, OEM, product and board major version.
 * Brightness comes from ambient light or SetIntensity and is clamped to 0–100, or forced to 0 in
 * silent mode; every intensity change re-sends all patterns.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Collections.Generic;
using Ion.Framework;
using Ion.Framework.Logging;
using Ion.Framework.Core;
using Ion.Services.Core.Common;
using Ion.Services.Cloud.Common;

namespace Ion.Services.Core
{
    /// <summary>
    /// A single shared instance owns one native LED manager handle. All LED output goes through the
    /// four P/Invoke entry points at the end of the class, and each of them is given that handle.
    /// </summary>
    public class LedManager : ILedManager, IDisposable
    {
        #region Data Members
        /// <summary>
        /// Filled lazily by GetInstance and cleared by Dispose, so a call after Dispose builds a
        /// fresh instance with a new native handle.
        /// </summary>
        private static LedManager ms_Singleton;
        private readonly ILogger m_Logger;
        /// <summary>
        /// Serializes Dispose only; no other member takes this lock.
        /// </summary>
        private readonly object m_DisposeLock;

        /// <summary>
        /// These four board identity values are read once in the constructor. They are used only to
        /// choose which LED tables the Initialize*Color methods build.
        /// </summary>
        private readonly BoardInfoBoardType m_BoardType;
        private readonly BoardInfoOemId m_OemId;
        private readonly BoardInfoProductId m_ProductId;
        private readonly IonVersion m_BoardVersion;

        /// <summary>
        /// Handle returned by LedManagerCreateInstance and passed to every native call. Dispose
        /// sets it back to IntPtr.Zero so a second Dispose does not delete it twice.
        /// </summary>
        private IntPtr m_UnmanagedManager;

        /// <summary>
        /// Number of active streamers. Streaming stays set while this is non-zero, and
        /// RemoveStreamer never lets it wrap below zero.
        /// </summary>
        private uint m_StreamerCount;

        // status
        private int m_SlavesBooting;
        /// <summary>
        /// Counters for slaves and recordings. A state is added when its counter goes up and
        /// removed only when the counter lands exactly on 0. The checks against 0..8 only write to
        /// the console and do not clamp.
        /// </summary>
        private int m_SlavesUnresponsive;
        private int m_SlavesReady;
        private int m_RecordingCount;
        private int m_PreRecordingCount;

        /// <summary>
        /// Read by SetIntensity to force every requested brightness to MIN_LED_INTENSITY.
        /// </summary>
        private bool m_SilentMode;

        /// <summary>
        /// Set of currently active states. Every add is guarded by Contains, or follows Clear or
        /// Remove, so each state appears at most once. This matters because List.Remove drops only
        /// the first match.
        /// </summary>
        private readonly List<LedState> m_CurrentState;
        /// <summary>
        /// Priority table for each LED: the first entry whose state is active wins. If none is
        /// active, the last entry's pattern is used, so the last entry acts as the default (Standby
        /// or OFF in every table built here).
        /// </summary>
        private List<Tuple<LedState, LedPattern>> m_LedStatus1Color;
        private List<Tuple<LedState, LedPattern>> m_LedStatus2Color;
        private List<Tuple<LedState, LedPattern>> m_LedStatus3Color;
        private List<Tuple<LedState, LedPattern>> m_LedStatus4Color;
        /// <summary>
        /// Last pattern sent to each LED, indexed by (int)LedId. It starts as OFF for all four, so
        /// a pattern is sent only when it differs from this cache or the update is forced.
        /// </summary>
        private readonly List<LedPattern> m_CurrentPattern;
        #endregion

        #region Types
        /// <summary>
        /// Lowest intensity that autolowlight will produce
        /// </summary>
        private const int MIN_AUTOLOWLIGHT_INTENSITY = 5;

        /// <summary>
        /// Clamp range applied by SetIntensity before the value is cast to uint for the native
        /// call.
        /// </summary>
        private const int MIN_LED_INTENSITY = 0;
        private const int MAX_LED_INTENSITY = 100;

        #endregion

        #region Accessors
        /// <summary>
        /// Creates the instance on first use and returns the same one afterwards, until Dispose
        /// clears it.
        /// </summary>
        public static ILedManager GetInstance()
        {
            if (ms_Singleton == null)
            {
                ms_Singleton = new LedManager();
            }

            return ms_Singleton;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Reads the board the LED tables are chosen for, creates the native LED manager, starts
        /// with no state active and every LED off, and follows the ambient light (Dispose undoes
        /// the last two).
        /// </summary>
        private LedManager()
        {
            // The board info has to be read before the Initialize*Color calls below, because each
            // of them branches on these fields.
            m_Logger = IonLogger.GetInstance();
            m_DisposeLock = new object();
            m_BoardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.Local);
            m_OemId = BoardInfoWrapper.GetOemId();
            m_ProductId = BoardInfoWrapper.GetProductId();
            Version version = BoardInfoWrapper.GetBoardVersion(BoardInfoBoard.Local);
            // System.Version reports -1 for an undefined build or revision, so both are raised to
            // 0 before building the IonVersion.
            m_BoardVersion = new IonVersion(version.Major, version.Minor, Math.Max(version.Build, 0), Math.Max(version.Revision, 0));
            m_UnmanagedManager = LedManagerCreateInstance();
            m_CurrentState = new List<LedState>();
            // Four OFF entries, one per LED id, so the first update sends only LEDs whose chosen
            // pattern is not OFF.
            m_CurrentPattern = new List<LedPattern> { LedPattern.LED_PATTERN_OFF, LedPattern.LED_PATTERN_OFF, LedPattern.LED_PATTERN_OFF, LedPattern.LED_PATTERN_OFF };
            InitializeLed1Color();
            InitializeLed2Color();
            InitializeLed3Color();
            InitializeLed4Color();
            // From here on, every ambient light change sets all four LED intensities through
            // UpdateLowLight.
            AutoLowLightManager.GetInstance().AutoLowLightChanged += UpdateLowLight;
        }

        /// <summary>
        /// Reverses the constructor's subscription and native allocation, then forgets the
        /// singleton so GetInstance can build a new one.
        /// </summary>
        public void Dispose()
        {
            lock (m_DisposeLock)
            {
                // Unsubscribing first stops ambient light events from calling SetIntensity with a
                // handle that is about to be deleted.
                AutoLowLightManager.GetInstance().AutoLowLightChanged -= UpdateLowLight;

                if (m_UnmanagedManager != IntPtr.Zero)
                {
                    LedManagerDeleteInstance(m_UnmanagedManager);
                    m_UnmanagedManager = IntPtr.Zero;
                }

                ms_Singleton = null;
            }
        }
        #endregion

        #region Public Interface
        /// <summary>
        /// Update all leds intensity with Automatic LowLight Ex
        /// </summary>
        public void UpdateLowLight(bool frameRateChange)
        {
            // Assumed to run 0–100. A larger value would map above 100, but SetIntensity clamps it
            // again.
            uint ambient = AutoLowLightManager.GetInstance().AmbientLightPercentage; // out of 100

            // convert ambient light percent to LED intensity value between 5 and 100
            double intensity = ((ambient / 100.0) * (MAX_LED_INTENSITY - MIN_AUTOLOWLIGHT_INTENSITY)) + MIN_AUTOLOWLIGHT_INTENSITY;

            m_Logger.Log(TraceModule.ION_SERVICES_CORE, TraceLevel.TraceInfo, $"LedManager: AutoLowLight ambient={ambient}, intensity={intensity}");

            // The cast truncates toward zero. In silent mode SetIntensity replaces this value with
            // 0 anyway.
            SetAllLedsIntensity((int)intensity);           
        }

        /// <summary>
        /// Resets the pattern cache to OFF so the next update re-sends every LED whose chosen
        /// pattern is not OFF. An LED whose pattern is OFF is not re-sent.
        /// </summary>
        public void Refresh()
        {
            for (int i = 0; i < 4; ++i)
            {
                m_CurrentPattern[i] = LedPattern.LED_PATTERN_OFF;
            }

            UpdateStatusLedPatterns();
        }

        public bool BootComplete()
        {
            // Contains is only a guard here; Remove on a missing state would simply do nothing.
            if (m_CurrentState.Contains(LedState.Booting))
            {
                m_CurrentState.Remove(LedState.Booting);
            }

            return UpdateStatusLedPatterns();
        }

        public bool WatchdogActivated()
        {
            if (!m_CurrentState.Contains(LedState.WatchDogActive))
            {
                m_CurrentState.Add(LedState.WatchDogActive);
            }

            return UpdateStatusLedPatterns();
        }

        public bool HardwareReloadSettings()
        {
            if (!m_CurrentState.Contains(LedState.HardwareReloadedSettings))
            {
                m_CurrentState.Add(LedState.HardwareReloadedSettings);
            }

            return UpdateStatusLedPatterns();
        }

        /// <summary>
        /// Each streamer adds one to the count; Streaming is set regardless of the previous count.
        /// </summary>
        public bool AddStreamer()
        {
            // The counter is unsigned, so RemoveStreamer guards against 0 rather than letting it
            // wrap.
            m_StreamerCount++;

            // Goes through UpdateDualModeLedState so the combined LiveStreamingAndRecording state
            // is recomputed as well.
            return UpdateDualModeLedState(true, LedState.Streaming);
        }

        public bool RemoveStreamer()
        {
            if (m_StreamerCount > 0)
            {
                m_StreamerCount--;
            }

            // For example, after two AddStreamer calls, the first RemoveStreamer leaves the count
            // at 1 and Streaming stays set. The second brings it to 0 and clears it.
            return UpdateDualModeLedState(m_StreamerCount != 0, LedState.Streaming);
        }

        public bool SetIdentify()
        {
            if (!m_CurrentState.Contains(LedState.IsIdentify))
            {
                m_CurrentState.Add(LedState.IsIdentify);
            }

            return UpdateStatusLedPatterns();
        }

        public bool ResetIdentify()
        {
            if (m_CurrentState.Contains(LedState.IsIdentify))
            {
                m_CurrentState.Remove(LedState.IsIdentify);
            }

            return UpdateStatusLedPatterns();
        }

        public bool SetWatchDog()
        {
            if (!m_CurrentState.Contains(LedState.Watchdog))
            {
                m_CurrentState.Add(LedState.Watchdog);
            }

            return UpdateStatusLedPatterns();
        }

        public bool ResetWatchDog()
        {
            // List.Remove returns false for a missing state, so no Contains check is needed here.
            m_CurrentState.Remove(LedState.Watchdog);

            return UpdateStatusLedPatterns();
        }

        public bool SetFirmwareUpdate()
        {
            if(!m_CurrentState.Contains(LedState.FirmwareUpdate))
            {
                m_CurrentState.Add(LedState.FirmwareUpdate);
            }

            return UpdateStatusLedPatterns();
        }

        public bool ResetFirmwareUpdate()
        {
            m_CurrentState.Remove(LedState.FirmwareUpdate);

            return UpdateStatusLedPatterns();
        }

        /// <summary>
        /// Counts slaves that are booting. SlavesBooting is added on the first call and stays until
        /// the count returns to exactly 0.
        /// </summary>
        public bool AddSlavesBooting()
        {
            m_SlavesBooting++;

            if (m_SlavesBooting < 0 || m_SlavesBooting > 8)
            {
                Console.WriteLine("Number of slaves booting out of bounds: {0}", m_SlavesBooting);
            }

            if (!m_CurrentState.Contains(LedState.SlavesBooting))
            {
                m_CurrentState.Add(LedState.SlavesBooting);
            }

            return UpdateStatusLedPatterns();
        }

        public bool RemoveSlavesBooting()
        {
            // The count has no floor. An extra remove takes it to -1, which is only logged, and
            // SlavesBooting is then kept because the test below is for exactly 0.
            m_SlavesBooting--;

            if (m_SlavesBooting < 0 || m_SlavesBooting > 8)
            {
                Console.WriteLine("Number of slaves booting out of bounds: {0}", m_SlavesBooting);
            }

            if (m_SlavesBooting == 0)
            {
                m_CurrentState.Remove(LedState.SlavesBooting);
            }

            return UpdateStatusLedPatterns();
        }

        public bool AddSlavesUnresponsive()
        {
            m_SlavesUnresponsive++;

            if (m_SlavesUnresponsive < 0 || m_SlavesUnresponsive > 8)
            {
                Console.WriteLine("Number of slaves unresponsive out of bounds: {0}", m_SlavesUnresponsive);
            }

            if (!m_CurrentState.Contains(LedState.SlavesUnresponsive))
            {
                m_CurrentState.Add(LedState.SlavesUnresponsive);
            }

            return UpdateStatusLedPatterns();
        }

        public bool RemoveSlavesUnresponsive()
        {
            m_SlavesUnresponsive--;

            if (m_SlavesUnresponsive < 0 || m_SlavesUnresponsive > 8)
            {
                Console.WriteLine("Number of slaves unresponsive out of bounds: {0}", m_SlavesUnresponsive);
            }

            if (m_SlavesUnresponsive == 0)
            {
                m_CurrentState.Remove(LedState.SlavesUnresponsive);
            }

            return UpdateStatusLedPatterns();
        }


        /// <summary>
        /// Zeroes the unresponsive counter and counts one more ready slave. The SlavesUnresponsive
        /// state itself is left as it is.
        /// </summary>
        public bool AddSlavesReady()
        {
            m_SlavesUnresponsive = 0;

            m_SlavesReady++;
            if (m_SlavesReady < 0 || m_SlavesReady > 8)
            {
                Console.WriteLine("Number of slaves ready out of bounds: {0}", m_SlavesReady);
            }

            if (!m_CurrentState.Contains(LedState.SlavesReady))
            {
                m_CurrentState.Add(LedState.SlavesReady);
            }

            return UpdateStatusLedPatterns();
        }

        public bool RemoveSlavesReady()
        {
            m_SlavesReady--;
           
            if (m_SlavesReady < 0 || m_SlavesReady > 8)
            {
                Console.WriteLine("Number of slaves ready out of bounds: {0}", m_SlavesReady);
            }

            if (m_SlavesReady == 0)
            {
                m_CurrentState.Remove(LedState.SlavesReady);
            }

            return UpdateStatusLedPatterns();
        }

        /// <summary>
        /// Adds or removes RecordingDrive directly from the flag, with no counting.
        /// </summary>
        public bool RecordingDriveDetected(bool detected)
        {
            if (detected)
            {
                if (!m_CurrentState.Contains(LedState.RecordingDrive))
                {
                    m_CurrentState.Add(LedState.RecordingDrive);
                }
            }
            else
            {
                m_CurrentState.Remove(LedState.RecordingDrive);
            }

            return UpdateStatusLedPatterns();
        }

        /// <summary>
        /// The counter has no floor, unlike m_StreamerCount. Recording is set on every start and
        /// cleared by a stop that leaves the count at 0 or below.
        /// </summary>
        public bool StartRecording()
        {
            m_RecordingCount++;

            return UpdateDualModeLedState(true, LedState.Recording);
        }

        public bool StopRecording()
        {
            m_RecordingCount--;

            // For example, two starts followed by one stop give a count of 1, so Recording stays
            // set; the second stop clears it.
            return UpdateDualModeLedState(m_RecordingCount > 0, LedState.Recording);
        }

        /// <summary>
        /// PreRecording is counted the same way as slaves, but only StopPreRecording floors the
        /// count at zero.
        /// </summary>
        public bool StartPreRecording()
        {
            m_PreRecordingCount++;

            if (!m_CurrentState.Contains(LedState.PreRecording))
            {
                m_CurrentState.Add(LedState.PreRecording);
            }

            return UpdateStatusLedPatterns();
        }

        public bool StopPreRecording()
        {
            // The count does not go below zero, so an unmatched stop leaves it at 0 and
            // PreRecording off.
            if (m_PreRecordingCount > 0)
            {
                m_PreRecordingCount--;
            }
            if (m_PreRecordingCount == 0)
            {
                m_CurrentState.Remove(LedState.PreRecording);
            }

            return UpdateStatusLedPatterns();
        }

        /// <summary>
        /// The charging flag decides everything. While charging, IsCharging is set and IsCharged
        /// follows the charged flag. When not charging, both states are cleared, even if charged is
        /// true.
        /// </summary>
        public bool BatteryStatus(bool charging, bool charged)
        {
            if (charging)
            {
                if (!m_CurrentState.Contains(LedState.IsCharging))
                {
                    m_CurrentState.Add(LedState.IsCharging);
                }

                if (charged && !m_CurrentState.Contains(LedState.IsCharged))
                {
                    m_CurrentState.Add(LedState.IsCharged);
                }
                else if (!charged && m_CurrentState.Contains(LedState.IsCharged))
                {
                    m_CurrentState.Remove(LedState.IsCharged);
                }
            }
            else if (m_CurrentState.Contains(LedState.IsCharging) || m_CurrentState.Contains(LedState.IsCharged))
            {
                m_CurrentState.Remove(LedState.IsCharging);
                m_CurrentState.Remove(LedState.IsCharged);
            }

            return UpdateStatusLedPatterns();
        }

        /// <summary>
        /// Routed through UpdateDualModeLedState so MutedAndRecording is recomputed whenever mute
        /// changes.
        /// </summary>
        public bool SetMuteAudioMode(bool on)
        {
            return UpdateDualModeLedState(on, LedState.MuteAudio);
        }

        /// <summary>
        /// The flag only changes later SetIntensity calls; the brightness already set stays until
        /// the next intensity update. IsSilent also selects the OFF entry in the LED 2 tables that
        /// list it.
        /// </summary>
        public bool SetSilentMode(bool on)
        {
            m_SilentMode = on;
            return SetLedStateMode(on, LedState.IsSilent);
        }

        public bool QRCodeMode(bool on)
        {
            return SetLedStateMode(on, LedState.QrCodeScanMode);
        }

        /// <summary>
        /// Sends the clamped or silenced intensity to one LED. On success it forces all four
        /// patterns to be re-sent, even when the cache says they are unchanged. If the native call
        /// fails, the patterns are not re-sent and false is returned.
        /// </summary>
        public bool SetIntensity(LedId ledId, int intensity)
        {
            bool ret = true;

            if (m_SilentMode)
            {
                // ignore any attempts to change the LED brightness,
                // set it to 0
                intensity = MIN_LED_INTENSITY;
            }
            else
            {
                // Since not in silent mode, clamp this input to [ MIN_LED_INTENSITY, MAX_LED_INTENSITY ]
                intensity = Math.Max(intensity, MIN_LED_INTENSITY);      
                // Example: a request of 150 becomes 100, and -3 becomes 0.
                intensity = Math.Min(intensity, MAX_LED_INTENSITY);
            }

            if (LedManagerSetLedIntensity(m_UnmanagedManager, ledId, (uint)intensity) != 0)
            {
                ret = false;
            }

            if (ret == true)
            {
                // The forced update returns false if any LED's pattern call fails, so the result
                // covers both steps.
                ret = UpdateStatusLedPatterns(true);
            }

            return ret;
        }

        /// <summary>
        /// Applies one intensity to each LED id from LED_ID_STATUS_1 while its integer value is
        /// below 4. The &amp;= keeps going after a failure and reports false if any call failed.
        /// Each SetIntensity call also forces a full pattern update.
        /// </summary>
        private bool SetAllLedsIntensity(int Intensity)
        {
            bool ret = true;
            for (LedId i = LedId.LED_ID_STATUS_1; (int)i < 4; ++i)
            {
                ret &= SetIntensity(i, Intensity);
            }

            return ret;
        }

        /// <summary>
        /// These transport, privacy and upload setters discard the result of SetLedStateMode.
        /// </summary>
        public void SetTransportDischargeMode(bool on)
        {
            SetLedStateMode(on, LedState.TransportDischarge);
        }

        public void SetTransportChargeMode(bool on)
        {
            SetLedStateMode(on, LedState.TransportCharge);
        }

        public void SetTransportReady(bool on)
        {
            SetLedStateMode(on, LedState.TransportDone);
        }

        public void SetPrivacyMode(bool on)
        {
            SetLedStateMode(on, LedState.PrivacyMode);
        }

        public void SetDckUploadMode(bool on)
        {
            SetLedStateMode(on, LedState.DckOnlineUpload);
        }

        /// <summary>
        /// Clears all three dock states, including DckOnlineUpload, and then adds at most one.
        /// CHARGING_STATE maps to DckOffline and OFFLOAD_STATE to DckOnline; any other state leaves
        /// none set.
        /// </summary>
        public void SetDckMode(DockerState state)
        {
            m_CurrentState.Remove(LedState.DckOnlineUpload);
            m_CurrentState.Remove(LedState.DckOnline);
            m_CurrentState.Remove(LedState.DckOffline);

            if (state == DockerState.CHARGING_STATE)
            {
                m_CurrentState.Add(LedState.DckOffline);
            }
            else if (state == DockerState.OFFLOAD_STATE)
            {
                m_CurrentState.Add(LedState.DckOnline);
            }

            UpdateStatusLedPatterns();
        }

        /// <summary>
        /// If the state is already active, nothing changes and the other active states are kept.
        /// Otherwise every other state is dropped, so only this one drives the tables. The counters
        /// keep their values, so later Add/Remove calls work from the old counts.
        /// </summary>
        public bool ForceLedStateMode(LedState ledState)
        {
            if (m_CurrentState.Contains(ledState))
            {
                // No need to enable ledState or UpdateStatusLedPattern
                return true;
            }

            m_CurrentState.Clear();
            m_CurrentState.Add(ledState);
            return UpdateStatusLedPatterns();
        }
        #endregion

        #region Private Helpers

        /// <summary>
        /// Builds LED 1's table. Petr boards are checked first by major version 3 or above,
        /// whatever the OEM, then by OEM, then by product, then fall back. DMS P2 boards are split
        /// by mini dock, then by major version. Every other board gets the last list. Earlier
        /// entries outrank later ones, so for example Watchdog beats Standby.
        /// </summary>
        private void InitializeLed1Color()
        {
            if (m_BoardType == BoardInfoBoardType.BID_EMPLOYEE_PETR_BOARD)
            {
                if ((m_BoardVersion.Major >= 3))
                {
                    // The combined states come first here, so recording while streaming is matched
                    // by LiveStreamingAndRecording before the plain Recording or Streaming
                    // entries.
                    m_LedStatus1Color = new List<Tuple<LedState, LedPattern>>()
                    {
                        new Tuple<LedState,LedPattern> (LedState.LiveStreamingAndRecording, LedPattern.LED_PATTERN_STEADY_RED),
                        new Tuple<LedState,LedPattern> (LedState.MutedAndRecording, LedPattern.LED_PATTERN_STEADY_RED),
                        new Tuple<LedState, LedPattern>(LedState.Recording, LedPattern.LED_PATTERN_STEADY_RED),
                        new Tuple<LedState, LedPattern>(LedState.Streaming, LedPattern.LED_PATTERN_STEADY_RED),
                        new Tuple<LedState, LedPattern>(LedState.PreRecording, LedPattern.LED_PATTERN_SLOW_FLASH_RED),
                        new Tuple<LedState, LedPattern>(LedState.MuteAudio, LedPattern.LED_PATTERN_OFF),
                        new Tuple<LedState,LedPattern> (LedState.IsCharged, LedPattern.LED_PATTERN_STEADY_GREEN),
                        new Tuple<LedState,LedPattern> (LedState.IsCharging, LedPattern.LED_PATTERN_SLOW_FLASH_GREEN),
                        new Tuple<LedState,LedPattern> (LedState.Standby, LedPattern.LED_PATTERN_OFF)
                    };
                    return;
                }

                if (m_OemId == BoardInfoOemId.OEM_CALTELIX)
                {
                   m_LedStatus1Color = new List<Tuple<LedState, LedPattern>>()
                    {
                        new Tuple<LedState, LedPattern>(LedState.PrivacyMode, LedPattern.LED_PATTERN_SLOW_FLASH_ORANGE),                       
                        new Tuple<LedState, LedPattern>(LedState.DckOnline, LedPattern.LED_PATTERN_STEADY_GREEN),                       
                        new Tuple<LedState, LedPattern>(LedState.DckOffline, LedPattern.LED_PATTERN_STEADY_ORANGE),                       
                        new Tuple<LedState, LedPattern>(LedState.Watchdog, LedPattern.LED_PATTERN_STEADY_RED),
                        new Tuple<LedState, LedPattern>(LedState.Booting, LedPattern.LED_PATTERN_SLOW_FLASH_CYAN),                       
                        new Tuple<LedState, LedPattern>(LedState.TransportDone, LedPattern.LED_PATTERN_FAST_FLASH_WHITE),
                        new Tuple<LedState, LedPattern>(LedState.TransportCharge, LedPattern.LED_PATTERN_SLOW_FLASH_WHITE),
                        new Tuple<LedState, LedPattern>(LedState.TransportDischarge, LedPattern.LED_PATTERN_HEARTBEAT_WHITE),
                        new Tuple<LedState, LedPattern>(LedState.QrCodeScanMode, LedPattern.LED_PATTERN_HEARTBEAT_BLUE),
                        new Tuple<LedState, LedPattern>(LedState.Streaming, LedPattern.LED_PATTERN_SLOW_FLASH_GREEN),
                        new Tuple<LedState, LedPattern>(LedState.Recording, LedPattern.LED_PATTERN_HEARTBEAT_RED),
                        new Tuple<LedState, LedPattern>(LedState.IsCharged, LedPattern.LED_PATTERN_STEADY_BLUE),
                        new Tuple<LedState, LedPattern>(LedState.IsCharging, LedPattern.LED_PATTERN_SLOW_FLASH_YELLOW),
                        new Tuple<LedState, LedPattern>(LedState.Standby, LedPattern.LED_PATTERN_STEADY_BLUE)
                    };
                    return;
                }

                if (m_OemId == BoardInfoOemId.OEM_JALVIBEX)
                {
                    m_LedStatus1Color = new List<Tuple<LedState, LedPattern>>()
                    {
                        new Tuple<LedState, LedPattern>(LedState.Recording, LedPattern.LED_PATTERN_STEADY_RED),
                        new Tuple<LedState, LedPattern>(LedState.Streaming, LedPattern.LED_PATTERN_OFF),
                        new Tuple<LedState, LedPattern>(LedState.MuteAudio, LedPattern.LED_PATTERN_OFF),
                        new Tuple<LedState, LedPattern>(LedState.IsCharged, LedPattern.LED_PATTERN_STEADY_GREEN),
                        new Tuple<LedState, LedPattern>(LedState.IsCharging, LedPattern.LED_PATTERN_SLOW_FLASH_GREEN),
                        new Tuple<LedState, LedPattern> (LedState.Standby, LedPattern.LED_PATTERN_OFF)
                    };
                    return;
                }

                if (m_ProductId == BoardInfoProductId.PETR_PRODUCT_ID_DIAG_BAND)
                {
                    m_LedStatus1Color = new List<Tuple<LedState, LedPattern>>()
                    {
                        new Tuple<LedState, LedPattern>(LedState.ReadyToTest, LedPattern.LED_PATTERN_STEADY_BLUE),
                        new Tuple<LedState, LedPattern>(LedState.QrCodeScanMode, LedPattern.LED_PATTERN_HEARTBEAT_BLUE),
                        new Tuple<LedState, LedPattern>(LedState.Discharging, LedPattern.LED_PATTERN_STEADY_YELLOW),                       
                        new Tuple<LedState, LedPattern>(LedState.NeedCharge, LedPattern.LED_PATTERN_FAST_FLASH_RED),                       
                        new Tuple<LedState, LedPattern>(LedState.IsCharging, LedPattern.LED_PATTERN_SLOW_FLASH_CYAN),
                        new Tuple<LedState, LedPattern>(LedState.Testing, LedPattern.LED_PATTERN_FAST_ORANGE_GREEN),
                        new Tuple<LedState, LedPattern>(LedState.TestFailed, LedPattern.LED_PATTERN_STEADY_RED),
                        new Tuple<LedState, LedPattern>(LedState.TestPassed, LedPattern.LED_PATTERN_STEADY_GREEN)
                    };
                    return;
                }

                m_LedStatus1Color = new List<Tuple<LedState, LedPattern>>()
                {
                    new Tuple<LedState, LedPattern>(LedState.PrivacyMode, LedPattern.LED_PATTERN_SLOW_FLASH_ORANGE),
                    new Tuple<LedState, LedPattern>(LedState.DckOnlineUpload, LedPattern.LED_PATTERN_SLOW_FLASH_GREEN),
                    new Tuple<LedState, LedPattern>(LedState.DckOnline, LedPattern.LED_PATTERN_STEADY_GREEN),
                    new Tuple<LedState, LedPattern>(LedState.DckOffline, LedPattern.LED_PATTERN_STEADY_ORANGE),
                    new Tuple<LedState, LedPattern>(LedState.Watchdog, LedPattern.LED_PATTERN_STEADY_RED),
                    new Tuple<LedState, LedPattern>(LedState.Booting, LedPattern.LED_PATTERN_SLOW_FLASH_CYAN),
                    new Tuple<LedState, LedPattern>(LedState.IsIdentify, LedPattern.LED_PATTERN_FAST_RED_GREEN),
                    new Tuple<LedState, LedPattern>(LedState.TransportDone, LedPattern.LED_PATTERN_FAST_FLASH_WHITE),
                    new Tuple<LedState, LedPattern>(LedState.TransportCharge, LedPattern.LED_PATTERN_SLOW_FLASH_WHITE),
                    new Tuple<LedState, LedPattern>(LedState.TransportDischarge, LedPattern.LED_PATTERN_HEARTBEAT_WHITE),
                    new Tuple<LedState, LedPattern>(LedState.QrCodeScanMode, LedPattern.LED_PATTERN_HEARTBEAT_BLUE),
                    new Tuple<LedState, LedPattern>(LedState.Recording, LedPattern.LED_PATTERN_HEARTBEAT_RED),
                    new Tuple<LedState, LedPattern>(LedState.Streaming, LedPattern.LED_PATTERN_SLOW_RED_GREEN),
                    new Tuple<LedState, LedPattern>(LedState.IsCharged, LedPattern.LED_PATTERN_STEADY_BLUE),
                    new Tuple<LedState, LedPattern>(LedState.IsCharging, LedPattern.LED_PATTERN_SLOW_FLASH_YELLOW),
                    new Tuple<LedState, LedPattern>(LedState.Standby, LedPattern.LED_PATTERN_STEADY_BLUE)
                };
                return;
            }

            if (m_BoardType == BoardInfoBoardType.BID_CPU_PRIVATE_DMS_P2_BOARD)
            {
                if (m_ProductId == BoardInfoProductId.PRODUCT_ID_MINI_DOCK)
                {
                    // With only an OFF entry, LED 1 on a mini dock always resolves to OFF,
                    // matching the initial cache. It is only sent when the update is forced.
                    m_LedStatus1Color = new List<Tuple<LedState, LedPattern>>()
                    {
                        new Tuple<LedState, LedPattern>(LedState.OFF, LedPattern.LED_PATTERN_OFF)
                    };
                    return;
                }

                if (m_BoardVersion.Major < 3)
                {
                    m_LedStatus1Color = new List<Tuple<LedState, LedPattern>>()
                    {
                        new Tuple<LedState, LedPattern>(LedState.PrivacyMode, LedPattern.LED_PATTERN_SLOW_FLASH_ORANGE),                        
                        new Tuple<LedState, LedPattern>(LedState.Watchdog, LedPattern.LED_PATTERN_STEADY_RED),
                        new Tuple<LedState, LedPattern>(LedState.Booting, LedPattern.LED_PATTERN_SLOW_FLASH_CYAN),
                        new Tuple<LedState, LedPattern>(LedState.TransportDone, LedPattern.LED_PATTERN_FAST_FLASH_WHITE),
                        new Tuple<LedState, LedPattern>(LedState.TransportCharge, LedPattern.LED_PATTERN_SLOW_FLASH_WHITE),
                        new Tuple<LedState, LedPattern>(LedState.TransportDischarge, LedPattern.LED_PATTERN_HEARTBEAT_WHITE),
                        new Tuple<LedState, LedPattern>(LedState.QrCodeScanMode, LedPattern.LED_PATTERN_HEARTBEAT_BLUE),
                        new Tuple<LedState, LedPattern>(LedState.Streaming, LedPattern.LED_PATTERN_OFF),
                        new Tuple<LedState, LedPattern>(LedState.Recording, LedPattern.LED_PATTERN_OFF),
                        new Tuple<LedState, LedPattern>(LedState.IsCharged, LedPattern.LED_PATTERN_OFF),
                        new Tuple<LedState, LedPattern>(LedState.IsCharging, LedPattern.LED_PATTERN_SLOW_FLASH_YELLOW),
                        new Tuple<LedState, LedPattern>(LedState.Standby, LedPattern.LED_PATTERN_OFF)
                    };
                    return;
                }

                m_LedStatus1Color = new List<Tuple<LedState, LedPattern>>()
                    {                                           
                        new Tuple<LedState, LedPattern>(LedState.Watchdog, LedPattern.LED_PATTERN_STEADY_RED),
                        new Tuple<LedState, LedPattern>(LedState.Booting, LedPattern.LED_PATTERN_SLOW_FLASH_ORANGE),                        
                        new Tuple<LedState, LedPattern>(LedState.Recording, LedPattern.LED_PATTERN_HEARTBEAT_RED),
                        new Tuple<LedState, LedPattern>(LedState.Streaming, LedPattern.LED_PATTERN_SLOW_RED_GREEN),
                        new Tuple<LedState, LedPattern>(LedState.Standby, LedPattern.LED_PATTERN_STEADY_GREEN)
                    };
                return;
            }

            // Default table for boards other than Petr and DMS P2. It is the only LED 1 table that
            // uses HardwareReloadedSettings and FirmwareUpdate, and Watchdog outranks both.
            m_LedStatus1Color = new List<Tuple<LedState, LedPattern>>()
            {
                new Tuple<LedState, LedPattern>(LedState.Watchdog, LedPattern.LED_PATTERN_FAST_FLASH_RED),
                new Tuple<LedState, LedPattern>(LedState.HardwareReloadedSettings, LedPattern.LED_PATTERN_FAST_RED_GREEN),
                new Tuple<LedState, LedPattern>(LedState.Booting, LedPattern.LED_PATTERN_SLOW_FLASH_ORANGE),
                new Tuple<LedState, LedPattern>(LedState.IsIdentify, LedPattern.LED_PATTERN_FAST_ORANGE_GREEN),
                new Tuple<LedState, LedPattern>(LedState.FirmwareUpdate, LedPattern.LED_PATTERN_SLOW_RED_GREEN),
                new Tuple<LedState, LedPattern>(LedState.Streaming, LedPattern.LED_PATTERN_FAST_FLASH_GREEN),
                new Tuple<LedState, LedPattern>(LedState.Standby, LedPattern.LED_PATTERN_STEADY_GREEN)
            };
        }

        /// <summary>
        /// Builds LED 2's table using the same board checks as LED 1, with different patterns.
        /// Boards outside those two types fall through to a single Standby/OFF entry, which keeps
        /// LED 2 dark.
        /// </summary>
        private void InitializeLed2Color()
        {
            if (m_BoardType == BoardInfoBoardType.BID_EMPLOYEE_PETR_BOARD)
            {
                if ((m_BoardVersion.Major >= 3))
                {
                    // On Petr boards with major version 3 or above, LED 2 carries the two-colour
                    // combined patterns, while LED 1 shows plain steady red for the same states.
                    m_LedStatus2Color = new List<Tuple<LedState, LedPattern>>()
                    {
                        new Tuple<LedState,LedPattern> (LedState.LiveStreamingAndRecording, LedPattern.LED_PATTERN_SLOW_RED_BLUE),
                        new Tuple<LedState,LedPattern> (LedState.MutedAndRecording, LedPattern.LED_PATTERN_SLOW_RED_ORANGE),
                        new Tuple<LedState, LedPattern>(LedState.Recording, LedPattern.LED_PATTERN_STEADY_RED),
                        new Tuple<LedState, LedPattern>(LedState.Streaming, LedPattern.LED_PATTERN_STEADY_BLUE),
                        new Tuple<LedState, LedPattern>(LedState.PreRecording, LedPattern.LED_PATTERN_SLOW_FLASH_RED),
                        new Tuple<LedState, LedPattern>(LedState.MuteAudio, LedPattern.LED_PATTERN_STEADY_ORANGE),
                        new Tuple<LedState,LedPattern> (LedState.IsCharged, LedPattern.LED_PATTERN_STEADY_GREEN),
                        new Tuple<LedState,LedPattern> (LedState.IsCharging, LedPattern.LED_PATTERN_SLOW_FLASH_GREEN),
                        new Tuple<LedState,LedPattern> (LedState.Standby, LedPattern.LED_PATTERN_OFF)
                    };
                    return;
                }

                if (m_OemId == BoardInfoOemId.OEM_CALTELIX)
                {
                    m_LedStatus2Color = new List<Tuple<LedState, LedPattern>>()
                    {
                        new Tuple<LedState, LedPattern>(LedState.PrivacyMode, LedPattern.LED_PATTERN_STEADY_ORANGE),
                        new Tuple<LedState, LedPattern>(LedState.IsSilent, LedPattern.LED_PATTERN_OFF),
                        new Tuple<LedState, LedPattern>(LedState.Watchdog, LedPattern.LED_PATTERN_STEADY_RED),
                        new Tuple<LedState, LedPattern>(LedState.Booting, LedPattern.LED_PATTERN_SLOW_FLASH_CYAN),
                        new Tuple<LedState, LedPattern>(LedState.TransportDone, LedPattern.LED_PATTERN_FAST_FLASH_WHITE),
                        new Tuple<LedState, LedPattern>(LedState.TransportCharge, LedPattern.LED_PATTERN_SLOW_FLASH_WHITE),
                        new Tuple<LedState, LedPattern>(LedState.TransportDischarge, LedPattern.LED_PATTERN_HEARTBEAT_WHITE),
                        new Tuple<LedState, LedPattern>(LedState.QrCodeScanMode, LedPattern.LED_PATTERN_HEARTBEAT_BLUE),
                        new Tuple<LedState, LedPattern>(LedState.Streaming, LedPattern.LED_PATTERN_SLOW_FLASH_GREEN),
                        new Tuple<LedState, LedPattern>(LedState.Recording, LedPattern.LED_PATTERN_HEARTBEAT_RED),
                        new Tuple<LedState, LedPattern>(LedState.IsCharged, LedPattern.LED_PATTERN_STEADY_BLUE),
                        new Tuple<LedState, LedPattern>(LedState.IsCharging, LedPattern.LED_PATTERN_SLOW_FLASH_YELLOW),
                        new Tuple<LedState, LedPattern>(LedState.Standby, LedPattern.LED_PATTERN_STEADY_BLUE)
                    };
                    return;
                }

                if (m_OemId == BoardInfoOemId.OEM_JALVIBEX)
                {
                    m_LedStatus2Color = new List<Tuple<LedState,LedPattern>>()
                    {
                        new Tuple<LedState, LedPattern>(LedState.Recording, LedPattern.LED_PATTERN_STEADY_RED),
                        new Tuple<LedState, LedPattern>(LedState.Streaming, LedPattern.LED_PATTERN_STEADY_BLUE),
                        new Tuple<LedState, LedPattern>(LedState.MuteAudio, LedPattern.LED_PATTERN_STEADY_ORANGE),
                        new Tuple<LedState,LedPattern> (LedState.IsCharged, LedPattern.LED_PATTERN_STEADY_GREEN),
                        new Tuple<LedState,LedPattern> (LedState.IsCharging, LedPattern.LED_PATTERN_SLOW_FLASH_GREEN),
                        new Tuple<LedState, LedPattern>(LedState.Standby, LedPattern.LED_PATTERN_OFF)
                    };
                    return;
                }

                if (m_ProductId == BoardInfoProductId.PETR_PRODUCT_ID_DIAG_BAND)
                {
                    m_LedStatus2Color = new List<Tuple<LedState, LedPattern>>()
                    {
                        new Tuple<LedState, LedPattern>(LedState.ReadyToTest, LedPattern.LED_PATTERN_STEADY_BLUE),
                        new Tuple<LedState, LedPattern>(LedState.QrCodeScanMode, LedPattern.LED_PATTERN_HEARTBEAT_BLUE),
                        new Tuple<LedState, LedPattern>(LedState.Discharging, LedPattern.LED_PATTERN_STEADY_YELLOW),
                        new Tuple<LedState, LedPattern>(LedState.NeedCharge, LedPattern.LED_PATTERN_FAST_FLASH_RED),
                        new Tuple<LedState, LedPattern>(LedState.IsCharging, LedPattern.LED_PATTERN_SLOW_FLASH_CYAN),
                        new Tuple<LedState, LedPattern>(LedState.Testing, LedPattern.LED_PATTERN_FAST_ORANGE_GREEN),
                        new Tuple<LedState, LedPattern>(LedState.TestFailed, LedPattern.LED_PATTERN_STEADY_RED),
                        new Tuple<LedState, LedPattern>(LedState.TestPassed, LedPattern.LED_PATTERN_STEADY_GREEN)
                    };
                    return;
                }

                m_LedStatus2Color = new List<Tuple<LedState, LedPattern>>()
                {
                    new Tuple<LedState, LedPattern>(LedState.PrivacyMode, LedPattern.LED_PATTERN_STEADY_ORANGE),
                    new Tuple<LedState, LedPattern>(LedState.IsSilent, LedPattern.LED_PATTERN_OFF),
                    new Tuple<LedState, LedPattern>(LedState.Watchdog, LedPattern.LED_PATTERN_STEADY_RED),
                    new Tuple<LedState, LedPattern>(LedState.Booting, LedPattern.LED_PATTERN_SLOW_FLASH_CYAN),
                    new Tuple<LedState, LedPattern>(LedState.IsIdentify, LedPattern.LED_PATTERN_FAST_RED_GREEN),
                    new Tuple<LedState, LedPattern>(LedState.TransportDone, LedPattern.LED_PATTERN_FAST_FLASH_WHITE),
                    new Tuple<LedState, LedPattern>(LedState.TransportCharge, LedPattern.LED_PATTERN_SLOW_FLASH_WHITE),
                    new Tuple<LedState, LedPattern>(LedState.TransportDischarge, LedPattern.LED_PATTERN_HEARTBEAT_WHITE),
                    new Tuple<LedState, LedPattern>(LedState.QrCodeScanMode, LedPattern.LED_PATTERN_HEARTBEAT_BLUE),
                    new Tuple<LedState, LedPattern>(LedState.Recording, LedPattern.LED_PATTERN_HEARTBEAT_RED),
                    new Tuple<LedState, LedPattern>(LedState.Streaming, LedPattern.LED_PATTERN_SLOW_RED_GREEN),
                    new Tuple<LedState, LedPattern>(LedState.IsCharged, LedPattern.LED_PATTERN_STEADY_BLUE),
                    new Tuple<LedState, LedPattern>(LedState.IsCharging, LedPattern.LED_PATTERN_SLOW_FLASH_YELLOW),
                    new Tuple<LedState, LedPattern>(LedState.Standby, LedPattern.LED_PATTERN_STEADY_BLUE)
                };
                return;
            }

            if (m_BoardType == BoardInfoBoardType.BID_CPU_PRIVATE_DMS_P2_BOARD)
            {
                if (m_ProductId == BoardInfoProductId.PRODUCT_ID_MINI_DOCK)
                {
                    m_LedStatus2Color = new List<Tuple<LedState, LedPattern>>()
                    {
                        new Tuple<LedState, LedPattern>(LedState.DckOnlineUpload, LedPattern.LED_PATTERN_SLOW_FLASH_GREEN),
                        new Tuple<LedState, LedPattern>(LedState.DckOnline, LedPattern.LED_PATTERN_STEADY_GREEN),
                        new Tuple<LedState, LedPattern>(LedState.DckOffline, LedPattern.LED_PATTERN_STEADY_ORANGE),
                        new Tuple<LedState, LedPattern>(LedState.Watchdog, LedPattern.LED_PATTERN_STEADY_RED),
                        new Tuple<LedState, LedPattern>(LedState.Booting, LedPattern.LED_PATTERN_SLOW_FLASH_CYAN),                        
                        new Tuple<LedState, LedPattern>(LedState.IsIdentify, LedPattern.LED_PATTERN_FAST_RED_GREEN),
                        new Tuple<LedState, LedPattern>(LedState.Recording, LedPattern.LED_PATTERN_HEARTBEAT_RED),
                        new Tuple<LedState, LedPattern>(LedState.Streaming, LedPattern.LED_PATTERN_SLOW_RED_GREEN),
                        new Tuple<LedState, LedPattern>(LedState.IsCharged, LedPattern.LED_PATTERN_STEADY_ORANGE),
                        new Tuple<LedState, LedPattern>(LedState.IsCharging, LedPattern.LED_PATTERN_SLOW_FLASH_YELLOW),
                        new Tuple<LedState, LedPattern>(LedState.Standby, LedPattern.LED_PATTERN_STEADY_BLUE)
                    };
                    return;
                }

                if (m_BoardVersion.Major < 3)
                {
                    m_LedStatus2Color = new List<Tuple<LedState, LedPattern>>()
                    {                        
                        new Tuple<LedState, LedPattern>(LedState.Watchdog, LedPattern.LED_PATTERN_STEADY_RED),
                        new Tuple<LedState, LedPattern>(LedState.Booting, LedPattern.LED_PATTERN_SLOW_FLASH_ORANGE),                        
                        new Tuple<LedState, LedPattern>(LedState.Recording, LedPattern.LED_PATTERN_HEARTBEAT_RED),
                        new Tuple<LedState, LedPattern>(LedState.Streaming, LedPattern.LED_PATTERN_SLOW_RED_GREEN),
                        new Tuple<LedState, LedPattern>(LedState.Standby, LedPattern.LED_PATTERN_STEADY_GREEN)
                    };
                    return;
                }

                // DMS P2 boards with major version 3 or above show steady blue on LED 2 unless
                // MuteAudio is active, which selects OFF.
                m_LedStatus2Color = new List<Tuple<LedState, LedPattern>>()
                {
                    new Tuple<LedState, LedPattern>(LedState.MuteAudio, LedPattern.LED_PATTERN_OFF),
                    new Tuple<LedState, LedPattern>(LedState.Standby, LedPattern.LED_PATTERN_STEADY_BLUE)
                };
                return;
            }

            m_LedStatus2Color = new List<Tuple<LedState, LedPattern>>()
            {
                new Tuple<LedState, LedPattern>(LedState.Standby, LedPattern.LED_PATTERN_OFF)
            };
        }

        /// <summary>
        /// LED 3 gets a real table only on DMS P2 boards from OEM_ZALVIRIO with a major version
        /// below 3. Every other board gets a single OFF entry.
        /// </summary>
        private void InitializeLed3Color()
        {
            if (m_BoardType == BoardInfoBoardType.BID_CPU_PRIVATE_DMS_P2_BOARD && m_OemId == BoardInfoOemId.OEM_ZALVIRIO)
            {
                if (m_BoardVersion.Major < 3)
                {
                    m_LedStatus3Color = new List<Tuple<LedState, LedPattern>>()
                    {                      
                        new Tuple<LedState, LedPattern>(LedState.MuteAudio, LedPattern.LED_PATTERN_OFF),
                        new Tuple<LedState, LedPattern>(LedState.Standby, LedPattern.LED_PATTERN_STEADY_RED)
                    };
                    return;
                }
            }

            m_LedStatus3Color = new List<Tuple<LedState, LedPattern>>()
            {
                new Tuple<LedState, LedPattern>(LedState.OFF, LedPattern.LED_PATTERN_OFF)
            };
        }

        /// <summary>
        /// LED 4 always resolves to OFF, so it is only sent to the native layer on a forced update.
        /// </summary>
        private void InitializeLed4Color()
        {
            m_LedStatus4Color = new List<Tuple<LedState, LedPattern>>()
            {
                new Tuple<LedState, LedPattern>(LedState.OFF, LedPattern.LED_PATTERN_OFF)
            };
        }

        /// <summary>
        /// Sets or clears one state and re-evaluates the LEDs, without touching the combined
        /// recording states.
        /// </summary>
        private bool SetLedStateMode(bool on, LedState ledState)
        {
            SetLedState(on, ledState);
            return UpdateStatusLedPatterns();
        }

        /// <summary>
        /// After changing the given state, this rebuilds the two combined states from the current
        /// flags. A table can then show muted-plus-recording or streaming-plus-recording ahead of
        /// the single states. Only methods routed through here refresh the combined states.
        /// </summary>
        private bool UpdateDualModeLedState(bool on, LedState ledState)
        {
            SetLedState(on, ledState);

            bool isMuted = m_CurrentState.Contains(LedState.MuteAudio);
            bool isRecording = m_CurrentState.Contains(LedState.Recording);
            bool isStreaming = m_CurrentState.Contains(LedState.Streaming);

            // The & on two bools is a plain logical and; both operands are already computed.
            SetLedState(isMuted & isRecording, LedState.MutedAndRecording);
            SetLedState(isStreaming & isRecording, LedState.LiveStreamingAndRecording);

            return UpdateStatusLedPatterns();
        }

        /// <summary>
        /// Idempotent add or remove, so repeated calls with the same flag leave one entry or none.
        /// </summary>
        private void SetLedState(bool on, LedState ledState)
        {
            if (on)	
            {
                if (!m_CurrentState.Contains(ledState))
                {
                    m_CurrentState.Add(ledState);
                }
            }
            else if (m_CurrentState.Contains(ledState))
            {
                m_CurrentState.Remove(ledState);
            }
        }

        /// <summary>
        /// Picks the pattern for one LED by scanning its table in order. The loop stops after the
        /// first entry whose state is active. Because the pattern is assigned on every pass, a scan
        /// with no match ends on the last entry's pattern, and an empty table gives OFF. For
        /// example, with only Recording active in the default Petr LED 1 table, the scan passes
        /// PrivacyMode through QrCodeScanMode and stops on HEARTBEAT_RED.
        /// </summary>
        private bool UpdateStatusLedPattern(bool force, List<Tuple<LedState, LedPattern>> ledStatusColors, LedId id)
        {
            bool ret = true;
            bool found = false;

            LedPattern newLedPattern = LedPattern.LED_PATTERN_OFF;
            for (var i = 0; i <= ledStatusColors.Count - 1 && found == false; i++)
            {
                if (m_CurrentState.Contains(ledStatusColors[i].Item1))
                {
                    found = true;
                }

                newLedPattern = ledStatusColors[i].Item2;
            }

            // A native call is skipped when the pattern matches the cache, unless force is set by
            // SetIntensity.
            if (m_CurrentPattern[(int)id] != newLedPattern || force)
            {
                if (LedManagerSetLedPattern(m_UnmanagedManager, id, newLedPattern) != 0)
                {
                    ret = false;
                }
                // The cache is updated even when the native call reports failure, so an unforced
                // update with the same pattern will not resend it. Refresh or a forced update
                // will.
                m_CurrentPattern[(int)id] = newLedPattern;
            }

            return ret;
        }

        /// <summary>
        /// The non-short-circuit &amp; makes all four LEDs update even after one fails, and the
        /// result is true only if all four succeed.
        /// </summary>
        private bool UpdateStatusLedPatterns(bool force = false)
        {
            return UpdateStatusLedPattern(force, m_LedStatus1Color, LedId.LED_ID_STATUS_1)
                   & UpdateStatusLedPattern(force, m_LedStatus2Color, LedId.LED_ID_STATUS_2)
                   & UpdateStatusLedPattern(force, m_LedStatus3Color, LedId.LED_ID_STATUS_3)
                   & UpdateStatusLedPattern(force, m_LedStatus4Color, LedId.LED_ID_STATUS_4);
        }

        /// <summary>
        /// Returns the native handle kept in m_UnmanagedManager; it is called once per instance, in
        /// the constructor.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", EntryPoint = "LedManagerCreateInstance", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        private static extern IntPtr LedManagerCreateInstance();

        /// <summary>
        /// Frees the native handle; it is called only from Dispose, and only when the handle is
        /// non-zero.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", EntryPoint = "LedManagerDeleteInstance", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        private static extern void LedManagerDeleteInstance(IntPtr instance);

        /// <summary>
        /// Callers treat any non-zero return as failure.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", EntryPoint = "LedManagerSetLedPattern", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        private static extern int LedManagerSetLedPattern(IntPtr instance, LedId LedId, LedPattern NewPattern);

        /// <summary>
        /// Receives the intensity after SetIntensity has clamped it to 0–100 or zeroed it for
        /// silent mode. Any non-zero return is treated as failure.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", EntryPoint = "LedManagerSetLedIntensity", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        private static extern int LedManagerSetLedIntensity(IntPtr instance, LedId LedId, uint Intensity);
        #endregion
    }
}
