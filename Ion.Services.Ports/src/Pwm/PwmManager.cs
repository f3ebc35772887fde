/*
 * Keeps one PwmOutput per PWM channel of each started board and drives the hardware through
 * PwmManagerLibWrap. When a board starts, CreatePwmOutput builds its outputs from stored
 * configuration or from a default record. It registers each output in two base-class dictionaries,
 * one keyed by unique Id and one by the BoardInput text, and SetPwm then applies each output to
 * the hardware. When a board stops, its outputs are removed and disposed. Property writes that the
 * base class accepts are also applied through SetPwm, so configuration and hardware stay in step,
 * and both dictionaries are touched under m_LockService.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Ports.Data;
using System.ComponentModel;
using Ion.Services.Core.Common;


namespace Ion.Services.Ports.Pwm
{
    [DisplayName("PwmManager")]
    [Description("This is the Pwm Manager IonService")]
    [ServiceIdentifier("PwmManager")]
    [ServiceVersion("1.0")]
    [HealthCheck("PwmManager", "Pwm Manager", "internalservice", HealthCheckState.unknown)]
    public class PwmManager : BaseMultipleInstanceService<PwmOutput>, IPwmManager, IEventSubscribers
    {
        /// <summary>
        /// Set once CreatePwmOutput has synced the id counter, so the static id counter is raised
        /// from the stored records only once per manager.
        /// </summary>
        private bool m_UpdatedUniqueId;
        private HashSet<string> m_Notifications = new HashSet<string>();

        public PwmManager() : base("pwmoutputmanager", true)
        {
            // Registers Count so the base class exposes it as a component attribute.
            this.AddPropertyRegInfo(nameof(Count));
        }

        /// <summary>
        /// Removes every output of the given board from both dictionaries and disposes it; a board
        /// with no outputs leaves everything unchanged.
        /// </summary>
        private void DeletePwmOutput(BoardInfoBoard BoardId)
        {
            lock (m_LockService)
            {
                // The keys are copied to an array first because removing entries from the
                // dictionary while enumerating its own key collection would throw.
                int[] keys = new int[m_InstanceDictionaryUID.Keys.Count];
                m_InstanceDictionaryUID.Keys.CopyTo(keys, 0);

                foreach (int id in keys)
                {
                    PwmOutput Pwm = m_InstanceDictionaryUID[id];
                    if (Pwm.BoardId == (int)BoardId)
                    {
                        m_InstanceDictionaryUID.Remove(id);
                        // The second dictionary is keyed by the BoardInput text, such as "3:1",
                        // not by Id, so both entries must go to keep the two dictionaries
                        // matching.
                        m_InstanceDictionary.Remove(Pwm.BoardInput);
                        Pwm?.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Registers PWM inputs and outputs.
        /// </summary>
        private bool SetupPwmOutput(BoardInfoBoard boardId, bool isNew)
        {
            // If isNew is false no outputs are created; only the outputs already registered for
            // the board are applied to the hardware again.
            bool success = true;

            if (isNew)
            {
                success = CreatePwmOutput(boardId);
            }

            if (success)
            {
                // Each registered output of the board is applied in turn, under the lock so a
                // concurrent delete cannot change the collection mid-loop.
                lock (m_LockService)
                {
                    foreach (PwmOutput pwm in m_InstanceDictionaryUID.Values)
                    {
                        if (pwm.BoardId == (int)boardId)
                        {
                            SetPwm(pwm);
                        }
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// Creates and registers the PWM outputs of the specified board
        /// </summary>
        /// <param name="BoardId"> Board Id</param>
        /// <returns>Returns true if the outputs were created</returns>
        private bool CreatePwmOutput(BoardInfoBoard BoardId)
        {
            // Any exception, whether from configuration access or from constructing an output, is
            // swallowed and reported as false.
            try
            {
                // The record with id "-1" serves as the template; its BoardId and CpuId are
                // overwritten below before each PwmOutput copies them.
                PwmOutputConfiguration defaultPwmConfig = Configuration.Retrieve<PwmOutputConfiguration>("-1", "PwmOutput", true);
                if (defaultPwmConfig != null)
                {
                    defaultPwmConfig["BoardId"] = (int)BoardId;
                    List<PwmOutputConfiguration> lstPwmConfigInfo = Configuration.RetrieveList<PwmOutputConfiguration>("PwmOutput");
                    // Users are allowed to change the id, get max of existing and update.
                    if (!m_UpdatedUniqueId)
                    {
                        // Raises PwmOutput's static id counter above the largest stored id so that
                        // new outputs don't reuse an id; for example, stored ids 1 to 12 make the
                        // next new id 13.
                        PwmOutput.UpdateMaxUniqueId(lstPwmConfigInfo.Max((x) => x.GetUniqueIdInt()));
                        m_UpdatedUniqueId = true;
                    }

                    // Complete is called only after all outputs are built; an exception before it
                    // leaves the scope uncompleted, so work enlisted in it is rolled back when the
                    // scope is disposed.
                    using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        // boardInput numbers outputs across all CPUs of the board, while pwmIndex
                        // restarts at 0 for each CPU. With 4 outputs on CPU1 and 2 on CPU2, CPU2's
                        // outputs get board inputs 5 and 6 and internal ids 0 and 1.
                        int boardInput = 0;

                        for (BoardInfoCpu cpu = BoardInfoCpu.CPU1; cpu <= BoardInfoCpu.CPU8; cpu++)
                        {
                            BoardInfoBoardCpuInfo boardCpu;
                            boardCpu.BoardId = BoardId;
                            boardCpu.CpuId = cpu;

                            // Set before the inner loop so that every default-built output of this
                            // CPU copies the right CpuId.
                            defaultPwmConfig["CpuId"] = (int)boardCpu.CpuId;

                            int nbOutputs = (int)BoardInfoWrapper.GetNbPwmOutputs(boardCpu);

                            for (int pwmIndex = 0; pwmIndex < nbOutputs; pwmIndex++)
                            {
                                int outputIndex = ++boardInput;
                                PwmOutput pwm = null;

                                // A stored record wins when it has a positive unique id and
                                // matches both the board and this board input; the first match is
                                // used.
                                PwmOutputConfiguration pwmConfiguration = lstPwmConfigInfo.Where(
                                    cfg =>
                                        (cfg.GetUniqueIdInt() > 0) &&
                                        Convert.ToInt32(cfg["BoardId"]) == (int)BoardId &&
                                        Convert.ToInt32(cfg["BoardInput"]) == outputIndex
                                ).FirstOrDefault();

                                // Create from XML
                                if (pwmConfiguration != null)
                                {
                                    pwm = new PwmOutput(pwmConfiguration);
                                }
                                // Create from default
                                if (pwm == null)
                                {
                                    pwm = new PwmOutput(pwmIndex, outputIndex, defaultPwmConfig);
                                }

                                if (pwm != null)
                                {
                                    lock (m_LockService)
                                    {
                                        // Indexer assignment replaces any existing entry with the
                                        // same key instead of throwing, so creating a board's
                                        // outputs again overwrites them.
                                        m_InstanceDictionaryUID[pwm.Id] = pwm;
                                        m_InstanceDictionary[pwm.BoardInput] = pwm;
                                    }
                                }
                            }
                        }

                        transactionScope.Complete();
                    }

                    return true;
                }
            }
            catch { }

            return false;
        }
        
        #region IManager overrides

        /// <summary>
        /// Creates the configuration database from the embedded PwmOutputConfiguration.xml resource
        /// and empties the id dictionary; on failure the health state turns critical with a
        /// database-creation error code.
        /// </summary>
        public override bool InitializeDatabase()
        {
            //Setup Database
            try
            {
                CreateDatabase("PwmOutputConfiguration.xml", "PwmOutputConfiguration", Resource.ResourceManager);
                lock (m_LockService)
                m_InstanceDictionaryUID.Clear();
            }
            catch
            {
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.database_creation_failure);
                return false;
            }
            
            return true;
        }

        public override bool Initialize()
        {
            try
            {
                // Health becomes healthy only when base initialization returns true; a false
                // result or a logged exception both fall through to the critical state below.
                if (base.Initialize())
                {
                    HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.healthy;
                    return true;
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.TRACE_SERVICES, "Initialization error", ex);
            }

            HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
            HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);
            return false;
        }

        public override List<PropertyDescription> SetProperties(List<PropertyDescription> properties)
        {
            // The base class applies the values first. Each result marked ok is then traced to its
            // PwmOutput, either the instance it carries or a lookup by AlternateName, and applied
            // to the hardware so that a new enabled, frequency or duty value takes effect at once.
            List<PropertyDescription> result = base.SetProperties(properties);
            for (int i = 0, c = result.Count; i < c; i++)
            {
                PropertyDescription description = result[i];
                if (description.Status == AttributeStatus.ok)
                {
                    PwmOutput pwm = description.Instance as PwmOutput;
                    if (pwm == null)
                    {
                        GetInstance(description.AlternateName, out pwm);
                    }
                    if (pwm != null)
                    {
                        SetPwm(pwm);
                    }
                }
            }

            return result;
        }

        public override void Shutdown()
        {
            // GetInstance creates the native instance if none exists, so Shutdown always ends with
            // the native side deleted before the base shutdown runs.
            PwmManagerLibWrap PwmManagerInterface = PwmManagerLibWrap.GetInstance();

            if (PwmManagerInterface != null)
            {
                PwmManagerInterface.Dispose();
            }
            
            base.Shutdown();
        }

        public override bool Validate()
        {
            return true;
        }

        public override bool IsServiceEnabled()
        {
            return true;
        }

        #endregion

        #region Properties

        [Property(ComponentAttributeName = "#.count", IsPublic = false, ReadAccess = IonRole.Administrator, HttpServiceName = "io", ServiceName = "PwmManager")]
        public int Count
        {
            // Counts the outputs on the board of the current call, taken from the "tid" binding in
            // the call context; without that binding, outputs of board 0 are counted.
            get
            {
                int nb = 0;
                int boardId = 0;
                
                if (AltetixCallContext.GetInstance()["tid"] != null)
                {
                    boardId = ((IListenerBindingInfo)AltetixCallContext.GetInstance()["tid"]).BoardId;
                }
                lock (m_LockService)
                {
                    foreach (PwmOutput output in m_InstanceDictionaryUID.Values)
                    {
                        if (output.BoardId == boardId)
                        {
                            nb++;
                        }
                    }
                }
                return nb;
            }
        }

        #endregion
        
        #region Internal Events subscriptions
        [EventSubscriber("System/BoardStarted")]
        public void OnCpuStart(Object sender, string topicName, EventArgs e)
        {
            ProfilerHelper.Start("OnCpuStart", "PwmManager");

            // The event arguments carry BoardId and IsNew; IsNew tells whether this board's
            // outputs must be created or only applied again.
            EventManagerArgs args = (EventManagerArgs)e;

            bool isNew = Convert.ToBoolean(args[EventArgsNames.IsNew]);

            int cpuId = Convert.ToInt32(args[EventArgsNames.BoardId]);
            if (cpuId >= 100) //Ignore NetBoard.
            {
                return;
            }

            // The same BoardId argument that was checked as an int above is cast to the board enum
            // here.
            SetupPwmOutput((BoardInfoBoard)args[EventArgsNames.BoardId], isNew);
            
            // Listeners are told the instance list changed only when outputs were created.
            if (isNew)
            {
                args = new EventManagerArgs(GetType().Name);
                EventManager.GetInstance().Fire(this, "System/InstancesUpdated", args);
            }

            ProfilerHelper.Stop("OnCpuStart", "PwmManager");
        }

        [EventSubscriber("System/BoardStopped")]
        public void OnCpuStop(Object sender, string topicName, EventArgs e)
        {
            EventManagerArgs args = (EventManagerArgs)e;

            // The instance list changes on every stop, so the update event is fired
            // unconditionally.
            DeletePwmOutput((BoardInfoBoard)args[EventArgsNames.BoardId]);

            args = new EventManagerArgs(GetType().Name);
            EventManager.GetInstance().Fire(this, "System/InstancesUpdated", args);
        }
        #endregion

        /// <summary>
        /// Applies the state, frequency and duty of a PWM output to the hardware.
        /// </summary>
        public static void SetPwm(PwmOutput Pwm)
        {
            PwmManagerLibWrap pwmManagerInterface = PwmManagerLibWrap.GetInstance();
            BoardInfoBoard board = (BoardInfoBoard)Pwm.BoardId;
            BoardInfoCpu cpu = (BoardInfoCpu)Pwm.CpuId;
            BoardInfoBoardCpuInfo boardCpu = new BoardInfoBoardCpuInfo(board, cpu);

            // An output drives the hardware only when it is enabled and its duty is nonzero, so
            // Enabled true with Duty 0 takes the disable path. Duty is counted per ten thousand,
            // so 2500 stands for 25%.
            if (Pwm.Enabled && Pwm.Duty != 0)
            {
                // InternalId is the channel index within the CPU, not the board-wide BoardInput.
                pwmManagerInterface.PwmManagerSetPwmEnable(boardCpu, (uint)Pwm.InternalId, Pwm.Frequency, Pwm.Duty);
                IonLogger.GetInstance().Log(TraceModule.TRACE_PWM, TraceLevel.ERROR, "Change pwm output: {0}, State: enabled, Frequency: {1}, Duty: {2}.", Pwm.Id, Pwm.Frequency, Pwm.Duty);
                return;
            }

            pwmManagerInterface.PwmManagerSetPwmDisable(boardCpu, (uint)Pwm.InternalId);
            IonLogger.GetInstance().Log(TraceModule.TRACE_PWM, TraceLevel.ERROR, "Change pwm output: {0}, State: disabled.", Pwm.Id);
        }

        /// <summary>
        /// Lists the same two topics and handlers as the EventSubscriber attributes on OnCpuStart
        /// and OnCpuStop.
        /// </summary>
        public override IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            return new List<EventSubscriberAttribute>()
            {
                new EventSubscriberAttribute("System/BoardStarted", OnCpuStart),
                new EventSubscriberAttribute("System/BoardStopped", OnCpuStop)
            }.GetEnumerator();
        }
    }
}
