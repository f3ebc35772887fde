/*
 * Tracks output relays per board and drives their physical open or closed state through a native
 * I/O library. A board start event creates or reloads one relay per board output from stored
 * configuration, then pushes each relay's state to hardware; a board stop event drops that board's
 * relays. Relays live in two dictionaries guarded by m_LockService, one keyed by numeric unique ID
 * and one by relay ID string, and both must be updated together. Internal state change events are
 * matched to a relay, tagged as initial or not, and republished on the public topic. A
 * board-relative output number becomes a CPU and CPU-local output by summing the outputs of the
 * present CPUs in order.
 */
using System;
using System.Linq;
using Ion.Services.Ports.Data;
using System.ComponentModel;
using System.Collections.Generic;
using Ion.Framework.Core;
using Ion.Framework;
using System.Transactions;
using Ion.Framework.Logging;
using System.Runtime.InteropServices;
using System.Security;
using Ion.Framework.Service;
using Ion.Services.Ports.IO;
using Ion.Framework.Helpers;
using Ion.Framework.Interfaces;
using Ion.Services.Core.Common;

namespace Ion.Services.Ports.IO
{
    /// <summary>
    /// Class managing the output relay states of the boards
    /// </summary>
    [DisplayName("IOManager")]
    [Description("This is the I/O Manager IonService")]
    [ServiceIdentifier("IOManager")]
    [ServiceVersion("1.0")]
    [HealthCheck("IOManager", "IO Manager", "internalservice", HealthCheckState.healthy)]
    public class IOManager : BaseMultipleInstanceService<OutputRelay>, IIOManager, IEventSubscribers
    {
        #region Variables
        /// <summary>
        /// Set after the first successful raise of the shared maximum unique ID, so the stored
        /// configuration list is scanned for that maximum only once while the service runs.
        /// </summary>
        private bool m_UpdatedUniqueId = false;
        /// <summary>
        /// Identifiers of relays that have already had a state change republished; the first event
        /// for an identifier is flagged initial and later ones are not.
        /// </summary>
        private HashSet<string> m_Notifications = new HashSet<string>();
        #endregion

        #region constructors
        public IOManager()
            : base("outputrelaymanager", true) //AddPropertyRegInfo is used to manage NVconfiguration read and write of all property with Persist=True
        {
            AddPropertyRegInfo("Count");
        }

        #endregion

        #region Public functions

        /// <summary>
        /// Removes every relay of the given board from both dictionaries and disposes it, all under
        /// the service lock. The keys are copied into an array first because removing entries while
        /// enumerating the dictionary itself would throw.
        /// </summary>
        private void DeleteOutputRelay(BoardInfoBoard BoardId)
        {
            lock (m_LockService)
            {
                IDisposable disposableOR = null;

                var keys = new int[m_InstanceDictionaryUID.Keys.Count];
                m_InstanceDictionaryUID.Keys.CopyTo(keys, 0);

                foreach (int uid in keys)
                {
                    OutputRelay or = m_InstanceDictionaryUID[uid];
                    if (or.BoardId == (int)BoardId)
                    {
                        m_InstanceDictionaryUID.Remove(uid);
                        m_InstanceDictionary.Remove(or.OutputRelayId);

                        // Dispose at the end to unsubscribe subscribers and not break the iterator
                        disposableOR = or;

                        if (disposableOR != null)
                        {
                            disposableOR.Dispose();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates the board's relays when isNew is true, then, only if that worked, sends each
        /// relay of that board its stored state to hardware (open stays open, any other state
        /// becomes closed). For an existing board nothing is recreated, so the state push alone
        /// restores the outputs. Returns false only when creation failed.
        /// </summary>
        private bool SetupOutputRelay(BoardInfoBoard boardId, bool isNew)
        {
            bool setupSuccessful = true;

            if (isNew)
            {
                setupSuccessful = CreateOutputRelay(boardId);
            }

            if (setupSuccessful)
            {
                OutputRelayState initState;
                // The lock is held across the native calls in SetRelayState so the dictionary
                // cannot change while it is being enumerated.
                lock (m_LockService)
                {
                    //Init
                    foreach (var outputRelay in m_InstanceDictionaryUID.Values)
                    {
                        if (outputRelay.BoardId == (int)boardId)
                        {
                            initState = OutputRelayState.OUTPUT_RELAY_CLOSED;
                            if (outputRelay.State == Ion.Services.Ports.OutputRelayState.open)
                            {
                                // Set the Relay state
                                initState = OutputRelayState.OUTPUT_RELAY_OPEN;
                            }
                            SetRelayState(outputRelay, initState);
                        }
                    }
                }
            }

            return setupSuccessful;
        }

        /// <summary>
        /// Builds one relay per output of the board: an output reuses its stored configuration when
        /// one exists, otherwise it gets a new relay built from the shared template configuration.
        /// Returns false when the template is missing or any step throws; relays already added to
        /// the dictionaries before an exception stay there.
        /// </summary>
        private bool CreateOutputRelay(BoardInfoBoard BoardId)
        {
            bool retVal = true;

            try
            {
                BoardInfoBoardCpuInfo board = new BoardInfoBoardCpuInfo(BoardId, BoardInfoCpu.Default);
                // Output count read with the default CPU selector; the loop below numbers outputs
                // from 0 to this count minus one, the same board-relative numbers
                // GetCpuAndCpuOutputNo later splits across CPUs.
                int noOutputs = (int)BoardInfoWrapper.GetNbIoOutputs(board);

                // The "-1" entry is the template new relays are built from; a null result ends
                // with false and no relays created.
                OutputRelayConfiguration cfgList = Configuration.Retrieve<OutputRelayConfiguration>("-1", "OutputRelay", true);



                if (cfgList != null)
                {
                    //Add the BoardID to the list
                    cfgList["BoardId"] = (int)board.BoardId;

                    List<OutputRelayConfiguration> outputList = Configuration.RetrieveList<OutputRelayConfiguration>("OutputRelay");
                    //Only update UID config entry once. If other instances are added while service is running, their respective
                    //Entry will be taken into account
                    if(!m_UpdatedUniqueId)
                    {
                        // Raises the shared maximum so new relays get IDs above every stored one.
                        // An empty list makes Max throw, which the catch turns into a false result
                        // with the flag still unset.
                        OutputRelay.UpdateMaxUniqueId(outputList.Max(by => by.GetUniqueIdInt()));
                        m_UpdatedUniqueId = true;
                    }

                    // Complete is reached only after every output has been processed; an exception
                    // skips it, so the ambient transaction is not committed.
                    using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required))
                    {
                        for (int outNo = 0; outNo < noOutputs; ++outNo)
                        {
                            OutputRelay outputRelay = null;

                            // 1.Look if the outputRelay exist
                            OutputRelayConfiguration cfg = outputList.Where(config => (
                                    config.GetUniqueIdInt() > 0 &&
                                    Convert.ToInt32(config["BoardId"]) == (int)board.BoardId &&
                                    Convert.ToInt32(config["InternalId"]) == outNo)
                                ).FirstOrDefault();

                            // 2.If it exist create an outputRelay based on its uniqueid
                            if (cfg != null)
                            {
                                outputRelay = new OutputRelay(cfg);
                            }

                            // 3.If it does not exist Create the outputRelay
                            if (outputRelay == null)
                            {
                                outputRelay = new OutputRelay(outNo, cfgList);
                            }

                            // 4.Add the outputRelay
                            if (outputRelay != null)
                            {
                                lock (m_LockService)
                                {
                                    // Both dictionaries must hold the same relay so lookups by
                                    // unique ID and by relay ID agree; assigning by index replaces
                                    // any relay already stored under the same key.
                                    m_InstanceDictionaryUID[outputRelay.Id] = outputRelay;
                                    m_InstanceDictionary[outputRelay.OutputRelayId] = outputRelay;

                                    // This must not be persisted
                                    if (BoardInfoWrapper.GetBoardType(BoardId) == BoardInfoBoardType.BOARD_TYPE_IPE)
                                    {
                                        // IPE boards always start with their relays open, whatever
                                        // the stored configuration says.
                                        outputRelay.State = Ion.Services.Ports.OutputRelayState.open;
                                    }
                                }
                            }
                        }

                        ts.Complete();
                    }
                }
                else
                {
                    retVal = false;
                }
            }
            catch
            {
                retVal = false;
            }

            return retVal;
        }
        #endregion

        #region Service Functions

        /// <summary>
        /// Creates the configuration store from the embedded resource and empties the unique ID
        /// dictionary. Any exception marks the service critical with a database creation error code
        /// and returns false.
        /// </summary>
        public override bool InitializeDatabase()
        {
            try
            {
                // Create DB
                CreateDatabase("OutputRelayConfiguration.xml", "OutputRelayConfiguration", Resource.ResourceManager);

                lock (m_LockService)
                {
                    // Clean UID list
                    m_InstanceDictionaryUID.Clear();
                }
            }
            catch
            {
                HealthCheckManager.GetInstance()[this.Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(this.Description.Identifier, HealthCheckErrorCode.database_creation_failure);
                return false;
            }

            return true;
        }

        /// <summary>
        /// The boot handler is attached only when the default board is an IPE, and Shutdown
        /// detaches it under the same test. Health becomes healthy only when base initialization
        /// returns true; a false result or an exception marks it critical with an initialization
        /// error code.
        /// </summary>
        public override bool Initialize()
        {
            try
            {
                //Register for boot notification for this camera
                if (BoardInfoWrapper.GetBoardType(BoardInfoBoard.DEFAULT) == BoardInfoBoardType.BOARD_TYPE_IPE)
                {
                    BoardInfoWrapper.OnSystemBooted += BoardInfoWrapper_OnSystemBooted;
                }

                if (base.Initialize())
                {
                    HealthCheckManager.GetInstance()[this.Description.Identifier] = HealthCheckState.healthy;
                    return true;
                }
            }
            catch (Exception e)
            {
                this.m_Logger.Log(TraceModule.ALTETIX_ALL, "Initialization error", e);
            }

            HealthCheckManager.GetInstance()[this.Description.Identifier] = HealthCheckState.critical;
            HealthCheckManager.GetInstance().AddErrorCode(this.Description.Identifier, HealthCheckErrorCode.initialization);
            return false;
        }

        public override List<PropertyDescription> SetProperties(List<PropertyDescription> properties)
        {
            // The base class applies all properties first; relays are then pushed to hardware from
            // their updated State.
            List<PropertyDescription> outputProperties = base.SetProperties(properties);

            for (int i = 0, n = outputProperties.Count; i < n; i++)
            {
                PropertyDescription prop = outputProperties[i];

                if (prop.Status == AttributeStatus.ok)
                {
                    OutputRelay outputRelay = prop.Instance as OutputRelay;
                    // Wait for all changes to be set to read & change the relay
                    if (outputRelay == null)
                        GetInstance(prop.AlternateName, out outputRelay);

                    if (outputRelay != null)
                    {
                        // Each ok property triggers one push, so a relay touched by three
                        // properties is written to hardware three times, each time with its final
                        // state.
                        OutputRelayState initState = OutputRelayState.OUTPUT_RELAY_CLOSED;
                        if (outputRelay.State == Ion.Services.Ports.OutputRelayState.open)
                        {
                            // Set the Relay state
                            initState = OutputRelayState.OUTPUT_RELAY_OPEN;
                        }

                        SetRelayState(outputRelay, initState);
                    }
                }
            }

            return outputProperties;
        }

        /// <summary>
        /// The native instance is deleted before the base shutdown runs.
        /// </summary>
        public override void Shutdown()
        {
            //unregister boot notification 
            if (BoardInfoWrapper.GetBoardType(BoardInfoBoard.DEFAULT) == BoardInfoBoardType.BOARD_TYPE_IPE)
            {
                BoardInfoWrapper.OnSystemBooted -= BoardInfoWrapper_OnSystemBooted;
            }

            IOManagerLibWrap wrapper = IOManagerLibWrap.GetInstance();
            if (wrapper != null)
            {
                wrapper.Dispose();
            }

            base.Shutdown();
        }

        public override bool Validate()
        {
            return true;
        }

        /// <summary>
        /// The service is enabled when either of the two relay features is supported by the
        /// product.
        /// </summary>
        public override bool IsServiceEnabled()
        {
            IProductManager pm = ProductManager.GetInstance();

            return ((pm.IsFeatureSupported("output.relay") == true) || (pm.IsFeatureSupported("ip.camera.output.relay") == true));
        }
        #endregion

        #region Public Properties

        [Property(ComponentAttributeName = "#.count", IsPublic = false, ReadAccess = IonRole.User, ServiceName = "IOManager", HttpServiceName = "io")]
        public int Count
        {
            // Counts relays on the caller's board, read from the listener binding stored under
            // "tid" in the call context; with no binding the count is for board 0. Example: relays
            // on boards 0, 0 and 1 give 2 for a caller without a binding.
            get
            {
                int iCounter = 0;
                int boardId = 0;

                //getting the current boardId
                if (AltetixCallContext.GetInstance()["tid"] != null)
                {
                    boardId = ((IListenerBindingInfo)AltetixCallContext.GetInstance()["tid"]).BoardId;
                }

                lock (m_LockService)
                {
                    foreach (OutputRelay ds in m_InstanceDictionaryUID.Values)
                    {
                        if (ds.BoardId == boardId)
                        {
                            iCounter++;
                        }
                    }
                }

                return iCounter;
            }
        }
        #endregion

        #region 'Events'

        /// <summary>
        /// On boot, the relay with ID "1:0" is set to closed; because State is set just before the
        /// check, the closed state is always the one pushed to hardware. If no relay has that ID,
        /// nothing happens.
        /// </summary>
        private void BoardInfoWrapper_OnSystemBooted()
        {
            OutputRelay Relay = null;
            if (m_InstanceDictionary.TryGetValue("1:0", out Relay) == true)
            {

                Relay.State = Ion.Services.Ports.OutputRelayState.closed;
                OutputRelayState initState = OutputRelayState.OUTPUT_RELAY_CLOSED;
                if (Relay.State == Ion.Services.Ports.OutputRelayState.open)
                {
                    // Set the Relay state
                    initState = OutputRelayState.OUTPUT_RELAY_OPEN;
                }
                SetRelayState(Relay, initState);
            }
        }

        [EventSubscriber(EventTopicNames.BOARD_STARTED)]
        public void OnCpuStart(object sender, string topicName, EventArgs e)
        {
            ProfilerHelper.Start("OnCpuStart", "IOManager");
            EventManagerArgs evtArgs = e as EventManagerArgs;

            bool isNew = Convert.ToBoolean(evtArgs[EventArgsNames.IsNew]);

            if (Convert.ToInt32(evtArgs[EventArgsNames.BoardId]) >= 100)
            {
                // Simulated board, ignore!
                return;
            }

            SetupOutputRelay((BoardInfoBoard)evtArgs[EventArgsNames.BoardId], isNew);

            //We want to update the BWT For setting porpouse
            if (isNew)
            {
                evtArgs = new EventManagerArgs(GetType().Name);
                EventManager.GetInstance().Fire(this, EventTopicNames.INSTANCES_UPDATED, evtArgs);
            }
            ProfilerHelper.Stop("OnCpuStart", "IOManager");
        }

        [EventSubscriber(EventTopicNames.BOARD_STOPPED)]
        public void OnCpuStop(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs evtArgs = e as EventManagerArgs;
            DeleteOutputRelay((BoardInfoBoard)evtArgs[EventArgsNames.BoardId]); // Delete all outputs on this board!!
            //We want to update the BWT For setting porpouse
            evtArgs = new EventManagerArgs(GetType().Name);
            EventManager.GetInstance().Fire(this, EventTopicNames.INSTANCES_UPDATED, evtArgs);
        }

        [EventSubscriber(EventTopicNames.OUTPUT_RELAY_STATECHANGE_INTERNAL)]
        public void StateChange(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs evtArgs = e as EventManagerArgs;
            EventManagerArgs sendArgs = e as EventManagerArgs;
            bool sendEvent = false;
            OutputRelay Relay = null;

            // Sources not starting with "outputrelay" carry three '/'-separated segments, each
            // holding its number as the second '_'-separated part: for example "a_1/b_0/c_3" gives
            // board 1, CPU 0 and CPU output 3.
            if (!evtArgs.Source.StartsWith("outputrelay"))
            {
                // Kernel uses a specific source naming for this
                string[] source = evtArgs.Source.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                int kernelBoardId = Convert.ToInt32(source[0].Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries)[1]);
                int kernelCpuId = Convert.ToInt32(source[1].Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries)[1]);
                int kernelOutputId = Convert.ToInt32(source[2].Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries)[1]);

                lock (m_LockService)
                {
                    foreach (KeyValuePair<int, OutputRelay> pair in m_InstanceDictionaryUID)
                    {
                        if (pair.Value.BoardId == kernelBoardId)
                        {
                            BoardInfoCpu cpuId;
                            uint internalRelayId;
                            // A relay matches when its board-relative InternalId maps to the same
                            // CPU and CPU output; the republished args are a copy using the
                            // relay's string form as source.
                            if (IOManager.GetCpuAndCpuOutputNo((BoardInfoBoard)kernelBoardId, (uint)pair.Value.InternalId, out cpuId, out internalRelayId) &&
                                ((int)cpuId == kernelCpuId) && (internalRelayId == kernelOutputId))
                            {
                                sendArgs = new EventManagerArgs(evtArgs, pair.Value.ToString());
                                Relay = pair.Value;
                                sendEvent = true;
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                // A source without ':' gets ":0" appended, and the second '_'-separated part is
                // the relay ID key: "outputrelay_1" becomes "outputrelay_1:0" and key "1:0". When
                // nothing is appended, sendArgs is the incoming args object itself, so the flag
                // below is written into it.
                if (evtArgs.Source.IndexOf(':') == -1)
                {
                    sendArgs = new EventManagerArgs(evtArgs, evtArgs.Source + ":0");
                }

                string[] source = sendArgs.Source.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
                if (m_InstanceDictionary.ContainsKey(source[1]))
                {
                    Relay = m_InstanceDictionary[source[1]];
                    sendEvent = true;
                }
            }

            if (sendEvent == true)
            {
                string identifier = Relay.ToString();
                // Identifiers are only ever added to m_Notifications, so only the first event for
                // a relay identifier during the service's lifetime is flagged initial.
                if (m_Notifications.Contains(identifier) == false)
                {
                    // Set the initial flag to true because we don't want any subscriber to send us back a state.
                    sendArgs.Args.Add("initial", true);
                    m_Notifications.Add(identifier);
                }
                else
                {
                    // Not initial because we have already seen it
                    sendArgs.Args.Add("initial", false);
                }

                // The event is sent both through the event manager and through the service's own
                // fired-event hook, with the sender cast to string.
                topicName = EventTopicNames.OUTPUT_RELAY_STATECHANGE;
                EventManager.GetInstance().Fire((string)sender, topicName, sendArgs);
                RaiseOnEventFired((String)sender, topicName, sendArgs);
            }
        }

        #endregion

        #region utilities
        /// <summary>
        /// Maps a board-relative output number to a CPU and its local output by walking CPU 0 to 7,
        /// skipping absent CPUs and summing their output counts. Example: CPU 0 and CPU 1 with 4
        /// outputs each turn board output 5 into CPU 1, output 1 (5 is not below 4, then 5 is below
        /// 8, and 5 minus 4 is 1). Returns false, leaving ANY and uint.MaxValue, when the number is
        /// past all outputs.
        /// </summary>
        public static bool GetCpuAndCpuOutputNo(
            BoardInfoBoard Board,
            uint BoardOutput,
            out BoardInfoCpu Cpu,
            out uint CpuOutput)
        {
            bool foundCpu = false;
            uint Sum = 0;
            Cpu = BoardInfoCpu.ANY; // Invalid value
            CpuOutput = uint.MaxValue; // Invalid value: do not try to find something that don't exist please!

            BoardInfoBoardCpuInfo CPUInfo = new BoardInfoBoardCpuInfo(Board, BoardInfoCpu.CPU_ID_0);

            // The loop stops as soon as a CPU is found and walks CPU_ID_0 to CPU_ID_7 as a plain
            // integer range.
            for (int CpuId = (int)BoardInfoCpu.CPU_ID_0; (CpuId <= (int)(BoardInfoCpu.CPU_ID_7)) && (foundCpu == false); CpuId++)
            {
                CPUInfo.CpuId = (BoardInfoCpu)CpuId;

                if (BoardInfoWrapper.IsCpuPresent(CPUInfo))
                {
                    uint Outputs = BoardInfoWrapper.GetNbIoOutputs(CPUInfo);
                    if (BoardOutput < (Sum + Outputs))
                    {
                        foundCpu = true;

                        Cpu = CPUInfo.CpuId;
                        CpuOutput = BoardOutput - Sum;
                    }
                    else
                    {
                        Sum += Outputs;
                    }
                }
            }

            return foundCpu;
        }
        #endregion

        #region Private functions

        /// <summary>
        /// Maps the relay's InternalId to a CPU and local output and writes the given state through
        /// the native wrapper; a relay that cannot be mapped is only logged.
        /// </summary>
        private void SetRelayState(OutputRelay Relay, OutputRelayState State)
        {
            // Relays are special. Their init must be done after changing of any property.
            IOManagerLibWrap wrapper = IOManagerLibWrap.GetInstance();
            BoardInfoBoard Board = (BoardInfoBoard)Relay.BoardId;
            BoardInfoCpu cpuId; uint cpuOutput;
            if (GetCpuAndCpuOutputNo(Board, (uint)Relay.InternalId, out cpuId, out cpuOutput))
            {
                wrapper.IOManagerSetIOOutputState(new BoardInfoBoardCpuInfo(Board, cpuId), cpuOutput, State);
                m_Logger.Log(TraceModule.ALTETIX_OUTPUT_RELAY, TraceLevel.INFO, "Change Output Relay: {0} to {1}.", Relay.Id, Relay.State.ToString());
            }
            else
            {
                m_Logger.Log(TraceModule.ALTETIX_OUTPUT_RELAY, TraceLevel.INFO, "Output Relay: {0} on board {1} {2} does not exists.", Relay.Id, Board, Relay.InternalId);
            }
        }
        #endregion

        /// <summary>
        /// Lists the same three topics and handlers as the EventSubscriber attributes on the
        /// methods above.
        /// </summary>
        public override IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            return new List<EventSubscriberAttribute>
            {
                new EventSubscriberAttribute(EventTopicNames.BOARD_STARTED, OnCpuStart),
                new EventSubscriberAttribute(EventTopicNames.BOARD_STOPPED, OnCpuStop),
                new EventSubscriberAttribute(EventTopicNames.OUTPUT_RELAY_STATECHANGE_INTERNAL, StateChange)
            }.GetEnumerator();
        }
    }

    /// <summary>
    /// Holds one process-wide native I/O manager handle behind a lazily created singleton; each
    /// wrapper call passes that handle to the native library.
    /// </summary>
    internal class IOManagerLibWrap : IDisposable
    {
        #region External methods

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true), SuppressUnmanagedCodeSecurity]
        private static extern IntPtr IOManagerCreateInstance();

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true), SuppressUnmanagedCodeSecurity]
        private static extern void IOManagerDeleteInstance(IntPtr instance);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true), SuppressUnmanagedCodeSecurity]
        private static extern InputPinState IOManagerGetIOInputState(IntPtr instance, BoardInfoBoard Board, BoardInfoCpu Cpu, uint inputNumber);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true), SuppressUnmanagedCodeSecurity]
        private static extern OutputRelayState IOManagerGetIOOutputState(IntPtr instance, BoardInfoBoard Board, BoardInfoCpu Cpu, uint inputNumber);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true), SuppressUnmanagedCodeSecurity]
        private static extern int IOManagerSetIOOutputState(IntPtr instance, BoardInfoBoard Board, BoardInfoCpu Cpu, uint inputNumber, OutputRelayState NewState);

        #endregion

        #region Management

        /// <summary>
        /// The first call creates both the managed wrapper and the native instance; later calls
        /// return the same wrapper.
        /// </summary>
        public static IOManagerLibWrap GetInstance()
        {
            if (m_Singleton == null)
            {
                // Initialize managed pointer
                m_Singleton = new IOManagerLibWrap();

                // Now it's full of potential NRE!!
                m_UnmanagedManager = IOManagerCreateInstance();
            }

            return m_Singleton;
        }

        #endregion

        #region .NET objects

        /// <summary>
        /// Static handle shared by all callers; zero means no native instance exists.
        /// </summary>
        private static IntPtr m_UnmanagedManager = System.IntPtr.Zero;

        #endregion

        #region Singletons

        private static IOManagerLibWrap m_Singleton = null;

        #endregion

        #region wrapper

        public void IOManagerSetIOOutputState(BoardInfoBoardCpuInfo BoardCpu, uint inputNumber, OutputRelayState newState)
        {
            IOManagerSetIOOutputState(m_UnmanagedManager, BoardCpu.BoardId, BoardCpu.CpuId, inputNumber, newState);
        }

        public InputPinState IOManagerGetIOInputState(BoardInfoBoardCpuInfo BoardCpu, uint inputNumber)
        {
            return IOManagerGetIOInputState(m_UnmanagedManager, BoardCpu.BoardId, BoardCpu.CpuId, inputNumber);
        }


        #endregion

        /// <summary>
        /// The handle is deleted once and reset to zero, so a second Dispose does nothing; the
        /// singleton reference itself stays set.
        /// </summary>
        public void Dispose()
        {
            if (m_UnmanagedManager != IntPtr.Zero)
            {
                IOManagerDeleteInstance(m_UnmanagedManager);
                m_UnmanagedManager = IntPtr.Zero;
            }
        }
    }
}
