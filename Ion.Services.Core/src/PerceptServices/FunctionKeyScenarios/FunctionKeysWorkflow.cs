/*
 * Polls the hardware function keys on a background evaluator thread, matches the keys touched in
 * the current press cycle against scenario classes found by reflection, and passes chosen
 * scenarios to a second executor thread through a blocking queue. Because of that queue, a slow
 * Run does not hold up key polling. The constructor builds one key state per input and creates the
 * scenarios. Start must be called to launch both loops, and Evaluate only wakes the evaluator
 * early. Key states, scenarios and the ready fields are shared under m_Lock with SetKeyDocker and
 * IoRemap.
 */
using Ion.Common;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Services.Core.Common;
using Ion.Services.Core.PerceptServices.FunctionKeyScenarios.Utils;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace Ion.Services.Core.PerceptServices.FunctionKeyScenarios {
    public class FunctionKeysWorkflow : IDisposable {

        /// <summary>
        /// Idle means no key is pressed or released-after-press; KeysHeld means at least one key is
        /// down; AllReleased means none is down but at least one was pressed this cycle.
        /// </summary>
        private enum CyclePhase {
            Idle,
            KeysHeld,
            AllReleased
        }

        /// <summary>
        /// The evaluator waits 250 ms between polls when nothing is held and 10 ms while a key is
        /// down, so releases and added keys are seen quickly.
        /// </summary>
        private const int IdlePollingMs = 250;
        private const int ActivePollingMs = 10;

        private readonly bool m_HapticOnButtonPressed;
        private FunctionKeyScenario m_ReadyScenario;
        private FKTriggerDefinition m_ReadyTrigger;
        /// <summary>
        /// Set once an instantaneous trigger has been queued in this press cycle; it blocks further
        /// matching and the release-time run until ResetCycle clears it.
        /// </summary>
        private bool m_FiredThisCycle = false;

        private readonly List<FunctionKeyState> m_Keys = new List<FunctionKeyState>();
        private readonly List<FunctionKeyScenario> m_Scenarios = new List<FunctionKeyScenario>();
        private readonly ILogger m_Logger;
        private readonly IHapticFacade m_Haptic;
        private readonly object m_Lock = new object();
        private readonly AutoResetEvent m_Wake = new AutoResetEvent(false);
        private volatile bool m_Stopping;
        private bool m_Disposed;
        /// <summary>
        /// A value of -1 means no thread was obtained, and Dispose then skips stopping that thread.
        /// </summary>
        private int m_EvaluatorThreadId = -1;
        private int m_ExecutorThreadId = -1;
        private bool m_LogActive = false;
        /// <summary>
        /// The evaluator thread is the only producer and the executor thread the only consumer;
        /// CompleteAdding in Dispose ends the consumer's enumeration.
        /// </summary>
        private readonly BlockingCollection<Action> m_ExecutionQueue = new BlockingCollection<Action>();

        public FunctionKeysWorkflow(IHapticFacade haptic, bool hapticOnButtonPressed) {
            m_Logger = Ion.Framework.Logging.IonLogger.GetInstance();
            m_Haptic = haptic;
            InitializeHardwareKeys();
            DiscoverScenarios();
            m_HapticOnButtonPressed = hapticOnButtonPressed;
        }

        private void InitializeHardwareKeys() {

            var board = new Ion.Framework.BoardInfoBoardCpuInfo { BoardId = Ion.Framework.BoardInfoBoard.BOARD_UNKNOWN, CpuId = Ion.Framework.BoardInfoCpu.CPU_UNKNOWN };
            // The emulator uses a fixed six keys; otherwise the count comes from the board's I/O
            // inputs. Keys are numbered from 1 to match the inputpin_ property names.
            int count = Ion.Framework.Core.ConfigurationSettings.GetInstance().IsEmulator ? 6 : (int)Ion.Framework.BoardInfoWrapper.GetNbIoInputs(board);

            for (int i = 1; i <= count; i++) {
                m_Keys.Add(new FunctionKeyState(i));
            }
        }

        private void DiscoverScenarios() {
            var assembly = Assembly.GetExecutingAssembly();
            // A type that throws while being checked or created is logged and skipped, and
            // discovery continues with the next type.
            foreach (var type in assembly.GetTypes()) {
                try {
                    if (!typeof(FunctionKeyScenario).IsAssignableFrom(type) || type.IsAbstract)
                        continue;

                    var attr = type.GetCustomAttribute<BodyCamFunctionKeyScenarioAttribute>();
                    if (attr == null) continue;

                    // The availability method is named by the attribute, or is IsAvailable by
                    // default; it must be public, static and take no parameters.
                    string funcName = string.IsNullOrEmpty(attr.AvailableFunc) ? "IsAvailable" : attr.AvailableFunc;
                    var availMethod = type.GetMethod(funcName, BindingFlags.Public | BindingFlags.Static);

                    // A scenario is dropped only when that method returns exactly boolean false; a
                    // missing method, a true result or a null result keeps it.
                    if (availMethod != null && object.Equals(availMethod.Invoke(null, null), false))
                        continue;

                    // Needs a public parameterless constructor; otherwise CreateInstance throws
                    // and the catch below logs it.
                    var instance = Activator.CreateInstance(type) as FunctionKeyScenario;
                    if (instance != null)
                        m_Scenarios.Add(instance);
                } catch (Exception ex) {
                    m_Logger.Log(TraceModule.FKS, TraceLevel.DEBUG, "Error loading scenario " + type.Name + ": " + ex.ToString());
                }
            }
        }

        public void Start() {
            var tm = Ion.Framework.Helpers.ThreadManager.GetInstance();

            m_EvaluatorThreadId = tm.GetPoolThread(tm.SystemThreadPoolId, "FK_Evaluator", EvaluationLoop, true, null);

            m_ExecutorThreadId = tm.GetPoolThread(tm.SystemThreadPoolId, "FK_Executor", ExecutionLoop, true, null);
        }

        /// <summary>
        /// Setting the event makes the evaluator's WaitOne return before its timeout, so a poll
        /// runs at once.
        /// </summary>
        public void Evaluate() { m_Wake.Set(); }

        private void ExecutionLoop() {
            try {
                foreach (var action in m_ExecutionQueue.GetConsumingEnumerable()) {
                    // Once stopping is set, the next action taken off the queue is dropped along
                    // with everything after it.
                    if (m_Stopping) break;
                    try {
                        action();
                    } catch (Exception ex) {
                        m_Logger.Log(TraceModule.SERVICE, TraceLevel.ERROR, "Scenario execution crash: " + ex.ToString());
                    }
                }
            } catch (Exception ex) {
                m_Logger.Log(TraceModule.SERVICE, TraceLevel.FATAL, "ExecutionLoop crash: " + ex.ToString());
            }
        }

        private void EvaluationLoop() {
            int currentPollDelay = IdlePollingMs;

            while (!m_Stopping) {
                try {
                    // Returns on a wake signal or on timeout; either way one poll follows, and the
                    // timeout was set at the end of the previous pass.
                    m_Wake.WaitOne(currentPollDelay);

                    // Verrouillage pour éviter que le changement de DockerMode (SetKeyDocker) 
                    // interfère avec l'évaluation et le déclenchement des boutons en cours de route.
                    lock (m_Lock) {
                        // Every key is updated before the phase is detected, so a whole pass works
                        // on one snapshot.
                        m_Keys.ForEach(k => k.UpdateState());
                        CyclePhase phase = DetectPhase();

                        switch (phase) {
                            case CyclePhase.KeysHeld:
                                OnKeysHeld();
                                currentPollDelay = ActivePollingMs;
                                break;

                            case CyclePhase.AllReleased:
                                OnAllReleased();
                                currentPollDelay = IdlePollingMs;
                                break;

                            case CyclePhase.Idle:
                            default:
                                currentPollDelay = IdlePollingMs;
                                break;
                        }
                    }
                } catch (Exception ex) {
                    m_Logger.Log(TraceModule.FKS, TraceLevel.DEBUG, "EvaluationLoop: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// KeysHeld wins over AllReleased: if key 1 is released (beenpressed) while key 2 is still
        /// down, the result is KeysHeld, so the cycle lasts until every key is up.
        /// </summary>
        private CyclePhase DetectPhase() {
            bool anyPressed = m_Keys.Any(k => k.State == FKState.pressed);
            bool anyReleased = m_Keys.Any(k => k.State == FKState.beenpressed);

            if (anyPressed) return CyclePhase.KeysHeld;
            if (anyReleased) return CyclePhase.AllReleased;
            return CyclePhase.Idle;
        }

        private void OnKeysHeld() {
            // After a fire, later held polls do nothing, including the button-press haptic.
            if (m_FiredThisCycle) return;

            bool hapticPlayed = false;

            if (TryFindBestMatch(out var newScenario, out var newTrigger)) {
                // Only a change of scenario or trigger counts as new, so the OnReady haptic plays
                // once per candidate rather than on every 10 ms poll.
                if (newScenario != m_ReadyScenario || newTrigger != m_ReadyTrigger) {
                    hapticPlayed = ProcessNewCandidate(newScenario, newTrigger);
                }
            } else {
                // Losing the match clears the candidate, so a release after the combination breaks
                // runs nothing.
                m_ReadyScenario = null;
                m_ReadyTrigger = null;
            }

            // The generic press haptic plays only when no trigger haptic played on this poll, and
            // only on the poll where some key has just gone down.
            if (m_HapticOnButtonPressed && !hapticPlayed) {
                if (m_Keys.Any(k => k.JustPressed)) {
                    m_Haptic?.StartHapticsPattern(PredifinedHapticsPattern.ButtonPressed);
                }
            }
        }

        private bool TryFindBestMatch(out FunctionKeyScenario bestScenario, out FKTriggerDefinition bestTrigger) {
            bestScenario = null;
            bestTrigger = null;
            // The set holds keys down now and keys already released this cycle, so staggered
            // presses still count. The flag is true exactly when no key in the set has been
            // released yet: keys 1 and 2 both down gives 2 == 2, which is true; key 1 released
            // with key 2 down gives 1 != 2, which is false.
            var pressedKeys = new HashSet<int>(m_Keys.Where(k => k.State == FKState.pressed || k.State == FKState.beenpressed).Select(k => k.Id));
            int pressedCount = m_Keys.Count(k => k.State == FKState.pressed);
            bool allReleasedOrNone = (pressedCount == pressedKeys.Count);

            foreach (var scenario in m_Scenarios) {
                var match = scenario.Evaluate(pressedKeys, allReleasedOrNone);
                if (match == null) continue;
                // A later scenario replaces the best only with a strictly greater MatchStart, so
                // on a tie the earlier scenario in discovery order is kept.
                if (bestTrigger != null && !(match.MatchStart > bestTrigger.MatchStart))
                    continue;
                bestScenario = scenario;
                bestTrigger = match;
            }
            return (bestTrigger != null);
        }

        private bool ProcessNewCandidate(FunctionKeyScenario scenario, FKTriggerDefinition trigger) {
            m_ReadyScenario = scenario;
            m_ReadyTrigger = trigger;
            Log($"Ready: {m_ReadyScenario.Identifier}");

            // The OnReady haptic plays as soon as a candidate appears. An instantaneous trigger
            // also plays its OnRun haptic, is queued at once and marks the cycle as fired, so
            // release will not run it again. The return value tells OnKeysHeld to skip the button
            // haptic.
            bool played = TryPlayHaptic(m_ReadyTrigger, Ion.Services.Core.Common.FunctionKeyScenario.FKHapticTriggerMode.OnReady);
            if (m_ReadyTrigger.TriggerMode == Ion.Services.Core.Common.FunctionKeyScenario.FKTriggerRunMode.Instantaneous) {
                played |= TryPlayHaptic(m_ReadyTrigger, Ion.Services.Core.Common.FunctionKeyScenario.FKHapticTriggerMode.OnRun);
                EnqueueScenario(m_ReadyScenario);
                m_FiredThisCycle = true;
            }
            return played;
        }

        private void OnAllReleased() {
            // A non-instantaneous candidate still ready at full release runs now.
            if (!m_FiredThisCycle && m_ReadyScenario != null) {
                TryPlayHaptic(m_ReadyTrigger, Ion.Services.Core.Common.FunctionKeyScenario.FKHapticTriggerMode.OnRun);
                EnqueueScenario(m_ReadyScenario);
            }
            // The reset runs on every full release and returns the keys to notpressed, so the next
            // poll sees Idle.
            ResetCycle();
        }

        private void EnqueueScenario(FunctionKeyScenario scenario) {
            Log($"Enqueue: {scenario.Identifier}");
            // Run is queued as a delegate and later runs on the executor thread, outside m_Lock.
            m_ExecutionQueue.TryAdd(scenario.Run);
        }

        private bool TryPlayHaptic(FKTriggerDefinition trigger, Ion.Services.Core.Common.FunctionKeyScenario.FKHapticTriggerMode expectedMode) {
            // A haptic plays only when the trigger's mode matches the moment asked for; a null
            // trigger plays nothing.
            if (trigger != null && trigger.HapticMode == expectedMode) {
                m_Haptic?.StartHapticsPattern(trigger.HapticsPattern);
                return true;
            }
            return false;
        }

        private void ResetCycle() {
            m_Keys.ForEach(k => k.ResetState());
            m_Scenarios.ForEach(s => s.ResetAllTriggers());
            m_ReadyScenario = null;
            m_ReadyTrigger = null;
            m_FiredThisCycle = false;
        }

        private void Log(string message) { if (m_LogActive) m_Logger.Log(TraceModule.FKS, TraceLevel.DEBUG, message); }
        public void SetKeyDocker(bool docked) {
            lock (m_Lock) {
                m_Scenarios.ForEach(s => s.Docked = docked);
            }
        }
        /// <summary>
        /// Swaps the ids of two keys and re-resolves their pins, so each key reads the other's
        /// input property. An unknown id leaves both keys unchanged, and the current press state is
        /// kept.
        /// </summary>
        public void IoRemap(int io1, int io2) {
            lock (m_Lock) {
                var keyOne = m_Keys.FirstOrDefault(k => k.Id == io1);
                var keyTwo = m_Keys.FirstOrDefault(k => k.Id == io2);
                if (keyOne == null || keyTwo == null) return;
                keyOne.Id = io2; keyTwo.Id = io1;
                keyOne.ResetPin(); keyTwo.ResetPin();
            }
        }
        public void OnActivateLog(bool activate, int level) { m_LogActive = activate; }
        /// <summary>
        /// The wrapper is a live view of m_Scenarios; the lock covers only its creation.
        /// </summary>
        public IReadOnlyList<FunctionKeyScenario> Scenarios { get { lock (m_Lock) { return m_Scenarios.AsReadOnly(); } } }

        //==========================================================================================
        // IDisposable Implementation
        //==========================================================================================

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Sets the stop flag, wakes the evaluator so it leaves without waiting out its poll delay,
        /// and completes the queue so the executor's loop ends. It then stops both threads with a
        /// 500 ms timeout and disposes the handles. A repeated call returns at once.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if (m_Disposed) return;
            if (disposing) {
                m_Stopping = true;
                m_Wake.Set();
                m_ExecutionQueue.CompleteAdding();

                if (m_EvaluatorThreadId != -1) {
                    Ion.Framework.Helpers.ThreadManager.GetInstance().StopThread(m_EvaluatorThreadId, 500);
                    m_EvaluatorThreadId = -1;
                }
                if (m_ExecutorThreadId != -1) {
                    Ion.Framework.Helpers.ThreadManager.GetInstance().StopThread(m_ExecutorThreadId, 500);
                    m_ExecutorThreadId = -1;
                }
                m_Wake.Dispose();
                m_ExecutionQueue.Dispose();
            }
            m_Disposed = true;
        }
    }
}
