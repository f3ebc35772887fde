/*
 * Defines the function-key scenarios for several body camera boards. Each class builds one trigger
 * in its constructor from a key set, an exact-press match, a delay window and optional haptic,
 * run-mode and allow settings. Each class also has a static IsAvailable that checks
 * BoardInfoWrapper and is named in the attribute, so a scenario is tied to particular boards. Run
 * mostly forwards a PerceptFKScenarios value through the null-conditional BodyCam, so it does
 * nothing while BodyCam is null. A few Run methods also start or stop continuous recording or
 * change the display screen, and one class overrides Evaluate to require five quick taps.
 */
using System;
using System.Collections.Generic;
using Ion.Framework;
using Ion.Framework.Logging;
using Ion.Services.Core.Common;
using Ion.Services.Core.Common.FunctionKeyScenario;

namespace Ion.Services.Core.PerceptServices.FunctionKeyScenarios
{
    /// <summary>
    /// AvailableFunc names the static method as a string, so renaming IsAvailable does not update
    /// this attribute and the two must be kept in step by hand.
    /// </summary>
    [BodyCamFunctionKeyScenarioAttribute(AvailableFunc = "IsAvailable")]
    public class FKBwc2025FunctionButtonPressedScenario : FunctionKeyScenario
    {
        public FKBwc2025FunctionButtonPressedScenario() : base("bwc2025functionbuttonpressed")
        {
            Triggers = new FKTriggerDefinition[]
            {
                new FKTriggerDefinition
                {
                    // Key 5 with a 0 to 2000 window pairs with the hold scenario below, whose
                    // window starts at 2000. One press of key 5 therefore falls into one window or
                    // the other, and the base matcher decides which one gets a press of exactly
                    // 2000.
                    Keys = new[] { 5 },
                    MatchType = FKKeyMatchType.ExactPress,
                    MinDelay = 0,
                    MaxDelay = 2000,
                },
            };
        }

        /// <summary>
        /// BodyCam is accessed with ?., so when it is null the scenario runs without any effect and
        /// without an exception.
        /// </summary>
        override public void Run() => BodyCam?.OnFKScenario(PerceptFKScenarios.Bwc2025FunctionButtonPressed);

        public static bool IsAvailable()
        {
            return BoardInfoWrapper.IsBodycam2025();
        }
    }

    [BodyCamFunctionKeyScenarioAttribute(AvailableFunc = "IsAvailable")]
    public class FKBwc2025FunctionButtonHoldScenario : FunctionKeyScenario
    {
        public FKBwc2025FunctionButtonHoldScenario() : base("bwc2025functionbuttonhold")
        {
            Triggers = new FKTriggerDefinition[]
            {
                new FKTriggerDefinition
                {
                    // The same key 5 as the pressed scenario, but MinDelay 2000 with MaxDelay
                    // int.MaxValue leaves the hold without an upper limit. Haptics fire once the
                    // hold is long enough, and the action is deferred until the key is released.
                    Keys = new[] { 5 },
                    MatchType = FKKeyMatchType.ExactPress,
                    MinDelay = 2000,
                    MaxDelay = int.MaxValue,
                    HapticMode = FKHapticTriggerMode.OnReady,
                    TriggerMode = FKTriggerRunMode.OnRelease,
                },
            };
        }

        /// <summary>
        /// Sends the hold event, which is separate from the short-press event that the same key
        /// sends.
        /// </summary>
        override public void Run() => BodyCam?.OnFKScenario(PerceptFKScenarios.Bwc2025FunctionButtonHold);

        public static bool IsAvailable()
        {
            return BoardInfoWrapper.IsBodycam2025();
        }
    }

    [BodyCamFunctionKeyScenarioAttribute(AvailableFunc = "IsAvailable")]
    public class FKBwc2025PowerButtonPressedScenario : FunctionKeyScenario
    {
        public FKBwc2025PowerButtonPressedScenario() : base("bwc2025powerbuttonpressed")
        {
            Triggers = new FKTriggerDefinition[]
            {
                new FKTriggerDefinition
                {
                    // Key 1 uses the same short 0 to 2000 window as the function button, but it
                    // also asks for haptic feedback, which the key 5 press does not.
                    Keys = new[] { 1 },
                    MatchType = FKKeyMatchType.ExactPress,
                    MinDelay = 0,
                    MaxDelay = 2000,
                    HapticMode = FKHapticTriggerMode.OnReady,
                },
            };
        }

        override public void Run() => BodyCam?.OnFKScenario(PerceptFKScenarios.Bwc2025PowerButtonPressed);

        public static bool IsAvailable()
        {
            return BoardInfoWrapper.IsBodycam2025();
        }
    }

    [BodyCamFunctionKeyScenarioAttribute(AvailableFunc = "IsAvailable")]
    public class FKBwc2025TransportModeScenario : FunctionKeyScenario
    {
        public FKBwc2025TransportModeScenario() : base("bwc2025TransportMode")
        {
            Triggers = new FKTriggerDefinition[]
            {
                new FKTriggerDefinition
                {
                    // Keys 2, 5 and 3 must be held together for at least 5000 with no upper limit.
                    // Because the scenario runs on release, a longer hold still produces exactly
                    // one transport-mode event.
                    Keys = new[] { 2, 5, 3 },
                    MatchType = FKKeyMatchType.ExactPress,
                    MinDelay = 5000,
                    MaxDelay = int.MaxValue,
                    HapticMode = FKHapticTriggerMode.OnReady,
                    TriggerMode = FKTriggerRunMode.OnRelease,
                },
            };
        }

        override public void Run() => BodyCam?.OnFKScenario(PerceptFKScenarios.Bwc2025TransportMode);

        public static bool IsAvailable()
        {
            return BoardInfoWrapper.IsBodycam2025();
        }
    }

    [BodyCamFunctionKeyScenarioAttribute(AvailableFunc = "IsAvailable")]
    public class FKBwc2025ContinuousRecordingStartScenario : FunctionKeyScenario
    {
        public FKBwc2025ContinuousRecordingStartScenario() : base("bwc2025crecording_start")
        {
            Triggers = new FKTriggerDefinition[]
            {
                new FKTriggerDefinition
                {
                    // Key 4 has the same short window as the stop scenario's long hold below, so a
                    // short press starts recording and a long press stops it.
                    Keys = new[] { 4 },
                    MatchType = FKKeyMatchType.ExactPress,
                    MinDelay = 0,
                    MaxDelay = 2000,
                    IsAllowedFunc = () => { return !Docked && !(BodyCam?.IsPrivacyModeEnabled ?? false); },
                },
            };
        }

        override public void Run()
        {
            // The scenario event is sent before the continuous-recording call. The stop scenario
            // calls the same method with the two flags swapped, true then false.
            BodyCam?.OnFKScenario(PerceptFKScenarios.ContinuousRecording);
            BodyCam?.ContinuousRecordingTriggered(false, true);
        }

        public static bool IsAvailable()
        {
            return BoardInfoWrapper.IsBodycam2025();
        }
    }

    [BodyCamFunctionKeyScenarioAttribute(AvailableFunc = "IsAvailable")]
    public class FKBwc2025ContinuousRecordingStopScenario : FunctionKeyScenario
    {
        public FKBwc2025ContinuousRecordingStopScenario() : base("bwc2025crecording_stop")
        {
            Triggers = new FKTriggerDefinition[] {
                new FKTriggerDefinition
                {
                    // The long hold on key 4 is allowed only when the device is not docked,
                    // privacy mode is off, AlwaysRecord is off and the recording state is not
                    // None. With a null BodyCam the state comparison gives null != None, which is
                    // true, but Run then does nothing anyway.
                    Keys = new[] { 4 },
                    MatchType = FKKeyMatchType.ExactPress,
                    MinDelay = 2000,
                    MaxDelay = int.MaxValue,
                    HapticMode = FKHapticTriggerMode.OnReady,
                    TriggerMode = FKTriggerRunMode.OnRelease,
                    HapticsPattern = PredifinedHapticsPattern.Short,
                    IsAllowedFunc = () => { return !Docked && !(BodyCam?.IsPrivacyModeEnabled ?? false) && !(BodyCam?.AlwaysRecord ?? false) && (BodyCam?.CurrentRecordingState != PerceptRecordingState.None); },
                },
            };
        }

        override public void Run()
        {
            // Unlike the start scenario, no OnFKScenario event is sent here. Only the
            // continuous-recording call runs.
            BodyCam?.ContinuousRecordingTriggered(true, false);
        }

        public static bool IsAvailable()
        {
            return BoardInfoWrapper.IsBodycam2025();
        }
    }

    [BodyCamFunctionKeyScenarioAttribute(AvailableFunc = "IsAvailable")]
    public class FKResetConfigP360Scenario : FunctionKeyScenario
    {
        public FKResetConfigP360Scenario() : base("resetconfig360")
        {
            Triggers = new FKTriggerDefinition[]
            {
                new FKTriggerDefinition
                {
                    // Keys 1 and 2 must be held together for at least 5000. The OLED scenario uses
                    // the same key pair with a 0 to 3000 window, so a short press and a long hold
                    // of this pair never match the same window.
                    Keys = new[] { 1, 2 },
                    MatchType = FKKeyMatchType.ExactPress,
                    MinDelay = 5000,
                    MaxDelay = int.MaxValue,
                    HapticMode = FKHapticTriggerMode.None,
                    TriggerMode = FKTriggerRunMode.OnRelease,
                },
            };
        }

        override public void Run() => BodyCam?.OnFKScenario(PerceptFKScenarios.ResetConfig);

        public static bool IsAvailable()
        {
            // P360 boards with the P360DE product id are excluded here. That product id gets the
            // tap-count reset scenario instead.
            return BoardInfoWrapper.IsP360() && BoardInfoWrapper.GetProductId() != BoardInfoProductId.P360DE;
        }
    }

    [BodyCamFunctionKeyScenarioAttribute(AvailableFunc = "IsAvailable")]
    public class FKResetConfigP360BCamScenario : FunctionKeyScenario
    {
        /// <summary>
        /// Counts distinct matches of key 1 whose start times are no more than 1000 apart. It is
        /// reset by a longer gap and by Run.
        /// </summary>
        int m_TapCount = 0;
        /// <summary>
        /// Start time of the last match that was counted. It stays null until the first match, so
        /// the gap check is skipped for the first tap.
        /// </summary>
        DateTime? m_LastMatchStart = null;

        public FKResetConfigP360BCamScenario() : base("resetconfig360bcam")
        {
            Triggers = new FKTriggerDefinition[]
            {
                new FKTriggerDefinition
                {
                    Keys = new[] { 1 },
                    MatchType = FKKeyMatchType.ExactPress,
                    MinDelay = 0,
                    MaxDelay = 1000,
                    HapticMode = FKHapticTriggerMode.None,
                    TriggerMode = FKTriggerRunMode.OnRelease,
                },
            };
        }

        /// <summary>
        /// Wraps the base match and lets it through only once five quick taps have been counted.
        /// Until then it returns null, which hides the match from the caller.
        /// </summary>
        override public FKTriggerDefinition? Evaluate(HashSet<int> involvedKeys, bool isFullyPressed)
        {
            var trigger = base.Evaluate(involvedKeys, isFullyPressed);
            // No match, or a match without a start time, cannot be counted, so null is returned
            // without touching the tap state.
            if (trigger == null || trigger?.MatchStart == null) return null;
            var currentMatchStart = trigger.MatchStart;
            // If Evaluate is called again for the same match, its unchanged MatchStart keeps it
            // from being counted twice.
            if (currentMatchStart != m_LastMatchStart)
            {
                // If more than 1000 passes between match starts, the count restarts. For example,
                // taps starting at 0, 600, 1200, 1800 and 2400 reach five and return the trigger.
                // If the fourth tap starts at 3000, the 1800 gap resets the count to 0 and that
                // tap counts as 1.
                if (m_LastMatchStart is not null && (currentMatchStart!.Value - m_LastMatchStart!.Value).TotalMilliseconds > 1000)
                {
                    m_TapCount = 0;
                }

                // The current tap is counted after any reset, so a tap after a long gap becomes
                // the first of a new series, not a lost one.
                m_TapCount++;
                m_LastMatchStart = trigger.MatchStart;
            }

            // Fewer than five taps suppress the trigger. From the fifth tap on, the trigger is
            // returned for as long as the count stays at five or more.
            if (m_TapCount < 5) return null;
            return trigger;
        }


        override public void Run()
        {
            // The count is cleared before the reset event so that another five taps are needed.
            // m_LastMatchStart is kept, so a tap less than 1000 after the last one continues from
            // zero.
            m_TapCount = 0;
            BodyCam?.OnFKScenario(PerceptFKScenarios.ResetConfig);
        }

        public static bool IsAvailable()
        {
            // This is the only scenario in the file whose availability depends solely on the
            // P360DE product id.
            return BoardInfoWrapper.GetProductId() == BoardInfoProductId.P360DE;
        }
    }

    [BodyCamFunctionKeyScenarioAttribute(AvailableFunc = "IsAvailable")]
    public class FKOledScenario : FunctionKeyScenario
    {
        public FKOledScenario() : base("oledP360")
        {
            Triggers = new FKTriggerDefinition[]
            {
                new FKTriggerDefinition
                {
                    // A short press of keys 1 and 2 on P360 boards other than P360DE, with no
                    // haptics.
                    Keys = new[] { 1, 2 },
                    MatchType = FKKeyMatchType.ExactPress,
                    MinDelay = 0,
                    MaxDelay = 3000,
                    HapticMode = FKHapticTriggerMode.None,
                },
            };
        }

        override public void Run()
        {
            // The OLED event is sent first, and then the display is handled in one of two ways
            // depending on whether it is on.
            BodyCam?.OnFKScenario(PerceptFKScenarios.Oled);
            // If the display is already on, it advances to NextScreen. If it is off, the screen
            // information is refreshed and the Main screen is shown, so the first press only
            // lights the display and later presses scroll through screens.
            if (Display.IsDisplayOn)
            {
                IonLogger.GetInstance().Log(TraceModule.TRACE_UI, TraceLevel.TRACE_INFO, "Run scenario scroll display screen");
                Display.CurrentScreen = Display.NextScreen;
            }
            else
            {
                IonLogger.GetInstance().Log(TraceModule.TRACE_UI, TraceLevel.TRACE_INFO, "Run scenario light on display screen");
                BodyCam?.RefreshDisplayScreenInformation();
                Display.CurrentScreen = PerceptScreens.Main;
            }
        }

        public static bool IsAvailable()
        {
            return BoardInfoWrapper.IsP360() && BoardInfoWrapper.GetProductId() != BoardInfoProductId.P360DE;
        }
    }

    [BodyCamFunctionKeyScenarioAttribute(AvailableFunc = "IsAvailable")]
    public class FKMuteScenario : FunctionKeyScenario
    {
        public FKMuteScenario() : base("muteaudioP360")
        {
            Triggers = new FKTriggerDefinition[]
            {
                new FKTriggerDefinition
                {
                    // Key 4 toggles audio mute with a 0 to 3000 window and no haptics.
                    // Availability depends on the EvraLix1 board check.
                    Keys = new[] { 4 },
                    MatchType = FKKeyMatchType.ExactPress,
                    MinDelay = 0,
                    MaxDelay = 3000,
                    HapticMode = FKHapticTriggerMode.None,
                },
            };
        }

        override public void Run() => BodyCam?.OnFKScenario(PerceptFKScenarios.ToggleMuteAudio);

        public static bool IsAvailable()
        {
            // Available only when BoardInfoWrapper reports an EvraLix1 board.
            return BoardInfoWrapper.IsEvraLix1();
        }
    }

    [BodyCamFunctionKeyScenarioAttribute(AvailableFunc = "IsAvailable")]
    public class FKToggleERecordingScenario : FunctionKeyScenario
    {
        public FKToggleERecordingScenario() : base("toggleerecordingP360")
        {
            Triggers = new FKTriggerDefinition[]
            {
                new FKTriggerDefinition
                {
                    // Key 6 toggles event recording with the same 0 to 3000 window, also only on
                    // EvraLix1.
                    Keys = new[] { 6 },
                    MatchType = FKKeyMatchType.ExactPress,
                    MinDelay = 0,
                    MaxDelay = 3000,
                    HapticMode = FKHapticTriggerMode.None,
                },
            };
        }

        override public void Run() => BodyCam?.OnFKScenario(PerceptFKScenarios.ToggleEventRecording);

        public static bool IsAvailable()
        {
            return BoardInfoWrapper.IsEvraLix1();
        }
    }

    [BodyCamFunctionKeyScenarioAttribute(AvailableFunc = "IsAvailable")]
    public class P360V2025ToggleRecordingScenario : FunctionKeyScenario
    {
        public P360V2025ToggleRecordingScenario() : base("p360v2025_togglerecording")
        {
            Triggers = new FKTriggerDefinition[]
            {
                new FKTriggerDefinition
                {
                    // On P360V2025 boards key 1 toggles recording, key 2 mutes and key 3 drives
                    // the display and transport mode.
                    Keys = new[] { 1 },
                    MatchType = FKKeyMatchType.ExactPress,
                    MinDelay = 0,
                    MaxDelay = 3000,
                    HapticMode = FKHapticTriggerMode.None,
                },
            };
        }

        /// <summary>
        /// Key 1 toggles recording here with the same event as the EvraLix1 and EvraLix2 toggle
        /// scenarios.
        /// </summary>
        override public void Run() => BodyCam?.OnFKScenario(PerceptFKScenarios.ToggleEventRecording);

        public static bool IsAvailable()
        {
            return BoardInfoWrapper.IsP360V2025();
        }
    }

    [BodyCamFunctionKeyScenarioAttribute(AvailableFunc = "IsAvailable")]
    public class P360V2025MuteScenario : FunctionKeyScenario
    {
        public P360V2025MuteScenario() : base("p360v2025_muteaudio")
        {
            Triggers = new FKTriggerDefinition[]
            {
                new FKTriggerDefinition
                {
                    // Key 2 with a 0 to 3000 window and no haptics sends the same mute event as
                    // the EvraLix1 and EvraLix2 mute scenarios.
                    Keys = new[] { 2 },
                    MatchType = FKKeyMatchType.ExactPress,
                    MinDelay = 0,
                    MaxDelay = 3000,
                    HapticMode = FKHapticTriggerMode.None,
                },
            };
        }

        override public void Run() => BodyCam?.OnFKScenario(PerceptFKScenarios.ToggleMuteAudio);

        public static bool IsAvailable()
        {
            return BoardInfoWrapper.IsP360V2025();
        }
    }

    [BodyCamFunctionKeyScenarioAttribute(AvailableFunc = "IsAvailable")]
    public class P360V2025OledScenario : FunctionKeyScenario
    {
        public P360V2025OledScenario() : base("p360v2025_oled")
        {
            Triggers = new FKTriggerDefinition[]
            {
                new FKTriggerDefinition
                {
                    // Key 3 with a short 0 to 3000 window. The transport-mode scenario on the same
                    // board uses key 3 with a lower bound of 20000, so the two windows do not
                    // overlap.
                    Keys = new[] { 3 },
                    MatchType = FKKeyMatchType.ExactPress,
                    MinDelay = 0,
                    MaxDelay = 3000,
                    HapticMode = FKHapticTriggerMode.None,
                },
            };
        }

        /// <summary>
        /// Uses the same display-on versus display-off branch as the other OLED scenarios.
        /// </summary>
        override public void Run()
        {
            BodyCam?.OnFKScenario(PerceptFKScenarios.Oled);
            if (Display.IsDisplayOn)
            {
                IonLogger.GetInstance().Log(TraceModule.TRACE_UI, TraceLevel.TRACE_INFO, "Run scenario scroll display screen");
                Display.CurrentScreen = Display.NextScreen;
            }
            else
            {
                IonLogger.GetInstance().Log(TraceModule.TRACE_UI, TraceLevel.TRACE_INFO, "Run scenario light on display screen");
                BodyCam?.RefreshDisplayScreenInformation();
                Display.CurrentScreen = PerceptScreens.Main;
            }
        }

        public static bool IsAvailable()
        {
            return BoardInfoWrapper.IsP360V2025();
        }
    }

    [BodyCamFunctionKeyScenarioAttribute(AvailableFunc = "IsAvailable")]
    public class P360V2025TransportModeScenario : FunctionKeyScenario
    {
        public P360V2025TransportModeScenario() : base("p360v2025_transportmode")
        {
            Triggers = new FKTriggerDefinition[]
            {
                new FKTriggerDefinition
                {
                    // Key 3 must be held at least 20000 with no upper limit. Unlike the Bwc2025
                    // transport trigger, no OnRelease TriggerMode is set here.
                    Keys = new[] { 3 },
                    MatchType = FKKeyMatchType.ExactPress,
                    MinDelay = 20000,
                    MaxDelay = int.MaxValue,
                    HapticMode = FKHapticTriggerMode.None,
                },
            };
        }

        /// <summary>
        /// Sends the same Bwc2025TransportMode event as the Bwc2025 board, so both boards share one
        /// transport-mode handler.
        /// </summary>
        override public void Run() => BodyCam?.OnFKScenario(PerceptFKScenarios.Bwc2025TransportMode);

        public static bool IsAvailable()
        {
            return BoardInfoWrapper.IsP360V2025();
        }
    }

    [BodyCamFunctionKeyScenarioAttribute(AvailableFunc = "IsAvailable")]
    public class EvraLix2ToggleRecordingScenario : FunctionKeyScenario
    {
        public EvraLix2ToggleRecordingScenario() : base("evralix2_togglerecording")
        {
            Triggers = new FKTriggerDefinition[]
            {
                new FKTriggerDefinition
                {
                    // EvraLix2 uses the P360V2025 key layout, but HapticMode is not set on any of
                    // its triggers, so it keeps whatever value FKTriggerDefinition defaults to.
                    Keys = new[] { 1 },
                    MatchType = FKKeyMatchType.ExactPress,
                    MinDelay = 0,
                    MaxDelay = 3000,
                },
            };
        }

        override public void Run() => BodyCam?.OnFKScenario(PerceptFKScenarios.ToggleEventRecording);

        public static bool IsAvailable()
        {
            return BoardInfoWrapper.IsEvraLix2();
        }
    }

    [BodyCamFunctionKeyScenarioAttribute(AvailableFunc = "IsAvailable")]
    public class EvraLix2MuteScenario : FunctionKeyScenario
    {
        public EvraLix2MuteScenario() : base("evralix2_muteaudio")
        {
            Triggers = new FKTriggerDefinition[]
            {
                new FKTriggerDefinition
                {
                    // Key 2 mutes audio on EvraLix2 with the same 0 to 3000 window.
                    Keys = new[] { 2 },
                    MatchType = FKKeyMatchType.ExactPress,
                    MinDelay = 0,
                    MaxDelay = 3000,
                },
            };
        }

        override public void Run() => BodyCam?.OnFKScenario(PerceptFKScenarios.ToggleMuteAudio);

        public static bool IsAvailable()
        {
            return BoardInfoWrapper.IsEvraLix2();
        }
    }

    [BodyCamFunctionKeyScenarioAttribute(AvailableFunc = "IsAvailable")]
    public class EvraLix2OledScenario : FunctionKeyScenario
    {
        public EvraLix2OledScenario() : base("evralix2_oled")
        {
            Triggers = new FKTriggerDefinition[]
            {
                new FKTriggerDefinition
                {
                    // Key 3 short press drives the display on EvraLix2. The transport-mode
                    // scenario below separates itself from this one through its 20000 lower bound.
                    Keys = new[] { 3 },
                    MatchType = FKKeyMatchType.ExactPress,
                    MinDelay = 0,
                    MaxDelay = 3000,
                },
            };
        }

        /// <summary>
        /// Display handling is the same as in the other OLED Run methods, so any change to one
        /// should be made to all three.
        /// </summary>
        override public void Run()
        {
            BodyCam?.OnFKScenario(PerceptFKScenarios.Oled);
            if (Display.IsDisplayOn)
            {
                IonLogger.GetInstance().Log(TraceModule.TRACE_UI, TraceLevel.TRACE_INFO, "Run scenario scroll display screen");
                Display.CurrentScreen = Display.NextScreen;
            }
            else
            {
                IonLogger.GetInstance().Log(TraceModule.TRACE_UI, TraceLevel.TRACE_INFO, "Run scenario light on display screen");
                BodyCam?.RefreshDisplayScreenInformation();
                Display.CurrentScreen = PerceptScreens.Main;
            }
        }

        public static bool IsAvailable()
        {
            return BoardInfoWrapper.IsEvraLix2();
        }
    }

    [BodyCamFunctionKeyScenarioAttribute(AvailableFunc = "IsAvailable")]
    public class EvraLix2TransportModeScenario : FunctionKeyScenario
    {
        public EvraLix2TransportModeScenario() : base("evralix2_transportmode")
        {
            Triggers = new FKTriggerDefinition[]
            {
                new FKTriggerDefinition
                {
                    // Key 3 held at least 20000, with neither TriggerMode nor HapticMode set.
                    Keys = new[] { 3 },
                    MatchType = FKKeyMatchType.ExactPress,
                    MinDelay = 20000,
                    MaxDelay = int.MaxValue,
                },
            };
        }

        /// <summary>
        /// Also sends the Bwc2025TransportMode event.
        /// </summary>
        override public void Run() => BodyCam?.OnFKScenario(PerceptFKScenarios.Bwc2025TransportMode);

        public static bool IsAvailable()
        {
            return BoardInfoWrapper.IsEvraLix2();
        }
    }
}
