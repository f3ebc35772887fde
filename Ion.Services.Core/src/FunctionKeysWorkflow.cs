/*
 * Polls the device's function keys and dispatches key-combination scenarios on worker threads. The
 * constructor builds one FunctionKeyState per IO input and instantiates each attributed scenario
 * type whose availability check returns true. After Start, an external caller drives Evaluate,
 * which updates every key under m_ListLock and wakes the evaluator thread. Once no key is held and
 * some key was released, the evaluator offers the longest release delay to each scenario, queues a
 * cloned key snapshot for each that accepts, and resets all keys. A second thread dequeues and
 * runs those instructions, so scenario work does not block key polling.
 */
#region Using Directives

using Ion.Services.Cloud.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Reflection;
using Ion.Common;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Common.Diagnostic;
using Ion.Framework.Security;

#endregion Using Directives

namespace Ion.Services.Core
{
    using Ion.Framework;
    using Ion.Framework.Core;
    using Ion.Services.Core.Haptics;
    using System.Timers;

    public class FunctionKeysWorkflow : IDisposable
    {
        
        /// <summary>
        /// Loop flags read by the two worker threads and set only by Dispose.
        /// </summary>
        private  bool m_StopEvaluatorThread = false;
        /// <summary>
        /// Guarded by m_ListLock; the 6 is only an initial capacity, not a limit.
        /// </summary>
        private List<FunctionKeyState> m_FKState = new List<FunctionKeyState>(6);

        private object m_ListLock = new object();
        /// <summary>
        /// Set by Evaluate after each poll; a wait that times out instead drives the held-key
        /// haptics path.
        /// </summary>
        private AutoResetEvent m_EvaluateResetEvent = new AutoResetEvent(false);

        /// <summary>
        /// Filled once in the constructor; GetScenarioIds and GetScenarioDescription read it under
        /// m_LockObject.
        /// </summary>
        private List<IFunctionKeyScenario> m_FKScenarios = new List<IFunctionKeyScenario>();
        private bool m_StopProcessRunningScenario = false;
        /// <summary>
        /// -1 means the thread was never started, which Dispose checks before stopping it.
        /// </summary>
        private int m_EvaluationThreadId=-1;
        private int m_RunningScenarioThreadId=-1;
        /// <summary>
        /// Hands instructions from the evaluator thread to ProcessRunningScenario.
        /// </summary>
        private SampleBlockingQueue<ScenarioInstruction> m_RunningScenarioQueue = new SampleBlockingQueue<ScenarioInstruction>();
        private object m_LockObject = new object();
        private IonLogger m_Logger=IonLogger.GetInstance();
  
        /// <summary>
        /// Written by OnActivateLog and read in Evaluate and the evaluator loop without locking.
        /// </summary>
        private bool m_LogActive=false;
        private int m_LogLevel=0;

        public FunctionKeysWorkflow()
        {
            BoardInfoBoardCpuInfo boardInfoBoardCpuInfo;
            boardInfoBoardCpuInfo.BoardId = BoardInfoBoard.BIB_APP;
            boardInfoBoardCpuInfo.CpuId = BoardInfoCpu.CPU_NONE;
            var nbIoInputs = BoardInfoWrapper.GetNbIoInputs(boardInfoBoardCpuInfo);
            // On the emulator the board query result is replaced by a fixed count of six keys.
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                nbIoInputs = 6;
            }
            // Key ids run from 1 to the input count, each selecting the pin property built from
            // that id.
            for (int i = 1; i <= nbIoInputs; i++)
            {
                m_FKState.Add(new FunctionKeyState(i));
            }

            // Only types in this assembly that carry BodyCamFunctionKeyScenarioAttribute are
            // considered.
            List<Type> scenarios = Assembly.GetExecutingAssembly().GetTypes().Where(type => Attribute.IsDefined(type, typeof(BodyCamFunctionKeyScenarioAttribute))).ToList();
            foreach (var scenario in scenarios)
            {
                var attributes = Attribute.GetCustomAttribute(scenario, typeof(BodyCamFunctionKeyScenarioAttribute));

                var AvailableFuncName = ((BodyCamFunctionKeyScenarioAttribute)attributes)?.AvailableFunc;

                /// Need check here. For example , the OFFLINE KEY Scenario is only available when offline is activated.
                if (!string.IsNullOrWhiteSpace(AvailableFuncName))
                {
                    // The method is invoked with no target and no arguments, so it must be static;
                    // a type with a blank AvailableFunc is never added.
                    var MethodOfCheckAvailability = scenario.GetMethod(AvailableFuncName);
                    var isAvaiable=Convert.ToBoolean(MethodOfCheckAvailability.Invoke(null, null));
                    if (isAvaiable)
                    {
                        m_FKScenarios.Add(Reflection.CreateInstance(scenario.AssemblyQualifiedName) as IFunctionKeyScenario);
                    }
                }
            }
        }

        public void Start()
        {
            ThreadManager threadManager = ThreadManager.GetInstance();

            // The runner thread is started before the evaluator, so it is already consuming when
            // the first instruction can be queued.
            m_RunningScenarioThreadId = threadManager.GetPoolThread(threadManager.SystemThreadPoolId, "ProcessRunningScenario",
                new ThreadStart(ProcessRunningScenario), true);

            m_EvaluationThreadId = threadManager.GetPoolThread(threadManager.SystemThreadPoolId, "FunctionKeysEvaluator",
                new ThreadStart(FunctionKeysEvaluator), true);
        }

        /// <summary>
        /// Pushes the docking state to every loaded scenario without taking m_LockObject.
        /// </summary>
        public void SetKeyDocker(bool docker_state)
        {
            foreach(var scenario in m_FKScenarios)
            {
                scenario.Docked = docker_state;
            }
        }

        public List<string> GetScenarioIds
        {
            get
            {
                lock (m_LockObject)
                { return m_FKScenarios.Select(x => x.Identifier).ToList(); }
            }
        }
        
        public IFKScenarioDescription GetScenarioDescription(string identifier)
        {
            lock (m_LockObject)
            {
                // Single throws when no scenario, or more than one, has the identifier, so an
                // unknown id surfaces as an exception rather than as the null return.
                var scenario = m_FKScenarios.Single(x => x.Identifier == identifier);
                if (scenario != null)
                {
                    return scenario.GetFKScenarioDescription;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Same lookup without m_LockObject; it also throws on zero or duplicate matches.
        /// </summary>
        public IFunctionKeyScenario GetScenario( string id)
        {
            return m_FKScenarios.Single(x => x.Identifier == id);
        }

        /// <summary>
        /// Swaps the ids of the two keys and re-resolves each pin, e.g. IoRemap(2, 5) makes the key
        /// object that read inputpin_2 read inputpin_5 and the other one read inputpin_2; an id
        /// with no matching key is skipped.
        /// </summary>
        public void IoRemap(int io1, int io2)
        {
            lock (m_ListLock)
            {
                foreach (var fkState in m_FKState.Where(x => x.Id == io1 || x.Id == io2))
                {
                    if (fkState.Id == io1)
                    {
                        fkState.Id = io2;
                    }
                    else
                    {
                        fkState.Id = io1;
                    }
                    fkState.ResetPin();
                }
            }
        }

        public void OnActivateLog(bool activate, int level)
        {
            m_LogActive = activate;
            m_LogLevel = level;
        }

        /// <summary>
        /// Called repeatedly by the owner; each call polls every pin and then wakes
        /// FunctionKeysEvaluator, which does the scenario matching off the caller's thread.
        /// </summary>
        public void Evaluate()
        {

            lock (m_ListLock)
            {
                m_FKState.ForEach(x =>
                {
                    x.UpdateState();
                    if (m_LogActive)
                    {
                        m_Logger.Log(TraceModule.SWI, TraceLevel.Information, string.Format("Functionkey {0}  state: {1}", x.Id ,x.State));
                    }
                });
            }

            // Signalled after the lock is released, so the woken evaluator can take m_ListLock at
            // once.
            m_EvaluateResetEvent.Set();
        }
        
        public void FunctionKeysEvaluator()
        {
            // Makes the held-key haptic play once per combination; it is cleared only when a
            // scenario is queued.
            bool hapticsRunning = false;
            // 250 ms between idle waits; it drops to 10 ms once a wait times out and returns to
            // 250 only after a dispatch.
            int waitTimeout = 250;
            while (!m_StopEvaluatorThread)
            {
                try
                {
                    if (m_EvaluateResetEvent.WaitOne(waitTimeout))
                    {

                        /// Do evaluation here
                        var needToWait = false;
                        var delay = 0d;

                        lock (m_ListLock)
                        {
                            // Takes the largest Delay among released keys, e.g. releases recorded
                            // at 120 and 80 ms give delay 120; any key still pressed sets
                            // needToWait.
                            m_FKState.ForEach(x =>
                            {
                                if (x.State == FKState.pressed)
                                {
                                    needToWait = true;
                                }
                                else if (x.State == FKState.beenpressed)
                                {
                                    if (x.Delay > delay)
                                    {
                                        delay = x.Delay;
                                    }
                                }
                            });
                        }
                        // Nothing is dispatched while any key is held; with every key up, a zero
                        // delay means no release was recorded since the last reset.
                        if (!needToWait)
                        {
                            /// All keys state all been pressed.
                            /// All run all scenatios
                            if (delay > 0)
                            {
                                lock (m_ListLock)
                                {
                                    /// Make a read only copy - we canot free the lock while using it
                                    var readonlyList = m_FKState.AsReadOnly();

                                    // Each accepting scenario gets its own instruction, so one
                                    // release can queue several scenarios.
                                    foreach (var scenario in m_FKScenarios)
                                    {
                                        if (scenario.CanHandle(readonlyList, delay))
                                        {
                                            // Instructions carry clones because ResetState below
                                            // runs before the runner thread reads the states.
                                            var clonedList = new List<FunctionKeyState>();
                                            foreach(var state in readonlyList)
                                            {
                                                clonedList.Add((FunctionKeyState)state.Clone());
                                            }
                                            m_RunningScenarioQueue.Enqueue(new ScenarioInstruction() { Scenario = scenario, KeyStates = clonedList});
                                            hapticsRunning = false;
                                        }
                                    }

                                    // Every key returns to notpressed after a dispatch attempt,
                                    // whether or not any scenario accepted, and the static
                                    // counters are cleared too.
                                    m_FKState.ForEach(x =>
                                    {
                                        x.ResetState();
                                        if (m_LogActive)
                                        {
                                            m_Logger.Log(TraceModule.SWI, TraceLevel.Information, string.Format("Functionkey {0} reset state: {1}", x.Id, x.State));
                                        }
                                    });
                                }
                                waitTimeout = 250;
                            }
                        }
                    }
                    else
                    {
                        /// Do time based evaluation here
                        /// if any of the keys are in pressed state, delayed in pressed time has passed for a configured time then 
                        /// start haptics

                        var needToEvaluate = false;
                        var delay = 0d;
                        lock (m_ListLock)
                        {
                            // Here delay is the largest PressedDelay of the held keys, i.e. the
                            // time since the last poll that read "on".
                            m_FKState.ForEach(x =>
                            {
                                if (x.State == FKState.pressed)
                                {
                                    needToEvaluate = true;
                                    if (x.PressedDelay > delay)
                                    {
                                        delay = x.PressedDelay;
                                    }
                                }
                            });
                        }

                        // While a held combination is accepted by some scenario, the button haptic
                        // starts once; hapticsRunning stops repeats on later 10 ms timeouts.
                        if (needToEvaluate && delay > 0)
                        {
                            var readonlyList = m_FKState.AsReadOnly();
                            foreach (var scenario in m_FKScenarios)
                            {
                                if (scenario.CanHandle(readonlyList, delay))
                                {
                                    if (!hapticsRunning)
                                    {
                                        /// start pressed haptics
                                        HapticsManager.GetInstance().StartHapticsPattern(PredifinedHapticsPattern.ButtonPressed);
                                        hapticsRunning = true;
                                    }
                                }
                            }
                        }
                        waitTimeout = 10;
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are logged and the loop continues, so a failing scenario check
                    // does not end evaluation.
                    m_Logger.Log(TraceModule.SWI, TraceLevel.Information, string.Format("FunctionKeysEvaluator exception {0}", ex));

                }
            }

        }

        private void ProcessRunningScenario()
        {
            while (!m_StopProcessRunningScenario)
            {
                try
                {
                    // Waits at most one second so the stop flag is rechecked when idle; null means
                    // the wait timed out.
                    var scenarioInstruction = m_RunningScenarioQueue.DequeueBlock(1000);
                    if (scenarioInstruction == null)
                    {
                        continue;
                    }
                    // Scenarios run one at a time in queue order; any exception is swallowed so
                    // the runner keeps looping.
                    scenarioInstruction.Scenario.Run(scenarioInstruction.KeyStates);
                }
                catch
                {
                    // No thing to worry about for this message.
                }
            }
        }


        /// <summary>
        /// Each stop flag is set before its thread is stopped, with up to 500 ms allowed for the
        /// evaluator and 1500 ms for the runner.
        /// </summary>
        public void Dispose()
        {
            m_StopEvaluatorThread = true;
            ThreadManager threadManager = ThreadManager.GetInstance();
            if (-1 != m_EvaluationThreadId)
            {
                threadManager.StopThread(m_EvaluationThreadId, 500);
            }

            m_StopProcessRunningScenario = true;
            if (m_RunningScenarioThreadId != -1)
            {
                threadManager.StopThread(m_RunningScenarioThreadId, 1500);
            }
        }

    }


    /// <summary>
    /// Pairs a scenario with the key-state snapshot it is run on.
    /// </summary>
    class ScenarioInstruction
    {
        public IFunctionKeyScenario Scenario;
        public List<FunctionKeyState> KeyStates;
    }
}
