/*
 * Turns raw input-pin readings into key scenarios. The constructor builds one FunctionKeyState per
 * board input and instantiates each attributed scenario type whose availability check passes.
 * Evaluate samples the pins and signals the evaluator thread. Once no key is still down, that
 * thread offers a snapshot to every scenario, queues the matches with cloned key states and resets
 * all states. A second thread runs the queued scenarios, so Run never blocks evaluation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

using Ion.Clearance.Framework.BodyCam.Service;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Services.Core.BodyCamService.FunctionKeyScenarios.Interfaces;
using Ion.Services.Core.BodyCamService.FunctionKeyScenarios.Utils;

namespace Ion.Services.Core.BodyCamService.FunctionKeyScenarios
{
	public class FunctionKeysWorkflow : IDisposable
	{
		private bool m_StopEvaluatorThread;
		/// <summary>
		/// Indexed by position: entry 0 is inputpin_1, and scenarios read fixed positions, so
		/// fkStates[3] starts out as inputpin_4.
		/// </summary>
		private List<FunctionKeyState> m_FKState = new List<FunctionKeyState>(6);
		private List<IFunctionKeyScenario> m_FKScenarios = new List<IFunctionKeyScenario>();

		private object m_ListLock = new object();
		/// <summary>
		/// Set by Evaluate after each sample; the evaluator waits on it with a timeout so it can
		/// also poll held keys.
		/// </summary>
		private AutoResetEvent m_EvaluateResetEvent = new AutoResetEvent(false);
		private int m_EvaluationThreadId = -1;
		private bool m_HapticOnButtonPressed;

		private SampleBlockingQueue<ScenarioInstruction> m_RunningScenarioQueue = new SampleBlockingQueue<ScenarioInstruction>();
		private int m_RunningScenarioThreadId = -1;
		private bool m_StopProcessRunningScenario;

		private bool m_LogActive;
		private int m_LogLevel;
		private object m_LockObject = new object();
		private ILogger m_Logger = IonLogger.GetInstance();
		private readonly IHapticFacade m_HapticFacade;

		public FunctionKeysWorkflow(IHapticFacade hapticFacade, bool hapticOnButtonPressed)
		{
			m_HapticFacade = hapticFacade;
			m_HapticOnButtonPressed = hapticOnButtonPressed;
			
			int nbIo = (int)BoardInfoWrapper.GetNbIoInputs(new BoardInfoBoardCpuInfo { BoardId = BoardInfoBoard.Board0, CpuId = BoardInfoCpu.NotSet });
			if (ConfigurationSettings.GetInstance().IsEmulator)
				nbIo = 6;
			// Ids start at 1 to match the pin names from inputpin_1 upward.
			for (int idx = 1; idx <= nbIo; idx++)
			{
				m_FKState.Add(new FunctionKeyState(idx, hapticFacade, m_HapticOnButtonPressed));
			}

			foreach (var type in Assembly.GetExecutingAssembly().GetTypes().Where(type => Attribute.IsDefined(type, typeof(BodyCamFunctionKeyScenarioAttribute))))
			{
				var availableFunc = (((BodyCamFunctionKeyScenarioAttribute) Attribute.GetCustomAttribute(type, typeof(BodyCamFunctionKeyScenarioAttribute))))?.AvailableFunc;
				// Types without an AvailableFunc are never instantiated. The named method must be
				// public, static and parameterless, since GetMethod finds it and it is invoked
				// with no target and no arguments.
				if (!string.IsNullOrWhiteSpace(availableFunc))
				{
					var res = type.GetMethod(availableFunc).Invoke(null, null);
					if (Convert.ToBoolean(res))
					{
						var scenario = Reflection.CreateInstance(type.AssemblyQualifiedName) as IFunctionKeyScenario;
						m_FKScenarios.Add(scenario);
					}
				}
			}
		}

		public void Start()
		{
			var thManager = ThreadManager.GetInstance();
			// The scenario runner starts before the evaluator, so a consumer exists before any
			// instruction is queued.
			m_RunningScenarioThreadId = thManager.GetPoolThread(thManager.SystemThreadPoolId, "ProcessRunningScenario", ProcessRunningScenario);

			m_EvaluationThreadId = thManager.GetPoolThread(thManager.SystemThreadPoolId, "FunctionKeysEvaluator", FunctionKeysEvaluator);
		}

		public void SetKeyDocker(bool docker_state)
		{
			foreach (var scenario in m_FKScenarios)
			{
				scenario.Docked = docker_state;
			}
		}

		public List<string> GetScenarioIds
		{
			get
			{
				lock (m_LockObject)
				{
					return m_FKScenarios.Select(x => x.Identifier).ToList();
				}
			}
		}

		public IFKScenarioDescription GetScenarioDescription(string identifier)
		{
			lock (m_LockObject)
			{
				// SingleOrDefault returns null for an unknown identifier but throws if two
				// scenarios share one.
				var fk = m_FKScenarios.SingleOrDefault(x => x.Identifier == identifier);
				if (fk != null)
					return fk.GetFKScenarioDescription;
			}

			return null;
		}

		public IFunctionKeyScenario GetScenario(string id)
		{
			// Unlike GetScenarioDescription, this throws when no scenario, or more than one, has
			// the id.
			return m_FKScenarios.Single(x => x.Identifier == id);
		}

		public void IoRemap(int io1, int io2)
		{
			lock (m_ListLock)
			{
				// Swaps the two Ids but leaves list positions alone, so a scenario reading a fixed
				// position now sees the other pin. Example: IoRemap(3, 4) makes index 2 read
				// inputpin_4 and index 3 read inputpin_3, after ResetPin rebinds each one.
				foreach (var fk in m_FKState.Where(x => x.Id == io1 || x.Id == io2))
				{
					if (fk.Id == io1)
						fk.Id = io2;
					else
						fk.Id = io1;
					fk.ResetPin();
				}
			}
		}

		public void OnActivateLog(bool activate, int level)
		{
			m_LogActive = activate;
			m_LogLevel = level;
		}

		public void Evaluate()
		{
			lock (m_ListLock)
			{
				m_FKState.ForEach(x =>
				{
					x.UpdateState();
					if (m_LogActive)
					{
						m_Logger.Log(TraceModule.TRACE_MODULE_APPLICATION, TraceLevel.TRACE_LEVEL_INFO, $"Functionkey {x.Id}  state: {x.State}");
					}
				});
			}

			m_EvaluateResetEvent.Set();
		}

		public void FunctionKeysEvaluator()
		{
			bool scenarioHapticSent = false;
			// 250 ms between checks while idle, dropped to 10 ms after a timeout so held keys are
			// polled finely.
			int eventDelay = 250;
			while (!m_StopEvaluatorThread)
			{
				try
				{
					if (m_EvaluateResetEvent.WaitOne(eventDelay))
					{
						bool needToWait = false;
						double delay = 0;
						lock (m_ListLock)
						{
							m_FKState.ForEach(x =>
							{
								// A key still down means the gesture is unfinished; the return
								// only skips that key, and needToWait still blocks dispatch.
								if (x.State == FKState.pressed)
								{
									needToWait = true;
									return;
								}

								if (x.State == FKState.beenpressed)
								{
									// The largest release delay among released keys is the one
									// handed to every scenario.
									if (x.Delay > delay)
										delay = x.Delay;
								}
							});
						}

						if (needToWait == false && delay > 0)
						{
							lock (m_ListLock)
							{
								// Scenarios see a read-only view, and each match is queued with
								// cloned states so Run sees them as they were before the reset
								// below.
								var currentFKState = m_FKState.AsReadOnly();
								foreach (var scenario in m_FKScenarios)
								{
									if (scenario.CanHandle(currentFKState, delay))
									{
										var keyStates = new List<FunctionKeyState>();
										foreach (var fkState in currentFKState)
										{
											keyStates.Add((FunctionKeyState)fkState.Clone());
										}
										m_RunningScenarioQueue.Enqueue(new ScenarioInstruction { Scenario = scenario, KeyStates = keyStates });
										// A dispatched match re-arms the workflow-level hold
										// haptic for the next gesture.
										scenarioHapticSent = false;
									}
								}

								m_FKState.ForEach(x =>
								{
									// Every key, including the static counters, is reset after
									// each dispatch attempt, whether or not a scenario matched.
									x.ResetState();
									if (m_LogActive)
									{
										m_Logger.Log(TraceModule.TRACE_MODULE_APPLICATION, TraceLevel.TRACE_LEVEL_INFO, $"Functionkey {x.Id} reset state: {x.State}");

									}
								});
							}
							eventDelay = 250;
						}
					}
					else
					{
						bool needToEvaluate = false;
						double delay = 0;
						lock (m_ListLock)
						{
							m_FKState.ForEach(x =>
							{
								// Timeout path: no new sample arrived, so each held key is
								// measured by the time since its last 'on' reading.
								if (x.State == FKState.pressed)
								{
									needToEvaluate = true;
									if (x.PressedDelay > delay)
										delay = x.PressedDelay;
								}
							});
						}

						if (needToEvaluate && delay > 0)
						{
							var currentFKState = m_FKState.AsReadOnly();
							foreach (var scenario in m_FKScenarios)
							{
								// CanHandle is called here for its side effects, which let hold
								// scenarios send their haptic while the key is held; its result
								// only gates the single workflow haptic below.
								if (scenario.CanHandle(currentFKState, delay))
								{
									if (!scenarioHapticSent)
									{
										if (m_HapticOnButtonPressed)
										{
											m_HapticFacade?.StartHapticsPattern(PredifinedHapticsPattern.ButtonPressed);
										}
										scenarioHapticSent = true;
									}
								}
							}
						}
						eventDelay = 10;
					}
				}
				catch (Exception ex)
				{
					m_Logger.Log(TraceModule.TRACE_MODULE_APPLICATION, TraceLevel.TRACE_LEVEL_INFO, $"FunctionKeysEvaluator exception {ex}");
				}
			}
		}

		private void ProcessRunningScenario()
		{
			while (!m_StopProcessRunningScenario)
			{
				try
				{
					// A null result is skipped, and the loop rechecks the stop flag between
					// dequeues.
					var scenarioInstruction = m_RunningScenarioQueue.DequeueBlock(1000);
					if (scenarioInstruction != null)
					{
						// Runs on this thread with cloned states, so the evaluator can keep
						// resetting the live states in the meantime.
						scenarioInstruction.Scenario.Run(scenarioInstruction.KeyStates);
					}
				}
				catch (Exception ex)
				{
					m_Logger.Log(TraceModule.TRACE_MODULE_SERVICE, TraceLevel.TRACE_LEVEL_ERROR, $" ProcessRunningScenario exception: {ex}");
				}
			}
		}

		public void Dispose()
		{
			// The evaluator is stopped first, so it stops queuing before the runner is stopped.
			m_StopEvaluatorThread = true;
			var thManager = ThreadManager.GetInstance();
			if (-1 != m_EvaluationThreadId)
			{
				thManager.StopThread(m_EvaluationThreadId, 500);
				m_EvaluationThreadId = -1;
			}

			m_StopProcessRunningScenario = true;
			if (m_RunningScenarioThreadId != -1)
			{
				thManager.StopThread(m_RunningScenarioThreadId, 1500);
				m_RunningScenarioThreadId = -1;
			}
		}
	}

	/// <summary>
	/// Pairs a matched scenario with the key states cloned at match time.
	/// </summary>
	internal class ScenarioInstruction
	{
		public IFunctionKeyScenario Scenario;
		public List<FunctionKeyState> KeyStates;
	}
}
