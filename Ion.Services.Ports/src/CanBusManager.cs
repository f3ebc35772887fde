/*
 * Keeps one CanBus object per CAN bus found on each started board, indexed both by an integer
 * unique id and by a bus-id string, and removes them when the board stops. Initialize must run
 * first: it creates the native library instance that CreateCanBus queries, fixed pools of prebuilt
 * transmit and receive messages, and a thread pool, all exposed through the Unamanged,
 * TxMessageQueue, RxMessageQueue and CanBusThreadPoolId properties. A System/BoardStarted event
 * drives CreateCanBus, which walks the board's present CPUs, asks the native library how many
 * buses each has, and matches each bus to a stored configuration or to the default one.
 * System/BoardStopped drives DeleteCanBus, and both handlers then fire System/InstancesUpdated.
 * Shutdown disposes the buses, destroys the thread pool and then deletes the native instance.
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
using Ion.Services.Ports.Common;
using Ion.Services.Ports.Data;
using Ion.Services.Core.Common;

namespace Ion.Services.Ports
{
    [System.ComponentModel.DisplayName("CanBusManager")]
    [System.ComponentModel.Description("This is the CANBus Manager IonService")]
    [ServiceIdentifier("CanBusManager")]
    [ServiceVersion("1.0")]
    [HealthCheck("CanBusManager", "Can Bus Manager", "internalservice", HealthCheckState.healthy)]
    public class CanBusManager : BaseMultipleInstanceService<ICanBus>, ICanBusInfo, ICanBusManager, IService, IEventSubscribers
    {
        #region Data Members

        /// <summary>
        /// Set once the highest stored unique id has been passed to CanBus.UpdateMaxUniqueId, so
        /// that step runs only on the first successful pass through CreateCanBus for the life of
        /// this manager.
        /// </summary>
        private bool m_UpdatedUniqueId = false;

        /// <summary>
        /// Pool sizes for Initialize: 16 transmit and 16 receive messages, each constructed with
        /// MESSAGE_SIZE.
        /// </summary>
        private const int TX_MESSAGE_COUNT = 16;
        private const int RX_MESSAGE_COUNT = 16;
        private const int MESSAGE_SIZE = 8;

        /// <summary>
        /// Native handle from CanBusCreateInstance; IntPtr.Zero before Initialize and again after
        /// Shutdown deletes it, which keeps Shutdown from deleting it twice.
        /// </summary>
        private IntPtr m_UnmanagedInst = IntPtr.Zero;
        /// <summary>
        /// These lists are handed out by reference through TxMessageQueue and RxMessageQueue, so
        /// every caller shares and can change the same lists.
        /// </summary>
        private List<ICanBusTxMessage> m_EmptyTxMessageQueue = new List<ICanBusTxMessage>();
        private List<ICanBusRxMessage> m_EmptyRxMessageQueue = new List<ICanBusRxMessage>();

        private IThreadManager m_ThrdMgr = ThreadManager.GetInstance();
        /// <summary>
        /// Stays -1 when no pool exists; Initialize then reports failure and Shutdown skips
        /// DestroyThreadPool.
        /// </summary>
        private int m_ThreadPoolId = -1;

        #endregion

        #region Constructors
        public CanBusManager()
            : base("canbusmanager", true)
        {
            // Count is the only property this service registers.
            AddPropertyRegInfo("Count");
        }
        #endregion

        #region Service Methods
        public override bool InitializeDatabase()
        {
            try
            {
                // Builds the configuration store from the embedded XML resource; both instance
                // dictionaries are then emptied, and buses come back only when a board start event
                // reaches CreateCanBus.
                this.CreateDatabase("CanBusConfiguration.xml", "CanBusConfiguration", Resource.ResourceManager);
                m_InstanceDictionaryUID.Clear();
                m_InstanceDictionary.Clear();
            }
            catch
            {
                // Any failure while creating the store marks the service critical with a
                // database-creation error code and returns false.
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.database_creation_failure);
                return false;
            }
            return true;
        }

        public override bool Initialize()
        {
            // The base result is kept and only overridden to false when the thread pool fails; the
            // native instance and message pools are built either way.
            bool result = base.Initialize();

            m_UnmanagedInst = CanBusWrapper.LibWrap.CanBusCreateInstance();

            for (int i = 0; i < TX_MESSAGE_COUNT; i++)
                m_EmptyTxMessageQueue.Add(new TxCanBusMessage(MESSAGE_SIZE));
            for (int i = 0; i < RX_MESSAGE_COUNT; i++)
                m_EmptyRxMessageQueue.Add(new RxCanBusMessage(MESSAGE_SIZE));

            // CreateThreadPool returns -1 on failure, which is kept in m_ThreadPoolId and checked
            // next.
            m_ThreadPoolId = m_ThrdMgr.CreateThreadPool("CanBus", 2, true, 5);
            if (-1 == m_ThreadPoolId)
            {
                result = false;
                m_Logger.Log(TraceModule.Ports, TraceLevel.Error, "Unable to create thread pool for CAN bus");
            }
            return result;
        }

        public override void Shutdown()
        {
            // Buses are disposed first, then the thread pool (with 5000 as the wait argument),
            // then the native instance, all under the same lock DeleteCanBus takes.
            lock (m_LockService)
            {
                foreach (ICanBus canBus in m_InstanceDictionaryUID.Values)
                    ((IDisposable)canBus).Dispose();

                if (-1 != m_ThreadPoolId)
                    m_ThrdMgr.DestroyThreadPool(m_ThreadPoolId, 5000);

                if (IntPtr.Zero != m_UnmanagedInst)
                {
                    CanBusWrapper.LibWrap.CanBusDeleteInstance(m_UnmanagedInst);
                    m_UnmanagedInst = IntPtr.Zero;
                }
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

        #region Private Methods
        /// <summary>
        /// Removes and disposes every bus whose BoardId matches; a board with no buses leaves both
        /// dictionaries untouched.
        /// </summary>
        private void DeleteCanBus(BoardInfoBoard BoardId)
        {
            lock (m_LockService)
            {
                // Keys are copied to an array because entries are removed inside the loop, which
                // would break enumeration of the live key collection.
                int[] keys = new int[m_InstanceDictionaryUID.Keys.Count];
                m_InstanceDictionaryUID.Keys.CopyTo(keys, 0);
                foreach (int key in keys)
                {
                    CanBus canBus = m_InstanceDictionaryUID[key] as CanBus;
                    if (canBus.BoardId == (int)BoardId)
                    {
                        m_InstanceDictionaryUID.Remove(key);
                        m_InstanceDictionary.Remove(canBus.BusId);
                        canBus.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the buses built for the board, or an empty list when there is no default
        /// configuration or anything throws.
        /// </summary>
        private List<CanBus> CreateCanBus(BoardInfoBoard BoardId)
        {
            List<CanBus> result = new List<CanBus>();
            List<CanBus> created = new List<CanBus>();
            try
            {
                // One CPU descriptor is reused: BoardId is fixed here and CpuId is overwritten for
                // each index in the loop below.
                BoardInfoBoardCpuInfo cpu = new BoardInfoBoardCpuInfo();
                cpu.BoardId = BoardId;
                BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardId);
                BoardInfoProductId productId = BoardInfoWrapper.GetProductId();
                BoardInfoWrapper.GetOemId();

                // The configuration stored under id "-1" is the template for buses with no stored
                // configuration of their own; without it no bus is created and an empty list is
                // returned.
                CanBusConfiguration defaultConfig = Configuration.Retrieve<CanBusConfiguration>("-1", "CanBus", true);
                if (defaultConfig != null)
                {
                    List<CanBusConfiguration> configs = Configuration.RetrieveList<CanBusConfiguration>("CanBus");
                    if (!m_UpdatedUniqueId)
                    {
                        // If no configurations are stored, Max throws, the outer catch returns an
                        // empty list and the flag stays unset, so the step is tried again on the
                        // next board.
                        CanBus.UpdateMaxUniqueId(configs.Max(x => x.GetUniqueIdInt()));
                        m_UpdatedUniqueId = true;
                    }

                    using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        try
                        {
                            // CpuId values 0 through 6 are probed and CPUs that are not present
                            // are skipped.
                            for (int cpuIndex = 0; cpuIndex < 7; cpuIndex++)
                            {
                                cpu.CpuId = (BoardInfoCpu)cpuIndex;
                                if (!BoardInfoWrapper.IsCpuPresent(cpu))
                                    continue;

                                int busCount = CanBusWrapper.LibWrap.CanBusGetCount(m_UnmanagedInst, cpu.BoardId, cpu.CpuId);
                                for (int internalId = 0; internalId < busCount; internalId++)
                                {
                                    CanBus canBus = null;
                                    // A stored configuration matches when its unique id is
                                    // positive and its BoardId, CpuId and InternalId all equal
                                    // this bus's; the first match wins.
                                    CanBusConfiguration config = configs.Where(cfg =>
                                        cfg.GetUniqueIdInt() > 0 &&
                                        Convert.ToInt32(cfg["BoardId"]) == (int)cpu.BoardId &&
                                        Convert.ToInt32(cfg["CpuId"]) == (int)cpu.CpuId &&
                                        Convert.ToInt32(cfg["InternalId"]) == internalId).FirstOrDefault();

                                    if (config != null)
                                        canBus = new CanBus(this, config);

                                    if (canBus == null)
                                    {
                                        // The one shared default object is re-stamped with this
                                        // CPU's BoardId and CpuId for every unmatched bus, and the
                                        // internal index is passed separately.
                                        defaultConfig["BoardId"] = (int)cpu.BoardId;
                                        defaultConfig["CpuId"] = (int)cpu.CpuId;
                                        canBus = new CanBus(this, internalId, defaultConfig);
                                    }

                                    if (canBus != null)
                                    {
                                        // On an IoBoard whose product is Encoder, BusFrequency is
                                        // forced to 100000 for every bus, whether its
                                        // configuration was stored or default.
                                        if (boardType == BoardInfoBoardType.IoBoard && productId == BoardInfoProductId.Encoder)
                                            canBus["BusFrequency"] = 100000;

                                        // Buses are added to the dictionaries as they are built,
                                        // so if a later step fails and the transaction is rolled
                                        // back, entries added before the failure are removed from
                                        // the dictionaries and disposed.
                                        m_InstanceDictionaryUID[canBus.Id] = canBus;
                                        m_InstanceDictionary[canBus.BusId] = canBus;
                                        created.Add(canBus);
                                    }
                                }
                            }
                        }
                        catch
                        {
                            foreach (CanBus bus in created)
                            {
                                m_InstanceDictionaryUID.Remove(bus.Id);
                                m_InstanceDictionary.Remove(bus.BusId);
                                bus.Dispose();
                            }
                            // Returning here skips scope.Complete, so the transaction is not
                            // committed and the caller gets an empty list.
                            return result;
                        }
                        // Reached only when every present CPU and bus was built without an
                        // exception.
                        scope.Complete();
                    }
                }
                result = created;
            }
            catch
            {
                return result;
            }
            return result;
        }
        #endregion

        #region Properties
        [PropertyAttribute(ComponentAttributeName = "#.count", IsPublic = false, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "CanBusManager")]
        public int Count
        {
            // Counts only the buses on the board of the current call's listener binding, taken
            // from the call context's "tid" entry; with no such entry the board id is 0.
            get
            {
                int count = 0;
                int boardId = 0;
                if (AltetixCallContext.GetInstance()["tid"] != null)
                    boardId = ((IListenerBindingInfo)AltetixCallContext.GetInstance()["tid"]).BoardId;

                lock (m_InstanceDictionaryUID)
                {
                    foreach (ICanBus canBus in m_InstanceDictionaryUID.Values)
                    {
                        if (((IInputPin)canBus).BoardId == boardId)
                            count++;
                    }
                }
                return count;
            }
        }

        public IntPtr Unamanged
        {
            get
            {
                return m_UnmanagedInst;
            }
        }

        public List<ICanBusTxMessage> TxMessageQueue
        {
            get
            {
                return m_EmptyTxMessageQueue;
            }
        }

        public List<ICanBusRxMessage> RxMessageQueue
        {
            get
            {
                return m_EmptyRxMessageQueue;
            }
        }

        public int CanBusThreadPoolId
        {
            get
            {
                return m_ThreadPoolId;
            }
        }
        #endregion

        #region ICanBusManager Members
        /// <summary>
        /// The bus id is everything after the first underscore, so "x_1_2" looks up "1_2"; a source
        /// with no underscore or an unknown id returns null.
        /// </summary>
        public ICanBus GetCanBus(string source)
        {
            ICanBus canBus = null;
            int idx = source.IndexOf('_');
            if (-1 != idx)
            {
                string busId = source.Substring(idx + 1);
                m_InstanceDictionary.TryGetValue(busId, out canBus);
            }
            return canBus;
        }

        /// <summary>
        /// Returns null when the unique id is not registered.
        /// </summary>
        public ICanBus GetCanBus(int UniqueId)
        {
            ICanBus canBus = null;
            m_InstanceDictionaryUID.TryGetValue(UniqueId, out canBus);
            return canBus;
        }

        public IList<ICanBus> ListCanBusses()
        {
            return new List<ICanBus>().AsReadOnly();
        }
        #endregion

        #region Event Subscribers
        [EventSubscriber("System/BoardStarted")]
        public void OnCpuStart(object sender, string topicName, EventArgs e)
        {
            ProfilerHelper.Start("OnCpuStart", "CanBusManager");
            EventManagerArgs args = (EventManagerArgs)e;
            // Only events flagged IsNew create buses, and board ids of 100 or more are ignored.
            if (Convert.ToBoolean(args[EventArgsNames.IsNew]))
            {
                if (Convert.ToInt32(args[EventArgsNames.BoardId]) >= 100)
                    return;

                // Each new bus is applied with a null argument; InstancesUpdated is fired even
                // when no bus was created.
                CreateCanBus((BoardInfoBoard)args[EventArgsNames.BoardId]).ForEach(x => x.Apply(null));

                args = new EventManagerArgs(GetType().Name);
                EventManager.GetInstance().Fire(this, "System/InstancesUpdated", args);
            }
            ProfilerHelper.Stop("OnCpuStart", "CanBusManager");
        }

        [EventSubscriber("System/BoardStopped")]
        public void OnCpuStop(object sender, string topicName, EventArgs e)
        {
            // Unlike OnCpuStart there is no IsNew or board-id filter: every stop event deletes
            // that board's buses and announces the change.
            EventManagerArgs args = (EventManagerArgs)e;
            DeleteCanBus((BoardInfoBoard)args[EventArgsNames.BoardId]);

            args = new EventManagerArgs(GetType().Name);
            EventManager.GetInstance().Fire(this, "System/InstancesUpdated", args);
        }

        /// <summary>
        /// Lists the same two topics as the EventSubscriber attributes, each bound to its handler.
        /// </summary>
        public override IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            return new List<EventSubscriberAttribute>()
            {
                new EventSubscriberAttribute("System/BoardStarted", new Action<object, string, EventArgs>(OnCpuStart)),
                new EventSubscriberAttribute("System/BoardStopped", new Action<object, string, EventArgs>(OnCpuStop))
            }.GetEnumerator();
        }
        #endregion
    }
}
